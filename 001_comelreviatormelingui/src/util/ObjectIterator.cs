/*
 * Untyped iterator: check hasNext before each call to next, which returns an Object.
 */
using System;
namespace com.elrevia.tormelin.gui.util {
	/**@\*promote\**/
	public interface ObjectIterator {
		bool hasNext();
		Object next();
	}
}
