/*
 * Callback told when items have been transferred, and given the TransferableObject.
 */
namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    public interface ItemTransferListener {
        void itemsTransferred(TransferableObject to);
    }
}
