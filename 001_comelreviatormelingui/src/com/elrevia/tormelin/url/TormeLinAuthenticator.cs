/*
 * Asks for password credentials for a given server and username, and returns them as a
 * PasswordAuthentication.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.url {
    /**@\*promote\**/
    public interface TormeLinAuthenticator {
        PasswordAuthentication requestPasswordAuthentication(ServerInfo server, String username);
    }
}
