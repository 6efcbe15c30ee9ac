/*
 * Operation that opens the item editor for the source or target item of the first selected change,
 * depending on which side the container has selected. isEnabled and performAction share getItem,
 * so the action is enabled only when exactly one change is selected and that side yields an item.
 */
using System;
namespace com.elrevia.tormelin.gui.model.action
{
	
	public class CVItemPropertiesOp:Operation
	{
		public override System.String getID()
		{
			return "tormelin.changeviewer.itemprops";
		}
		
		public override bool  isEnabled(System.Object source, ErrorHandler handler)
		{
			if (!(source is IChangeContainer))
				return false;

			IChangeContainer container = (IChangeContainer) source;
			
			return container.getSelectedChanges().Length == 1  &&  getItem(source) != null;
		}
		
		public override void  performAction(System.Object source, ErrorHandler handler)
		{
			com.tormelin.Item item = getItem(source);
			if (item != null)
			{
				bool allowRevert = false;
				m_context.editItems(source, new ViewMemberList(item), 0, true, allowRevert);
				
				com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + item.getDisplayName());
			}
		}
		
		private com.tormelin.Item getItem(System.Object source)
		{
			if (source is IChangeContainer)
			{
				IChangeContainer container = (IChangeContainer) source;
				com.tormelin.Change change = container.getFirstSelectedChange();
				if (change != null)
					return container.isSourceSelected()?change.getSourceItem():change.getTargetItem();
			}
			
			return null;
		}
	}
}
