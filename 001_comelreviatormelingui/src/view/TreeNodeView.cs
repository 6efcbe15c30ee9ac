/*
 * Gives a tree node's text, bold flag and node type from its user object.
 */
using System;
namespace com.elrevia.tormelin.gui.view {
	/** @\*promote\**/
	public interface TreeNodeView {
		String getText(Object userObject);
		bool isBold(Object userObject);
		Object getNodeType(Object userObject);
	}
}
