/*
 * Shows details of one ViewMember in a tab control with up to six views: details, history, labels,
 * links, references and changes. Only the view on the selected tab is given the current item.
 * Switching tabs posts a TabSelectionRunner through UIUtils.waitAndRun, which fills the newly
 * shown view. reconfigureTabs picks the tab set from the type name: a type named "Audit" gets only
 * the Details tab, and every other type gets all six. It also remembers the last selected tab for
 * each type name in m_selection and restores it. Callers pass the item with setItem; setProperties
 * stores properties for the details view.
 */
using UserControl = System.Windows.Forms.UserControl;
using TabControl = System.Windows.Forms.TabControl;
using TabPage = System.Windows.Forms.TabPage;
using ViewMember = com.tormelin.ViewMember;
using Property = com.tormelin.Property;
using Item = com.tormelin.Item;
using ItemDetailsIDs = com.elrevia.tormelin.gui.model.ItemDetailsIDs;
using Hashtable = com.elrevia.tormelin.gui.util.Hashtable;
using Type = com.tormelin.Type;
using Runnable = java.lang.Runnable;

namespace com.elrevia.tormelin.gui
{
    /**
     * The ItemDetailsPane will display ViewMember information in a tab control.
     */
    public class ItemDetailsPane : UserControl, ItemDetailsIDs
    {
                           /// <summary>
                           /// Item currently shown. A view only receives it when its tab is
                           /// selected, so a view on a hidden tab may hold an older item or null.
                           /// </summary>
                           private ViewMember   m_item      = null;
                           /// <summary>
                           /// Kept so the details view can be given the properties again whenever
                           /// it shows an item, including after a tab switch.
                           /// </summary>
                           private Property[]   m_props     = null;
        private TabControl tabControl      = null;
        private TabPage    detailsTab      = null;
        private TabPage    historyTab      = null;
        private TabPage    labelTab        = null;
        private TabPage    linkTab         = null;
        private TabPage    referenceTab    = null;
        private TabPage    changeTab       = null;
        private DetailsComponent      detailsComponent   = null;
        private HistoryComponent      historyComponent   = null;
        private LinksComponent        linkComponent      = null;
        private ChangeViewerComponent changeComponent    = null;
                           /// <summary>
                           /// Maps a type name to the TabPage last selected while that type was
                           /// current. Entries are written in reconfigureTabs just before the type
                           /// changes.
                           /// </summary>
                           private Hashtable   m_selection   = new Hashtable();
                           /// <summary>
                           /// Type whose tab set is currently built. It is null until the first
                           /// setItem call with a non-null item, and reconfigureTabs treats null as
                           /// "no tabs built yet".
                           /// </summary>
                           private Type        m_selectedType = null;
        private ItemLabelTree         itemLabelTree      = null;
        private ItemReferenceTree     itemReferenceTree  = null;

        /**
         * Do not remove, designer requires this field declaration.
         * Required designer variable.
         */
          private System.ComponentModel.Container  components      = null;


        /**
         * The constructor for an ItemDetailsPane object.
         */
        public ItemDetailsPane()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();

            // The handler is attached after InitializeComponent. Setting SelectedIndex to 0 during
            // initialisation therefore does not start a TabSelectionRunner.
            tabControl.
                SelectedIndexChanged += new System.EventHandler( tabControl_SelectedIndexChanged );
        }

