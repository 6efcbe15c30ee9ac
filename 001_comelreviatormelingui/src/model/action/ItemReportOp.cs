/*
 * Opens the reports dialog for a container that has a filter applied. The container-level
 * isEnabled requires an IFilteredItems with a non-null filter, while the list-level check accepts
 * any selection. doBulkOperation loads a ReportsComponent with the current grouping, filter, all
 * items, the selection and the container's view, then returns the result of the OK/Cancel dialog.
 * performAction runs performItemsAction and logs the ID with the item type's name, with no
 * try/finally around them. keepFocus returns true.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemReportOp : BulkItemsOperation
	{
		public ItemReportOp()
		{
		}
		public override string getID()
		{
			return "tormelin.item.report";
		}
		public override bool keepFocus()
		{
			return true;
		}
		public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped)
		{
			return list;
		}
		public override bool isEnabled(com.elrevia.tormelin.gui.model.ItemContainer container, ErrorHandler h)
		{
			// Containers that are not IFilteredItems are always disabled.
			if (container is com.elrevia.tormelin.gui.model.IFilteredItems)
				return (((com.elrevia.tormelin.gui.model.IFilteredItems)container).getFilter() != null);
			return false;
		}
		public override bool isEnabled(IViewMembers list)
		{
			return true;
		}
		public override bool doBulkOperation(com.elrevia.tormelin.gui.model.ItemContainer container, IViewMembers validItems, ErrorHandler h)
		{
			// validItems is not read: the report receives all of the container's items, and the
			// selection is passed separately.
			IViewMembers selected = container.getSelectedItems();
			com.elrevia.tormelin.gui.ReportsComponent comp = new com.elrevia.tormelin.gui.ReportsComponent();
			if (container is com.elrevia.tormelin.gui.model.IFilteredItems)
			{
				com.elrevia.tormelin.gui.model.GroupNode[] nodes = ((com.elrevia.tormelin.gui.model.IFilteredItems)container).getCurrentGrouping();
				comp.setGroupNodes(nodes);
				com.tormelin.Filter filter = ((com.elrevia.tormelin.gui.model.IFilteredItems)container).getFilter();
				comp.setFilter(filter);
				comp.setAllItems(container.getAllItems());
				comp.setSelectedItems(selected);
				comp.setViewFromContainer(container);
				bool ok = m_context.showOKCancel(comp, comp, container, com.elrevia.tormelin.gui.ReportsComponent.getDialogTitle(), comp);
				return ok;
			}
			// Reached only for containers that are not IFilteredItems, in which case no dialog is
			// shown.
			return false;
		}
		public override void performAction(object context, ErrorHandler h)
		{
			if (context is com.elrevia.tormelin.gui.model.ItemContainer)
			{
				com.elrevia.tormelin.gui.model.ItemContainer cont = (com.elrevia.tormelin.gui.model.ItemContainer)context;
				performItemsAction(cont, h);
				if (((com.elrevia.tormelin.gui.model.ItemContainer)context).getItemType() != null)
					com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(new System.Text.StringBuilder().Append(getID()).Append(" ").Append(((com.elrevia.tormelin.gui.model.ItemContainer)context).getItemType().getDisplayName()).ToString());
			}
		}
		/// <summary>
		/// The whole selection is returned as a single group.
		/// </summary>
		public override IViewMembers[] segregate(IViewMembers selection)
		{
			IViewMembers[] result = new IViewMembers[1];
			result[0] = selection;
			return result;
		}
	}
}
