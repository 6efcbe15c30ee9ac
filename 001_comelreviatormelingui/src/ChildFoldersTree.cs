/*
 * Folder tree for the child-folders page, built from a parent folder, a root display name and a
 * root directory. setRootInformation stores these values. buildTreeNodes, an AbstractTree
 * override, then makes a new root node from them through FolderModel and the tree model and keeps
 * it in m_rootNode. Exclusion removes nodes only from the displayed tree, so resetFolders just
 * rebuilds. Every node uses the first image of a single icon strip.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;
using com.tormelin;
using java.io;

namespace com.elrevia.tormelin.gui
{
	public class ChildFoldersTree : AbstractTree
	{
		private const string SBAS_FOLDER = ".sbas";
		
		private const string EMPTY_STRING = "";

		private System.ComponentModel.Container components = null;
		
		private Folder m_parentFolder;
		
		private System.String m_resetFile = EMPTY_STRING;
		
		private System.String m_newObject = EMPTY_STRING;
		
		private System.String m_rootName = EMPTY_STRING;
		
		/// <summary>
		/// Stays null until setRootInformation runs, and buildTreeNodes then yields an empty node.
		/// </summary>
		private System.String m_rootDirectory;
		
		/// <summary>
		/// Root node from the most recent build; null before the first build.
		/// </summary>
		private System.Object m_rootNode;
		
		private ChildFoldersTreeView m_view;
		
		private ChildFoldersTreeModel m_model;
		
		private ErrorHandler m_handler;
		
		public ChildFoldersTree()
		{
			m_view = new ChildFoldersTreeView();
			m_model = new ChildFoldersTreeModel();
			m_handler = new ErrorHandlerImpl(this);
			
			// Required for Win Form Designer support
			InitializeComponent();
		}
		
		/// <summary> Clean up any resources being used.
		/// </summary>
		protected override void  Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		
		public virtual System.Object getRootNode()
		{
			return m_rootNode;
		}
		
		public virtual void  setRootInformation(Folder folder, System.String name, System.String dir)
		{
			m_parentFolder = folder;
			m_rootName = name;
			m_rootDirectory = dir;
		}
		
		public virtual System.Object getSelectedFolder()
		{
			return getSelectedUserObject();
		}
		
		public virtual void  setSelectedFolder(System.Object value_Renamed)
		{
			setSelectedUserObject(value_Renamed);
		}
		
		/// <summary>
		/// Does nothing until a build has stored a TreeNode here.
		/// </summary>
		public virtual void  selectRootFolder()
		{
			if (m_rootNode is TreeNode)
			{
				SelectedNode = (TreeNode) m_rootNode;
				((TreeNode) m_rootNode).EnsureVisible();
			}
		}
		
		public virtual void  removeSelectedFolder()
		{
			// The root is recognised by its user object being equal to the root name given to
			// setRootInformation.
			if (!getSelectedUserObject().Equals(m_rootName))
				removeNode(getSelectedUserObject());
		}
		
		public virtual void  removeAllFolders()
		{
			// Root Node cannot be removed.
			removeAllButRoot(this.Nodes);
		}
		
		/// <summary>
		/// Walks each collection from the last index down, so removing an entry does not shift
		/// entries not yet visited. It then recurses into every node's children, so nested nodes
		/// are cleared too.
		/// </summary>
		private void  removeAllButRoot(TreeNodeCollection col)
		{
			int size = col.Count;
			for (int i = (size - 1); i >= 0; i--)
			{
				TreeNode node = col[i];
				if (node != null)
				{
					if (!node.Tag.Equals(m_rootName))
						col.Remove(node);
				}
				removeAllButRoot(node.Nodes);
			}
		}
		
		public virtual void  resetFolders()
		{
			// Rebuilding restores every folder that was removed.
			refreshTree();
		}

		public override int getImageIndex(System.Object type)
		{
			return 0;
		}
		
		/// <summary>
		/// Four cases: a null directory gives an empty node. A blank or whitespace-only directory
		/// gives a description with an empty name. Otherwise the folder tree is read through
		/// FolderModel, falling back to the blank description on IOException. A null description
		/// gives an empty node.
		/// </summary>
		public override TreeNode buildTreeNodes()
		{
			if (m_rootDirectory == null)
			{
				m_rootNode = new TreeNode();
				return (TreeNode) m_rootNode;
			}
			
			NodeDescription info = null;
			
			if (m_rootDirectory.Trim().Equals(EMPTY_STRING))
			{
				info = new NodeDescription(null, EMPTY_STRING, null);
			}
			else
			{
				java.io.File directory = new java.io.File(m_rootDirectory);
				try
				{
					info = FolderModel.getDisplayableFolderTree(m_parentFolder, directory, null);
				}
				catch (java.io.IOException ioe)
				{
					// Default to setting it to blank
					info = new NodeDescription(null, EMPTY_STRING, null);
				}
			}
			
			if (info != null)
			{
				m_rootNode = m_model.buildTree(m_rootName, info, getTreeBuilder());
			}
			else
			{
				m_rootNode = new TreeNode();
			}
			return (TreeNode) m_rootNode;
		}
		
		public override TreeNodeView getTreeView()
		{
			return m_view;
		}
		
		public override bool sameObject(System.Object argument, System.Object tag)
		{
			// Compares node objects by reference, not by Equals.
			return((argument == tag) == true);
		}
		
		public override System.String[] getIconStripNames()
		{
			// There is only one strip, and getImageIndex returns 0, so every node shows the same
			// image.
			System.String[] names = new System.String[1];
			names[0] = "FolderImages.gif";
			return names;
		}

		public override bool getShowRootNodes()
		{
			return true;
		}
	}
}
