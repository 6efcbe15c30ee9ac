namespace com.elrevia.tormelin.gui
{
    using com.tormelin;
    using com.elrevia.tormelin.gui.model.action;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ViewFolderControl : BannerWizardControl
    {
        private const String FOLDER_SELECTION = "Folder Selection";
        private FolderTree m_tree;

        public ViewFolderControl()
            : base(Res.getString(ResIDs.VIEW_WIZARD_ROOT_FOLDER_TITLE),
                    Res.getString(ResIDs.VIEW_WIZARD_ROOT_FOLDER_SUBTITLE))
        {

            InitializeComponent();

            // Panel
            centerEngine.SetEnabled(centerPanel, true);

            // The note box takes its own width at the right, and the tree fills the remaining
            // space between the label and the bottom edge.
            centerEngine.setConstraints("label.left=form.left+6, label.top=form.top+6, " +
                    "m_tree.left=form.left+6, m_tree.top=label.bottom+1, m_tree.bottom=form.bottom-6, " +
                    "current.right=form.right-6, current.top=m_tree.top, m_tree.right=current.left-6");
            // The names must match the Name values assigned in InitializeComponent.
            TabOrder.setTabOrder("label, m_tree, current", centerPanel);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public virtual void InitializeComponent()
        {
            // NOTE: The following code is required by the Form Designer
            // Do not modify it using the code editor.
            this.SuspendLayout();
            m_tree = new FolderTree();

            // Folder Tree
            m_tree.Name = "m_tree";
            m_tree.Size = new System.Drawing.Size(150, 150);

            // Current view box
            TextBox boxNote = ButtonFactory.createTextBoxNote(centerPanel);
            boxNote.Text = Res.getString(ResIDs.CURRENT_VIEW_FOLDERS_NOTE);
            boxNote.Name = "current";
            boxNote.Size = new System.Drawing.Size(100, 100);

            // Label
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            ActionInfo ai = Res.getActionInfo(ResIDs.VIEW_FOLDERS_LABEL_ACTION);
            label.Text = ai.getText();
            label.Name = "label";
            label.Location = new System.Drawing.Point(0, 0);
            label.Size = new System.Drawing.Size(80, 16);

            // centerPanel
            centerPanel.Controls.AddRange(new System.Windows.Forms.Control[] { label, m_tree, boxNote });
            centerPanel.Size = new System.Drawing.Size(500, 350);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Returns the currently selected folder in the tree
        /// </summary>
        /// <returns>the currently selected folder</returns>
        public virtual Folder getSelectedFolder()
        {
            return m_tree.getSelectedFolder();
        }

        /// <summary>
        /// Sets the selected folder in the tree
        /// </summary>
        /// <param name="folder">to be selected</param>
        public virtual void setSelectedFolder(Folder folder)
        {
            m_tree.setSelectedFolder(folder);
        }

        /// <summary>
        /// Populates the tree with the allowed subfolders of the specified root.  This method
        /// should be called when initializing the control, otherwise, there's no real point in
        /// the control.
        /// </summary>
        /// <param name="folder">the root folder of the tree</param>
        public virtual void setRootFolder(Folder folder)
        {
            m_tree.setRootFolder(folder);
        }

        /// <summary>
        /// Called when the wizard is initializing this panel
        /// </summary>
        public override void initialize()
        {
            m_tree.Focus();
        }

        /// <summary>
        /// Called when an update occurs on the wizard.  Overriden to return whether or not
        /// a folder is currently selected.
        /// </summary>
        /// <returns>whether or not a folder is currently selected</returns>
        public override bool isSelectionEnabled()
        {
            // Enables the wizard's next step only when the tree has a folder selected; this is
            // re-evaluated on each wizard update.
            Object selectedFolder = m_tree.getSelectedFolder();
            if (selectedFolder != null)
                return true;
            return false;
        }

        /// <summary>
        /// Called when trying to leave this panel - always returns true
        /// </summary>
        /// <returns>true</returns>
        public override bool canProceed()
        {
            return true;
        }

        public virtual void addTreeSelectionListener(TreeViewEventHandler listener)
        {
            // The handler is added to the tree's own AfterSelect, so it fires on every selection
            // change, including programmatic ones.
            m_tree.AfterSelect += listener;
        }

        public virtual FolderTree getTree()
        {
            return m_tree;
        }
    }
}
