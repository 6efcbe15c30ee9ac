/*
 * An immutable name and value pair that forms one row of the about table. AboutInfoTableModel's
 * first column shows the name and its second column shows the value.
 */
using com.elrevia.tormelin.gui.util;

namespace com.elrevia.tormelin.gui.model
{
    public class AboutInfo
    {
        private string m_name;
        private string m_value;

        /// <summary>
        /// Either string may be null; the getters return each one unchanged.
        /// </summary>
        public AboutInfo(string name, string value)
        {
            m_name = name;
            m_value = value;
        }

        public virtual string getName()
        {
            return m_name;
        }

        public virtual string getValue()
        {
            return m_value;
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        public new virtual object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        /// <summary>
        /// Returns the object's default string form rather than its name or value.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
