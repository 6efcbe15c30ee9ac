/*
 * Always-enabled operation that shows a new log viewer in an OK-only dialog, anchored on the
 * source and titled from resources, then logs its ID.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using com.ms.vjsharp.util;

	public class ToolsTormeLinLogOp : Operation
	{
		public override String getID()
		{
			return "tormelin.tools.tormelinlog";
		}

		public override void performAction(Object source,ErrorHandler handler)
		{
			TormeLinLogViewer component = new TormeLinLogViewer();
			m_context.showOK(
				component,
				source,
				Res.getString(ResIDs.TORMELIN_LOG_VIEWER_TITLE));

			TormeLinLogger.getDefaultLogger().logMessage(getID());
		}

		public override bool isEnabled(Object source,ErrorHandler handler) 
		{
			return true;
		}
	}
}
