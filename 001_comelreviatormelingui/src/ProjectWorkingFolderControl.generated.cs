/*
 * A wizard page asking for a project working folder, with a text field and a browse button laid
 * out by constraint strings keyed to the controls' Name values. canProceed accepts only an
 * absolute path, and asks the user before continuing when that folder does not exist.
 */
namespace com.elrevia.tormelin.gui {
    public class ProjectWorkingFolderControl : global::com.elrevia.tormelin.gui.BannerWizardControl {
        private const string USER_DIR = "user.dir";
        private const string PROJECT_WORKING_FOLDER = "Project Working Folder";
        private const string EMPTY_STRING = "";
        private com.elrevia.tormelin.gui.TormeLinRichTextBox m_folder;
        /// <summary>
        /// The layout and tab order strings name label, m_folder and browse, matching the Name
        /// values set in InitializeComponent.
        /// </summary>
        public ProjectWorkingFolderControl() : base(com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.PROJECT_WIZARD_WORKING_FOLDER_TITLE), com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.PROJECT_WIZARD_WORKING_FOLDER_SUBTITLE)) {
            this.InitializeComponent();
            this.centerEngine.SetEnabled(this.centerPanel, true);
            this.centerEngine.setConstraints("label.left=form.left+6, label.top=form.top+6, " + "m_folder.left=form.left+6, m_folder.top=label.bottom+1, " + "m_folder.right=form.right-6, browse.right=form.right-6, " + "browse.top=m_folder.bottom+6");
            TabOrder.setTabOrder("label, m_folder, browse", this.centerPanel);
        }

        public virtual void InitializeComponent() {
            this.SuspendLayout();
            global::System.Windows.Forms.Label label = new global::System.Windows.Forms.Label();
            com.elrevia.tormelin.gui.model.action.ActionInfo actionInfo = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.DEFAULT_WORKING_FOLDER_LABEL_ACTION);
            label.Text = actionInfo.getText();
            label.Name = "label";
            label.Location = new global::System.Drawing.Point(0, 0);
            label.Size = new global::System.Drawing.Size(80, 16);
            this.m_folder = new com.elrevia.tormelin.gui.TormeLinRichTextBox();
            this.m_folder.Name = "m_folder";
            this.m_folder.Location = new global::System.Drawing.Point(0, 0);
            this.m_folder.Size = new global::System.Drawing.Size(80, 20);
            global::System.Windows.Forms.Button browse = new global::System.Windows.Forms.Button();
            actionInfo = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.BROWSE_BUTTON_ACTION);
            browse.Text = actionInfo.getText();
            browse.Name = "browse";
            browse.Location = new global::System.Drawing.Point(0, 0);
            browse.Size = new global::System.Drawing.Size(80, 20);
            browse.Click += new global::System.EventHandler(this.browse_Click);
            global::System.Windows.Forms.Control.ControlCollection controls = this.centerPanel.Controls;
            global::System.Windows.Forms.Control[] children = new global::System.Windows.Forms.Control[3];
            children[0] = label;
            children[1] = this.m_folder;
            children[2] = browse;
            controls.AddRange(children);
            this.centerPanel.Size = new global::System.Drawing.Size(500, 350);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The dialog starts at the typed path when there is one, and only an OK result overwrites
        /// the field.
        /// </summary>
        public virtual void browse_Click(object obj, global::System.EventArgs args) {
            global::System.Windows.Forms.FolderBrowserDialog dlg = new global::System.Windows.Forms.FolderBrowserDialog();
            if (this.m_folder.get_Text().Length > 0) {
                dlg.SelectedPath = this.m_folder.get_Text();
            }
            if (dlg.ShowDialog((global::System.Windows.Forms.IWin32Window)this).Equals((object)global::System.Windows.Forms.DialogResult.OK)) {
                ((global::System.Windows.Forms.RichTextBox)this.m_folder).Text = dlg.SelectedPath;
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Leading and trailing whitespace is trimmed, so "  C:\work " is checked as "C:\work".
        /// </summary>
        public virtual string getWorkingFolder() {
            return com.ms.vjsharp.lang.StringImpl.trim(this.m_folder.get_Text());
        }

        public override void initialize() {
            this.m_folder.Focus();
        }

        public override bool isSelectionEnabled() {
            return true;
        }

        /// <summary>
        /// A relative or empty path such as "work" shows a warning and stops. An absolute path that
        /// does not exist proceeds only if the user answers yes to the warning. In both refusals,
        /// focus returns to the folder field.
        /// </summary>
        public override bool canProceed() {
            string folder = this.getWorkingFolder();
            global::java.io.File workingDir = new global::java.io.File(folder);
            if (!workingDir.isAbsolute()) {
                com.elrevia.tormelin.gui.model.UserInput.showWarning(this.m_handler, com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.WORKING_FOLDER_NOT_ABSOLUTE_ERROR_MSG));
                this.m_folder.Focus();
                return false;
            }
            else if (!workingDir.exists() && !com.elrevia.tormelin.gui.model.UserInput.yesNoWarn((com.elrevia.tormelin.gui.model.ErrorHandler)this.m_handler, com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.WORKING_FOLDER_NON_EXISTANT_ERROR_MSG))) {
                this.m_folder.Focus();
                return false;
            }
            return true;
        }

        public virtual void addTextKeyListener(global::System.Windows.Forms.KeyEventHandler listener) {
            this.m_folder.KeyUp += listener;
        }
    }
}
