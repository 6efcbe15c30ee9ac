/*
 * Turns any object into display text.
 */
using System;

namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface StringView {
        String getText(Object o);
    }
}
