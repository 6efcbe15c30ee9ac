using System;
using com.tormelin;
using static com.tormelin.Filter;

namespace com.elrevia.tormelin.gui.model.sort
{
	/// <summary>
	/// Holds one sort level's values in an array parallel to the rows of the source list.
	/// </summary>
	public abstract class PropertySortCollection
	{
		private ViewMemberList m_list;
		private Grouping m_info;
		private Property m_prop;
		
		public PropertySortCollection(ViewMemberList source, Grouping info, Property prop)
		{
			m_list = source;
			m_info = info;
			m_prop = prop;
		}
		
		public virtual Grouping getGrouping()
		{
			return m_info;
		}
		
		public virtual Property getProperty()
		{
			return m_prop;
		}

		// returns the group heading for the value at this index.
		public virtual String getGroupName(int index)
		{
			object[] txt = new object[2];
			txt[0] = SDKDisplayNames.getPropertyDisplayName(m_prop);
			txt[1] = getValueDisplay(index);
			return Res.formatKey(ResIDs.GROUP_NAME, txt);
		}
		
		// returns the String representation for this collection
		public virtual String getValueDisplay(int index)
		{
			// Reads from the list by row index, so the list must have been reordered with the same
			// map as this collection.
			return SDKDisplayNames.getDisplayValue(m_list.getAt(index), m_prop);
		}
		
		// returns whether or not the value of the property is the same as the neighbor
		// in the list.
		public virtual bool sameForGrouping(int index)
		{
			return (compareDest(index, index - 1) == 0);
		}
		
		/*
		*	Override the following functionality
		*/
		public abstract int compareDest(int x, int y);
		/// <summary>
		/// map[i] is the old row index that moves to row i.
		/// </summary>
		public abstract void reorder(java.lang.Integer[] map);
	}
}
