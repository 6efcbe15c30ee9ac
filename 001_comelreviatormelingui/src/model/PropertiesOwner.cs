/*
 * Collects property values by name in a Hashtable, then applies them through update, which reports
 * success, while isModified reports pending changes.
 */
using System;
using com.elrevia.tormelin.gui.util;

namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface PropertiesOwner {
        void setPropertyValue(Object propName, Object value);
        Hashtable getSetValues();
        bool update(bool propsChanged);
        bool isModified();
    }
}
