namespace com.elrevia.tormelin.gui.model
{
	
	/// <summary>Model for a table that shows a single property value, used for displaying and editing properties in a combo box.</summary>
	public class PropertyComboModel : ITableModel
	{
		/// <summary>Class constructor, creates a new table model for a property.</summary>
		public PropertyComboModel()
		{
			m_cols = null;
			// The single column is created once here, so getTableColumn(0) works even before
			// properties are set.
			setupColumns();
		}
		
		/// <summary>Gets the properties used by the model to be displayed.</summary>
		public virtual com.tormelin.Property[] getProperties()
		{
			return m_props;
		}
		
		/// <summary>Sets the properties used by the model to be displayed.</summary>
		public virtual void setProperties(com.tormelin.Property[] props)
		{
			m_props = props;
		}
		
		/// <summary>Gets the number of columns in the table, represented by the description of the property.</summary>
		public virtual int getColumnCount()
		{
			return 1;
		}
		
		/// <summary>Gets the number of rows in the table, representing the number of properties being displayed.</summary>
		public virtual int getRowCount()
		{
			// Null properties mean an empty table, but getRowObject does not guard against null,
			// so callers must check the row count first.
			return (m_props == null)? 0:m_props.Length;
		}
		
		/// <summary>Gets an object associated with the row, which is a property for this model</summary>
		public virtual System.Object getRowObject(int row)
		{
			return m_props[row];
		}
		
		/// <summary>Gets the column information for this row, in this case there is only one redunant column.</summary>
		public virtual ITableColumn getTableColumn(int col)
		{
			// Only index 0 exists; any other column index throws.
			return m_cols[col];
		}
		
		/// <summary>Prepares the table model for display</summary>
		private void  setupColumns()
		{
			this.m_cols = new ITableColumn[1];
			// This one column shows each row's property display name with no icon or bold.
			m_cols[0] = new PropertyComboModel_Anonymous1(this);
		}
		
		private class PropertyComboModel_Anonymous1 : ITableColumn
		{
			public PropertyComboModel_Anonymous1(PropertyComboModel enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void  InitBlock(PropertyComboModel enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private PropertyComboModel enclosingInstance;
			/// <summary>Provides the column header</summary>
			public virtual System.String getColumnDisplayName()
			{
				return Res.getString(ResIDs.DETAILS_COMPONENT_PROPERTY_COLUMN);
			}

			/// <summary>Gets the display text for this column based on the property itself</summary>
			public virtual System.String getDisplayValue(System.Object src)
			{
				// Rows are always Property objects here, so the cast needs no check.
				return SDKDisplayNames.getPropertyDisplayName((com.tormelin.Property) src);
			}

			/// <summary>Gets the horizontal alignment options</summary>
			public virtual HAlign getHorizontalAlignment()
			{
				return com.elrevia.tormelin.gui.model.HAlign.LEADING;
			}

			/// <summary>Never returns an icon for these rows.</summary>
			public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(System.Object o)
			{
				return null;
			}

			/// <summary>Always returns false for the outlined bold font</summary>
			public virtual bool isBold(System.Object o)
			{
				return false;
			}
		}
		
		private com.tormelin.Property[] m_props;
		//  The model uses only one column
		private ITableColumn[] m_cols;
	}
}
