/*
 * A control bound to one option key that gets and sets its string value and can take focus.
 */
using System;

namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface PersonalOptionControl {
        String getOptionKey();
        String getOptionValue();
        void setOptionValue(String val);
        void requestFocus();
    }
}
