using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.view;
using com.elrevia.tormelin.gui.util;
using com.tormelin;
using com.tormelin.exceptions;
using Label = com.tormelin.Label;

namespace com.elrevia.tormelin.gui
{
    //*********************************************************************
    /**
     * Tree view that allows viewing and editing the labels applied
     * to a specific Item.
     */
    public class ItemLabelTree : AbstractTree, ICollapsable, IItemLabels, IItemHistory
    {
        /* tree view */
        private ItemLabelTreeView m_view = new ItemLabelTreeView();
        /* tree model */
        private ItemLabelTreeModel m_model = new ItemLabelTreeModel();
        /* currently selected item */
        private ViewMember m_item = null;
        /* items the currently selected item is derived from */
        private IViewMembers m_history = null;
        /* error handler */
        private ErrorHandler m_handler = null;
        /* whether the labels have changed */
        private bool m_isLabelsChanged = false;
        /* designer components */
        private System.ComponentModel.Container components = null;
        /* whether a label is being dragged from this tree */
        private bool m_isDragging = false;
        //*********************************************************************************************
        /**
         * Constructor
         */
        public ItemLabelTree()
        {
            InitializeComponent();
            m_handler = new ErrorHandlerImpl(this);

            // The menu is built here for a null item type and rebuilt in setItem once the type is
            // known.
            setContextMenu();
        }

        //*********************************************************************************************
        /**
         * Whether the user has changed labels since the Item was expanded
         */
        public virtual bool isLabelsChanged()
        {
            return m_isLabelsChanged;
        }

