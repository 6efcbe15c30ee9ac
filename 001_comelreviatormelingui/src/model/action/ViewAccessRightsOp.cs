using TormeLinDesktop = com.elrevia.tormelin.gui.model.TormeLinDesktop;

namespace com.elrevia.tormelin.gui.model.action {
	/// <summary>Operation that shows a Access Rights Viewer.</summary>
	public class ViewAccessRightsOp:com.elrevia.tormelin.gui.model.action.DesktopOperation
	{
		/// <summary>Performs the action for this operation.</summary>
		/// <param name="desktop">the desktop.
		/// </param>
		public override void  performDesktopAction(TormeLinDesktop desktop, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			// The view is read once, so the dialog and the log entry both refer to the same view
			// even if the active view changes meanwhile.
			com.tormelin.View view = desktop.getActiveView();
			
			if (view != null)
			{
				m_context.showAccessRightsViewer(desktop, view, view.getServer());
				
				TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(this.getID()).append(" ").append(((com.tormelin.TypedResource) view).getDisplayName()).ToString());
			}
		}
		
		/// <summary>Returns true if operation is enabled, false otherwise.</summary>
		public override bool isEnabled(TormeLinDesktop desktop, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			// Enabled whenever a view is active, with no check on the user's rights.
			return desktop.getActiveView() != null;
		}
		
		/// <summary>Returns the id of this operation.</summary>
		public override System.String getID()
		{
			return "tormelin.view.accessrights";
		}
	}
}
