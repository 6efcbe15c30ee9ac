/*
 * Keeps each row's time span for a property and compares rows with the TimeSpan's compareTo,
 * swapping the operands for descending order. reorder moves the stored values to match a sorted
 * list, so indices stay parallel to rows.
 */
using System;
using com.tormelin;
using static com.tormelin.Filter;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model.sort
{
	public class TimeSpanCollection : PropertySortCollection
	{
		private com.tormelin.util.TimeSpan[] m_dest;
		private bool m_ascending = true;
		
		public TimeSpanCollection(ViewMemberList list, Grouping info, com.tormelin.Property prop) :
			base(list, info, prop)
		{
			m_ascending = info.isAscending();
			int size = list.size();
			m_dest = new com.tormelin.util.TimeSpan[size];
			for (int i = 0; i < size; i++) {
				com.tormelin.util.TimeSpan val = null;
				// A row whose read or cast throws gets a zero-tick span and sorts together with
				// real zero durations.
				try {
					Object o = (Object)((TypedResource)list.getAt(i)).getTimeSpanValue(prop);
					val = (com.tormelin.util.TimeSpan)o;
				} catch (Exception) {
					val = com.tormelin.util.TimeSpan.fromTicks(0);
				}
				m_dest[i] = val;
			}
		}
		
		// applies a new ordering algorithm to the values.
		public override void reorder(java.lang.Integer[] map)
		{
			com.tormelin.util.TimeSpan[] temp = new com.tormelin.util.TimeSpan[map.Length];
			// Entry i of the result comes from old row map[i], so map has to hold every old index
			// once for the array to stay parallel with the reordered list.
			for (int i = 0; i < map.Length; i++) {
				temp[i] = m_dest[map[i].intValue()];
			}
			m_dest = temp;
		}
		
		public override int compareDest(int x, int y)
		{
			if (m_ascending) {
				return compare(m_dest[x], m_dest[y]);
			}
			return compare(m_dest[y], m_dest[x]);
		}
		
		private int compare(com.tormelin.util.TimeSpan x, com.tormelin.util.TimeSpan y)
		{
			return x.compareTo(y);
		}
	}
}
