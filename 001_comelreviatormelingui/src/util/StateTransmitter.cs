/*
 * Passes a single enabled flag down to its child components.
 */
namespace com.elrevia.tormelin.gui.util {
    /**@\*internalexclude\**/
    public interface StateTransmitter {
        void setChildrenEnabled(bool enable);
    }
}
