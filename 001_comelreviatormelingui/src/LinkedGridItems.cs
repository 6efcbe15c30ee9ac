/*
 * Presents a list of view members to a DevExpress XtraGrid as a read-only, sortable, groupable
 * data source. Column descriptors are rebuilt from the column info and the group-sort info, and
 * that rebuild also refreshes the sort collection reported to the grid. When the grid assigns a
 * sort collection, the first four usable entries become group-sort info, doSorting regroups the
 * items, and the owning grid is told to update its UI. Cell values come from a per-column link
 * table when one is registered, and otherwise from the sorted collection or the descriptors.
 * Negative row handles number the group tree depth-first, with -1 as the first node.
 */
using System;
using DevExpress.Data;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.sort;
using java.util;
using System.ComponentModel;
using com.tormelin;
using com.elrevia.tormelin.gui;

namespace com.elrevia.tormelin.gui {

	/// <summary>
	/// Contains items to be shown in the linked item grid.
	/// </summary>

    public class LinkedGridItems : IXtraList, System.Collections.IList, IXtraSortableEx {
        /// <summary>
        /// Set by BeginUpdate and cleared by EndUpdate. While it is set, the SortCollection setter
        /// ignores assignments. It is a flag rather than a counter, so one EndUpdate ends any
        /// number of BeginUpdate calls.
        /// </summary>
        private bool m_updating = false;
        /// <summary>
        /// Backing list for the rows. setItems replaces it, and Count, the indexer and GetRow
        /// always read the current instance.
        /// </summary>
        private ViewMemberList m_items = new ViewMemberList();
        private TableLookupModel m_tableLookupModel;
        /// <summary>
        /// One descriptor per PropertyColumn in column order, followed by one for each sorted
        /// property that has no visible column. Rebuilt only by resyncColumnsAndSorting.
        /// </summary>
        private PropertyDescriptorCollection m_props = null;
        /// <summary>
        /// Stays null until doSorting runs, and GetRowValue reads from the descriptors directly
        /// while it is null.
        /// </summary>
        private ItemListSortCollection m_ilsc = null;
        /// <summary>
        /// The sort collection handed back to the grid. It is rebuilt from m_sortInfo by
        /// cacheSortCollection or replaced by the grid's own assignment.
        /// </summary>
        private SortColumnInfoCollection m_sort = new SortColumnInfoCollection(new DevExpress.Data.SortColumnInfo[ 0 ]);
        private LinkedItemGrid m_grid = null;
        /// <summary>
        /// Top-level group nodes produced by the last doSorting call, or null before any sort. Row
        /// handle lookups walk this tree depth-first.
        /// </summary>
        private GroupNode[] m_groups = null;
        /// <summary>
        /// Maps a column index, boxed as java.lang.Integer, to a Vector holding one value per row.
        /// </summary>
        private Hashtable m_linkTable;
        private ITableColumn[] m_columnInfo;
        /// <summary>
        /// Active grouping and sort keys in priority order. When the grid sets them, there are at
        /// most four.
        /// </summary>
        private LinkedGroupSortInfo[] m_sortInfo = new LinkedGroupSortInfo[ 0 ];

        /// <summary>
        /// Creates a readonly view of items for the XtraGrid.
        /// </summary>
        /// <param name="g">LinkedItemGrid that this is the model for</param>
        public LinkedGridItems( LinkedItemGrid g ) {
            m_tableLookupModel = new TableLookupModel( m_items );
            m_grid = g;
            m_props = new PropertyDescriptorCollection(new System.ComponentModel.PropertyDescriptor[ 0 ]);
            // setColumnInfo runs resyncColumnsAndSorting, which reads m_sortInfo, so that field's
            // initializer must already have given it an empty array.
            setColumnInfo( null );
            // Installs an empty table so that GetRowValue can look up any column without a null
            // check.
            setLinkedValues( null );
            return;
        }

