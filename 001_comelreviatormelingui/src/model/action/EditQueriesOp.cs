using System;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Edit queries operation.
	/// </summary>
    public class EditQueriesOp : Operation
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditQueriesOp() : base()
        {
        }

		/// <summary>
		/// The getID() method returns this operation's unique ID. See ActionManager.getOp(String opID) for more info.
		/// </summary>
		/// <returns>The unique ID for this operation.</returns>
        public override String getID()
        {
            // This string is the key the operation is known by, so renaming it changes which
            // requests reach this operation.
            return "tormelin.itemlist.editqueries";
        }

		/// <summary>
		/// Performs this operation in response to the user's request.
		/// </summary>
		/// <param name="source">Calling source.</param>
		/// <param name="handler">For displaying error messages.</param>
        public override void performAction(System.Object source, ErrorHandler handler)
        {
            // A null source does nothing and logs nothing.
            if (source == null)
                return;

            if (source is IFilteredItems)
            {
                // The dialog is shown before the filter is read, so the logged name is the one in
                // place after the dialog closes.
                this.m_context.showEditQueriesDialog(source);
                // With no filter set, nothing is logged, which avoids calling getName on null.
                if (((IFilteredItems)source).getFilter() != null)
                    TormeLinLogger.getDefaultLogger().logMessage(
                        this.getID() + " " + ((IFilteredItems)source).getFilter().getName());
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
            // Enabled exactly when performAction would act, so a menu entry is never enabled and
            // then silently ignored.
            if (source == null)
                return false;
            else
                return (source is IFilteredItems);
        }
    }
}
