/*
 * Sets or clears the bookmark flag on items in bulk. The flag comes from the constructor and
 * defaults to true. isEnabled needs a first item outside a merge preview, whose type has a
 * Bookmark property, and at least one valid ID. Groups come from
 * BulkItemsOperation.segregateByViewAndType. doBulkOperation acts only when the first item's
 * server is connected: it changes the bookmark on the whole collection, then refreshes the items'
 * properties.
 */
using com.tormelin;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin.util;
using System;
using System.Windows.Forms;
using com.tormelin.viewcomparemerge;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemFlagOp : BulkItemsOperation
	{
		private bool m_flag;
	
		public ItemFlagOp () : this (true)
		{
		}
		/*protected*/ public ItemFlagOp (bool flag)
		{
			m_flag = true;
			// This overwrites the true set just above.
			m_flag = flag;
		}
		public override String getID ()
		{
			return "tormelin.item.flag";
		}

		/*protected*/
		public override bool isEnabled (IViewMembers items)
		{
			if (items.size() > 0)
			{
				ViewMember first = items.getAt (0);
				if (first.getView() is MergePreview)
					return false;

				if (first.getType().getProperties().find ("Bookmark") != null)
				{
					// if any valid, return true
					int[] v = items.getValidIDs();
					return (v.Length > 0);
				}
			}

			return false;
		}
		/*protected*/
		public override IViewMembers[] segregate (IViewMembers list)
		{
			return BulkItemsOperation.segregateByViewAndType (list);
		}
		/*protected*/
		public override IViewMembers getValidItems (IViewMembers selection, ViewMemberList skipped)
		{
			// Items returned by getValid(true) go to skipped; the getValid(false) items are
			// flagged.
			skipped.addAll (selection.getValid (true));
			return selection.getValid (false);
		}
		/*protected*/
		public override bool doBulkOperation (ItemContainer container, 
            IViewMembers validItems, ErrorHandler h)
		{
			if (validItems.size() > 0)
			{
				ViewMember item = validItems.getAt (0);
				// Only the first item's server is checked for a connection.
				if (item.getServer().isConnected())
				{
					ViewMemberCollection col = validItems.toElreviaItems();
					col.modifyBookmark (m_flag);
					container.refreshProperties (validItems);
				}
			}
			// Returns true even when the list is empty or the server is not connected.
			return true;
		}
	}
}
