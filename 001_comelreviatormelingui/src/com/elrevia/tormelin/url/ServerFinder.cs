/*
 * Maps a repository GUID, through lookup, to an array of strings.
 */
using System;
using com.tormelin.util;

namespace com.elrevia.tormelin.url {
	/**@\*promote\**/
	public interface ServerFinder {
		String[] lookup(GUID respoitoryID);
	}
}
