/*
 * Gives VCMItemFindOp the merged items of all session differences, keeping only items of the
 * container's type, or every merged item when the type is null.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using com.elrevia.tormelin.gui.util;
	using 
		com.tormelin.viewcomparemerge;
	using com.ms.vjsharp.util;

	public class VCMItemFindChangedOp: VCMItemFindOp
	{		
		public VCMItemFindChangedOp(bool forward) : base(forward)
		{
		}
		
		public override String getID()
		{
			return "tormelin.vcmitem.changed";
		}

		protected override ObjectSet getMatchingItems(
			ItemDifference[] diffs,com.tormelin.Type type)
		{
			ObjectSet set = new ObjectSet();
			for(int i=0; i < diffs.Length; i++)
			{	
				ItemDifference diff = diffs[i];

				com.tormelin.Item item = diff.getMergedItem();				
				if(type == null)
				{
					set.add(item);
				}
				else if(item != null && item.getType().Equals(type))
				{
					set.add(item);						
				}				
			}
				
			return set;
		}
	}
}
