/*
 * Presents the filters of a FilterAndQueryManager as a one-column table. The model is also its own
 * column, so row lookup, cell text, icon and alignment all come from this one object. Until a
 * manager is set, the table has zero rows and every row lookup gives null.
 */
using System;
using System.Text;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui.model
{
	public class FilterTableModel : com.elrevia.tormelin.gui.model.ITableModel, com.elrevia.tormelin.gui.model.ITableColumn
	{
		private FilterAndQueryManager m_manager;
		private com.elrevia.tormelin.gui.view.IconInfo m_publicIcon, m_privateIcon;

		public FilterTableModel() {
			this.m_manager = null;
			this.m_publicIcon = com.elrevia.tormelin.gui.view.FilterQueryIcons.getPublicIcon();
			this.m_privateIcon = com.elrevia.tormelin.gui.view.FilterQueryIcons.getPrivateIcon();
			this.m_manager = null;
		}

		public virtual void setFilterAndQueryManager(com.elrevia.tormelin.gui.model.FilterAndQueryManager manager) {
			this.m_manager = manager;
		}

		public virtual int getRowCount() {
			// The count is read from the manager's getFilters() on each call, so the table follows
			// the manager's current filter list rather than a cached copy.
			return (this.m_manager != null) ? this.m_manager.getFilters().Length : 0;
		}

		public virtual int getColumnCount() {
			return 1;
		}

		public virtual com.elrevia.tormelin.gui.model.ITableColumn getTableColumn(int col) {
			// Every column index, even an out-of-range one, returns this same object, because only
			// one column exists.
			return this;
		}

		public virtual object getRowObject(int row) {
			// Checking against getRowCount also covers the no-manager case: the count is 0, so
			// every row is out of range and null is returned.
			if (row >= 0 && row < this.getRowCount()) return this.m_manager.getFilters()[row];
			return null;
		}

		public virtual String getDisplayValue(object rowObject) {
			if (rowObject != null && rowObject is com.tormelin.Filter) {
				com.tormelin.Filter filter = (com.tormelin.Filter) rowObject;
				String dirty = "";
				// The asterisk is added only when the filter is dirty and its type supports
				// filters and queries. For example, a dirty filter "Open" shows "*Open", while a
				// clean one shows "Open".
				if (filter.isDirty() && com.elrevia.tormelin.gui.model.SDKTypeUtils.supportsFiltersAndQueries(filter.getType())) dirty = "*";
				return new StringBuilder().Append(dirty).Append(filter.getName()).ToString();
			}

			return "";
		}

		public virtual String getColumnDisplayName() {
			return "";
		}

		public virtual HAlign getHorizontalAlignment() {
			return HAlign.LEADING;
		}

		public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(object rowObject) {
			if (rowObject != null && rowObject is com.tormelin.Filter) {
				com.tormelin.Filter filter = (com.tormelin.Filter) rowObject;
				if (filter.isPublic()) return m_publicIcon;

				return m_privateIcon;
			}
			// Null and non-Filter rows get no icon.
			return null;
		}

		public virtual bool isBold(object rowObject) {
			return false;
		}
	}

}
