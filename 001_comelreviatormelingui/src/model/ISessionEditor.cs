/*
 * Extends IChangePackageEditor with a way to set the Session and read the ViewModel.
 */
using com.elrevia.tormelin.gui.model;
using com.tormelin.viewcomparemerge;

namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    public interface ISessionEditor: IChangePackageEditor {
        void setSession(Session session);
        ViewModel getViewModel();
    }
}
