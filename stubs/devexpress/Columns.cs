// Stand-in for the third-party grid's columns (DevExpress.XtraGrid.Columns): a column bound to one
// field of the data source, with its place, width, grouping and sorting, and the column list.
using System;
using System.Collections;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
	[Flags]
	public enum ColumnOptions
	{
		AllowFocus = 1,
		AllowGroup = 2,
		AllowPress = 4,
		CanAutoSize = 8,
		CanGrouped = 16,
		CanMoved = 32,
		ShowInCustomizationForm = 64
	}

	public class GridColumn
	{
		internal GridView m_view;
		internal PropertyDescriptor m_descriptor;
		internal int m_absoluteIndex;
		internal int m_visibleIndex = -1;
		internal int m_groupIndex = -1;
		internal int m_sortIndex = -1;
		private ColumnSortOrder m_sortOrder = ColumnSortOrder.Ascending;
		private ColumnOptions m_options = (ColumnOptions)127;
		internal int m_width = 75;

		internal GridColumn(GridView view, PropertyDescriptor pd, int absoluteIndex)
		{
			m_view = view;
			m_descriptor = pd;
			m_absoluteIndex = absoluteIndex;
		}

		internal string Caption
		{
			get { return m_descriptor.DisplayName; }
		}

		/// <summary>Position in the source's column list; cells are read with it.</summary>
		public int AbsoluteIndex { get { return m_absoluteIndex; } }

		/// <summary>Place among the shown columns, -1 when hidden. Shown columns are numbered 0..n-1.</summary>
		public int VisibleIndex
		{
			get { return m_visibleIndex; }
			set { m_view.Columns.place(this, value, 0); }
		}

		/// <summary>Level of grouping on this column, -1 when not grouped. Levels are numbered 0..n-1.</summary>
		public int GroupIndex
		{
			get { return m_groupIndex; }
			set { m_view.Columns.place(this, value, 1); }
		}

		/// <summary>Rank among the sorted columns, -1 when not sorted. Ranks are numbered 0..n-1.</summary>
		public int SortIndex
		{
			get { return m_sortIndex; }
			set { m_view.Columns.place(this, value, 2); }
		}

		public ColumnSortOrder SortOrder
		{
			get { return m_sortOrder; }
			set { m_sortOrder = value; m_view.rowsChanged(); }
		}

		public ColumnOptions Options
		{
			get { return m_options; }
			set { m_options = value; m_view.layoutChanged(); }
		}

		public int Width
		{
			get { return m_width; }
			set { m_width = value; m_view.layoutChanged(); }
		}

		/// <summary>Width on screen; 0 for a column not shown.</summary>
		public int VisibleWidth
		{
			get { return m_view.visibleWidth(this); }
		}
	}

	public class GridColumnCollection : CollectionBase
	{
		private readonly GridView m_view;

		internal GridColumnCollection(GridView view)
		{
			m_view = view;
		}

		public GridColumn this[int index]
		{
			get { return (GridColumn)List[index]; }
		}

		internal void add(GridColumn col)
		{
			InnerList.Add(col);
		}

		internal void clear()
		{
			InnerList.Clear();
		}

		private static int get(GridColumn c, int kind)
		{
			return kind == 0 ? c.m_visibleIndex : kind == 1 ? c.m_groupIndex : c.m_sortIndex;
		}

		private static void set(GridColumn c, int kind, int value)
		{
			if (kind == 0) c.m_visibleIndex = value;
			else if (kind == 1) c.m_groupIndex = value;
			else c.m_sortIndex = value;
		}

		/// <summary>
		/// Puts col at the given rank of one numbering (0 visible, 1 group, 2 sort), or takes it out
		/// of that numbering for a negative rank, and renumbers the others 0..n-1 in their order.
		/// </summary>
		internal void place(GridColumn col, int rank, int kind)
		{
			ArrayList ranked = new ArrayList();
			foreach (GridColumn c in InnerList)
				if (c != col && get(c, kind) >= 0)
					ranked.Add(c);
			ranked.Sort(new RankComparer(kind));
			set(col, kind, -1);
			if (rank >= 0)
				ranked.Insert(Math.Min(rank, ranked.Count), col);
			for (int i = 0; i < ranked.Count; i++)
				set((GridColumn)ranked[i], kind, i);
			if (kind == 0)
				m_view.layoutChanged();
			else
				m_view.rowsChanged();
		}

		/// <summary>The columns that take part in one numbering, in its order.</summary>
		internal ArrayList ranked(int kind)
		{
			ArrayList ranked = new ArrayList();
			foreach (GridColumn c in InnerList)
				if (get(c, kind) >= 0)
					ranked.Add(c);
			ranked.Sort(new RankComparer(kind));
			return ranked;
		}

		private class RankComparer : IComparer
		{
			private readonly int m_kind;

			public RankComparer(int kind)
			{
				m_kind = kind;
			}

			public int Compare(object a, object b)
			{
				return get((GridColumn)a, m_kind).CompareTo(get((GridColumn)b, m_kind));
			}
		}
	}
}
