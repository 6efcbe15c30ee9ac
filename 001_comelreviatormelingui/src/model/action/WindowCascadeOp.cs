/*
 * Arranges the desktop windows with code 0 when a view is active, then logs the operation ID and
 * the view's name. It is enabled only while a view is active.
 */
namespace com.elrevia.tormelin.gui.model.action {
    public class WindowCascadeOp : com.elrevia.tormelin.gui.model.action.DesktopOperation {
        public override void performDesktopAction(com.elrevia.tormelin.gui.model.TormeLinDesktop desktop, com.elrevia.tormelin.gui.model.ErrorHandler handler) {
            if (desktop.getActiveView() != null) {
                desktop.arrangeDesktop(0);
                // The log text is the ID, a space, then the display name; a view named Orders
                // gives "tormelin.window.cascade Orders".
                com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(getID()).append(" ").append(desktop.getActiveView().getDisplayName()).ToString());
            }
        }

        public override bool isEnabled(com.elrevia.tormelin.gui.model.TormeLinDesktop desktop, com.elrevia.tormelin.gui.model.ErrorHandler handler) {
            return desktop.getActiveView() != null;
        }

        public override string getID() {
            return "tormelin.window.cascade";
        }
    }
}
