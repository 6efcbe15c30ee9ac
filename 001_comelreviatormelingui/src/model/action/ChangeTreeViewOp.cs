/*
 * Toggle that switches a view-type context to view type 1, the counterpart of the list-view
 * toggle's type 0. It is enabled for any IViewTypeContext and on while type 1 shows.
 */
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class ChangeTreeViewOp : ToggleOperation 
	{
		public override string getID() 
		{
			return "tormelin.itemlist.changetreeview";
		}

		public override void performAction(object source, ErrorHandler handler)
		{
			if (source != null && source is IViewTypeContext)
			{
				IViewTypeContext context = (IViewTypeContext) source;
				ViewMemberList items = new ViewMemberList();
				OperationListenerManager listenerManager = OperationListenerManager.getManager();
				// Listeners are notified before and after the switch with an empty item list, as
				// no items change.
				listenerManager.preHookItems(new PreItemsOpEvent(source, items, this));
				context.showViewType(1);
				listenerManager.postHookItems(new PostItemsOpEvent(source, items, items, items, this));
				TormeLinLogger.getDefaultLogger().logMessage(getID());
			}
		}

		public override bool isEnabled(object source, ErrorHandler handler)
		{
			return (source != null && source is IViewTypeContext);
		}

		public override bool isToggleOn(object source, ErrorHandler h)
		{
			return (source != null && source is IViewTypeContext && ((IViewTypeContext) source).isShowingViewType(1));
		}
	}
}
