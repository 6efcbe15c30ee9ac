/*
 * Marks selected items read, or unread, as one bulk operation; the direction is fixed at
 * construction and defaults to read. It is enabled when the first item's type has a ReadStatus
 * property and the selection has valid IDs. doBulkOperation changes read status either through one
 * collection call or member by member, then refreshes the members' properties.
 */
using System;
using com.tormelin;
using com.tormelin.viewcomparemerge;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemMarkReadOp : BulkItemsOperation
	{
		private bool m_mark;

		public ItemMarkReadOp() : this(true)
		{
			return;
		}

		public ItemMarkReadOp(bool mark)
		{
			this.m_mark = true;
			this.m_mark = mark;
			return;
		}

		public override bool isEnabled(IViewMembers items)
		{
			// Only the first item's view and type are checked; an empty list is disabled.
			if (items.size() > 0)
			{
				ViewMember viewMember = items.getAt(0);

				if ((Object) viewMember.getView() is MergePreview)
				{
					return false;
				}

				if (((TypedResource)viewMember).getType().getProperties().find("ReadStatus") != null)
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
				// When toItemArray returns as many entries as there are members, one call on
				// toElreviaItems covers them all. For example, 4 members and 3 array entries take
				// the per-member loop instead.
				if (validItems.toItemArray().Length == validItems.size())
				{
					ViewMember viewMember = validItems.getAt(0);
					ViewMemberCollection viewMemberCollection = validItems.toElreviaItems();
					viewMemberCollection.modifyReadStatus(this.m_mark);
				}
				else
				{
					int num = validItems.size();
					for (int i = 0; i < num; i++)
					{
						validItems.getAt(i).modifyReadStatus(this.m_mark);
					}
				}

				container.refreshProperties(validItems);
			}

			// Returns true even when the list is empty.
			return true;
		}

		public override string getID()
		{
			return "tormelin.item.mark";
		}
	}
}
