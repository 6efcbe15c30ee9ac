/*
 * Creates a new item of the context's type in the context's folder and fires operation hooks
 * around the work. performAction first rechecks isEnabled, fires the outer pre hook, then tries
 * NewItemUtils.createNewItem. Only when that returns false does it build an item through
 * SDKTypeUtils and open it in m_context.editItems. If the edited item no longer reports isNew, the
 * context is told it was added, the item is selected when the context is an ItemContainer, and the
 * sub hook reports it as added. An enabled run that raises no exception ends with the outer post
 * hook and a log line.
 */
using System;
namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemNewOp : Operation
	{
		public ItemNewOp()
		{
		}
		public override string getID()
		{
			return "tormelin.item.new";
		}
		public override void performAction(object source, ErrorHandler handler)
		{
			if (isEnabled(source, handler))
			{
				OperationListenerManager om = com.elrevia.tormelin.gui.model.action.OperationListenerManager.getManager();
				om.preHookItems(new PreItemsOpEvent(source, null, this));
				INewItemContext nc = (INewItemContext)source;
				com.tormelin.Folder folder = nc.getFolder();
				com.tormelin.Type type = nc.getType();
				IViewMembers resultMembers = null;
				// When createNewItem returns true nothing more happens here, so resultMembers
				// stays null and the outer post hook reports no added members.
				if (NewItemUtils.createNewItem(folder, null, type))
				{
				}
				else
				{
					com.tormelin.Item newItem = com.elrevia.tormelin.gui.model.SDKTypeUtils.createNewItem(folder, type);
					if(newItem != null)
					{
						IViewMembers edited = new ViewMemberList(newItem);
						om.preSubHookItems(new PreItemsOpEvent(source, edited, this));
						m_context.editItems(source, edited, 0, false, false);
						// If the item still reports isNew after editing, it goes in the event's
						// second member slot instead of the first.
						if (!newItem.isNew())
						{
							resultMembers = edited;
							nc.itemsAdded(edited);
							if (nc is com.elrevia.tormelin.gui.model.ItemContainer)
							{
								com.elrevia.tormelin.gui.model.ItemContainer ic = (com.elrevia.tormelin.gui.model.ItemContainer)nc;
								ic.setSelectedItems(edited);
							}
							om.postSubHookItems(new PostItemsOpEvent(source, edited, null, null, this));
						}
						else
						{
							om.postSubHookItems(new PostItemsOpEvent(source, null, edited, null, this));
						}
					}
				}
				om.postHookItems(new PostItemsOpEvent(source, resultMembers, null, null, this));
				// The log line is the ID, the type's display name and the folder's display name,
				// each separated by a single space.
				com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(new System.Text.StringBuilder().Append(getID()).Append(" ").Append(type.getDisplayName()).Append(" ").Append(folder.getDisplayName()).ToString());
			}
		}
		public override bool isEnabled(object source, ErrorHandler handler)
		{
			bool result = true;
			if (source == null)
				return false;
			// Enabling requires an INewItemContext with both a folder and a type; a merge preview
			// view, a new folder or a view for which getIsViewRO is true all disable it.
			if (!(source is com.elrevia.tormelin.gui.model.INewItemContext))
				return false;
			INewItemContext nc = (INewItemContext)source;
			if (nc.getFolder() != null && nc.getType() != null)
			{
				com.tormelin.View view = nc.getFolder().getView();
				if (view is com.tormelin.viewcomparemerge.MergePreview)
					return false;
				if (nc.getFolder().isNew())
					return false;
				result = !ItemOperation.getIsViewRO(view);
			}
			else
				result = false;
			return result;
		}
	}
}
