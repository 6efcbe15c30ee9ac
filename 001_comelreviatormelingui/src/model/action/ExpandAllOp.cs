using System;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Expand all operation.
	/// </summary>
	public class ExpandAllOp : Operation
	{
		/// <summary>
		/// The getID() method returns this operation's unique ID. See ActionManager.getOp(String opID) for more info.
		/// </summary>
		/// <returns>The unique ID for this operation.</returns>
        public override System.String getID()
        {
            // This string is the key the operation is known by, so renaming it changes which
            // requests reach this operation.
            return "tormelin.expandall";
        }

		/// <summary>
		/// Performs this operation in response to the user's request.
		/// </summary>
		/// <param name="source">Calling source.</param>
		/// <param name="handler">For displaying error messages.</param>
		public override void performAction(System.Object source, ErrorHandler handler)
		{
            // Any other source, including null, is ignored and nothing is logged.
            if (source is ICollapsable)
            {
                ((ICollapsable)source).expandAll();
                TormeLinLogger.getDefaultLogger().logMessage(getID());
            }
		}

		/// <summary>
		/// Queries this operation to determine if it is enabled.
		/// </summary>
		/// <param name="source">Calling source of this operation.</param>
		/// <param name="handler">UI adapter that may be used to provide feedback, like busy icons, etc.</param>
		/// <returns>Whether or not this operation is enabled.</returns>
		public override bool isEnabled(System.Object source, ErrorHandler handler)
		{
			// The null test is redundant with the is test but harmless; the tree itself decides
			// whether expanding all is possible.
			if ((source != null) && (source is ICollapsable))
                return ((ICollapsable)source).canExpandAll();
            else
                return false;
		}
	}
}
