/*
 * Bulk-edits properties of several selected items in one step. segregate keeps the whole selection
 * as a single group, and getValidItems filters nothing. doChunk hands the container's current
 * selection to the context's bulkEditItems and then refreshes those items' properties. isEnabled
 * judges only the first item of a selection of more than one.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	using System;
	using ItemContainer = com.elrevia.tormelin.gui.model.ItemContainer;
	using Server = com.tormelin.Server;
	using IViewMembers = com.elrevia.tormelin.gui.model.IViewMembers;
	using View = com.tormelin.View;
	using ViewMember = com.tormelin.ViewMember;
	using IOException = java.io.IOException;
	using Item = com.tormelin.Item;
	using TypedResource = com.tormelin.TypedResource;
	using MergePreview = com.tormelin.viewcomparemerge.MergePreview;

	public class ItemBulkEditOp : BulkItemsOperation
	{
		private string m_id;

		public ItemBulkEditOp()
		{
			m_id = "tormelin.item.bulkeditprops";
		}

		/// <summary>
		/// Lets the same operation be registered under another ID; the default is
		/// tormelin.item.bulkeditprops.
		/// </summary>
		public virtual void setID(string id)
		{
			m_id = id;
		}

		public override string getID()
		{
			return m_id;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped)
		{
			return list;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isEnabled(IViewMembers list)
		{
			if (list == null)
				return false;
			// A selection of zero or one item disables the operation.
			if (list.size() > 1)
			{
				ViewMember vm = list.getAt(0);
				if (vm is Item && (vm.getView() is MergePreview))
					return false;
				// A first item that is an Item must be in a view whose configuration is the tip,
				// and not in a merge preview.
				if (vm is Item && !vm.getView().getConfiguration().isTip())
					return false;
				// A non-empty alternate editor path configured for the first item's type disables
				// bulk edit.
				String path = vm.getView().getProject().getAlternateEditorPath((Item.Type)((TypedResource)vm).getType());
				if (path != null && !com.ms.vjsharp.lang.StringImpl.equals(path, ""))
					return false;
				return true;
			}
			return false;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override void doChunk(ItemContainer container, IViewMembers chunk, ViewMemberList success, ViewMemberList failed, ViewMemberList skipped, ErrorHandler h)
		{
			// Works on the container's selection rather than the chunk passed in, and returns
			// early if that selection is empty.
			IViewMembers items = container.getSelectedItems();
			int status = 0;
			if (items.size() == 0)
				return;
			m_context.bulkEditItems(container, items, status, false, false);
			container.refreshProperties(items);
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override IViewMembers[] segregate(IViewMembers selection)
		{
			return new IViewMembers[] {selection};
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool doBulkOperation(ItemContainer container, IViewMembers validItems, ErrorHandler h)
		{
			return false;
		}
	}
}
