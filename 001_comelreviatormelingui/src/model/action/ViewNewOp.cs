/*
 * Runs the new-view wizard from the active view and switches the desktop to the created view.
 * Dirty embedded editors must be saved first, and a refusal cancels the command. Editors are
 * closed only when a view was actually created. Disabled for read-only views.
 */
using System;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action {
	using TormeLinDesktop = com.elrevia.tormelin.gui.model.TormeLinDesktop;
	using TormeLinLogger = com.elrevia.tormelin.gui.model.TormeLinLogger;
	using SDKTypedResourceUtils = com.elrevia.tormelin.gui.model.SDKTypedResourceUtils;
	
	using View = com.tormelin.View;

	/// <summary>Operation for bringing up the View Creation Wizard.</summary>
	public class ViewNewOp:DesktopOperation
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
				
				com.tormelin.View newView = m_context.showNewViewWizard(desktop, view);
				
				if (newView != null)
				{
					com.elrevia.tormelin.gui.DialogUtils.closeAllEmbeddedEditors(desktop, view);
					
					int viewID = newView.getID();
					// The new view is fetched again by ID from the project's refreshed view list,
					// and that instance is made active; if no ID matches, the active view stays
					// unchanged.
					com.tormelin.View[] updatedViews = SDKTypedResourceUtils.getRefreshedViews(newView.getProject());
					
					for (int i = 0; i < updatedViews.Length; i++)
					{
						if (viewID == updatedViews[i].getID())
						{
							com.tormelin.View refreshNewView = updatedViews[i];
							desktop.setActiveView(refreshNewView);
						}
					}

					// Logs the name of the new view, not the one the wizard started from.
					TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(this.getID()).append(" ").append(((com.tormelin.TypedResource) newView).getDisplayName()).ToString());
				}
			}
		}
		
		/// <summary>Returns true if operation is enabled, false otherwise.</summary>
		public override bool isEnabled(TormeLinDesktop desktop, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			return desktop.getActiveView() != null && !desktop.getActiveView().isReadOnly();
		}
		
		/// <summary>Returns the id of this operation.</summary>
		public override System.String getID()
		{
			return "tormelin.view.new";
		}
	}
}
