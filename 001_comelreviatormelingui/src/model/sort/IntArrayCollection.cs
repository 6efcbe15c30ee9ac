/*
 * Int-array sort key per row, read once in the constructor with unreadable or missing values kept
 * as empty arrays; compareDest compares cached keys in the chosen direction and reorder realigns
 * the cache after rows move.
 */
namespace com.elrevia.tormelin.gui.model.sort
{
    using System.Runtime.CompilerServices;


    using com.tormelin;
    using java.lang;
    using System = global::System;
    public class IntArrayCollection : com.elrevia.tormelin.gui.model.sort.PropertySortCollection
    {
        private int[][] m_dest;
        private bool m_ascending;

        /// <summary>
        /// A missing value, or one that cannot be read, is kept as an empty array.
        /// </summary>
        public IntArrayCollection(ViewMemberList list, com.tormelin.Filter.Grouping info, Property prop) : base(list, info, prop)
        {
            m_ascending = info.isAscending();
            int len = list.size();
            m_dest = new int[len][];
            for (int i = 0; i < len; i++)
            {
                int[] val = null;
                try
                {
                    val = list.getAt(i).getIntegerArrayValue(prop);
                }
                catch (System.Exception)
                {
                }
                m_dest[i] = (val == null) ? new int[0] : val;
            }
        }

        /// <summary>
        /// With map {1, 0}, the two cached keys swap places.
        /// </summary>
        public override void  reorder(Integer[] map)
        {
            int[][] new_dest = new int[map.Length][];
            for (int i = 0; i < map.Length; i++)
                new_dest[i] = m_dest[map[i].intValue()];
            m_dest = new_dest;
        }

        /// <summary>
        /// Descending order swaps the arguments, so shorter arrays come last.
        /// </summary>
        public override int compareDest(int x, int y)
        {
            if (m_ascending)
                return compare(m_dest[x], m_dest[y]);
            return compare(m_dest[y], m_dest[x]);
        }
        /// <summary>
        /// Only length is compared: {9} and {1} compare equal, and {1} sorts before {1, 2} in
        /// ascending order.
        /// </summary>
        private int compare(int[] x, int[] y)
        {
            return x.Length - y.Length;
        }
    }
}