        /**
         * Required by the Designer. Clean up any resources being used.
         * 
         * @param disposing
         */
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates all six pages and their views, but only detailsTab is added to tabControl here.
        /// The other pages are attached or detached later by reconfigureTabs.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.detailsTab = new System.Windows.Forms.TabPage();
            this.historyTab = new System.Windows.Forms.TabPage();
            this.labelTab = new System.Windows.Forms.TabPage();
            this.linkTab = new System.Windows.Forms.TabPage();
            this.referenceTab = new System.Windows.Forms.TabPage();
            this.changeTab = new System.Windows.Forms.TabPage();
            this.itemLabelTree = new ItemLabelTree();
            this.itemLabelTree.enableDragAndDrop ();
            this.itemReferenceTree = new ItemReferenceTree();
            this.detailsComponent = new DetailsComponent();
            this.historyComponent = new HistoryComponent();
            this.linkComponent = new LinksComponent( true );  // edit mode
            this.changeComponent = new ChangeViewerComponent( true );  // edit mode
            this.tabControl.SuspendLayout();
            this.labelTab.SuspendLayout();
            this.referenceTab.SuspendLayout();
            this.SuspendLayout();
            //
            // tabControl
            //
            this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point( 0, 0 );
            this.tabControl.Name = "tabControl";
            this.tabControl.Controls.Add( this.detailsTab );
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size( 456, 248 );
            this.tabControl.TabIndex = 0;
            //
            // detailsTab
            //
            this.detailsTab.Controls.Add( this.detailsComponent );
            this.detailsTab.Location = new System.Drawing.Point( 4, 4 );
            this.detailsTab.Name = "Detail";
            this.detailsTab.Size = new System.Drawing.Size( 448, 222 );
            this.detailsTab.TabIndex = 0;
            this.detailsTab.Text = Res.getString(ResIDs.DETAILS_TAB_DETAIL);
            //
            // historyTab
            //
            this.historyTab.Controls.Add( this.historyComponent );
            this.historyTab.Location = new System.Drawing.Point( 4, 4 );
            this.historyTab.Name = "History";
            this.historyTab.Size = new System.Drawing.Size( 448, 222 );
            this.historyTab.TabIndex = 1;
            this.historyTab.Text = Res.getString(ResIDs.DETAILS_TAB_HISTORY);
            //
            // labelTab
            //
            this.labelTab.Controls.Add( this.itemLabelTree );
            this.labelTab.Location = new System.Drawing.Point( 4, 4 );
            this.labelTab.Name = "Label";
            this.labelTab.Size = new System.Drawing.Size( 448, 222 );
            this.labelTab.TabIndex = 2;
            this.labelTab.Text = Res.getString(ResIDs.DETAILS_TAB_LABEL);
            //
            // linkTab
            //
            this.linkTab.Controls.Add( this.linkComponent );
            this.linkTab.Location = new System.Drawing.Point( 4, 4 );
            this.linkTab.Name = "Link";
            this.linkTab.Size = new System.Drawing.Size( 448, 222 );
            this.linkTab.TabIndex = 3;
            this.linkTab.Text = Res.getString(ResIDs.DETAILS_TAB_LINK);
            //
            // referenceTab
            //
            this.referenceTab.Controls.Add( this.itemReferenceTree );
            this.referenceTab.Location = new System.Drawing.Point( 4, 4 );
            this.referenceTab.Name = "Reference";
            this.referenceTab.Size = new System.Drawing.Size( 448, 222 );
            this.referenceTab.TabIndex = 4;
            this.referenceTab.Text = Res.getString(ResIDs.DETAILS_TAB_REFERENCE);
            //
            // changeTab
            //
            this.changeTab.Controls.Add( this.changeComponent );
            this.changeTab.Location = new System.Drawing.Point( 4, 4 );
            this.changeTab.Name = "Changes";
            this.changeTab.Size = new System.Drawing.Size( 448, 222 );
            this.changeTab.TabIndex = 5;
            this.changeTab.Text = Res.getString(ResIDs.CHANGE_TITLE);

