using System;
using com.tormelin;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Base for operations on the files linked to the selected items. Subclasses set m_op and
	/// tipsOnly.
	/// </summary>
	public abstract class ItemFileLinkOp : ItemOperation
	{
		/*protected*/ public MultiItemsOperation m_op;
		private bool m_tipsOnly;
		/*protected*/ public bool m_allFilesFromView;

		public ItemFileLinkOp ()
		{
			m_op = null;
			m_tipsOnly = false;
			m_allFilesFromView = true;
		}
		/*protected*/ public virtual void setTipsOnly (bool val)
		{
			m_tipsOnly = val;
		}
		/*protected*/ public override bool isEnabled (ItemContainer container, ErrorHandler h)
		{
			bool enabled = false;

			if (container.getSelectedItems().size() >= 1)
				enabled = true;

			return enabled;
		}
		/*protected*/ public override void cleanup()
		{
		}
		/*protected*/ public virtual IViewMembers getLinkedFilesFromView (ItemContainer container)
		{
			// Reset on every call; nothing here sets it to false.
			m_allFilesFromView = true;
			// Files from all selected items are appended in selection order with no de-duplication
			// here.
			ViewMemberList resolvedItems = new ViewMemberList ();
			IViewMembers selection = container.getSelectedItems();
			for (int i = 0; i < selection.size(); i++)
			{
				ViewMember sel = selection.getAt(i);
				IViewMembers linkedFiles = getLinkedFilesForItem (sel);
				resolvedItems.addAll (linkedFiles);
			}
			return resolvedItems;
		}
		private IViewMembers getLinkedFilesForItem (ViewMember item)
		{
			ViewMemberList result = new ViewMemberList();
			// don't try to resolve new items
			if (item == null || item.isNew())
				return result;

			//resolve the item
			com.tormelin.ProcessItem pi = new com.tormelin.ProcessItem (item);
			
			// Resolving the process item yields all its linked members; only files are kept below.
			ViewMemberCollection resolvedItems = pi.resolveEx ();

			//grab all the File elements outof the resolved item					
			for (int i = 0; i < resolvedItems.size(); i++)
			{
				ViewMember vm = (ViewMember)resolvedItems.@get (i);

				// Linked members that are not files are dropped.
				if (vm is File)
				{
					result.add (vm);
				}
			}
			return result;
		}
		private void workAroundSDKNotClearingProperties(ItemContainer container)
		{
			//
			// The problem: File.propertiesModified() doesn't properly clear the
			// LocalFileSystemPropertyProvider in the File branch of the item tree.
			//

			IViewMembers selItems = container.getSelectedItems();
			for (int i = 0; i < selItems.size(); i++)
			{
				File file = (File)selItems.getAt(i);
				LocalFileSystemPropertyProvider fsProv = file.getLocalFileSystemPropertyProvider();
				if (fsProv != null)
					fsProv.clear();

				if (file.isFromHistory())
				{
					View view = file.getView();
					File branchFile = (File)view.findItem((Item.Type)(File.Type)file.getType(), file.getItemID());
					if (branchFile != null)
					{
						fsProv = branchFile.getLocalFileSystemPropertyProvider();
						if (fsProv != null)
							fsProv.clear();
					}
				}
			}
		}
		/*protected*/ public virtual ItemContainer getItemContainerHelper (ItemContainer container, ErrorHandler h)
		{
			ItemContainer c = null;

			IViewMembers linkFiles = getLinkedFilesFromView (container);
			
			// The helper presents the original container with the linked files as its items.
			c = new ItemContainerComponentHelper (container, linkFiles);
			
			return c;
		}
		/// <summary>
		/// Runs op on the files linked to the selected items, as if those files were selected;
		/// false when op is not enabled for them. Their cached local file properties are then
		/// cleared, so their status is read anew.
		/// </summary>
		public virtual bool performFileOpAction (ItemContainer container, ItemOperation op, ErrorHandler h)
		{
			ItemContainer files = getItemContainerHelper (container, h);
			if (!op.isEnabled (files, h))
				return false;
			op.performItemsAction (files, h);
			workAroundSDKNotClearingProperties (files);
			return true;
		}
	}
}
