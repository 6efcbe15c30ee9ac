/*
 * Changes the behavior settings of the selected items: the view configuration, and whether items
 * branch on change. actionStarted shows a BehaviorComponent dialog once for the whole selection
 * and stores the chosen values in fields. performSingleItemAction then applies those fields to
 * each item, and actionEnded refreshes properties for the items that succeeded. cleanup resets the
 * stored configuration to null.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	using System;
	using ItemContainer = com.elrevia.tormelin.gui.model.ItemContainer;
	using Item = com.tormelin.Item;
	using Server = com.tormelin.Server;
	using View = com.tormelin.View;
	using ViewConfiguration = com.tormelin.ViewConfiguration;
	using ViewMember = com.tormelin.ViewMember;
	using ViewMemberBehavior = com.tormelin.ViewMemberBehavior;
	using BehaviorComponent = com.elrevia.tormelin.gui.BehaviorComponent;
	using IViewMembers = com.elrevia.tormelin.gui.model.IViewMembers;
	using IOException = java.io.IOException;
	using TypedResource = com.tormelin.TypedResource;
	using MergePreview = com.tormelin.viewcomparemerge.MergePreview;

	public class ItemBehaviorOp : MultiItemsOperation
	{
		private ViewConfiguration m_configuration = null;
		private bool m_branch = false;
		private bool m_branchEnabled = false;
		/// <summary>
		/// Both update flags are set to true when the dialog is accepted. For a multi-item
		/// selection, answering No to the matching question clears a flag, which skips that setting
		/// for every item.
		/// </summary>
		private bool m_updateConfig = false;
		private bool m_updateBranch = false;

		public ItemBehaviorOp() : base()
		{
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override void cleanup()
		{
			base.cleanup();
			m_configuration = null;
		}

		public override string getID()
		{
			return "tormelin.item.behavior";
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool useProgressDialog()
		{
			return true;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override string getSkippedMessage()
		{
			return "";
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isEnabled(ItemContainer c, ErrorHandler h)
		{
			IViewMembers selection = c.getSelectedItems();
			if (selection != null)
			{
				int cnt = selection.size();
				if (cnt == 0)
					return false;
				int max = getMaxSelection();
				// A negative maximum means the selection size is not limited.
				if ((max >= 0) && (cnt > max))
					return false;
				bool ro = isEnabledForROView();
				for (int i = 0; i < cnt; i++)
				{
					ViewMember vm = selection.getAt(i);
					// Because isEnabledForROView returns true, isViewRO is never consulted here. A
					// single item that fails isItemEnabled disables the whole selection.
					if (ro || !isViewRO(vm.getView()))
					{
						if (!isItemEnabled(vm))
							return false;
					}
					else
						return false;
				}
				return true;
			}
			return false;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isItemEnabled(ViewMember item)
		{
			return item != null && !((TypedResource)item).isNew() && !(item.getView() is MergePreview);
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isEnabledForROView()
		{
			return true;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool actionStarted(ItemContainer c, ErrorHandler h)
		{
			BehaviorComponent bc = new BehaviorComponent();
			IViewMembers items = c.getSelectedItems();
			bc.setItems(items);
			String title = Res.getString(ResIDs.ITEM_BEHAVIOR_TITLE);
			if (m_context.showOKCancelWithPack(bc, null, c, title, null/* since we are overriding actionEnded here, we do not need this*/, null))
			{
				m_branchEnabled = bc.getBranchEnabled();
				m_branch = bc.getBranchOnChange();
				m_configuration = bc.getViewConfiguration();
				m_updateConfig = true;
				m_updateBranch = true;

				bool bChanged = bc.isBranchChanged();
				bool cChanged = bc.isConfigurationChanged();
				// With more than one item, each setting the user left unchanged triggers a
				// yes/no/cancel question. Cancel aborts the operation, No skips that setting for
				// all items, and Yes applies the dialog's value anyway. A single selection applies
				// both settings without asking.
				if (items.size() > 1)
				{
					if (!bChanged)
					{
						String bLabel = Res.getString(ResIDs.BEHAVIOR_BRANCH_UNCHANGED_TEXT);
						ErrorHandlerOption op = UserInput.yesNoCancel(h, Res.formatKey(ResIDs.BEHAVIOR_UNCHANGED_FORMAT, new System.Object[] {bLabel}), 0);
						if (ErrorHandlerOption.CANCEL.Equals(op))
							return false;
						if (ErrorHandlerOption.NO.Equals(op))
							m_updateBranch = false;
					}
					if (!cChanged)
					{
						String cLabel = Res.getString(ResIDs.BEHAVIOR_CONFIG_UNCHANGED_TEXT);
						ErrorHandlerOption op = UserInput.yesNoCancel(h, Res.formatKey(ResIDs.BEHAVIOR_UNCHANGED_FORMAT, new System.Object[] {cLabel}), 0);
						if (ErrorHandlerOption.CANCEL.Equals(op))
							return false;
						if (ErrorHandlerOption.NO.Equals(op))
							m_updateConfig = false;
					}
				}
				return true;
			}
			return false;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override void actionEnded(ItemContainer c, PostItemsOpEvent @event, ErrorHandler h)
		{
			c.refreshProperties(@event.getSuccess());
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override string getItemDisplayName(ViewMember item)
		{
			return SDKDisplayNames.getItemPrimaryDisplay(item);
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override string getOperationDisplayName()
		{
			return Res.getString(ResIDs.BEHAVIOR_OPERATION_NAME);
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override int performSingleItemAction(ViewMember vm, bool last, ItemContainer container,
			OperationControl progress, ErrorHandler h)
		{
			// Returns 2 for new or non-Item members and for items whose server is not connected,
			// without touching their behavior.
			if (((TypedResource)vm).isNew() || !(vm is Item))
				return 2;
			Item item = (Item)vm;
			if (!((TypedResource)item).getServer().isConnected())
				return 2;
			ViewMemberBehavior v = item.getBehavior();
			if (m_updateConfig)
			{
				// A tip configuration is stored as floating; any other configuration is fixed on
				// the item.
				if (m_configuration.isTip())
					v.setFloatingConfiguration();
				else
					v.setConfiguration(m_configuration);
			}
			// Branch-on-change is written only if the dialog enabled it and the user did not
			// decline updating it.
			if (m_branchEnabled && m_updateBranch)
				v.setBranchOnChange(m_branch);
			// The behavior object is modified locally and takes effect only when it is set back on
			// the item.
			item.setBehavior(v);
			return 0;
		}
	}
}
