/*
 * Selects the files linked to the selected items in the nearest ViewComponent above the container.
 * isEnabled requires a selection and such an ancestor. performItemsAction switches to the tab of
 * the first file's type, then calls selectFiles, which subclasses can override.
 */
using System;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemFileLinkSelectAllOp : ItemFileLinkOp
	{
		
		public ItemFileLinkSelectAllOp ()
		{
			setTipsOnly (true);
		}
		/*protected*/ public override bool isEnabled (ItemContainer container, ErrorHandler h)
		{
			bool enabled = false;

			if (container.getSelectedItems().size() >= 1)
				enabled = true;
			
			if (enabled)
			{
				ViewComponent c = getViewComponentParent (container);
				if (c == null)
					enabled = false;
			}

			return enabled;
		}
		/*protected*/ public virtual ViewComponent getViewComponentParent (ItemContainer container)
		{
			// Walks up the component parents and returns the first ViewComponent, or null when the
			// chain ends without one.
			for (Object parent = DialogUtils.getComponentParent(container); parent != null; 
				parent = DialogUtils.getComponentParent(parent))
				if (parent is ViewComponent)
					return (ViewComponent)parent;
			return null;
		}
		/// <summary>
		/// Selects, in the enclosing view component, the files linked to the selected items.
		/// </summary>
		public override void performItemsAction (ItemContainer container, ErrorHandler h)
		{
			ViewComponent c = getViewComponentParent (container);
			IViewMembers files = getLinkedFilesFromView (container);
			// Does nothing when there is no ancestor or no linked file.
			if (c != null && files.size() > 0)
			{
				c.selectComponentTab (files.getAt(0).getType());
				selectFiles (c, files);
			}
		}
		/// <summary>
		/// Leaves just the files selected.
		/// </summary>
		/*protected*/ public virtual void selectFiles (ViewComponent c, IViewMembers files)
		{
			c.selectItems (files);
		}
		public override String getID()
		{
			return "tormelin.item.link.select.all";
		}
	}
}
