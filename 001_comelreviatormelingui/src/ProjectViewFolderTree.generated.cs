/*
 * Shows a server's projects in a sorted tree and, depending on the mode, their views and folders
 * too. Deeper levels are filled only when a node is first expanded. updateServer stores the server
 * and rebuilds through refreshTree, and buildTreeNodes asks the model for the top-level structure
 * that matches m_type. On expansion, populateExpandedNode replaces a placeholder child tagged
 * DUMMY with real children from the model and records the node in m_expandTable so it is filled
 * once. selectView and selectFolder walk down through project, view and folder nodes, expanding
 * and filling each level before searching it.
 */
namespace com.elrevia.tormelin.gui {
    public class ProjectViewFolderTree : AbstractTree, global::com.elrevia.tormelin.gui.model.ICollapsable {
        /// <summary>
        /// Mode values for m_type: buildTreeNodes builds a project-only tree for 0, a
        /// project-and-view tree for 1, and a project-view-folder tree for 2.
        /// </summary>
        public const int PROJECT = 0;
        public const int PROJECT_VIEW = 1;
        public const int PROJECT_VIEW_FOLDER = 2;
        private com.elrevia.tormelin.gui.view.ProjectViewFolderTreeView m_treeView;
        private com.elrevia.tormelin.gui.model.ProjectViewFolderTreeModel m_model;
        private com.tormelin.Server m_server;
        private int m_type;
        /// <summary>
        /// Records the nodes already populated, keyed by the node itself. clear and refreshTree
        /// empty it so that rebuilt nodes are filled lazily again.
        /// </summary>
        private com.elrevia.tormelin.gui.util.Hashtable m_expandTable;
        /// <summary>
        /// True while selectView or selectFolder expand a node themselves. While it is set,
        /// beforeExpand skips population and the calling method fills the node directly after
        /// Expand.
        /// </summary>
        private bool m_manualExpand;
        /// <summary>
        /// The default mode is 2, the full project, view and folder tree.
        /// </summary>
        public ProjectViewFolderTree() : this(2) {
        }

        public ProjectViewFolderTree(int type) {
            this.m_treeView = new com.elrevia.tormelin.gui.view.ProjectViewFolderTreeView();
            this.m_model = new com.elrevia.tormelin.gui.model.ProjectViewFolderTreeModel();
            this.m_server = null;
            this.m_type = 2;
            this.m_expandTable = new com.elrevia.tormelin.gui.util.Hashtable();
            this.m_manualExpand = false;
            this.Sorted = true;
            this.m_type = type;
            // BeforeExpand is the hook for lazy loading: real children replace a node's
            // placeholder only when the node is about to open.
            this.BeforeExpand += new global::System.Windows.Forms.TreeViewCancelEventHandler(this.beforeExpand);
        }

        /// <summary>
        /// Returns the selected node's object only if it is a Project. A selected view or folder,
        /// or no selection, yields null. The view and folder getters below follow the same rule for
        /// their own types.
        /// </summary>
        public virtual global::com.tormelin.Project getSelectedProject() {
            object obj = this.getSelectedUserObject();
            if (obj is global::com.tormelin.Project) {
                return (global::com.tormelin.Project)obj;
            }
            return null;
        }

        public virtual global::com.tormelin.View getSelectedView() {
            object obj = this.getSelectedUserObject();
            if (obj is global::com.tormelin.View) {
                return (global::com.tormelin.View)obj;
            }
            return null;
        }

        public virtual global::com.tormelin.Folder getSelectedFolder() {
            object obj = this.getSelectedUserObject();
            if (obj is global::com.tormelin.Folder) {
                return (global::com.tormelin.Folder)obj;
            }
            return null;
        }

        /// <summary>
        /// Changing the server discards the whole tree. refreshTree clears the expansion record
        /// before the base rebuild, so old nodes are not counted as populated.
        /// </summary>
        public virtual void updateServer(com.tormelin.Server server) {
            this.m_server = server;
            this.refreshTree();
        }

        /// <summary>
        /// Empties the nodes and the expansion record together, keeping m_expandTable in step with
        /// what is shown.
        /// </summary>
        public virtual void clear() {
            this.SuspendLayout();
            this.Nodes.Clear();
            this.m_expandTable.clear();
            this.ResumeLayout();
        }

        public override void refreshTree() {
            this.m_expandTable.clear();
            base.refreshTree();
        }

        public virtual void selectProject(com.tormelin.Project proj) {
            this.setSelectedUserObject((object)proj);
        }

