namespace com.elrevia.tormelin.gui.model.sort
{
    using System.Runtime.CompilerServices;


    using com.tormelin;
    using java.lang;
    public class IntArrayCollection : com.elrevia.tormelin.gui.model.sort.PropertySortCollection
    {
        private int[][] m_dest;
        private bool m_ascending;

        public override int compareDest(int x, int y)
        {
            IntArrayCollection _this = this;
            if (m_ascending)
                return _this.compare(m_dest[x], m_dest[y]);
            return _this.compare(m_dest[y], m_dest[x]);
        }
        /// <summary>
        /// Only length decides the order. Arrays of the same length compare equal whatever their
        /// contents.
        /// </summary>
        private int compare(int[] x, int[] y)
        {
            return x.Length - y.Length;
        }
    }
}
