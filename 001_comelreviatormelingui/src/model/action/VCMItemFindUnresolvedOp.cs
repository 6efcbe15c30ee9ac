/*
 * Finds the next or previous merged item whose difference is unresolved. getNextItem walks the
 * container's items in order and asks the session for each item's merged difference. isEnabled
 * first counts items that have any merged difference, resolved or not, and returns true as soon as
 * the count passes the threshold. Otherwise it runs the full search.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using com.elrevia.tormelin.gui.util;
	using 
		com.tormelin.viewcomparemerge;
	using com.ms.vjsharp.util;

	public class VCMItemFindUnresolvedOp : VCMItemFindOp
	{			
		/// <summary>
		/// Not assigned in this class, so it keeps the default 0, and the first item found with a
		/// merged difference already passes it.
		/// </summary>
		private static int DIFFERENCE_THRESHOLD_FOR_ENABLEMENT_TEST;

		public VCMItemFindUnresolvedOp(bool forward) : base(forward)
		{
		}
	
		public override String getID()
		{
			return "tormelin.vcmitem.findunresolved";
		}

		public override bool isEnabled(
			ItemContainer container,ErrorHandler h)
		{
			MergePreview mergePreview = DialogUtils.getVCMView(container);
			if(mergePreview != null)
			{
				Session session = mergePreview.getSession();

				// We don't want to loop through all the files in a project
				// when finding next unresolved items if there are not 
				// many unresolved items. This algorithm should be used 
				// only if there are many unresolved items so that it 
				// works fast.

				// If more than "DIFFERENCE_THRESHOLD_FOR_ENABLEMENT_TEST"
				// differences are found, method returns true.
				int conflictCount = 0;
				IViewMembers allItems = container.getAllItems();
				for(int i = 0; i < allItems.size(); i++)
				{
					// Every container item is cast to Item, so the container must hold only items.
					com.tormelin.Item item 
						= (com.tormelin.Item) allItems.getAt(i);				
					ItemDifference diff = session.getDifferencesForMergedItem(item);
					if(diff != null)
					{
						conflictCount ++;
						if(conflictCount > 
							DIFFERENCE_THRESHOLD_FOR_ENABLEMENT_TEST)
						{
							return true;
						}
					}
				}
			
				// Otherwise find out if there is an unresolved item
				return (getNextItem(container) != null);
			}
			return false;		
		}

		/// <summary>
		/// Keeps merged items of the given type whose difference is still unresolved.
		/// </summary>
		protected override ObjectSet getMatchingItems(
			ItemDifference[] diffs,com.tormelin.Type type)
		{
			ObjectSet set = new ObjectSet();
			for(int i=0; i < diffs.Length; i++)
			{	
				ItemDifference diff = diffs[i];

				com.tormelin.Item item = diff.getMergedItem();
				if(item != null)
				{
					if(item.getType().Equals(type))
					{
						if(diff.isUnresolved())
						{
							set.add(item);						
						}
					}
				}				
			}
				
			return set;
		}

		/// <summary>
		/// Uses the same start-index search as the base class. Matching is tested per item with
		/// getDifferencesForMergedItem and isUnresolved, so no set is built and the scan stops at
		/// the first hit.
		/// </summary>
		protected override com.tormelin.ViewMember getNextItem(ItemContainer container)
		{
			int startIndex;
			IViewMembers allItems = container.getAllItems();
			IViewMembers selected = container.getSelectedItems();
			if(selected.size() > 0)
			{
				com.tormelin.ViewMember selectedVM =  selected.getAt(
					(m_findForward) ? 0 : selected.size()-1);

				startIndex = allItems.size()-1;
				while(startIndex >= 0)
				{
					com.tormelin.ViewMember item = allItems.getAt(startIndex);
					if(selectedVM != item)
					{
						startIndex--;
					}
					else
					{
						break;
					}
				}
			}
			else
			{
				startIndex = ((m_findForward) ? -1 : allItems.size());
			}
			
			// If the container has no merge preview, nothing can match and null is returned.
			MergePreview mergePreview = DialogUtils.getVCMView(container);
			if(mergePreview != null)
			{
				Session session = mergePreview.getSession();

				if (m_findForward) 
				{
					for(int i=startIndex+1; i < allItems.size(); i++)
					{
						com.tormelin.Item item = (com.tormelin.Item) allItems.getAt(i);				
						ItemDifference diff = session.getDifferencesForMergedItem(item);
						if(diff != null && diff.isUnresolved())
						{
							return item;
						}
					}
				}
				else
				{
					for(int i=startIndex-1; i >= 0; i--)
					{
						com.tormelin.Item item = (com.tormelin.Item) allItems.getAt(i);				
						ItemDifference diff = session.getDifferencesForMergedItem(item);
						if(diff != null && diff.isUnresolved())
						{
							return item;
						}
					}	
				}
			}
			return null;
		}
	}
}
