/*
 * Operation that opens properties for the selection of a change container. If a single change is
 * selected, it shows a properties dialog with a close button. Otherwise it opens the first
 * selected change package in the item editor. performAction asks getChange first and uses
 * getChangePackage only when no change comes back, so a change wins when both kinds are selected.
 * Both lookups are virtual and return null for any source that is not an IChangeContainer.
 */
using System;
namespace com.elrevia.tormelin.gui.model.action
{
	
	public class CVChangePropertiesOp:Operation
	{
		public override System.String getID()
		{
			return "tormelin.changeviewer.props";
		}
		
		public override void  performAction(System.Object source, ErrorHandler handler)
		{
			com.tormelin.Change change = getChange(source);
			
			if (change != null)
			{
				ChangePropertiesComponent propsComp = new ChangePropertiesComponent();
				propsComp.setChange(change);
				// The dialog title comes from the component itself, so setChange must run before
				// getDialogTitle is read.
				m_context.showClose(propsComp, source, propsComp.getDialogTitle());

				com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + change.getDisplayName());
			}
			else
			{
				com.tormelin.ChangePackage changePackage = getChangePackage(source);
				
				if (changePackage != null)
				{
					// The local name marks the false passed as the last editItems argument.
					bool allowRevert = false;
					m_context.editItems(source, new ViewMemberList(changePackage), 0, true, allowRevert);

					com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + changePackage.getDisplayName());
				}
			}
		}
		
		public override bool  isEnabled(System.Object source, ErrorHandler handler)
		{
			if (!(source is IChangeContainer))
				return false;

			IChangeContainer container = (IChangeContainer) source;
			
			// Enabled when exactly one change or exactly one package is selected; for example, two
			// changes plus one package still enables it.
			return container.getSelectedChanges().Length == 1 || container.getSelectedChangePackages().Length == 1;
		}
		
		virtual public com.tormelin.ChangePackage getChangePackage(System.Object source)
		{
			if (source is IChangeContainer)
			{
				IChangeContainer container = (IChangeContainer) source;
				return container.getFirstSelectedChangePackage();
			}
			
			return null;
		}
		virtual public com.tormelin.Change getChange(System.Object source)
		{
			if (source is IChangeContainer)
			{
				IChangeContainer container = (IChangeContainer) source;
				return container.getFirstSelectedChange();
			}
			
			return null;
		}
	}
}
