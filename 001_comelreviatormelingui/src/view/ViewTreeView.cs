using System;

namespace com.elrevia.tormelin.gui.view
{
	/// <summary>
	/// Provides a View tree.
	/// </summary>
	public class ViewTreeView : TreeNodeView
	{
		// Constants
		//--------------------------------------------------------------------
		private const string EMPTY_STRING = "";

		/// <summary> Used as a node type. </summary>
		public const String VIEW_NODE = "view";

		/// <summary> Used as a node type. </summary>
		public const String BLOCKED_VIEW_NODE = "blocked view";


		//--------------------------------------------------------------------
		// ViewTreeView implementation
		//--------------------------------------------------------------------
		/// <summary>
		/// Returns the text to put in the tree node based on the
		/// type and data of the node.
		/// </summary>
		/// <param name="userObject">user object</param>
		/// <returns> the text to put in the tree node </returns>
		public virtual string getText(object userObject)
		{
			// A null node gets an empty label rather than an exception, so empty tree cells are
			// allowed.
			if (userObject == null)
				return EMPTY_STRING;

			if (userObject is com.tormelin.View)
				return ((com.tormelin.View)userObject).getName();

			// Any other object is labelled by its own ToString.
			return userObject.ToString();

		}


		/// <summary>
		/// Returns whether or not a node with this data should be displayed in bold.
		/// </summary>
		public virtual bool isBold(object userObject)
		{
			return false;
		}


		/// <summary>
		/// Returns the object that this cell renderer uses to figure out which icon to show.
		/// Return null for no icon shown.
		/// </summary>
		public virtual object getNodeType(object userObject)
		{
			if (userObject == null)
			{
				return null;
			}
			else if (userObject is com.tormelin.View)
			{
				com.tormelin.View view = (com.tormelin.View)userObject;
				// An ID of -1 or an inaccessible view gets the blocked icon; both checks lead to
				// the same type.
				if ((view.getID() == -1) ||
					!view.isAccessible())
				{
					return BLOCKED_VIEW_NODE;
				}
				else
				{
					return VIEW_NODE;
				}
			}
			// Objects that are not views show no icon.
			return null;
		}

	}
}
