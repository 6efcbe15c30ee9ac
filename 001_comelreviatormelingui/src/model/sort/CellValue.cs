/*
 * Pairs a sort value with its display text: ToString returns the display, while equality and
 * hashing use only the wrapped value, and the array subclasses override both.
 */
namespace com.elrevia.tormelin.gui.model.sort
{
    using System.Runtime.CompilerServices;

    using System;
    using com.elrevia.tormelin.gui.model.sort;
    using com.tormelin;

    using java.lang;
    using System = global::System;
    /// <summary>
    /// This class wraps around objects with a display string.
    /// Its purpose is to be an 'exterior' sort value.
    /// </summary>
    public class CellValue
    {
        /// <summary>
        /// Public so the array subclasses can read the raw value for their own comparisons.
        /// </summary>
        public System.Object m_val;
        private System.String m_display;

        public CellValue(System.Object val, System.String display)
        {
            m_val = null;
            m_display = null;

            m_val = val;
            m_display = display;
        }
        public override System.String ToString()
        {
            return m_display;
        }
        /// <summary>
        /// The first test compares the argument itself with m_val by reference; otherwise two
        /// CellValues match when their wrapped values are Equal, and display text is ignored.
        /// </summary>
        public override bool Equals(System.Object o)
        {
            if (o == m_val)
                return true;
            if (o == null || m_val == null)
                return false;
            if (o is CellValue)
            {
                CellValue cv = (CellValue) o;
                return m_val.Equals(cv.m_val);
            }
            return false;
        }
        public override int GetHashCode()
        {
            if (m_val == null)
                return 0;
            System.Object o = m_val;
            return (o is System.String)?((System.String) o).GetHashCode():o.GetHashCode();
        }
    }
}
