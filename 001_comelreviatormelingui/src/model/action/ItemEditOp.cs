/*
 * Opens the property-edit dialog over items and sorts the outcome into the success, skipped and
 * failed lists for the bulk-operation framework. doChunk picks the items. With one selected item
 * it uses all of the container's items that pass getValidItems, starting at that item's position.
 * With several selected items it uses just those. In a merge preview, getValidItems drops items
 * whose property merge is unresolved, and isEnabled turns off for such a first item. Listener pre
 * and post hooks surround the dialog; afterwards properties are refreshed and a single selection
 * moves to the item the dialog last showed.
 */
using System;
using System.Windows.Forms;
using com.tormelin;
using com.elrevia.tormelin.gui.model;
using com.tormelin.util;
using com.tormelin.viewcomparemerge;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemEditOp : BulkItemsOperation
	{
		/// <summary>
		/// Starts as the edit-properties ID; setID replaces it and getID returns it.
		/// </summary>
		private String m_id;

		public ItemEditOp()
		{
			m_id = "tormelin.item.editprops";
		}

		/*protected*/ public virtual bool forHistory()
		{
			// Returning false keeps the container's order in doChunk; an override returning true
			// makes doChunk sort the items by modified time and re-find the start position.
			return false;
		}

		public virtual void setID(String id)
		{
			m_id = id;
		}

		public override String getID()
		{
			return m_id;
		}

		/*protected*/ public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped)
		{
			// Only the first item's view is checked, so every item is assumed to share it. The
			// skipped list is not filled here.
			if (list.size() > 0)
			{
				ViewMember item = list.getAt(0);
				ViewMemberList removed = null;
				if (item.getView() is MergePreview)
				{
					Session viewSession = ((MergePreview)item.getView()).getSession();
					for (int i = 0; i < list.size(); i++)
					{
						ViewMember member = list.getAt(i);
						ItemDifference differences = (member is Item) ? viewSession.getDifferencesForMergedItem((Item)member) : (ItemDifference)null;
						if (differences != null && differences.isUnresolvedPropertyMerge())
						{
							if (removed == null)
							{
                                // The first removal swaps in a copy, so the caller's list is left
                                // as it was, while later removals and size checks act on the copy.
                                list = removed = new ViewMemberList(list);
                            }
							removed.removeAt(i);
							// The removal shifts the next item into slot i, so i steps back to
							// check it. For example, with [A,B,C] and B unresolved, B goes at i=1,
							// i becomes 0, then the loop moves to 1 and checks C.
							i--;
						}
					}
				}
			}
			return list;
		}


		/*protected*/ public override bool isEnabled(IViewMembers list)
		{
            // A null or empty list disables the action.
            if (list == null)
            {
                return false;
            }

			if (list.size() > 0)
			{
				ViewMember item = list.getAt(0);
				// Only the first item decides: it is disabled just when it is in a merge preview
				// with an unresolved property merge.
				if (item is Item && item.getView() is MergePreview)
				{
					Session viewSession = ((MergePreview)item.getView()).getSession();
					ItemDifference differences = viewSession.getDifferencesForMergedItem((Item)item);
					if (differences != null && differences.isUnresolvedPropertyMerge())
						return false;
				}
				return true;
			}
			return false;
		}

		/*protected*/ public override void doChunk(ItemContainer container, 
            IViewMembers chunk, 
            ViewMemberList success, 
            ViewMemberList failed,
            ViewMemberList skipped,
            ErrorHandler h)
		{
			// The items come from the container's current selection.
			IViewMembers selection = container.getSelectedItems();

			bool hist = forHistory();
			IViewMembers validItems = null;
			int startIndex = 0;
			ViewMember singleItem = null;
			OperationListenerManager mgr = OperationListenerManager.getManager();

			// With nothing selected, no hook fires and no result list changes.
			if (selection.size() == 0)
				return;

			bool usingSingle = selection.size() == 1;
			if (usingSingle)
			{
				ViewMember selectedItem = selection.getAt(0);

				singleItem = selectedItem;
				IViewMembers all = getValidItems(container.getAllItems(), skipped);
				int index = all.positionOf(selectedItem);

				// The selected item is missing from the valid list, for example when getValidItems
				// removed it. Then every valid item counts as failed and both hooks still fire.
				if (index == -1)
				{
					UserInput.showError(h, Res.formatKey(ResIDs.COULD_NOT_FIND_ITEM_ERROR_MSG, new object[]{SDKDisplayNames.getItemPrimaryDisplay(selectedItem)}));
					failed.addAll(all);
					mgr.preSubHookItems(new PreItemsOpEvent(container, all, this));
					mgr.postSubHookItems(new PostItemsOpEvent(container, null, all, null, this));
					return;
				}
				validItems = all;
				startIndex = index;
			}
			else
			{
				validItems = getValidItems(selection, skipped);
				startIndex = 0;
			}

			// Sorting changes positions, so the single item's index is looked up again; for
			// several items editing starts at the first.
			if (hist)
			{
				// For history items currently being edited go in our defined sort order
				validItems = sortForHistory(validItems);

				// Find the right index...
				if (singleItem != null)
					startIndex = validItems.positionOf(singleItem);
				else
					startIndex = 0;
			}

			// Records whether the view had a process item before editing, so a change can be
			// reported afterwards.
			bool processItemChanged = false;
			if (container is IViewContext && ProcessItem.getProcessItem(((IViewContext)container).getView()) != null)
				processItemChanged = true;

			mgr.preSubHookItems(new PreItemsOpEvent(container, validItems, this));

			EditViewMembers dlgList = new EditViewMembers(validItems);
			m_context.editItems(container, dlgList, startIndex, usingSingle, hist);

			// Items the dialog reports as edited count as successes; the rest go to skipped, not
			// to failed.
			IViewMembers edited = dlgList.getAllEdited(true);
			success.addAll(edited);
			IViewMembers editFailed = dlgList.getAllEdited(false);
			skipped.addAll(editFailed);
			mgr.postSubHookItems(new PostItemsOpEvent(container, edited, null, editFailed, this));
			container.refreshProperties(edited);

			// Only the change from having a process item to having none is reported.
			if (processItemChanged && ProcessItem.getProcessItem(((IViewContext)container).getView()) == null)
				((IViewContext)container).notifyProcessItemChanged(true);

			if (container.getSelectedItems().size() == 1)
			{
				int lastIndex = dlgList.getCurrentIndex();

				// The index is range-checked before use, since the dialog may end with no current
				// item.
				if (lastIndex > -1 && lastIndex < dlgList.size())
					container.setSelectedItems(new ViewMemberList(dlgList.getAt(lastIndex)));
			}
		}

		/// <summary>
		/// Sorts a copy, so the list passed in keeps its order.
		/// </summary>
		private static IViewMembers sortForHistory(IViewMembers list)
		{
			ViewMemberList history = new ViewMemberList();
			history.addAll(list);

			// sort based on modified time
			QuickSort.sort(new HistorySortable(history));
			return history;
		}

		/// <summary>
		/// Exposes a ViewMemberList through Sortable, so QuickSort can reorder that list in place
		/// through get and set.
		/// </summary>
		public class HistorySortable : Sortable
		{
			public readonly ViewMemberList m_list;

			public virtual int compare(Object arg0, Object arg1)
			{
				ViewMember vm1 = (ViewMember)arg0;
				ViewMember vm2 = (ViewMember)arg1;
				// Modified times are compared as OA date doubles; equal times give 0, and an
				// earlier time ranks lower.
				double t1 = vm1.getModifiedTime().toOATime();
				double t2 = vm2.getModifiedTime().toOATime();
				if (t1 == t2)
					return 0;
				return (t1 > t2) ? 1 : -1;
			}

			public virtual Object get(int arg0)
			{
				return m_list.getAt(arg0);
			}

			public virtual void set(int arg0, Object arg1)
			{
				m_list.set(arg0, arg1);
			}

			public virtual int getSize()
			{
				return m_list.size();
			}

			public HistorySortable(ViewMemberList a)
			{
				m_list = a;
			}
		}

		/*protected*/ public override IViewMembers[] segregate(IViewMembers selection)
		{
			// All items form one group.
			return new IViewMembers[] { selection };
		}


		/*protected*/ public override bool doBulkOperation(ItemContainer container, IViewMembers validItems, ErrorHandler h)
		{
			// The editing is done in doChunk; this returns false without acting.
			return false;
		}
	}
}
