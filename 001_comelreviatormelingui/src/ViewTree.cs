namespace com.elrevia.tormelin.gui {
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.view;
using com.elrevia.tormelin.gui.model;



// <summary>
// A custom tree for viewing views.
// </summary>
public class ViewTree : AbstractTree, ICollapsable
{
	// <summary>
	// Constructor for this class.
	// </summary>
	public ViewTree()
	{
		m_treeView = new ViewTreeView();
		m_model = new ViewTreeModel();
		m_view = null;
		// Nodes are kept in sorted order by the TreeView.
		Sorted = true;
	}

	public virtual com.tormelin.View getSelectedView()
	{
		System.Object obj = getSelectedUserObject();
		if (obj is com.tormelin.View)
			return ((com.tormelin.View)obj);
		else
			return null;
	}

	public virtual void updateViewList(com.tormelin.View defaultView)
	{
		// The default view is stored before the rebuild because buildTreeNodes reads it.
		m_view = defaultView;
		refreshTree();
	}

	public virtual void clear()
	{
		ViewTree viewTree = this;

		viewTree.SuspendLayout();
		viewTree.Nodes.Clear();
		viewTree.ResumeLayout();
	}

	public virtual void selectView(com.tormelin.View view)
	{
		setSelectedUserObject(view);
	}

	public virtual void expandAll()
	{
		ViewTree tree = this;
		tree.ExpandAll();
	}

	public virtual void collapseAll()
	{
		ViewTree tree = this;
		tree.CollapseAll();
	}

	public virtual bool canExpandAll()
	{
		return true;
	}

	public virtual bool canCollapseAll()
	{
		return true;
	}

	// <summary>
	// Overriden from {@link AbstractTree}.
	// </summary>
	[com.ms.vjsharp.cor.JavaFlags(4)]
	public override int getImageIndex(System.Object type)
	{
		// Indexes into the icon strip named by getIconStripNames. -1 for any other node type.
		if (type == "view")
			return 5;
		if (type == "blocked view")
			return 8;
		return -1;
	}

	// <summary>
	// Construct the tree nodes.
	// </summary>
	[com.ms.vjsharp.cor.JavaFlags(4)]
	public override System.Windows.Forms.TreeNode buildTreeNodes()
	{
		// With no default view, an empty node is returned rather than null, so the tree is simply
		// left empty.
		if (m_view == null)
			return new System.Windows.Forms.TreeNode();

		System.Object rootObject = m_model.buildTree(m_view, this.getTreeBuilder());
		return (TreeNode)rootObject;
	}

	// <summary>
	// Overriden from AbstractTree.
	// </summary>
	[com.ms.vjsharp.cor.JavaFlags(4)]
	public override TreeNodeView getTreeView()
	{
		return m_treeView;
	}

	[com.ms.vjsharp.cor.JavaFlags(4)]
	public override bool sameObject(System.Object argument, System.Object tag)
	{
		// Nodes match by reference identity. A separate View object for the same view will not be
		// found by selectView.
		return argument == tag;
	}

	// <summary>
	// Returns the strip names of the icons to use for the view tree nodes.
	// </summary>
	[com.ms.vjsharp.cor.JavaFlags(4)]
	public override System.String[] getIconStripNames()
	{
		return new System.String[]{"ServerProjectView.gif"};
	}

	// <summary>
	// Returns whether we should show the root view nodes.
	// </summary>
	[com.ms.vjsharp.cor.JavaFlags(4)]
	public override bool getShowRootNodes()
	{
		return true;
	}

	// <summary>
	// Private data.
	// </summary>
	private ViewTreeView m_treeView;
	private ViewTreeModel m_model;
	private com.tormelin.View m_view;

}
} // namespace com.elrevia.tormelin.gui
