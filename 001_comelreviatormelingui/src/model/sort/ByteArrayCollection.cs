namespace com.elrevia.tormelin.gui.model.sort
{
    using System.Runtime.CompilerServices;


    using com.tormelin;
    using java.lang;
    public class ByteArrayCollection : com.elrevia.tormelin.gui.model.sort.PropertySortCollection
    {
        private sbyte[][] m_dest;
        private bool m_ascending;

        public override int compareDest(int x, int y)
        {
            ByteArrayCollection _this = this;
            if (m_ascending)
                return _this.compare(m_dest[x], m_dest[y]);
            return _this.compare(m_dest[y], m_dest[x]);
        }
        /// <summary>
        /// A shorter array always sorts first, whatever its contents. Arrays of equal length
        /// compare signed bytes, so -1 sorts before 0.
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
