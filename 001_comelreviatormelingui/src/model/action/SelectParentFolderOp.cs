/*
 * Moves the active view to the parent folder of the first selected item, then writes the selection
 * back into the container. performAction calls isEnabled itself, so the same checks guard both
 * methods, and both reach the active view through TormeLinDesktopContext.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using System.Runtime.CompilerServices;

	public class SelectParentFolderOp : ItemOperation
    {
        public SelectParentFolderOp() {
        }
        public override void  cleanup() {
        }

        /// <summary>
        /// Only the first selected member is examined. It must be an Item whose parent folder
        /// differs from the folder the active view is showing, so an item already in the current
        /// folder disables the operation.
        /// </summary>
        public override bool isEnabled(ItemContainer container, ErrorHandler h) {
            if (container == null) return false;
            IViewMembers
                members = container.getSelectedItems();

            if (members == null) return false;
            if (members.size() <= 0) return false;
            com.tormelin.ViewMember
                vm = (com.tormelin.ViewMember)members.get(0);

            if (vm is com.tormelin.Item) {
                com.tormelin.Item
                    item = (com.tormelin.Item)vm;
                com.tormelin.Folder
                    folder = item.getParentFolder();
                TormeLinDesktop
                    desktop = TormeLinDesktopContext.getDesktop();
                ViewComponent
                    view = desktop.getActiveViewComponent();
                com.tormelin.Folder
                    active_folder = view.getCurrentFolder();
                return !folder.Equals(active_folder);
            }

            return false;
        }

        public override void  performItemsAction(ItemContainer container, ErrorHandler h) {
            if (isEnabled(container, h)) {
                IViewMembers
                    members = container.getSelectedItems();
                com.tormelin.Item
                    item = (com.tormelin.Item)members.get(0);
                com.tormelin.Folder
                    folder = item.getParentFolder();
                TormeLinDesktop
                    desktop = TormeLinDesktopContext.getDesktop();
                ViewComponent
                    view = desktop.getActiveViewComponent();
                // The folder is changed first and the same members collection is then handed back,
                // so the items selected before the change are set as the selection again
                // afterwards.
                view.setCurrentFolder(folder);
                container.setSelectedItems(members);
            }
        }

        public override String getID() => "tormelin.selectparentfolder";
    }
}
