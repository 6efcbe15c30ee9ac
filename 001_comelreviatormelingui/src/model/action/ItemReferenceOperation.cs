/*
 * Base for operations on the selected references of an IReferenceContainer, mirroring
 * ItemOperation: the object overloads narrow the context and delegate to abstract typed methods.
 * performAction runs performItemReferencesAction and then logs the ID with the source item's
 * display name. There is no cleanup step.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	public abstract class ItemReferenceOperation : Operation
	{
		public ItemReferenceOperation()
		{
		}
		public override bool isEnabled(object context, ErrorHandler h)
		{
			if (context is com.elrevia.tormelin.gui.model.IReferenceContainer)
				return isEnabled((com.elrevia.tormelin.gui.model.IReferenceContainer)context, h);
			return false;
		}
		public abstract bool isEnabled(com.elrevia.tormelin.gui.model.IReferenceContainer container, ErrorHandler h);
		public override void performAction(object context, ErrorHandler h)
		{
			if (context is com.elrevia.tormelin.gui.model.IReferenceContainer)
			{
				com.elrevia.tormelin.gui.model.IReferenceContainer cont = (com.elrevia.tormelin.gui.model.IReferenceContainer)context;
				// An empty selection returns before the subclass or the logger runs; the array is
				// read directly, so it must not be null.
				if (cont.getSelectedReferences().Length == 0)
					return ;
				performItemReferencesAction(cont, h);
				if (((com.elrevia.tormelin.gui.model.IReferenceContainer)context).getSourceItem() != null)
					com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(new System.Text.StringBuilder().Append(getID()).Append(" ").Append(((com.elrevia.tormelin.gui.model.IReferenceContainer)context).getSourceItem().getDisplayName()).ToString());
			}
		}
		public abstract void performItemReferencesAction(com.elrevia.tormelin.gui.model.IReferenceContainer container, ErrorHandler h);
	}
}
