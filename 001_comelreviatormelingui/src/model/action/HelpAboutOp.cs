/*
 * Shows the about dialog, titled from the application name, then logs the operation ID through the
 * default logger; isEnabled returns true for any desktop.
 */
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.view;
using java.lang;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Opens the "about" dialog
	/// </summary>
	public class HelpAboutOp : DesktopOperation
	{

		public override void  performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler)
		{
			AboutInfoComponent about = new AboutInfoComponent();			
			m_context.showClose(about, desktop, Res.formatKey(ResIDs.ABOUT_BOX_TITLE, new object[]{ApplicationName.getName()}));
			// The ID is logged only after showClose returns.
			TormeLinLogger.getDefaultLogger().logMessage(getID());
		}

		/// <summary>
		/// defaults this command to enabled
		/// </summary>
		public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler)
		{
			return true;
		}
		
		public override System.String getID()
		{
			return "tormelin.help.about"; //NOI18N
		}		
	}
}
