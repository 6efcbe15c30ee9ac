/*
 * Turns child folder entries, given as path strings, files or other objects, into tree node labels
 * that are never bold and have no node type.
 */
namespace com.elrevia.tormelin.gui.view {
	public class ChildFoldersTreeView : TreeNodeView {
		const string EMPTY_STRING = "";
		public ChildFoldersTreeView() {}


	public virtual string getText(object userObject)
	{
		// Keeps the text after the last separator, so "a/b/c" with '/' gives "c". With no
		// separator LastIndexOf returns -1, so the whole string is kept.
		if (userObject is string) return ((string)userObject).Substring(((string)userObject).LastIndexOf(java.io.File.separatorChar) + 1);

		if (userObject is java.io.File)
			return ((java.io.File)userObject).getName();

		return userObject.ToString();
	}

	public virtual bool isBold(object userObject) => false;

	public virtual object getNodeType(object userObject) => null;
	}
}
