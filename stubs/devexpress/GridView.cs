// Stand-in for the third-party grid's table view (DevExpress.XtraGrid.Views.Grid): rows of the data
// source under its columns, in groups by the grouped columns, with row handles (a data row's handle
// is its index in the source; group rows get -1, -2, ... in display order), selection, focus,
// sorting, the options the client sets and the events it handles. Drawn on a DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
	public enum GridMenuType { Column }

	public class GridMenuEventArgs : EventArgs
	{
		private readonly GridMenuType m_menuType;
		private readonly Point m_point;
		private bool m_allow = true;

		internal GridMenuEventArgs(GridMenuType menuType, Point point)
		{
			m_menuType = menuType;
			m_point = point;
		}

		public GridMenuType MenuType { get { return m_menuType; } }

		/// <summary>Where the menu goes, in the grid's coordinates.</summary>
		public Point Point { get { return m_point; } }

		/// <summary>Cleared by a handler that shows a menu of its own.</summary>
		public bool Allow
		{
			get { return m_allow; }
			set { m_allow = value; }
		}
	}

	public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

	public class GridOptionsBehavior
	{
		private bool m_editable = true;

		/// <summary>Kept for the client; this grid never edits cells.</summary>
		public bool Editable
		{
			get { return m_editable; }
			set { m_editable = value; }
		}
	}

	public class GridOptionsCustomization
	{
		private bool m_allowSort = true;

		/// <summary>Whether a click on a column header sorts by that column.</summary>
		public bool AllowSort
		{
			get { return m_allowSort; }
			set { m_allowSort = value; }
		}
	}

	public class GridOptionsMenu
	{
		private bool m_enableColumnMenu = true;

		/// <summary>Whether a right click on a column header raises ShowGridMenu.</summary>
		public bool EnableColumnMenu
		{
			get { return m_enableColumnMenu; }
			set { m_enableColumnMenu = value; }
		}
	}

	public class GridOptionsSelection
	{
		private readonly GridView m_view;
		private bool m_multiSelect;

		internal GridOptionsSelection(GridView view)
		{
			m_view = view;
		}

		/// <summary>Off: the focused row is the selection. On: rows are selected one by one.</summary>
		public bool MultiSelect
		{
			get { return m_multiSelect; }
			set { m_multiSelect = value; m_view.ClearSelection(); }
		}
	}

	public class GridOptionsView
	{
		private readonly GridView m_view;
		private bool m_showHorzLines = true, m_showVertLines = true, m_showNewItemRow, m_showIndicator = true;
		private bool m_columnAutoWidth = true, m_showGroupedColumns, m_showGroupPanel = true, m_showColumnHeaders = true;

		internal GridOptionsView(GridView view)
		{
			m_view = view;
		}

		public bool ShowHorzLines { get { return m_showHorzLines; } set { m_showHorzLines = value; m_view.layoutChanged(); } }
		public bool ShowVertLines { get { return m_showVertLines; } set { m_showVertLines = value; m_view.layoutChanged(); } }
		/// <summary>Kept for the client; this grid has no row for new items.</summary>
		public bool ShowNewItemRow { get { return m_showNewItemRow; } set { m_showNewItemRow = value; } }
		/// <summary>The narrow column left of the rows that marks the focused row.</summary>
		public bool ShowIndicator { get { return m_showIndicator; } set { m_showIndicator = value; m_view.layoutChanged(); } }
		/// <summary>Columns share the grid's width instead of keeping their own widths.</summary>
		public bool ColumnAutoWidth { get { return m_columnAutoWidth; } set { m_columnAutoWidth = value; m_view.layoutChanged(); } }
		/// <summary>Grouped columns stay among the shown columns.</summary>
		public bool ShowGroupedColumns { get { return m_showGroupedColumns; } set { m_showGroupedColumns = value; m_view.layoutChanged(); } }
		/// <summary>Kept for the client; this grid groups only as its code asks and has no group panel.</summary>
		public bool ShowGroupPanel { get { return m_showGroupPanel; } set { m_showGroupPanel = value; } }
		public bool ShowColumnHeaders { get { return m_showColumnHeaders; } set { m_showColumnHeaders = value; m_view.layoutChanged(); } }
	}

	public class GridView : BaseView
	{
		internal const int InvalidRowHandle = int.MinValue;
		private const int Indent = 16;

		private GridControl m_grid;
		private readonly GridColumnCollection m_columns;
		private readonly GridOptionsBehavior m_optionsBehavior = new GridOptionsBehavior();
		private readonly GridOptionsCustomization m_optionsCustomization = new GridOptionsCustomization();
		private readonly GridOptionsMenu m_optionsMenu = new GridOptionsMenu();
		private readonly GridOptionsSelection m_optionsSelection;
		private readonly GridOptionsView m_optionsView;
		private readonly Hashtable m_viewStyles = new Hashtable();

		// rows: data row count, group rows (handle h is m_groups[-h - 1]), top level, shown rows
		private int m_rowCount;
		private int m_levels;
		private readonly List<Group> m_groups = new List<Group>();
		private readonly List<int> m_top = new List<int>();
		private readonly Dictionary<int, int> m_parentOf = new Dictionary<int, int>();
		private readonly List<int> m_display = new List<int>();
		private readonly Dictionary<int, int> m_position = new Dictionary<int, int>();
		private readonly HashSet<int> m_expanded = new HashSet<int>();

		private readonly List<int> m_selected = new List<int>();
		private readonly HashSet<int> m_selectedSet = new HashSet<int>();
		private int m_focused = InvalidRowHandle;
		private object m_focusedObject;
		private int m_anchor = InvalidRowHandle;
		private int m_pendingClick = InvalidRowHandle;
		private int m_hotRow = InvalidRowHandle;

		private int m_updateLock, m_sortLock, m_selectionLock;
		private bool m_selectionDirty, m_layoutPending, m_rowsDirty, m_userSizing;

		private class Group
		{
			public int handle;
			public int level;
			public int parent;
			public int firstRow;
			public GridColumn column;
			public readonly List<int> children = new List<int>();
		}

		public GridView()
		{
			m_columns = new GridColumnCollection(this);
			m_optionsSelection = new GridOptionsSelection(this);
			m_optionsView = new GridOptionsView(this);
		}

		public GridColumnCollection Columns { get { return m_columns; } }

		/// <summary>The shown columns, in their shown order.</summary>
		public List<GridColumn> VisibleColumns
		{
			get
			{
				List<GridColumn> shown = new List<GridColumn>();
				foreach (GridColumn c in m_columns)
					if (c.VisibleIndex >= 0)
						shown.Add(c);
				shown.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
				return shown;
			}
		}
		public GridOptionsBehavior OptionsBehavior { get { return m_optionsBehavior; } }
		public GridOptionsCustomization OptionsCustomization { get { return m_optionsCustomization; } }
		public GridOptionsMenu OptionsMenu { get { return m_optionsMenu; } }
		public GridOptionsSelection OptionsSelection { get { return m_optionsSelection; } }
		public GridOptionsView OptionsView { get { return m_optionsView; } }

		/// <summary>Named styles; "FocusedCell" set to "FocusedRow" draws the focused cell like its row.</summary>
		public Hashtable ViewStyles { get { return m_viewStyles; } }

		public event EventHandler Click;
		public event EventHandler DoubleClick;
		public event KeyEventHandler KeyDown;
		public event KeyPressEventHandler KeyPress;
		public event EventHandler ColumnChanged;
		public event EventHandler EndGrouping;
		public event EventHandler EndSorting;
		public event FocusedRowChangedEventHandler FocusedRowChanged;
		public event SelectionChangedEventHandler SelectionChanged;
		public event GridMenuEventHandler ShowGridMenu;
		public event RowCellCustomDrawEventHandler CustomDrawCell;
		public event DragObjectDropEventHandler DragObjectDrop;

		//
		// the grid control's side
		//

		internal void attach(GridControl grid)
		{
			m_grid = grid;
			dataSourceChanged();
		}

		internal void detach()
		{
			m_grid = null;
		}

		internal void dataSourceChanged()
		{
			if (m_grid != null && m_grid.DataSource != null && m_columns.Count == 0)
				PopulateColumns();
			else
				rowsChanged();
		}

		private GridTable table
		{
			get { return m_grid == null ? null : m_grid.m_table; }
		}

		//
		// updates and layout
		//

		public void BeginUpdate()
		{
			m_updateLock++;
		}

		public void EndUpdate()
		{
			if (m_updateLock > 0 && --m_updateLock == 0 && m_layoutPending)
				layoutChanged();
		}

		/// <summary>Columns or options changed: the table shows them now, or at the end of the update.</summary>
		internal void layoutChanged()
		{
			if (m_updateLock > 0 || m_sortLock > 0 || m_grid == null)
			{
				m_layoutPending = true;
				return;
			}
			LayoutChanged();
		}

		/// <summary>
		/// Data, order or grouping changed: the rows and their handles are made again at once (so
		/// handles can be used inside an update), or at the end of the sort change.
		/// </summary>
		internal void rowsChanged()
		{
			m_rowsDirty = true;
			if (m_sortLock == 0)
				buildRows();
			layoutChanged();
		}

		/// <summary>Shows the rows under the current columns.</summary>
		public virtual void LayoutChanged()
		{
			m_layoutPending = false;
			if (m_grid == null)
				return;
			if (m_rowsDirty)
				buildRows();
			syncColumns();
		}

		/// <summary>Called when the person has finished changing a column's width.</summary>
		public virtual void EndColumnSizing()
		{
		}

		public virtual void OnRowMouseEnter(int rowHandle)
		{
		}

		public virtual void OnRowMouseLeave(int rowHandle)
		{
		}

		/// <summary>Makes one column for each field the data source describes, all shown in that order.</summary>
		public void PopulateColumns()
		{
			m_columns.clear();
			PropertyDescriptorCollection pds = descriptors();
			for (int i = 0; i < pds.Count; i++)
			{
				GridColumn col = new GridColumn(this, pds[i], i);
				col.m_visibleIndex = i;
				m_columns.add(col);
			}
			rowsChanged();
		}

		private object source
		{
			get { return m_grid == null ? null : m_grid.DataSource; }
		}

		private PropertyDescriptorCollection descriptors()
		{
			IXtraList xl = source as IXtraList;
			if (xl != null)
				return xl.GetColumns();
			IList list = source as IList;
			if (list != null && list.Count > 0)
				return TypeDescriptor.GetProperties(list[0]);
			return new PropertyDescriptorCollection(new PropertyDescriptor[0]);
		}

		private object cellValue(int row, GridColumn col)
		{
			IXtraList xl = source as IXtraList;
			if (xl != null)
				return xl.GetRowValue(row, col.AbsoluteIndex);
			return col.m_descriptor.GetValue(((IList)source)[row]);
		}

		private string displayText(int row, GridColumn col)
		{
			try
			{
				object v = cellValue(row, col);
				return v == null ? "" : v.ToString();
			}
			catch (Exception)
			{
				return "";
			}
		}

		//
		// sorting and grouping
		//

		public void BeginSort()
		{
			m_sortLock++;
		}

		public void EndSort()
		{
			if (m_sortLock > 0 && --m_sortLock == 0)
				rowsChanged();
		}

		public void ClearGrouping()
		{
			BeginSort();
			foreach (GridColumn col in m_columns.ranked(1))
				col.GroupIndex = -1;
			EndSort();
		}

		public void ClearSorting()
		{
			BeginSort();
			foreach (GridColumn col in m_columns.ranked(2))
				col.SortIndex = -1;
			EndSort();
		}

		/// <summary>The sort in force: grouped columns by level, then the other sorted columns by rank.</summary>
		private ArrayList sortColumns()
		{
			ArrayList cols = m_columns.ranked(1);
			foreach (GridColumn col in m_columns.ranked(2))
				if (col.GroupIndex < 0)
					cols.Add(col);
			return cols;
		}

		private bool sourceSorts()
		{
			IXtraSortableEx s = source as IXtraSortableEx;
			return s != null && s.SupportsSorting;
		}

		/// <summary>
		/// A click on a column header: sorts by that column, or turns its order round when it is
		/// sorted already; with Shift the other sorted columns stay. A source that sorts itself is
		/// handed the new sort.
		/// </summary>
		internal void userSort(GridColumn col, Keys modifiers)
		{
			if (!m_optionsCustomization.AllowSort || (col.Options & ColumnOptions.AllowPress) == 0)
				return;
			IXtraSortableEx s = source as IXtraSortableEx;
			if (sourceSorts() && !s.CanSortColumn(col.m_descriptor))
				return;
			BeginSort();
			bool sorted = col.SortIndex >= 0;
			if ((modifiers & Keys.Shift) == 0)
				foreach (GridColumn c in m_columns.ranked(2))
					if (c != col && c.GroupIndex < 0)
						c.SortIndex = -1;
			col.SortOrder = sorted && col.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
			if (!sorted)
				col.SortIndex = int.MaxValue;
			m_sortLock--;
			if (sourceSorts())
			{
				ArrayList cols = sortColumns();
				SortColumnInfo[] infos = new SortColumnInfo[cols.Count];
				for (int i = 0; i < infos.Length; i++)
					infos[i] = new SortColumnInfo(((GridColumn)cols[i]).m_descriptor, ((GridColumn)cols[i]).SortOrder);
				s.SortCollection = new SortColumnInfoCollection(infos);
			}
			if (EndSorting != null)
				EndSorting(this, EventArgs.Empty);
			rowsChanged();
		}

		/// <summary>The values of one row in the given columns (null where a value cannot be read).</summary>
		private object[] values(int row, ArrayList cols)
		{
			object[] v = new object[cols.Count];
			for (int c = 0; c < v.Length; c++)
			{
				try { v[c] = cellValue(row, (GridColumn)cols[c]); }
				catch (Exception) { v[c] = null; }
			}
			return v;
		}

		private static int compare(object x, object y)
		{
			if (x == null || y == null)
				return (x == null ? 0 : 1) - (y == null ? 0 : 1);
			if (x is IComparable && x.GetType() == y.GetType())
				return ((IComparable)x).CompareTo(y);
			return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// Reads the row count, puts the rows in order (a source that sorts itself is taken in its own
		/// order) and makes a group row wherever the value of a grouped column changes from the row
		/// above; group handles are numbered -1, -2, ... in the order the groups are shown.
		/// </summary>
		private void buildRows()
		{
			m_rowsDirty = false;
			IList list = source as IList;
			m_rowCount = list == null ? 0 : list.Count;
			List<int> order = new List<int>(m_rowCount);
			for (int i = 0; i < m_rowCount; i++)
				order.Add(i);
			ArrayList sortCols = sortColumns();
			if (m_rowCount > 1 && sortCols.Count > 0 && !sourceSorts())
			{
				object[][] sortKeys = new object[m_rowCount][];
				for (int i = 0; i < m_rowCount; i++)
					sortKeys[i] = values(i, sortCols);
				order.Sort(delegate(int a, int b)
				{
					for (int c = 0; c < sortCols.Count; c++)
					{
						int r = compare(sortKeys[a][c], sortKeys[b][c]);
						if (r != 0)
							return ((GridColumn)sortCols[c]).SortOrder == ColumnSortOrder.Descending ? -r : r;
					}
					return a.CompareTo(b);
				});
			}

			ArrayList groupCols = m_columns.ranked(1);
			m_levels = groupCols.Count;
			m_groups.Clear();
			m_top.Clear();
			m_parentOf.Clear();
			Group[] current = new Group[m_levels];
			object[] previous = null;
			foreach (int row in order)
			{
				object[] keys = values(row, groupCols);
				int first = 0;
				if (previous != null)
				{
					first = m_levels;
					for (int l = 0; l < m_levels; l++)
						if (!object.Equals(keys[l], previous[l]))
						{
							first = l;
							break;
						}
				}
				for (int l = first; l < m_levels; l++)
				{
					Group g = new Group();
					g.handle = -(m_groups.Count + 1);
					g.level = l;
					g.parent = l > 0 ? current[l - 1].handle : InvalidRowHandle;
					g.firstRow = row;
					g.column = (GridColumn)groupCols[l];
					m_groups.Add(g);
					if (l == 0)
						m_top.Add(g.handle);
					else
						current[l - 1].children.Add(g.handle);
					current[l] = g;
				}
				if (m_levels > 0)
				{
					current[m_levels - 1].children.Add(row);
					m_parentOf[row] = current[m_levels - 1].handle;
				}
				else
					m_top.Add(row);
				previous = keys;
			}
			m_expanded.RemoveWhere(delegate(int h) { return !IsGroupRow(h); });
			if (m_selected.RemoveAll(delegate(int h) { return !IsValidRowHandle(h); }) > 0)
			{
				m_selectedSet.RemoveWhere(delegate(int h) { return !IsValidRowHandle(h); });
				selectionChanged();
			}
			buildDisplay();
		}

		private Group group(int rowHandle)
		{
			return m_groups[-rowHandle - 1];
		}

		/// <summary>The rows shown: each top-level row, and under each expanded group its children.</summary>
		private void buildDisplay()
		{
			m_display.Clear();
			m_position.Clear();
			foreach (int h in m_top)
				addShown(h);
		}

		private void addShown(int h)
		{
			m_position[h] = m_display.Count;
			m_display.Add(h);
			if (h < 0 && m_expanded.Contains(h))
				foreach (int child in group(h).children)
					addShown(child);
		}

		public bool IsGroupRow(int rowHandle)
		{
			return rowHandle < 0 && rowHandle >= -m_groups.Count;
		}

		public bool IsValidRowHandle(int rowHandle)
		{
			return rowHandle >= 0 ? rowHandle < m_rowCount : rowHandle >= -m_groups.Count;
		}

		/// <summary>Depth of a row: 0 for the top groups, the number of grouping levels for data rows.</summary>
		public int GetRowLevel(int rowHandle)
		{
			return IsGroupRow(rowHandle) ? group(rowHandle).level : m_levels;
		}

		public int GetParentRowHandle(int rowHandle)
		{
			if (IsGroupRow(rowHandle))
				return group(rowHandle).parent;
			int parent;
			return rowHandle >= 0 && m_parentOf.TryGetValue(rowHandle, out parent) ? parent : InvalidRowHandle;
		}

		public int GetChildRowCount(int rowHandle)
		{
			return IsGroupRow(rowHandle) ? group(rowHandle).children.Count : 0;
		}

		public int GetChildRowHandle(int rowHandle, int childIndex)
		{
			if (!IsGroupRow(rowHandle) || childIndex < 0 || childIndex >= group(rowHandle).children.Count)
				return InvalidRowHandle;
			return group(rowHandle).children[childIndex];
		}

		public bool GetRowExpanded(int rowHandle)
		{
			return m_expanded.Contains(rowHandle);
		}

		public void SetRowExpanded(int rowHandle, bool expanded)
		{
			if (IsGroupRow(rowHandle) && (expanded ? m_expanded.Add(rowHandle) : m_expanded.Remove(rowHandle)))
				rowsShownChanged();
		}

		public void ExpandAllGroups()
		{
			for (int i = 1; i <= m_groups.Count; i++)
				m_expanded.Add(-i);
			rowsShownChanged();
		}

		public void CollapseAllGroups()
		{
			m_expanded.Clear();
			rowsShownChanged();
		}

		/// <summary>Text of a group row: the grouped column's caption and the group's value.</summary>
		public virtual string GetRowGroupDisplayText(int rowHandle)
		{
			if (!IsGroupRow(rowHandle))
				return "";
			Group g = group(rowHandle);
			return g.column.Caption + ": " + displayText(g.firstRow, g.column);
		}

		private void rowsShownChanged()
		{
			buildDisplay();
			if (m_updateLock > 0 || m_sortLock > 0)
				m_layoutPending = true;
			else
				syncRows();
		}

		//
		// selection and focus
		//

		public void BeginSelection()
		{
			m_selectionLock++;
		}

		public void EndSelection()
		{
			if (m_selectionLock > 0 && --m_selectionLock == 0 && m_selectionDirty)
				selectionChanged();
		}

		private void selectionChanged()
		{
			if (table != null)
				table.Invalidate();
			if (m_selectionLock > 0)
			{
				m_selectionDirty = true;
				return;
			}
			m_selectionDirty = false;
			if (SelectionChanged != null)
				SelectionChanged(this, new SelectionChangedEventArgs());
		}

		private bool select(int rowHandle)
		{
			if (!IsValidRowHandle(rowHandle) || !m_selectedSet.Add(rowHandle))
				return false;
			m_selected.Add(rowHandle);
			return true;
		}

		public void SelectRow(int rowHandle)
		{
			if (!m_optionsSelection.MultiSelect)
				FocusedRowHandle = rowHandle;
			else if (select(rowHandle))
				selectionChanged();
		}

		public void UnselectRow(int rowHandle)
		{
			if (m_selectedSet.Remove(rowHandle))
			{
				m_selected.Remove(rowHandle);
				selectionChanged();
			}
		}

		public void InvertRowSelection(int rowHandle)
		{
			if (IsRowSelected(rowHandle))
				UnselectRow(rowHandle);
			else
				SelectRow(rowHandle);
		}

		/// <summary>Selects the rows shown from one row to the other, both included.</summary>
		public void SelectRange(int startRowHandle, int endRowHandle)
		{
			int a, b;
			bool changed = false;
			if (m_position.TryGetValue(startRowHandle, out a) && m_position.TryGetValue(endRowHandle, out b))
			{
				for (int p = Math.Min(a, b); p <= Math.Max(a, b); p++)
					changed |= select(m_display[p]);
			}
			else
			{
				changed |= select(startRowHandle);
				changed |= select(endRowHandle);
			}
			if (changed)
				selectionChanged();
		}

		/// <summary>Selects every data row.</summary>
		public void SelectAll()
		{
			if (!m_optionsSelection.MultiSelect)
				return;
			bool changed = false;
			for (int i = 0; i < m_rowCount; i++)
				changed |= select(i);
			if (changed)
				selectionChanged();
		}

		public void ClearSelection()
		{
			if (m_selected.Count == 0)
				return;
			m_selected.Clear();
			m_selectedSet.Clear();
			selectionChanged();
		}

		public int[] GetSelectedRows()
		{
			return m_selected.ToArray();
		}

		public int SelectedRowsCount
		{
			get { return m_selected.Count; }
		}

		public bool IsRowSelected(int rowHandle)
		{
			return m_selectedSet.Contains(rowHandle);
		}

		/// <summary>The row with the keyboard focus. Without MultiSelect it is also the selection.</summary>
		public int FocusedRowHandle
		{
			get { return m_focused; }
			set
			{
				if (value == m_focused)
					return;
				m_focused = value;
				m_focusedObject = rowObject(value);
				if (!m_optionsSelection.MultiSelect)
				{
					bool had = m_selected.Count > 0;
					m_selected.Clear();
					m_selectedSet.Clear();
					if (select(value) || had)
						selectionChanged();
				}
				syncCurrentCell();
				if (table != null)
					table.Invalidate();
				if (FocusedRowChanged != null)
					FocusedRowChanged(this, new FocusedRowChangedEventArgs());
			}
		}

		/// <summary>The data source was read again: when the focused row now shows another object,
		/// the focused row counts as changed, though its handle stays.</summary>
		internal void focusedRowReread()
		{
			object shown = rowObject(m_focused);
			if (shown == m_focusedObject)
				return;
			m_focusedObject = shown;
			if (FocusedRowChanged != null)
				FocusedRowChanged(this, new FocusedRowChangedEventArgs());
		}

		private object rowObject(int rowHandle)
		{
			IList list = source as IList;
			return list != null && rowHandle >= 0 && rowHandle < list.Count ? list[rowHandle] : null;
		}

		public void MoveFirst()
		{
			if (m_display.Count > 0)
				FocusedRowHandle = m_display[0];
		}

		/// <summary>Expands the groups above the row and scrolls it into sight.</summary>
		public void MakeRowVisible(int rowHandle, bool invalidate)
		{
			for (int p = GetParentRowHandle(rowHandle); IsGroupRow(p); p = GetParentRowHandle(p))
				m_expanded.Add(p);
			rowsShownChanged();
			int pos;
			GridTable t = table;
			if (t != null && t.IsHandleCreated && m_position.TryGetValue(rowHandle, out pos) && pos < t.RowCount)
			{
				int first = t.FirstDisplayedScrollingRowIndex;
				if (pos < first || pos >= first + t.DisplayedRowCount(false))
					t.FirstDisplayedScrollingRowIndex = pos;
			}
			if (invalidate && t != null)
				t.Invalidate();
		}

		public GridHitInfo CalcHitInfo(Point point)
		{
			GridHitInfo info = new GridHitInfo();
			info.m_rowHandle = InvalidRowHandle;
			GridTable t = table;
			if (t != null)
			{
				DataGridView.HitTestInfo hit = t.HitTest(point.X, point.Y);
				if (hit.RowIndex >= 0 && hit.RowIndex < m_display.Count
					&& (hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader))
				{
					info.m_rowHandle = m_display[hit.RowIndex];
					info.m_inRow = true;
					info.m_inRowCell = hit.Type == DataGridViewHitTestType.Cell && info.m_rowHandle >= 0;
				}
			}
			return info;
		}

		internal int visibleWidth(GridColumn col)
		{
			GridTable t = table;
			if (t != null)
				foreach (DataGridViewColumn dc in t.Columns)
					if (dc.Tag == col)
						return dc.Width;
			return 0;
		}

		//
		// the DataGridView's side
		//

		/// <summary>
		/// Gives the table one column for each shown column, in their order (made again only when
		/// that list changed), with their captions, widths and sort marks, then the rows.
		/// </summary>
		private void syncColumns()
		{
			GridTable t = table;
			List<GridColumn> shown = new List<GridColumn>();
			foreach (GridColumn col in m_columns.ranked(0))
				if (col.GroupIndex < 0 || m_optionsView.ShowGroupedColumns)
					shown.Add(col);
			bool same = shown.Count == t.Columns.Count;
			for (int i = 0; same && i < shown.Count; i++)
				same = t.Columns[i].Tag == shown[i];
			t.m_syncing = true;
			try
			{
				t.RowHeadersVisible = m_optionsView.ShowIndicator;
				t.ColumnHeadersVisible = m_optionsView.ShowColumnHeaders;
				if (!same)
				{
					t.Columns.Clear();
					foreach (GridColumn col in shown)
					{
						DataGridViewTextBoxColumn dc = new DataGridViewTextBoxColumn();
						dc.Tag = col;
						dc.SortMode = DataGridViewColumnSortMode.Programmatic;
						t.Columns.Add(dc);
					}
				}
				foreach (DataGridViewColumn dc in t.Columns)
				{
					GridColumn col = (GridColumn)dc.Tag;
					dc.HeaderText = col.Caption;
					bool fill = m_optionsView.ColumnAutoWidth && (col.Options & ColumnOptions.CanAutoSize) != 0;
					dc.AutoSizeMode = fill ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.None;
					if (fill)
						dc.FillWeight = Math.Max(1, Math.Min(col.Width, 1000));
					else
						dc.Width = Math.Max(col.Width, dc.MinimumWidth);
					dc.HeaderCell.SortGlyphDirection = col.SortIndex < 0 ? SortOrder.None
						: col.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending : SortOrder.Descending;
				}
			}
			finally
			{
				t.m_syncing = false;
			}
			syncRows();
		}

		private void syncRows()
		{
			GridTable t = table;
			if (t == null)
				return;
			t.m_syncing = true;
			try
			{
				int count = t.Columns.Count > 0 ? m_display.Count : 0;
				// taking many rows off one by one is slow in some runtimes; emptying first is not
				if (t.RowCount - count > t.RowCount / 10)
					t.Rows.Clear();
				if (t.RowCount != count)
					t.RowCount = count;
			}
			finally
			{
				t.m_syncing = false;
			}
			syncCurrentCell();
			t.Invalidate();
		}

		/// <summary>Puts the table's current cell on the focused row when that row is shown.</summary>
		internal void syncCurrentCell()
		{
			GridTable t = table;
			int pos;
			if (t == null || !t.IsHandleCreated || t.Columns.Count == 0 || !m_position.TryGetValue(m_focused, out pos) || pos >= t.RowCount)
				return;
			int col = t.CurrentCell != null ? t.CurrentCell.ColumnIndex : t.Columns.GetFirstColumn(DataGridViewElementStates.Visible).Index;
			t.m_syncing = true;
			try
			{
				t.CurrentCell = t[col, pos];
			}
			// Mono's table throws ArgumentOutOfRangeException scrolling to a row while it shows no
			// whole row (a window made small again after another MDI child closed); the cell is set.
			catch (Exception e) when (e is InvalidOperationException || e is ArgumentOutOfRangeException)
			{
			}
			finally
			{
				t.m_syncing = false;
			}
		}

		private int glyphLeft(GridTable t, int level)
		{
			return (t.RowHeadersVisible ? t.RowHeadersWidth : 0) - t.HorizontalScrollingOffset + level * Indent + 4;
		}

		/// <summary>Draws one cell of a data row (through CustomDrawCell first) or the ground of a group row.</summary>
		internal void paintCell(GridTable t, DataGridViewCellPaintingEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= m_display.Count || e.ColumnIndex < 0)
				return;
			e.Handled = true;
			int h = m_display[e.RowIndex];
			bool selected = m_selectedSet.Contains(h);
			Graphics g = e.Graphics;
			using (Brush back = new SolidBrush(selected ? SystemColors.Highlight : h < 0 ? SystemColors.Control : SystemColors.Window))
				g.FillRectangle(back, e.CellBounds);
			if (h < 0)
				return;
			Rectangle cell = e.CellBounds;
			using (Pen line = new Pen(SystemColors.ControlLight))
			{
				if (m_optionsView.ShowHorzLines)
					g.DrawLine(line, cell.Left, cell.Bottom - 1, cell.Right - 1, cell.Bottom - 1);
				if (m_optionsView.ShowVertLines)
					g.DrawLine(line, cell.Right - 1, cell.Top, cell.Right - 1, cell.Bottom - 1);
			}
			GridColumn col = (GridColumn)t.Columns[e.ColumnIndex].Tag;
			Rectangle bounds = Rectangle.Inflate(cell, -2, -2);
			if (m_levels > 0 && t.Columns[e.ColumnIndex].DisplayIndex == 0)
			{
				bounds.X += m_levels * Indent;
				bounds.Width -= m_levels * Indent;
			}
			string text = h < m_rowCount ? displayText(h, col) : "";
			CellStyle style = new CellStyle(t.Font, selected ? SystemColors.HighlightText : SystemColors.WindowText);
			RowCellCustomDrawEventArgs args = new RowCellCustomDrawEventArgs(g, bounds, style, col, h, text);
			GraphicsState state = g.Save();
			g.SetClip(cell, CombineMode.Intersect);
			if (CustomDrawCell != null)
				CustomDrawCell(this, args);
			if (!args.Handled)
				style.DrawString(g, text, bounds);
			g.Restore(state);
			if (h == m_focused && t.Focused && t.CurrentCell != null && t.CurrentCell.ColumnIndex == e.ColumnIndex
				&& (col.Options & ColumnOptions.AllowFocus) != 0 && !"FocusedRow".Equals(m_viewStyles["FocusedCell"]))
				ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(cell, -1, -1));
		}

		/// <summary>Draws a group row's expand box and text across the row, and the focused row's frame.</summary>
		internal void paintRow(GridTable t, DataGridViewRowPostPaintEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= m_display.Count)
				return;
			int h = m_display[e.RowIndex];
			int left = t.RowHeadersVisible ? t.RowHeadersWidth : 0;
			Rectangle row = new Rectangle(left, e.RowBounds.Y, Math.Max(0, t.ClientSize.Width - left), e.RowBounds.Height);
			Graphics g = e.Graphics;
			if (IsGroupRow(h))
			{
				bool selected = m_selectedSet.Contains(h);
				using (Brush back = new SolidBrush(selected ? SystemColors.Highlight : SystemColors.Control))
					g.FillRectangle(back, row);
				Color fore = selected ? SystemColors.HighlightText : SystemColors.ControlText;
				int x = glyphLeft(t, group(h).level);
				Rectangle box = new Rectangle(x, row.Y + (row.Height - 9) / 2, 8, 8);
				using (Pen pen = new Pen(fore))
				{
					g.DrawRectangle(pen, box);
					g.DrawLine(pen, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
					if (!m_expanded.Contains(h))
						g.DrawLine(pen, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
				}
				Rectangle textBounds = new Rectangle(x + 14, row.Y, Math.Max(0, row.Right - x - 14), row.Height);
				TextRenderer.DrawText(g, GetRowGroupDisplayText(h), t.Font, textBounds, fore,
					TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
			}
			if (h == m_focused && t.Focused)
				ControlPaint.DrawFocusRectangle(g, new Rectangle(row.X, row.Y, Math.Min(row.Width, t.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) - t.HorizontalScrollingOffset), row.Height));
		}

		/// <summary>A mouse press on a row: expand box, then selection as Ctrl and Shift ask.</summary>
		internal void rowMouseDown(GridTable t, MouseEventArgs e, int rowIndex)
		{
			m_pendingClick = InvalidRowHandle;
			if (e.Button != MouseButtons.Left || rowIndex >= m_display.Count)
				return;
			int h = m_display[rowIndex];
			if (IsGroupRow(h))
			{
				int x = glyphLeft(t, group(h).level);
				if (e.X >= x - 3 && e.X <= x + 11)
					SetRowExpanded(h, !GetRowExpanded(h));
			}
			Keys keys = Control.ModifierKeys;
			if (m_optionsSelection.MultiSelect)
			{
				if ((keys & Keys.Control) != 0)
				{
					InvertRowSelection(h);
					m_anchor = h;
				}
				else if ((keys & Keys.Shift) != 0 && IsValidRowHandle(m_anchor))
				{
					BeginSelection();
					ClearSelection();
					SelectRange(m_anchor, h);
					EndSelection();
				}
				else if (IsRowSelected(h) && m_selected.Count > 1)
				{
					// the selection stays for a drag; a release without one selects the row alone
					m_pendingClick = h;
				}
				else
				{
					selectOnly(h);
				}
			}
			FocusedRowHandle = h;
		}

		private void selectOnly(int h)
		{
			m_anchor = h;
			if (m_selected.Count == 1 && m_selected[0] == h)
				return;
			BeginSelection();
			ClearSelection();
			SelectRow(h);
			EndSelection();
		}

		internal void rowMouseUp()
		{
			if (m_pendingClick != InvalidRowHandle)
				selectOnly(m_pendingClick);
			m_pendingClick = InvalidRowHandle;
		}

		/// <summary>The keyboard moved the table's current row.</summary>
		internal void currentRowChanged(int rowIndex)
		{
			if (rowIndex < 0 || rowIndex >= m_display.Count)
				return;
			int h = m_display[rowIndex];
			if (h == m_focused)
				return;
			Keys keys = Control.ModifierKeys;
			if (m_optionsSelection.MultiSelect)
			{
				if ((keys & Keys.Shift) != 0 && IsValidRowHandle(m_anchor))
				{
					BeginSelection();
					ClearSelection();
					SelectRange(m_anchor, h);
					EndSelection();
				}
				else if ((keys & Keys.Control) == 0)
					selectOnly(h);
			}
			FocusedRowHandle = h;
		}

		internal void rowDoubleClick(int rowIndex)
		{
			if (rowIndex >= 0 && rowIndex < m_display.Count && IsGroupRow(m_display[rowIndex]))
				SetRowExpanded(m_display[rowIndex], !GetRowExpanded(m_display[rowIndex]));
			if (DoubleClick != null)
				DoubleClick(this, EventArgs.Empty);
		}

		internal void raiseClick()
		{
			if (Click != null)
				Click(this, EventArgs.Empty);
		}

		internal void raiseKeyDown(KeyEventArgs e)
		{
			if (KeyDown != null)
				KeyDown(this, e);
		}

		internal void raiseKeyPress(KeyPressEventArgs e)
		{
			if (KeyPress != null)
				KeyPress(this, e);
		}

		internal void hotRow(int rowIndex)
		{
			int h = rowIndex >= 0 && rowIndex < m_display.Count ? m_display[rowIndex] : InvalidRowHandle;
			if (h == m_hotRow)
				return;
			if (m_hotRow != InvalidRowHandle)
				OnRowMouseLeave(m_hotRow);
			m_hotRow = h;
			if (h != InvalidRowHandle)
				OnRowMouseEnter(h);
		}

		internal void headerMenu(Point point)
		{
			if (!m_optionsMenu.EnableColumnMenu || ShowGridMenu == null)
				return;
			ShowGridMenu(this, new GridMenuEventArgs(GridMenuType.Column, point));
		}

		/// <summary>The person is dragging a column edge: the column keeps the width given.</summary>
		internal void userResized(DataGridViewColumn dc)
		{
			((GridColumn)dc.Tag).m_width = dc.Width;
			m_userSizing = true;
		}

		/// <summary>The person dropped a column header onto the place of the column shown at position target.</summary>
		internal void userMovedColumn(GridColumn col, int target)
		{
			GridTable t = table;
			foreach (DataGridViewColumn dc in t.Columns)
				if (dc.DisplayIndex == target)
				{
					col.VisibleIndex = ((GridColumn)dc.Tag).VisibleIndex;
					break;
				}
			if (ColumnChanged != null)
				ColumnChanged(this, EventArgs.Empty);
			if (DragObjectDrop != null)
				DragObjectDrop(this, new DragObjectDropEventArgs());
		}

		/// <summary>After a mouse release: finish a column resize the person made.</summary>
		internal void userLayoutDone()
		{
			if (m_userSizing)
			{
				m_userSizing = false;
				if (ColumnChanged != null)
					ColumnChanged(this, EventArgs.Empty);
				EndColumnSizing();
				layoutChanged();
			}
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
	/// <summary>What lies under a point of the grid.</summary>
	public class GridHitInfo
	{
		internal bool m_inRow;
		internal bool m_inRowCell;
		internal int m_rowHandle;

		/// <summary>Over a row, group rows included.</summary>
		public bool InRow { get { return m_inRow; } }

		/// <summary>Over a cell of a data row.</summary>
		public bool InRowCell { get { return m_inRowCell; } }

		public int RowHandle { get { return m_rowHandle; } }
	}
}
