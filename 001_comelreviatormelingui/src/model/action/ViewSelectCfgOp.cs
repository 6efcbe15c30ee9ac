/*
 * Lets the user pick a configuration for the active view. When the pick differs from the current
 * configuration, a new View is built over the same view with that configuration and made active.
 * Dirty embedded editors are saved first and closed only after OK. The dialog hides revisions and
 * is shown without a validator argument.
 */
using com.elrevia.tormelin.gui.model;
using TormeLinDesktop = com.elrevia.tormelin.gui.model.TormeLinDesktop;

namespace com.elrevia.tormelin.gui.model.action {
	using TormeLinDesktop = com.elrevia.tormelin.gui.model.TormeLinDesktop;
	using TormeLinLogger = com.elrevia.tormelin.gui.model.TormeLinLogger;
	
	using View = com.tormelin.View;
	using ViewConfiguration = com.tormelin.ViewConfiguration;
	
	
	/// <summary>Operation that shows the View Config Wizard.</summary>
	public class ViewSelectCfgOp:com.elrevia.tormelin.gui.model.action.DesktopOperation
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
				
				ViewConfigComponent component = new ViewConfigComponent();
				
				component.setView(view);
				
				component.setViewConfiguration(view.getConfiguration());
				component.setIncludeRevisions(false);
				component.setBorderTitle(Res.getString(ResIDs.CONFIGURATION_TITLE_BORDER));
				
				if (m_context.showOKCancel(component, desktop, Res.getString(ResIDs.SELECT_A_VIEW_CONFIGURATION_TITLE), null))
				{
					com.elrevia.tormelin.gui.DialogUtils.closeAllEmbeddedEditors(desktop, view);
					
					com.tormelin.ViewConfiguration config = component.getViewConfiguration();

					// If the chosen configuration equals the current one, editors are still closed
					// but the active view is kept.
					if (!view.getConfiguration().Equals(config))
					{
						com.tormelin.View newView = new com.tormelin.View(view, config);
						
						// The result is unused; the root folder is requested before the new view
						// becomes active.
						newView.getRootFolder();
						
						desktop.setActiveView(newView);
					}
				}

				// Logged even when the dialog is cancelled.
				TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(this.getID()).append(" ").append(((com.tormelin.TypedResource) view).getDisplayName()).ToString());
			}
		}
		
		/// <summary>Returns true if operation is enabled, false otherwise.</summary>
		public override bool isEnabled(TormeLinDesktop desktop, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			com.tormelin.View view = desktop.getActiveView();
			
			if (view == null)
			{
				return false;
			}
			
			// Disabled only when all three conditions hold: read-only, reference, and a base
			// configuration that is not the tip. For example, a read-only view that is not a
			// reference stays enabled.
			if (view.isReadOnly() && view.isReference() && !view.getBaseConfiguration().isTip())
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>Returns the id of this operation.</summary>
		public override System.String getID()
		{
			return "tormelin.view.selectcfg";
		}
	}
}
