using TormeLinDesktop = com.elrevia.tormelin.gui.model.TormeLinDesktop;

namespace com.elrevia.tormelin.gui.model.action {
	
	using TormeLinDesktop = com.elrevia.tormelin.gui.model.TormeLinDesktop;
	using TormeLinLogger = com.elrevia.tormelin.gui.model.TormeLinLogger;
	
	using View = com.tormelin.View;
	
	/// <summary>Operation that shows the View Promotion Wizard.</summary>
	public class ViewPromotionOp:com.elrevia.tormelin.gui.model.action.DesktopOperation
	{
		/// <summary>Performs the action for this operation.</summary>
		/// <param name="desktop">the desktop.
		/// </param>
		public override void  performDesktopAction(TormeLinDesktop desktop, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			com.tormelin.View view = desktop.getActiveView();
			
			if (view != null)
			{
				PromotionComponent component = new PromotionComponent();
				
				component.setView(view);
				
				// The dialog result is ignored and the action is always logged; any promotion
				// change is applied by the component itself.
				m_context.showOKCancel(component, desktop, Res.getString(ResIDs.PROMOTION_DIALOG_TITLE), component);
				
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
			return "tormelin.view.promotion";
		}
	}
}
