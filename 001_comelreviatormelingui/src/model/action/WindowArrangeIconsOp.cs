/*
 * Arranges the desktop windows with code 3 when a view is active and logs the operation ID with
 * that view's display name.
 */
using java.lang;

namespace com.elrevia.tormelin.gui.model.action {
    public class WindowArrangeIconsOp : DesktopOperation {
        public override void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler) {
            if (desktop.getActiveView() != null) {
                desktop.arrangeDesktop(3);
                TormeLinLogger.getDefaultLogger().logMessage(new StringBuffer().append(getID()).append(" ").append(desktop.getActiveView().getDisplayName()).ToString());
            }
        }
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler) {
            int num;
            // A null active view gives 0 and any other gives 1, so this returns true only while a
            // view is active.
            if (desktop.getActiveView() == null) num = 0; else num = 1;
            return num != 0;
        }
        public override string getID() => "tormelin.window.arrangeicons";
    }
}
