
/*
 * A wizard page that shows a folder tree beside two read-only notes. The caller sets the root
 * folder and adds the new folder. That node is recorded and the tree updates itself. An optional
 * init listener runs each time the page is initialized, just before the tree takes focus.
 */
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui{
    using Folder = com.tormelin.Folder;

	/// <summary>
    /// A wizard page that shows a project's folder tree with the new folders added,
    /// so the user can review them.
	/// </summary>
	public class ReviewFolderControl:WizardControl
	{
		/// <summary>
		/// Each call overwrites the stored node, so getNewNode reports only the most recent node
		/// added.
		/// </summary>
		virtual public void  addNewFolder(NodeDescription newNode, Folder folder)
		{
			this.m_newNode = newNode;
			m_tree.addNewFolder(newNode, folder);
		}
		
		/// <summary>
		/// Returns null until addNewFolder has been called.
		/// </summary>
		public virtual NodeDescription getNewNode()
		{
			return m_newNode;
		}
		private NewFolderTree m_tree = null;
		private WizardInitListener m_initListener = null;
		
		private NodeDescription m_newNode = null;
		
		/// <summary>
		/// The layout and tab-order strings name the child controls by the Name values set in
		/// InitializeComponent, so InitializeComponent must run first. Renaming a control there
		/// means updating these strings. The tree fills the left side below the label, and its
		/// right edge stops 6 pixels short of the notes stacked on the right.
		/// </summary>
		public ReviewFolderControl():base()
		{
			m_initListener = null;
			
			InitializeComponent();
			engine.SetEnabled(this, true);
            engine.setConstraints("label.left=form.left+6, label.top=form.top+6, " + 
                "m_tree.left=form.left+6, m_tree.top=label.bottom+1, m_tree.bottom=form.bottom-6, " +
                "display.right=form.right-6, display.top=form.top+6, complete.left=display.left, complete.top=display.bottom+12, " +
                "m_tree.right=display.left-6");
            TabOrder.setTabOrder("label, m_tree, display, complete", this);
		}
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.MaintainabilityRules", "CA1502:AvoidExcessiveComplexity")]
		public virtual void  InitializeComponent()
		{
			this.SuspendLayout();
			//
			// m_tree
			//
			m_tree = new NewFolderTree();
			m_tree.Location = new System.Drawing.Point(0, 0);
			m_tree.Name = "m_tree";
			m_tree.Size = new System.Drawing.Size(300, 200);
			//
			// display
			//
            System.Windows.Forms.TextBox display = ButtonFactory.createTextBoxNote(this);
			display.Text = Res.getString(ResIDs.TORMELIN_FOLDER_TREE_NOTE);
			display.Multiline = true;
			display.AcceptsTab = false;
			display.WordWrap = true;
			display.Location = new System.Drawing.Point(0, 0);
			display.Name = "display";
			display.Size = new System.Drawing.Size(200, 40);
			display.BackColor = background;
			display.BorderStyle = System.Windows.Forms.BorderStyle.None;
			display.ReadOnly = true;
			//
			// complete
			//
            System.Windows.Forms.TextBox complete = ButtonFactory.createTextBoxNote(this);
			complete.Text = Res.getString(ResIDs.CLICK_FINISH_NEW_FOLDERS_NOTE);
			complete.Multiline = true;
			complete.AcceptsTab = false;
			complete.WordWrap = true;
			complete.Location = new System.Drawing.Point(0, 0);
			complete.Name = "complete";
			complete.Size = new System.Drawing.Size(200, 40);
			complete.BackColor = background;
			complete.BorderStyle = System.Windows.Forms.BorderStyle.None;
			complete.ReadOnly = true;
			//
			// label
            //  
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
			com.elrevia.tormelin.gui.model.action.ActionInfo actionInfo = Res.getActionInfo(ResIDs.TORMELIN_FOLDER_TREE_LABEL_ACTION);
			label.Text = actionInfo.getText();
			label.Location = new System.Drawing.Point(0, 0);
			label.Name = "label";
			label.BackColor = background;
			label.Size = new System.Drawing.Size(80, 16);
			
			//
			// ReviewFolderControl
			//
			this.Controls.AddRange(new System.Windows.Forms.Control[] {m_tree, label, display, complete});
			this.Name = "ReviewFolderControl";

			this.ResumeLayout(false);
		}
		
		public virtual void  setRootFolder(Folder folder)
		{
			m_tree.setRootFolder(folder);
		}
		
		/// <summary>
		/// A null listener is skipped. Otherwise it receives this page before the tree is focused.
		/// </summary>
		public override void  initialize()
		{
			if (m_initListener != null)
				m_initListener.initialize(this);
			m_tree.Focus();
		}
		
		public override bool isSelectionEnabled()
		{
			return true;
		}
		
		public override bool canProceed()
		{
            // we don't need to check to enable the next button here
            // since all that is needed is a click on the next button,
            // which occurs whether or not they entered a new folder
            return true;
		}
		
		/// <summary>
		/// Handlers are added to the tree's AfterSelect event, so adding the same handler twice
		/// makes it run twice.
		/// </summary>
		public virtual void  addTreeSelectionListener(System.Windows.Forms.TreeViewEventHandler listener)
		{
			m_tree.AfterSelect+=listener;
		}
		
		public virtual System.Windows.Forms.TreeView getTree()
		{
			return m_tree;
		}
		
		/// <summary>
		/// Replaces any earlier listener. Passing null stops the callback in initialize.
		/// </summary>
		public virtual void  setInitializeListener(WizardInitListener list)
		{
			m_initListener = list;
		}
	}
}
