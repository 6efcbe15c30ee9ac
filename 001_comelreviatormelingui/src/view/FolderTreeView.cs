/*
 * Labels folder tree nodes and sorts each folder into one of five state markers for display.
 * getText and getNodeType both go through getFolder, so any object that is not a Folder gets its
 * ToString text and a null node type. The markers are plain objects compared by reference, so
 * callers must test against these exact static instances.
 */
using System;

namespace com.elrevia.tormelin.gui.view {
	public class FolderTreeView : TreeNodeView {
		const string EMPTY_STRING = "";
		public static readonly Object FOLDER_VISIBLE = new Object();

		public static readonly Object FOLDER_INVISIBLE = new Object();

		public static readonly Object FOLDER_MISSING = new Object();

		public static readonly Object FOLDER_NOT_IN_VIEW = new Object();

		public static readonly Object FOLDER_PATH_OVERRIDDEN = new Object();

		public FolderTreeView() {}


	public virtual string getText(object userObject)
	{
		var f = getFolder(userObject);
		if (f != null) return f.getName();

		// A null object shows as an empty string instead of failing on ToString.
		return userObject == null ? EMPTY_STRING : userObject.ToString();
	}

	public virtual bool isBold(object userObject) => false;

	/// <summary>
	/// The checks run in a fixed order. A new folder reports FOLDER_NOT_IN_VIEW even when it is
	/// hidden or missing on disk, and a missing path wins over an overridden one.
	/// </summary>
	public virtual object getNodeType(object userObject)
	{
		var f = getFolder(userObject);
		if (f != null)
		{
			//Folders not yet in a view still get marked as "New"
			if (f.isNew()) return FOLDER_NOT_IN_VIEW;

			if (f.getEffectiveUserVisible())
			{
				// Only visible folders are checked against the disk. Hidden folders report
				// FOLDER_INVISIBLE without touching the file system.
				java.io.File fo = new java.io.File(f.getPath());

				if (!fo.exists())
					return FOLDER_MISSING;

				bool pathIsOverridden = false;
				string activePath = f.getAlternatePathFragment();
				String defaultPath = f.getDefaultPathFragment();
				// With no alternate fragment, the path counts as not overridden. Otherwise the
				// comparison follows the folder's case rule: a default of "src" against an
				// alternate of "SRC" gives FOLDER_PATH_OVERRIDDEN when file names are case
				// sensitive, and FOLDER_VISIBLE when they are not.
				if (activePath != null)
				{
					if (f.getCaseSensitiveFileNames())
						pathIsOverridden = String.Equals(defaultPath, activePath, StringComparison.Ordinal) == false;
					else
						pathIsOverridden = String.Equals(defaultPath, activePath, StringComparison.OrdinalIgnoreCase) == false;
				}

				if (pathIsOverridden) return FOLDER_PATH_OVERRIDDEN;

				return FOLDER_VISIBLE;
			}
			
				return FOLDER_INVISIBLE;
			
		}
		
		
		return null;

	}

	com.tormelin.Folder getFolder(object userObject)
	{
		if (userObject == null)
			return null;
		if (userObject is com.tormelin.Folder)
		{
			return (com.tormelin.Folder)userObject;
		}
		return null;
	}
	}
}