        /// <summary>
        /// A null array becomes an empty one. Descriptors and the cached sort collection are
        /// rebuilt, but no regrouping happens until doSorting is called.
        /// </summary>
        public virtual void setColumnInfo( ITableColumn[] info ) {
            if ( info == null ) {
                m_columnInfo = new ITableColumn[ 0 ];
            } else {
                m_columnInfo = info;
            }
            resyncColumnsAndSorting();
        }

        public virtual ITableColumn[] getColumnInfo() {
            return m_columnInfo;
        }
        
        /// <summary>
        /// A null table is replaced by an empty Hashtable, which leaves no column served from
        /// links.
        /// </summary>
        public virtual void setLinkedValues( Hashtable table ) {
            if ( table == null ) {
                table = new Hashtable();
            }
            m_linkTable = table;
        }


        /// <summary>
        /// Clears the keys and rebuilds descriptors. m_groups and m_ilsc keep the old grouping
        /// until doSorting runs.
        /// </summary>
        public virtual void clearSortInfo() {
            setGroupSortInfo( new LinkedGroupSortInfo[ 0 ] );
        }

        /// <summary>
        /// Stores the array as given and rebuilds the descriptors and the grid sort collection from
        /// it.
        /// </summary>
        public virtual void setGroupSortInfo( LinkedGroupSortInfo[] info ) {
            m_sortInfo = info;
            resyncColumnsAndSorting();
        }
            
        public virtual LinkedGroupSortInfo[] getGroupSortInfo() {
            return m_sortInfo;
        }

        public virtual Property[] getProperties() {
            // Casting the whole array only succeeds when its runtime type is PropertyColumn[]. An
            // ITableColumn[] that merely holds PropertyColumns throws InvalidCastException.
            PropertyColumn[] cols = (PropertyColumn[])m_columnInfo;
            Property[] props = new Property[ cols.Length ];
            int i;

            for ( i = 0; i < cols.Length; i++ ) {
                props[ i ] = (cols[ i ]).getProperty();
            }
            return props;
        }

        public virtual void BeginUpdate() {
            m_updating = true;
        }

        public virtual void EndUpdate() {
            m_updating = false;
        }

        public virtual IViewMembers getItems() {
            return m_items;
        }

        /// <summary>
        /// m_items is wrapped in a new ViewMemberList and a lookup model is built over it. The
        /// current grouping and sorted collection still describe the previous list until doSorting
        /// is called again.
        /// </summary>
        public virtual void setItems( IViewMembers value ) {
            m_items = new ViewMemberList( value );
            m_tableLookupModel = new TableLookupModel( m_items );
        }

        public virtual TableLookupModel getTableLookupModel() {
            return m_tableLookupModel;
        }

        /// <summary>
        /// Linear search that returns the first sort key whose property ID matches, or null when
        /// the property is not sorted.
        /// </summary>
        private LinkedGroupSortInfo findGSI( int pid ) {
            for ( int i = 0; i < m_sortInfo.Length; i++ ) {
                if ( pid == m_sortInfo[ i ].getProperty().getID() ) {
                    return m_sortInfo[ i ];
                }
            }
            return null;
        }

