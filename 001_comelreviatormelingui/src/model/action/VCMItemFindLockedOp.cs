/*
 * Gives VCMItemFindOp the merged items of the container's type whose exclusive-lock property holds
 * a user other than the current session user.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using com.elrevia.tormelin.gui.util;
	using 
		com.tormelin.viewcomparemerge;
	using com.ms.vjsharp.util;

	public class VCMItemFindLockedOp : VCMItemFindOp
	{		
		public VCMItemFindLockedOp(bool forward) : base(forward)
		{
		}
	
		public override String getID()
		{
			return "tormelin.vcmitem.findlocked";
		}

		protected override ObjectSet getMatchingItems(
			ItemDifference[] diffs,com.tormelin.Type type)
		{
			ObjectSet set = new ObjectSet();
			com.tormelin.Property lockerProperty 
				= type.getProperties().find("ExclusiveLocker");
			int currentUserID = type.getServer().getSession().getUser().getID();
			for(int i=0; i < diffs.Length; i++)
			{	
				ItemDifference diff = diffs[i];

				com.tormelin.Item item = diff.getMergedItem();
				if(item != null && item.getType().Equals(type))
				{
					// Here -1 is treated as unlocked, and the current user's own locks are
					// excluded. Example: with current user 7, locker values -1 and 7 are skipped
					// and 12 is kept.
					int lockerID = item.getIntegerValue(lockerProperty);	
					// only items locked by other users
					if(lockerID != -1 && lockerID != currentUserID)
					{
						set.add(item);
					}
				}				
			}
				
			return set;				
		}
	}
}
