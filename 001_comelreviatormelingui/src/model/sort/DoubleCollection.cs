/*
 * Numeric sort key per row as a double: DateTime values become numbers through toOATime, other
 * values are taken as java Double, and anything that fails to read leaves 0. compareDest orders
 * rows by these cached keys, and reorder keeps the cache aligned with a new row order.
 */
namespace com.elrevia.tormelin.gui.model.sort
{
    using System.Runtime.CompilerServices;

    using System;
    using com.elrevia.tormelin.gui.model.sort;
    using com.tormelin;
    using com.tormelin.util;
    using java.lang;
    using System = global::System;
    public class DoubleCollection : com.elrevia.tormelin.gui.model.sort.PropertySortCollection
    {
        private double[] m_dest;
        private bool m_ascending;

        public DoubleCollection(ViewMemberList list, com.tormelin.Filter.Grouping info, Property prop) : base(list, info, prop)
        {
            m_ascending = true;

            m_ascending = info.isAscending();
            int len = list.size();
            m_dest = new double[len];
            for (int i = 0; i < len; i++)
            {
                double val = 0;
                try
                {
                    // A null value, or one that is neither DateTime nor Double, throws on the cast
                    // or the doubleValue call and is caught, so the row sorts as 0.
                    System.Object obj = list.getAt(i).getValue(prop);
                    if (obj is com.tormelin.util.DateTime)
                    {
                        com.tormelin.util.DateTime dt = (com.tormelin.util.DateTime) obj;
                        val = dt.toOATime();
                    }
                    else
                    {
                        java.lang.Double d = (java.lang.Double) obj;
                        val = d.doubleValue();
                    }
                }
                catch (System.Exception e)
                {
                }
                m_dest[i] = val;
            }
        }

        public override void  reorder(Integer[] map)
        {
            double[] new_dest = new double[map.Length];
            for (int i=0; i<map.Length; i++)
                new_dest[i] = m_dest[map[i].intValue()];
            m_dest = new_dest;
        }
        /// <summary>
        /// Descending order swaps the arguments instead of negating the result.
        /// </summary>
        public override int compareDest(int x, int y)
        {
            if (m_ascending)
                return compare(m_dest[x], m_dest[y]);
            return compare(m_dest[y], m_dest[x]);
        }
        /// <summary>
        /// NaN compares neither greater nor less, so it returns 0 against any value.
        /// </summary>
        private int compare(double x, double y)
        {
            if (x > y)
                return 1;
            if (x < y)
                return - 1;
            return 0;
        }
    }
}
