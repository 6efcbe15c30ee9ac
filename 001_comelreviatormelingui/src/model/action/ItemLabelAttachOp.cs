/*
 * Attaches existing labels to a selection of items through a modal dialog. The segregate method
 * groups the selection by view and type. getValidItems moves the getValid(true) members into the
 * skipped list. doBulkOperation builds an ItemLabelComponent for the remaining items, using the
 * first item's view. It shows the component through showOKCancel together with an
 * AttachLabelValidator, whose isValidInput performs the attach. When the dialog returns true, the
 * items' properties are refreshed. The m_labelsOnly flag, set beforehand through setLabelsOnly, is
 * handed to the dialog as its labels-only setting.
 */
using System;
using com.tormelin;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemLabelAttachOp : ItemLabelOp
	{
		/// <summary>
		/// Copied into each new dialog by doBulkOperation; false unless setLabelsOnly is called
		/// before the operation runs.
		/// </summary>
		private bool m_labelsOnly;

		public ItemLabelAttachOp()
		{
			this.m_labelsOnly = false;
			return;
		}

		public virtual void setLabelsOnly(bool val)
		{
			this.m_labelsOnly = val;
			return;
		}

		public override string getID()
		{
			return "tormelin.item.attachlabel";
		}

		/// <summary>
		/// Members returned by getValid(true) are appended to skipped, and only the getValid(false)
		/// members are returned for the operation.
		/// </summary>
		public override IViewMembers getValidItems(IViewMembers selection, ViewMemberList skipped)
		{
			skipped.addAll(selection.getValid(true));
			return selection.getValid(false);
		}

		/// <summary>
		/// Only the first item's view is checked. At least one item must not be new: a selection of
		/// three items that are all new returns false.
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
			itemLabelComponent.setShowLabelsOnly(this.m_labelsOnly);
			String title = Res.getString(ResIDs.ATTACH_A_LABEL_TITLE);
			ItemLabelComponent itemLabelComponent2 = itemLabelComponent;

			// The validator does the actual attach, and attachItems' result is what the dialog
			// receives as the validity of the input.
			InputValidator validator = new ItemLabelAttachOp.AttachLabelValidator(this, itemLabelComponent2);
			bool flag = this.m_context.showOKCancel(itemLabelComponent2, container, title, validator);
			if (flag)
			{
				// Properties are refreshed only when showOKCancel returns true; a cancelled dialog
				// leaves the container untouched.
				container.refreshProperties(validItems);
			}

			return flag;
		}

		public override IViewMembers[] segregate(IViewMembers selection)
		{
			return BulkItemsOperation.segregateByViewAndType(selection);
		}

		public class AttachLabelValidator: InputValidator
		{
			private ItemLabelAttachOp m_op;

			public readonly ItemLabelComponent m_component;
			public virtual bool isValidInput()
			{
				return this.m_component.attachItems();
			}

			public AttachLabelValidator(ItemLabelAttachOp op, ItemLabelComponent component)
			{
				this.m_op = op;
				this.m_component = component;
			}
		}
	}
}
