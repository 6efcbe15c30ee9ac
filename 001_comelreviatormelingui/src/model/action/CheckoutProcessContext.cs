/*
 * Extends CheckoutContext with process item linking, marking the item open, and a revision label
 * that can move if already assigned.
 */
using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action {
    public interface CheckoutProcessContext : CheckoutContext {
        Item getProcessItem();
        bool getLinkProcessItem();
        bool getMarkProcessItemOpen();
        Label getRevisionLabel();
        bool getMoveLabelIfAssigned();
    }
}
