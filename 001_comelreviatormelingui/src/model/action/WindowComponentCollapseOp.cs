/*
 * Refreshes the active view using the collapse flag fixed at construction, then logs the operation
 * ID and view name. It runs and is enabled only while a view is active, and keepFocus returns
 * true.
 */
using java.lang;

namespace com.elrevia.tormelin.gui.model.action {
    public class WindowComponentCollapseOp : DesktopOperation {
        private bool m_collapse;
        public WindowComponentCollapseOp(bool collapse) {
            m_collapse = collapse;
        }
        public override void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler) {
            if (desktop.getActiveView() != null) {
                // The first argument is false, where the full-refresh operation passes true; the
                // second argument is m_collapse, passed unchanged.
                desktop.refreshActiveView(false, m_collapse);
                TormeLinLogger.getDefaultLogger().logMessage(new StringBuffer().append(getID()).append(" ").append(desktop.getActiveView().getDisplayName()).ToString());
            }
        }
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler) {
            int num;
            if (desktop.getActiveView() == null) num = 0; else num = 1;
            return num != 0;
        }
        public override string getID() => "tormelin.window.componentcollapse";
        public override bool keepFocus() => true;
    }
}
