using System;
using com.elrevia.tormelin.gui.model;
using TormeLinDesktop = com.elrevia.tormelin.gui.model.TormeLinDesktop;
using TormeLinLogger = com.elrevia.tormelin.gui.model.TormeLinLogger;
using View = com.tormelin.View;

namespace com.elrevia.tormelin.gui.model.action {
	
	/// <summary>Operation that shows the View Properties Wizard.</summary>
	public class ViewPropertiesOp:com.elrevia.tormelin.gui.model.action.DesktopOperation
	{
		/// <summary>Performs the action for this operation.</summary>
		/// <param name="desktop">the desktop.
		/// </param>
		public override void  performDesktopAction(TormeLinDesktop desktop, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			com.tormelin.View view = desktop.getActiveView();
			
			if (view != null)
			{
				ViewPropertiesComponent component = new ViewPropertiesComponent(view);
				
				// The active view is refreshed only when OK was pressed and the component reports
				// that the view actually changed.
				if (m_context.showOKCancel(component, desktop, Res.getString(ResIDs.VIEW_PROPERTIES_TITLE), component) && component.viewUpdated())
				{
					desktop.refreshActiveView(true, false);
					TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(this.getID()).append(" ").append(((com.tormelin.TypedResource) view).getDisplayName()).ToString());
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
			return "tormelin.view.properties";
		}
	}
}
