// Stand-in for the third-party grid's data layer (DevExpress.Data): the list and sorting
// interfaces the client's grid sources implement, and the sort descriptions the grid hands them.
using System.Collections;
using System.ComponentModel;

namespace DevExpress.Data
{
	public enum ColumnSortOrder { Ascending, Descending }

	/// <summary>A list that describes its own columns and reads a cell by row and column index.</summary>
	public interface IXtraList
	{
		PropertyDescriptorCollection GetColumns();
		object GetRowValue(int rowIndex, int columnIndex);
	}

	/// <summary>A list that keeps its rows in order itself; the grid only tells it the sort wanted.</summary>
	public interface IXtraSortableEx
	{
		bool SupportsSorting { get; }
		bool CanSortColumn(PropertyDescriptor pd);
		SortColumnInfoCollection SortCollection { get; set; }
	}

	public class SortColumnInfo
	{
		private readonly PropertyDescriptor m_pd;
		private readonly ColumnSortOrder m_order;

		public SortColumnInfo(PropertyDescriptor pd, ColumnSortOrder order)
		{
			m_pd = pd;
			m_order = order;
		}

		public PropertyDescriptor PropertyDescriptor { get { return m_pd; } }
		public ColumnSortOrder Order { get { return m_order; } }
	}

	public class SortColumnInfoCollection : ReadOnlyCollectionBase
	{
		public SortColumnInfoCollection(SortColumnInfo[] infos)
		{
			InnerList.AddRange(infos);
		}
	}
}
