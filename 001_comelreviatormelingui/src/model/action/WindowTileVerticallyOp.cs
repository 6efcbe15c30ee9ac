/*
 * Arranges the desktop windows with code 2 when a view is active and logs the operation ID with
 * that view's display name.
 */
using java.lang;

namespace com.elrevia.tormelin.gui.model.action {
    public class WindowTileVerticallyOp : DesktopOperation {
        public override void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler) {
            if (desktop.getActiveView() != null) {
                // Each of the codes 0 to 3 is used by one sibling operation; this one passes 2.
                desktop.arrangeDesktop(2);
                TormeLinLogger.getDefaultLogger().logMessage(new StringBuffer().append(getID()).append(" ").append(desktop.getActiveView().getDisplayName()).ToString());
            }
        }
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler) {
            int num;
            if (desktop.getActiveView() == null) num = 0; else num = 1;
            return num != 0;
        }
        public override string getID() => "tormelin.window.tilevertically";
    }
}
