/*
 * Resolves URL segments one at a time against a context object, and can hand out a separate
 * resolver for each namespace.
 */
using System;

namespace com.elrevia.tormelin.url {
	/**@\*promote\**/
	public interface Resolver {
		Resolver getResolver(String @namespace);
		Object resolve(Object context, String name, int id, Segment segment, bool lastSegment, bool trailingSlash, java.util.Hashtable queryParams);
	}
}
