/*
 * Provides the wizard page where the user names a new folder, describes it and picks a working
 * directory, with explanatory notes between the fields. InitializeComponent places the controls in
 * centerPanel, and centerEngine constraints lay them out by name. The wizard gates moving on
 * through isSelectionEnabled and canProceed, which depend only on a non-blank name. The getters
 * then return the entered values, with the description and working folder trimmed. setParentFolder
 * supplies a fallback start location for the browse dialog.
 */
namespace com.elrevia.tormelin.gui {
    using System;
    using System.ComponentModel;
    using System.Drawing;

    using System.IO;
    using System.Windows.Forms;

    using com.elrevia.tormelin.gui.model.action;
    using com.elrevia.tormelin.gui.model;
    using com.tormelin;

    public class NewFolderNameControl : BannerWizardControl {

	private const String INITIALIZE_COMMAND = "initialize";
	private const String EMPTY_STRING = "";

	private TormeLinRichTextBox m_name;
	private TormeLinRichTextBox m_description;
	private TormeLinRichTextBox m_folder;

	private com.tormelin.Folder m_parentFolder;
	
	private WizardInitListener m_initListener;

	private ErrorHandlerImpl m_handler;

	public NewFolderNameControl() : base( Res.getString( ResIDs.FOLDER_WIZARD_NAME_TITLE ),
					      Res.getString( ResIDs.PROVIDE_FOLDER_NAME_DESCRIPTION_NOTE ) ) {
	    this.m_parentFolder = null;
	    this.m_initListener = null;
	    // One handler instance is created here and reused by canProceed for every warning.
	    this.m_handler = new ErrorHandlerImpl( this );
	    InitializeComponent();
	    
	    centerEngine.SetEnabled( centerPanel, true );
	    centerEngine.setConstraints( "caption.left=form.left+6, caption.top=form.top+6, " +
					 "caption.right=form.right-6, " +
					 "nameLabel.left=form.left+6, nameLabel.top=caption.bottom+6, " +
					 "m_name.left=nameLabel.right+6, m_name.top=nameLabel.top, " +
					 "m_name.right=form.right-6, " +
					 "use.left=form.left+6, use.top=m_name.bottom+6, " +
					 "use.right=form.right-6, " +
					 "folderLabel.left=form.left+6, folderLabel.top=use.bottom+12, " +
					 "m_folder.left=form.left+6, m_folder.top=folderLabel.bottom+1, " +
					 "m_folder.right=form.right-6, " +
					 "browse.right=form.right-6, browse.top=m_folder.bottom+6, " +
					 "descLabel.left=form.left+6, descLabel.top=browse.bottom+12, " +
					 "m_description.left=form.left+6, m_description.top=descLabel.bottom+1, " +
					 "m_description.right=form.right-6, " +
					 "exist.left=form.left+6, exist.bottom=form.bottom-6, " +
					 "exist.right=form.right-6, " +
					 "m_description.bottom=exist.top-6" );
	    TabOrder.setTabOrder( "caption, nameLabel, m_name, use, folderLabel, m_folder, browse, " +
				  "descLabel, m_description, exist", centerPanel );
	}

