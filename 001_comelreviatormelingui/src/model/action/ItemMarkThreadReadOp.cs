/*
 * Marks a whole thread read or unread, starting from one selected item of a tree type whose type
 * has a ReadStatus property. doBulkOperation expands the first valid member to its whole tree
 * through SDKTreeItemUtils. It changes read status on every tree member in one collection call. It
 * then refreshes properties for the whole tree, not just the selection.
 */
using System;
using com.tormelin;
using com.tormelin.viewcomparemerge;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemMarkThreadReadOp : BulkItemsOperation
	{
		private bool m_mark;

		public ItemMarkThreadReadOp(bool markAsRead)
		{
			this.m_mark = true;
			this.m_mark = markAsRead;
			return;
		}

		public override bool isEnabled(IViewMembers items)
		{
			// Exactly one item must be selected; two or more selected items disable the operation.
			if (items.size() == 1)
			{
				ViewMember viewMember = items.getAt(0);
				com.tormelin.Type type = ((TypedResource)viewMember).getType();

				if ((Object) viewMember.getView() is MergePreview)
				{
					return false;
				}

				// The type must be a tree type and carry a ReadStatus property, and the selection
				// must have valid IDs.
				if (SDKTypeUtils.isTreeType(type) && type.getProperties().find("ReadStatus") != null)
				{
					return items.getValidIDs().Length > 0;
				}
			}

			return false;
		}

		public override IViewMembers[] segregate(IViewMembers list)
		{
			return BulkItemsOperation.segregateByViewAndType(list);
		}

		public override IViewMembers getValidItems(IViewMembers selection, ViewMemberList skipped)
		{
			skipped.addAll(selection.getValid(true));
			return selection.getValid(false);
		}

		public override bool doBulkOperation(ItemContainer container, IViewMembers validItems, ErrorHandler h)
		{
			if (validItems.size() > 0)
			{
				ViewMember viewMember = validItems.getAt(0);
				// A non-Item member is passed over, yet true is still returned.
				if (viewMember is Item)
				{
					IViewMembers wholeTree = SDKTreeItemUtils.getWholeTree((Item) viewMember);
					ViewMemberCollection viewMemberCollection = wholeTree.toElreviaItems();
					viewMemberCollection.modifyReadStatus(this.m_mark);
					container.refreshProperties(wholeTree);
				}
			}

			return true;
		}

		public override string getID()
		{
			return "tormelin.item.markthread";
		}
	}
}