        /// <summary>
        /// The catch-all delayed sync-up action.  The column info and sorting info should
        /// be up to date already -- we're just stitching it all together and creating the
        /// property descriptor collection.  This avoids people setting sort, and cols and
        /// doing sorting repeatedly as well as doing sorting lazily because setColumnInfo
        /// doesn't trigger a doSorting().
        /// </summary>
        public virtual void resyncColumnsAndSorting() {
            // Starting from an empty collection keeps descriptors for columns that have since been
            // removed from lingering.
            m_props = new PropertyDescriptorCollection(new System.ComponentModel.PropertyDescriptor[ 0 ]);

            // first add in the columns
            for ( int i = 0; i < m_columnInfo.Length; i++ ) {
                ITableColumn col = m_columnInfo[ i ];
                // Columns that are not PropertyColumn get no descriptor, so descriptor positions
                // can differ from column positions.
                if ( col is PropertyColumn ) {
                    Property prop = ( (PropertyColumn)col ).getProperty();
                    LinkedGroupSortInfo gsi = null;
                    // A column with no property still gets a descriptor, but with no sort info.
                    if ( prop != null ) {
                        gsi = findGSI( prop.getID() );
                    }
                    m_props.Add( new ItemPropertyDescriptor( prop, gsi ) );
                }
            }

            // Sorted properties without a visible column get trailing descriptors so that the
            // grid's sort entries can refer to them. For example, columns with IDs 1 and 2 sorted
            // by IDs 3 and 1 give descriptors for 1 (with sort info), 2, and 3 (with sort info).
            for ( int j = 0; j < m_sortInfo.Length; j++ ) {
                LinkedGroupSortInfo gsi = m_sortInfo[ j ];
                if ( !showing( gsi.getProperty().getID(), m_columnInfo ) ) {
                    Property prop = gsi.getProperty();
                    m_props.Add( new ItemPropertyDescriptor( prop, gsi ) );
                }
            }
            // Must run after m_props is complete, because getDescriptorForPID searches it.
            cacheSortCollection();
        }

        /// <summary>
        /// Returns true when any PropertyColumn with a non-null property has the given ID. Other
        /// column types are ignored.
        /// </summary>
        public static bool showing( int pid, ITableColumn[] cols ) {
            for ( int i = 0; i < cols.Length; i++ ) {
                if (cols[ i ] is PropertyColumn) {
                    Property prop = ((PropertyColumn)cols[ i ]).getProperty();
                    if ( prop != null && prop.getID() == pid ) {
                        return true;
                    }
                }
            }
            return false;
        }

        public virtual void  doSorting() {
            if ( m_items != null ) {
                ItemListSortCollection coll = new ItemListSortCollection(m_items);
                m_ilsc = coll;
                // Builds the group tree over the current items from m_sortInfo. The identifiers
                // cached next are what sameNode compares against.
                m_groups = coll.createGrouping( m_sortInfo );
                // pre-cache node IDs
                GroupNode.cacheObjectIdentifiers( m_groups );
            } else {
                m_groups = null;
                m_ilsc = null;
            }
        }

        public virtual PropertyDescriptorCollection GetColumns() {
            return m_props;
        }

        public virtual System.Object GetRow( int rowIndex ) {
            return m_items.getAt( rowIndex );
        }

        /// <summary>
        /// The link table takes precedence. For a linked PropertyColumn, the column's display value
        /// is used if it is non-null, and otherwise the Vector entry at the same row index.
        /// Unlinked columns read their value through their descriptor.
        /// </summary>
        public virtual System.Object GetRowValue( int rowIndex, int columnIndex ) {
            Object linkContainer = null;
            // The key is boxed as java.lang.Integer so that it matches keys stored that way. The
            // Hashtable compares keys with equals.
            linkContainer = m_linkTable.get( new java.lang.Integer( columnIndex ) );
            if ( linkContainer != null ) {
                ITableColumn col = m_columnInfo[ columnIndex ];
                string linkValue = null;
                if ( col is PropertyColumn ) {
                    PropertyColumn propCol = (PropertyColumn)col;
                    linkValue = propCol.getDisplayValue( GetRow( rowIndex ) );
                }
                if ( linkValue == null ) {
                    Vector links = (Vector)linkContainer;
                    return links.elementAt( rowIndex );
                } else {
                    return linkValue;
                }
            }
            // columnIndex is used directly as a position in m_props.
            ItemPropertyDescriptor pd = (ItemPropertyDescriptor)m_props[ columnIndex ];
            if ( m_ilsc == null ) {
                return pd.GetValue( m_items.getAt( rowIndex ) );
            } else {
                // After a sort, values come from the sorted collection using the row index and the
                // descriptor's sort key and property.
                return m_ilsc.getCellValue( rowIndex, pd.getGroupSortInfo(), pd.getProperty() );
            }
        }

