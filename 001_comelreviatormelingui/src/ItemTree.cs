/*
 * A WinForms tree control, built on AbstractTree, that shows the items of one item type held in a
 * folder. It can also include the items of all subfolders, and it groups and queries them through
 * an optional filter. Changing the folder, filter, type or scope rebuilds the tree through
 * refreshTree, and only when the value actually changes. buildTreeNodes gathers the items, keeps
 * them in m_allItems for findItemByID, and has ItemTreeModel turn them into nodes. Drag and drop
 * work only after enableDragAndDrop is called. A drag packages one item; a drop moves or copies it
 * through SDKTreeItemUtils and then notifies the registered transfer listeners.
 */
using System;
using System.Collections;
using System.ComponentModel;
using java.util;
using System.Drawing;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;
using com.tormelin;

namespace com.elrevia.tormelin.gui
{
//------------------------------------------------------------------------------
public class ItemTree : AbstractTree
{
    /// <summary>
    /// Raised after every tree selection change. Handlers receive the previous selection list and
    /// the new one.
    /// </summary>
    public virtual event ItemSelectionChangedHandler OnItemSelectionChanged;
    /// <summary>
    /// The null check lets the tree raise the event safely when no handler has subscribed.
    /// </summary>
    private void  fireChanged(ItemSelectionChangedEventArgs args)
    {
        if (OnItemSelectionChanged != null)
            OnItemSelectionChanged(this, args);
    }
    //--------------------------------
    private ItemTreeView        m_view = new ItemTreeView();
    /// <summary>
    /// Turns the gathered items, the filter groupings and the resolved query into the node
    /// structure that buildTreeNodes returns.
    /// </summary>
    private ItemTreeModel       m_model = new ItemTreeModel();
    private Folder              m_folder = null;
    /// <summary>
    /// While this is null, gather adds no items, so the tree shows no items.
    /// </summary>
    private com.tormelin.Type   m_itemType = null;
    /// <summary>
    /// When true, gather recurses into subfolders; when false, only the direct items of m_folder
    /// are shown.
    /// </summary>
    private bool                m_fullScope = false;
    private Filter              m_filter = null;
    /// <summary>
    /// Maps each ItemTreeView type key to an image index. cacheImageMap fills it once, in the
    /// constructor.
    /// </summary>
    private System.Collections.Hashtable m_imageIds = new System.Collections.Hashtable();

    /// <summary>
    /// Holds the list gathered by the last buildTreeNodes, or null when no folder is set.
    /// findItemByID searches only this list.
    /// </summary>
    private IViewMembers         m_allItems = null;
    /// <summary>
    /// Starts as an empty list and is replaced on each selection change, never edited in place. Its
    /// runtime type also serves as the data format key for drag data in canAcceptDrop and
    /// drag_Drop.
    /// </summary>
    private IViewMembers         m_selection = new ViewMemberList();

    /* -------------------------------------------------
    * Constructor method for ItemTree
    * -------------------------------------------------*/
    public ItemTree()
    {
        InitializeComponent();
        // The image map is filled during construction, so getImageIndex has its entries before any
        // caller can build nodes.
        cacheImageMap();
        // Every selection change in the underlying TreeView goes through afterSelect, which turns
        // it into an OnItemSelectionChanged event.
        AfterSelect += new TreeViewEventHandler(afterSelect);
    }

    /* -------------------------------------------------
    * enableDragAndDrop()        
    * This will allow the ItemTree to support the OS level 
    * Drag and Drop technology.
    * -------------------------------------------------*/
    public virtual void enableDragAndDrop()
    {
        // These handlers are attached only here. Until this method runs, the tree neither starts
        // drags nor accepts drops.
        this.AllowDrop = true;
        this.ItemDrag += new ItemDragEventHandler(item_Drag);
        this.DragEnter += new DragEventHandler(drag_Enter);
        this.DragDrop += new DragEventHandler(drag_Drop);
        this.DragOver += new DragEventHandler(drag_Over);
    }

    /* ------------------------------------------------------------------
    * afterSelect(source: Object, e: TreeViewEventArgs): void
    * Called by the TreeNode dispatcher when the TreeView does 
    * AfterSelect processing.
    * @param source        
    * @param e
    * @return void
    * ------------------------------------------------------------------*/
    private void afterSelect(Object source, TreeViewEventArgs e)
    {
        // The old list is kept before the field is replaced, so the event can carry both the
        // previous and the new selection.
        IViewMembers oldSelection = m_selection;
        // getSelectedItem returns null for a node whose user object is not an ItemTreeNode, so the
        // new list wraps whatever that call yields.
        IViewMembers newSelection = new ViewMemberList(getSelectedItem());
        m_selection = newSelection;
        fireChanged(new ItemSelectionChangedEventArgs(oldSelection, newSelection));
    }