        //*********************************************************************************************
        /**
         * Enable drag and drop support
         */
        public virtual void enableDragAndDrop()
        {
            this.AllowDrop = true;
            this.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.item_Drag);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.drag_Enter);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.drag_Drop);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.drag_Over);
        }

        //******************************************************
        /**
         * Set up the context menu (DDN ISN'T SMART ENOUGH, CAN'T INVALIDATE
         * MENUITEM!)
         */
        private void setContextMenu()
        {
            // hang onto old menu in case it has resources
            System.Windows.Forms.ContextMenu oldMenu = this.ContextMenu;

            DotNetMenuBuilder builder = new DotNetMenuBuilder(this, m_handler);
            System.Windows.Forms.ContextMenu menu = builder.startContextMenu();
            // Enablement is recomputed each time the menu pops up, because menu items are not
            // refreshed otherwise.
            menu.Popup += new System.EventHandler(fixContextMenu);

            // The labels menu depends on the item type, so this menu has to be rebuilt whenever
            // the item changes.
            DefaultMenus.buildLabelsMenu(builder, this.getItemType());
            this.ContextMenu = menu;

            // The old menu is disposed only after the control stops referencing it, so the control
            // never holds a disposed menu.
            if (oldMenu != null) // only dispose AFTER menu has replaced it
                oldMenu.Dispose();
        }

        private void fixContextMenu(Object source, EventArgs e)
        {
            if (source is System.Windows.Forms.Menu)
            {
                System.Windows.Forms.Menu menu = (System.Windows.Forms.Menu)source;
                OpMenuItem.fixEnablement(menu);
            }
        }

        //*********************************************************************
        /**
         * Dispose Method
         */
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                /* dispose of our context menu */
                System.Windows.Forms.ContextMenu cm = this.ContextMenu;
                // The menu is detached before it is disposed, for the same reason as in
                // setContextMenu.
                this.ContextMenu = null;
                if (cm != null)
                    cm.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        //*********************************************************************
        /**
         * Get the currently expanded Item.  It is the actual item that has
         * been expanded, not an instance of HistoryMember.
         */
        public virtual ViewMember getItem()
        {
            return m_item;
        }

        //********************************************************************
        /**
         * Set the Item, a tree is built from the Item and its history, 
         * i.e. the explodeOne is called, This expands the tree by one level, revealing
         * the item's labels and labels that make up item's history, if its derived.
         * The non-current label are marked with an icon showing a red x through
         * the item.
         */
        public virtual void setItem(ViewMember value)
        {
            // The flag is cleared after the rebuild, so only later edits count as label changes.
            try
            {
                m_item = value;
                refreshTree();
                m_isLabelsChanged = false;
                expandAll();
                // Rebuilt after the item changes so the menu matches the new item's type.
                this.setContextMenu();
            }
            catch (ItemNotFoundException ex)
            {
                // Falls back to the empty tree. Passing null cannot throw here again, because
                // buildTreeNodes returns at once for a null item.
                setItem(null);
            }
        }

        //********************************************************************
        /**
         * Get the currently selected Revision. If a Label is currently
         * selected, then null is returned.
         */
        public virtual ViewMember getSelectedItem()
        {
            Object obj = this.getSelectedUserObject();
            if (obj is ViewMember)
            {
                return (ViewMember)obj;
            }
            else
            {
                return null;
            }
        }

        //********************************************************************
        /**
         * Set the Selected Revision, the node becomes selected, and
         * is shown. Null values are ignored.
         */
        public virtual void setSelectedItem(ViewMember value)
        {
            this.setSelectedUserObject(value);
        }

        //********************************************************************
        /**
         * Get the currently selected Label.
         */
        public virtual Label getSelectedLabel()
        {
            Object obj = this.getSelectedUserObject();
            if (obj is Label)
            {
                return (Label)obj;
            }
            else
            {
                return null;
            }
        }

        //********************************************************************
        /**
         * Set the Selected Label, the node becomes selected, and
         * is shown. Null values are ignored.
         */
        public virtual void setSelectedLabel(Label value)
        {
            this.setSelectedUserObject(value);
        }

        //********************************************************************************
        /**
         * Get the icon index for the given node type
         */
        public override int getImageIndex(Object type)
        {
            // The returned indexes are positions in the ItemLabelImages strip and must follow its
            // order.
            if (type == ItemLabelTreeView.ITEM_NODE)
            {
                return 0;
            }
            if (type == ItemLabelTreeView.LABEL_NODE)
            {
                return 1;
            }
            if (type == ItemLabelTreeView.FROZEN_LABEL_NODE)
            {
                return 2;
            }
            return -1;
        }

        //********************************************************************************
        /**
         * build the tree.
         */
        public override TreeNode buildTreeNodes()
        {
            // Null or unsaved items give an empty tree and leave m_history unchanged.
            if (m_item == null || m_item.isNew())
            {
                return new TreeNode();
            }
            ViewMemberCollection itemHistory = m_item.getHistory();
            // m_history is replaced on each rebuild, so getAllItems and getItemHistory always
            // reflect the last built tree.
            Item[] items = (Item[])itemHistory.toArray(new Item[0]);
            Label[] itemLabels = m_item.getAttachedLabels();
            m_history = new ViewMemberList(items);
            Object modelRoot = (TreeNode)m_model.buildTree(items, itemLabels, this.getTreeBuilder());
            return (TreeNode)modelRoot;
        }

        //******************************************************
        /**
         * Get the tree view
         */
        public override TreeNodeView getTreeView()
        {
            return m_view;
        }

        //********************************************************************************
        /**
         * Determine if the given argument was used to create the tag
         */
        public override bool sameObject(System.Object argument, System.Object tag)
        {
            // Nodes match by reference, not by Equals.
            return (bool)(argument == tag);
        }

        //********************************************************************************
        /**
         * Get the Icons for the Tree View.
         */
        public override System.String[] getIconStripNames()
        {
            String[] names = new String[0 + 1];
            names[0] = "ItemLabelImages.gif"; //$NON-NLS-1$
            return names;
        }

        /**
         * Controls whether the historical graph is shown as a synthetic root(s)
         * or included as children of the root(s) that it derives from. By default
         * (i.e. if this method is overriden to return <code>false</code>) the graph 
         * is hidden and its descendants adopt its parent(s). This method is useful
         * for custom tree components that wish to display the graph in a
         * completely different manner.
         * @return <code>true</code> to show historical graph as root(s);
         *         <code>false</code> to show only current state in root(s)
         */
        public override bool getShowRootNodes()
        {
            // Only the current state is shown at the root; see the base class description above.
            return false;
        }

        //********************************************************************************
        /**
         * Expand all nodes of the tree.
         */
        public virtual void expandAll()
        {
            this.ExpandAll();
        }

        //********************************************************************************
        /**
         * Collapse all nodes of the tree.
         */
        public virtual void collapseAll()
        {
            this.CollapseAll();
        }

        //**************************************************************
        /**
         * Method to determine if a tree can be expanded on its entirety
         */
        public virtual bool canExpandAll()
        {
            return true;
        }

        //***************************************************************
        /**
         * Method to determine if a tree can be collapsed on its entirety
         */
        public virtual bool canCollapseAll()
        {
            return true;
        }

        //********************************************************************
        /**
         * Get a list of the currently selected objects
         */
        public virtual IViewMembers getSelectedRevisions()
        {
            return new ViewMemberList(this.getSelectedItem());
        }

        //********************************************************************
        /**
         * Get the array of currently selected Labels
         */
        public virtual Label[] getSelectedLabels()
        {
            Label label = this.getSelectedLabel();
            if (label == null)
            {
                return new Label[0 + 0];
            }
            else
            {
                Label[] labels = new Label[0 + 1];
                labels[0] = label;
                return labels;
            }
        }

        //********************************************************************
        /**
         * Reload the current Item and mark the labels as changed
         */
        public virtual void structureChanged()
        {
            // Clearing and re-setting the item forces a full rebuild. The changed flag has to be
            // set afterwards, because setItem clears it.
            ViewMember item = this.getItem();
            setItem(null);
            setItem(item);
            m_isLabelsChanged = true;
        }

        //********************************************************************
        /**
         * Drag NOTIFICATION
         */
        public virtual void item_Drag(System.Object obj, System.Windows.Forms.ItemDragEventArgs args)
        {
            // Drags start only when a label node is selected. The flag marks that this tree is the
            // drag source.
            Label label = this.getSelectedLabel();
            if (label != null)
            {
                m_isDragging = true;
                // DoDragDrop blocks until the drop finishes, so the flag covers the whole drag.
                DragDropEffects test = this.DoDragDrop(label, DragDropEffects.Move);
                m_isDragging = false;
            }
        }

        //********************************************************************
        /**
         * Drag NOTIFICATION
         */
        public virtual void drag_Enter(System.Object obj, System.Windows.Forms.DragEventArgs args)
        {
            this.canAcceptDrop(args);
        }

        //********************************************************************
        /**
         * Drag NOTIFICATION
         */
        public virtual void drag_Over(System.Object obj, System.Windows.Forms.DragEventArgs args)
        {
            this.canAcceptDrop(args);
        }

        //********************************************************************
        /**
         * signal whether this component can accept the drop
         */
        private void canAcceptDrop(DragEventArgs args)
        {
            // Drags that did not start in this tree are refused.
            if (!m_isDragging)
            {
                args.Effect = DragDropEffects.None;
                return;
            }
            Point pt = this.PointToClient(new System.Drawing.Point(args.X, args.Y));
            System.Windows.Forms.TreeNode node = this.GetNodeAt(pt);
            // Only revision nodes, whose Tag is an Item, accept a dropped label, and only when the
            // data has the same type as the selected label.
            if (node != null && node.Tag is Item)
            {
                Label label = getSelectedLabel();
                if (label != null && args.Data.GetDataPresent(label.GetType()))
                {

                    setEffectsAllowed(args);
                    return;
                }
            }
            args.Effect = DragDropEffects.None;
        }

        //********************************************************************
        /**
         * Sets the drag and drop effect allowed, namely move if the
         * source allows it
         */
        public virtual void setEffectsAllowed(DragEventArgs args)
        {
            // Move is set only if the source allows it. Otherwise Effect is left as it was.
            if ((bool)((args.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move))
            {
                args.Effect = DragDropEffects.Move;
            }
        }

        //********************************************************************
        /**
         * Drag NOTIFICATION
         */
        public virtual void drag_Drop(System.Object obj, System.Windows.Forms.DragEventArgs args)
        {
            // A drop already refused during drag-over is ignored.
            if ((bool)(args.Effect == DragDropEffects.None))
            {
                return;
            }
            if (!m_isDragging)
            {
                args.Effect = DragDropEffects.None;
                return;
            }
            Point pt = this.PointToClient(new System.Drawing.Point(args.X, args.Y));
            System.Windows.Forms.TreeNode node = this.GetNodeAt(pt);
            Item item = null;
            if (node != null) // BWARE node IS NULL WHEN USER DROPS ON INVALID REGIONS.
            {
                item = (Item)node.Tag;
                if (item == null)
                {
                    args.Effect = DragDropEffects.None;
                    return;
                }
            }
            else
            {
                args.Effect = DragDropEffects.None;
                return;
            }
            Label label = getSelectedLabel();
            if (label == null)
            {
                args.Effect = DragDropEffects.None;
                return;
            }
            if (args.Data.GetDataPresent( label.GetType()))
            {
                // The label comes from the drag data, not the selection, although both refer to
                // the dragged label.
                Label draggedLabel = (Label)args.Data.GetData(label.GetType());
                if (item is Folder)
                {
                    // Folders are attached using scope ID 0.
                    draggedLabel.attachTo((Folder)item, Label.Scope.fromID(0));
                }
                else
                {
                    draggedLabel.attachTo((ViewMember)item);
                }
                // After a drop the tree is rebuilt, the change is recorded, and the dropped label
                // is reselected.
                this.refreshTree();
                m_isLabelsChanged = true;
                setSelectedLabel(draggedLabel);
            }
        }

        //********************************************************************
        /**
         * Method to return a list holding the Selected Item
         */
        public virtual IViewMembers getSelectedItems()
        {
            return new ViewMemberList(this.getSelectedItem());
        }

        //********************************************************************
        /**
         * Not supported by this tree.
         */
        public virtual void selectAll()
        {
        }

        //*********************************************************************
        /**
         * Return if this address can be used for some sort of multi select
         */
        public virtual bool getAllowsMultiSelect()
        {
            return false;
        }

        //********************************************************************
        /**
         * Method to return a History of the Items derived from the Selected Item.
         */
        public virtual IViewMembers getAllItems()
        {
            return m_history;
        }

        //*********************************************************************
        /**
         * By implementing this interface you get model (enumeration) access
         * to the items in the history
         */
        public virtual ViewMember getSourceItem()
        {
            return m_item;
        }

        //**********************************************************************
        /**
         * Return the history items
         */
        public virtual IViewMembers getItemHistory()
        {
            return m_history;
        }

        //
        // not used
        //
        public virtual void dataChanged()
        {
        }

        //
        // not used
        //
        public virtual void refreshProperties(IViewMembers items)
        {
        }

        //
        // not used
        //
        public virtual void itemsRemoved(IViewMembers items)
        {
        }

        //
        // not used
        //
        public virtual void itemsAdded(IViewMembers items)
        {
        }

        /// <summary>
        /// Multi-select is not allowed, so only the first item of the list is selected.
        /// </summary>
        public virtual void selectItems(IViewMembers items)
        {
            if (items != null && items.size() > 0)
                setSelectedItem(items.getAt(0));
        }

        public virtual void setSelectedItems(IViewMembers items)
        {
            if (items != null && items.size() > 0)
                setSelectedItem(items.getAt(0));
        }

        //
        // not used
        //
        public virtual bool isInitialized()
        {
            return true;
        }

        //***********************************************************************
        /**
         * Allows access to the item type directly.
         * @return com.tormelin.Type
         */
        public virtual com.tormelin.Type getItemType()
        {
            // This is null before any item is set, which is the value the first context menu is
            // built with.
            return ((this.m_item == null) ? null : m_item.getType());
        }
    }
}
