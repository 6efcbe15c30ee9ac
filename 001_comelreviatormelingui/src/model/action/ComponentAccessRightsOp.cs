/*
 * Opens the access-rights viewer for the item type of an ItemContainer source, on that type's
 * server. The object overload of isEnabled decides by whether the type supports filters and
 * queries, while the container overload always returns true.
 */
using System;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class ComponentAccessRightsOp : ItemOperation 
	{
		public override string getID() 
		{
			return "tormelin.component.accessrights";
		}

		public override void performAction(object context, ErrorHandler h)
		{
			// cleanup runs in finally, so it follows every call, even when the source is not a
			// container or the viewer throws.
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

		public override bool isEnabled(object context, ErrorHandler h)
		{
			if (context is ItemContainer)
			{
				ItemContainer container = (ItemContainer) context;
				com.tormelin.Type type = container.getItemType();
				return SDKTypeUtils.supportsFiltersAndQueries(type);
			}
			return false;
		}

		public override bool isEnabled(ItemContainer container, ErrorHandler h)
		{
			return true;
		}

		public override void cleanup()
		{
		}

		public override void performItemsAction(ItemContainer container, ErrorHandler h)
		{
			m_context.showAccessRightsViewer(container, container.getItemType(), container.getItemType().getServer());
		}
	}
}
