/*
 * Base for a named attribute: subclasses decide how values are validated, parsed from strings and
 * serialized to them, and whether the attribute is stored as an element attribute. The name is
 * copied at construction, and a null name makes string.Copy throw.
 */
namespace com.elrevia.tormelin.gui.model.customVCM {
    using java.lang;

    public abstract class ElementAttribute {
        private string m_attribName;
        public ElementAttribute(string attribName) {
            m_attribName = null;
            m_attribName = string.Copy(attribName);
        }

        public abstract bool storeAsElementAttribute();

        public abstract void validateValue(object value);

        public abstract object parse(string value);

        public abstract string serialize(object value);

        public override string ToString() {
            return m_attribName;
        }

        public virtual string getName() {
            return m_attribName;
        }

        /// <summary>
        /// Equality is identity, so two instances with the same name are unequal; GetHashCode keeps
        /// its default, which agrees with this.
        /// </summary>
        public override bool Equals(object o) {
            return o == this;
        }
    }
}
