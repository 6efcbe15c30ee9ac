/*
 * Switches between view types named by the LIST_VIEW and TREE_VIEW constants, 0 and 1, and checks
 * which type can be shown or is shown.
 */
namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface IViewTypeContext {
        public const int LIST_VIEW = 0;
        public const int TREE_VIEW = 1;
        bool canShowViewType(int viewType);
        void showViewType(int viewType);
        bool isShowingViewType(int viewType);
    }
}
