/*
 * Pairs an ElementAttribute with a flag saying whether it is required; both are fixed at
 * construction.
 */
namespace com.elrevia.tormelin.gui.model.customVCM {
    public class ElementAttributeInfo {
        private ElementAttribute m_attrib;
        private bool m_required;
        public ElementAttributeInfo(ElementAttribute attrib, bool required) {
            m_attrib = attrib;
            m_required = required;
        }

	    public virtual ElementAttribute getAttrib() {
		    return m_attrib;
	    }

	    public virtual bool isRequired() {
		    return m_required;
	    }
    }
}