    /* ------------------------------------------------------------------
    * getSelectedItem(): Item        
    * @exception 
    * @return
    * ------------------------------------------------------------------*/
    public virtual Item getSelectedItem()
    {
        object userObject = getSelectedUserObject();
        // When nothing is selected, or the selected node is not an ItemTreeNode (for example a
        // grouping node), the method returns null rather than an item.
        if (userObject is ItemTreeNode)
            return ((ItemTreeNode) userObject).getItem();
        else
            return null;
    }

    /* ------------------------------------------------------------------
    * setSelectedItem(value: Item): void        
    * @param value
    * @return void
    * ------------------------------------------------------------------*/
    public virtual void setSelectedItem(ViewMember value, bool scrollToItem)
    {
        setSelectedUserObject(value, scrollToItem);
    }

    public virtual void setSelectedItem(ViewMember value)
    {
        // This overload always scrolls the selected node into view.
        setSelectedItem(value, true);
    }

    /* ------------------------------------------------------------------
    * setFolder(f: Folder): void        
    * @param f
    * @return void
    * ------------------------------------------------------------------*/
    public virtual void setFolder(Folder f)
    {
        // Setting the same folder again does nothing, which avoids a needless rebuild. setFilter,
        // setItemType and setFullScope follow the same pattern.
        if (f != m_folder)
        {
            m_folder = f;
            refreshTree();
        }
    }

    /* ------------------------------------------------------------------
    * setFilter(f: Filter): void        
    * @param f
    * @return void
    * ------------------------------------------------------------------*/
    public virtual void setFilter(Filter f)
    {
        if (f != m_filter)
        {
            m_filter = f;
            refreshTree();
        }
    }
    
    public virtual Filter getFilter()
    {
        return m_filter;
    }

    /* ------------------------------------------------------------------
    * setItemType(type: Type): void        
    * @param type
    * @return void
    * ------------------------------------------------------------------*/
    public virtual void setItemType(com.tormelin.Type type)
    {
        if (type != m_itemType)
        {
            m_itemType = type;
            refreshTree();
        }
    }

    /* ------------------------------------------------------------------
    * findItemByID(itemID: int): Item        
    * @param itemID
    * @return Item
    * ------------------------------------------------------------------*/
    public virtual Item findItemByID(int itemID)
    {
        Item item = null;
        // -1 stands for "no ID". The search is also skipped before the first build and when no
        // folder is set, so both cases return null.
        if (itemID != -1 && m_allItems != null)
        {
            // Only items gathered in the last build are found. An item outside the current folder,
            // scope or type yields null, as does a member that is not an Item.
            ViewMember mem = m_allItems.find(itemID);
            if (mem is Item)
                item = (Item)mem;
        }
        return item;
    }

    /* ------------------------------------------------------------------
    * setFullScope(val: bool): void        
    * @param val
    * @return void
    * ------------------------------------------------------------------*/
    public virtual void setFullScope(bool val)
    {
        if (m_fullScope != val)
        {
            m_fullScope = val;
            refreshTree();
        }
    }

