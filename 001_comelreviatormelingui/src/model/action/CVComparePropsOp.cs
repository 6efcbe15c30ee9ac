/*
 * Operation that opens a dialog comparing the properties of two view members taken from a change
 * container's tool items. Unlike the content compare, getCompareItems applies no type check, so
 * any two members are passed on. isEnabled uses the same selection and version test as the content
 * compare, and it also requires that the container currently supplies tool items. performAction
 * passes the first and second tool items to showComparePropsDialog and then logs both display
 * names.
 */
using System;
namespace com.elrevia.tormelin.gui.model.action
{
	
	public class CVComparePropsOp:Operation
	{
		public override System.String getID()
		{
			return "tormelin.changeviewer.compare.props";
		}
		
		public override bool  isEnabled(System.Object source, ErrorHandler handler)
		{
			if (!(source is IChangeContainer))
				return false;

			IChangeContainer container = (IChangeContainer) source;

			com.tormelin.Change[] changes = container.getSelectedChanges();
			if (changes.Length != 1  &&  container.getSelectedChangePackages().Length != 1)
				return false;

			com.tormelin.LinkValue sourceLink = changes[0].getSourceLink();
			com.tormelin.LinkValue targetLink = changes[0].getTargetLink();

			System.String srcVer = sourceLink != null ? sourceLink.getVersionID() : null;
			if (sourceLink != null  &&  targetLink != null  &&  srcVer != null  &&  srcVer.Equals(targetLink.getVersionID()))
			{
                return false;
			}
			
			// The action turns off when the container has no tool items, so performAction's null
			// check rarely triggers after enablement.
			IViewMembers items = getCompareItems(source);
			return items != null;
		}
		
		public override void  performAction(System.Object source, ErrorHandler handler)
		{
			IViewMembers items = getCompareItems(source);
			if (items != null)
			{
				OperationListenerManager listeners = OperationListenerManager.getManager();
				// The first tool item becomes the dialog's first side and the second item its
				// other side.
				com.tormelin.ViewMember del = (com.tormelin.ViewMember) items.getAt(0);
				com.tormelin.ViewMember ins = (com.tormelin.ViewMember) items.getAt(1);
				
				m_context.showComparePropsDialog(source, del, ins);

                // Logging is skipped when either side is null, but the dialog has already been
                // shown by then.
                if (del != null && ins != null)
                    com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + del.getDisplayName() + " " + ins.getDisplayName());
			}
		}
		
		virtual public IViewMembers getCompareItems(System.Object source)
		{
			IViewMembers items = null;
			if (source is IChangeContainer)
			{
				ToolItems compItems = ((IChangeContainer) source).getToolItems();
				if (compItems != null)
					items = compItems.getItems();
			}
			
			return items;
		}
	}
}
