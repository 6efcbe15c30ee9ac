/*
 * Checks out the files linked to the selected items. The constructor wires a LinkCheckoutOp with
 * its view-configuration display switched off. performAction gives that op the logging context
 * before the base action runs. performItemsAction then passes it to performFileOpAction when at
 * least one item is selected.
 */
using System;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemFileLinkCheckoutAllOp : ItemFileLinkOp
	{
		public ItemFileLinkCheckoutAllOp ()
		{
			// Unlike the check-in and select actions, tips-only is off here.
			setTipsOnly (false);
			m_op = new LinkCheckoutOp(this);
			((FileCheckoutOp)m_op).showViewConfiguration(false);
		}
		public override void performAction(Object source, 
			ErrorHandler handler, 
			OperationLoggingContext context)
		{
			m_op.m_context = context;
			/*super.*/base.performAction (source, handler, context);
		}
		public override void performItemsAction(ItemContainer container, ErrorHandler h)
		{
			if (container.getSelectedItems().size() >= 1)
				performFileOpAction (container, m_op, h);
		}
		public override String getID()
		{
			return "tormelin.item.link.checkout.all";
		}

		public class LinkCheckoutOp : FileCheckoutOp
		{
			private ItemFileLinkCheckoutAllOp m_owner;

			public override String getID()
			{
				// Reports the owner's ID for the inner check-out.
				return m_owner.getID();
			}

			public LinkCheckoutOp(ItemFileLinkCheckoutAllOp a)
			{
				m_owner = a;
				// A null owner throws NullReferenceException.
				if (a == null)
					throw new NullReferenceException();
			}
		}
	}
}
