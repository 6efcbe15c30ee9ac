/*
 * Opens the new-folder wizard under a single selected existing folder and reports the created
 * folder to the container. isEnabled and getValidItems narrow the selection, and segregate passes
 * it on as one group. doBulkOperation then checks create rights before running the wizard.
 * setSelectedParentFolder and setDefaultFolderName preset the wizard's parent and name until
 * cleanup clears them.
 */
using System;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.view;
using java.lang;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action
{
	public class FolderNewOp : BulkItemsOperation
	{
		private Folder m_defaultParent;
		private String m_defaultFolderName;

		public FolderNewOp()
		{
			m_defaultParent = null;
			m_defaultFolderName = null;
		}

		public override String getID()
		{
			return "tormelin.folder.new"; //NOI18N
		}

		/// <summary>
		/// Allow explicit specification of selected parent folder.
		/// </summary>
		public virtual void setSelectedParentFolder(com.tormelin.Folder parent)
		{
			m_defaultParent = parent;
		}

		/// <summary>
		/// Allow explicit specification of default new folder name.
		/// </summary>
		public virtual void setDefaultFolderName(System.String name)
		{
			m_defaultFolderName = name;
		}

		public override void  cleanup()
		{
			m_defaultParent = null;
			m_defaultFolderName = null;
		}

		/// <summary>
		/// Filter for subclasses: returns a collection of valid IViewMembers.
		/// </summary>
		public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped)
		{
			ViewMemberList valid = new ViewMemberList();
			
			if (list != null)
			{
				for (int i = 0; i < list.size(); i++)
				{
					com.tormelin.ViewMember item = list.getAt(i);
					// Null entries and new or non-folder members go to skipped, so skipped must be
					// non-null whenever list has entries. A null list yields an empty result.
					if (item != null && !((com.tormelin.TypedResource)item).isNew() && item is Folder)
					{
						valid.add(item);
					}
					else
						skipped.add(item);
				}
			}
			return valid;
		}

		public override bool isEnabled(IViewMembers list)
		{
			if (list == null)
				return false;

			// The selection must hold exactly one member, an existing Folder in a view that is
			// neither read-only nor a merge preview.
			if (list.size() != 1)
				return false;

			com.tormelin.ViewMember member = list.getAt(0);

			bool RO = isViewRO(member.getView());
			if (RO || member.getView() is com.tormelin.viewcomparemerge.MergePreview)
				return false;

			return !((com.tormelin.TypedResource)member).isNew() && member is Folder;
		}
		
		public override IViewMembers[] segregate(IViewMembers selection)
		{
			int num_each_kind;
			//Items can always be added, so segregate everything.		
			num_each_kind = 1;
			
			// Everything goes into a single group that holds the whole selection.
			IViewMembers[] segregated = new IViewMembers[num_each_kind];
			segregated[0] = selection;
			
			return segregated;
		}
		
		public override bool doBulkOperation(ItemContainer container, IViewMembers validItems, ErrorHandler h)
		{
			bool result = false;
			if (!isEnabled(validItems))
				return false;

			Folder f = (Folder) validItems.getAt(0);
			Folder root = getRoot(f);
			// Create rights are checked on the selected folder, and the root also comes from it,
			// before any preset parent replaces f for the wizard.
			if (!f.hasPermissions(new PermissionCollection(Permission.GENERIC_CREATE_NEW_OBJECT), ((com.tormelin.TypedResource)f).getType()))
			{
				m_context.showError(NewFolderWizard.getNoRightsMsg());
				return false;
			}

			if (m_defaultParent != null)
				f = m_defaultParent;

			NewFolderWizard wizard = NewFolderWizard.create(container, root, f);
			if (m_defaultFolderName != null) wizard.setDefaultFolderName(m_defaultFolderName);
			if (m_context.showNewFolderWizard(wizard))
			{
				// Only a finished wizard reports its new folder to the container and makes the
				// method return true.
				container.itemsAdded(new ViewMemberList(wizard.getNewFolder()));
				result = true;
			}
			return result;
		}

		/// <summary>
		/// getRoot walks up parent links until it reaches a folder with no parent; a null folder
		/// gives null.
		/// </summary>
		private static Folder getRoot(Folder f)
		{
			if (f == null)
				return null;
			
			if (f.getParentFolder() == null)
				return f;
			return getRoot(f.getParentFolder());
		}
	}
}
