/*
 * Creates a new child item under one selected item and adds it to the container.
 * performItemsAction fires pre and post hooks around doChunk, and segregate keeps the whole
 * selection as one chunk. doChunk clears newItem and calls doBulkOperation. It reports any created
 * item as success when that returns true, or as skipped otherwise. doBulkOperation either lets
 * NewItemUtils create the item or opens the new child for editing.
 */
using System;
using com.tormelin;
using com.tormelin.viewcomparemerge;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemNewChildOp : BulkItemsOperation
	{
		/// <summary>
		/// Set by doBulkOperation and read back by doChunk, which resets it to null before each
		/// call.
		/// </summary>
		private Item newItem;

		public override string getID()
		{
			return "tormelin.item.newsub";
		}

		/// <summary>
		/// Every member is treated as valid; nothing is skipped.
		/// </summary>
		public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped)
		{
			return list;
		}

		/// <summary>
		/// Needs exactly one selected item in a writable, non-merge-preview view. A Task with work
		/// records is refused: for example, a Task with 2 work records disables the operation.
		/// </summary>
		public override bool isEnabled(IViewMembers list)
		{
			if (list.size() == 1)
			{
				ViewMember viewMember = list.getAt(0);
				if (this.isViewRO(viewMember.getView()) || (Object) viewMember.getView() is MergePreview)
				{
					return false;
				}

				if (viewMember is Task)
				{
					Task task = (Task) viewMember;
					if (task.getWorkRecordCount() > 0)
					{
						return false;
					}
				}
			}

			return list.size() == 1;
		}

		public override void performItemsAction(ItemContainer container, ErrorHandler h)
		{
			IViewMembers selectedItems = container.getSelectedItems();
			OperationListenerManager manager = OperationListenerManager.getManager();
			manager.preHookItems(new PreItemsOpEvent(container, null, this));
			ViewMemberList successList = new ViewMemberList();
			ViewMemberList skippedList = new ViewMemberList();
			ViewMemberList failedList = new ViewMemberList();
			// segregate here returns one chunk, so the loop below runs once.
			IViewMembers[] array = this.segregate(selectedItems);

			int i = 0;
			while (i < array.Length)
			{
				this.doChunk(container, array[i], successList, failedList, skippedList, h);
				i++;
			}

			manager.postHookItems(new PostItemsOpEvent(container, successList, failedList, skippedList, this));
			return;
		}

		public override void doChunk(ItemContainer container, IViewMembers chunk, ViewMemberList success, ViewMemberList failed, ViewMemberList skipped, ErrorHandler h)
		{
			ViewMemberList viewMemberList = new ViewMemberList();
			IViewMembers validItems = this.getValidItems(chunk, viewMemberList);
			skipped.addAll(viewMemberList);
			this.newItem = null;
			OperationListenerManager manager = OperationListenerManager.getManager();
			bool flag = this.doBulkOperation(container, validItems, h);
			ViewMemberList viewMemberList2 = new ViewMemberList();
			if (this.newItem != null)
			{
				((TormeLinCollection) viewMemberList2).add((Object) this.newItem);
			}

			if (flag)
			{
				// Only the new child is reported as success, not the selected parent.
				success.addAll(viewMemberList2);
				manager.postSubHookItems(new PostItemsOpEvent(container, viewMemberList2, null, viewMemberList, this));
				return;
			}

			// On failure, a created child goes to both the outer skipped list and the event's
			// skipped list.
			skipped.addAll(viewMemberList2);
			viewMemberList.addAll(viewMemberList2);
			manager.postSubHookItems(new PostItemsOpEvent(container, null, null, viewMemberList, this));
			return;
		}

		public override bool doBulkOperation(ItemContainer container, IViewMembers validItems, ErrorHandler h)
		{
			ViewMember viewMember = validItems.getAt(0);
			// A non-Item member leaves item null, and createNewChildItem receives that null.
			Item item = !(viewMember is Item) ? null : (Item) viewMember;

			this.newItem = SDKTypeUtils.createNewChildItem(item);
			ViewMemberList viewMemberList = new ViewMemberList(this.newItem);
			OperationListenerManager manager = OperationListenerManager.getManager();
			manager.preSubHookItems(new PreItemsOpEvent(container, viewMemberList, this));
			// If NewItemUtils reports creation under the parent's folder, true is returned without
			// the edit step.
			if (item != null && NewItemUtils.createNewItem(item.getParentFolder(), item, item.getType()))
			{
				return true;
			}

			if (this.newItem != null)
			{
				// Only a child that is no longer new after editing is added to the container and
				// selected; otherwise false is returned.
				this.m_context.editItems(container, viewMemberList, 0, false, false);
				if (!this.newItem.isNew())
				{
					container.itemsAdded(viewMemberList);
					container.setSelectedItems(viewMemberList);
					return true;
				}
			}

			return false;
		}

		public override IViewMembers[] segregate(IViewMembers selection)
		{
			IViewMembers[] array = new IViewMembers[1];
			array[0] = selection;
			return array;
		}

		public ItemNewChildOp()
		{
			this.newItem = null;
			return;
		}
	}
}