        public virtual void selectView(com.tormelin.View view) {
            // The project node is located first, and the view is then searched only among that
            // project's children. If either node is missing, the selection is left unchanged.
            global::System.Windows.Forms.TreeNode treeNode = this.findNode((object)view.getProject());
            if (treeNode != null) {
                // An unpopulated project still holds only its placeholder. It is therefore
                // expanded with m_manualExpand set and filled explicitly before its children are
                // searched.
                if (!this.hasBeenExpanded(treeNode)) {
                    this.m_manualExpand = true;
                    treeNode.Expand();
                    this.populateExpandedNode(treeNode);
                    this.m_manualExpand = false;
                }
                global::System.Windows.Forms.TreeNode treeNode2 = this.findNode((object)view, treeNode.Nodes);
                if (treeNode2 != null) {
                    this.SelectedNode = treeNode2;
                    treeNode2.EnsureVisible();
                }
            }
        }

        /// <summary>
        /// Same walk as selectView, one level deeper: project, then view, then folder, filling each
        /// unpopulated level on the way. The folder is looked up only among the view node's direct
        /// children.
        /// </summary>
        public virtual void selectFolder(com.tormelin.Folder folder) {
            global::System.Windows.Forms.TreeNode treeNode = this.findNode((object)folder.getView().getProject());
            if (treeNode != null) {
                if (!this.hasBeenExpanded(treeNode)) {
                    this.m_manualExpand = true;
                    treeNode.Expand();
                    this.populateExpandedNode(treeNode);
                    this.m_manualExpand = false;
                }
                global::System.Windows.Forms.TreeNode treeNode2 = this.findNode((object)folder.getView(), treeNode.Nodes);
                if (treeNode2 != null) {
                    if (!this.hasBeenExpanded(treeNode2)) {
                        this.m_manualExpand = true;
                        treeNode2.Expand();
                        this.populateExpandedNode(treeNode2);
                        this.m_manualExpand = false;
                    }
                    global::System.Windows.Forms.TreeNode treeNode3 = this.findNode((object)folder, treeNode2.Nodes);
                    if (treeNode3 != null) {
                        this.SelectedNode = treeNode3;
                        treeNode3.EnsureVisible();
                    }
                }
            }
        }

        public virtual void expandAll() {
            this.ExpandAll();
        }

        public virtual void collapseAll() {
            this.CollapseAll();
        }

        public virtual bool canExpandAll() {
            return true;
        }

        public virtual bool canCollapseAll() {
            return true;
        }

        /// <summary>
        /// Maps a node type string to an index in the icon images. For example "folder" gives 9,
        /// and any unlisted type gives -1.
        /// </summary>
        public override int getImageIndex(object type) {
            if (type == (object)"project") {
                return 2;
            }
            if (type == (object)"view") {
                return 5;
            }
            if (type == (object)"blocked view") {
                return 8;
            }
            if (type == (object)"folder") {
                return 9;
            }
            return -1;
        }

        public virtual com.elrevia.tormelin.gui.model.ProjectViewFolderTreeModel getProjectViewFolderModel() {
            return this.m_model;
        }

        /// <summary>
        /// Without a server an empty node is returned. Otherwise m_type picks the model builder,
        /// and a value outside 0 to 2 leaves the result null.
        /// </summary>
        public override global::System.Windows.Forms.TreeNode buildTreeNodes() {
            if (this.m_server == null) {
                return new global::System.Windows.Forms.TreeNode();
            }
            object intf = null;
            if (this.m_type == 0) {
                intf = (object)this.m_model.createProjectTree(this.m_server, this.getTreeBuilder());
            }
            else if (this.m_type == 1) {
                intf = (object)this.m_model.createProjectViewTree(this.m_server, this.getTreeBuilder());
            }
            else if (this.m_type == 2) {
                intf = (object)this.m_model.createProjectViewFolderTree(this.m_server, this.getTreeBuilder());
            }
            return (global::System.Windows.Forms.TreeNode)intf;
        }

        public override com.elrevia.tormelin.gui.view.TreeNodeView getTreeView() {
            return this.m_treeView;
        }

        /// <summary>
        /// Matching rule for tree objects. Two objects of the same kind (Project, View or Folder)
        /// are compared with isEqualTo, and folders are compared through their Item form. Mixed
        /// kinds and other objects match only when they are the same reference.
        /// </summary>
        public override bool sameObject(object argument, object tag) {
            if (argument is global::com.tormelin.Project && tag is global::com.tormelin.Project) {
                return ((global::com.tormelin.Project)argument).isEqualTo((com.tormelin.Project)tag);
            }
            if (argument is global::com.tormelin.View && tag is global::com.tormelin.View) {
                return ((global::com.tormelin.View)argument).isEqualTo((com.tormelin.View)tag);
            }
            if (argument is global::com.tormelin.Folder && tag is global::com.tormelin.Folder) {
                return ((global::com.tormelin.Item)(com.tormelin.Folder)argument).isEqualTo((com.tormelin.Item)(com.tormelin.Folder)tag);
            }
            return argument == tag;
        }

