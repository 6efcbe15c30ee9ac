/*
 * Hears changes to a ViewConfiguration and to the View itself.
 */
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    public interface ViewConfigModelListener {
        void configChanged(ViewConfiguration vc);
        void viewChanged(View v);
    }
}
