/*
 * Toggles the shared advanced-menu flag in DefaultMenus and rebuilds the desktop's menus. The
 * action is enabled, and the toggle takes effect, only while the desktop has an active view. The
 * toggle state is read straight from that static flag, so it is the same for every caller.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    public class MenuDisplayOp : ToggleOperation
    {
        public MenuDisplayOp() {
        }

        public override bool isToggleOn(object source, ErrorHandler h) {
            return DefaultMenus.m_showAdvancedMenus;
        }

        public override void performAction(object top, ErrorHandler handler) {
            TormeLinDesktop w = (TormeLinDesktop)top;
            if (w.getActiveView() != null) {
                bool showAdvMenus = !DefaultMenus.m_showAdvancedMenus;
                DefaultMenus.m_showAdvancedMenus = showAdvMenus;
                w.reconfigureMenus();
                // The log line is the action ID followed by the active view's display name.
                TormeLinLogger.getDefaultLogger().logMessage(this.getID() + " " + w.getActiveView().getDisplayName());
            }
        }

        public override bool isEnabled(object top, ErrorHandler handler) {
            TormeLinDesktop w = (TormeLinDesktop)top;
            return w.getActiveView() != null;
        }

        public override string getID() {
            return "tormelin.window.display";
        }
    }
}
