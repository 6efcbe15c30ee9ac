/*
 * Stores each row's date-time as the double from toOATime and sorts rows by that number, ascending
 * or descending. Grouping works by calendar day instead: sameForGrouping checks a row against the
 * one before it through a shared Calendar, so it depends on the rows already being in sorted
 * order. The static getGroupValue gives cell values a whole day number, shifted by the default
 * time zone's raw offset.
 */
using System;
using java.util;
using com.tormelin;
using static com.tormelin.Filter;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model.sort
{
	public class TimeCollection : PropertySortCollection
	{
		private double[] m_dest;
		private bool m_ascending = true;
		private java.util.Calendar m_cal = null;
		private com.tormelin.util.DateTime m_compareDate = null;
		
		public TimeCollection(ViewMemberList list, Grouping info, com.tormelin.Property prop, bool isLast) :
			base(list, info, prop)
		{
			m_ascending = info.isAscending();
			int size = list.size();
			m_dest = new double[size];
			for (int i = 0; i < size; i++) {
				// A row whose value is missing or is not a DateTime keeps 0, so all such rows sort
				// together.
				double val = 0;
				try {
					System.Object o = (System.Object)list.getAt(i).getValue(prop);
					val = ((com.tormelin.util.DateTime)o).toOATime();
				} catch (Exception) {
				}
				m_dest[i] = val;
			}
		}
		
		// returns the local day number used to group this date
		public static int getGroupValue(com.tormelin.util.DateTime d)
		{
			java.util.TimeZone tz = java.util.TimeZone.getDefault();
			long offset = (long)tz.getRawOffset();
			// The raw offset in milliseconds divided by 86,400,000 ms per day gives a fraction of
			// a day; for example, +3,600,000 ms adds about 0.0417 before the int cast cuts the sum
			// down to a whole day number.
			double timeZoneOffset = offset / 86400000.0;
			return (int)(d.toOATime() + timeZoneOffset);
		}
		
		// returns the String representation for this collection
		public override String getValueDisplay(int index)
		{
			// The displayed date is built from the stored double, so it shows the short date of
			// the value used for sorting.
			com.tormelin.util.DateTime d = new com.tormelin.util.DateTime(m_dest[index]);
			return SDKDisplayNames.getShortDateDisplay(d);
		}
		
		override public bool sameForGrouping(int index)
		{
			TimeCollection tc = this;
			double x = m_dest[index];
			double y = m_dest[index - 1];
			return (tc.compareDayOnly(x, y) == 0);
		}
		
		private int compareDayOnly(double x, double y)
		{
			TimeCollection tc = this;
			bool equal = false;
			double diff = (x - y);
			/*
				only values less than two days apart can fall on the same day,
				so for those we compare the day of the year and the year.
			*/
			if (diff > - 2.0 && diff < 2.0) {
				tc.createCalendar();
				m_compareDate = new com.tormelin.util.DateTime(x);
				java.util.Date d = m_compareDate.toJavaDate();
				m_cal.setTime(d);
				int dayOfYear1 = m_cal.get(Calendar.DAY_OF_YEAR);
				int year1 = m_cal.get(Calendar.YEAR);
				// do the y's one
				m_compareDate = new com.tormelin.util.DateTime(y);
				m_cal.setTime(m_compareDate.toJavaDate());
				int dayOfYear2 = m_cal.get(Calendar.DAY_OF_YEAR);
				int year2 = m_cal.get(Calendar.YEAR);
				if (dayOfYear1 == dayOfYear2 && year1 == year2) {
					equal = true;
				}
			} 
			
			if (equal) {
				return 0;
			}
			// Only whether this is 0 matters to sameForGrouping, so the sign here ignores the
			// ascending setting.
			return (x > y) ? 1 : -1;
		}
		
		private void createCalendar()
		{
			// Created on first use and then reused; each comparison replaces its time with
			// setTime.
			if (m_cal == null) {
				m_cal = java.util.Calendar.getInstance();
			}
		}
		
		// applies a new ordering algorithm to the values.
		public override void reorder(java.lang.Integer[] map)
		{
			double[] temp = new double[map.Length];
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
		
		private int compare(double x, double y)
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
