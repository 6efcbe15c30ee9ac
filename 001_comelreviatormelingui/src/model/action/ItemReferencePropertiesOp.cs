/*
 * Opens the property editor for the single item that a selected reference points to. isEnabled
 * accepts exactly one selected reference, and only when the source item's view is not a merge
 * preview. performItemReferencesAction reads the target item ID from the share and resolves the
 * target through the source item's view. It then edits the target through m_context.editItems
 * inside pre and post hooks, reporting successful edits as added and the rest as removed, with an
 * empty skipped list.
 */
using System;
namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemReferencePropertiesOp : ItemReferenceOperation
	{
		public ItemReferencePropertiesOp()
		{
		}
		public override bool isEnabled(com.elrevia.tormelin.gui.model.IReferenceContainer container, ErrorHandler h)
		{
			if (container != null)
			{
				com.tormelin.Share[] refs = container.getSelectedReferences();
				if (refs != null && refs.Length == 1)
					return !(((com.tormelin.ViewMember)container.getSourceItem()).getView() is com.tormelin.viewcomparemerge.MergePreview);
			}
			return false;
		}
		public override void performItemReferencesAction(com.elrevia.tormelin.gui.model.IReferenceContainer container, ErrorHandler h)
		{
			com.tormelin.Share[] refs = container.getSelectedReferences();
			if (refs == null || refs.Length != 1)
				return ;
			com.tormelin.Share share = refs[0];
			com.tormelin.Item source = container.getSourceItem();
			com.tormelin.Item target = null;
			// ITEM_ID is read as a boxed java.lang.Integer, so any other value type makes this
			// cast throw.
			int targetID = ((java.lang.Integer)share.getValue(share.getProperties().ITEM_ID)).intValue();
			// A share in the source's own view is resolved with findItem; a share in another view
			// uses getDisembodiedItem. Both lookups use the source item's type.
			if (((com.tormelin.ViewMember)source).getView().getID() == share.getView().getID())
				target = ((com.tormelin.ViewMember)source).getView().findItem((com.tormelin.Item.Type)((com.tormelin.TypedResource)source).getType(), targetID);
			else
				target = ((com.tormelin.ViewMember)source).getView().getDisembodiedItem((com.tormelin.Item.Type)((com.tormelin.TypedResource)source).getType(), targetID);
			// If the target cannot be resolved, the action ends without firing any hook.
			if (target != null)
			{
				OperationListenerManager om = com.elrevia.tormelin.gui.model.action.OperationListenerManager.getManager();
				EditViewMembers edit = new EditViewMembers((com.tormelin.ViewMember)target);
				om.preHookItems(new PreItemsOpEvent(container, edit, this));
				om.preSubHookItems(new PreItemsOpEvent(container, edit, this));
				m_context.editItems(container, edit, 0, false, false);
				// getAllEdited(true) and getAllEdited(false) split the edited members into those
				// whose edit succeeded and the rest.
				IViewMembers success = edit.getAllEdited(true);
				IViewMembers failed = edit.getAllEdited(false);
				om.postSubHookItems(new PostItemsOpEvent(container, success, null, failed, this));
				IViewMembers itemsAdded = success;
				IViewMembers itemsRemoved = failed;
				IViewMembers itemsSkipped = new ViewMemberList();
				om.postHookItems(new PostItemsOpEvent(container, itemsAdded, itemsSkipped, itemsRemoved, this));
			}
		}
		public override string getID()
		{
			return "tormelin.item.editprops";
		}
	}
}