    /* ------------------------------------------------------------------
    * buildTreeNodes(): TreeNode        
    * @exception 
    * @return TreeNode
    * ------------------------------------------------------------------*/
    public override TreeNode buildTreeNodes()
    {
        // With no folder, the cache is cleared and an empty root is returned, so findItemByID
        // returns null afterwards.
        if (m_folder == null)
        {
            m_allItems = null;
            return new TreeNode();
        }
        Query query = null;
        // viewID is the ID of the filter's query, or -1 when there is no filter or the filter has
        // no query. For example, a filter query with ID 7 leads to a search of the item type's
        // queries for ID 7.
        int viewID = ((m_filter != null) && (m_filter.getQuery() != null)) ? m_filter.getQuery().getID() : -1;
        // The query is taken only from the item type's own query list. If no entry has a matching
        // ID, query stays null and the model builds without a query.
        if ((m_filter != null) && (viewID != -1) && (m_itemType != null))
        {
            Query[] qc = m_itemType.getQueries();
            for (int i = 0; i < qc.Length; i++)
                if (qc[i].getID() == viewID)
                {
                    query = qc[i];
                    break;
                }
        }
        ViewMemberList list = new ViewMemberList();
        // None of the folders above us can be non-visible.
        bool isVisible = true;
        // This walk goes from m_folder up through every ancestor. If any folder on the path is not
        // user-visible, nothing is gathered and the tree is built from an empty list.
        for (Folder curr = m_folder; curr != null; curr = curr.getParentFolder())
        {
            if (!curr.getUserVisible())
            {
                isVisible = false;
                break;
            }
        }
        if (isVisible)
            gather(m_folder, list);
        // Create all the sub nodes
        m_allItems = list;
        // The model first builds nodes from the items, the groupings and the query. buildTree then
        // assembles them with the base class's tree builder, and the result is cast to the root
        // TreeNode.
        object root = m_model.buildTree(m_model.buildTreeNodes(list.toElreviaItems(), getGrouping(), query), getTreeBuilder());
        return (TreeNode)root;
    }

    /* ------------------------------------------------------------------
    * getGrouping
    * @return Filter.Grouping[]
    * ------------------------------------------------------------------*/
    private Filter.Grouping[] getGrouping()
    {
        // Without a filter there are no groupings, and null is passed to the model.
        if (m_filter != null)
            return m_filter.getGroupings();
        return null;
    }

    /* ------------------------------------------------------------------
    * gather(f: Folder, list: ViewMemberList): void        
    * @param f
    * @param list
    * @return void
    * ------------------------------------------------------------------*/
    private void gather(Folder f, ViewMemberList list)
    {       
        // Only show visible folders.
        if (!f.getUserVisible())
            return;
        // Add all items of the specified type.
        if (m_itemType != null)
        {
            // A hidden folder has already returned above this point, so neither its items nor its
            // subfolders are gathered. A new folder contributes an empty array and is not asked
            // for its items.
            Item[] items = new Item[0];
            if (!f.isNew())
            {
                // The stored type is cast to Item.Type, so the type set through setItemType must
                // be an Item.Type, or this cast throws.
                ViewMemberCollection col = f.getItems((Item.Type)m_itemType);
                items = (Item[])col.toArray(new Item[0]);
            }
            // Items are appended depth first: a folder's own items come before those of its
            // subfolders.
            list.addAll((object[])items);
        }
        // Recurse this way for full scope
        if (m_fullScope)
        {
            // Each subfolder checks its own visibility again when the method recurses into it.
            Folder[] subFolders = f.getSubFolders();
            for (int i = 0; i < subFolders.Length; i++)
                gather(subFolders[i], list);
        }
    }

    /* ------------------------------------------------------------------
    * getTreeView(): TreeNodeView        
    * @exception 
    * @return TreeNodeView
    * ------------------------------------------------------------------*/
    public override TreeNodeView getTreeView()
    {
        return m_view;
    }

    /* ------------------------------------------------------------------
    * sameObject(object: Object, struct: Object): bool        
    * @param object
    * @param struct
    * @return bool
    * ------------------------------------------------------------------*/
    public override bool sameObject(Object argument, Object tag)
    {
        // This matches by reference to the node's item, and only for tags that are ItemTreeNodes.
        // Any other tag never matches.
        return (tag is ItemTreeNode && argument == ((ItemTreeNode)tag).getItem());
    }

    /* ------------------------------------------------------------------
    * getImageIndex(object type)        
    * @param type
    * @return 
    * ------------------------------------------------------------------*/
    public override int getImageIndex(Object type)
    {
        // A null type, and any type missing from the map, both get image index 0.
        if (type == null)
            return 0;
        int imageId = 0;
        // The Hashtable indexer returns null for a missing key, so unmapped types fall through to
        // 0.
        java.lang.Integer id = (java.lang.Integer)m_imageIds[type];
        if (id != null)
            imageId = id.intValue();
        return imageId;
    }

