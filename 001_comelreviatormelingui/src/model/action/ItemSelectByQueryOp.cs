/*
 * Selects the container's items that satisfy a query the user builds for the container's item
 * type. Each item is evaluated with a null query context; matches are returned and each non-match
 * is added to skipped. A container without an item type, or a false result from the dialog, yields
 * null and leaves the selection as it was.
 */
using System;
namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemSelectByQueryOp : ItemSelectOp
	{
		public ItemSelectByQueryOp()
		{
		}
		public override IViewMembers getItemsToSelect(com.elrevia.tormelin.gui.model.ItemContainer container, ErrorHandler h, ViewMemberList skipped)
		{
			com.tormelin.Type type = container.getItemType();
			if (type != null)
			{
				com.elrevia.tormelin.gui.SelectByQueryComponent comp = new com.elrevia.tormelin.gui.SelectByQueryComponent();
				comp.setType(type);
				if (m_context.showOKCancel(comp, comp, container, comp.getDialogTitle(), comp))
				{
					com.tormelin.Query query = comp.getQuery();
					IViewMembers allItems = container.getAllItems();
					ViewMemberList matches = new ViewMemberList();
					int n = allItems.size();
					for (int i = 0; i < n; i++)
					{
						com.tormelin.ViewMember vm = allItems.getAt(i);
						if (query.evaluate((com.tormelin.Query.Context)null, vm))
							matches.add(vm);
						else
							skipped.add(vm);
					}
					return matches;
				}
			}
			return null;
		}
		public override string getID()
		{
			return "tormelin.item.selectbyquery";
		}
	}
}
