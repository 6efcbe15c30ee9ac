/*
 * Calls collapseAll on the source when it implements ICollapsable and logs the operation ID. The
 * operation is enabled only for a non-null collapsable source, and any other source is ignored.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using com.tormelin.util;

	public class TreeCollapseAllOp : Operation
	{
		public TreeCollapseAllOp()
		{
		}

		public override String getID()
		{
			return "tormelin.collapseall";
		}

		public override void performAction(Object source,ErrorHandler handler)
		{
			if(source == null)
			{
				return;
			}

			if(source is ICollapsable)
			{
				((ICollapsable)source).collapseAll();
	
				TormeLinLogger.getDefaultLogger().logMessage(getID());
			}
		}

		public override bool isEnabled(Object source,ErrorHandler handler)
		{
			if(source == null)
			{
				return false;
			}

			if(source is ICollapsable)
			{
				return true;
			}

			return false;
		}	
	}
}
