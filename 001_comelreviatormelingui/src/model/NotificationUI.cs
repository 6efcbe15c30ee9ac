/*
 * Shows, hides and refreshes notification displays for each component GUID.
 * setNotificationItemsContext supplies the source of the items, and register adds item types.
 */
using System;
using com.tormelin.util;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /** @\*internalexclude\**/
    public interface NotificationUI
    {
        void setNotificationItemsContext(NotificationItemsContext context);
        void show(GUID componentGUID);
        void register(com.tormelin.Type type);
        void hide(GUID componentGUID);
        void hideAll();
        void refresh(GUID componentGUID);
    }
}
