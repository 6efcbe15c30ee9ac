/*
 * Exposes the selected Share references together with a source item.
 */
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    public interface IReferenceContainer {
        Share[] getSelectedReferences();
        Item getSourceItem();
    }
}
