/*
 * Operation that shows a remote diff of two files taken from a change container's tool items.
 * isEnabled checks only the selection: there must be one change or one package, and the change's
 * source and target links must not carry the same version ID. performAction relies on
 * getCompareItems, which returns the tool item list only when its first two members are both File
 * objects. keepFocus returns true, and an IOException from the diff is rethrown wrapped in
 * NestedException.
 */
using System;
namespace com.elrevia.tormelin.gui.model.action
{
	
	public class CVCompareContentsOp:Operation
	{
		public override System.String getID()
		{
			return "tormelin.changeviewer.compare.content";
		}
		public override bool keepFocus()
		{
			return true;
		}
		
		public override bool  isEnabled(System.Object source, ErrorHandler handler)
		{
			if (!(source is IChangeContainer))
				return false;

			IChangeContainer container = (IChangeContainer) source;

			com.tormelin.Change[] changes = container.getSelectedChanges();
			if (changes.Length != 1 && container.getSelectedChangePackages().Length != 1)
				return false;

			com.tormelin.LinkValue sourceLink = changes[0].getSourceLink();
			com.tormelin.LinkValue targetLink = changes[0].getTargetLink();

			System.String srcVer = sourceLink != null ? sourceLink.getVersionID() : null;
			// Equal versions leave nothing to compare; for example, both links at version 1.3
			// disable the action. A missing link or a missing source version leaves it enabled.
			if (sourceLink != null  &&  targetLink != null  &&  srcVer != null  &&  srcVer.Equals(targetLink.getVersionID()))
				return false;

			return true;
		}
		
		public override void  performAction(System.Object source, ErrorHandler handler)
		{
			IViewMembers items = getCompareItems(source);
			if (items != null)
			{
				OperationListenerManager listeners = OperationListenerManager.getManager();
				com.tormelin.File f1 = (com.tormelin.File) items.getAt(0);
				com.tormelin.File f2 = (com.tormelin.File) items.getAt(1);
				
			
				try
				{
					// The last argument is true whenever FileUtils.getClientAutoEOL returns a
					// non-null setting.
					m_context.diffRemote(this, handler, f1, f2, (FileUtils.getClientAutoEOL() != null));
					
					if (f1 != null  &&  f2 != null)
						com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + f1.getDisplayName() + " " + f2.getDisplayName());
				}
				catch (java.io.IOException e)
				{
					throw new NestedException(e);
				}
			}
		}
		
		virtual public IViewMembers getCompareItems(System.Object source)
		{
			IViewMembers items = null;
			if (source is IChangeContainer)
			{
				ToolItems compItems = ((IChangeContainer) source).getToolItems();
				if (compItems != null)
				{
					items = compItems.getItems();
					com.tormelin.ViewMember f1 = items.getAt(0);
					com.tormelin.ViewMember f2 = items.getAt(1);
					
					// Both of the first two items must be files; otherwise null comes back and
					// performAction does nothing.
					if (!(f1 is com.tormelin.File)  ||  !(f2 is com.tormelin.File))
						items = null;
				}
			}
			
			return items;
		}
	}
}
