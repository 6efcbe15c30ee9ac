/*
 * Gives access to a view and its related views, and receives notice when the process item changes.
 */
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface IViewContext {
        View getView();
        View[] getRelatedViews();
        void notifyProcessItemChanged(bool itemStateChanged);
    }
}
