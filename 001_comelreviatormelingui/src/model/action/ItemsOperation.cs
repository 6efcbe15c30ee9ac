/*
 * An items operation identified only by a string ID.
 */
using System;
namespace com.elrevia.tormelin.gui.model.action {
	/**@\*internalexclude\**/
	public interface ItemsOperation {
		String getID();
	}
}
