/*
 * Copies the selected items of an ItemContainer to the clipboard as transferable items, with
 * listener hooks reporting the outcome. It is enabled only for a non-null container whose
 * selection is non-null and non-empty.
 */
using System;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class CopyItemURLOp : ItemOperation 
	{
		public CopyItemURLOp()
			: base()
		{
		}

		public override void cleanup()
		{
		}

		public override bool isEnabled(ItemContainer container, ErrorHandler h)
		{
			if (container == null)
			{
				return false;
			}
			IViewMembers viewMbr = container.getSelectedItems();
			if (viewMbr == null)
			{
				return false;
			}
			if (viewMbr.size() <= 0)
			{
				return false;
			}
			return true;
		}

		public override void performItemsAction(ItemContainer container, ErrorHandler h)
		{
			CopyItemURLOp op = this;
			// Enabling is checked again here, so a call with an empty selection does nothing and
			// fires no hooks.
			if (isEnabled(container, h))
			{
				IViewMembers viewMbr = container.getSelectedItems();
				bool opSucceeded = true;
				OperationListenerManager listenerManager = OperationListenerManager.getManager();
				listenerManager.preHookItems(new PreItemsOpEvent(container, viewMbr, op));
				try
				{
					listenerManager.preSubHookItems(new PreItemsOpEvent(container, viewMbr, op));
					copyItemURLToClipboard(viewMbr);
					// On success the items go in the second position of the post events. On
					// failure they move to the third and the error is shown, and the outer post
					// hook below mirrors whichever case happened.
					listenerManager.postSubHookItems(new PostItemsOpEvent(container, viewMbr, null, null, op));
				}
				catch (System.Exception exception)
				{
					java.lang.Throwable e = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(exception);
					opSucceeded = false;
					listenerManager.postSubHookItems(new PostItemsOpEvent(container, null, viewMbr, null, op));
					UserInput.showError(h, e);
				}
				if (opSucceeded)
				{
					listenerManager.postHookItems(new PostItemsOpEvent(container, viewMbr, null, null, op));
				}
				else
				{
					listenerManager.postHookItems(new PostItemsOpEvent(container, null, viewMbr, null, op));
				}
			}
		}

		public override string getID() 
		{
			return "tormelin.item.copyurl";
		}

		private static void copyItemURLToClipboard(IViewMembers list)
		{
			if (list != null)
			{
				TransferableItems ti = new TransferableItems(list);
				com.elrevia.tormelin.gui.util.RuntimeEnvironment.copyToClipboard(ti);
			}
		}
    }
}
