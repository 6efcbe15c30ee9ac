/*
 * Enabled only when exactly two items are selected, and passes those two, in list order, to the
 * context's compare-properties dialog.
 */
using java.io;
using java.lang;
using java.util;

using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemComparePropsOp : BulkItemsOperation
	{
		public override string getID()
		{
			return "tormelin.item.compareprops";
		}
		
		public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped)
		{
			return list;
		}

		public override bool isEnabled(IViewMembers list)
		{
			return list != null && list.size() == 2;
		}

		public override bool doBulkOperation(ItemContainer container, IViewMembers validItems, ErrorHandler h)
		{
			OperationListenerManager manager = OperationListenerManager.getManager();
			// Indexes 0 and 1 rely on the two-item list that isEnabled(IViewMembers) requires,
			// because getValidItems passes the list through unchanged.
			m_context.showComparePropsDialog(container, validItems.getAt(0), validItems.getAt(1));
			return false;
		}

		public override IViewMembers[] segregate(IViewMembers selection)
		{
			return new IViewMembers[] {selection};
		}
	}
}
