/*
 * Saves the current ShortcutContainer to a shortcut file chosen by the user. The operation is
 * enabled only for ShortcutContainer contexts and accepts any selection. segregate keeps the whole
 * selection as one group. doBulkOperation proposes a default file name, asks m_context for the
 * target file and writes it with Shortcut.createShortcut. It returns true only when a file was
 * chosen and written without error.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemSaveShortcutOp : BulkItemsOperation
	{
		public ItemSaveShortcutOp()
		{
		}
		public override void performAction(object context, ErrorHandler h)
		{
			if (context is com.elrevia.tormelin.gui.model.ItemContainer)
			{
				com.elrevia.tormelin.gui.model.ItemContainer cont = (com.elrevia.tormelin.gui.model.ItemContainer)context;
				performItemsAction(cont, h);
				if (((com.elrevia.tormelin.gui.model.ItemContainer)context).getItemType() != null)
					com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(new System.Text.StringBuilder().Append(getID()).Append(" ").Append(((com.elrevia.tormelin.gui.model.ItemContainer)context).getItemType().getDisplayName()).ToString());
			}
		}
		public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped)
		{
			return list;
		}
		public override bool isEnabled(com.elrevia.tormelin.gui.model.ItemContainer container, ErrorHandler h)
		{
			if (container is com.elrevia.tormelin.gui.model.ShortcutContainer)
				return true;
			return false;
		}
		public override bool isEnabled(IViewMembers list)
		{
			return true;
		}
		public override bool doBulkOperation(com.elrevia.tormelin.gui.model.ItemContainer container, IViewMembers validItems, ErrorHandler h)
		{
			if (container is com.elrevia.tormelin.gui.model.ShortcutContainer)
			{
				com.elrevia.tormelin.gui.model.ShortcutContainer sc = (com.elrevia.tormelin.gui.model.ShortcutContainer)container;
				string defaultFileName = SDKDisplayNames.getDefaultShortcutFileName(sc);
				// A null file means no file was chosen, so false is returned and nothing is
				// written.
				java.io.File file = m_context.showSaveShortcutFileChooser(defaultFileName, sc);
				if (file != null)
				{
					try
					{
						com.elrevia.tormelin.gui.model.Shortcut.createShortcut(file, sc);
						return true;
					}
					catch (java.io.IOException e)
					{
						m_context.showError(e);
					}
				}
			}
			return false;
		}
		public override IViewMembers[] segregate(IViewMembers selection)
		{
			IViewMembers[] result = new IViewMembers[1];
			result[0] = selection;
			return result;
		}
		public override string getID()
		{
			return "tormelin.item.shortcut";
		}
	}
}
