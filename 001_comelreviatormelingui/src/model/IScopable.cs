/*
 * Reads and sets a single boolean full-scope flag.
 */
namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface IScopable {
        bool isFullScope();
        void setFullScope(bool val);
    }
}
