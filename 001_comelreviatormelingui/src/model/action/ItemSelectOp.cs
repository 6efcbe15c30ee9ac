/*
 * Base for operations that compute a set of items and make it the container's selection. isEnabled
 * needs an ItemContainer that allows multi-select and holds at least one item. performAction fires
 * the outer pre hook with all items and asks the subclass for the items through getItemsToSelect,
 * which also fills skipped. A non-null result is set as the selection between the sub hooks. The
 * outer post hook then reports the selection and the skipped list. On an exception, both post
 * hooks report all items in the event's second slot before the error is shown.
 */
using System;
namespace com.elrevia.tormelin.gui.model.action
{
	public abstract class ItemSelectOp : Operation
	{
		public ItemSelectOp()
		{
		}
		public override bool isEnabled(object context, ErrorHandler h)
		{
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
				ViewMemberList skipped = new ViewMemberList();
				IViewMembers select = getItemsToSelect(container, h, skipped);
				// A null result means no selection change, but the log line and the outer post
				// hook still run, with a null selection.
				if (select == null)
				{
				}
				else
				{
					om.preSubHookItems(new PreItemsOpEvent(context, items, this));
					container.setSelectedItems(select);
					om.postSubHookItems(new PostItemsOpEvent(context, select, null, skipped, this));
				}
				if (((com.elrevia.tormelin.gui.model.ItemContainer)context).getItemType() != null)
					TormeLinLogger.getDefaultLogger().logMessage(new System.Text.StringBuilder().Append(this.getID()).Append(" ").Append(((com.elrevia.tormelin.gui.model.ItemContainer)context).getItemType().getDisplayName()).ToString());
				om.postHookItems(new PostItemsOpEvent(context, select, null, skipped, this));
			}
			catch (System.Exception t)
			{
				java.lang.Throwable wrapped = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(t);
				om.postSubHookItems(new PostItemsOpEvent(context, null, items, null, this));
				om.postHookItems(new PostItemsOpEvent(context, null, items, null, this));
				m_context.showError(wrapped);
			}
		}
		/// <summary>
		/// Implementations return the members to select, or null to leave the selection alone, and
		/// add each member they leave out to skipped.
		/// </summary>
		public abstract IViewMembers getItemsToSelect(com.elrevia.tormelin.gui.model.ItemContainer container, ErrorHandler h, ViewMemberList skipped);
	}
}
