/*
 * Runs a four-page wizard that creates a folder. The pages are: pick a parent folder, enter the
 * name, description and working folder, lay out child folders, then review. Each page after the
 * first has an initializer object that pulls values from earlier pages through the wizard's
 * private fields, so data flows in the order the pages are added. The child initializer stores the
 * resolved working folder in a shared field that validateAndOperate later passes on.
 * validateAndOperate turns the child page's tree into a NodeDescription tree and hands everything
 * to FolderModel.createNewFolder, keeping the created folder for getNewFolder.
 */
using System;
using System.Windows.Forms;



namespace com.elrevia.tormelin.gui
{
public class NewFolderWizard : WizardDialog
{
    private static System.String DOT_DOT_STRING = "..";
    private static System.String INITIALIZE_COMMAND = "initialize";
    private static System.String FILE_SEPARATOR = "file.separator";
    private static System.String EMPTY_STRING = "";

    /// <summary>
    /// Root folder given to the constructor; the parent page is built from it, and the child and
    /// review initializers read it again.
    /// </summary>
    private com.tormelin.Folder m_folder = null;
    private ParentFolderControl m_parentPanel = null;
    private NewFolderNameControl m_namePanel = null;
    private NewChildFoldersControl m_childPanel = null;
    private ReviewFolderControl m_reviewPanel = null;
    /// <summary>
    /// Working folder path resolved by ChildInitializer; it stays null until that initializer has
    /// run, and validateAndOperate passes it on as it is.
    /// </summary>
    private String m_workingFolder = null;
    /// <summary>
    /// Result of the last successful validateAndOperate call; null before that call or when
    /// creation returned null.
    /// </summary>
    private com.tormelin.Folder m_newFolder = null;


    // Constructor
    //
    public NewFolderWizard(Object owner, com.tormelin.Folder root, com.tormelin.Folder current) : base("", null)
    {
        m_owner = UIUtils.findControlWindow(owner);
        // With a null root no pages are built, so m_namePanel and the other page fields stay null.
        if (root != null)
        {
            initNewFolderWizard(root, current);
        }
    }
    public static NewFolderWizard create(Object owner, com.tormelin.Folder root, com.tormelin.Folder current)
    {
        return new NewFolderWizard(owner, root, current);
    }

    // Public functions
    //
    public static System.String getNoRightsMsg()
    {
        return (Res.getString(ResIDs.NO_ACCESS_RIGHTS_ERROR_MSG));
    }

    /// <summary>
    /// Requires a wizard built with a non-null root, since only then does the name page exist.
    /// </summary>
    public virtual void setDefaultFolderName(String name)
    {
        m_namePanel.setFolderName(name);
    }

    // Private wizard initialization function
    //
    private void initNewFolderWizard(com.tormelin.Folder root, com.tormelin.Folder current)
    {
        // 1. The parent folder control panel
        //
        m_folder = root;
        m_parentPanel = new ParentFolderControl(root);
        m_parentPanel.addTreeSelectionListener(new TreeViewEventHandler(parent_Selection));
        // Preselects the current folder so the wizard can open with a parent already chosen.
        m_parentPanel.setSelectedFolder(current);
        addNextPanel(m_parentPanel);
        //
        // 2. The new folder name control panel
        //
        m_namePanel = new NewFolderNameControl();
        // Page order matters: this page, the child page and the review page read values from pages
        // added before them, through their initializers.
        m_namePanel.addInitializerListener(new WorkingInitializer(this));
        addNextPanel(m_namePanel);
        //
        // 3. The New child folder control panel
        //
        m_childPanel = new NewChildFoldersControl();
        m_childPanel.setInitializeListener(new ChildInitializer(this));
        addNextPanel(m_childPanel);
        //
        // 4. The folder review control panel
        //
        m_reviewPanel = new ReviewFolderControl();
        m_reviewPanel.setInitializeListener(new ReviewInitializer(this));
        addNextPanel(m_reviewPanel);
    }

    //// PUBLIC OVERRIDES

