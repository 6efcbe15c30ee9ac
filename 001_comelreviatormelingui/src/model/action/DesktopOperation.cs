namespace com.elrevia.tormelin.gui.model.action
{
	/**
	 * Describes an Operation that can potentially affect all open
	 * TormeLinDesktop.
	 */
	public abstract class DesktopOperation : Operation
	{
		/**
		 * Subclasses are to perform the logic of the operation, providing
		 * the desktop that owns the action.
		 * @param desktop The desktop.
		 * @param handler The error handler.
		 */
		public abstract void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler);

		/**
		 * Determine if this operation is enabled, providing the desktop that owns the action associated with this
		 * operation. Return true if the operation should be enabled
		 * (callable) and false if it should be disabled.
		 * @param desktop The desktop.
		 * @param handler The error handler.
		 * @return True if this operation is enabled.
		 */
		public abstract bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler);

		/**
		 * @see Operation#performAction(Object,ErrorHandler)
		 */
		public override void performAction(object source, ErrorHandler handler)
		{
			// Any source that is not a desktop is silently ignored.
			if (source is TormeLinDesktop)
			{
				performDesktopAction((TormeLinDesktop)source, handler);
			}
		}

		/**
		 * @see Operation#isEnabled(Object,ErrorHandler)
		 */
		public override bool isEnabled(object source, ErrorHandler handler)
		{
			if (source is TormeLinDesktop)
			{
				return isEnabled((TormeLinDesktop)source, handler);
			}
			// Disabled for any source that is not a desktop.
			return false;
		}

		/**
		 * This kind of operation should restore editor focus.
		 * @return true
		 */
		public override bool keepFocus()
		{
			// Returning true asks for editor focus to be restored after the operation runs.
			return true;
		}
	}
}
