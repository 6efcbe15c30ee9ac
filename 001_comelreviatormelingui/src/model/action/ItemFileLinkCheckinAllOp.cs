/*
 * Checks in the files linked to the selected items. The constructor wires a LinkCheckinOp as m_op.
 * performAction gives that op the logging context before the base action runs. performItemsAction
 * then passes it to performFileOpAction when at least one item is selected.
 */
using System;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemFileLinkCheckinAllOp : ItemFileLinkOp
	{
		public ItemFileLinkCheckinAllOp ()
		{
			setTipsOnly (true);
			m_op = new LinkCheckinOp(this);
		}
		public override void performAction(Object source, 
			ErrorHandler handler, 
			OperationLoggingContext context)
		{
			m_op.m_context = context;
			/*super.*/base.performAction(source, handler, context);
		}

		public override void performItemsAction(ItemContainer container, ErrorHandler h)
		{
			if (container.getSelectedItems().size() >= 1)
				performFileOpAction (container, m_op, h);
		}


		public override String getID()
		{
			return "tormelin.item.link.checkin.all";
		}

		public class LinkCheckinOp : FileCheckinOp
		{
			private ItemFileLinkCheckinAllOp m_owner;

			/// <summary>
			/// Reports the owner's ID, so the inner check-in is identified as this link action.
			/// </summary>
			public override String getID()
			{
				return m_owner.getID();
			}

			public LinkCheckinOp(ItemFileLinkCheckinAllOp a)
			{
				m_owner = a;
				// A null owner throws NullReferenceException.
				if (a == null)
					throw new NullReferenceException();
			}
		}
	}
}
