/*
 * Provides a wizard page that shows a folder's child folders in a tree. The user can exclude the
 * selected folder, exclude all of them, or reset the list. InitializeComponent builds the tree,
 * buttons and notes into the inherited centerPanel, and centerEngine constraints then position
 * them by name. Callers load a folder with updateChildFoldersList and read the result through
 * getSelectedFolder and getTreeRoot. An optional WizardInitListener runs each time the page is
 * initialized, before the root folder is selected.
 */
namespace com.elrevia.tormelin.gui {
    using System;
    using System.ComponentModel;
    using System.Drawing;

    using System.Windows.Forms;

    using com.elrevia.tormelin.gui.model.action;
    using com.elrevia.tormelin.gui.model;
    using com.elrevia.tormelin.gui.view;
    using com.tormelin;

    public class NewChildFoldersControl : BannerWizardControl {

	private ChildFoldersTree m_tree;

	/// <summary>
	/// Kept as a field, unlike the other buttons, because tree_Select toggles its Enabled state.
	/// </summary>
	private System.Windows.Forms.Button m_exclude;

	private WizardInitListener m_initListener;

	public NewChildFoldersControl() : base( Res.getString( ResIDs.FOLDER_WIZARD_CHILD_FOLDERS_TITLE ),
						Res.getString( ResIDs.FOLDER_WIZARD_CHILD_FOLDERS_SUBTITLE ) ) {
	    this.m_initListener = null;
	    InitializeComponent();

	    centerEngine.SetEnabled( centerPanel, true );
	    // The tree's right edge is tied to the left of the note column, and its bottom to 6 pixels
	    // above the "all" button. The tree therefore takes whatever space the notes and buttons
	    // leave.
	    centerEngine.setConstraints( "treeLabel.left=form.left+6, treeLabel.top=form.top+6, " +
					 "m_tree.left=form.left+6, m_tree.top=treeLabel.bottom+1, " +
					 "m_exclude.left=form.left+6, m_exclude.bottom=form.bottom-6, " +
					 "all.right=m_tree.right, all.bottom=form.bottom-6, " +
					 "m_tree.bottom=all.top-6, " +
					 "child.right=form.right-6, child.top=form.top+6, " +
					 "re.left=child.left, re.top=child.bottom+24, " +
					 "reset.left=child.left, reset.top=re.bottom+6, " +
					 "m_tree.right=child.left-6" );
	    TabOrder.setTabOrder( "treeLabel, m_tree, m_exclude, all, child, re, reset",
				  centerPanel );
	}

