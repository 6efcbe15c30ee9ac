using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

/**
* Operation for downloading a client update; it is never available.
*/
public class DownloadClientUpdateOp : DesktopOperation
{
	/// <summary>
	/// Always false, so the action is never offered.
	/// </summary>
	public static bool isAvailable()
	{
		return false;
	}

	/**
	 * @see Operation#getID()
	 */
	public override string getID()
	{
		return "tormelin.help.downloadclientupdate";
	}

	public override void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler)
	{

	}

	/// <summary>
	/// Always disabled, so the empty action body is never reached from the toolbar or menu.
	/// </summary>
	public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler)
	{
		return false;
	}
}