    /* ------------------------------------------------------------------
    * cacheImageMap()        
    * @return void
    * ------------------------------------------------------------------*/
    private void cacheImageMap()
    {
        // Each display type key gets a fixed image index. A type left out of this list shows image
        // 0.
        m_imageIds[ItemTreeView.TYPE_FOLDER] = new java.lang.Integer(14);
        m_imageIds[ItemTreeView.TYPE_FOLDER_INVISIBLE] = new java.lang.Integer(18);
        m_imageIds[ItemTreeView.TYPE_FILE] = new java.lang.Integer(19);
        m_imageIds[ItemTreeView.TYPE_CR] = new java.lang.Integer(23);
        m_imageIds[ItemTreeView.TYPE_REQ_READ] = new java.lang.Integer(12);
        m_imageIds[ItemTreeView.TYPE_REQ_UNREAD] = new java.lang.Integer(13);
        m_imageIds[ItemTreeView.TYPE_TOPIC_READ] = new java.lang.Integer(8);
        m_imageIds[ItemTreeView.TYPE_TOPIC_UNREAD] = new java.lang.Integer(9);
        m_imageIds[ItemTreeView.TYPE_RESPONSE_READ] = new java.lang.Integer(10);
        m_imageIds[ItemTreeView.TYPE_RESPONSE_UNREAD] = new java.lang.Integer(11);
        m_imageIds[ItemTreeView.TYPE_TASK_READ] = new java.lang.Integer(0);
        m_imageIds[ItemTreeView.TYPE_TASK_UNREAD] = new java.lang.Integer(1);
        m_imageIds[ItemTreeView.TYPE_SUBTASK_READ] = new java.lang.Integer(2);
        m_imageIds[ItemTreeView.TYPE_SUBTASK_UNREAD] = new java.lang.Integer(3);
        m_imageIds[ItemTreeView.TYPE_MSTASK_READ] = new java.lang.Integer(4);
        m_imageIds[ItemTreeView.TYPE_MSTASK_UNREAD] = new java.lang.Integer(5);
        m_imageIds[ItemTreeView.TYPE_MSSUBTASK_READ] = new java.lang.Integer(6);
        m_imageIds[ItemTreeView.TYPE_MSSUBTASK_UNREAD] = new java.lang.Integer(7);
        m_imageIds[ItemTreeView.TYPE_DEFAULT_LIST_COMPONENT] = new java.lang.Integer(24);
        m_imageIds[ItemTreeView.TYPE_DEFAULT_TREE_COMPONENT] = new java.lang.Integer(25);
    }
    /* ------------------------------------------------------------------
    * getIconStripNames(): String        
    * @exception 
    * @return String
    * ------------------------------------------------------------------*/
    public override String[] getIconStripNames()
    {
        // Names of the icon strip images this tree supplies to its base class. A new array is
        // returned on every call.
        return new String[]
        {
            "TaskTree.gif",
            "TopicTree.gif",
            "RequirementTree.gif",
            "FolderImages.gif",
            "ItemReferences.gif",
            "systrayicons.gif",
            "DefaultListComponent.gif",
            "DefaultTreeComponent.gif",
        };
    }

    /* ------------------------------------------------------------------
    * getShowRootNodes(): bool        
    * @exception 
    * @return bool
    * ------------------------------------------------------------------*/
    public override bool getShowRootNodes()
    {
        // Returning false tells the base class not to show root nodes.
        return false;
    }

    // -------------------------------------------------
    // End abstract and overridden methods.
    // -------------------------------------------------
    /* ------------------------------------------------------------------
    * getDragItem(args: ItemDragEventArgs): Item        
    * @param args
    * @return Item
    * ------------------------------------------------------------------*/
    private Item getDragItem(ItemDragEventArgs args)
    {
        // Nodes whose user object is not an ItemTreeNode yield null, so dragging such a node
        // starts nothing.
        object dragObject = getDragUserObject(args);
        if ((dragObject != null) && (dragObject is ItemTreeNode))
            return ((ItemTreeNode)dragObject).getItem();
        return null;
    }

    /* -------------------------------------------------
    *  item_Drag(obj: Object, args: ItemDragEventArgs): void        
    *  @param obj
    *  @param args
    *  @return void
    * -------------------------------------------------*/
    public virtual void item_Drag(Object obj, ItemDragEventArgs args)
    {
        Item dragItem = getDragItem(args);
        if (dragItem == null)
            return;
        // If we are dragging from an ItemTree, there can be only 1 item selected.
        // But, we don't know that here, so we don't enforce it.
        ViewMemberList selected = new ViewMemberList(dragItem);
        // Only the single dragged item is wrapped. When DragAndDropSupport returns null, no drag
        // starts.
        TransferableObject to = DragAndDropSupport.getDragItems(selected,m_handler);
        
        if (to != null) 
        {
            // DoDragDrop does not return until the drop finishes, and it returns the effect the
            // target settled on. Move and Copy are both offered.
            DragDropEffects dde = DoDragDrop(new TransferableDataObject(to), DragDropEffects.Copy | DragDropEffects.Move);
            if (dde.Equals(DragDropEffects.Move)  
               || dde.Equals(DragDropEffects.Copy))
               {
                   // The selected item is saved before refreshTree rebuilds the nodes, then
                   // selected again by item. If nothing was selected, null is passed back.
                   Item saveItem = getSelectedItem();
                   refreshTree();
                   setSelectedItem(saveItem);
               }
        }
    }

