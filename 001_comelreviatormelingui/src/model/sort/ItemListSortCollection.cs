using System;
using java.text;
using java.util;
using com.tormelin;
using static com.tormelin.Filter;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model.sort
{
	/*
		ItemListSortCollection is an array of column collections. 
		Each collection creates and manages its own sortable objects.
		Basic Logic:
			- Collections of values are created to match each of the 
			  variables that we want to apply a sort/grouping to.
			  
			- Each item in the list has a matching value for each sorting variable.
			
			- Sortable collections are classes that offer services for sorting these values.
			
			- Each one of these collections implements a method called compareDest which returns
			  a value from -1, 0, 1 depending on which value is greater (0 for equal).
			  
			- The indices passed to the compare methods are the actual rows of the list.
			
			- The first thing that we do is sort the full list according to the sorting information provided by the
			  user. It results in an array of items in order according to those sorting values with groupings intact.
			  
			- Next we access the data collections that were created for each of these variables and reorder their 
			  internal arrays. Since these values are parallel to the stored values above
			  they reorder in the same manner as the stored list.
			
			- Next we create one level of group nodes for each grouping level.
			  
			- For each row, the first level whose value differs from the previous row starts new nodes from that
			  level down. When nothing differs, the count of the current last-level node is incremented.
	*/
	public class ItemListSortCollection
	{
		/// <summary>
		/// Rows are identified by index, so the source list and every column collection must stay
		/// in the same order; createGrouping reorders them all with one map.
		/// </summary>
		private ViewMemberList m_source;
		private static bool m_init;
		private static Collator m_caseSensitive;
		private static Collator m_caseInSensitive;
		private PropertySortCollection[] m_data;
		
		public ItemListSortCollection(ViewMemberList source)
		{
			this.m_source = source;
		}
		
		public virtual ViewMemberList getSource()
		{
			return m_source;
		}
		
		/*
		*  Used to create cell values for non-sortable properties
		*/
		public static CellValue createCellValue(ViewMember item, Grouping info, Property prop)
		{
			// Any failure while reading or converting the value gives an empty display instead of
			// breaking the whole row.
			try {
				return createCellValueImpl(item, info, prop);
			} catch (Exception) {
				return new CellValue(item, "");
			}
		}
		
		private static CellValue createCellValueImpl(ViewMember item, Grouping info, Property prop)
		{
			String display = SDKDisplayNames.getDisplayValue(item, prop);			
			if (prop is BinaryProperty) {	
				return new ByteArrayCellValue(((TypedResource)item).getByteArrayValue(prop), display);
			}
			if (prop is ObjectArrayProperty) {
				return new IntArrayCellValue(((ViewMember)item).getIntegerArrayValue(prop), display);
			}
			if (prop is ObjectProperty || prop is EnumeratedProperty) {
				if (info != null && info.isByTextValue()) {
					return new TextCellValue(display, getCollator(info.isCaseSensitive()), info.isCaseSensitive(), display);
				}
				return new CellValue(((ViewMember)item).getValue(prop), display);
			}
			if (prop is IntegerProperty || prop is DoubleProperty || prop is LongIntegerProperty) {
				return new CellValue(((ViewMember)item).getValue(prop), display);
			}
			if (prop is TextProperty) {
				Collator col = (info == null) ? null : getCollator(info.isCaseSensitive());
				bool caseSens = (info == null) || info.isCaseSensitive();
				return new TextCellValue(display, col, caseSens, display);
			}
			if (prop is DateTimeProperty) {
				// Date-time cells hold the local day number rather than the exact time, so two
				// values on the same calendar day compare equal for grouping.
				return new CellValue(new java.lang.Integer(TimeCollection.getGroupValue((((TypedResource)item).getDateTimeValue(prop)))), display);
			}
			if (prop is DateProperty) {
				return new CellValue(new java.lang.Integer(TimeCollection.getGroupValue((((TypedResource)item).getDateValue(prop)).toDateTime())), display);
			}
			if (prop is TimeSpanProperty) {
				return new CellValue(((TypedResource)item).getTimeSpanValue(prop), display);
			}
			if (prop is com.tormelin.ChangePackage.Type.ProcessItemProperty) {
				Collator col = (info == null) ? null : getCollator(info.isCaseSensitive());
				bool caseSens = (info == null) || info.isCaseSensitive();
				return new TextCellValue(display, col, caseSens, display);
			}		
			// Every property type without a branch above is rejected, which the caller turns into
			// an empty cell.
			throw new java.lang.RuntimeException(Res.formatKey(ResIDs.INVALID_PROPERTY_TYPE, new object[]{new java.lang.Integer(prop.getID())}));
		}
		
		private static Collator getCollator(bool caseSensitive)
		{
			initCollators();
			
			if (!caseSensitive) {
				return m_caseInSensitive;
			}
			return m_caseSensitive;
		}
		
		/// <summary>
		/// The two collators are built on first use and shared by every text cell.
		/// </summary>
		private static void initCollators()
		{
			if (!m_init) {
				m_caseSensitive = L10N.createCollator(true);
				m_caseInSensitive = L10N.createCollator(false);
				m_init = true;
			}
		}

		private static PropertySortCollection createColumn(ViewMemberList source, Grouping info, bool isLast)
		{
			int propID = info.getProperty().getID();
			// The property is looked up on the first row's type, so all rows are taken to share
			// that type; an empty list leaves prop null and ends in the exception below.
			ViewMember item = source.getAt(0);
			Property prop = (item == null) ? null : item.getType().getProperties().find(propID);
			
			if (prop is BinaryProperty) {
				return new ByteArrayCollection(source, info, prop);
			}
			// Target release lists are sorted by their display text, so this test must stay ahead
			// of the general ObjectArrayProperty branch.
			if (prop is Sprint.Type.TargetReleasesProperty || prop is Story.Type.TargetReleasesProperty) {
				return new TextCollection(source, info, prop);
			}
			if (prop is ObjectArrayProperty) {
				return new IntArrayCollection(source, info, prop);
			}
			if (prop is ObjectProperty || prop is EnumeratedProperty) {
				if (info.isByTextValue()) {
					return new TextCollection(source, info, prop);
				}
				return new IntCollection(source, info, prop);
			} 
			if (prop is IntegerProperty) {
				return new IntCollection(source, info, prop);
			}
			if (prop is DoubleProperty) {
				return new DoubleCollection(source, info, prop);
			}
			if (prop is LongIntegerProperty) {
				return new LongCollection(source, info, prop);
			}
			if (prop is TextProperty) {
				return new TextCollection(source, info, prop);
			}
			if (prop is DateTimeProperty) {
				return new TimeCollection(source, info, prop, isLast);
			}
			if (prop is DateProperty) {
				return new DateCollection(source, info, prop);
			}
			if (prop is TimeSpanProperty) {
				return new TimeSpanCollection(source, info, prop); 
			}
			if (prop is ContentProperty) {
				return new TextCollection(source, info, prop);
			}
			if (prop is MapProperty) {
				return new TextCollection(source, info, prop);
			}
			if (prop is com.tormelin.ChangePackage.Type.ProcessItemProperty) {
				return new IntCollection(source, info, prop); 
			}
			// Also reached when prop is null, so the message uses the grouping's ID rather than
			// prop.
			throw new java.lang.RuntimeException(Res.formatKey(ResIDs.INVALID_PROPERTY_TYPE, new object[]{new java.lang.Integer(propID)}));
		}
		
		private int findCollection(Grouping column)
		{
			if (column == null || m_data == null) {
				return -1;
			}
			
			int size = m_data.Length;
			for (int i = 0; i < size; i++) {
				// Matched by reference, so only the exact Grouping objects passed to
				// createGrouping are found.
				if (ReferenceEquals(column, m_data[i].getGrouping())) {
					return i;
				}
			}
			
			return -1;
		}
		
		// get the data for this cell.
		public virtual System.Object getCellValue(int row, Grouping column, Property prop)
		{
			int col = findCollection(column);
			if (col == -1) {
				/*
				*   Since this column is really not part of the set of column
				*	things that we can sort on, we resort to getting the value
				*	directly from the ViewMember.
				*/
				return createCellValue(m_source.getAt(row), column, prop);
			}
			// The cell keeps only row and column, so its display follows the collection's current
			// order.
			return new Cell(this, row, col);
		}
		
		// returns the tree view for the grouping view, return null if none done.
		public virtual GroupNode[] createGrouping(Grouping[] sortInfo)
		{
			GroupNode[] info = null;
			
			if (m_source != null && m_source.size() > 0) {
				// One collection per sort level; the order of sortInfo sets which level breaks
				// ties first.
				m_data = new PropertySortCollection[sortInfo.Length];
				for (int i = 0; i < sortInfo.Length; i++) {
					m_data[i] = createColumn(m_source, sortInfo[i], i == sortInfo.Length - 1);
				}
				
				java.lang.Integer[] map = m_source.sortByIndex(new RowCompare(this));
				// The same map must reorder the source and every collection, or row indices would
				// point at other items.
				m_source.reorder(map);
				for (int i = 0; i < m_data.Length; i++) {
					m_data[i].reorder(map);
				}
				info = makeNodes(sortInfo);
			}
			return info;
		}
		
		/*
		*	We need to go through the sort criteria and find out which ones we actually want
		* 	to look at for group consideration.
		*/
		private GroupNode[] makeNodes(Grouping[] info)
		{
			int gLen = 0;
			
			// Only a leading run of grouping entries forms tree levels; the first plain sort entry
			// ends the run.
			for (int i = 0; i < info.Length; i++) {
				if (info[i].isGroup()) {
					gLen++;
				} else {
					break;
				}
			}
			if (gLen == 0) {
				return null;
			}
			
			Vector nodes = new Vector();
			GroupNode[] treeInfo = new GroupNode[gLen];
			int depth = gLen - 1;
			
			int count = m_source.size();
			for (int row = 0; row < count; row++) {
				// Row 0 always gives 0, so the first row builds a full path from the root.
				int mismatchCol = findMissMatch(row, gLen);
				if (mismatchCol == -1) {
					// Same group at every level as the row above, so the deepest node just counts
					// one more item.
					treeInfo[depth].inc();
					continue;
				}
				// Every level from the first difference down gets a new node; levels above keep
				// their current nodes.
				for (int i = mismatchCol; i < gLen; i++) {
					PropertySortCollection col = m_data[i];
					String name = col.getGroupName(row);
					Property prop = col.getProperty();
					/*
					*	Column Nodes dont have a count
					*
					*	Others carry the count of items they have left end on.
					*	The last column sets its count (depth)
					*/
					object nodeCount = null;
					GroupNode node;
					if (i == depth) {
						node = new GroupNode(name, row, 1, nodeCount, prop);
					} else {
						node = new GroupNode(name, nodeCount, prop);
					}
					if (i != 0 && treeInfo[i - 1] != null) {
						treeInfo[i - 1].addChild(node);
					}
					if (i == 0) {
						nodes.addElement(node);
					}
					// Remembering the newest node per level lets later rows attach children to it.
					treeInfo[i] = node;
				}
			}
			GroupNode[] tree = new GroupNode[nodes.size()];
			nodes.copyInto(tree);
			return tree;
		}

		/*
		*	Given an index and grouping array
		*
		*	Returns: an integer index where an incoherent property was found in 
		*	         the grouping tree.  0 is root -1 means nothing different
		*/
		private int findMissMatch(int index, int depth)
		{
			int mismatch = 0;
			if (index > 0) {
				mismatch = -1;
				for (int i = 0; i < depth; i++) {
					PropertySortCollection col = m_data[i];
					if (col != null) {
						if (!col.sameForGrouping(index)) {
							return i;
						}
					}
				}
			}
			return mismatch;
		}
		
		// a cell whose value is held by one of the sort collections.
		public class Cell
		{
			private int m_row;
			private int m_col;
			private ItemListSortCollection m_owner;
			
			public Cell(ItemListSortCollection owner, int row, int col)
			{
				m_owner = owner;
				m_row = row;
				m_col = col;
			}
			
			public override String ToString()
			{
				return getData().getValueDisplay(m_row);
			}
			
			private PropertySortCollection getData()
			{
				return m_owner.m_data[m_col];
			}
			
			public override bool Equals(System.Object o)
			{
				if (o == null || !(o is Cell)) {
					return false;
				}
				Cell other = (Cell)o;
				if (m_col != other.m_col) {
					return false;
				}
				if (!ReferenceEquals(getData(), other.getData())) {
					return false;
				}
				// Two cells are equal when their rows compare equal in the same collection, which
				// follows its sort direction.
				return getData().compareDest(m_row, other.m_row) == 0;
			}
		}
		
		// compares two rows using each of the sort collections in turn.
		private class RowCompare : SortCompare
		{
			private ItemListSortCollection m_owner;
			
			public RowCompare(ItemListSortCollection owner)
			{
				m_owner = owner;
			}
			
			public virtual int compare(System.Object x, System.Object y)
			{
				int row1 = ((java.lang.Integer)x).intValue();
				int row2 = ((java.lang.Integer)y).intValue();
				// Levels are tried in order; the first non-zero result decides, and 0 means equal
				// on every level.
				for (int i = 0; i < m_owner.m_data.Length; i++) {
					if (m_owner.m_data[i] != null) {
						int result = m_owner.m_data[i].compareDest(row1, row2);
						if (result != 0) {
							return result;
						}
					}
				}
				return 0;
			}
		}
	}
}
