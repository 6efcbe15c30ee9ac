/*
 * Gets servers from ServerInfo, gives the MultipleOpenMgr, and says whether the shortcut is a
 * workspace shortcut.
 */
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface ShortcutContext {
        Server getServer(ServerInfo info);
        MultipleOpenMgr getMultipleOpenMgr();
        bool isWorkspaceShortcut();
    }
}
