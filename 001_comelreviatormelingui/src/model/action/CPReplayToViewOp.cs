/*
 * Replays into the view selected in a replay context. It is enabled only when that context reports
 * the selected view as a replay target, and it logs the operation ID afterward.
 */
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class CPReplayToViewOp : CPReplayOp 
	{
		public override string getID() 
		{
			return "tormelin.cp.replay.to.view";
		}

		public override bool isEnabled(object source, ErrorHandler handler)
		{
			ReplayContext rContext;
			return ((rContext = getReplayContext(source)) != null && rContext.isSelectedViewReplayTarget());
		}

		public override void performAction(object source, ErrorHandler handler)
		{
			ReplayContext rContext;
			if (((rContext = getReplayContext(source)) != null))
			{
				rContext.replayToSelectedView();
				TormeLinLogger.getDefaultLogger().logMessage(getID());
			}
		}
	}
}
