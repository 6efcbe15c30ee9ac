/*
 * Receives the updated amount of remaining work as a double.
 */
namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    public interface WorkRecordModelListener {
        void updateRemainingWork(double value);
    }
}
