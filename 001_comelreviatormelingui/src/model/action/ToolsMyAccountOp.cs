/*
 * Shows an account editor for the logged-in user of the desktop's active view in an OK/Cancel
 * dialog, then logs the operation ID with the view's display name.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using com.ms.vjsharp.util;
	using com.tormelin;

	public class ToolsMyAccountOp : DesktopOperation
	{
		public override void performDesktopAction(
			TormeLinDesktop desktop,ErrorHandler handler) 
		{
			com.tormelin.View view = desktop.getActiveView();
			if(view != null)
			{
				Server server = view.getServer();
				MyAccountComponent component = new MyAccountComponent(server.getLoggedInUser());
				m_context.showOKCancel(
					component,
					desktop,
					Res.getString(ResIDs.TITLE_MY_ACCOUNT),
					component);
				
				TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + view.getDisplayName());
			}
		}

		public override bool isEnabled(
			TormeLinDesktop desktop,ErrorHandler handler)
		{
			// Enabled only while the desktop has an active view, which performDesktopAction needs
			// in order to reach the server.
			return ((desktop.getActiveView() != null) 
				? true : false);
		}

		
		public override String getID() 
		{
			return "tormelin.myaccount";
		}		
	}
}
