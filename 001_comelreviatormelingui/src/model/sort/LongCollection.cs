/*
 * Keeps one long per list row for a property and compares rows by those values, ascending or
 * descending as the grouping says. The constructor reads the values once in list order, and
 * reorder then moves them into the sorted order so that each index still matches its row.
 */
using System;
using com.tormelin;
using static com.tormelin.Filter;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model.sort
{
	public class LongCollection : PropertySortCollection
	{
		private long[] m_dest;
		private long[] m_scratch;
		private bool m_ascending = true;
		
		public LongCollection(ViewMemberList list, Grouping info, com.tormelin.Property prop) :
			base(list, info, prop)
		{
			m_ascending = info.isAscending();
			int size = list.size();
			m_dest = new long[size];
			m_scratch = new long[size];
			for (int i = 0; i < size; i++) {
				System.Object o = list.getAt(i).getValue(prop);
				long val = 0;
				// Any value that is not a java.lang.Long, null included, leaves 0, so such rows
				// sort together with real zeros.
				try {
					val = ((java.lang.Long)o).longValue();
				} catch (Exception) {
				}
				m_dest[i] = val;
				m_scratch[i] = val;
			}
		}
		
		// applies a new ordering algorithm to the values.
		public override void reorder(java.lang.Integer[] map)
		{
			long[] temp = new long[map.Length];
			for (int i = 0; i < map.Length; i++) {
				// Position i of the new order takes the value of old row map[i]; for example, map
				// {2,0,1} over {5,7,9} gives {9,5,7}.
				temp[i] = m_dest[map[i].intValue()];
			}
			m_dest = temp;
		}
		
		public override int compareDest(int x, int y)
		{
			if (m_ascending) {
				return compare(m_dest[x], m_dest[y]);
			} else {
				return compare(m_dest[y], m_dest[x]);
			}
		}
		
		private int compare(long x, long y)
		{
			if (x > y) {
				return 1;
			} else if (x < y) {
				return -1;
			}
			return 0;
		}
	}
}