	public void InitializeComponent() {
	    this.SuspendLayout();

	    System.Windows.Forms.Label nameLabel = new System.Windows.Forms.Label();
	    ActionInfo ac = Res.getActionInfo( ResIDs.FOLDER_NAME_LABEL_ACTION );
	    nameLabel.Text = ac.getText();
	    nameLabel.Name = "nameLabel";
	    nameLabel.Location = new System.Drawing.Point( 0, 0 );
	    nameLabel.Size = new System.Drawing.Size( 80, 16 );

	    this.m_name = new TormeLinRichTextBox();
	    this.m_name.Text = Res.getString( ResIDs.NEW_FOLDER );
	    this.m_name.MaxLength = 254;
	    this.m_name.Name = "m_name";
	    this.m_name.Location = new System.Drawing.Point( 0, 0 );
	    this.m_name.Size = new System.Drawing.Size( 80, 20 );

	    System.Windows.Forms.Label descLabel = new System.Windows.Forms.Label();
	    ac = Res.getActionInfo( ResIDs.FOLDER_DESCRIPTION_LABEL_ACTION );
	    descLabel.Text = ac.getText();
	    descLabel.Name = "descLabel";
	    descLabel.Location = new System.Drawing.Point( 0, 0 );
	    descLabel.Size = new System.Drawing.Size( 80, 16 );

	    this.m_description = new TormeLinRichTextBox();
	    this.m_description.MaxLength = 254;
	    this.m_description.Multiline = true;
	    this.m_description.ScrollBars = RichTextBoxScrollBars.Vertical;
	    this.m_description.AcceptsTab = false;
	    this.m_description.WordWrap = true;
	    this.m_description.Name = "m_description";
	    this.m_description.Location = new System.Drawing.Point( 0, 0 );
	    this.m_description.Size = new System.Drawing.Size( 200, 100 );

	    System.Windows.Forms.TextBox caption = ButtonFactory.createTextBoxNote( this.centerPanel );
	    caption.Text = Res.getString( ResIDs.PROVIDE_FOLDER_NAME_DESCRIPTION_NOTE );
	    caption.Multiline = true;
	    caption.AcceptsTab = false;
	    caption.WordWrap = true;
	    caption.Location = new System.Drawing.Point( 0, 0 );
	    caption.Name = "caption";
	    caption.Size = new System.Drawing.Size( 300, 20 );
	    caption.BackColor = this.BackColor;
	    caption.BorderStyle = System.Windows.Forms.BorderStyle.None;
	    caption.ReadOnly = true;

	    System.Windows.Forms.TextBox exist = ButtonFactory.createTextBoxNote( this.centerPanel );
	    exist.Text = Res.getString( ResIDs.WORKING_FOLDER_NON_EXISTANT_NOTE );
	    exist.Multiline = true;
	    exist.AcceptsTab = false;
	    exist.WordWrap = true;
	    exist.Location = new System.Drawing.Point( 0, 0 );
	    exist.Name = "exist";
	    exist.Size = new System.Drawing.Size( 300, 20 );
	    exist.BackColor = this.BackColor;
	    exist.BorderStyle = System.Windows.Forms.BorderStyle.None;
	    exist.ReadOnly = true;

	    System.Windows.Forms.TextBox use = ButtonFactory.createTextBoxNote( this.centerPanel );
	    use.Text = Res.getString( ResIDs.SELECT_FOLDER_AUTOMATICALLY_NOTE );
	    use.Multiline = true;
	    use.AcceptsTab = false;
	    use.WordWrap = true;
	    use.Location = new System.Drawing.Point( 0, 0 );
	    use.Name = "use";
	    use.Size = new System.Drawing.Size( 300, 40 );
	    use.BackColor = this.BackColor;
	    use.BorderStyle = System.Windows.Forms.BorderStyle.None;
	    use.ReadOnly = true;

	    System.Windows.Forms.Label folderLabel = new System.Windows.Forms.Label();
	    ac = Res.getActionInfo( ResIDs.WORKING_FOLDER_LABEL_ACTION );
	    folderLabel.Text = ac.getText();
	    folderLabel.Name = "folderLabel";
	    folderLabel.Location = new System.Drawing.Point( 0, 0 );
	    folderLabel.Size = new System.Drawing.Size( 80, 16 );

	    this.m_folder = new TormeLinRichTextBox();
	    this.m_folder.Name = "m_folder";
	    this.m_folder.Location = new System.Drawing.Point( 0, 0 );
	    this.m_folder.Size = new System.Drawing.Size( 80, 20 );

	    System.Windows.Forms.Button browseFolder = new System.Windows.Forms.Button();
	    ac = Res.getActionInfo( ResIDs.BROWSE_BUTTON_ACTION );
	    browseFolder.Text = ac.getText();
	    browseFolder.Name = "browse";
	    browseFolder.Location = new System.Drawing.Point( 0, 0 );
	    browseFolder.Size = new System.Drawing.Size( 80, 16 );
	    browseFolder.Click += new System.EventHandler( this.browse_Click );
	    
	    this.centerPanel.Controls.AddRange( new System.Windows.Forms.Control[] {
											nameLabel,
											this.m_name,
											descLabel,
											this.m_description,
											caption,
											exist,
											use,
											folderLabel,
											this.m_folder,
											browseFolder
										    } );
	    this.centerPanel.Size = new System.Drawing.Size( 500, 350 );
	    this.ResumeLayout( false );
	}

	public void setFolderName( String name ) {
	    this.m_name.Text = name;
	}

	/// <summary>
	/// The name is returned untrimmed, unlike the description and working folder, even though
	/// isSelectionEnabled judges it after trimming.
	/// </summary>
	public String getFolderName() {
	    return this.m_name.Text;
	}

	public String getFolderDescription() {
	    return this.m_description.Text.Trim();
	}

	public String getWorkingFolder() {
	    return this.m_folder.Text.Trim();
	}

	public void setWorkingFolder( String text ) {
	    this.m_folder.Text = text;
	}

	public void setParentFolder( com.tormelin.Folder parent ) {
	    m_parentFolder = parent;
	}

	public void addInitializerListener( WizardInitListener listener ) {
	    m_initListener = listener;
	}

	public override void initialize() {
	    if( m_initListener != null ) {
		m_initListener.initialize( this );
	    }
	    this.m_name.Focus();
	}

	public override bool isSelectionEnabled(){
	    if( this.m_name.Text.Trim().Equals( EMPTY_STRING ) ) {
		return false;
	    }
	    return true;
	}

	public override bool canProceed(){
	    // A blank name shows the warning and keeps the wizard on this page by returning false.
	    if( !isSelectionEnabled() ) {
		UserInput.showWarning( m_handler, Res.getString( ResIDs.ENTER_FOLDER_NAME_WARNING_MSG ) );
		return false;
	    }
	    return true;
	}

	public void browse_Click(System.Object sender, System.EventArgs ea) {
	    FolderBrowserDialog fileBrowserDialog = new FolderBrowserDialog();
	    
	    // The dialog starts in the typed path when it names an existing directory. Otherwise it
	    // starts in the parent folder's path, and failing that at the dialog's default. The text
	    // box changes only when the user confirms with OK.
	    java.io.File workingFolder = new java.io.File( m_folder.Text );
	    if( workingFolder.isDirectory() ) {
		fileBrowserDialog.SelectedPath = m_folder.Text;
	    }
	    else if( m_parentFolder != null ) {
		fileBrowserDialog.SelectedPath = m_parentFolder.getPath();
	    }

	    if (fileBrowserDialog.ShowDialog( this ).Equals( DialogResult.OK ) ) {
		this.m_folder.Text = fileBrowserDialog.SelectedPath;
	    } 
	    fileBrowserDialog.Dispose();
	}
    }
}
