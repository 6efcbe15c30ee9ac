/*
 * Opens the custom property dialog for an ItemContainer's item type instead of acting per item:
 * actionStarted shows the dialog and actionEnded refreshes the properties of all items. The
 * per-item hooks return null or 0, and no progress dialog is used. performAction always calls
 * cleanup, and it logs the type's display name when the container has a type.
 */
using System;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class CustomizeTypeOp : MultiItemsOperation 
	{
		public override string getID() 
		{
			return "tormelin.item.customize";
		}

		public override bool useProgressDialog()
		{
			return false;
		}

		public override System.String getSkippedMessage()
		{
			return null;
		}
		
		public override bool isEnabled(ItemContainer c, ErrorHandler h)
		{
			com.tormelin.Server server = c.getItemType().getServer();
			// Enabled when the type's server has any one of the three product codes.
			return server.hasProductCode(com.tormelin.Server.ProductCode.ELITE) || server.hasProductCode(com.tormelin.Server.ProductCode.ENTERPRISE) || server.hasProductCode(com.tormelin.Server.ProductCode.CUSTOMIZATION);
		}

		public override bool isItemEnabled(ViewMember item)
		{
			return true;
		}

		/// <summary>
		/// Allowed on read-only views as well.
		/// </summary>
		public override bool isEnabledForROView()
		{
			return true;
		}

		public override void performAction(object context, ErrorHandler h)
		{
			try
			{
				if (context is ItemContainer)
				{
					ItemContainer container = (ItemContainer) context;
					performItemsAction(container, h);
					if (((ItemContainer) context).getItemType() != null)
					{
						TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + ((ItemContainer) context).getItemType().getDisplayName());
					}
				}
			}
			finally
			{
				cleanup();
			}
		}

		public override bool actionStarted(ItemContainer c, ErrorHandler h)
		{
			CustomPropertyComponent customPropComp = new CustomPropertyComponent();
			customPropComp.initByType((ViewMember.Type) c.getItemType());
			m_context.showClose(customPropComp, c, Res.getString(ResIDs.CUSTOMIZE_PROP_DIALOG_TITLE));
			return true;
		}

		public override void actionEnded(ItemContainer c, PostItemsOpEvent @event, ErrorHandler h)
		{
			// All items are refreshed, not just the selection, because the dialog edits the type
			// that every item shares.
			c.refreshProperties(c.getAllItems());
		}

		public override System.String getItemDisplayName(com.tormelin.ViewMember item)
		{
			return null;
		}

		public override System.String getOperationDisplayName()
		{
			return null;
		}

		public override int performSingleItemAction(com.tormelin.ViewMember item, bool last, ItemContainer container, OperationControl progress, ErrorHandler h)
		{
			return 0;
		}
	}
}
