/*
 * Adds the selected folders that are new and not yet saved, saving each one only after any new
 * parent above it. The inherited bulk flow calls segregate, which keeps the whole selection as a
 * single chunk. getValidItems then splits that chunk into new folders and skipped items, and
 * doBulkOperation saves the new folders.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>Adds the folders via the new-item view.</summary>
	/// <version>$Revision: 1$</version>
	public class AddNIVFoldersOp : BulkItemsOperation
	{
		//abstract methods of BulkItemsOperation
		public override System.String getID()
		{
			return "tormelin.folder.new";
		} //getID

		public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped)
		{
			ViewMemberList temp = new ViewMemberList();
			int count = list.size();
			for (int i = 0; i < count; i++)
			{
				com.tormelin.ViewMember item = list.getAt(i);
				if (validFolder(item))
					temp.add(item);
				else
					skipped.add(item);
			}
			return temp;
		} //getValidItems

		private bool validFolder(com.tormelin.ViewMember item)
		{
			// Null entries, folders that are not new and any item that is not a folder all fail
			// this test and end up skipped.
			return item != null && item.isNew() && item is com.tormelin.Folder;
		} //validFolder
		
		public override bool isEnabled(IViewMembers list)
		{
			int count = list.size();
			for (int i = 0; i < count; i++)
			{
				com.tormelin.ViewMember item = list.getAt(i);
				if (validFolder(item))
					return true;
			}
			return false;
		} //isEnabled
		
		public override bool doBulkOperation(ItemContainer container, IViewMembers validItems, ErrorHandler h)
		{
			// Always returns true, so the base class counts every valid folder as succeeded.
			int count = validItems.size();
			for (int i = 0; i < count; i++)
			{
				com.tormelin.Folder f = (com.tormelin.Folder) validItems.getAt(i);
				if (f.isNew())
					ensureParentFolderExists(f);
			}
			return true;
		} //doBulkOperation

		private void ensureParentFolderExists(com.tormelin.Folder folder)
		{
			// Recursion climbs to the first parent that is null or not new, then saves on the way
			// back down; for new A/B/C it saves A, then B, then C.
			if (folder != null && folder.isNew())
			{
				ensureParentFolderExists(folder.getParentFolder());
				folder.update(false);
			}
		} //ensureParentFolderExists
		
		/// <summary>Adds the selected new folders and logs the operation with the container's item type.</summary>
		public override void performAction(System.Object context, ErrorHandler h)
		{
			if (context is ItemContainer)
			{
				ItemContainer ic = (ItemContainer) context;
				performItemsAction(ic, h);
				// The log line is skipped when the container has no item type.
				if (((ItemContainer) context).getItemType() != null)
					TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + ((ItemContainer) context).getItemType().getDisplayName());
			}
		} //performAction
		
		public override IViewMembers[] segregate(IViewMembers selection)
		{
			return new IViewMembers[]{selection};
		} //segregate
	} //AddNIVFoldersOp
} //namespace com.elrevia.tormelin.gui.model.action
