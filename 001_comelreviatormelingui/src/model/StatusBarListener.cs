/*
 * Receives notice when the status bar data or its process item changes.
 */
namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    public interface StatusBarListener {
        void statusBarDataChanged();
        void statusBarProcessItemChanged();
    }
}
