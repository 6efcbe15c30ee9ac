/*
 * Shows the labels dialog for the active view in a close-only dialog. After it closes, the
 * selected details pane of the active view component is refreshed if labels changed. The log entry
 * is written only in that case, so closing without changes, or without a view component, logs
 * nothing.
 */
using com.elrevia.tormelin.gui.model;
using TormeLinDesktop = com.elrevia.tormelin.gui.model.TormeLinDesktop;

namespace com.elrevia.tormelin.gui.model.action {
	using TormeLinDesktop = com.elrevia.tormelin.gui.model.TormeLinDesktop;
	using TormeLinLogger = com.elrevia.tormelin.gui.model.TormeLinLogger;
	
	using View = com.tormelin.View;
	
	/// <summary>Operation that shows the View Labels Wizard.</summary>
	public class ViewLabelsOp:com.elrevia.tormelin.gui.model.action.DesktopOperation
	{
		/// <summary>Performs the action for this operation.</summary>
		/// <param name="desktop">the desktop.
		/// </param>
		public override void  performDesktopAction(TormeLinDesktop desktop, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			com.tormelin.View view = desktop.getActiveView();
			
			if (view != null)
			{
				// The view must be set before the dialog is shown; isLabelsChanged is read only
				// after showClose returns.
				ViewLabelsComponent component = new ViewLabelsComponent();
				
				component.setView(view);
				
				m_context.showClose(component, desktop, Res.getString(ResIDs.VIEW_LABELS_DIALOG_TITLE));

                if (component.isLabelsChanged())
                {
                    // Refresh the details pane

                    com.elrevia.tormelin.gui.model.ViewComponent vc = desktop.getActiveViewComponent();

                    if (vc != null)
                    {
                        vc.refreshDetailsPane(vc.getSelectedDetailsPane());
                        TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(this.getID()).append(" ").append(((com.tormelin.TypedResource) view).getDisplayName()).ToString());
                    }
                }
			}
		}
		
		/// <summary>Returns true if operation is enabled, false otherwise.</summary>
		public override bool isEnabled(TormeLinDesktop desktop, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			return desktop.getActiveView() != null;
		}
		
		/// <summary>Returns the id of this operation.</summary>
		public override System.String getID()
		{
			return "tormelin.view.labels";
		}
	}
}
