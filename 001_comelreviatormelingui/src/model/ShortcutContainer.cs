/*
 * Supplies what a shortcut captures: the view, type, folder, scope, view type, both filters, the
 * selected items and the name of the selected viewer.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    public interface ShortcutContainer {
        View getView();
        com.tormelin.Type getType();
        Folder getFolder();
        bool isFullScope();
        int getViewType();
        Filter getFilter();
        IViewMembers getSelectedItems();
        Filter getCPFilter();
        String getSelectedViewer();
    }
}
