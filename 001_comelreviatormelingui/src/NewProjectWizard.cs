/*
 * Runs a four-page wizard that creates a project: choose a server, enter name and description,
 * give a working folder, then lay out child folders. Handlers on the server tree and the name box
 * keep Next and Finish in step with the input. Initializers on the name and child pages pull
 * values from earlier pages when they run. validateAndOperate turns the child tree into a
 * NodeDescription tree, creates the project through ProjectModel and keeps its refreshed default
 * view for getNewView.
 */
using System;
using System.Windows.Forms;



namespace com.elrevia.tormelin.gui
{
public class NewProjectWizard : WizardDialog
{
    private static System.String INITIALIZE_COMMAND = "initialize";
    private static System.String EMPTY_STRING = "";
    private ServerSelectionControl m_serverPanel = null;
    private ProjectNameControl m_namePanel = null;
    private ProjectWorkingFolderControl m_folderPanel = null;
    private ChildFoldersControl m_childPanel = null;
    private com.tormelin.View m_newView = null;

    /// <summary>
    /// Passes a null server list on to the main constructor.
    /// </summary>
    public NewProjectWizard(Object owner) : this(owner, null)
    {
    }

    /*
      * Create a new project wizard with the specified list of servers.
      * @param list the servers to choose from
      */
    public NewProjectWizard(Object owner, com.tormelin.ServerInfoCollection list) : base("", null)
    {
        // The title set here is replaced on each page by setButtonsEnabled.
        m_owner = UIUtils.findControlWindow(owner);
        this.Text = Res.getString(ResIDs.NEW_PROJECT_WIZARD_TITLE);
        initNewProjectWizard(list);
    }

    // Initialization function for the wizard.
    //
    private void initNewProjectWizard(com.tormelin.ServerInfoCollection list)
    {
        // 1. The server selection panel
        //
        m_serverPanel = new ServerSelectionControl(list, false);
        m_serverPanel.addTreeSelectionListener(new TreeViewEventHandler(server_Selection));
        // A double click on a server presses Next, so the name page can be reached without the
        // button.
        m_serverPanel.addTreeSelectionMouseDoubleClickListener(new TreeNodeMouseClickEventHandler(server_MouseDoubleClickSelection));
        addNextPanel(m_serverPanel);
        //
        // 2. The project name enter panel
        //
        m_namePanel = new ProjectNameControl();
        m_namePanel.addTextKeyListener(new KeyEventHandler(name_KeyUp));
        // The name page gets the chosen server through NameInitializer, and the child page reads
        // the name and working folder through ChildInitializer, so each of these pages must follow
        // the pages it reads.
        m_namePanel.setInitializeListener(new NameInitializer(this));
        addNextPanel(m_namePanel);
        //
        // 3. The working folder paths panel
        //
        m_folderPanel = new ProjectWorkingFolderControl();
        // This page has no initializer; ChildInitializer and validateAndOperate read its working
        // folder directly.
        addNextPanel(m_folderPanel);
        //
        // 4. The child folder panel
        //
        m_childPanel = new ChildFoldersControl();
        m_childPanel.setInitializeListener(new ChildInitializer(this));
        addNextPanel(m_childPanel);
    }

    /** This method takes into account working directories/projects. */
    public override void setButtonsEnabled()
    {
        if (m_currentPanel == 0)
        {
            m_back.Enabled = false;
        }
        else
        {
            m_back.Enabled = true;
        }

        WizardControl wc = ((WizardControl)m_wizPanels.elementAt(m_currentPanel));

        if (wc is ServerSelectionControl)
            Text = Res.getString(ResIDs.NEW_PROJECT_WIZARD_TITLE);
        else if (wc is ProjectNameControl)
            Text = Res.getString(ResIDs.NEW_PROJECT_WIZARD_PROJECT_TITLE);
        else if (wc is ProjectWorkingFolderControl)
            Text = Res.getString(ResIDs.NEW_PROJECT_WIZARD_WORKING_TITLE);
        else if (wc is ChildFoldersControl)
            Text = Res.getString(ResIDs.NEW_PROJECT_WIZARD_CHILD_TITLE);

        // Any page without a valid selection disables both Next and Finish, the name page
        // included; name_KeyUp enables Next again as the user types.
        if (wc.isSelectionEnabled())
        {
            if (m_currentPanel == (m_totalPanels - 1))
            {
                m_finish.Enabled = true;
                m_next.Enabled = false;
                AcceptButton = m_finish;
            }
            else
            {
                m_next.Enabled = true;
                m_finish.Enabled = false;
                AcceptButton = m_next;
            }
        }
        else
        {
            m_next.Enabled = false;
            m_finish.Enabled = false;
            ((RichTextBox)m_area).Text = EMPTY_STRING;
        }

        // The last page, or an empty wizard, never has Next enabled; Finish keeps the state set
        // above.
        if ((m_currentPanel == (m_totalPanels - 1)) || (m_totalPanels == 0))
        {
            m_next.Enabled = false;
            AcceptButton = m_finish;
        }
    }

