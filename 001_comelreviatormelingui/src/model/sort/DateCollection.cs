namespace com.elrevia.tormelin.gui.model.sort
{
    using System.Runtime.CompilerServices;

    using com.elrevia.tormelin.gui.model.sort;
    using com.tormelin;

    using java.lang;
    using System = global::System;
    /// <summary>
    /// Date sort collection.
    /// </summary>
    public class DateCollection : com.elrevia.tormelin.gui.model.sort.PropertySortCollection
    {
        private int[] m_dest;
        private bool m_ascending;

        /// <summary>
        /// Each row's key is its local day number, so dates on the same day compare equal. A
        /// missing date, or one that cannot be read, gets 0.
        /// </summary>
        public DateCollection(ViewMemberList list, com.tormelin.Filter.Grouping info, Property prop) : base(list, info, prop)
        {
            m_ascending = info.isAscending();
            int len = list.size();
            m_dest = new int[len];
            for (int i = 0; i < len; i++)
            {
                int val = 0;
                try
                {
                    val = TimeCollection.getGroupValue(((TypedResource) list.getAt(i)).getDateValue(prop).toDateTime());
                }
                catch (System.Exception)
                {
                }
                m_dest[i] = val;
            }
        }

        /// <summary>
        /// map[i] is the old index that moves to new position i. The result takes map's length.
        /// </summary>
        public override void  reorder(Integer[] map)
        {
            int[] new_dest = new int[map.Length];
            for (int i=0; i<map.Length; i++)
                new_dest[i] = m_dest[map[i].intValue()];
            m_dest = new_dest;
        }
        /// <summary>
        /// Descending order just swaps the operands of the subtraction.
        /// </summary>
        public override int compareDest(int x, int y)
        {
            if (m_ascending)
                return m_dest[x] - m_dest[y];
            return m_dest[y] - m_dest[x];
        }
    }
}
