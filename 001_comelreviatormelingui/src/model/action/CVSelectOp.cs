/*
 * Change viewer operations for locating and diffing. CVSelectOp selects, in a view, the item
 * behind the selected change or change package, and CVSelectOpDotNet narrows when that action is
 * enabled. CVShowContentsOp diffs two files from the container's extended tool items.
 * CVSelectOp.performAction wraps the selection in the listener manager's hooks in this order:
 * preHookItems, preSubHookItems, the select, postSubHookItems, then postHookItems. The final post
 * hook runs even when the select throws.
 */
using System;
namespace com.elrevia.tormelin.gui.model.action
{
	
	public class CVSelectOp:Operation
	{
		public override System.String getID()
		{
			return "tormelin.changeviewer.select";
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
			
			if (container.getSelectedChanges().Length != 1)
				return false;
			
			com.tormelin.Change[] changes = container.getSelectedChanges();
			if (changes.Length != 1)
				return false;
			
			com.tormelin.Change change = changes[0];
			
			if (change != null)
			{
				// With one change selected, the selected side must have a link; a change with no
				// link on that side cannot be selected.
				if (container.isSourceSelected() && change.getSourceLink() == null) return false;
				if (container.isTargetSelected() && change.getTargetLink() == null) return false;
				return true;
			}

			// This is reached only when the single selected change entry is null; one selected
			// package then enables the action.
			com.tormelin.ChangePackage[] packages = container.getSelectedChangePackages();
			return packages.Length == 1;
		}
		
		public override void  performAction(System.Object source, ErrorHandler handler)
		{
			com.tormelin.ViewMember itemToSelect = null;
			IChangeContainer container = (IChangeContainer) source;
			TormeLinDesktop desktop = DialogUtils.getDesktop(source);
			com.tormelin.Change change = container.getFirstSelectedChange();
			if (change != null)
			{
				// The item for the selected side is passed through LinkSelectItemOp.validItem with
				// the desktop and the change's creation time, and its result replaces it.
				itemToSelect = container.isSourceSelected()?change.getSourceItem():change.getTargetItem();
				itemToSelect = LinkSelectItemOp.validItem(itemToSelect, desktop, change.getCreatedTime());
			}
			else
			{
				// With no change selected, the first selected package itself is the member to
				// select.
				itemToSelect = container.getFirstSelectedChangePackage();
			}

			OperationListenerManager listeners = OperationListenerManager.getManager();

			ViewMemberList items = new ViewMemberList();
			items.add(itemToSelect);
			// The one-item list is built before the hooks, so the pre and post events all carry
			// the same list object.
			listeners.preHookItems(new PreItemsOpEvent(source, items, this));

			bool found = false;
			IViewMembers found_items = null;
			IViewMembers items_in_other_views = null;
			IViewMembers unfound_items = null;
			try
			{
				listeners.preSubHookItems(new PreItemsOpEvent(source, items, this));
				found = LinkSelectItemOp.selectInView(itemToSelect, desktop, m_context);
				// The whole list is reported as found or as unfound; items_in_other_views is never
				// assigned in this method and stays null.
				if (found) found_items = items; else unfound_items = items;

				listeners.postSubHookItems(new PostItemsOpEvent(source, found_items, items_in_other_views, unfound_items, this));

				if (itemToSelect != null)
					com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + itemToSelect.getDisplayName());
			}
			catch (System.Exception t)
			{
				// On failure the error is shown, and the sub post hook reports every item as
				// unfound.
				m_context.showError(com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(t));
				listeners.postSubHookItems(new PostItemsOpEvent(source, null, null, items, this));
			}

			// Built from the variables, so if an exception was thrown before selectInView
			// returned, both found and unfound lists are null here.
			PostItemsOpEvent ev = new PostItemsOpEvent(source, found_items, items_in_other_views, unfound_items, this);
			listeners.postHookItems(ev);
		}
	}

    /// <summary>
    /// Stricter enablement: exactly one non-null change whose link on the selected side resolves to
    /// an item in the same view as the container's item. A package selection never enables it.
    /// </summary>
    public class CVSelectOpDotNet : CVSelectOp
    {
        public override bool isEnabled(Object source, ErrorHandler handler)
        {
            if (source is IChangeContainer)
            {
                IChangeContainer container = (IChangeContainer)source;

                if (container.getSelectedChanges().Length != 1)
                    return false;

                com.tormelin.Change change = container.getFirstSelectedChange();
                if (change == null)
                    return false;

                com.tormelin.LinkValue link = null;

                // Source wins when both sides report selected; if neither is selected, link stays
                // null and the method returns false.
                if (container.isSourceSelected())
                    link = change.getSourceLink();
                else if (container.isTargetSelected())
                    link = change.getTargetLink();
                
                if (link != null)
                {
                    com.tormelin.ViewMember item = link.toTormeLinItem();
                    if (item == null)
                        return false;
                    // Enabled only when the linked item's view matches the view of the container's
                    // own item.
                    return (item.getView() == ((com.tormelin.ViewMember)container.getItem()).getView());
                }
            }
            return false;
        }
    }

	public class CVShowContentsOp:Operation
	{
		public override System.String getID()
		{
			return "tormelin.changeviewer.compare.show.content";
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
			if (changes.Length != 1  &&  container.getSelectedChangePackages().Length != 1)
				return false;

			com.tormelin.LinkValue sourceLink = changes[0].getSourceLink();
			com.tormelin.LinkValue targetLink = changes[0].getTargetLink();

			System.String srcVer = sourceLink != null ? sourceLink.getVersionID() : null;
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
					// The auto-EOL flag is true whenever a client auto-EOL setting is present.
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
				// The extended tool items are the only difference from the content compare
				// operation's lookup.
				ToolItems compItems = ((IChangeContainer) source).getToolItemsEx();
				if (compItems != null)
				{
					items = compItems.getItems();
					com.tormelin.ViewMember f1 = items.getAt(0);
					com.tormelin.ViewMember f2 = items.getAt(1);
					
					// Both of the first two items must be files; otherwise null comes back and no
					// diff is run.
					if (!(f1 is com.tormelin.File)  ||  !(f2 is com.tormelin.File))
						items = null;
				}
			}
			
			return items;
		}
	}
}
