/*
 * Names one kind of element in the element definitions; ElementInfo matches XML tag names against
 * ToString and writes getName into serialized tags.
 */
namespace com.elrevia.tormelin.gui.model.customVCM
{
    using System;

    using java.lang;
    using System = global::System;
    using java.text;
    using java.util;
    /// <summary>
    /// Models the valid elements within custom vcm definition file
    /// </summary>
    public class ElementType
    {
        private System.String m_typeName;

        public ElementType(System.String typeName)
        {
            m_typeName = null;
            m_typeName = System.String.Copy(typeName);
        }
        
        public override System.String ToString()
        {
            return m_typeName;
        }
        public virtual System.String getName()
        {
            return m_typeName;
        }
        /// <summary>
        /// Equality is reference identity, so two instances built from the same name are different
        /// types.
        /// </summary>
        public override bool Equals(System.Object o)
        {
            return o == this;
        }
    }
}
