/*
 * Follows a link operation through its start, with old and started members, its completion and its
 * cancellation.
 */
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface LinkSupportListener {
        void linksStarted(IViewMembers old, IViewMembers started);
        void linksCompleted();
        void linksCanceled();
    }
}
