/*
 * Copies the change package selected in a replay context to the clipboard as transferable items,
 * then logs the operation ID with the package's display name.
 */
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class CPReplayCopyURLOp : CPReplayOp 
	{
		public override string getID() 
		{
			return "tormelin.cp.replay.copy.url";
		}

		public override bool isEnabled(object source, ErrorHandler handler)
		{
			return getSelectedChangePackage(source) != null;
		}

		public override void performAction(object source, ErrorHandler handler)
		{
			ChangePackage changePackage;
			if (((changePackage = getSelectedChangePackage(source)) != null))
			{
				// The single package is wrapped in a one-member list, since TransferableItems is
				// built from a list here.
				TransferableItems ti = new TransferableItems(new ViewMemberList((ViewMember) changePackage));
				com.elrevia.tormelin.gui.util.RuntimeEnvironment.copyToClipboard(ti);
				TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + ((TypedResource) changePackage).getDisplayName());
			}
		}
	}
}
