using System;

namespace com.elrevia.tormelin.gui.model
{
    using IconInfo = com.elrevia.tormelin.gui.view.IconInfo;
    using Hashtable = java.util.Hashtable;

    /// <summary>
    /// This object maintains that maps information about a set of characteristics that can be displayed
    /// in a table.  It adheres to the ITableModel interface so it can be used to show a control panel like the
    /// custom property or user attribute panels.
    /// </summary>
    /// <version>  	2.0
    /// </version>
    public class MapDetailsTableModel : ITableModel
    {
        /// <summary> The data keys.</summary>
        private System.Object[] m_keys = null;

        /// <summary> The data values.</summary>
        private Hashtable m_values = null;

        /// <summary> The data columns.</summary>
        private ITableColumn[] m_cols = null;

        /// <summary>
        /// Constructs a details table model
        /// </summary>
        public MapDetailsTableModel()
        {
            setupColumns();
        }

        /// <summary>  Returns the displayed values.
        ///
        /// </summary>
        /// <returns> the current displayed values
        /// </returns>
        public virtual Hashtable getValue()
        {
            return m_values;
        }

        /// <summary>  Sets the values to be displayed.
        ///
        /// </summary>
        /// <param name="keys"> the new keys
        /// </param>
        /// <param name="values"> the new values
        /// </param>
        public virtual void  setValue(System.Object[] keys, Hashtable values)
        {
            // Keys and values are set as a pair; the key array gives row order and the table gives
            // each key's value, so a key missing from the table shows as an empty cell.
            m_values = values;
            m_keys = keys;
        }

        /// <summary>
        /// Returns the currently displayed keys.
        /// </summary>
        /// <returns>
        /// The currently displayed keys.
        /// </returns>
        public virtual System.Object[] getKeys()
        {
            return m_keys;
        }

        /// <summary> Returns the column count.
        ///
        /// </summary>
        /// <returns> the column count
        /// </returns>
        public virtual int getColumnCount()
        {
            // The column count is fixed at two, matching the key and value columns set up below.
            return 2;
        }

        /// <summary> Returns the row count.
        ///
        /// </summary>
        /// <returns> the row count
        /// </returns>
        public virtual int getRowCount()
        {
            // With no keys the table has zero rows, even when a values table is set.
            if (m_keys == null)
                return 0;
            return m_keys.Length;
        }

        /// <summary>
        /// Returns the key/value for the given row.
        /// </summary>
        /// <param name="row">
        /// The row number of the object to return.
        /// </param>
        /// <returns>
        /// The row object.
        /// </returns>
        public virtual System.Object getRowObject(int row)
        {
            // A row object is the key itself; the columns use it to find their text.
            return this.m_keys[row];
        }

        /// <summary>  Returns the columns.
        ///
        /// </summary>
        /// <param name="col">  the column index
        /// </param>
        /// <returns> the columns
        /// </returns>
        public virtual ITableColumn getTableColumn(int col)
        {
            return m_cols[col];
        }

        private void  setupColumns()
        {
            m_cols = new ITableColumn[2];
            m_cols[0] = new KeyColumn(this);
            m_cols[1] = new ValueColumn(this);
        }

        public class KeyColumn : ITableColumn
        {
            private MapDetailsTableModel m_model;

            public KeyColumn(MapDetailsTableModel model)
            {
                m_model = model;
            }

            public virtual System.String getColumnDisplayName()
            {
                return Res.getString(ResIDs.MAP_PROPERTY_KEY_COLUMN);
            }
            public virtual System.String getDisplayValue(System.Object src)
            {
                // The key column shows nothing when no keys are set; otherwise the row object must
                // be a string or the cast fails.
                if (m_model.m_keys == null)
                    return "";
                return (System.String) src;
            }
            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }
            public virtual IconInfo getIcon(System.Object o)
            {
                return null;
            }
            public virtual bool isBold(System.Object o)
            {
                return false;
            }
        }

        public class ValueColumn : ITableColumn
        {
            private MapDetailsTableModel m_model;

            public ValueColumn(MapDetailsTableModel model)
            {
                m_model = model;
            }

            public virtual System.String getColumnDisplayName()
            {
                return Res.getString(ResIDs.MAP_PROPERTY_VALUE_COLUMN);
            }
            public virtual System.String getDisplayValue(System.Object src)
            {
                // This checks only the keys, so it relies on a values table having been set along
                // with them.
                if (m_model.m_keys == null)
                    return "";
                System.Object o = (System.Object) m_model.m_values.get(src);
                // A missing or null value is shown as an empty cell rather than as text.
                if (o == null)
                    return "";
                return o.ToString();
            }
            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }
            public virtual IconInfo getIcon(System.Object o)
            {
                return null;
            }
            public virtual bool isBold(System.Object o)
            {
                return false;
            }
        }
    }
}
