/*
 * Selects the container's items that carry a label the user picks. The label dialog is bound to
 * the view of the container's first item, and that view is used for all items.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemSelectByLabelOp : ItemSelectOp
	{
		public ItemSelectByLabelOp()
		{
		}
		public override string getID()
		{
			return "tormelin.item.selectbylabel";
		}
		public override IViewMembers getItemsToSelect(com.elrevia.tormelin.gui.model.ItemContainer container, ErrorHandler h, ViewMemberList skipped)
		{
			IViewMembers items = container.getAllItems();
			// A null or empty item list returns null, which ItemSelectOp takes as leaving the
			// selection unchanged.
			if (items == null || items.size() == 0)
				return null;
			com.tormelin.View view = items.getAt(0).getView();
			com.elrevia.tormelin.gui.SelectByLabelComponent comp = new com.elrevia.tormelin.gui.SelectByLabelComponent();
			comp.setView(view);
			if (m_context.showOKCancel(comp, comp, container, comp.getDialogTitle(), comp))
			{
				com.tormelin.Label label = comp.getLabel();
				com.tormelin.ViewMemberCollection labeledItems = label.getLabeledItems(new com.tormelin.ViewMemberCollection((com.tormelin.ViewMember[])items.toItemArray()));
				com.tormelin.Item[] array = (com.tormelin.Item[])labeledItems.toArray(new com.tormelin.Item[0]);
				ViewMemberList vml = new ViewMemberList(array);
				// Labeled items are matched back to the container's items by ID: the getFromIDs
				// call with false fills skipped, and the result of the call with true becomes the
				// selection.
				int[] ids = vml.getIDs();
				skipped.addAll(items.getFromIDs(ids, false));
				return items.getFromIDs(ids, true);
			}
			return null;
		}
	}
}
