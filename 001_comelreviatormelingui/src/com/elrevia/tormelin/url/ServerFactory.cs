/*
 * Builds a Server from a username, the password as characters, and server info.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.url {
	/**@\*promote\**/
	public interface ServerFactory {
		Server getServer(String username, char[] password, ServerInfo serverInfo);
	}
}
