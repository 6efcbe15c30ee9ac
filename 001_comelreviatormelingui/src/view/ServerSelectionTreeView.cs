/*
 * Labels and classifies the nodes of a server and project selection tree: a ServerInfo shows its
 * description and a Project its name, and the node types are the two marker objects below.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.view
{
	public class ServerSelectionTreeView : TreeNodeView
	{
		private const String EMPTY_STRING = "";
		
		public static readonly Object SERVER_TYPE = new Object();
		public static readonly Object PROJECT_TYPE = new Object();
		
		public ServerSelectionTreeView()
		{
		}
		
		public virtual System.String getText(Object userObject)
		{
			if (userObject is ServerInfo)
				return ((ServerInfo) userObject).getDescription();
			if (userObject is Project)
				return ((Project) userObject).getName();
			
			if (userObject == null)
				return EMPTY_STRING;
			
			return userObject.ToString();
		}
		
		public virtual bool isBold(Object userObject)
		{
			return false;
		}
		
		public virtual Object getNodeType(Object userObject)
		{
			if (userObject is ServerInfo)
				return SERVER_TYPE;
			// A Server object is also classed SERVER_TYPE, though getText gives it no special
			// label and falls back to ToString.
			if (userObject is Server)
				return SERVER_TYPE;
			if (userObject is Project)
				return PROJECT_TYPE;
			
			return null;
		}
	}
}
