/*
 * Given a view, returns the array of active views related to it.
 */
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface IProcessItemContext {
        View[] getRelatedActiveViews(View view);
    }
}