        public override string[] getIconStripNames() {
            string[] names = new string[2];
            names[0] = "ServerProjectView.gif";
            names[1] = "FolderStatusImages.gif";
            return names;
        }

        public override bool getShowRootNodes() {
            return false;
        }

        /// <summary>
        /// Fills the node about to open, unless a select method is expanding it; in that case the
        /// select method does the filling itself.
        /// </summary>
        private void beforeExpand(object sender, global::System.Windows.Forms.TreeViewCancelEventArgs e) {
            global::System.Windows.Forms.TreeNode node = e.Node;
            if (!this.m_manualExpand) {
                this.populateExpandedNode(node);
            }
        }

        /// <summary>
        /// The node is marked before filling, so each node is populated at most once, even when the
        /// branch below adds nothing. Projects and folders are filled only when their single child
        /// is the DUMMY placeholder. A view is filled with its folders whether or not a placeholder
        /// was there.
        /// </summary>
        private void populateExpandedNode(global::System.Windows.Forms.TreeNode node) {
            if (!this.hasBeenExpanded(node)) {
                this.m_expandTable.put((object)node, (object)node);
                object tag = node.Tag;
                if (tag is global::com.tormelin.Project) {
                    global::System.Windows.Forms.TreeNodeCollection nodes = node.Nodes;
                    if (nodes.Count == 1) {
                        global::System.Windows.Forms.TreeNode node2 = nodes[0];
                        object tag2 = node2.Tag;
                        // For a project, the view nodes are built from the refreshed default view
                        // obtained through SDKTypedResourceUtils, not from the project tag itself.
                        if (tag2.Equals((object)com.elrevia.tormelin.gui.model.ProjectViewFolderTreeModel.DUMMY)) {
                            // BeginUpdate and SuspendLayout bracket the swap, so the tree redraws
                            // once, after the placeholder is removed and the new children are
                            // added.
                            this.BeginUpdate();
                            this.SuspendLayout();
                            nodes.Remove(node2);
                            this.m_model.addViewNodes(com.elrevia.tormelin.gui.model.SDKTypedResourceUtils.getRefreshedDefaultView((com.tormelin.Project)tag), node, this.getTreeBuilder());
                            // updateNodeUI runs after the model has added the children, so it
                            // receives the final child list.
                            this.updateNodeUI(node.Nodes);
                            this.ResumeLayout();
                            this.EndUpdate();
                        }
                    }
                }
                else if (tag is global::com.tormelin.View) {
                    this.BeginUpdate();
                    this.SuspendLayout();
                    global::System.Windows.Forms.TreeNodeCollection nodes = node.Nodes;
                    if (nodes.Count == 1) {
                        global::System.Windows.Forms.TreeNode node2 = nodes[0];
                        object tag2 = node2.Tag;
                        if (tag2.Equals((object)com.elrevia.tormelin.gui.model.ProjectViewFolderTreeModel.DUMMY)) {
                            nodes.Remove(node2);
                        }
                    }
                    this.m_model.addChildFolder((com.tormelin.View)tag, node, this.getTreeBuilder());
                    this.updateNodeUI(node.Nodes);
                    this.ResumeLayout();
                    this.EndUpdate();
                }
                else if (tag is global::com.tormelin.Folder) {
                    global::System.Windows.Forms.TreeNodeCollection nodes = node.Nodes;
                    // A folder with zero children or several children is left untouched, apart
                    // from being marked as expanded.
                    if (nodes.Count == 1) {
                        this.BeginUpdate();
                        this.SuspendLayout();
                        global::System.Windows.Forms.TreeNode node2 = nodes[0];
                        object tag2 = node2.Tag;
                        if (tag2.Equals((object)com.elrevia.tormelin.gui.model.ProjectViewFolderTreeModel.DUMMY)) {
                            nodes.Remove(node2);
                            this.m_model.addChildFolderNodes((com.tormelin.Folder)tag, node, this.getTreeBuilder());
                            this.updateNodeUI(node.Nodes);
                        }
                        this.ResumeLayout();
                        this.EndUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// A node counts as expanded once populateExpandedNode has recorded it, not when the
        /// control shows it open.
        /// </summary>
        public virtual bool hasBeenExpanded(global::System.Windows.Forms.TreeNode node) {
            return this.m_expandTable.get((object)node) != null;
        }
    }
}
