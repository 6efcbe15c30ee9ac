/*
 * Builds a tree by creating nodes from user objects and attaching child nodes to parent nodes.
 */
using System;

namespace com.elrevia.tormelin.gui.model {
	/**@\*promote\**/
	public interface TreeBuilder {
		Object createNode(Object userObject);
		void addChild(Object parentNode, Object childNode);
	}
}
