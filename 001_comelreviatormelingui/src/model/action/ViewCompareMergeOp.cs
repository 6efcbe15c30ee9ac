/*
 * Desktop command that opens the view compare/merge wizard for the active view and, if the wizard
 * returns true, creates a VCM view from the resulting options. It is disabled when there is no
 * active view or when the active view is itself a MergePreview.
 */
using com.tormelin.viewcomparemerge;
using TormeLinDesktop = com.elrevia.tormelin.gui.model.TormeLinDesktop;

namespace com.elrevia.tormelin.gui.model.action {
	using MergePreview = com.tormelin.viewcomparemerge.MergePreview;
	
	using TormeLinDesktop = com.elrevia.tormelin.gui.model.TormeLinDesktop;
	
	using View = com.tormelin.View;
	using MergeType = com.tormelin.viewcomparemerge.MergeType;
	
	/// <summary>Operation that shows the View Compare Merge Wizard.</summary>
	public class ViewCompareMergeOp:com.elrevia.tormelin.gui.model.action.DesktopOperation
	{
		/// <summary>Performs the action for this operation.</summary>
		/// <param name="desktop">the desktop.
		/// </param>
		public override void  performDesktopAction(TormeLinDesktop desktop, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			com.tormelin.View view = desktop.getActiveView();
			
			if (view != null)
			{
				// The options start from the active view alone, with no item selection scoping
				// them.
				VCMOptions options = new com.elrevia.tormelin.gui.model.action.VCMOptions(view);
				
                if (m_context.showVCMWizard(desktop, view, options))
                    DialogUtils.createVCMView(options, null, desktop, handler);

				// Logged whether or not the wizard was accepted.
				TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(this.getID()).append(" ").append(((com.tormelin.TypedResource) view).getDisplayName()).ToString());
			}
		}
		
		/// <summary>Returns true if operation is enabled, false otherwise.</summary>
		public override bool isEnabled(TormeLinDesktop desktop, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			com.tormelin.View view = desktop.getActiveView();
			
			if ( view != null ) {
			    if (view is com.tormelin.viewcomparemerge.MergePreview)
					return false;
				
				return true;
			}
			else
				return false;
		}
		
		/// <summary>Returns the id of this operation.</summary>
		public override System.String getID()
		{
			return "tormelin.view.comparemerge";
		}
	}
}
