/*
 * Gives the display name and the node kind for a tree of projects, views and folders; getNodeType
 * returns one of the string constants below, and both methods fall through to a default for any
 * other object.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.view
{
	public class ProjectViewFolderTreeView : TreeNodeView
	{
		
		private const String EMPTY_STRING = "";
		
		// nodes
		public const String PROJECT_NODE = "project";
		public const String VIEW_NODE = "view";
		public const String BLOCKED_VIEW_NODE = "blocked view";
		public const String FOLDER_NODE = "folder";

		public virtual String getText(Object userObject)
		{
			if (userObject == null)
				return EMPTY_STRING;
			
			if (userObject is Project)
				return ((Project) userObject).getName();
			
			if (userObject is View)
				return ((View) userObject).getName();
			
			if (userObject is Folder)
				return ((Folder) userObject).getName();
			
			return userObject.ToString();
		}
		
		public virtual bool isBold(Object userObject)
		{
			return false;
		}
		
		public virtual Object getNodeType(Object userObject)
		{
			if (userObject == null)
				return null;
			
			if (userObject is Project)
				return PROJECT_NODE;
			
			if (userObject is View)
			{
				View view = (View) userObject;
				// -1 id is signified as a blocked view
				if (view.getID() == - 1 || !view.isAccessible())
					return BLOCKED_VIEW_NODE;
				else
					return VIEW_NODE;
			}
			
			if (userObject is Folder)
				return FOLDER_NODE;
			
			return null;
		}
	}
}
