/*
 * Selects every item in a multi-select container and wraps container.selectAll in pre and post
 * hooks that carry the full item list. isEnabled needs a non-null ItemContainer that allows
 * multi-select and holds at least one item; performAction returns quietly for any other context.
 * An exception inside the try is wrapped as a java.lang.Throwable, reported to the post sub hook
 * with the items in the event's second slot, and then shown by m_context.
 */
using System;
namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemSelectAllOp : Operation
	{
		public ItemSelectAllOp()
		{
		}
		public override bool isEnabled(object context, ErrorHandler h)
		{
			if (context == null)
				return false;
			if (!(context is com.elrevia.tormelin.gui.model.ItemContainer))
				return false;
			com.elrevia.tormelin.gui.model.ItemContainer container = (com.elrevia.tormelin.gui.model.ItemContainer)context;
			if (!container.getAllowsMultiSelect())
				return false;
			IViewMembers all = container.getAllItems();
			return (all != null && all.size() > 0);
		}
		public override void performAction(object context, ErrorHandler h)
		{
			if (!(context is com.elrevia.tormelin.gui.model.ItemContainer))
				return ;
			com.elrevia.tormelin.gui.model.ItemContainer container = (com.elrevia.tormelin.gui.model.ItemContainer)context;
			OperationListenerManager om = com.elrevia.tormelin.gui.model.action.OperationListenerManager.getManager();
			IViewMembers items = container.getAllItems();
			try
			{
				om.preHookItems(new PreItemsOpEvent(context, items, this));
				container.selectAll();
				om.postHookItems(new PostItemsOpEvent(context, items, null, null, this));
				// The log line is the ID and the type's display name separated by a space; it is
				// skipped when the container has no item type.
				if (((com.elrevia.tormelin.gui.model.ItemContainer)context).getItemType() != null)
					com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(new System.Text.StringBuilder().Append(getID()).Append(" ").Append(((com.elrevia.tormelin.gui.model.ItemContainer)context).getItemType().getDisplayName()).ToString());
			}
			catch (System.Exception t)
			{
				java.lang.Throwable wrapped = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(t);
				om.postSubHookItems(new PostItemsOpEvent(context, null, items, null, this));
				m_context.showError(wrapped);
			}
		}
		public override string getID()
		{
			return "tormelin.item.selectall";
		}
	}
}
