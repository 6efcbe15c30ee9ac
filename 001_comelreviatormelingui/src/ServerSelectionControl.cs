/*
 * Shows a wizard page with a tree of configured servers and their projects, plus buttons to add,
 * delete, edit and log on to the selected server. The server list is either passed in or loaded
 * from a default file. The same collection is handed to the tree and to each properties dialog,
 * and the tree is refreshed from it after a dialog is confirmed. The expand flag picks the mode:
 * with expansion the user picks a project to open, and without it the user picks a server to store
 * a new project, where canProceed logs on and checks create-project permission. Control positions
 * come from constraint strings that refer to the Name each control gets in InitializeComponent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;

using com.tormelin;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
    public class ServerSelectionControl : WizardControl
    {
#region private static final constants

        private const string SERVER_SELECTION = "Server Selection";

#endregion private static final constants

#region private member variables
        /// <summary>
        /// One shared collection: the tree, the properties dialogs and the delete model all get
        /// this same reference.
        /// </summary>
        private ServerInfoCollection m_serverList;
        private ServerSelectionTree m_tree;
        /// <summary>
        /// Bound to this control and passed to every UserInput call and logon context, so messages
        /// are shown relative to this page.
        /// </summary>
        private ErrorHandlerImpl m_handler;
        private System.Windows.Forms.Button m_addButton;
        private System.Windows.Forms.Button m_deleteButton;
        private System.Windows.Forms.Button m_propertiesButton;
        private System.Windows.Forms.Button m_logOnAsButton;
        private TextArea m_area;

        /** Indicates whether or not the tree should allow expansion. */
        private bool m_canExpand = true;
        /// <summary>
        /// Set in InitializeComponent to true when the tree cannot expand (server-to-store mode);
        /// canProceed reads it to decide whether an existing connection is enough.
        /// </summary>
        private bool isCreateProjectOperation = false;
        /// <summary>
        /// Holds the Server returned by the latest logon from logon_Button or canProceed, including
        /// null when that logon failed.
        /// </summary>
        private Server m_tmpServer = null;

        #endregion

        /// <summary>
        /// Defaults to expansion on, which puts the page in project-open mode.
        /// </summary>
        public ServerSelectionControl(ServerInfoCollection aServerList) : this(aServerList, true)
        {
        }

        public ServerSelectionControl(ServerInfoCollection aServerList, bool expand)
            : base()
        {
            // Created before the list is loaded because loadServerList reports read failures
            // through it.
            m_handler = new ErrorHandlerImpl(this);
            m_canExpand = expand;
            // A null list means the page reads its own list from the default file.
            if (aServerList == null)
                m_serverList = loadServerList();
            else
                m_serverList = aServerList;
            // Must run after the list and expand flag are set, since the tree is given both, and
            // before the layout below, which refers to the controls it creates.
            InitializeComponent();

            // The string result is spliced into the last constraint as the control whose left edge
            // bounds the tree, so the tree stops 6 pixels left of that button.
            string buttonPropWidth = UIUtils.largestLength(
                new System.Windows.Forms.Control[] { m_addButton, m_deleteButton, m_propertiesButton, m_logOnAsButton });

            engine.SetEnabled(this, true);
            // Produces constraint text that lines up the left edges of the four buttons; it is
            // appended to the list below.
            string buttonLineup = UIUtils.lineUp(new Control[] { m_addButton, m_deleteButton, m_propertiesButton, m_logOnAsButton }, "left");
            // Hint area spans the top with 6-pixel margins, the label sits 12 below it, and the
            // tree fills from just under the label to the bottom margin. Add, delete and
            // properties stack down from the tree's top with 6-pixel gaps, and log-on is pinned to
            // the bottom right.
            engine.setConstraints("m_area.left=form.left+6, " +
                "m_area.top=form.top+6, " +
                "m_area.right=form.right-6, " +
                "label.left=form.left+6, " +
                "label.top=m_area.bottom+12, " +
                "m_tree.left=form.left+6, " +
                "m_tree.top=label.bottom+1, " +
                "m_tree.bottom=form.bottom-6, " +
                "m_propertiesButton.right=form.right-6, " +
                "m_addButton.right=form.right-6, " +
                "m_addButton.top=m_tree.top, " +
                "m_deleteButton.right=form.right-6, " +
                "m_deleteButton.top=m_addButton.bottom+6, " +
                "m_propertiesButton.top=m_deleteButton.bottom+6, " +
                "m_logOnAsButton.right=form.right-6, " +
                "m_logOnAsButton.bottom=form.bottom-6, " + buttonLineup + ", " +
                "m_tree.right=" + buttonPropWidth + ".left-6");

            // Tab order is given by control Name, which is why every control, including the local
            // label, is named.
            TabOrder.setTabOrder("m_area, label, m_tree, m_addButton, m_deleteButton, m_propertiesButton, m_logOnAsButton", this);
        }


        #region InitializeComponent
        /// <summary>
        /// Builds and wires the child controls; the sizes set here are starting sizes, while
        /// positions come from the constructor's constraints. The hint text and
        /// isCreateProjectOperation are both chosen from the tree's canExpand, so they follow
        /// whatever expand flag the tree was given.
        /// </summary>
        public virtual void InitializeComponent()
        {
            this.SuspendLayout();

            // set up the connection tree on the left 
            m_tree = new ServerSelectionTree();
            m_tree.setServerList(m_serverList);
            m_tree.setCanExpand(m_canExpand);
            m_tree.AfterSelect += new TreeViewEventHandler(this.tree_Selection);
            m_tree.Name = "m_tree";
            m_tree.Size = new System.Drawing.Size(200, 200);

            // create the right-hand group of buttons
            m_addButton = new System.Windows.Forms.Button();
            m_addButton.Text = Res.getActionInfo(ResIDs.ADD_SERVER_BUTTON_ACTION).getText();
            m_addButton.Name = "m_addButton";
            m_addButton.Size = new System.Drawing.Size(80, 24);
            m_addButton.Click += new EventHandler(this.add_Button);
            m_deleteButton = new System.Windows.Forms.Button();
            m_deleteButton.Text = Res.getActionInfo(ResIDs.DELETE_SERVER_BUTTON_ACTION).getText();
            m_deleteButton.Name = "m_deleteButton";
            m_deleteButton.Size = new System.Drawing.Size(80, 24);
            m_deleteButton.Click += new EventHandler(this.delete_Button);
            m_propertiesButton = new System.Windows.Forms.Button();
            m_propertiesButton.Text = Res.getActionInfo(ResIDs.SERVER_PROPERTIES_BUTTON_ACTION).getText();
            m_propertiesButton.Name = "m_propertiesButton";
            m_propertiesButton.Size = new System.Drawing.Size(80, 24);
            m_propertiesButton.Click += new EventHandler(this.properties_Button);
            m_logOnAsButton = new System.Windows.Forms.Button();
            m_logOnAsButton.Text = Res.getActionInfo(ResIDs.LOG_ON_AS_BUTTON_ACTION).getText();
            m_logOnAsButton.Name = "m_logOnAsButton";
            m_logOnAsButton.Size = new System.Drawing.Size(80, 24);
            m_logOnAsButton.Click += new EventHandler(this.logon_Button);

            // give the user a little hint in the middle
            m_area = new TextArea();
            if (m_tree.canExpand())
            {
                m_area.Text = Res.getString(ResIDs.SELECT_PROJECT_TO_OPEN_NOTE);
                isCreateProjectOperation = false;
            }
            else
            {
                m_area.Text = Res.getString(ResIDs.SELECT_SERVER_TO_STORE_NOTE);
                isCreateProjectOperation = true;
            }
            m_area.Name = "m_area";
            m_area.BackColor = background;
            m_area.setAlwaysWrap(true);
            m_area.Size = new System.Drawing.Size(500, 50);

            // create the label for the tree
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            label.Text = Res.getString(ResIDs.SERVER_PROJECT_TREE);
            label.Name = "label";
            label.Size = new System.Drawing.Size(80, 16);
            label.BackColor = background;

            // add it all to the panel
            this.Controls.Add(m_tree);
            this.Controls.Add(m_area);
            this.Controls.Add(label);
            this.Controls.Add(m_addButton);
            this.Controls.Add(m_deleteButton);
            this.Controls.Add(m_propertiesButton);
            this.Controls.Add(m_logOnAsButton);
            this.Name = "ServerSelectionControl";
            this.Size = new System.Drawing.Size(500, 350);
            this.ResumeLayout(false);
        }
        #endregion InitializeComponent

        #region public methods
        /// <summary>
        /// Each of these getters passes straight through to the tree's current selection.
        /// </summary>
        public virtual ServerInfo getSelectedServer()
        {
            return m_tree.getSelectedServer();
        }

        public virtual ServerInfo getTopParentServerInfoSelection()
        {
            return m_tree.getTopParentServerInfoSelection();
        }

        public virtual Server getSelectedNodesServer()
        {
            return m_tree.getSelectedNodesServer();
        }

        public virtual Project getSelectedProject()
        {
            return m_tree.getSelectedProject();
        }

        /// <summary>
        /// Opens the properties dialog for a new server on the shared list; only an OK refreshes
        /// the tree, and a cancel leaves it as it was. Any exception is wrapped as a Throwable and
        /// shown through the handler.
        /// </summary>
        public virtual void add_Button(Object sender, System.EventArgs ea)
        {
            try
            {
                ServerPropertiesComponent propsComponent = new ServerPropertiesComponent();
                propsComponent.setServerList(m_serverList);
                if (DialogUtils.showOKCancel(propsComponent, this, Res.getString(ResIDs.ADD_SERVER_TITLE), propsComponent))
                {
                    ServerInfo info = propsComponent.getSavedInfo();
                    m_tree.updateServerList(m_serverList);
                }
            }
            catch (System.Exception ex)
            {
                java.lang.Throwable e = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex);
                UserInput.showError(m_handler, e);
            }
        }


        /// <summary>
        /// Does nothing without a selected server; after the user confirms the message naming the
        /// server's description, the tree node is removed only if removeServerInfo reports success.
        /// </summary>
        public virtual void delete_Button(Object sender, System.EventArgs ea)
        {
            try
            {
                ServerInfo server = m_tree.getSelectedServer();
                if (server != null)
                {
                    if (UserInput.yesNoWarn(m_handler,
                        Res.formatKey(ResIDs.DELETE_SERVER_CONFIRM_MSG, new Object[] { server.getDescription() })))
                    {
                        if (ServerInfoModel.removeServerInfo(m_serverList, server, m_handler))
                            m_tree.removeCurrentNode();
                    }
                }
            }
            catch (System.Exception ex)
            {
                java.lang.Throwable e = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex);
                UserInput.showError(m_handler, e);
            }
        }


        /// <summary>
        /// Same flow as add_Button, but the dialog is preloaded with the selected server so its
        /// edits apply to that entry.
        /// </summary>
        public virtual void properties_Button(Object sender, System.EventArgs ea)
        {
            try
            {
                ServerInfo server = m_tree.getSelectedServer();
                if (server != null)
                {
                    ServerPropertiesComponent propsComponent = new ServerPropertiesComponent();
                    propsComponent.setServerList(m_serverList);
                    propsComponent.setServerInfo(server);
                    if (DialogUtils.showOKCancel(propsComponent, this, Res.getString(ResIDs.SERVER_PROPERTIES_TITLE), propsComponent))
                    {
                        ServerInfo info = propsComponent.getSavedInfo();
                        m_tree.updateServerList(m_serverList);
                    }
                }
            }
            catch (System.Exception ex)
            {
                java.lang.Throwable e = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex);
                UserInput.showError(m_handler, e);
            }
        }


        /// <summary>
        /// Logs on to the selected server with the logon dialog always shown. In open mode a server
        /// different from the node's current one replaces it: the old connection is dropped,
        /// projects reload, and the node is redrawn and expanded. In store mode the node takes the
        /// server unconditionally, and a missing create-project permission only raises a warning.
        /// </summary>
        public virtual void logon_Button(Object sender, System.EventArgs ea)
        {
            ServerInfo server = m_tree.getSelectedServer();
            if (server != null)
            {
                ServerConnectionsModel logonModel = ServerConnectionsModel.getDefault();
                LogOnContext connectCtx = new LogOnContext();
                connectCtx.setServerInfo(server);
                connectCtx.setAuthenticator(new TormeLinAuthenticator(this));
                connectCtx.setPasswordChooser(new TormeLinPasswordChooser(this));
                connectCtx.setErrorHandler(m_handler);
                connectCtx.setAlwaysShow(true);
                Server s = logonModel.logOn(connectCtx);
                // Stored before any checks, so a failed logon leaves null here and a non-server
                // node still records the connection.
                m_tmpServer = s;
                if (s != null)
                {
                    System.Windows.Forms.TreeNode curNode = m_tree.SelectedNode;
                    ServerTreeNode treeNode = null;
                    if (curNode is ServerTreeNode)
                        treeNode = (ServerTreeNode)curNode;
                    else
                        return;

                    if (m_canExpand)
                    {
                        // Reference comparison: logging on again and getting back the node's
                        // current connection object changes nothing.
                        if (s != treeNode.getServer())
                        {
                            logonModel.disconnectIfNeeded(treeNode.getServer());
                            treeNode.setServer(s);
                            m_tree.loadServerProjects(treeNode, s);
                            treeNode.setUserInfo(logonModel.getDefaultServerString(s));
                            treeNode.setExpanded(true);
                            m_tree.applyNodeUI(treeNode);
                            treeNode.Expand();
                        }
                    }
                    else
                    {
                        treeNode.setServer(s);
                        m_tree.loadServerProjects(treeNode, s);
                        treeNode.setUserInfo(logonModel.getDefaultServerString(s));
                        treeNode.setExpanded(true);

                        if (!s.getAdministration().hasPermissions(new PermissionCollection(Permission.SERVER_CREATE_PROJECT)))
                            UserInput.showWarning(m_handler, Res.getString(ResIDs.NO_ACCESS_RIGHTS_ERROR_MSG));
                    }
                }
            }
        }


        /// <summary>
        /// Writes the shared list to the same default file loadServerList reads; an IOException
        /// ends the save without a message.
        /// </summary>
        private void saveList()
        {
            try
            {
                java.io.File file = ServerInfoCollection.getDefaultFile();
                m_serverList.saveTo(file);
            }
            catch (java.io.IOException ex)
            {
                java.io.IOException e = ex;
            }
        }

        /// <summary>
        /// Sets the three server buttons from the current selection using the same rule as
        /// tree_Selection; the add button stays enabled in every case.
        /// </summary>
        public override void initialize()
        {
            if (m_tree.getSelectedServer() == null)
            {
                m_deleteButton.Enabled = false;
                m_propertiesButton.Enabled = false;
                m_logOnAsButton.Enabled = false;
            }
            else
            {
                m_deleteButton.Enabled = true;
                m_propertiesButton.Enabled = true;
                m_logOnAsButton.Enabled = true;
            }
        }

        /// <summary>
        /// True only for a server tree node whose Tag fits the mode: a Project when the tree can
        /// expand, a ServerInfo when it cannot. Any other node, or no selection, gives false.
        /// </summary>
        public override bool isSelectionEnabled()
        {
            System.Windows.Forms.TreeNode curNode = m_tree.SelectedNode;
            if (curNode is ServerTreeNode)
            {
                ServerTreeNode treeNode = (ServerTreeNode)curNode;
                if (m_tree.canExpand())
                {
                    if (treeNode.Tag is Project)
                        return true;
                }
                else
                {
                    if (treeNode.Tag is ServerInfo)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// In open mode the page may always proceed. In store mode a null selection gives false. A
        /// node with a connection or an expanded flag passes only when isCreateProjectOperation is
        /// false, so otherwise a new logon is made.
        /// </summary>
        public override bool canProceed()
        {
            if (m_canExpand)
                return true;

            System.Windows.Forms.TreeNode curNode = m_tree.SelectedNode;
            if (curNode == null)
                return false;

            if (curNode is ServerTreeNode)
            {
                ServerTreeNode treeNode = (ServerTreeNode)curNode;
                if (treeNode.hasExpanded() || treeNode.getServer() != null)
                    if (!isCreateProjectOperation) return true;


                // Only server entries can be logged on to here; project or other nodes fall
                // through to false.
                if (treeNode.Tag is ServerInfo)
                {
                    ServerInfo info = (ServerInfo)treeNode.Tag;
                    m_tmpServer = null;
                    ServerConnectionsModel logonModel = ServerConnectionsModel.getDefault();
                    LogOnContext connectCtx = new LogOnContext();
                    connectCtx.setServerInfo(info);
                    connectCtx.setAuthenticator(new TormeLinAuthenticator(this));
                    connectCtx.setPasswordChooser(new TormeLinPasswordChooser(this));
                    connectCtx.setErrorHandler(m_handler);
                    // Unlike logon_Button, this context does not force the dialog to show.
                    m_tmpServer = logonModel.logOn(connectCtx);
                    if (m_tmpServer != null)
                    {
                        // Permission is required for this page to proceed; without it the user is
                        // warned and the method returns false, though m_tmpServer keeps the
                        // connection.
                        if (m_tmpServer.getAdministration().hasPermissions(new PermissionCollection(Permission.SERVER_CREATE_PROJECT)))
                        {
                            treeNode.setExpanded(true);
                            treeNode.setServer(m_tmpServer);
                            return true;
                        }
                        else
                            UserInput.showWarning(m_handler, Res.getString(ResIDs.NO_ACCESS_RIGHTS_ERROR_MSG));
                    }
                    else
                        return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Extra handlers run alongside tree_Selection, which InitializeComponent already
        /// registered on this event.
        /// </summary>
        public virtual void addTreeSelectionListener(TreeViewEventHandler handler)
        {
            this.m_tree.AfterSelect += handler;
        }

        public virtual void addTreeSelectionMouseDoubleClickListener(TreeNodeMouseClickEventHandler handler)
        {
            this.m_tree.NodeMouseDoubleClick += handler;
        }

        public virtual void collapseServers()
        {
            this.m_tree.CollapseAll();
        }

        /// <summary>
        /// Starts from an empty collection, so a missing file or any read error yields an empty
        /// list; errors become a warning through m_handler.
        /// </summary>
        private ServerInfoCollection loadServerList()
        {
            ServerInfoCollection info = new ServerInfoCollection();
            try
            {
                // load up the server info to display
                java.io.File file = ServerInfoCollection.getDefaultFile();
                if (file.exists())
                    info = new ServerInfoCollection(file);
            }
            catch (System.Exception ex)
            {
                java.lang.Throwable e = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex);
                UserInput.showWarning(m_handler, e.getMessage());
            }

            return info;
        }

        /// <summary>
        /// Disconnects each connected top-level server node whose Server is not in the given array,
        /// compared by reference. For example, with nodes connected to A and B and servers = {B},
        /// only A is disconnected; a null array disconnects every connected node.
        /// </summary>
        public virtual void disconnectServers(Server[] servers)
        {
            // Only direct children of the root are visited; deeper nodes are not checked.
            System.Windows.Forms.TreeNode rootNode = (System.Windows.Forms.TreeNode) m_tree.getRootNode();
            int count = rootNode.Nodes.Count;
            for (int i = 0; i < count; i++)
            {
                System.Windows.Forms.TreeNode node = rootNode.Nodes[i];
                if ((node is ServerTreeNode) && ((ServerTreeNode)node).Tag is ServerInfo)
                {
                    Server server = ((ServerTreeNode)node).getServer();
                    if (server != null)
                    {
                        bool found = false;
                        if (servers != null)
                        {
                            for (int j = 0; j < servers.Length; j++)
                            {
                                if (server == servers[j])
                                {
                                    found = true;
                                    break;
                                }
                            }
                        }

                        if (!found)
                        {
                            ServerConnectionsModel logonModel = ServerConnectionsModel.getDefault();
                            logonModel.disconnectIfNeeded(server);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registered on the tree's AfterSelect in InitializeComponent; delete, properties and
        /// log-on are usable only while a server is selected.
        /// </summary>
        public virtual void tree_Selection(Object obj, TreeViewEventArgs args)
        {
            if (m_tree.getSelectedServer() == null)
            {
                m_deleteButton.Enabled = false;
                m_propertiesButton.Enabled = false;
                m_logOnAsButton.Enabled = false;
            }
            else
            {
                m_deleteButton.Enabled = true;
                m_propertiesButton.Enabled = true;
                m_logOnAsButton.Enabled = true;
            }
        }
        #endregion
    }
}
