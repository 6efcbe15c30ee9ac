/*
 * Collapses everything in an ICollapsable source and logs its ID. It is enabled only when the
 * source reports that collapsing all is possible.
 */
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class CollapseAllOp : Operation 
	{
		public override string getID() 
		{
			return "tormelin.collapseall";
		}

		public override void performAction(object source, ErrorHandler handler)
		{
			if (source is ICollapsable)
			{
				((ICollapsable) source).collapseAll();
				TormeLinLogger.getDefaultLogger().logMessage(getID());
			}
		}

		public override bool isEnabled(object source, ErrorHandler handler)
		{
			return (source != null && source is ICollapsable && ((ICollapsable) source).canCollapseAll());
		}
	}
}
