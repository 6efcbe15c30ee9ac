/*
 * Hands out an IItemEditor for each item, and opens items for editing in a window, one at a time
 * or in bulk, starting at a given index and optionally forced read-only.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    public interface ItemEditorFactory {
        IItemEditor getEditor(ViewMember item);
        bool editInWindow(Object parent, IViewMembers items, int firstItemIndex, bool forceReadOnly);
        bool bulkEditInWindow(Object component, IViewMembers list, int firstItemIndex, bool forceReadOnly);
    }
}
