/*
 * Lists a folder's subfolders for a tree, leaving out new folders and, while filtering is on (the
 * default), deleted ones. reset and setRootFolder do nothing.
 */
using System.Windows.Forms;
namespace com.elrevia.tormelin.gui.model
{
	public class InViewFolderTreeModel:AbstractFolderTreeModel
	{
		public InViewFolderTreeModel():base()
		{
			m_filterDeleted = true;
		}
		public override void  reset()
		{
		}
		public override void  setRootFolder(com.tormelin.Folder f)
		{
		}
		public override void  setFilterDeletedItems(bool filter)
		{
			m_filterDeleted = filter;
		}
		/// <summary>
		/// Kept subfolders stay in the parent's order, and the result is a new array sized to them,
		/// empty when none pass.
		/// </summary>
		public override com.tormelin.Folder[] getChildren(com.tormelin.Folder parent, bool includeNIV)
		{
			java.util.Vector vec = new java.util.Vector();
			com.tormelin.Folder[] subs = parent.getSubFolders();
			int num_subs = subs.Length;
			for (int i = 0; i < num_subs; i++)
			{
				com.tormelin.Folder subfolder = subs[i];
				if (!subfolder.isNew())
				{
					if ((!subfolder.isDeleted() || !m_filterDeleted))
					{
						vec.addElement(subfolder);
					}
				}
			}
			com.tormelin.Folder[] children = new com.tormelin.Folder[vec.size()];
			vec.copyInto(children);
			
			return children;
		}
		
		private bool m_filterDeleted;
	}
}