    /* ------------------------------------------------------------------
    * drag_Enter(obj: Object, args: DragEventArgs)        
    * @param obj
    * @param args
    * @return void
    * ------------------------------------------------------------------*/
    public virtual void drag_Enter(Object obj, DragEventArgs args)
    {
        // Both DragEnter and DragOver recompute the effect, so the cursor feedback follows the
        // node under the pointer.
        canAcceptDrop(args);
    }

    /* ------------------------------------------------------------------
    * drag_Over(obj: Object, args: DragEventArgs): void        
    * @param obj
    * @param args
    * @return void
    * ------------------------------------------------------------------*/
    public virtual void drag_Over(Object obj, DragEventArgs args)
    {
        canAcceptDrop(args);
    }

    /* ------------------------------------------------------------------
    * getDnDAction(args: DragEventArgs): DragAndDropSupport.DnDAction        
    * sets the appropriate action object based on the drag action
    * @param args
    * @return DragAndDropSupport.DnDAction
    * ------------------------------------------------------------------*/
    private DragAndDropSupport.DnDAction getDnDAction(DragEventArgs args)
    {
        // In WinForms, KeyState bit 8 is the Ctrl key. Ctrl held while Copy is allowed means
        // share; otherwise Move, if allowed, means move; otherwise the method returns null.
        if ((args.KeyState & 8) == 8 && (args.AllowedEffect & DragDropEffects.Copy).Equals(DragDropEffects.Copy))
            return DragAndDropSupport.DND_SHARE;
        else if ((args.AllowedEffect & DragDropEffects.Move).Equals(DragDropEffects.Move))
            return DragAndDropSupport.DND_MOVE;
        return null;
    }
    /* ------------------------------------------------------------------
    * canAcceptDrop(args: DragEventArgs): void        
    * @param args
    * @return void
    * ------------------------------------------------------------------*/
    private void canAcceptDrop(DragEventArgs args)
    {
        // DragEventArgs carries screen coordinates, which must be converted to client coordinates
        // before GetNodeAt.
        Point clientPoint = PointToClient(new Point(args.X, args.Y));
        TreeNode destinationNode = GetNodeAt(clientPoint);
        Item d = null;
        if (destinationNode != null)
        {
            ItemTreeNode treeNode = (ItemTreeNode)destinationNode.Tag;
            d = treeNode.getItem();
        }
        // A drop over empty space, or over a node without an item, targets the shown folder
        // itself.
        if (d == null)
            d = m_folder;

        // Only data stored under the runtime type of m_selection is considered. Any other payload
        // gets no effect.
        if (args.Data.GetDataPresent(m_selection.GetType()))
        {

            IViewMembers itemSrc = (IViewMembers)
                args.Data.GetData(m_selection.GetType());

            // If DragAndDropSupport accepts the target, the source and the action,
            // setEffectsAllowed picks Copy or Move; otherwise the drop is refused.
            if (DragAndDropSupport.checkCanDrop(d, itemSrc, getDnDAction(args), m_handler))
                setEffectsAllowed(args);
            else
                args.Effect = DragDropEffects.None;
        }
        else
            args.Effect = DragDropEffects.None;
    }

    /* ------------------------------------------------------------------
    * setEffectsAllowed(args: DragEventArgs)        
    * @param args
    * @return void
    * ------------------------------------------------------------------*/
    public virtual void setEffectsAllowed(DragEventArgs args)
    {
        // This mirrors getDnDAction: share maps to Copy and move maps to Move. If neither
        // condition holds, Effect is left as it was.
        if ((args.KeyState & 8) == 8 && (args.AllowedEffect & DragDropEffects.Copy).Equals(DragDropEffects.Copy))
            args.Effect = DragDropEffects.Copy;
        else if ((args.AllowedEffect & DragDropEffects.Move).Equals(DragDropEffects.Move))
            args.Effect = DragDropEffects.Move;
    }

