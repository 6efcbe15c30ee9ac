/*
 * Detaches labels from a selection of items through a modal dialog. Its structure is the same as
 * the attach operation, but the dialog always lists labels only. getValidItems puts the
 * getValid(true) members into skipped. doBulkOperation configures an ItemLabelComponent from the
 * first item's view and passes it to showOKCancel with a DetachLabelValidator, whose isValidInput
 * calls detachItems. When the dialog returns true, the container refreshes the items' properties.
 */
using System;
using com.tormelin;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemLabelDetachOp : ItemLabelOp
	{
		public ItemLabelDetachOp()
		{
			return;
		}

		public override string getID()
		{
			return "tormelin.item.detachlabel";
		}

		public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped)
		{
			// The getValid(true) members are skipped, and the getValid(false) members are the ones
			// the dialog acts on.
			skipped.addAll(list.getValid(true));
			return list.getValid(false);
		}

		/// <summary>
		/// Enabled when the first item's view passes canChangeItemLabels and at least one item is
		/// not new; an empty or null list is disabled.
		/// </summary>
		public override bool isEnabled(IViewMembers list)
		{
			if (list == null || list.size() == 0)
			{
				return false;
			}

			View view = list.getAt(0).getView();
			if (!ItemLabelOp.canChangeItemLabels(view))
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
			ItemLabelComponent itemLabelComponent = new ItemLabelComponent();
			itemLabelComponent.setItems(validItems);
			itemLabelComponent.setView(view);
			itemLabelComponent.setShowFolderScope(false);
			// Always true here: only labels are offered for detaching, unlike the attach
			// operation, where a field decides this.
			itemLabelComponent.setShowLabelsOnly(true);
			String title = Res.getString(ResIDs.DETACH_A_LABEL_TITLE);
			ItemLabelComponent itemLabelComponent2 = itemLabelComponent;

			// Detaching happens inside the validator, so the dialog accepts only when detachItems
			// returns true.
			InputValidator validator = new ItemLabelDetachOp.DetachLabelValidator(this, itemLabelComponent2);
			bool flag = this.m_context.showOKCancel(itemLabelComponent2, container, title, validator);
			if (flag)
			{
				// Refresh runs only after a true result from the dialog.
				container.refreshProperties(validItems);
			}

			return flag;
		}

		public override IViewMembers[] segregate(IViewMembers selection)
		{
			return BulkItemsOperation.segregateByViewAndType(selection);
		}

		public class DetachLabelValidator: InputValidator
		{
			private ItemLabelDetachOp m_op;

			public readonly ItemLabelComponent m_component;
			public virtual bool isValidInput()
			{
				return this.m_component.detachItems();
			}

			public DetachLabelValidator(ItemLabelDetachOp op, ItemLabelComponent component)
			{
				this.m_op = op;
				this.m_component = component;
			}
		}
	}
}
