/*
 * Registers and removes OkEnablerListener objects that are told when OK may be enabled.
 */
namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface OkEnabler {
        void addOkEnablerListener(OkEnablerListener l);
        void removeOkEnablerListener(OkEnablerListener l);
    }
}