        public virtual void SetRowValue( int rowIndex, int columnIndex, System.Object newValue ) {
            readOnlyErr();
        }

        public virtual Property getProperty( int column ) {
            ItemPropertyDescriptor pd = (ItemPropertyDescriptor)m_props[ column ];
            return pd.getProperty();
        }

        public virtual void Clear() {
            readOnlyErr();
        }

        /// <summary>
        /// Every mutating member routes here, so any attempt to modify the list throws a
        /// RuntimeException.
        /// </summary>
        private void readOnlyErr() {
            throw new java.lang.RuntimeException( "GridItems is readonly" );
        }

        /// <summary>
        /// Implementation of IList.Add() - always throws.
        /// </summary>
        public virtual int Add( System.Object o ) {
            readOnlyErr();
            // Never reached because readOnlyErr always throws, but the compiler still requires a
            // return value.
            return 0;
        }

        /// <summary>
        /// Implementation of IList.Insert() - always throws.
        /// </summary>
        public virtual void Insert( int idx, System.Object o ) {
            readOnlyErr();
        }

        public virtual bool IsReadOnly {
            get {
                return true;
            }
        }

        public virtual bool IsFixedSize {
            get {
                return true;
            }
        }

        /// <summary>
        /// Live size of the current backing list.
        /// </summary>
        public virtual int Count {
            get {
                return m_items.size();
            }
        }

        /// <summary>
        /// Implementation of IList.Remove() - always throws.
        /// </summary>
        public virtual void  Remove( System.Object o ) {
            readOnlyErr();
        }

        /// <summary>
        /// Implementation of IList.RemoveAt() - always throws.
        /// </summary>
        public virtual void  RemoveAt( int i ) {
            readOnlyErr();
        }

        public virtual bool IsSynchronized {
            get {
                return false;
            }
        }

        public virtual System.Object SyncRoot {
            get {
                return this;
            }
        }

        /// <summary>
        /// Copies rows in list order starting at the given offset. Array.SetValue throws if the
        /// target is too short.
        /// </summary>
        public virtual void  CopyTo( System.Array a, int start ) {
            int len = m_items.size();
            for ( int i = 0; i < len; i++ ) {
                a.SetValue( m_items.getAt( i ), start + i );
            }
        }

