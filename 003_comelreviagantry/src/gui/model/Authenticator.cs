/*
 * Declares an operation that returns an Authentication from a title, a username and a boolean
 * flag.
 */
namespace com.elrevia.gantry.gui.model {
    public interface Authenticator {
        Authentication getAuthentication(string title, string username, bool setCredentials);
    }
}
