/*
 * A control that is handed the PersonalOptionsManager it works with.
 */
namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface PersonalOptionContainerControl {
        void setManager(PersonalOptionsManager manager);
    }
}
