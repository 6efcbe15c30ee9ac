/*
 * Always-enabled operation that hands the source and error handler to the context's personal
 * options display, then logs its ID.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{

	public class ToolsPersonalOptionsOp : Operation
	{
		public override String getID()
		{
			return "tormelin.tools.personaloptions";
		}

		public override void performAction(Object source,ErrorHandler handler)
		{
			m_context.showPersonalOptions(source,handler);
			
			TormeLinLogger.getDefaultLogger().logMessage(getID());
		}

		public override bool isEnabled(Object source,ErrorHandler handler) 
		{
			return true;
		}
	}
}
