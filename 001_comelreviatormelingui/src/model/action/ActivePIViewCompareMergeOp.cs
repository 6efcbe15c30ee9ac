using System;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>This map destination operation is compare merge project item within the current view</summary>
	/// <version>$Revision: 1$</version>
	public class ActivePIViewCompareMergeOp : DesktopOperation
	{
		public override void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler)
		{
			// Does nothing unless there is an active view and an active process item, so the later
			// calls cannot get a null view.
			if (isEnabled(desktop, handler) == false)
				return;

			com.tormelin.Item piItem = getActiveProcessItem(desktop);

			// The cast requires the active process item to be a view member.
			IViewMembers pi = new ViewMemberList((com.tormelin.ViewMember) piItem);
			IViewMembers[] baseline = new IViewMembers[]{pi};

			com.tormelin.View activeView = desktop.getActiveView();
			// The single process item forms the only baseline for the compare/merge options on the
			// active view's server.
			VCMOptions vcmOpts = new VCMOptions(activeView.getServer(), baseline, false, true);

			// The view is only created when the wizard returns true; a cancelled wizard leaves
			// nothing to create.
			if (m_context.showVCMWizard(desktop, activeView, vcmOpts))
				DialogUtils.createVCMView(vcmOpts, null, desktop, handler);

			// The log entry is written whether or not the wizard was accepted.
			if (piItem != null)
				TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + piItem.getDisplayName());
		} //performDesktopAction

		/// <returns>true if there is an active project in this view</returns>
		public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler)
		{
			com.tormelin.View activeView = desktop.getActiveView();
			if (activeView != null && getActiveProcessItem(desktop) != null)
				return true;

			return false;
		} //isEnabled

		private com.tormelin.Item getActiveProcessItem(TormeLinDesktop desktop)
		{
			// Throws if the desktop has no active view component.
			return desktop.getActiveViewComponent().getActiveProcessItem();
		} //getActiveProcessItem

		public override System.String getID()
		{
			return "tormelin.activepi.comparemerge";
		} //getID
	} //ActivePIViewCompareMergeOp
} //namespace com.elrevia.tormelin.gui.model.action
