/*
 * Shows a reference tree dialog for a single selected item. The constructor flag picks both the
 * folder or history ID and the matching dialog title. It plugs into BulkItemsOperation: segregate
 * yields one group holding the whole selection, getValidItems passes everything through,
 * doBulkOperation returns false, and the dialog is opened from doChunk.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemReferencesOp : BulkItemsOperation
	{
		private bool m_folder = false;
		public ItemReferencesOp(bool folder) : base()
		{
			m_folder = folder;
		}
		public override string getID()
		{
			return m_folder?"tormelin.folder.references":"tormelin.history.references";
		}
		public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped)
		{
			return list;
		}
		public override bool isEnabled(IViewMembers list)
		{
			if (list == null)
				return false;
			if (list.size() != 1)
				return false;
			com.tormelin.ViewMember member = list.getAt(0);
			// Enabled only when the list holds exactly one member, and that member is an Item that
			// is not new.
			return member is com.tormelin.Item && !((com.tormelin.TypedResource)member).isNew();
		}
		public override void doChunk(com.elrevia.tormelin.gui.model.ItemContainer container, IViewMembers chunk, ViewMemberList success, ViewMemberList failed, ViewMemberList skipped, ErrorHandler h)
		{
			// doChunk works from the container's current selection and returns without firing
			// hooks unless that selection holds exactly one member.
			IViewMembers items = container.getSelectedItems();
			if (items.size() != 1)
				return ;
			OperationListenerManager om = com.elrevia.tormelin.gui.model.action.OperationListenerManager.getManager();
			om.preSubHookItems(new PreItemsOpEvent(container, items, this));
			string title = m_folder?Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.FOLDER_REFERENCES_DIALOG_TITLE):Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.REFERENCES_TITLE);
			com.tormelin.ViewMember item = items.getAt(0);
			if (item is com.tormelin.Item)
			{
				com.elrevia.tormelin.gui.ItemReferenceTree tree = new com.elrevia.tormelin.gui.ItemReferenceTree();
				tree.setItem((com.tormelin.Item)item);
				// After showOK returns, the item is recorded in success.
				m_context.showOK(tree, container, title);
				success.addAll(items);
			}
			else
				skipped.addAll(items);
			// The post sub hook always passes the selection in the first member slot, whether it
			// went to success or to skipped.
			om.postSubHookItems(new PostItemsOpEvent(container, items, null, null, this));
		}
		public override IViewMembers[] segregate(IViewMembers selection)
		{
			IViewMembers[] result = new IViewMembers[1];
			result[0] = selection;
			return result;
		}
		public override bool doBulkOperation(com.elrevia.tormelin.gui.model.ItemContainer container, IViewMembers validItems, ErrorHandler h)
		{
			return false;
		}
	}
}
