/*
 * Declares a single callback that receives a URL string for showing help.
 */
namespace com.elrevia.gantry.gui.model {
    public interface GantryHelpListener {
        void showHelp(string url);
    }
}
