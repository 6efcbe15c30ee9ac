/*
 * A read-only IList that exposes an ITableModel's rows to the DevExpress grid. GetColumns supplies
 * one TableColumnDescriptor per model column, and each descriptor reads a cell by passing the row
 * object to its column's getDisplayValue. Count, indexing, lookup, copying and enumeration all
 * read rows from the model. Each mutating member throws. The descriptor collection is cached and
 * rebuilt only when the model's column list changes in length or in identity. The sort collection
 * is only stored and handed back.
 */
using System;
using System.ComponentModel;
using System.Collections;
using DevExpress.Data;

using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin;

namespace com.elrevia.tormelin.gui
{

	/// <summary>
	/// Translates IAM tables to DataControl tables.
	/// </summary>

	public class TableDataSource : IXtraList, IList, IXtraSortableEx
	{
		
		public TableDataSource(ITableModel model)
		{
			m_model = null;
			m_props = null;
			// An empty array rather than null lets cacheColumns compare lengths before anything
			// has been built.
			m_originalColumns = new ITableColumn[0];
			m_sort = null;
			
			m_model = model;
			cacheColumns();
		}
		
		public virtual ITableModel getModel()
		{
			return m_model;
		}
		
		public virtual void  setModel(ITableModel value)
		{
			m_model = value;
			cacheColumns();
		}
		
		// Override this method, or let it fall back on the model.
		public virtual PropertyDescriptorCollection GetColumns()
		{
			cacheColumns();
			return m_props;
		}
		
		/// <summary>
		/// Each model column is compared by reference with the cached one. E.g. if the model still
		/// has 3 columns but column 1 is a new object, all descriptors are rebuilt. A null model
		/// gives a fresh, empty collection on every call.
		/// </summary>
		private void  cacheColumns()
		{
			// No collection has been built yet, so the first call always builds one, even for a
			// model without columns.
			bool bDirty = (m_props == null);
			
			if (m_model != null)
			{
				int count = m_model.getColumnCount();
				
				if (count != m_originalColumns.Length)
					bDirty = true;
				
				if (!bDirty)
				{
					for (int ii = 0; ii < count; ii++)
					{
						ITableColumn nextCol = m_model.getTableColumn(ii);
						
						if (!(nextCol == m_originalColumns[ii]))
						{
							bDirty = true;
							break;
						}
					}
				}
			}
			else
				bDirty = true;
			
			if (bDirty)
			{
				// A new collection is built instead of clearing the old one, so a collection
				// returned earlier keeps its contents.
				m_props = new PropertyDescriptorCollection(new PropertyDescriptor[0]);
				
				if (m_model != null)
				{
					int count = m_model.getColumnCount();
					
					m_originalColumns = new ITableColumn[count];
					
					for (int ii = 0; ii < count; ii++)
					{
						ITableColumn nextCol = m_model.getTableColumn(ii);
						m_originalColumns[ii] = nextCol;
						m_props.Add(new TableColumnDescriptor(nextCol));
					}
				}
			}
		}
		
		// You can override these if you wish; otherwise, m_model is used.
		
		public virtual System.Object GetRow(int rowIndex)
		{
			if (m_model == null)
				return null;
			return m_model.getRowObject(rowIndex);
		}
		
		public virtual System.Object GetRowValue(int rowIndex, int columnIndex)
		{
			// This uses the cached descriptors without refreshing them, indexed in model column
			// order.
			PropertyDescriptor desc = m_props[columnIndex];
			return desc.GetValue(m_model.getRowObject(rowIndex));
		}
		
		public virtual void  SetRowValue(int rowIndex, int columnIndex, System.Object newValue)
		{
			readOnlyErr();
		}

		private void  readOnlyErr()
		{
			// Every mutating member ends here, which keeps the list read-only.
			throw new java.lang.RuntimeException("TableDataSource is readonly");
		}
		
		// List methods, delegating to row accessors
		
		public virtual void  Clear()
		{
			readOnlyErr();
		}
		
		public virtual int Add(System.Object o)
		{
			readOnlyErr();
			return 0;
		}
		
		public virtual void  Insert(int idx, System.Object o)
		{
			readOnlyErr();
		}
		
		public virtual bool IsReadOnly
		{
			get
			{
				return true;
			}
		}
		
		public virtual bool IsFixedSize
		{
			get
			{
				return true;
			}
		}
		
		public virtual int Count
		{
			get
			{
				// With no model the list reports zero rows.
				return (m_model != null)?m_model.getRowCount():0;
			}
		}
		
		public virtual void  Remove(System.Object o)
		{
			readOnlyErr();
		}
		
		public virtual void  RemoveAt(int i)
		{
			readOnlyErr();
		}
		
		public virtual bool IsSynchronized
		{
			get
			{
				return false;
			}
		}
		
		public virtual System.Object SyncRoot
		{
			get
			{
				return this;
			}
		}
		
		public virtual void  CopyTo(System.Array a, int start)
		{
			int cnt = Count;
			for (int ii = 0; ii < cnt; ii++)
				a.SetValue(GetRow(ii), start + ii);
		}
		
		public virtual bool Contains(System.Object o)
		{
			return IndexOf(o) != - 1;
		}
		
		public virtual int IndexOf(System.Object o)
		{
			// Lookup is linear and uses Equals; a null argument is never found.
			if (o == null)
				return - 1;
			
			int ii;
			int cnt = Count;
			
			for (ii = 0; ii < cnt; ii++)
			{
				System.Object row = GetRow(ii);
				if (o.Equals(row))
					return ii;
			}
			return - 1;
		}
		
		// IList methods delegate to rows, which delegate to m_model.
		
		public virtual System.Object this[int index]
		{
			get
			{
				return GetRow(index);
			}
			set
			{
				readOnlyErr();
			}
		}
		
		public virtual IEnumerator GetEnumerator()
		{
			// The enumerator reads the row count when it is created.
			return new TableModelEnumerator(m_model);
		}
		
		// IXtraSortable
		
		public virtual bool SupportsSorting
		{
			get
			{
				return true;
			}
		}
		
		public virtual bool CanSortColumn(PropertyDescriptor pd)
		{
			return true;
		}
		
		public virtual SortColumnInfoCollection SortCollection
		{
			get
			{
				return m_sort;
			}
			set
			{
				m_sort = value;
			}
		}
		
		private ITableModel m_model;
		private PropertyDescriptorCollection m_props;
		private ITableColumn[] m_originalColumns;
		private SortColumnInfoCollection m_sort;
	}
}
