/*
 * Declares two parameterless callbacks, searchFired and populate, for search listeners.
 */
namespace com.elrevia.gantry.gui.model {
    public interface SearchListener {
        void searchFired();
        void populate();
    }
}
