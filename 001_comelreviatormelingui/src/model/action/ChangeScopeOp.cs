/*
 * Toggle that flips the full-scope flag of an IScopable source. It shows as on while full scope is
 * set and does nothing for other sources.
 */
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class ChangeScopeOp : ToggleOperation 
	{
		public override bool isToggleOn(object source, ErrorHandler h)
		{
			if (source != null && source is IScopable)
			{
				return ((IScopable) source).isFullScope();
			}
			return false;
		}

		public override string getID() 
		{
			return "tormelin.itemlist.changescope";
		}

		public override void performAction(object source, ErrorHandler handler)
		{
			bool b = true;
			if (source != null && source is IScopable)
			{
				IScopable context = (IScopable) source;
				bool currentScope = context.isFullScope();
				ViewMemberList items = new ViewMemberList();
				OperationListenerManager listenerManager = OperationListenerManager.getManager();
				// Hooks wrap the change with an empty item list, since no items are affected.
				listenerManager.preHookItems(new PreItemsOpEvent(source, items, this));
				// XOR with true negates the flag: full scope true becomes false, and false becomes
				// true.
				context.setFullScope(currentScope ^ b);
				listenerManager.postHookItems(new PostItemsOpEvent(source, items, items, items, this));
				TormeLinLogger.getDefaultLogger().logMessage(getID());
			}
		}

		public override bool isEnabled(object source, ErrorHandler handler)
		{
			return (source != null && source is IScopable);
		}
	}
}
