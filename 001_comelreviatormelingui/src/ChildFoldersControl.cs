/*
 * Wizard page that shows a tree of child folders under a root, with a read-only note, an Exclude
 * button that removes the selected folder and a Reset button that rebuilds the tree. A caller
 * fills the tree through updateChildFoldersList. initialize lets an optional listener prepare the
 * page before focus moves to the tree. Selection changes enable Exclude only for a folder other
 * than the root, and the page always reports that it can proceed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using Label = System.Windows.Forms.Label;

namespace com.elrevia.tormelin.gui
{
	public class ChildFoldersControl : WizardControl
	{
		private const string INITIALIZE_COMMAND = "initialize";
		
		private const string ADD_CHILD_FOLDERS = "Add Child Folders";
		
		private ChildFoldersTree m_tree;
		private Button m_exclude;
		private Button m_reset;
		private WizardInitListener m_initListener = null;
		
		public ChildFoldersControl()
		{
			InitializeComponent();
			this.engine.SetEnabled(this, true);
			
			// Builds a constraint fragment from the two buttons and "left", which is spliced into
			// the constraint string below.
			System.String easternButtonsLeftRight = UIUtils.lineUp(new Control[]{m_exclude, m_reset}, "left");
			// The tree fills the space below its label, down to a 6-pixel bottom margin and up to
			// 6 pixels left of the button column.
			engine.setConstraints("area.left=form.left+6, area.top=form.top+6, area.right=form.right-6, treeLabel.left=form.left+6, treeLabel.top=area.bottom+12, m_tree.left=form.left+6, m_tree.top=treeLabel.bottom+1, m_exclude.right=form.right-6, m_exclude.top=m_tree.top, m_reset.right=form.right-6, m_reset.top=m_exclude.bottom+6, " + easternButtonsLeftRight + ", " + "m_tree.bottom=form.bottom-6, " + "m_tree.right=m_exclude.left-6");
			TabOrder.setTabOrder("area, treeLabel, m_tree, m_exclude, m_reset", this);
		}
		
		/// <summary> Method is used to prepare the component for use. Loads resources.
		/// </summary>
		public virtual void InitializeComponent()
		{
			this.SuspendLayout();
			
			m_tree = new ChildFoldersTree();
			m_tree.AfterSelect += new TreeViewEventHandler(tree_Select);
			m_tree.Location = new Point(0, 0);
			m_tree.Name = "m_tree";
			m_tree.Size = new Size(300, 200);
			
			m_exclude = new Button();
			com.elrevia.tormelin.gui.model.action.ActionInfo actionInfo = Res.getActionInfo(ResIDs.EXCLUDE_BUTTON_ACTION);
			m_exclude.Text = actionInfo.getText();
			m_exclude.Location = new Point(0, 0);
			m_exclude.Name = "m_exclude";
			m_exclude.Size = new Size(80, 20);
			m_exclude.Click += new System.EventHandler(this.exclude_Click);
			
			m_reset = new Button();
			actionInfo = Res.getActionInfo(ResIDs.RESET_BUTTON_ACTION);
			m_reset.Text = actionInfo.getText();
			m_reset.Location = new Point(0, 0);
			m_reset.Name = "m_reset";
			m_reset.Size = new Size(80, 20);
			m_reset.Click += new System.EventHandler(this.reset_Click);
			
			TextBox area = ButtonFactory.createTextBoxNote(this);
			area.Text = Res.getString(ResIDs.CHILD_FOLDERS_EXCLUDE_NOTE);
			area.Multiline = true;
			area.AcceptsTab = false;
			area.WordWrap = true;
			area.Location = new Point(0, 0);
			area.Name = "area";
			area.Size = new Size(200, 60);
			area.BackColor = background;
			area.BorderStyle = BorderStyle.None;
			area.ReadOnly = true;
			
			Label treeLabel = new Label();
			actionInfo = Res.getActionInfo(ResIDs.TORMELIN_FOLDERS_LABEL_ACTION);
			treeLabel.Text = actionInfo.getText();
			treeLabel.Location = new Point(0, 0);
			treeLabel.Name = "treeLabel";
			treeLabel.Size = new Size(80, 16);
			treeLabel.BackColor = background;
			
			Controls.AddRange(new Control[]{m_tree, treeLabel, m_exclude, m_reset, area});
			this.ResumeLayout(false);
		}
		
		public virtual System.Object getSelectedFolder()
		{
			return m_tree.getSelectedFolder();
		}

		public virtual System.Windows.Forms.TreeNode getTreeRoot()
		{
			return (TreeNode) m_tree.getRootNode();
		}
		
		/// <summary>
		/// The root information must be stored before the rebuild reads it. Selecting the root
		/// afterwards leaves a selection for which tree_Select disables Exclude.
		/// </summary>
		public virtual void  updateChildFoldersList(Folder folder, System.String proj, System.String def)
		{
			m_tree.setRootInformation(folder, proj, def);
			m_tree.refreshTree();
			m_tree.selectRootFolder();
		}
		
		public virtual void  setInitializeListener(WizardInitListener listener)
		{
			m_initListener = listener;
		}

		/// <summary>
		/// The listener is optional. Without one, the page only moves focus to the tree.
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
			return true;
		}
		
		public virtual void  addTreeSelectionListener(TreeViewEventHandler listener)
		{
			m_tree.AfterSelect += listener;
		}
		
		public virtual TreeView getTree()
		{
			return m_tree;
		}
		public virtual void  selectFile(java.io.File file)
		{
			m_tree.setSelectedFolder(file);
		}
		
		/// <summary>
		/// The root test compares the selected object with the root node's user object by
		/// reference.
		/// </summary>
		public virtual void  tree_Select(System.Object obj, TreeViewEventArgs args)
		{
			if (m_tree.getSelectedFolder() == null || m_tree.getSelectedFolder() == m_tree.getUserObject(this.getTreeRoot()))
				m_exclude.Enabled = false;
			else
				m_exclude.Enabled = true;
		}
		
		public virtual void  exclude_Click(System.Object obj, System.EventArgs args)
		{
			m_tree.removeSelectedFolder();
		}
		
		/// <summary>
		/// Rebuilding from the stored root information brings back folders removed with Exclude.
		/// </summary>
		public virtual void  reset_Click(System.Object obj, System.EventArgs args)
		{
			m_tree.resetFolders();
			m_tree.selectRootFolder();
		}
	}
}
