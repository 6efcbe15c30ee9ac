/*
 * Creates a new revision label and attaches the selected items to it through a modal
 * NewLabelComponent dialog. getValidItems skips the getValid(true) members. doBulkOperation sets
 * the component's view from the first valid item, passes it the items, and marks it as not being
 * for a folder. The component goes to showOKCancel with a NewLabelValidator. Unlike the attach and
 * detach operations, enablement uses isViewRO and a MergePreview check instead of
 * canChangeItemLabels.
 */
using System;
using com.tormelin;
using com.tormelin.viewcomparemerge;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemLabelNewOp : ItemLabelOp
	{
		public ItemLabelNewOp()
		{
			return;
		}

		public override string getID()
		{
			return "tormelin.item.newlabel";
		}

		public override IViewMembers getValidItems(IViewMembers selection, ViewMemberList skipped)
		{
			skipped.addAll(selection.getValid(true));
			return selection.getValid(false);
		}

		/// <summary>
		/// Disabled for an empty list, a read-only or merge-preview view of the first item, or a
		/// list whose items are all new.
		/// </summary>
		public override bool isEnabled(IViewMembers list)
		{
			if (list == null || list.size() == 0)
			{
				return false;
			}

			View view = list.getAt(0).getView();
			if (this.isViewRO(view) || (Object) view is MergePreview)
			{
				return false;
			}

			int num = list.size();
			for (int i = 0; i < num; i++)
			{
				if (!((TypedResource)list.getAt(i)).isNew())
				{
					return true;
				}
			}

			return false;
		}

		public override bool doBulkOperation(ItemContainer container, IViewMembers validItems, ErrorHandler h)
		{
			if (validItems == null || validItems.size() == 0)
			{
				return false;
			}

			View view = validItems.getAt(0).getView();
			NewLabelComponent newLabelComponent = new NewLabelComponent();
			IViewMembers viewMembers = validItems;
			newLabelComponent.setView(view);
			newLabelComponent.setItems(viewMembers);
			// false tells the component the label is for items rather than a folder.
			newLabelComponent.setIsFolder(false);
			String title = Res.getString(ResIDs.ATTACH_A_NEW_REVISION_LABEL_TITLE);
			NewLabelComponent newLabelComponent2 = newLabelComponent;

			InputValidator validator = new ItemLabelNewOp.NewLabelValidator(this, newLabelComponent2);
			bool flag = this.m_context.showOKCancel(newLabelComponent2, container, title, validator);
			if (flag)
			{
				container.refreshProperties(validItems);
			}

			return flag;
		}

		public override IViewMembers[] segregate(IViewMembers selection)
		{
			return BulkItemsOperation.segregateByViewAndType(selection);
		}

		public class NewLabelValidator: InputValidator
		{
			private ItemLabelNewOp m_op;

			public readonly NewLabelComponent m_component;
			public virtual bool isValidInput()
			{
				// attachItemsToNewLabel's outcome is not checked; the validator always reports the
				// input as valid, so the dialog's result rests on the user's choice.
				this.m_component.attachItemsToNewLabel();
				return true;
			}

			public NewLabelValidator(ItemLabelNewOp op, NewLabelComponent component)
			{
				this.m_op = op;
				this.m_component = component;
			}
		}
	}
}