    public virtual String getServerName()
    {
        // Describes the top server above the selected node; with nothing selected the result is an
        // empty string.
        com.tormelin.ServerInfo info = m_serverPanel.getTopParentServerInfoSelection();
        return ((info != null) ? info.getDescription() : EMPTY_STRING);
    }

    /**
    * Creates the project on the chosen server with the name, description, working folder and
    * child folders of the pages, and takes its default view as the new view. A failure is shown
    * and keeps the wizard open.
    */
    public override bool validateAndOperate()
    {
        try
        {
            com.tormelin.Project project = com.elrevia.tormelin.gui.model.ProjectModel.createNewProject(m_serverPanel.getSelectedNodesServer(),
                m_namePanel.getProjectName(), m_namePanel.getProjectDescription(), m_folderPanel.getWorkingFolder(),
                createNodeDescription(m_childPanel.getTreeRoot()));
            // A null project fails without showing an error, which keeps the wizard open.
            if (project == null)
                return false;
            // The project counts as created only if its default view can be fetched; a null view
            // also returns false.
            m_newView = com.elrevia.tormelin.gui.model.SDKTypedResourceUtils.getRefreshedDefaultView(project);
            return (m_newView != null);
        }
        catch (Exception cause)
        {
            com.elrevia.tormelin.gui.model.UserInput.showError(new ErrorHandlerImpl(this), com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(cause));
            return false;
        }
    }

    public virtual com.tormelin.View getNewView()
    {
        return m_newView;
    }

    public virtual void disconnectServers(com.tormelin.Server[] servers)
    {
        m_serverPanel.disconnectServers(servers);
    }

    /**
    * Create the Node Description instance.
    * @param node The tree node to describe, with all its children.
    * @return Node description.
    */
    private com.elrevia.tormelin.gui.model.NodeDescription createNodeDescription(TreeNode node)
    {
        // Depth-first copy: a root with children B (holding C) and D gives root{B{C}, D}, and the
        // root's parent is null.
        com.elrevia.tormelin.gui.model.NodeDescription desc = new com.elrevia.tormelin.gui.model.NodeDescription(null, node.Text, node.Tag);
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
        // Recursion goes as deep as the tree; an empty Nodes collection ends it.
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
     * Called when the name keyboard button is pressed.
     */
    public virtual void name_KeyUp(Object obj, KeyEventArgs args)
    {
        if (m_namePanel.isSelectionEnabled())
        {
            m_next.Enabled = true;
            AcceptButton = m_next;
        }
        else
            m_next.Enabled = false;
    }

    /** Called when a server is double clicked. Goes to next page. */
    public virtual void server_MouseDoubleClickSelection(Object obj, TreeNodeMouseClickEventArgs args)
    {
        // Goes through the Next button's own click handling, so the page change follows the same
        // path as a normal click.
        getNextButton().PerformClick();
    }

    /**
    * Called when a server is selected in the treeview control
    */
    public virtual void server_Selection(Object obj, TreeViewEventArgs args)
    {
        // Runs on every selection, so Next tracks whether the selected node is acceptable.
        if (m_serverPanel.isSelectionEnabled())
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

    // WIZARD INIT CLASSES

    /**
     * Inner class.
     */
    private class ChildInitializer : com.elrevia.tormelin.gui.model.WizardInitListener
    {
        private void InitBlock(NewProjectWizard enclosingInstance)
        {
            this.m_wizard = enclosingInstance;
        }
        public virtual void initialize(Object obj)
        {
            String working = m_wizard.m_folderPanel.getWorkingFolder();
            String name = m_wizard.m_namePanel.getProjectName();
            // No root folder is passed here; the child tree is built from the project name and
            // working folder alone.
            m_wizard.m_childPanel.updateChildFoldersList(null, name, working);
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private NewProjectWizard m_wizard;

        public ChildInitializer(NewProjectWizard wizard)
        {
            InitBlock(wizard);
        }
    }


    /**
   * Inner class.
   */
    private class NameInitializer : com.elrevia.tormelin.gui.model.WizardInitListener
    {
        private void InitBlock(NewProjectWizard enclosingInstance)
        {
            this.m_wizard = enclosingInstance;
        }
        public virtual void initialize(Object obj)
        {
            com.tormelin.Server server = m_wizard.m_serverPanel.getSelectedNodesServer();
            // With no server selected, the name page keeps whatever server it had before.
            if (server != null)
                m_wizard.m_namePanel.setServer(server);
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private NewProjectWizard m_wizard;

        public NameInitializer(NewProjectWizard wizard)
        {
            InitBlock(wizard);
        }
    }
}
}
