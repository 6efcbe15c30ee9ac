using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.view;
using com.tormelin;
using com.tormelin.exceptions;

namespace com.elrevia.tormelin.gui
{
    //*********************************************************************
    /**
     * Tree view allows you to view the Outgoing References of the Item passed in through "setItem".
     * childs will be the Item forms that are shared by reference and the parents will be the
     * Item forms that are shared by reference.
     */
    public class ItemReferenceTree : AbstractTree, IReferenceContainer
    {
        /* ReferenceTreeView instance */
        private ReferenceTreeView m_view = null;
        /* ItemReferenceTreeModel instance */
        private ReferenceTreeModel m_model = new ReferenceTreeModel();
        /* designer components */
        private System.ComponentModel.Container components = null;
        public ItemReferenceTree()
        {
            InitializeComponent();
            // The default size applies until the host lays the control out.
            this.Size = new System.Drawing.Size(400, 300);
            setContextMenu();
        }

        /******************************************************
         * Set up the context menu (DDN ISN'T SMART ENOUGH, CAN'T INVALIDATE
         * MENUITEM!)
         */
        private void setContextMenu()
        {
            // hang onto old menu in case it has resources
            System.Windows.Forms.ContextMenu oldMenu = this.ContextMenu;

            DotNetMenuBuilder builder = new DotNetMenuBuilder(this, m_handler);
            System.Windows.Forms.ContextMenu menu = builder.startContextMenu();
            menu.Popup += new System.EventHandler(fixContextMenu);

            // The references menu does not depend on the item, so it is built only once.
            DefaultMenus.buildReferencesMenu(builder);

            this.ContextMenu = menu;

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
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

        }

        //********************************************************************
        /**
         * Returns the item for which this object is display references
         */
        public virtual Item getItem()
        {
            return m_item;
        }

        //********************************************************************
        /**
         * Set the Item that you want to be the root of the Tree.  Method calls
         * the ReferencedTreeView constructor and rebuilds the tree.
         */
        public virtual void setItem(Item value)
        {
            try
            {
                m_item = value;
                // The view depends on the item and must be replaced before refreshTree rebuilds
                // the nodes.
                m_view = new ReferenceTreeView(m_item);
                refreshTree();
                this.ExpandAll();
            }
            catch (ItemNotFoundException ex)
            {
                // Falls back to an empty tree.
                setItem(null);
            }
        }

        /* item displayed in tree view */
        private Item m_item = null;
        //********************************************************************
        /**
         * Get the currently selected Share. For now we only allow a user to select
         * a single reference, so this method will usually be called after selecting the node.
         *
         */
        public virtual Share getSelectedItemReference()
        {
            // Returns null when nothing is selected. This is the case getSelectedReferences checks
            // for.
            return (Share)this.getSelectedUserObject();
        }

        //********************************************************************
        /**
         * Get the selected reference - return an empty array if no ref is selected.
         */
        public virtual Share[] getSelectedReferences()
        {
            // With single selection the result has zero or one element, never null.
            Share share = getSelectedItemReference();
            if (share == null)
            {
                return new Share[0 + 0];
            }
            else
            {
                Share[] shares = new Share[0 + 1];
                shares[0] = share;
                return shares;
            }
        }

        //********************************************************************
        /**
         * Method to get the source item.
         */
        public virtual Item getSourceItem()
        {
            return this.getItem();
        }

        //
        // select the given reference
        //
        public virtual void setSelectedItemReference(Share value)
        {
            this.setSelectedUserObject(value);
        }

        //********************************************************************************
        /**
         * Get the icon index for the given node type
         */
        public override int getImageIndex(Object nodeType)
        {
            // The returned indexes are positions in the ItemReferences strip and must follow its
            // order.
            if (nodeType == ReferenceTreeView.OTHER_REF)
            {
                return 0;
            }
            if (nodeType == ReferenceTreeView.CURRENT_REF)
            {
                return 1;
            }
            return -1;
        }

        //********************************************************************************
        /**
         * Build all the Nodes
         */
        public override TreeNode buildTreeNodes()
        {
            Object modelRoot = (TreeNode)m_model.buildTree(m_item, this.getTreeBuilder());
            return (TreeNode)modelRoot;
        }

        //
        // accessor
        //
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
            names[0] = "ItemReferences.gif"; //$NON-NLS-1$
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
            return false;
        }
    }
}
