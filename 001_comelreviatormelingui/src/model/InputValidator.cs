/*
 * Reports through one boolean whether the current input is valid.
 */
namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface InputValidator {
        bool isValidInput();
    }
}