        /// <summary>
        /// Matches by Equals, and a null argument is never found.
        /// </summary>
        public virtual bool Contains( System.Object o ) {
            if ( o == null ) {
                return false;
            }
            int size = m_items.size();
            for ( int i = 0; i < size; i++ ) {
                ViewMember vm = m_items.getAt( i );
                if ( o.Equals( vm ) ) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike Contains, this matches by reference, because == on object compares references. An
        /// equal but distinct object gives -1 here even though Contains returns true for it.
        /// </summary>
        public virtual int IndexOf( System.Object o ) {
            if ( o == null ) {
                return -1;
            }
            int size = m_items.size();
            for ( int i = 0; i < size; i++ ) {
                ViewMember vm = m_items.getAt( i );
                if ( o == vm ) {
                    return i;
                }
            }
            return -1;
        }

        public virtual System.Object this [ int index ] {
            get {
                return m_items.getAt( index );
            }
            set {
                readOnlyErr();
            }
        }

        public virtual System.Collections.IEnumerator GetEnumerator() {
            return new ItemsEnumerator( m_items );
        }

        /// <summary>
        /// Implementation of IXtraSortable.CanSortColumn.
        /// </summary>
        public virtual bool CanSortColumn( System.ComponentModel.PropertyDescriptor pd ) {
            // Every descriptor is reported as sortable, including trailing descriptors for hidden
            // sorted properties.
            return true;
        }

        public virtual bool SupportsSorting {
            get {
                return true;
            }
        }

        private void  cacheSortCollection() {
            // One entry per sort key, in the same order. A key whose property has no descriptor
            // gets a null descriptor.
            SortColumnInfo[] parts = new SortColumnInfo[ m_sortInfo.Length ];

            for ( int i = 0; i < m_sortInfo.Length; i++ ) {
                LinkedGroupSortInfo sortInfo = m_sortInfo[ i ];
                System.ComponentModel.PropertyDescriptor pd = getDescriptorForPID( sortInfo.getProperty().getID() );
                // The ascending flag maps directly to a grid order. Any key not flagged ascending
                // is reported as Descending.
                DevExpress.Data.ColumnSortOrder order = ( !sortInfo.isAscending() ) ? DevExpress.Data.ColumnSortOrder.Descending : DevExpress.Data.ColumnSortOrder.Ascending;
                parts[ i ] = new SortColumnInfo( pd, order );
            }
            m_sort = new SortColumnInfoCollection( parts );
        }

        /// <summary>
        /// Returns the first descriptor whose non-null property has the ID, or null if none does.
        /// </summary>
        private System.ComponentModel.PropertyDescriptor getDescriptorForPID( int id ) {
            int len = m_props.Count;
            for ( int i = 0; i < len; i++ ) {
                ItemPropertyDescriptor tpd = (ItemPropertyDescriptor)m_props[ i ];
                if ( tpd.getProperty() != null && tpd.getProperty().getID() == id ) {
                    return tpd;
                }
            }
            return null;
        }

        /// <summary>
        /// Implementation of IXtraSortableEx.SortCollection
        /// </summary>
        public virtual SortColumnInfoCollection SortCollection {
            get {
                return m_sort;
            }
            set {
                // Assignments made between BeginUpdate and EndUpdate are dropped, and the previous
                // sort stays in effect.
                if ( m_updating ) {
                    return;
                }
                SortColumnInfoCollection tmpSort = value;
                int tmpCount = value.Count;
                // Stores the grid's collection exactly as given, so the getter returns even
                // entries that are not translated below.
                m_sort = tmpSort;
                m_sortInfo = new LinkedGroupSortInfo[ 0 ];
                Vector v = new Vector();

                // Translating sort info into a vector of LinkedGroupSortInfo instances
                System.Collections.IEnumerator iter = m_sort.GetEnumerator();
                int i = 0;
                while ( iter.MoveNext() ) {
                    // Only accepted entries advance i. For example, six entries where the second
                    // uses a foreign descriptor yield keys from entries 1, 3, 4 and 5.
                    if ( i >= 4 ) break;
                    Object next = iter.Current;
                    if ( next is SortColumnInfo ) {
                        SortColumnInfo sci = (SortColumnInfo)next;
                        if ( sci != null && sci.PropertyDescriptor is ItemPropertyDescriptor ) {
                            ItemPropertyDescriptor ipd = (ItemPropertyDescriptor)sci.PropertyDescriptor;
                            if ( ipd != null ) {
                                ColumnSortOrder order = sci.Order;
                                Property prop = ipd.getProperty();
                                string name = prop.getName();
                                DevExpress.Data.ColumnSortOrder order2 = order;
                                bool b = false;
                                // Only Ascending sets the ascending flag, so both None and
                                // Descending become descending keys.
                                v.addElement( new LinkedGroupSortInfo( b, prop.getID(), order2.Equals( DevExpress.Data.ColumnSortOrder.Ascending ), prop ) );
                                i++;
                            }
                        }
                    }
                }

                m_sortInfo = new LinkedGroupSortInfo[ v.size() ];
                v.copyInto( m_sortInfo );

                // Regroups with the new keys. Descriptors are not rebuilt here, so each one keeps
                // the sort info it had from the last resync.
                doSorting();
                if ( m_grid != null ) {
                    m_grid.syncUIFromFilter();
                }
                return;
            }
        }

        /// <summary>
        /// Returns an empty string for data rows and for handles that do not reach a group node.
        /// </summary>
        public virtual string getGroupRowText( int rowHandle ) {
            GroupNode next = getGroupNodeFromRowHandle( rowHandle );
            if ( next != null ) {
                return getGroupNodeText( next );
            }
            return "";
        }

        /// <summary>
        /// nodeID must be an object[] identifier. The nth node visited depth-first gets handle -n.
        /// For example, with roots A (children a1 and a2) and B, the handles are A -1, a1 -2, a2 -3
        /// and B -4. The method returns 0 when nothing matches.
        /// </summary>
        public virtual int getRowHandleForGroupNode( System.Object nodeID ) {
            object[] id = (object[])nodeID;
            int[] which = new int[ 1 ];
            which[ 0 ] = 0; // count from start
            if ( ( findGroupNode( id, m_groups, which ) ) == true ) {
                return which[ 0 ];
            }
            return 0;
        }

        /// <summary>
        /// Preorder walk that decrements the shared counter before comparing each node, so the
        /// counter holds the node's row handle when a match is found.
        /// </summary>
        private bool findGroupNode( object[] id, GroupNode[] nodes, int[] count ) {
            if ( nodes == null ) {
                return false;
            }
            for ( int i = 0; i < nodes.Length; i++ ) {
                count[ 0 ] -= 1;
                if ( sameNode( id, nodes[ i ] ) ) {
                    return true;
                }
                if ( findGroupNode( id, ( nodes[ i ] ).getChildren(), count ) ) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Identifiers match when they have the same length and every element is Equals-equal. An
        /// element in id that is null would throw.
        /// </summary>
        private bool sameNode( object[] id, GroupNode node ) {
            object nodeID = node.getObjectIdentifier();
            object[] nodeIDarr = (object[])nodeID;
            if ( id.Length == nodeIDarr.Length ) {
                for ( int j = 0; j < id.Length; j++ ) {
                    if ( !( id[ j ].Equals( nodeIDarr[ j ] ) ) ) {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Non-negative handles are data rows. visited starts at 1 so that handle -1 selects the
        /// first node, which matches the numbering used by getRowHandleForGroupNode; for example,
        /// -3 reaches a2.
        /// </summary>
        public virtual GroupNode getGroupNodeFromRowHandle( int rowHandle ) {
            if ( rowHandle > -1 ) {
                return null;
            }
            int count = 0 - rowHandle;
            int[] visited = new int[ 1 ];
            visited[ 0 ] = 1; // visit from start
            return walkForNode( m_groups, visited, count );
        }

        /// <summary>
        /// Same preorder as findGroupNode. visited is a one-element array so that the count carries
        /// across recursive calls.
        /// </summary>
        private GroupNode walkForNode( GroupNode[] nodes, int[] visited, int count ) {
            if ( nodes == null ) {
                return null;
            }
            for ( int i = 0; i < nodes.Length; i++ ) {
                if ( visited[ 0 ] == count ) {
                    // got it
                    return nodes[ i ];
                }
                visited[ 0 ] += 1;
                GroupNode[] children = ( nodes[ i ] ).getChildren();
                GroupNode tmp = walkForNode( children, visited, count );
                if ( tmp != null ) {
                    return tmp;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the singular text when the group has exactly one leaf, and otherwise formats the
        /// leaf count. That count text is then combined with the group's own text.
        /// </summary>
        private string getGroupNodeText( GroupNode group ) {
            string count = "";
            int num = group.numLeaves();
            if ( num == 1 ) {
                count = Res.getString( ResIDs.ITEM_CELL_RENDERER_SINGLE_ITEM );
            } else {
                count = Res.formatKey( ResIDs.ITEM_CELL_RENDERER_MULTIPLE_ITEMS, new object[] { new java.lang.Integer( num ) } );
            }
            return Res.formatKey( ResIDs.ITEM_CELL_RENDERER_GROUP_DISPLAY, new object[] { group.getText(), count } );
        }
        
        /// <summary>
        /// Null until doSorting has run at least once.
        /// </summary>
        public virtual GroupNode[] getCurrentGrouping() {
            return m_groups;
        }
    }

}
