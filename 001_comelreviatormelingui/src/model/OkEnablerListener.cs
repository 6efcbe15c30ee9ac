/*
 * Receives a single boolean saying whether an OK control should be enabled.
 */
namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface OkEnablerListener {
        void setOKEnabled(bool enable);
    }
}
