/*
 * Supplies the target folder and type for new items, and receives the items once they are added.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    public interface INewItemContext {
        Folder getFolder();
        com.tormelin.Type getType();
        void itemsAdded(IViewMembers items);
    }
}
