/*
 * Opens the planning web address tied to the desktop's active view. The address is looked up for
 * the view's server and handed to the operating system, and then the operation ID and address are
 * logged. The action is enabled only when such an address exists.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    public class OpenAgileOp : DesktopOperation
    {
        public OpenAgileOp()
        {
        }

        /// <summary>
        /// Returns null when there is no active view or when the connections model has no address
        /// for that server. Both isEnabled and performDesktopAction depend on this null.
        /// </summary>
        private string getAgileURL(com.tormelin.View activeView)
        {
            if (activeView != null)
            {
                com.tormelin.Server server = activeView.getServer();
                return ServerConnectionsModel.getDefault().getAgileURL(server);
            }
            return null;
        }

        public override string getID()
        {
            return "tormelin.project.openagile";
        }

        /// <summary>
        /// Opens the planning address in the system's web browser.
        /// </summary>
        private void openURL(string url)
        {
            System.Diagnostics.Process.Start(url);
        }

        public override void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler)
        {
            com.tormelin.View activeView = desktop.getActiveView();
            string agileURL = this.getAgileURL(activeView);
            if (agileURL != null)
            {
                this.openURL(agileURL);
                TormeLinLogger.getDefaultLogger().logMessage(this.getID() + " " + agileURL);
            }
        }

        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler)
        {
            string str = this.getAgileURL(desktop.getActiveView());
            return ((str == null) ? 0 : 1) != 0;
        }
    }
}
