/*
 * Presents a list of view members to a DevExpress grid as a read-only bound list, with its
 * columns, sort order and group rows taken from a filter. setFilter turns the filter's columns,
 * plus any groupings that have no column, into property descriptors and derives the grid's sort
 * collection from the groupings. doSorting then builds the sorted collection and group tree that
 * GetRowValue and the group-row lookups read. When the grid sets a new sort collection, the change
 * flows back into the filter's groupings, the tree is rebuilt and the owning grid is
 * resynchronised from the filter. Every mutating list member throws.
 */
using System;
using System.ComponentModel;
using System.Collections;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.sort;
using com.elrevia.tormelin;
using com.tormelin;
using DevExpress.Data;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui
{
	
	public class GridItems : DevExpress.Data.IXtraList, System.Collections.IList, DevExpress.Data.IXtraSortableEx
	{
		/// <summary>
		/// Set between BeginUpdate and EndUpdate; while it is true, set_SortCollection ignores
		/// incoming sort changes.
		/// </summary>
		private bool m_updating;
		/// <summary>
		/// The grid reads rows straight from this private copy of the items whenever no sorted
		/// collection exists.
		/// </summary>
		private ViewMemberList m_items;
		private TableLookupModel m_tableLookupModel;
		private com.tormelin.Filter m_filter;
		/// <summary>
		/// Column descriptors in grid column order: filter columns first, then groupings that have
		/// no column. The column index passed to GetRowValue and getProperty indexes this
		/// collection.
		/// </summary>
		private PropertyDescriptorCollection m_props;
		/// <summary>
		/// Sorted, grouped view of m_items built by doSorting; null means rows are read straight
		/// from m_items.
		/// </summary>
		private ItemListSortCollection m_ilsc;
		private SortColumnInfoCollection m_sort;
		private ItemGrid m_grid;
		/// <summary>
		/// Root nodes of the group tree; a node's pre-order position defines its negative group row
		/// handle.
		/// </summary>
		private GroupNode[] m_groups = null;
		
		public GridItems(ItemGrid g)
		{
            m_updating = false;
            m_items = new ViewMemberList();
            m_tableLookupModel = new TableLookupModel(m_items);
            m_filter = null;
            m_props = null;
            m_ilsc = null;
            m_sort = new SortColumnInfoCollection(new SortColumnInfo[0]);
            m_grid = null;
            m_grid = g;
            m_props = new PropertyDescriptorCollection(new PropertyDescriptor[0]);
		}

		public virtual void  BeginUpdate()
		{
			m_updating = true;
		}
		
		public virtual void  EndUpdate()
		{
			m_updating = false;
		}
		
		public virtual IViewMembers getItems()
		{
			return m_items;
		}
		
		public virtual void  setItems(IViewMembers value)
		{
			// The members are copied into a fresh list and the lookup model is rebuilt over it,
			// but m_ilsc still refers to the old list until doSorting is called again.
			m_items = new ViewMemberList(value);
			m_tableLookupModel = new TableLookupModel(m_items);
		}
		
		public virtual TableLookupModel getTableLookupModel()
		{
			return m_tableLookupModel;
		}
		
		private Filter.Grouping findGSI(Filter.Grouping[] list, int pid)
		{
			// Go through all of the grouping filters and returned a match
			for (int i = 0; i < list.Length; i++)
			{
				if (pid == list[i].getProperty().getID())
				{
					return list[i];
				}
			}
			return null;
		}
		
		public virtual com.tormelin.Filter getFilter()
		{
			return m_filter;
		}
		
		public virtual void  setFilter(com.tormelin.Filter value)
		{
			m_filter = value;

			// Clear the column descriptors
			m_props = new PropertyDescriptorCollection(new PropertyDescriptor[0]);
			
			if (m_filter != null)
			{
				com.tormelin.Type type = m_filter.getType();
				Filter.Grouping[] gfa = m_filter.getGroupings();
				Filter.Column[] columns = m_filter.getColumns();
				int colCt = columns.Length;
				for (int i = 0; i < colCt; i++)
				{
					Filter.Column column = columns[i];
					int pid = column.getProperty().getID();
					Property p = type.getProperties().find(pid);
					// Each column descriptor carries the grouping for the same property, or null,
					// so GetRowValue can pass it to the sorted collection.
					m_props.Add(new ItemPropertyDescriptor(p, findGSI(gfa, pid)));
				}

				// Example: columns on properties 5 and 7 with groupings on 7 and 9 give
				// descriptors for 5, 7 and 9, in that order.
				if (gfa != null)
				{
					// Now look for groupings that aren't represented in the columns
					int gCt = gfa.Length;
					for (int i = 0; i < gCt; i++)
					{
						Filter.Grouping grouping = gfa[i];
						if (!showing(grouping.getProperty().getID(), columns))
						{
							Property p = type.getProperties().find(grouping.getProperty().getID());
							m_props.Add(new ItemPropertyDescriptor(p, grouping));
						}
					}
				}
			}
			// This must come after the descriptors are rebuilt, because the sort collection looks
			// up each grouping's descriptor in m_props.
			cacheSortCollection();
		}
		
		public static bool showing(int pid, Filter.Column[] cols)
		{
			if (cols != null)
			{
				for (int i = 0; i < cols.Length; i++)
				{
					if (cols[i].getProperty().getID() == pid)
					{
						return true;
					}
				}
			}
			return false;
		}
		
		public virtual void doSorting()
		{
			// Check whether or not we can do the sorting.
			if (m_items != null && m_filter != null)
			{
				// Builds the sorted view and group tree, then caches each node's object identifier
				// so getRowHandleForGroupNode can compare identifiers. Without items or a filter,
				// both are cleared and rows fall back to m_items order.
				m_ilsc = new ItemListSortCollection(m_items);
				m_groups = m_ilsc.createGrouping(m_filter.getGroupings());
				GroupNode.cacheObjectIdentifiers(m_groups);
			}
			else
			{
				m_groups = null;
				m_ilsc = null;
			}
		}

		#region IList Interface
		public virtual PropertyDescriptorCollection GetColumns()
		{
			return m_props;
		}
		
		public virtual object GetRow(int rowIndex)
		{
			return m_items.getAt(rowIndex);
		}
		
		public virtual object GetRowValue(int rowIndex, int columnIndex)
		{
			ItemPropertyDescriptor propertyDescriptor = (ItemPropertyDescriptor) m_props[columnIndex];
			// With no sorted collection, the descriptor reads the value from the item at rowIndex.
			// Otherwise the sorted collection resolves rowIndex and uses the column's grouping and
			// property to produce the cell.
			if (m_ilsc == null)
			{
				return propertyDescriptor.GetValue(m_items.getAt(rowIndex));
			}
			else
			{
				return m_ilsc.getCellValue(rowIndex, propertyDescriptor.getGroupSortInfo(), propertyDescriptor.getProperty());
			}
		}
		
		public virtual void  SetRowValue(int rowIndex, int columnIndex, object newValue)
		{
			readOnlyErr();
		}
		
		public virtual com.tormelin.Property getProperty(int column)
		{
			ItemPropertyDescriptor propertyDescriptor = (ItemPropertyDescriptor) m_props[column];
			return propertyDescriptor.getProperty();
		}
		
		private void  readOnlyErr()
		{
			throw new java.lang.RuntimeException("GridItems is readonly");
		}
		
		public virtual void  Clear()
		{
			readOnlyErr();
		}
		public virtual int Add(object o)
		{
			readOnlyErr();
			// This is never reached because readOnlyErr always throws; it only satisfies the
			// signature.
			return 0;
		}

		public virtual void  Insert(int idx, Object o)
		{
			readOnlyErr();
		}
		
		public virtual bool get_IsReadOnly()
		{
			return true;
		}
		
		public virtual bool get_IsFixedSize()
		{
			return true;
		}
		
		public virtual int get_Count()
		{
			return m_items.size();
		}
		
		public virtual void Remove(object o)
		{
			readOnlyErr();
		}

		public virtual void  RemoveAt(int i)
		{
			readOnlyErr();
		}
		
		public virtual bool get_IsSynchronized()
		{
			return false;
		}
		
		public virtual Object get_SyncRoot()
		{
			return this;
		}
		
		public virtual void  CopyTo(System.Array a, int start)
		{
			// Writes every item into the array, beginning at start; Array.SetValue throws if the
			// array is too short.
			int ct = m_items.size();
			for (int i = 0; i < ct; i++)
			{
				a.SetValue(m_items.getAt(i), start + i);
			}
		}
		
		public virtual bool Contains(object o)
		{
			return m_items.contains(o);
		}

		public virtual int IndexOf(object o)
		{
			// Casts the list to TormeLinCollection and o to ViewMember, so o must be a ViewMember.
			return ((TormeLinCollection) m_items).indexOf(((com.tormelin.ViewMember) o));
		}
		
		
		public virtual Object get_Item(Int32 index)
		{
			return m_items.getAt(index);
		}

		public virtual void  set_Item(Int32 index, Object o)
		{
			readOnlyErr();
		}

		/// <summary>
		/// These explicit IList and ICollection members forward to the get_/set_ methods, so
		/// overriding those changes both forms.
		/// </summary>
		bool System.Collections.IList.IsReadOnly
		{
			get { return get_IsReadOnly(); }
		}

		bool System.Collections.IList.IsFixedSize
		{
			get { return get_IsFixedSize(); }
		}

		int System.Collections.ICollection.Count
		{
			get { return get_Count(); }
		}

		bool System.Collections.ICollection.IsSynchronized
		{
			get { return get_IsSynchronized(); }
		}

		object System.Collections.ICollection.SyncRoot
		{
			get { return get_SyncRoot(); }
		}

		object System.Collections.IList.this[int index]
		{
			get { return get_Item(index); }
			set { set_Item(index, value); }
		}

		public virtual System.Collections.IEnumerator GetEnumerator()
		{
			return new ItemsEnumerator(m_items);
		}
		#endregion

		bool DevExpress.Data.IXtraSortableEx.SupportsSorting
		{
			get { return get_SupportsSorting(); }
		}

		SortColumnInfoCollection DevExpress.Data.IXtraSortableEx.SortCollection
		{
			get { return get_SortCollection(); }
			set { set_SortCollection(value); }
		}

		#region IXtraSortable Interface
		public virtual bool get_SupportsSorting()
		{
			return true;
		}

		public virtual bool CanSortColumn(System.ComponentModel.PropertyDescriptor pd)
		{
			return true;
		}
		
		public virtual SortColumnInfoCollection get_SortCollection()
		{
			return this.m_sort;
		}
		
        /// <summary>
        /// Builds one SortColumnInfo per filter grouping, in grouping order; isAscending false maps
        /// to Descending. Example: groupings on 9 descending, then 5 ascending, give sort entries
        /// (9, Descending) and (5, Ascending).
        /// </summary>
        private void cacheSortCollection()
        {
            Filter.Grouping[] fg;
            if (m_filter == null)
            {
                m_sort = new SortColumnInfoCollection(new SortColumnInfo[0]);
            }
            else
            {
                fg = m_filter.getGroupings();

                SortColumnInfo[] sa = new SortColumnInfo[fg.Length];
                for (int i = 0; i < fg.Length; i++)
                {
                    Filter.Grouping g = fg[i];
                    // Relies on setFilter having added a descriptor for every grouping; when none
                    // matches, pd is null.
                    System.ComponentModel.PropertyDescriptor pd = getDescriptorForPID(g.getProperty().getID());
                    DevExpress.Data.ColumnSortOrder sortOrder = !g.isAscending() ? DevExpress.Data.ColumnSortOrder.Descending : DevExpress.Data.ColumnSortOrder.Ascending;
                    sa[i] = new SortColumnInfo(pd, sortOrder);
                }
                this.m_sort = new SortColumnInfoCollection(sa);
            }
        }
		
		/// <summary> Search through the set of descriptors in order to return one with matching pid.
		/// 
		/// </summary>
		private System.ComponentModel.PropertyDescriptor getDescriptorForPID(int id)
		{
			int ct = m_props.Count;
			for (int i = 0; i < ct; i++)
			{
				ItemPropertyDescriptor ipd = (ItemPropertyDescriptor) m_props[i];
				if (ipd.getProperty().getID() == id)
				{
					return ipd;
				}
			}
			return null;
		}

		/// <summary>
		/// Stores the grid's sort collection, then rewrites the filter's groupings to match it.
		/// Only entries whose descriptor is an ItemPropertyDescriptor count, at most four are kept,
		/// and any order other than Descending becomes ascending.
		/// </summary>
		public virtual void  set_SortCollection(SortColumnInfoCollection value)
		{
			// During BeginUpdate/EndUpdate the incoming collection is dropped entirely, and m_sort
			// keeps its previous value.
			if (m_updating) return;

			SortColumnInfoCollection coll = value;
			int colCt = value.Count;
			m_sort = coll;
			//
			// Now update the filter with the new sorting
			//
			com.tormelin.Filter filter = getFilter();
			if (filter == null)
				return ;
			
			IEnumerator enbtr = m_sort.GetEnumerator();
			int sortCount = 0;
			Filter.Grouping[] newGrouping = new Filter.Grouping[4];
			
			while (enbtr.MoveNext())
			{
				// Example: five sortable entries yield four groupings; the fifth is ignored.
				if (sortCount >= 4)
				{
					break;
				}
				if (enbtr.Current is SortColumnInfo)
				{
					SortColumnInfo info = (SortColumnInfo) enbtr.Current;
					if (info != null && info.PropertyDescriptor is ItemPropertyDescriptor)
					{
						ItemPropertyDescriptor iid = (ItemPropertyDescriptor) info.PropertyDescriptor;
						if (iid != null)
						{
							DevExpress.Data.ColumnSortOrder sortOrder = info.Order;
							com.tormelin.Property p = iid.getProperty();
							newGrouping[sortCount] = new Filter.Grouping(p, false);
							newGrouping[sortCount].setAscending(sortOrder != DevExpress.Data.ColumnSortOrder.Descending);
							++sortCount;
						}
					}
				}
			}
			
			// Trims unused slots so the filter receives exactly sortCount groupings; an empty sort
			// collection yields none.
			System.Array.Resize(ref newGrouping, sortCount);
			
			// Copy old groupings if they match.
			foreach (Filter.Grouping ng in newGrouping)
			{
				foreach (Filter.Grouping g in filter.getGroupings())
				{
					if (ng.getProperty().getID() == g.getProperty().getID())
					{
						// Only the date-only, text-value and case-sensitivity options are carried
						// over from the previous grouping on the same property ID. The direction
						// always comes from the grid.
						ng.setByDateOnly(g.isByDateOnly());
						ng.setByTextValue(g.isByTextValue());
						ng.setCaseSensitive(g.isCaseSensitive());
						break;
					}
				}
			}
			
			// The old groupings are cleared before the new set is applied. Then the group tree is
			// rebuilt and the owning grid, if any, is resynchronised from the filter.
			filter.clearAllGroupings();
			filter.setGroupings(newGrouping);
			m_filter = filter;
			doSorting();
			if (m_grid != null)
				m_grid.syncUIFromFilter();
		}

        public virtual System.String getGroupRowText(int rowHandle)
		{
			// Data rows and unknown handles give no node, so they get an empty caption.
			GroupNode group = getGroupNodeFromRowHandle(rowHandle);
			if (group != null)
			{
				return getGroupNodeText(group);
			}
			return "";
		}
		
		/// <summary> Search through the groups tree for a match for the nodeID.
		/// 
		/// </summary>
		public virtual int getRowHandleForGroupNode(System.Object nodeID)
		{
			// nodeID is actually the unterminated set of object identifiers for the
			// nodes in the ordered grouping tree.
			object[] id = (object[]) nodeID;
			// count is decremented once per node visited in pre-order, so the first root maps to
			// -1, its first child to -2, and so on. The single-element array lets the recursion
			// share the counter.
			int[] count = new int[] { 0 };
			// When no node matches or there is no tree, 0 is returned instead.
			if (findGroupNode(id, m_groups, count))
			{
				return count[0];
			}
			// User is expecting a GroupNodeid to return an integer, so I'm returning a known group row
			// handle.
			return 0;
		}
		
		private bool findGroupNode(object[] id, GroupNode[] nodes, int[] count)
		{
			if (nodes == null)
			{
				return false;
			}
			for (int i = 0; i < nodes.Length; i++)
			{
				// The decrement happens before the comparison, so a matching node's own position
				// is included in the handle.
				count[0]--;
				if (sameNode(id, nodes[i]))
				{
					return true;
				}
				if (findGroupNode(id, nodes[i].getChildren(), count))
				{
					return true;
				}
			}
			return false;
		}
		
		private bool sameNode(object[] id, GroupNode node)
		{
			object objId = node.getObjectIdentifier();
			object[] nodeOID = (object[]) objId;
			// Nodes match when their identifier arrays have the same length and the elements are
			// pairwise Equals.
			if (id.Length == nodeOID.Length)
			{
				for (int i = 0; i < id.Length; i++)
				{
					if (!((System.Object) id[i]).Equals(nodeOID[i]))
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}
		
		public virtual GroupNode getGroupNodeFromRowHandle(int rowHandle)
		{
			if (rowHandle >= 0)
			{
				// Not a group node.
				return null;
			}
			// Inverse of getRowHandleForGroupNode: handle -n selects the n-th node of the group
			// tree in pre-order.
			int count = 0 - rowHandle;
			int[] visited = new int[] { 1 };
			return walkForNode(m_groups, visited, count);
		}

		private GroupNode walkForNode(GroupNode[] nodes, int[] visited, int count)
		{
			if (nodes == null)
			{
				return null;
			}
			for (int i = 0; i < nodes.Length; i++)
			{
				// visited holds the 1-based pre-order position of nodes[i] when it is checked.
				// Example: roots A (children A1, A2) and B with handle -3: A is 1, A1 is 2, A2 is
				// 3 and is returned; B would have been 4.
				if (visited[0] == count)
				{
					return nodes[i];
				}
				visited[0] += 1;
				GroupNode[] children = nodes[i].getChildren();
				GroupNode checkedNode = walkForNode(children, visited, count);
				if (checkedNode != null)
				{
					return checkedNode;
				}
			}
			
			return null;
		}

		private string getGroupNodeText(GroupNode group)
		{
			string text = "";
			// A group with exactly one leaf uses the single-item string; any other count is
			// formatted into the multiple-items string, then combined with the group's own text.
			int ct = group.numLeaves();
			if (ct == 1)
				text = Res.getString(ResIDs.ITEM_CELL_RENDERER_SINGLE_ITEM);
			else
				text = Res.formatKey(ResIDs.ITEM_CELL_RENDERER_MULTIPLE_ITEMS, new object[] { new java.lang.Integer(ct) });
			return Res.formatKey(ResIDs.ITEM_CELL_RENDERER_GROUP_DISPLAY, new string[] { group.getText(), text });
		}

		public virtual GroupNode[] getCurrentGrouping()
		{
			return m_groups;
		}
		#endregion

		#region Object Methods
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns> A new object that is a copy of this instance.
		/// </returns>
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </returns>
		public override System.String ToString()
		{
			// Formats through the runtime library's Java-style toString rather than the .NET
			// default.
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
        #endregion
	} //GridItems

} //namespace com.elrevia.tormelin.gui