    /* ------------------------------------------------------------------
    * drag_Drop(obj: Object, args: DragEventArgs)        
    * @param obj
    * @param args
    * @return void
    * ------------------------------------------------------------------*/
    public virtual void drag_Drop(Object obj, DragEventArgs args)
    {
        /* 
        * This function is called from both Move and Copy, so it's necessary
        * to first check the drag effect before moving the item
        */
        if (args.Effect.Equals(DragDropEffects.None))
            return;
        // The target is resolved as in canAcceptDrop, but d stays null over empty space, and the
        // folder fallback happens below instead.
        Point clientPoint = PointToClient(new Point(args.X, args.Y));
        TreeNode destinationNode = GetNodeAt(clientPoint);
        Item d = null;
        if (destinationNode != null)
        {
            ItemTreeNode treeNode = (ItemTreeNode)destinationNode.Tag;
            d = treeNode.getItem();
        }

        if (args.Data.GetDataPresent(m_selection.GetType()))
        {

            IViewMembers itemSrc = (IViewMembers)
                                  args.Data.GetData(m_selection.GetType());
            // Only the first member is inspected. A payload with more than one member, or one
            // whose first member is not an Item, is refused.
            ViewMember mem = itemSrc.getAt(0); 

            if ((!(mem is Item)) || itemSrc.size() > 1)
            {
                args.Effect = DragDropEffects.None;
                return;
            }

            Item s = (Item)mem;
            
            Folder destinationFolder;
            // The destination is the parent folder of the target item, or the shown folder when
            // the drop lands on no item.
            if (d != null)
                destinationFolder = d.getParentFolder();
            else
                destinationFolder = m_folder;
            

            if (args.Effect.Equals(DragDropEffects.Move))
            {
                // If the move succeeds, listeners are told about the item. If it fails, Effect is
                // set to None; when an ItemTree started the drag, item_Drag then skips its
                // refresh.
                if (SDKTreeItemUtils.moveItem(destinationFolder, d, s, "MOVE",m_handler))
                {
                    transferItems(new TransferableObject(s));
                }
                else
                {
                    args.Effect = DragDropEffects.None;
                    return;
                }
            }
            else if (args.Effect.Equals (DragDropEffects.Copy))
            {
                // Copy goes through the same SDKTreeItemUtils call, with the COPY action string.
                if (SDKTreeItemUtils.moveItem(destinationFolder, d, s, "COPY",m_handler))
                {
                    transferItems(new TransferableObject(s));
                }
                else
                {
                    args.Effect = DragDropEffects.None;
                    return;
                }
            }
            
        }
    }
    /// <summary>
    /// The listeners are called in registration order by transferItems.
    /// </summary>
    private Vector m_transferListeners = new Vector();

    /* ------------------------------------------------------------------
    * addItemTransferListener(itl: ItemTransferListener)        
    * @param itl
    * @return void
    * ------------------------------------------------------------------*/
    public virtual void addItemTransferListener(ItemTransferListener itl)
    {
        // Duplicates are kept, so a listener added twice is notified twice.
        m_transferListeners.addElement(itl);
    }

    /* ------------------------------------------------------------------
    * removeItemTransferListener(itl: ItemTransferListener)        
    * @param itl
    * @return void
    * ------------------------------------------------------------------*/
    public virtual void removeItemTransferListener(ItemTransferListener itl)
    {
        // Only the first matching entry is removed.
        m_transferListeners.remove(itl);
    }

    /* ------------------------------------------------------------------
    * transferItems(to: TransferableObject): void        
    * @param to
    * @return void
    * ------------------------------------------------------------------*/
    private void transferItems(TransferableObject to)
    {
        for (int i = 0; i < m_transferListeners.size(); i++)
        {
            // Every listener receives the same TransferableObject, which wraps the dropped item.
            ItemTransferListener itl = (ItemTransferListener)m_transferListeners.elementAt(i);
            itl.itemsTransferred(to);
        }
    }

    private System.ComponentModel.Container components = null;
    
    protected override void Dispose(bool disposing)
    {
        // The designer container is disposed only for an explicit dispose. The base control is
        // always disposed.
        if (disposing && (components != null))
            components.Dispose();
        base.Dispose(disposing);
    }
    
    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
    }
    #endregion
}
}
