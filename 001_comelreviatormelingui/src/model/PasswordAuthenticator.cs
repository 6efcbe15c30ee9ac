/*
 * Produces a PasswordAuthentication from the details held in a PasswordAuthenticatorContext.
 */
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    public interface PasswordAuthenticator {
        PasswordAuthentication getPasswordAuthentication(PasswordAuthenticatorContext context);
    }
}
