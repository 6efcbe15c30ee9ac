/*
 * Shows a folder tree rooted at a chosen folder, optionally with one pending new folder placed
 * under a given parent. NewFolderTreeModel rebuilds the tree from the root, the builder, the
 * parent and the node description whenever any of these change. The base class gets its view, icon
 * strip and image indices from the overrides here.
 */
namespace com.elrevia.tormelin.gui {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using com.elrevia.tormelin;
    using com.elrevia.tormelin.gui.model;
    using com.elrevia.tormelin.gui.view;

    public class NewFolderTree : AbstractTree {

	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	protected override void Dispose( bool disposing ) {
	    if( disposing ) {
		if( components != null ) {
		    components.Dispose();
		}
	    }
	    base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
	    this.components = new System.ComponentModel.Container();
	}

	private com.tormelin.Folder m_parentFolder;
	private NodeDescription m_nodeDesc;
	private com.tormelin.Folder m_root;
	private NewFolderTreeView m_view;
	private NewFolderTreeModel m_model;
	private ErrorHandler m_handler;

	public NewFolderTree() {
	    this.m_parentFolder = null;
	    this.m_root = null;
	    this.m_view = new NewFolderTreeView();
	    this.m_model = new NewFolderTreeModel();
	    this.m_handler = new ErrorHandlerImpl( this );
	    InitializeComponent();
	}

	public com.tormelin.Folder getRootFolder() {
	    return m_root;
	}

	/// <summary>
	/// Setting a new root drops any pending new folder and its parent before rebuilding, so that
	/// node does not appear under the new root.
	/// </summary>
	public void setRootFolder( com.tormelin.Folder value ) {
	    m_root = value;
	    this.m_nodeDesc = null;
	    this.m_parentFolder = null;
	    refreshTree();
	}

	public void addNewFolder( NodeDescription desc, com.tormelin.Folder parentFolder ) {
	    this.m_nodeDesc = desc;
	    this.m_parentFolder = parentFolder;
	    refreshTree();
	    if( m_nodeDesc != null ) {
		// Selection happens after the refresh, so it finds the node just built for the new
		// folder's user object.
		setSelectedUserObject( m_nodeDesc.getUserObject() );
	    }
	}

	/// <summary>
	/// Types are matched by reference against the view's three constants and mapped to image
	/// positions 0, 1 and 2 in the icon strip. Anything else gets -1.
	/// </summary>
	public override int getImageIndex( object type ) {
	    if( type == NewFolderTreeView.FOLDER_VISIBLE ) {
		return 0;
	    } else if( type == NewFolderTreeView.FOLDER_INVISIBLE ) {
		return 1;
	    } else if( type == NewFolderTreeView.FOLDER_NEW ) {
		return 2;
	    }
	    return -1;
	}

	public override TreeNode buildTreeNodes() {
	    // With no root set, an empty node is returned without calling the model.
	    if( m_root == null ) {
		return new TreeNode(); 
	    }
	    Object root = this.m_model.buildTree( m_root, getTreeBuilder(), m_parentFolder, m_nodeDesc );
	    return (TreeNode) root;
	}

	public override TreeNodeView getTreeView() {
	    return m_view;
	}

	public override bool sameObject( object argument, object tag ) {
	    return argument.Equals( tag );
	}

	public override String[] getIconStripNames() {
	    return new String[] { "FolderImages.gif" };
	}

	public override bool getShowRootNodes() {
	    return true;
	}
    }
}
