/*
 * Base for next/previous navigation in a view-compare-merge container: subclasses decide which
 * session differences match, and this class moves the selection to the nearest matching item in
 * the chosen direction. getMatchingItems takes the session differences from the container's merge
 * preview and filters them by the container's item type. isEnabled is true only while getNextItem
 * finds such an item.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using com.elrevia.tormelin.gui.util;
	using 
		com.tormelin.viewcomparemerge;
	using com.ms.vjsharp.util;

	public abstract class VCMItemFindOp: ItemOperation
	{
		protected bool m_findForward;

		public VCMItemFindOp(bool forward)
		{
			m_findForward = forward;
		}

		public override bool isEnabled(
			ItemContainer container,ErrorHandler h)
		{
			return(getNextItem(container) != null);
		}
	
		public override void cleanup()
		{			
		}

		public override void performItemsAction(
			ItemContainer container,ErrorHandler h)
		{
			com.tormelin.ViewMember nextItem = getNextItem(container);
			if(nextItem != null)
			{
				container.setSelectedItems(new ViewMemberList(nextItem));
			}			

		}

		protected abstract ObjectSet getMatchingItems(
			ItemDifference[] diffs,com.tormelin.Type type);

		protected virtual ObjectSet getMatchingItems(ItemContainer container)
		{			
			MergePreview mergePreview = DialogUtils.getVCMView(container);
			if(mergePreview != null)
			{
				Session session = mergePreview.getSession();	
				ItemDifference[] diffs = session.getDifferences();
				if(diffs != null)
				{
					return getMatchingItems(diffs,container.getItemType());
				}
			}
			return null;
		}

		protected virtual com.tormelin.ViewMember getNextItem(ItemContainer container)
		{
			int startIndex;
			IViewMembers items = container.getAllItems();
			IViewMembers selected = container.getSelectedItems();
			if(selected.size() > 0)
			{
				// Forward search anchors on the first selected item and backward search on the
				// last. The full list is then scanned from its end for that item's index, and the
				// index ends at -1 if the item is not found.
				com.tormelin.ViewMember selectedVM =  selected.getAt(
					(m_findForward) ? 0 : selected.size()-1);

				startIndex = items.size()-1;
				while(startIndex >= 0)
				{
					com.tormelin.ViewMember item = items.getAt(startIndex);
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
				// With no selection, the start sits just outside the list so the scan covers every
				// item. Example: with 5 items, a backward search starts at 5 and checks index 4
				// first.
				startIndex = ((m_findForward) ? -1 : items.size());
			}
			
			ObjectSet matching = getMatchingItems(container);
			if(matching != null && matching.size() > 0)
			{
				if(m_findForward)
				{
					for(int i=startIndex+1; i < items.size(); i++)
					{					
						com.tormelin.ViewMember item = items.getAt(i);
						if(matching.contains(item))
						{
							return item;
						}
					}
				}
				else
				{
					for(int i=startIndex-1; i >= 0; i--)
					{					
						com.tormelin.ViewMember item = items.getAt(i);
						if(matching.contains(item))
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
