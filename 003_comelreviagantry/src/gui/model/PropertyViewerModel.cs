/*
 * Table model for a two-column name/value grid of one search result's properties. Each row object
 * is a SearchResultProperty taken from the current result, and column 0 shows its name while
 * column 1 shows its value. setSearchResult swaps the result, and row count and row objects are
 * read from it again on every call.
 */
namespace com.elrevia.gantry.gui.model {
    public class PropertyViewerModel : com.elrevia.tormelin.gui.model.ITableModel {
        private const string EMPTY = "";
        /// <summary>
        /// Null means no result: the table has zero rows and getRowObject returns null.
        /// </summary>
        private SearchResult m_result;
        private com.elrevia.tormelin.gui.model.ITableColumn[] m_columns;
        public PropertyViewerModel() {
            m_result = null;
            m_columns = null;
            setupColumns();
        }
        public virtual void setSearchResult(SearchResult result) {
            m_result = result;
        }
        public virtual SearchResult getSearchResult() {
            return m_result;
        }
        public virtual int getRowCount() {
            if (m_result != null) {
                SearchResultProperty[] properties = m_result.getProperties();
                return properties.Length;
            }
            return 0;
        }
        public virtual int getColumnCount() {
            return 2;
        }
        /// <summary>
        /// No range check: col must be 0 or 1, since setupColumns builds only two columns.
        /// </summary>
        public virtual com.elrevia.tormelin.gui.model.ITableColumn getTableColumn(int col) {
            return m_columns[col];
        }
        /// <summary>
        /// Rows outside 0 to getRowCount()-1 give null rather than an exception.
        /// </summary>
        public virtual object getRowObject(int row) {
            if (row >= 0 && row < getRowCount()) {
                SearchResultProperty[] properties = m_result.getProperties();
                return properties[row];
            }
            return null;
        }
        private void setupColumns() {
            m_columns = new com.elrevia.tormelin.gui.model.ITableColumn[2];
            m_columns[0] = new PropertyViewerModel.NameColumn();
            m_columns[1] = new PropertyViewerModel.ValueColumn();
        }
        /// <summary>
        /// Both column classes return EMPTY for a null or non-property row object and are
        /// left-aligned, with no icon and no bold. They differ only in the property getter and the
        /// resource key for the header.
        /// </summary>
        public class NameColumn : com.elrevia.tormelin.gui.model.ITableColumn {
            public virtual string getDisplayValue(object rowObject) {
                if (rowObject != null && rowObject is SearchResultProperty) {
                    SearchResultProperty prop = (SearchResultProperty)rowObject;
                    return prop.getName();
                }
                return EMPTY;
            }
            public virtual string getColumnDisplayName() {
                // Header text is looked up through Res.getString on every call, not stored.
                return Res.getString(ResIDs.GANTRY_PROPERTY_VIEWER_MODEL_NAME_COLUMN);
            }
            public virtual com.elrevia.tormelin.gui.model.HAlign getHorizontalAlignment() {
                return com.elrevia.tormelin.gui.model.HAlign.LEADING;
            }
            public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(object rowObject) {
                return null;
            }
            public virtual bool isBold(object rowObject) {
                return false;
            }
        }
        public class ValueColumn : com.elrevia.tormelin.gui.model.ITableColumn {
            public virtual string getDisplayValue(object rowObject) {
                if (rowObject != null && rowObject is SearchResultProperty) {
                    SearchResultProperty prop = (SearchResultProperty)rowObject;
                    return prop.getValue();
                }
                return EMPTY;
            }
            public virtual string getColumnDisplayName() {
                return Res.getString(ResIDs.GANTRY_PROPERTY_VIEWER_MODEL_VALUE_COLUMN);
            }
            public virtual com.elrevia.tormelin.gui.model.HAlign getHorizontalAlignment() {
                return com.elrevia.tormelin.gui.model.HAlign.LEADING;
            }
            public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(object rowObject) {
                return null;
            }
            public virtual bool isBold(object rowObject) {
                return false;
            }
        }
    }
}
