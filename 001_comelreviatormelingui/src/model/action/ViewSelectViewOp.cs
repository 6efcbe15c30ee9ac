/*
 * Lets the user choose a view and shows it either through showView or in place of the active view,
 * depending on what the dialog reports. Dirty embedded editors are saved first and a refusal
 * cancels the command. Editors are closed only after OK.
 */
using com.elrevia.tormelin.gui.model;
using View = com.tormelin.View;
using TormeLinDesktop = com.elrevia.tormelin.gui.model.TormeLinDesktop;
using TormeLinLogger = com.elrevia.tormelin.gui.model.TormeLinLogger;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui.model.action {
	
	/// <summary>Operation that shows the View Select Dialog.</summary>
	public class ViewSelectViewOp:com.elrevia.tormelin.gui.model.action.DesktopOperation
	{
		/// <summary>Performs the action for this operation.</summary>
		/// <param name="desktop">the desktop.
		/// </param>
		public override void  performDesktopAction(TormeLinDesktop desktop, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			com.tormelin.View view = desktop.getActiveView();
			
			if (view != null)
			{
				if (!com.elrevia.tormelin.gui.DialogUtils.saveDirtyEmbeddedEditors(desktop, view))
					return ;
				
				// The dialog opens with the active view preselected.
				SelectViewComponent component = new SelectViewComponent(true);
				
				component.setSelectedView(view);
				
				if (m_context.showOKCancel(component, component, desktop, com.elrevia.tormelin.gui.view.ApplicationName.getName(), null))
				{
					com.elrevia.tormelin.gui.DialogUtils.closeAllEmbeddedEditors(desktop, view);
					
					// openNewWindow decides between showView and replacing the active view with
					// setActiveView.
					if (component.openNewWindow())
						desktop.showView(component.getSelectedView());
					else
						desktop.setActiveView(component.getSelectedView());
				}

				// Logs the previously active view's name, and does so even when the dialog is
				// cancelled.
				TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(this.getID()).append(" ").append(((com.tormelin.TypedResource) view).getDisplayName()).ToString());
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
			return "tormelin.view.selectview";
		}
	}
}
