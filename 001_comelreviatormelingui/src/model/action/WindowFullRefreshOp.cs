/*
 * Refreshes the active view with refreshActiveView(true, false), then logs the operation ID and
 * view name. It runs and is enabled only while a view is active, and keepFocus returns true.
 */
using java.lang;

namespace com.elrevia.tormelin.gui.model.action {
    public class WindowFullRefreshOp : DesktopOperation {
        public override void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler) {
            if (desktop.getActiveView() != null) {
                // Passes true first, where the collapse and component-refresh operations pass
                // false.
                desktop.refreshActiveView(true, false);
                TormeLinLogger.getDefaultLogger().logMessage(new StringBuffer().append(getID()).append(" ").append(desktop.getActiveView().getDisplayName()).ToString());
            }
        }
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler) {
            int num;
            if (desktop.getActiveView() == null) num = 0; else num = 1;
            return num != 0;
        }
        public override string getID() => "tormelin.window.fullrefresh";
        public override bool keepFocus() => true;
    }
}
