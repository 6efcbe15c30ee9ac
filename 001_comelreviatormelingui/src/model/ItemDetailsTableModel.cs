/*
 * Supplies a two-column table of property names and values for one item. Rows come from the
 * property array given to setProperties, and they show only once an item is also set. The two
 * nested column classes read the item, the bulk flag and the updated-property set straight from
 * the owning model. In bulk mode the value column looks every property up in the set given to
 * setUpdatedBulkEditProperties, so that set must be supplied before any values are drawn.
 */
using com.ms.vjsharp.lang;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
	public class ItemDetailsTableModel : com.elrevia.tormelin.gui.model.ITableModel
	{
		private com.tormelin.ViewMember m_item;
		private com.tormelin.Property[] m_props;
		private com.elrevia.tormelin.gui.model.ITableColumn[] m_cols;
		/// <summary>
		/// Fixed at construction. When true, the value column leaves blank every property that is
		/// not in the updated set.
		/// </summary>
		private bool m_bulkEdit;
		private java.util.HashSet m_updatedBulkEditProperites;
		public ItemDetailsTableModel() : this(false)
		{
		}
		public ItemDetailsTableModel(bool bulkEdit)
		{
			this.m_item = null;
			this.m_cols = null;
			this.m_bulkEdit = bulkEdit;
			this.setupColumns();
		}
		public virtual com.tormelin.ViewMember getItem()
		{
			return this.m_item;
		}
		public virtual void setItem(com.tormelin.ViewMember item)
		{
			this.m_item = item;
		}
		public virtual com.tormelin.Property[] getProperties()
		{
			return this.m_props;
		}
		public virtual void setProperties(com.tormelin.Property[] props)
		{
			this.m_props = props;
		}
		public virtual int getColumnCount()
		{
			return 2;
		}
		public virtual int getRowCount()
		{
			// Both an item and a property array are needed. With either one missing the table has
			// no rows, even if the other is set.
			if (this.m_item == null || this.m_props == null)
			{
				return 0;
			}
			return this.m_props.Length;
		}
		public virtual object getRowObject(int row)
		{
			// Indexes m_props directly, without the item check that getRowCount makes, so a row
			// outside the array throws.
			return this.m_props[row];
		}
		public virtual com.elrevia.tormelin.gui.model.ITableColumn getTableColumn(int col)
		{
			return this.m_cols[col];
		}
		private void setupColumns()
		{
			int length = 2;
			this.m_cols = new com.elrevia.tormelin.gui.model.ITableColumn[length];
			// Column 0 shows names and column 1 shows values. getColumnCount's fixed 2 must match
			// this array.
			this.m_cols[0] = new ItemDetailsTableModel.PropertyNameColumn(this);
			this.m_cols[1] = new ItemDetailsTableModel.PropertyValueColumn(this);
		}
		public virtual void setUpdatedBulkEditProperties(java.util.HashSet updatedBulkEditProperites)
		{
			this.m_updatedBulkEditProperites = updatedBulkEditProperites;
		}

		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
		public class PropertyNameColumn : com.elrevia.tormelin.gui.model.ITableColumn
		{
			
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private com.elrevia.tormelin.gui.model.ItemDetailsTableModel m_model;
			public virtual string getColumnDisplayName()
			{
				return Res.getString(ResIDs.DETAILS_COMPONENT_PROPERTY_COLUMN);
			}
			public virtual string getDisplayValue(object src)
			{
				// Returns an empty string, not null, when there is no item or the row object is
				// not a Property.
				if (this.m_model.m_item == null || !(src is com.tormelin.Property))
				{
					return "";
				}
				return ((com.tormelin.Property) src).getDisplayName();
			}
			public virtual com.elrevia.tormelin.gui.model.HAlign getHorizontalAlignment()
			{
				return com.elrevia.tormelin.gui.model.HAlign.LEADING;
			}
			public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(object o)
			{
				return null;
			}
			public virtual bool isBold(object o)
			{
				return false;
			}
			public PropertyNameColumn(ItemDetailsTableModel model) : base()
			{
				this.m_model = model;
                // A null model throws NullReferenceException here, so a column never holds a null
                // model.
                if (model == null) model.GetType();
			}
			public virtual object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			
			public override string ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}
		public class PropertyValueColumn : com.elrevia.tormelin.gui.model.ITableColumn
		{
			
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private com.elrevia.tormelin.gui.model.ItemDetailsTableModel m_model;
			public virtual string getColumnDisplayName()
			{
				return Res.getString(ResIDs.DETAILS_COMPONENT_VALUE_COLUMN);
			}
			public virtual string getDisplayValue(object src)
			{
				if (this.m_model.m_item == null || !(src is com.tormelin.Property))
				{
					return "";
				}
				com.tormelin.Property p = (com.tormelin.Property) src;
				// In bulk mode only properties marked as updated show a value. All others stay
				// blank.
				if (this.m_model.m_bulkEdit && !this.m_model.m_updatedBulkEditProperites.contains(p))
				{
					return "";
				}
				// The property must belong to the item's own type, and a property of another type
				// gets an empty cell. The item must be a TypedResource for this cast to succeed.
				if (((com.tormelin.TypedResource) this.m_model.m_item).getType() == p.getType())
				{
					return SDKDisplayNames.getDisplayValue((com.tormelin.TypedResource) this.m_model.m_item, p);
				}
				return "";
			}
			public virtual com.elrevia.tormelin.gui.model.HAlign getHorizontalAlignment()
			{
				return com.elrevia.tormelin.gui.model.HAlign.LEADING;
			}
			public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(object o)
			{
				return null;
			}
			public virtual bool isBold(object o)
			{
				return false;
			}
			public PropertyValueColumn(ItemDetailsTableModel model) : base()
			{
				this.m_model = model;
                if (model == null) model.GetType();
			}

			public virtual object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			
			public override string ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}
	}
}