    /**  This method takes into account workign directories/projects. */
    public override void setButtonsEnabled()
    {
        // m_currentPanel is the zero-based page index, so Back is disabled only on the first page.
        if (m_currentPanel == 0)
        {
            m_back.Enabled = false;
        }
        else
        {
            m_back.Enabled = true;
        }

        WizardControl wc = ((WizardControl)m_wizPanels.elementAt(m_currentPanel));

        // The title follows the kind of page shown; a page of any other type leaves the title as
        // it was.
        if (wc is ParentFolderControl)
            Text = Res.getString(ResIDs.NEW_FOLDER_WIZARD_TITLE);
        else if (wc is NewFolderNameControl)
            Text = Res.getString(ResIDs.NEW_FOLDER_WIZARD_NAME_TITLE);
        else if (wc is NewChildFoldersControl)
            Text = Res.getString(ResIDs.NEW_FOLDER_WIZARD_CHILD_TITLE);
        else if (wc is ReviewFolderControl)
            Text = Res.getString(ResIDs.NEW_FOLDER_WIZARD_TORMELIN_TITLE);

        // Example with four pages and a valid selection: on index 3 Finish is enabled and becomes
        // the accept button, while on index 1 Next does instead.
        if (wc.isSelectionEnabled())
        {
            if (m_currentPanel == (m_totalPanels - 1))
            {
                m_finish.Enabled = true;
                m_next.Enabled = false;
                this.AcceptButton = m_finish;
            }
            else
            {
                m_next.Enabled = true;
                m_finish.Enabled = false;
                AcceptButton = m_next;
            }
        }
        else if (wc is NewFolderNameControl)
        {
            m_next.Enabled = true;
            m_finish.Enabled = false;
            ((RichTextBox)m_area).Text = EMPTY_STRING;
        }
        else
        {
            m_next.Enabled = false;
            m_finish.Enabled = false;
            ((RichTextBox)m_area).Text = EMPTY_STRING;
        }

        // Whatever was set above, the last page or an empty wizard never has Next enabled and
        // makes Finish the accept button, even when Finish itself is disabled.
        if ((m_currentPanel == (m_totalPanels - 1)) || (m_totalPanels == 0))
        {
            m_next.Enabled = false;
            AcceptButton = m_finish;
        }
    }

    /**
    * Creates the folder under the chosen parent, with the name, description and working folder
    * of the name page and the child folders of the child page. A failure is shown and keeps the
    * wizard open.
    */
    public override bool validateAndOperate()
    {
        try
        {
            // The working folder comes from m_workingFolder rather than straight from the name
            // page, so it carries the path resolved by ChildInitializer.
            m_newFolder = com.elrevia.tormelin.gui.model.FolderModel.createNewFolder(m_parentPanel.getSelectedFolder(),
                m_namePanel.getFolderName(), m_namePanel.getFolderDescription(), m_workingFolder,
                createNodeDescription(m_childPanel.getRootNode()));
            // A null folder counts as failure and returns false, just as an exception does.
            return (m_newFolder != null);
        }
        catch (Exception cause)
        {
            // Any exception is wrapped and shown through an error handler bound to this dialog
            // instead of propagating out.
            com.elrevia.tormelin.gui.model.UserInput.showError(new ErrorHandlerImpl(this), com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(cause));
            return false;
        }
    }

    // Return the new created TormeLin file folder
    //
    public virtual com.tormelin.Folder getNewFolder()
    {
        return m_newFolder;
    }

    /**
   * Create the Node Description instance.
   * @param node The tree node to describe, with all its children.
   * @return Node description.
   */
    private com.elrevia.tormelin.gui.model.NodeDescription createNodeDescription(TreeNode node)
    {
        // The root description has no parent and copies the node's Text and Tag.
        com.elrevia.tormelin.gui.model.NodeDescription desc =
                new com.elrevia.tormelin.gui.model.NodeDescription(null, node.Text, node.Tag);
        buildDerivedNodes(node, desc);
        return desc;
    }

    /**
    * Create all children of the node.
    * @param node Represents the source of the children.
    * @param parent Represents a parent node description object.
    */
    private void buildDerivedNodes(TreeNode node, com.elrevia.tormelin.gui.model.NodeDescription parent)
    {
        com.elrevia.tormelin.gui.model.NodeDescription newDesc;
        TreeNodeCollection children = node.Nodes;
        // Depth-first copy that keeps child order: a root A with children B (which holds C) and D
        // yields A{B{C}, D}. A node without children adds nothing.
        for (int i = 0; i < children.Count; i++)
        {
            String name = children[i].Text;
            Object data = children[i].Tag;
            newDesc = new com.elrevia.tormelin.gui.model.NodeDescription(parent, name, data);
            parent.addChild(newDesc);
            buildDerivedNodes(children[i], newDesc);
        }
    }


    // EVENT HANDLERS

    /**
    * Called when a parent folder is selected in the treeview control
    */
    public virtual void parent_Selection(Object obj, TreeViewEventArgs args)
    {
        // Repeats the non-last-page enabling of setButtonsEnabled on each tree selection, so the
        // buttons follow the selection as it changes.
        if (m_parentPanel.isSelectionEnabled())
        {
            m_next.Enabled = true;
            m_finish.Enabled = false;
            AcceptButton = m_next;
        }
        else
        {
            m_next.Enabled = false;
            m_finish.Enabled = false;
            ((RichTextBox)m_area).Text = EMPTY_STRING;
        }
    }

