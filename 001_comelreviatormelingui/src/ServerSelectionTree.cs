namespace com.elrevia.tormelin.gui
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using com.elrevia.tormelin;
	using com.elrevia.tormelin.gui.model;
	using com.elrevia.tormelin.gui.view;
	using com.tormelin;
	using com.tormelin.util;
	
	/// <summary>  Simple base tree implementation.   This tree is primarily 
	/// used by notification where a full range of features is unnecessary.  
	/// The presentation is very similiar to the standard Tree.  The tree 
	/// implemenation is designed to work with a model where a root node is 
	/// provided to build the tree.
	/// </summary>
	public partial class ServerSelectionTree : AbstractTree
	{
		
		private const System.String EMPTY_STRING = "";

		private System.ComponentModel.Container components = null;
		private bool m_canExpand = true;
		private com.tormelin.ServerInfoCollection m_serverList = null;
		private TreeNode m_rootNode = new TreeNode();
		
		private ServerSelectionTreeView m_view = new ServerSelectionTreeView();
		private ServerSelectionTreeModel m_model = new ServerSelectionTreeModel();
		private ErrorHandler m_handler;
				
		public ServerSelectionTree() : base()
		{
			// The builder is set before any nodes are built, so every node the model creates is a
			// ServerTreeNode; getSelectedNodesServer and applyNodeUI only act on that type.
			m_handler = new ErrorHandlerImpl(this);
			m_builder = new ServerTreeNodeBuilder();
			InitializeComponent();
			// Sorting is by node Text, so servers and projects appear in alphabetical order of
			// their display text rather than in list order.
			this.Sorted = true;
			this.BeforeExpand += new TreeViewCancelEventHandler(before_Expand);
		}

		/// <summary>  Cleans up any resources being used.  *</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void  InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		
		// public methods
		
		/// <summary> This getter method is for internal use primarily with
		/// sub-classes.  In order to build different trees, it is best to use
		/// and subclass AbstractTree's Model class so treeNode and other 
		/// objects can be created on demand.
		/// </summary>
		public virtual System.Object getRootNode()
		{
			return m_rootNode;
		}
		
		/// <summary>  Returns the ServerInfo object based on the currently 
		/// selected item.
		/// </summary>
		/// <returns>  ServerInfo object or if there is no selection, null
		/// </returns>
		public virtual com.tormelin.ServerInfo getTopParentServerInfoSelection()
		{
			TreeNode node = this.SelectedNode;
			
			if (node == null)
				return null;
			
			System.Object o = node.Tag;
			
			// A server node answers with its own ServerInfo. A project node answers with its
			// parent's ServerInfo. Any other node, including one deeper than a project, gives
			// null.
			if (o is com.tormelin.ServerInfo)
				return (com.tormelin.ServerInfo) o;
			if (o is com.tormelin.Project &&
			   (node.Parent is TreeNode) &&
			   (((TreeNode) node.Parent).Tag is com.tormelin.ServerInfo))
				return (com.tormelin.ServerInfo) ((TreeNode) node.Parent).Tag;
			return null;
		}
		
		/// <summary>  Returns the selected node's server object.
		/// </summary>
		/// <returns>  Server object or, if there is no selected server node, null
		/// </returns>
		public virtual com.tormelin.Server getSelectedNodesServer()
		{
			TreeNode node = this.SelectedNode;
			
			if (node == null)
				return null;
			// Only a ServerTreeNode carries a Server; any other selected node gives null, whatever
			// its Tag holds.
			if (node is ServerTreeNode)
			{
				ServerTreeNode stn = (ServerTreeNode) node;
				return stn.getServer();
			}
			return null;
		}
		
		/// <summary>  Sets the selected node's server object to the 
		/// parameter.
		/// </summary>
		/// <param name="s">
		/// </param>
		public virtual void  setSelectedNodesServer(com.tormelin.Server s)
		{
			TreeNode node = this.SelectedNode;
			
			if (node == null)
				return ;
			// Does nothing when nothing is selected or the selection is not a ServerTreeNode.
			if (node is ServerTreeNode)
			{
				ServerTreeNode stn = (ServerTreeNode) node;
				stn.setServer(s);
			}
		}
		
		public virtual com.tormelin.ServerInfo getSelectedServer()
		{
			System.Object o = getSelectedUserObject();
			
			if (o is com.tormelin.ServerInfo)
				return (com.tormelin.ServerInfo) o;
			return null;
		}
		
		public virtual com.tormelin.Project getSelectedProject()
		{
			System.Object o = getSelectedUserObject();
			
			if (o is com.tormelin.Project)
				return (com.tormelin.Project) o;
			return null;
		}
		
		/// <summary> Updates the tree with the information that's in the
		/// given ServerInfo object.  For Server objects which already exist, the
		/// server info is updated.  For Server objects which don't exist yet, they
		/// are added to the tree.
		/// </summary>
		/// <param name="info">
		/// </param>
		public virtual void  addServer(com.tormelin.ServerInfo info)
		{
			try 
			{
				// BeginUpdate and SuspendLayout are undone in finally, so an exception from the
				// model cannot leave the tree frozen without repainting.
				BeginUpdate();
				SuspendLayout();
				TreeNode node = (TreeNode) m_model.addServer(m_rootNode, info, this.getTreeBuilder());
				// The model returns the new or updated server node; its text is formatted here
				// because the model does not set it.
				this.applyNodeUI(node);
			}
			finally 
			{
				ResumeLayout();
				EndUpdate();
			}
		}
		
		/// <summary>  Updates the tree with the given list of ServerInfo
		/// objects.  Upon completion, the tree only contains the updated list
		/// passed in.
		/// </summary>
		/// <param name="list">
		/// </param>
		public virtual void  updateServerList(com.tormelin.ServerInfoCollection list)
		{
			// The list is kept because buildTreeNodes rebuilds the whole tree from it on each
			// refresh.
			m_serverList = list;
			refreshTree();
		}
		
		/// <summary> Manages more comprehensive setup and load of a server's
		/// project list.  Based on if the node given is already a ServerTreeNode
		/// the reload of the projects will change to conform to the Server given.
		/// Parameter Server may not be null.
		/// </summary>
		/// <param name="node">
		/// </param>
		/// <param name="newServer">
		/// </param>
		public virtual void  loadServerProjects(TreeNode node, com.tormelin.Server newServer)
		{
			try 
			{
				BeginUpdate();
				SuspendLayout();
				// Existing children are removed first so a reload replaces the project list
				// instead of appending to it. newServer must not be null.
				node.Nodes.Clear();
				m_model.loadServerProjects(node, newServer, this.getTreeBuilder());
				updateNodeUI(node.Nodes);
			}
			finally 
			{
				ResumeLayout();
				EndUpdate();
			}
		}
		
		/// <summary>  Empties the tree of its contents without the need to force
		/// a complete refresh.
		/// </summary>
		public virtual void  clear()
		{
			// Only the visible nodes go; m_serverList and m_rootNode are kept as they are.
			this.Nodes.Clear();
		}
		
		/// <summary>  Removes the node of the currently selected object.   
		/// </summary>
		public virtual void  removeCurrentNode()
		{
			removeNode(getSelectedUserObject());
		}
		
		public virtual void  setCanExpand(bool value)
		{
			m_canExpand = value;
		}
		
		public virtual bool canExpand()
		{
			return m_canExpand;
		}
		
		public virtual void  setServerList(com.tormelin.ServerInfoCollection list)
		{
			updateServerList(list);
		}
		
		/// <summary>  Expanding a server node the first time logs on to that
		/// server and replaces the blank child with the server's projects.  A
		/// failed or cancelled log on, or a tree that may not expand, keeps the
		/// node closed.
		/// </summary>
		public virtual void  before_Expand(System.Object sender, TreeViewCancelEventArgs e)
		{
			TreeNode node = e.Node;
			if (!(node is ServerTreeNode) || !(node.Tag is ServerInfo))
				return ;
			if (!m_canExpand)
			{
				e.Cancel = true;
				return ;
			}
			ServerTreeNode treeNode = (ServerTreeNode) node;
			if (treeNode.hasExpanded())
				return ;
			ServerConnectionsModel logonModel = ServerConnectionsModel.getDefault();
			LogOnContext connectCtx = new LogOnContext();
			connectCtx.setServerInfo((ServerInfo) node.Tag);
			connectCtx.setAuthenticator(new TormeLinAuthenticator(this));
			connectCtx.setPasswordChooser(new TormeLinPasswordChooser(this));
			connectCtx.setErrorHandler(m_handler);
			Server s = logonModel.logOn(connectCtx);
			if (s == null)
			{
				e.Cancel = true;
				return ;
			}
			treeNode.setServer(s);
			loadServerProjects(treeNode, s);
			treeNode.setUserInfo(logonModel.getDefaultServerString(s));
			treeNode.setExpanded(true);
			this.applyNodeUI(treeNode);
		}
		
		//############################################################################
		// Protected
		//############################################################################
		
		public override int getImageIndex(System.Object type)
		{
			// Types are compared by reference against the view's markers. 0 is for servers, 2 for
			// projects, and -1 for anything else.
			if (ReferenceEquals(type, ServerSelectionTreeView.SERVER_TYPE))
				return 0;
			if (ReferenceEquals(type, ServerSelectionTreeView.PROJECT_TYPE))
				return 2;
			return - 1;
		}
		
		public override TreeNode buildTreeNodes()
		{
			// With no list yet, an empty root is returned, so the tree shows nothing instead of
			// failing.
			if (m_serverList == null)
			{
				m_rootNode = new TreeNode();
				return m_rootNode;
			}
			// Each build starts from a new root, replacing the previous one.
			m_rootNode = (TreeNode) m_model.buildTree(new TreeNode(), m_serverList, this.getTreeBuilder());
			return m_rootNode;
		}
		
		public override TreeNodeView getTreeView()
		{
			return m_view;
		}
		
		public override bool sameObject(System.Object argument, System.Object tag)
		{
			// Nodes match only the identical object, not an equal one.
			return ReferenceEquals(argument, tag);
		}
		
		public override System.String[] getIconStripNames()
		{	
			return new System.String[]{ ("ServerProjectView.gif")
		};
	}

	public override bool getShowRootNodes()
	{
		// The root itself is hidden; its children, the servers, are the top-level nodes.
		return false;
	}

	public override void  applyNodeUI(TreeNode nd)
	{
		base.applyNodeUI(nd);
		
		// The base styling runs first. Then server nodes get text formatted from the server
		// description and the node's user info.
		if (nd is ServerTreeNode && nd.Tag is ServerInfo)
		{
			ServerInfo si = (ServerInfo) nd.Tag;
			nd.Text = Res.formatKey (ResIDs.SERVER_TREE_NODE_TOSTRING, new System.Object[]{si.getDescription(), ((ServerTreeNode) nd).getUserInfo()});
		}
	}
}
}
