namespace com.elrevia.tormelin.gui.model.sort
{
    using System.Runtime.CompilerServices;

    using com.elrevia.tormelin.gui.model.sort;
    using com.tormelin;

    using java.lang;
    /// <summary>
    /// Date sort collection.
    /// </summary>
    public class DateCollection : com.elrevia.tormelin.gui.model.sort.PropertySortCollection
    {
        private int[] m_dest;
        private bool m_ascending;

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
