/*
 * Always-enabled operation whose action only writes its ID to the default logger.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{

	public class ToolsServerAdminOp : Operation
	{
		public override String getID()
		{
			return "tormelin.tools.serveradmin";
		}

		public override void performAction(Object source,ErrorHandler handler)
		{
			TormeLinLogger.getDefaultLogger().logMessage(getID());
		}

		public override bool isEnabled(Object source,ErrorHandler handler) 
		{
			return true;
		}
	}
}
