/*
 * Toggles whether an IFolderTree source shows NIV folders. isToggleOn reports the current state,
 * and performAction stores the new value both in the tree and, for the view of the root folder, in
 * ExtraPersonalOptions.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using System.Runtime.CompilerServices;

	public class ShowNIVFoldersOp : ToggleOperation
    {
        public override bool isToggleOn(Object source, ErrorHandler h) {
            if (source != null && (source is IFolderTree)) {
                return ((IFolderTree)source).getShowNIVFolders();
            }

            return false;
        }

        public override String getID() => "tormelin.folder.shownivfolders";

        public override void performAction(Object source, ErrorHandler handler) {
            if (source != null && (source is IFolderTree)) {
                IFolderTree
                    active = (IFolderTree)source;
                // The new value is the inverse of the tree's current setting. It is saved for the
                // root folder's view before being applied to the tree. With no root folder only
                // the tree changes, and nothing is logged.
                bool
                    value = !active.getShowNIVFolders();
                com.tormelin.Folder
                    root = active.getRootFolder();

                if (root != null) {
                    ExtraPersonalOptions.setShowNIVFolders(root.getView(), value);
                }

                active.setShowNIVFolders(value);

                if (root != null) {
                    TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + root.getDisplayName());
                }
            }
        }

        /// <summary>
        /// Any IFolderTree enables it. Any other or null source disables it, and isToggleOn reports
        /// false for such a source.
        /// </summary>
        public override bool isEnabled(Object source, ErrorHandler handler) {
            if (source == null || (source is IFolderTree) != true) {
                return false;
            }

            return true;
        }

        public ShowNIVFoldersOp() {
        }
    }
}
