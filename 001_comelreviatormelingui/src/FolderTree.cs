/*
 * Shows a folder hierarchy in a Windows Forms tree, built lazily from a root Folder through
 * FolderTreeNode and the NIV folder model, and keeps it in step with folder operations and drag
 * and drop. setRootFolder and refreshTree rebuild the nodes and restore the selection and expanded
 * nodes. refreshFolderHierarchy reloads the view's folders and finds the root again by item ID.
 * Dragging starts in item_Drag, and drag_Enter, drag_Over and drag_Drop handle the target side;
 * m_droppedOnSelf tells the source whether the target already refreshed. A listener registered
 * with the operation manager at construction refreshes the tree after folder deletes and
 * creations, and Dispose removes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui
{
    public class FolderTree : AbstractTree, ItemContainer, ILinkSupport, IFolderTree
    {
        private System.ComponentModel.Container components = null;
        private Folder m_root = null;
        private FolderTreeView m_view = new FolderTreeView();
        /// <summary>
        /// Used only by addFolder to build a subtree for a newly added folder; all other node
        /// loading goes through m_folderModel.
        /// </summary>
        private FolderTreeModel m_model = new FolderTreeModel();
        private ErrorHandler m_handler;
        private LinkSupport m_linkSupport = LinkSupport.getDefaultLinkSupport();
        private bool m_isDoingFullRefresh = false;
        private bool m_showNIVFolders = false;
        /// <summary>
        /// Receives the root in setRootFolder, is passed to every FolderTreeNode built from that
        /// root, and is reset in refreshTree before the nodes are rebuilt.
        /// </summary>
        private NIVFolderModel m_folderModel = new NIVFolderModel();
        /// <summary>
        /// Cleared when a drag starts and set by drag_Drop. DoDragDrop returns only after the drop
        /// finishes, so item_Drag reads this flag to skip a second refresh when the folder was
        /// dropped on this same tree.
        /// </summary>
        private bool m_droppedOnSelf = false;
        /// <summary>
        /// Only its runtime type is used, as the data format key when getDnDList reads dragged
        /// items.
        /// </summary>
        private IViewMembers m_itemCollection = (IViewMembers)new ViewMemberList();
        /// <summary>
        /// Notified in registration order by fireActiveItemChanged whenever setSelectedFolder runs.
        /// </summary>
        private java.util.Vector m_desktopListeners = new java.util.Vector();
        /// <summary>
        /// Notified in registration order after a successful drop on this tree.
        /// </summary>
        private java.util.Vector m_transferListeners = new java.util.Vector();

        /// <summary>
        /// Registered with the global operation manager in the constructor and removed again in
        /// Dispose.
        /// </summary>
        private ItemsOperationListener m_listener;

        public FolderTree()
        {
            // Created before setContextMenu, which passes m_handler to the menu builder.
            m_handler = new ErrorHandlerImpl(this);
            m_listener = new FolderOperationListener(this);
            InitializeComponent();
            setContextMenu();
            OperationListenerManager.getManager().addItemsOperationListener(m_listener);

            // Loads the next levels of folders just before a node opens.
            BeforeExpand += new TreeViewCancelEventHandler(before_Expand);
        }

        public virtual IFolderTreeModel getFolderTreeModel()
        {
            return m_folderModel;
        }

        /// <summary>
        /// The constructor does not call this, so drag and drop stays off until a caller enables
        /// it.
        /// </summary>
        public virtual void enableDragAndDrop()
        {
            this.AllowDrop = true;
            ItemDrag += new ItemDragEventHandler(item_Drag);
            this.DragEnter += new DragEventHandler(drag_Enter);
            this.DragDrop += new DragEventHandler(drag_Drop);
            this.DragOver += new DragEventHandler(drag_Over);
        }

        public virtual LinkSupport getLinkSupport()
        {
            return m_linkSupport;
        }

        public virtual void setContextMenu()
        {
            // The old menu is disposed only after the new one has been installed.
            ContextMenu oldMenu = ContextMenu;

            DotNetMenuBuilder dnmb = new DotNetMenuBuilder(this, m_handler);
            ContextMenu menu = dnmb.startContextMenu();
            // Recomputes item enablement each time the menu opens.
            menu.Popup += new EventHandler(fixContextMenu);
            DefaultMenus.buildFolderTreeMenu(dnmb);
            this.ContextMenu = menu;
            if (oldMenu != null) oldMenu.Dispose();
        }

        private void fixContextMenu(object source, EventArgs e)
        {
            if (source is Menu)
                OpMenuItem.fixEnablement((Menu) source);
        }

        /// <summary>
        /// Called when the NIV flag changes, so enablement is refreshed at once rather than at the
        /// next popup.
        /// </summary>
        private void fixContextMenu()
        {
            ContextMenu menu = ContextMenu;
            if (menu != null)
                OpMenuItem.fixEnablement(menu);
        }

        public virtual void removeContextMenu()
        {
            ContextMenu oldMenu = ContextMenu;
            ContextMenu = null;
            if (oldMenu != null) oldMenu.Dispose();
        }

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if(components != null)
                    components.Dispose();
                // Disposes the menu built by setContextMenu and detaches it from the tree.
                removeContextMenu();
                // need to remove listener
                OperationListenerManager.getManager().removeItemsOperationListener(m_listener);
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public virtual Folder getRootFolder()
        {
            return m_root;
        }

        public virtual void setRootFolder(Folder value)
        {
            setRootFolder(value, m_showNIVFolders);
        }

        /// <summary>
        /// Stores the root in both this tree and the folder model. It refreshes menu enablement
        /// only if the NIV flag changed, then rebuilds the nodes and expands a lone top node so its
        /// first level is visible.
        /// </summary>
        public virtual void setRootFolder(Folder value, bool showNIVFolders)
        {
            m_root = value;
            m_folderModel.setRootFolder(value);
            if (showNIVFolders != m_showNIVFolders)
            {
                m_showNIVFolders = showNIVFolders;
                fixContextMenu();
            }
            refreshTree();
            if (this.Nodes.Count == 1)
                (this.Nodes[0]).Expand();
        }

        /// <summary>
        /// Captures the selected folder and the expanded objects before the model reset and
        /// rebuild, then restores them on the new nodes.
        /// </summary>
        public override void refreshTree()
        {
            Folder selFolder = getSelectedFolder();
            java.util.Vector vexpanded = collectExpandedObjects();
            m_folderModel.reset();
            base.refreshTree();
            if (selFolder != null)
                setSelectedFolder(selFolder);
            expandObjects(vexpanded);
        }

        public virtual Folder getSelectedFolder()
        {
            return (Folder) getSelectedUserObject();
        }

        /// <summary>
        /// Also notifies desktop listeners, including when refreshTree restores the selection.
        /// </summary>
        public virtual void setSelectedFolder(Folder value)
        {
            setSelectedUserObject(value);
            fireActiveItemChanged();
        }

        public virtual void setIsDoingFullRefresh(bool val)
        {
            m_isDoingFullRefresh = val;
        }

        public virtual bool isDoingFullRefresh()
        {
            return m_isDoingFullRefresh;
        }

        /// <summary>
        /// Maps each FolderTreeView status to a position in the FolderStatusImages strip; any other
        /// value gives -1.
        /// </summary>
        public override int getImageIndex(Object type)
        {
            if (type == FolderTreeView.FOLDER_VISIBLE)
                return 0;
            else if (type == FolderTreeView.FOLDER_INVISIBLE)
                return 4;
            else if (type == FolderTreeView.FOLDER_MISSING)
                return 2;
            else if (type == FolderTreeView.FOLDER_NOT_IN_VIEW)
                return 1;
            else if (type == FolderTreeView.FOLDER_PATH_OVERRIDDEN)
                return 5;
            else return -1;    
        }
    
        /// <summary>
        /// With no root, an empty node is returned. Depth 2 loads the root's children and their
        /// children, so first-level nodes show an expand mark only when they have subfolders.
        /// </summary>
        public override TreeNode buildTreeNodes()
        {
            if (m_root == null)
                return new TreeNode();
            FolderTreeNode root = new FolderTreeNode(m_root, m_folderModel, m_showNIVFolders);
            root.loadChildren(2);
            updateNodeUI(root);
            return root;
        }

        public override TreeNodeView getTreeView()
        {
            return m_view;
        }

        /// <summary>
        /// Folders match when their item IDs are equal. If reading an ID throws, the two are
        /// compared by reference instead. Anything that is not a pair of folders is compared by
        /// reference.
        /// </summary>
        public override bool sameObject(Object argument, Object tag)
        {
            if ((argument is Folder) && (tag is Folder))
            {
                Folder f1 = (Folder) argument;
                Folder f2 = (Folder) tag;
                try
                {
                    if (f1.getItemID() == f2.getItemID())
                    {
                        return true;
                    }
                }
                catch(Exception)
                {
                    return f1 == f2;
                }
                return false;
            }
            return argument == tag;
        }

        public override String[] getIconStripNames()
        {
            return new String[] {"FolderStatusImages.gif"};
        }

        public override bool getShowRootNodes()
        {
            return true;
        }

        public virtual bool getAllowsMultiSelect()
        {
            return false;
        }

        public virtual void selectAll()
        {
        }

        public virtual IViewMembers getSelectedItems()
        {
            return (IViewMembers) new ViewMemberList(getSelectedFolder());
        }

        /// <summary>
        /// Returns the path from the top node's folder down to o as two parallel vectors of names
        /// and Folder objects, top first. For example, with top folder T and o = C, whose parent is
        /// B under T, the first loop counts 3 and the second fills indexes 2, 1, 0 with C, B, T,
        /// giving names [T, B, C]. If o is not below T, the walk climbs to a folder with no parent
        /// and the path starts there.
        /// </summary>
        public override java.util.Vector[] getNodeNamesAndObjects(Object o)
        {
            if (o is Folder)
            {
                Folder parentFolder = (Folder) o;
                // check for expanders
                Folder f = parentFolder;
                int expanders = 0;
                TreeNode topNode = getTopNode();
                // With no nodes yet, no path can be built.
                if (topNode == null) return null;
                Folder topFolder = (Folder) getTopNode().Tag;

                while (f != null)
                {
                    expanders++;
                    if (f == topFolder)
                    {
                        break;
                    }
                    f = f.getParentFolder();
                }
                java.util.Vector names = new java.util.Vector(expanders);
                java.util.Vector objects = new java.util.Vector(expanders);
                // Sizing the vectors first lets setElementAt fill them from the end while walking
                // upward.
                names.setSize(expanders);
                objects.setSize(expanders);
                int i = expanders - 1;
                f = parentFolder;
                for(; f != null; f = f.getParentFolder())
                {
                    names.setElementAt(f.getName(), i);
                    objects.setElementAt(f, i);
                    if (f == topFolder)
                    {
                        break;
                    }
                    i--;
                }
                return new java.util.Vector[]{names, objects};
            }
            else
            {
                return null;
            }
        }

        public virtual IViewMembers getAllItems()
        {
            return getSelectedItems();
        }

        /// <summary>
        /// Updates the node of the first Folder in items only; other members and any later folders
        /// are ignored.
        /// </summary>
        public virtual void refreshProperties(IViewMembers items)
        {
            if (items == null)
                return;
            int size = items.size();
            for (int i = 0; i < size ; i++)
            {
                if (items.getAt(i) is Folder)
                {
                    Folder f = (Folder) items.getAt(i);
                    TreeNode node = findNode(f);
                    if (node != null)
                        updateNodeUI(node);
                    break;
                }
            }
        }

        /// <summary>
        /// When exactly one folder was removed, its parent becomes the selection; other removals
        /// leave the selection as it is.
        /// </summary>
        public virtual void itemsRemoved(IViewMembers items)
        {
            if ((items != null) && (items.size() == 1) && (items.getAt(0) is Folder))
            {

                Folder folder = (Folder) items.getAt(0);
                Folder parent = folder.getParentFolder();
                if (parent != null)
                    setSelectedFolder(parent);
            }
        }

        public virtual void itemsAdded(IViewMembers items)
        {
        }

        /// <summary>
        /// Builds the new folder's subtree through m_model, attaches it under the parent's node and
        /// selects it. Nothing happens if the folder has no parent or the parent has no node in the
        /// tree.
        /// </summary>
        private void addFolder(Folder f)
        {
            Folder parent = f.getParentFolder();
            if (parent != null)
            {
                TreeNode parentNode = findNode(parent);
                if (parentNode != null)
                {
                    TreeNode node = (TreeNode) m_model.buildTree(f, getTreeBuilder(), m_showNIVFolders);
                    parentNode.Nodes.Add(node);
                    updateNodeUI();
                    this.SelectedNode = node;
                }
            }
        }

        /// <summary>
        /// Only the first item is selected, matching getAllowsMultiSelect returning false.
        /// </summary>
        public virtual void selectItems(IViewMembers items)
        {
            if ((items == null) || (items.size() == 0))
                return;
            setSelectedUserObject(items.getAt(0));
        }

        public virtual void setSelectedItems(IViewMembers items)
        {
            selectItems(items);
        }

        public virtual com.tormelin.Type getItemType()
        {
            return m_root == null ? null : m_root.getType();
        }

        private Folder getFolder(ItemDragEventArgs args)
        {
            Object userObj = getDragUserObject(args);
            if ((userObj != null) && (userObj is Folder))
                return (Folder) userObj;
            return null;
        }

        /// <summary>
        /// DoDragDrop blocks until the drop ends. If the result is a move or copy onto another
        /// target, this tree's folders may have changed, so the hierarchy is reloaded and the
        /// selection restored. A drop on this tree has already refreshed in drag_Drop, so it is
        /// skipped here.
        /// </summary>
        public virtual void item_Drag(object obj, ItemDragEventArgs args)
        {
            m_droppedOnSelf = false;
            Folder folder = getFolder(args);
            if (folder != null)
            {
                ViewMemberList list = new ViewMemberList();
                list.add(folder);
                TransferableItems transferItems = new TransferableItems(list);
                DragDropEffects effects = DoDragDrop(new TransferableDataObject(transferItems),
                                            DragDropEffects.Copy | DragDropEffects.Move);
                if ((effects.Equals(DragDropEffects.Move)) || (effects.Equals(DragDropEffects.Copy)))
                {
                    if (!m_droppedOnSelf)
                    {
                        Folder f = getSelectedFolder();
                        refreshFolderHierarchy();
                        setSelectedFolder(f);
                    }
                }
            }
        }

        public virtual void drag_Enter(object obj, DragEventArgs args)
        {
            canAcceptDrop(args);
        }

        public virtual void drag_Over(object obj, DragEventArgs args)
        {
            canAcceptDrop(args);
        }

        /// <summary>
        /// Runs on every enter and over event. The pointer's screen position is converted to client
        /// coordinates to find the node under it. The effect becomes None when there is no node, no
        /// folder tag, no dragged items, a dragged item already in the target folder, or
        /// DragAndDropSupport refuses the action.
        /// </summary>
        private void canAcceptDrop(DragEventArgs args)
        {
            Point cp = PointToClient(new Point(args.X, args.Y));
            TreeNode dest = GetNodeAt(cp);
            Folder destFolder = null;
            if (dest != null)
            {
                destFolder = (Folder) dest.Tag;

                if (destFolder == null)
                {
                    args.Effect = DragDropEffects.None; // drop on non-folder
                    return;
                }
            }
            else
            {
                args.Effect = DragDropEffects.None; // drop outside tree view nodes
                return;
            }
            IViewMembers items = getDnDList(args);
            if (items == null)
            {
                args.Effect = DragDropEffects.None; // no items in dragged data
                return;
            }
            if (!checkTreeItems(items, destFolder))
            {
                args.Effect = DragDropEffects.None; // drop onto current parent folder
                return;
            }
            if (DragAndDropSupport.checkCanDrop(destFolder, items, getDnDAction(args), m_handler))
                setEffectsAllowed(args);
            else
                args.Effect = DragDropEffects.None;
        }

        private IViewMembers getDnDList(DragEventArgs args)
        {
            IViewMembers list = null;
            // Dragged items are recognised only when the data carries an object of
            // ViewMemberList's type.
            if (args.Data.GetDataPresent(m_itemCollection.GetType()))
            {
                list = (IViewMembers) args.Data.GetData(m_itemCollection.GetType());
            }
            return list;
        }

        /// <summary>
        /// Returns false when any dragged TreeItem's parent has the same item ID as the target, so
        /// dropping into the current parent is refused. Members that are not TreeItem are not
        /// checked.
        /// </summary>
        private bool checkTreeItems(IViewMembers list, Folder folder)
        {
            int destID = folder.getItemID();

            int size = list.size();
            for (int i = 0; i < size; i++)
            {
                ViewMember vmItem = list.getAt(i);
                if (vmItem is TreeItem)
                {
                    TreeItem item = (TreeItem) vmItem;
                    if (destID == ((Folder) item.getParentFolder()).getItemID())
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Ctrl held with Copy allowed gives a share. Otherwise the result is a move if Move is
        /// allowed, or else null, which is passed on to DragAndDropSupport unchanged.
        /// </summary>
        private DragAndDropSupport.DnDAction getDnDAction(DragEventArgs args)
        {
            // key state 8: Ctrl key
            if (((args.KeyState & 8) == 8) && (((args.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)))
                return DragAndDropSupport.DND_SHARE;
            if ((args.AllowedEffect & DragDropEffects.Move).Equals(DragDropEffects.Move))
                return DragAndDropSupport.DND_MOVE;
            else
                return null;
        }

        /// <summary>
        /// Follows the same rules as getDnDAction, so the cursor shows Copy for a share and Move
        /// for a move. When neither applies, the effect is left untouched.
        /// </summary>
        public virtual void setEffectsAllowed(DragEventArgs args)
        {
            if (((args.KeyState & 8) == 8) && (((args.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)))
                args.Effect = DragDropEffects.Copy;
            else if ((args.AllowedEffect & DragDropEffects.Move).Equals(DragDropEffects.Move))
                args.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// An effect of None means canAcceptDrop refused during the last drag over, so nothing is
        /// dropped. The target node is looked up again from the drop position in args.
        /// </summary>
        public virtual void drag_Drop(object obj, DragEventArgs args)
        {
            if (args.Effect == DragDropEffects.None)
                return;

            Point cp = PointToClient(new Point(args.X, args.Y));
            TreeNode dest = GetNodeAt(cp);
            Folder destFolder = null;
            if (dest != null)
            {
                destFolder = (Folder) dest.Tag;
                if (destFolder == null)
                {
                    args.Effect = DragDropEffects.None; // drop on non-folder
                    return;
                }
            }
            else
            {
                args.Effect = DragDropEffects.None; // drop outside tree view nodes
                return;
            }
            IViewMembers items = getDnDList(args);
            // Set before the drop so item_Drag, when this tree is also the source, skips its own
            // refresh.
            m_droppedOnSelf = true;
            DragAndDropSupport.DnDAction action = getDnDAction(args);
            if (DragAndDropSupport.performDrop(destFolder, items, action, m_handler))
            {
                // The hierarchy is reloaded first, and then transfer listeners are told about the
                // dropped items.
                refreshFolderHierarchy();
                transferItems(new TransferableObject(items));
            }
            else
                args.Effect = DragDropEffects.None;
        }

        public virtual void addItemTransferListener(ItemTransferListener itl)
        {
            m_transferListeners.addElement(itl);
        }

        public virtual void removeItemTransferListener(ItemTransferListener itl)
        {
            m_transferListeners.remove(itl);
        }

        private void transferItems(TransferableObject to)
        {
            for (int i = 0; i < m_transferListeners.size(); i++)
            {
                ItemTransferListener itl = (ItemTransferListener) m_transferListeners.elementAt(i);
                itl.itemsTransferred(to);
            }
        }

        /// <summary>
        /// Remembers the root's item ID, asks the root's view to reload its folders, then searches
        /// that view's root folder for a folder with the same ID and makes it the new root. If none
        /// is found, the root becomes null and buildTreeNodes yields an empty node.
        /// </summary>
        public virtual void refreshFolderHierarchy()
        {
            Folder root = m_root;
            if (root != null)
            {
                int itemID = root.getItemID();
                com.tormelin.View view = root.getView();
                view.refreshFolders();
                Folder parent = findFolder(view.getRootFolder(), itemID);
                setRootFolder(parent);
            }
        }

        /// <summary>
        /// Pre-order depth-first search: a folder is tested before its subfolders, and the first
        /// match is returned.
        /// </summary>
        private Folder findFolder(Folder f, int itemID)
        {
            if (f == null)
                return null;
            if (f.getItemID() == itemID)
                return f;
            Folder[] children = f.getSubFolders();
            for (int i = 0; i < children.Length; i++)
            {
                Folder result = findFolder(children[i], itemID);
                if (result != null)
                    return result;
            }
            return null;
        }

        public virtual void addDesktopOperationListener(DesktopOperationListener l)
        {
            m_desktopListeners.addElement(l);
        }

        public virtual void removeDesktopOperationListener(DesktopOperationListener l)
        {
            m_desktopListeners.removeElement(l);
        }

        private void fireActiveItemChanged()
        {
            for (int i = 0; i < m_desktopListeners.size(); i++)
            {
                DesktopOperationListener dpol = (DesktopOperationListener) m_desktopListeners.elementAt(i);
                dpol.activeItemChanged();
            }
        }

        /// <summary>
        /// An unchanged value is ignored, so no rebuild happens.
        /// </summary>
        public virtual void setShowNIVFolders(bool show)
        {
            if (show != m_showNIVFolders)
            {
                m_showNIVFolders = show;
                fixContextMenu();
                refreshTree();
            }
        }

        public virtual bool getShowNIVFolders()
        {
            return m_showNIVFolders;
        }

        /// <summary>
        /// Only the first successful member is checked. The hierarchy is reloaded if that member
        /// belongs to the root's view and is a folder. An empty list or a missing root does
        /// nothing.
        /// </summary>
        private void doRefreshAfterChange(IViewMembers success)
        {
            if (m_root != null)
            {
                com.tormelin.View view =  m_root.getView();
                int n = success.size();
                if (n > 0)
                {
                    ViewMember vmItem = success.getAt(0);
                    if (vmItem.getView() == view)
                    {
                        if (SDKTypeUtils.isFolder(vmItem.getType()))
                        {
                            refreshFolderHierarchy();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only folder deletion and creation operations trigger a refresh; every other operation ID
        /// is ignored.
        /// </summary>
        private void postProcessEvent(String operationID, IViewMembers success)
        {
            if (operationID.Equals("tormelin.item.delete") ||
                operationID.Equals("tormelin.folder.new"))
                doRefreshAfterChange(success);
        }

        /// <summary>
        /// Loads two more levels below the node being expanded, so its children carry correct
        /// expand marks. Node visuals are refreshed only when nodes were added, and expansion is
        /// never cancelled.
        /// </summary>
        public virtual void before_Expand(Object obj, TreeViewCancelEventArgs e)
        {   
            TreeNode tn = e.Node;
            if (tn is FolderTreeNode)
            {
                FolderTreeNode ftn = (FolderTreeNode)tn;
                if (ftn.loadChildren(2))
                {
                    updateNodeUI(ftn);
                }
            }
            e.Cancel = false;
        }

        public virtual bool isInitialized()
        {
            return true;
        }

        /// <summary>
        /// Forwards only the post hook to the tree; the other hooks do nothing.
        /// </summary>
        private class FolderOperationListener : ItemsOperationListener
        {
            private FolderTree m_tree;

            public FolderOperationListener(FolderTree tree)
            {
                m_tree = tree;
            }

            public virtual void preHook(PreItemsOpEvent ev)
            {
            }

            public virtual void postHook(PostItemsOpEvent ev)
            {
                m_tree.postProcessEvent(ev.getOperation().getID(), ev.getSuccess());
            }

            public virtual void preSubHook(PreItemsOpEvent ev)
            {
            }

            public virtual void postSubHook(PostItemsOpEvent ev)
            {
            }
        }
    }
}
