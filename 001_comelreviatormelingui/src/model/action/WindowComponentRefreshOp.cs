/*
 * Refreshes the active view, passing its scroll-to-item flag to the three-argument
 * refreshActiveView overload, then logs the ID and view name. It is enabled only while a view is
 * active.
 */
using java.lang;

namespace com.elrevia.tormelin.gui.model.action {
    public class WindowComponentRefreshOp : DesktopOperation {
        /// <summary>
        /// The constructor always overwrites the true initializer. Because the field is public, it
        /// can change later, and it is read on every perform.
        /// </summary>
        public bool m_scrollToItem = true;
        public WindowComponentRefreshOp(bool scrollToItem) {
            m_scrollToItem = scrollToItem;
        }
        public override void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler) {
            if (desktop.getActiveView() != null) {
                desktop.refreshActiveView(false, false, m_scrollToItem);
                TormeLinLogger.getDefaultLogger().logMessage(new StringBuffer().append(getID()).append(" ").append(desktop.getActiveView().getDisplayName()).ToString());
            }
        }
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler) {
            int num;
            if (desktop.getActiveView() == null) num = 0; else num = 1;
            return num != 0;
        }
        public override string getID() => "tormelin.window.componentrefresh";
        public override bool keepFocus() => true;
    }
}
