/*
 * Base for operations that act on an ItemContainer. Both object entry points narrow the context to
 * ItemContainer and delegate to the abstract overloads; any other context is reported as disabled
 * or ignored. performAction runs the subclass's performItemsAction, logs the ID with the item
 * type's display name, and calls cleanup in a finally block, so per-run state is reset even when
 * the action throws.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	public abstract class ItemOperation : Operation
	{
		public ItemOperation()
		{
		}
		public override bool isEnabled(object context, ErrorHandler h)
		{
			if (context is com.elrevia.tormelin.gui.model.ItemContainer)
				return isEnabled((com.elrevia.tormelin.gui.model.ItemContainer)context, h);
			return false;
		}
		public override void performAction(object context, ErrorHandler h)
		{
			try
			{
				if (context is com.elrevia.tormelin.gui.model.ItemContainer)
				{
					com.elrevia.tormelin.gui.model.ItemContainer cont = (com.elrevia.tormelin.gui.model.ItemContainer)context;
					performItemsAction(cont, h);
					if (((com.elrevia.tormelin.gui.model.ItemContainer)context).getItemType() != null)
						com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(new System.Text.StringBuilder().Append(getID()).Append(" ").Append(((com.elrevia.tormelin.gui.model.ItemContainer)context).getItemType().getDisplayName()).ToString());
				}
			}
			finally
			{
				// cleanup also runs when the context is not an ItemContainer and
				// performItemsAction was never called.
				cleanup();
			}
		}
		public abstract bool isEnabled(com.elrevia.tormelin.gui.model.ItemContainer container, ErrorHandler h);
		public abstract void performItemsAction(com.elrevia.tormelin.gui.model.ItemContainer container, ErrorHandler h);
		public abstract void cleanup();
		public virtual bool isViewRO(com.tormelin.View view)
		{
			return getIsViewRO(view);
		}
		/// <summary>
		/// A null view makes getIsViewRO return true, so a folder without a view disables
		/// ItemNewOp.
		/// </summary>
		public static bool getIsViewRO(com.tormelin.View view)
		{
			if (view == null)
				return true;
			return com.elrevia.tormelin.gui.model.SDKTypeUtils.isViewRO(view);
		}
	}
}
