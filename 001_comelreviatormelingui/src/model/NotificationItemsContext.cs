/*
 * Store of notification items for each component, keyed by GUID, that can list the items, remove
 * one or all of them, and refresh them.
 */
using com.tormelin;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model {
    /**@\*internalexclude\**/
    public interface NotificationItemsContext {
        Item[] getAllItems(GUID component);
        void removeAllItems(GUID component);
        void removeItem(GUID component, Item item);
        void refreshItems(GUID component);
    }
}
