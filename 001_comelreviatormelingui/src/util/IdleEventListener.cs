/*
 * Callback invoked with no arguments on an idle event.
 */
namespace com.elrevia.tormelin.gui.util {
    /**@\*promote\**/
    public interface IdleEventListener {
        void idleEvent();
    }
}
