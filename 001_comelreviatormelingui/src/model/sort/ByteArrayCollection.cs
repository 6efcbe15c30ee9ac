/*
 * Byte-array sort key per row: the constructor reads each row's value into m_dest, compareDest
 * compares two rows by those cached keys in the chosen direction, and reorder permutes the cache
 * to match a new row order.
 */
namespace com.elrevia.tormelin.gui.model.sort
{
    using System.Runtime.CompilerServices;


    using com.tormelin;
    using java.lang;
    using System = global::System;
    public class ByteArrayCollection : com.elrevia.tormelin.gui.model.sort.PropertySortCollection
    {
        private sbyte[][] m_dest;
        private bool m_ascending;

        /// <summary>
        /// A missing value, or one that cannot be read, is kept as an empty array.
        /// </summary>
        public ByteArrayCollection(ViewMemberList list, com.tormelin.Filter.Grouping info, Property prop) : base(list, info, prop)
        {
            m_ascending = info.isAscending();
            int len = list.size();
            m_dest = new sbyte[len][];
            for (int i = 0; i < len; i++)
            {
                sbyte[] val = null;
                try
                {
                    val = ((TypedResource) list.getAt(i)).getByteArrayValue(prop);
                }
                catch (System.Exception)
                {
                }
                m_dest[i] = (val == null) ? new sbyte[0] : val;
            }
        }

        /// <summary>
        /// map[i] is the old index of the row now at position i; with map {2, 0, 1} the new cache
        /// holds old rows 2, 0, 1.
        /// </summary>
        public override void  reorder(Integer[] map)
        {
            sbyte[][] new_dest = new sbyte[map.Length][];
            for (int i = 0; i < map.Length; i++)
                new_dest[i] = m_dest[map[i].intValue()];
            m_dest = new_dest;
        }

        /// <summary>
        /// Descending order just swaps the arguments.
        /// </summary>
        public override int compareDest(int x, int y)
        {
            if (m_ascending)
                return compare(m_dest[x], m_dest[y]);
            return compare(m_dest[y], m_dest[x]);
        }
        /// <summary>
        /// Length decides first, so {5} sorts before {1, 2}; equal lengths compare byte by byte as
        /// signed values, so -1 sorts before 1.
        /// </summary>
        private int compare(sbyte[] x, sbyte[] y)
        {
            if (x.Length > y.Length)
                return 1;
            if (x.Length < y.Length)
                return - 1;
            for (int i = 0; i < x.Length; i++)
            {
                if (x[i] > y[i])
                    return 1;
                if (x[i] < y[i])
                    return - 1;
            }
            return 0;
        }
    }
}
