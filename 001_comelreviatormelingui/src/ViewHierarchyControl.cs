namespace com.elrevia.tormelin.gui
{
    using System;

	using System.ComponentModel;
	using System.Windows.Forms;

    using com.tormelin;
    using View = com.tormelin.View;

    /// <summary>
	/// Control that displays a tree of views based on the current view
	/// </summary>
	public class ViewHierarchyControl : FormLayoutPanel
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ViewHierarchyControl() : base()
		{
			m_view = null;
			InitializeComponent();
			setConstraints("m_tree.left=form.left+6, m_tree.top=form.top+6, m_tree.right=form.right-6, m_tree.bottom=form.bottom-6");
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		public virtual void InitializeComponent()
		{
			this.SuspendLayout();
			m_tree = new ViewTree();

			m_tree.Name = "m_tree";
			m_tree.AfterSelect += new TreeViewEventHandler(this.tree_Select);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { m_tree });
			this.Name = "ViewHierarchyControl";
			this.ResumeLayout(false);
		}
		#endregion
		
        /// <summary>
        /// Called when the user selects a view in the tree
        /// </summary>
        public virtual void tree_Select(System.Object obj, System.Windows.Forms.TreeViewEventArgs args)
        {
            // Any user selection is immediately replaced by the highlighted view, so the tree acts
            // as a display rather than a picker. selectView may raise AfterSelect again.
            if (m_view != null)
                m_tree.selectView(m_view);
        }

        /// <summary>
		/// Sets the view that should be used for constructing the hierarchy and main
		/// highlighting
		/// </summary>
		public virtual void setView(View view)
		{
            // The view must not be null, because the loop below dereferences it.
            m_view = view;
            //Go up until we hit the root view
            View root = view;
            // The whole tree is built from the topmost ancestor, so siblings and parents of the
            // given view appear as well.
            while (root.getParentView() != null)
                root = root.getParentView();
            m_tree.updateViewList(root);
            m_tree.expandAll();
            // The view is selected only after the list is rebuilt; selecting earlier would target
            // nodes that updateViewList replaces.
            m_tree.selectView(m_view);
        }

        // Data Members
        private ViewTree m_tree;
        private View m_view;
    }
}
