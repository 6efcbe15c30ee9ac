/*
 * Hooks before and after an items operation and around each sub-operation, through pre and post
 * events.
 */
namespace com.elrevia.tormelin.gui.model.action {
    /**@\*internalexclude\**/
    public interface ItemsOperationListener {
        void preHook(PreItemsOpEvent ev);
        void postHook(PostItemsOpEvent ev);
        void preSubHook(PreItemsOpEvent ev);
        void postSubHook(PostItemsOpEvent ev);
    }
}
