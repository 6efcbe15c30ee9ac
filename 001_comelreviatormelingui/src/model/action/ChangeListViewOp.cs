/*
 * Toggle that switches a view-type context to view type 0. It is enabled for any IViewTypeContext
 * source and on while that type shows, and it pairs with the tree-view toggle, which uses type 1.
 */
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class ChangeListViewOp : ToggleOperation 
	{
		public override string getID() 
		{
			return "tormelin.itemlist.changelistview";
		}

		public override void performAction(object source, ErrorHandler handler)
		{
			if (source != null && source is IViewTypeContext)
			{
				IViewTypeContext context = (IViewTypeContext) source;
				ViewMemberList items = new ViewMemberList();
				OperationListenerManager listenerManager = OperationListenerManager.getManager();
				// The hooks get an empty item list because switching view type acts on no items.
				listenerManager.preHookItems(new PreItemsOpEvent(source, items, this));
				context.showViewType(0);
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
			return (source != null && source is IViewTypeContext && ((IViewTypeContext) source).isShowingViewType(0));
		}
	}
}
