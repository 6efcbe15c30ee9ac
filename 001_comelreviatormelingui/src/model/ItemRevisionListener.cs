/*
 * Callback fired, with no arguments, when the selected revision changes.
 */
namespace com.elrevia.tormelin.gui.model {
    public interface ItemRevisionListener {
        void selectedRevisionChanged();
    }
}