    /**
    * Called when a key is pressed in the folder name text box.
    */
    public virtual void name_Key(Object obj, KeyEventArgs args)
    {
        // Only Next is changed here; Finish keeps whatever state it had.
        if (m_namePanel.isSelectionEnabled())
        {
            m_next.Enabled = true;
            AcceptButton = m_next;
        }
        else
            m_next.Enabled = false;
    }

    // WIZARD INIT CLASSES

    /**
   * Inner class.
   */
    private class ChildInitializer : com.elrevia.tormelin.gui.model.WizardInitListener
    {
        private void InitBlock(NewFolderWizard enclosingInstance)
        {
            this.m_wizard = enclosingInstance;
        }
        public virtual void initialize(Object obj)
        {
            String temp = m_wizard.m_namePanel.getWorkingFolder();
            // A blank working folder falls back to the folder name, which is then treated as a
            // relative path.
            if (temp.Trim().Equals(NewFolderWizard.EMPTY_STRING))
            {
                temp = m_wizard.m_namePanel.getFolderName();
            }
            //
            // Normalize the temporary folder path
            //
            String sep = java.lang.System.getProperty(FILE_SEPARATOR);
            // Leading and trailing separator characters are stripped; with separator "\" the value
            // "\docs\" becomes "docs".
            temp = temp.Trim(sep.ToCharArray());
            if (!temp.Trim().Equals(NewFolderWizard.EMPTY_STRING))
            {
                java.io.File file = new java.io.File(temp);
                // A relative path is placed under the selected parent's path: if getPath() returns
                // "C:\root", then "docs" becomes "C:\root\docs". An absolute path, or no selected
                // parent, leaves the value unchanged.
                if (!file.isAbsolute())
                {
                    com.tormelin.Folder parentFolder = m_wizard.m_parentPanel.getSelectedFolder();
                    if (parentFolder != null)
                    {
                        String name = temp;
                        if (temp.StartsWith(sep))
                        {
                            temp = parentFolder.getPath() + name;
                        }
                        else
                        {
                            temp = parentFolder.getPath() + sep + name;
                        }
                    }
                }
            }
            // Stored for validateAndOperate, which reads it when Finish is pressed.
            m_wizard.m_workingFolder = temp;
            // Set the root node
            //
            String strRoot = m_wizard.m_namePanel.getFolderName();
            // The child tree is rebuilt from the root folder, the new folder name and the resolved
            // path each time this initializer runs.
            m_wizard.m_childPanel.updateChildFoldersList(m_wizard.m_folder, strRoot, temp);
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private NewFolderWizard m_wizard;

        public ChildInitializer(NewFolderWizard wizard)
        {
            InitBlock(wizard);
        }
    }


    /**
  * Inner class.
  */
    private class WorkingInitializer : com.elrevia.tormelin.gui.model.WizardInitListener
    {
        private void InitBlock(NewFolderWizard enclosingInstance)
        {
            this.m_wizard = enclosingInstance;
        }
        public virtual void initialize(Object obj)
        {
            // Passes the currently chosen parent, which may be null, to the name page.
            com.tormelin.Folder f = m_wizard.m_parentPanel.getSelectedFolder();
            m_wizard.m_namePanel.setParentFolder(f);
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private NewFolderWizard m_wizard;

        public WorkingInitializer(NewFolderWizard wizard)
        {
            InitBlock(wizard);
        }
    }


    /**
   * Inner class.
   */
    private class ReviewInitializer : com.elrevia.tormelin.gui.model.WizardInitListener
    {
        private void InitBlock(NewFolderWizard enclosingInstance)
        {
            this.m_wizard = enclosingInstance;
        }
        public virtual void initialize(Object obj)
        {
            // The review starts from the wizard's root folder, then adds the planned folder tree
            // under the selected parent; with no parent selected only the root is set.
            m_wizard.m_reviewPanel.setRootFolder(m_wizard.m_folder);
            com.tormelin.Folder parent = m_wizard.m_parentPanel.getSelectedFolder();
            if (parent != null)
            {
                com.elrevia.tormelin.gui.model.NodeDescription desc = m_wizard.createNodeDescription(m_wizard.m_childPanel.getRootNode());
                if (desc != null)
                {
                    m_wizard.m_reviewPanel.addNewFolder(desc, parent);
                }
            }
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private NewFolderWizard m_wizard;

        public ReviewInitializer(NewFolderWizard wizard)
        {
            InitBlock(wizard);
        }
    }
}
}