            //
            // itemLabelTree
            //
            this.itemLabelTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemLabelTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                System.Drawing.FontStyle.Bold);
            this.itemLabelTree.setItem( null );
            this.itemLabelTree.Location = new System.Drawing.Point(0, 0);
            this.itemLabelTree.Name = "itemLabelTree";
            this.itemLabelTree.setSelectedItem( null );
            this.itemLabelTree.setSelectedLabel( null );
            this.itemLabelTree.Size = new System.Drawing.Size(448, 222);
            this.itemLabelTree.TabIndex = 0;
            //
            // itemReferenceTree
            //
            this.itemReferenceTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemReferenceTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                System.Drawing.FontStyle.Bold);
            this.itemReferenceTree.setItem( null );
            this.itemReferenceTree.Location = new System.Drawing.Point( 0, 0 );
            this.itemReferenceTree.Name = "itemReferenceTree";
            this.itemReferenceTree.setSelectedItemReference( null );
            this.itemReferenceTree.Size = new System.Drawing.Size( 448, 222 );
            this.itemReferenceTree.TabIndex = 0;
            //
            // detailsComponent
            //
            this.detailsComponent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailsComponent.Location = new System.Drawing.Point( 0, 0 );
            this.detailsComponent.Name = "detailsComponent";
            //
            // historyComponent
            //
            this.historyComponent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.historyComponent.Location = new System.Drawing.Point( 0, 0 );
            this.historyComponent.Name = "historyComponent";
            //
            // linkComponent
            //
            this.linkComponent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkComponent.Location = new System.Drawing.Point( 0, 0 );
            this.linkComponent.Name = "linkComponent";
            //
            // changeComponent
            //
            this.changeComponent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.changeComponent.Location = new System.Drawing.Point( 0, 0 );
            this.changeComponent.Name = "changeComponent";

            //
            // ItemDetailsPane
            //
            this.Controls.Add( this.tabControl );
            this.Name = "ItemDetailsPane";
            this.Size = new System.Drawing.Size( 456, 248 );
            this.tabControl.ResumeLayout(false);
            this.labelTab.ResumeLayout(false);
            this.referenceTab.ResumeLayout( false );
            this.ResumeLayout(false);
        }


        /**
         * Return the item that we are displaying details for. 
         * 
         * @return
         */
        public virtual ViewMember getItem()
        {
            return m_item;
        }

        /**
         * This method sets the properties for this dialog box.
         */
        public virtual void setProperties(Property[] props)
        {
            // Properties are always stored. They reach the details view now only if it is showing;
            // otherwise the runner or setItem passes them on when the Details tab is selected.
            m_props = props;
            if ( isDetailsSelected() )
            {
                detailsComponent.setProperties( props );
            }
        }
        
        /**
         * Show details for the given ViewMember.
         * @param value
         */
        public virtual void setItem(ViewMember value)
        {
            // A null item skips reconfiguration because reconfigureTabs calls getName on the type.
            // The current tab set and selection then stay as they are.
            if (null != value)
                reconfigureTabs(value.getType());
            // Assigned after reconfigureTabs, which has already cleared the selected view. The
            // chain below then fills only the view on the selected tab.
            m_item = value;

            if (isDetailsSelected())
            {
                    detailsComponent.setItem( m_item );
                    detailsComponent.setProperties( m_props );
            }
            else if ( isHistorySelected() )
            {
                historyComponent.setItem( m_item );
            }
            else if ( isLabelsSelected() )
            {
                itemLabelTree.setItem( m_item );
            }
            else if ( isLinksSelected() )
            {
                linkComponent.setItem( m_item );
            }
            else if ( isReferenceSelected() )
            {
                // The reference tree only accepts an Item. Any other ViewMember is shown there as
                // null.
                itemReferenceTree.setItem( ( m_item is Item )
                    ? (Item) m_item
                    : null );
            }
            else if ( isChangeSelected() )
            {
                changeComponent.setItem(m_item);
            }
        }


        ////
        //// Tab handling
        ////

        /**
         * This method rebuilds the tab control. Different types of items
         * support different details views.
         *
         * @param newType Type used to determine which tabs are added
         */
        public virtual void reconfigureTabs( Type newType )
        {
            // The type name "Audit" is the only one that selects the reduced, Details-only tab
            // set.
            string auditName = "Audit";
            bool removed = false;
            bool added   = false;
            // removed leads to a rebuild with Details only; added leads to a rebuild with all six
            // tabs; changed leads to restoring the remembered selection and clearing the selected
            // view.
            bool changed = false;
            string nt = newType.getName();

            // The tab selected for the old type is saved before anything is rebuilt, so returning
            // to that type name later reselects it.
            if ( m_selectedType != null )
            {
                // save the selected tab
                m_selection.put(m_selectedType.getName(), tabControl.SelectedTab);
                // check whether tabs are changed
                string ot = m_selectedType.getName();
                // Types are compared by name only. For example, going from "File" to "Folder" sets
                // only changed: both use the six-tab set, so no rebuild happens, but the saved tab
                // for "Folder" is restored. Going from "Audit" to "File" sets added, and going
                // from "File" to "Audit" sets removed.
                if ( !ot.Equals( nt ) )
                {
                    if ( ot.Equals(auditName) )
                        added = true;
                    else if ( nt.Equals(auditName) )
                        removed = true;
                    changed = true;
                }
            }
            else
            {
                // First call: no tab set has been chosen yet, so it is built from scratch for the
                // new type name.
                if (nt.Equals(auditName))
                    removed = true;
                else
                    added = true;
                changed = true;
            }

            if (removed)
            {
                tabControl.SuspendLayout();
                // Clearing detaches the pages but keeps them in their fields. The same TabPage
                // objects, together with their views, are reattached by a later rebuild.
                tabControl.Controls.Clear();
                tabControl.Controls.Add( detailsTab );
                tabControl.ResumeLayout(false);
            }

            if (added)
            {
                tabControl.SuspendLayout();
                tabControl.Controls.Clear();
                tabControl.Controls.Add( detailsTab );
                tabControl.Controls.Add( historyTab );
                tabControl.Controls.Add( labelTab );
                tabControl.Controls.Add( linkTab );
                tabControl.Controls.Add( referenceTab );
                tabControl.Controls.Add( changeTab );
                tabControl.ResumeLayout(false);
            }

            // When both type names are equal and non-null, nothing happens. The selected tab and
            // every view's content are left untouched.
            if ( changed )
            {
                m_selectedType = newType;

                // The tab set depends only on whether the name is "Audit". A page saved under a
                // name was therefore part of the set built for that name.
                TabPage  selected = (TabPage) m_selection.get(nt);
                if ( null == selected )
                {
                    selected = detailsTab;  // default
                }

                // set the chosen selected tab - the Data Changed event will update it.
                tabControl.SelectedTab = selected;

                // The selected view is emptied here; setItem then supplies the new item. The
                // details view also gets m_props again, which still hold the previous properties
                // until setProperties is called.
                if ( isDetailsSelected() )
                {
                    detailsComponent.setItem( null );
                    detailsComponent.setProperties( m_props );
                }
                else if ( isHistorySelected() )
                {
                    historyComponent.setItem( null );
                }
                else if ( isLabelsSelected() )
                {
                    itemLabelTree.setItem( null );
                }
                else if ( isLinksSelected() )
                {
                    linkComponent.setItem( null );
                }
                else if ( isReferenceSelected() )
                {
                    itemReferenceTree.setItem( null );
                }
                else if ( isChangeSelected() )
                {
                    changeComponent.setItem( null );
                }
            }
        }

        /**
         * Set the current selected tab to the named tab.
         *
         * @param name of the desired tab
         */
        public virtual void setSelectedTab(string name)
        {
            // Matches on TabPage.Name ("Detail", "History", "Label", "Link", "Reference",
            // "Changes"), not on the displayed text. Only pages currently attached are searched,
            // and an unknown name leaves the selection unchanged.
            for ( int i = 0; i < tabControl.Controls.Count; i++ )
            {
                object o = tabControl.Controls[i];
                if ( o is TabPage )
                {
                    TabPage  tp = (TabPage) o;
                    if ( tp.Name.Equals(name) )
                    {
                        tabControl.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        /**
         * Return the name of the currently selected tab.
         */
        public virtual string getSelectedTabName()
        {
            // Returns null when no tab is selected, for example when the control holds no pages.
            TabPage selected = tabControl.SelectedTab;
            if ( selected != null)
            {
                return selected.Name;
            }
            return null;
        }

        ////
        //// Refresh
        ////

        /**
         * Refresh this particular detail tab for the current item.
         */
        public virtual void refreshDetails()
        {
            // All six views are cleared, including those on detached pages, so none keeps a stale
            // item. Only the selected one is refilled. Unlike setItem, the details view is not
            // given the properties again here.
            detailsComponent.setItem( null );
            historyComponent.setItem( null );
            itemLabelTree.setItem( null );
            linkComponent.setItem( null );
            itemReferenceTree.setItem( null );
            changeComponent.setItem( null );
            //
            if ( isDetailsSelected() )
            {
                detailsComponent.setItem( m_item );
            }
            else if ( isHistorySelected() )
            {
                historyComponent.setItem( m_item );
            }
            else if ( isLabelsSelected() )
            {
                itemLabelTree.setItem( m_item );
            }
            else if ( isLinksSelected() )
            {
                linkComponent.setItem( m_item );
            }
            else if ( isReferenceSelected() )
            {
                itemReferenceTree.setItem( ( m_item is Item )
                    ? (Item) m_item
                    : null );
            }
            else if ( isChangeSelected() )
            {
                changeComponent.setItem(m_item);
            }
        }

        /**
         * Refresh a detail tab by name for the current item.
         *
         * The tab is always cleared; it is filled with the current item
         * only if it is the selected tab.
         * @param name the tab name to refresh
         */
        public virtual void refreshDetails(string name)
        {
             // Compares against the selected page's Name, so the argument must use the same names
             // that setSelectedTab uses. A null name is never selected and matches no branch, so
             // nothing happens; an unknown name also does nothing.
             bool isSelected = name != null && name.Equals(getSelectedTabName()) ? true : false;
             if ( "Detail".Equals(name) )
             {
                detailsComponent.setItem( null );
                if ( isSelected )
                    detailsComponent.setItem( m_item );
             }
             else if ( "History".Equals( name ) )
             {
                historyComponent.setItem( null );
                if ( isSelected )
                    historyComponent.setItem( m_item );
             }
             else if ( "Label".Equals( name ) )
             {
                itemLabelTree.setItem( null );
                if (isSelected)
                    itemLabelTree.setItem( m_item );
             }
             else if ( "Link".Equals( name ) )
             {
                linkComponent.setItem( null );
                if (isSelected)
                    linkComponent.setItem( m_item );
             }
             else if ( "Reference".Equals( name ) )
             {
                itemReferenceTree.setItem( null );
                if (isSelected)
                    itemReferenceTree.setItem( ( m_item is Item )
                        ? (Item) m_item
                        : null );
             }
             else if ( "Changes".Equals( name ) )
             {
                changeComponent.setItem(null);
                if (isSelected)
                    changeComponent.setItem( m_item );
             }
        }

        /**
         * Refresh the label tab details.
         */
        public virtual void refreshLabelDetails()
        {
            // Cleared even when hidden, so the label tree reloads when its tab is next selected:
            // the runner sees a null item that differs from m_item.
            itemLabelTree.setItem( null );
            if ( isLabelsSelected() )
            {
                itemLabelTree.setItem( m_item );
            }
        }   
        ////
        //// Tab type checking
        ////
        private bool isDetailsSelected()
        {
            // Selection checks compare by reference against the page fields, so they are false for
            // every page while no tab is selected.
            return tabControl.SelectedTab == detailsTab;
        }

        private bool isHistorySelected()
        {
            return tabControl.SelectedTab == historyTab;
        }

        private bool isLabelsSelected()
        {
            return tabControl.SelectedTab == labelTab;
        }

        private bool isLinksSelected()
        {
            return tabControl.SelectedTab == linkTab;
        }

        private bool isReferenceSelected()
        {
            return tabControl.SelectedTab == referenceTab;
        }

        private bool isChangeSelected()
        {
            return tabControl.SelectedTab == changeTab;
        }

        ////
        //// Misc.
        ////

        /**
         * Tab selection listener.
         * @param sender the tab control.
         */
        private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The view is not filled in the event handler itself. The work is handed to
            // UIUtils.waitAndRun as a TabSelectionRunner bound to this pane.
            Runnable runner = new TabSelectionRunner( this );
            UIUtils.waitAndRun( this, runner, null, false );        
        }

        /**
         * Shows the current item in the newly selected tab.
         */
        private class TabSelectionRunner : Runnable
        {
            /// <summary>
            /// The pane whose private views and fields the runner reads. The nested class can reach
            /// them directly.
            /// </summary>
            private ItemDetailsPane m_pane;

            public TabSelectionRunner( ItemDetailsPane pane )
            {
                m_pane = pane;
            }

            /// <summary>
            /// Each branch reloads a view only if its item differs by reference from m_item.
            /// Returning to a tab that already shows the current item therefore costs no reload.
            /// The details view is always given m_props again, even when its item matches.
            /// </summary>
            public void run()
            {
                ViewMember itm = null;
                if ( m_pane.isDetailsSelected() )
                {
                    itm = m_pane.detailsComponent.getItem();
                    if (itm != m_pane.m_item)
                        m_pane.detailsComponent.setItem( m_pane.m_item );
                    m_pane.detailsComponent.setProperties( m_pane.m_props );
                }
                else if ( m_pane.isHistorySelected() )
                {
                    itm = m_pane.historyComponent.getItem();
                    if (itm != m_pane.m_item)
                        m_pane.historyComponent.setItem( m_pane.m_item );
                }
                else if ( m_pane.isLabelsSelected() )
                {
                    itm = m_pane.itemLabelTree.getItem();
                    if (itm != m_pane.m_item)
                        m_pane.itemLabelTree.setItem( m_pane.m_item );
                }
                else if ( m_pane.isLinksSelected() )
                {
                    itm = m_pane.linkComponent.getItem();
                    if (itm != m_pane.m_item)
                        m_pane.linkComponent.setItem( m_pane.m_item );
                }
                else if ( m_pane.isReferenceSelected() )
                {
                    // The tree is compared against m_item itself, but it is given null for a
                    // non-Item. Whether it reloads on every selection then depends on what its
                    // getItem returns.
                    itm = m_pane.itemReferenceTree.getItem();
                    if (itm != m_pane.m_item)
                        m_pane.itemReferenceTree.setItem( ( m_pane.m_item is Item )
                            ? (Item) m_pane.m_item
                            : null );
                }
                else if ( m_pane.isChangeSelected() )
                {
                    itm = m_pane.changeComponent.getItem();
                    if (itm != m_pane.m_item)
                        m_pane.changeComponent.setItem(m_pane.m_item);
                }
            }
        }
    }
}
