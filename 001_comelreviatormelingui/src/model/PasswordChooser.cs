/*
 * Returns a password string for a given User account.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    public interface PasswordChooser {
        String getPassword(User account);
    }
}