	public void InitializeComponent() {
	    this.SuspendLayout();

	    this.m_tree = new ChildFoldersTree();
	    this.m_tree.AfterSelect += new TreeViewEventHandler( tree_Select );
	    this.m_tree.Location = new System.Drawing.Point( 0, 0 );
	    this.m_tree.Name = "m_tree";
	    this.m_tree.Size = new System.Drawing.Size( 300, 200 );

	    this.m_exclude = new System.Windows.Forms.Button();
	    ActionInfo ai = Res.getActionInfo( ResIDs.EXCLUDE_E_BUTTON_ACTION );
	    this.m_exclude.Text = ai.getText();
	    this.m_exclude.Location = new System.Drawing.Point( 0, 0 );
	    this.m_exclude.Name = "m_exclude";
	    this.m_exclude.Size = new System.Drawing.Size( 80, 20 );
	    this.m_exclude.Click += new System.EventHandler( this.exclude_Click );

	    System.Windows.Forms.Button all = new System.Windows.Forms.Button();
	    ai = Res.getActionInfo( ResIDs.EXCLUDE_ALL_BUTTON_ACTION );
	    all.Text = ai.getText();
	    all.Location = new System.Drawing.Point( 0, 0 );
	    all.Name = "all";
	    all.Size = new System.Drawing.Size( 80, 20 );
	    all.Click += new System.EventHandler( this.all_Click );

	    System.Windows.Forms.Button reset = new System.Windows.Forms.Button();
	    ai = Res.getActionInfo( ResIDs.RESET_FOLDERS_BUTTON_ACTION );
	    reset.Text = ai.getText();
	    reset.Location = new System.Drawing.Point( 0, 0 );
	    reset.Name = "reset";
	    reset.Size = new System.Drawing.Size( 80, 20 );
	    reset.Click += new System.EventHandler( this.reset_Click );

	    System.Windows.Forms.TextBox child = ButtonFactory.createTextBoxNote( this.centerPanel );
	    child.Text = Res.getString( ResIDs.CHILD_FOLDERS_CAN_BE_ADDED_NOTE );
	    child.Multiline = true;
	    child.AcceptsTab = false;
	    child.WordWrap = true;
	    child.Location = new System.Drawing.Point( 0, 0 );
	    child.Name = "child";
	    child.Size = new System.Drawing.Size( 200, 100 );
	    child.BackColor = this.BackColor;
	    child.BorderStyle = System.Windows.Forms.BorderStyle.None;
	    child.ReadOnly = true;

	    System.Windows.Forms.TextBox re = ButtonFactory.createTextBoxNote( this.centerPanel );
	    re.Text = Res.getString( ResIDs.REDISPLAY_EXCLUDED_FOLDERS_NOTE );
	    re.Multiline = true;
	    re.AcceptsTab = false;
	    re.WordWrap = true;
	    re.Location = new System.Drawing.Point( 0, 0 );
	    re.Name = "re";
	    re.Size = new System.Drawing.Size( 200, 40 );
	    re.BackColor = this.BackColor;
	    re.BorderStyle = System.Windows.Forms.BorderStyle.None;
	    re.ReadOnly = true;

	    System.Windows.Forms.Label treeLabel = new System.Windows.Forms.Label();
	    ai = Res.getActionInfo( ResIDs.FOLDER_CHILD_FOLDERS_LABEL_ACTION );
	    treeLabel.Text = ai.getText();
	    treeLabel.Location = new System.Drawing.Point( 0, 0 );
	    treeLabel.Name = "treeLabel";
	    treeLabel.Size = new System.Drawing.Size( 80, 16 );

	    this.centerPanel.Controls.AddRange( new System.Windows.Forms.Control[] {
										this.m_tree,
										treeLabel,
										child,
										re,
										this.m_exclude,
										all,
										reset
									    } );

	    this.ResumeLayout( false );
	}

	public object getSelectedFolder() {
	    return this.m_tree.getSelectedFolder();
	}

	public TreeNode getTreeRoot() {
	    return (TreeNode) this.m_tree.getRootNode();
	}

	public void updateChildFoldersList( 	com.tormelin.Folder folder,
						String name,
						String dir ) {
	    // Root information is set and the tree refreshed before the root is selected, so the
	    // selection is made on the tree built from the new folder.
	    this.m_tree.setRootInformation( folder, name, dir );
	    this.m_tree.refreshTree();
	    this.m_tree.selectRootFolder();
	}

	public void setInitializeListener( WizardInitListener listener ) {
	    m_initListener = listener;
	}

	public override void initialize() {
	    if( m_initListener != null ) {
		m_initListener.initialize( this );
	    }
	    this.m_tree.selectRootFolder();
	}

	public override bool isSelectionEnabled(){
	    return true;
	}

	public override bool canProceed(){
	    return true;
	}

	public void addTreeSelectionListener( TreeViewEventHandler listener ) {
	    this.m_tree.AfterSelect += listener;
	}

	public System.Windows.Forms.TreeView getTree() {
	    return this.m_tree;
	}

	public TreeNode getRootNode() {
	    return (TreeNode) this.m_tree.getRootNode();
	}

	public void selectFile( Object file ) {
	    this.m_tree.setSelectedFolder( file );
	}

	public void tree_Select(object obj, TreeViewEventArgs args) {
	    // The exclude button is turned off when nothing is selected or the selection is the root
	    // folder, so the root itself cannot be excluded through it.
	    if( m_tree.getSelectedFolder() == null ||
		m_tree.getSelectedFolder() == m_tree.getUserObject( getTreeRoot() ) ) {
		this.m_exclude.Enabled = false;
	    } else {
		this.m_exclude.Enabled = true;
	    }
	}

	public void exclude_Click( System.Object obj, System.EventArgs args ) {
	    this.m_tree.removeSelectedFolder();
	}

	public void all_Click( System.Object obj, System.EventArgs args ) {
	    this.m_tree.removeAllFolders();
	}

	/// <summary>
	/// After a reset the root is selected again, which also turns the exclude button back off
	/// through tree_Select.
	/// </summary>
	public void reset_Click( System.Object obj, System.EventArgs args ) {
	    this.m_tree.resetFolders();
	    this.m_tree.selectRootFolder();
	}
    }
}
