/*
 * Receives item model events: a property's new value, a restricted list of allowed values, and
 * whether a property is enabled.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface ItemModelListener {
        void propertyChanged(Property prop, Object value);
        void limitValues(Property prop, Object[] values);
        void enableProperty(Property prop, bool enable);
    }
}
