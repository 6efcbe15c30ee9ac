/*
 * Base for link-pane actions. It narrows the generic operation context to an ILinkContainer,
 * leaves enabling and the work itself to subclasses, and logs the action ID after each run. It
 * also offers helpers that find the tip member for a link endpoint or a trace value, and that
 * resolve URLs through the default server connection's application.
 */
using com.tormelin;
using com.tormelin.exceptions;

namespace com.elrevia.tormelin.gui.model.action
{
    public abstract class LinkOperation : Operation
    {
        public override bool isEnabled(object context, ErrorHandler h) {
            bool enabled = false;
            // Any context that is not an ILinkContainer disables the action.
            if (context is ILinkContainer) {
                enabled = this.isEnabled((ILinkContainer)context, h);
            }
            return enabled;
        }

        public override void performAction(object context, ErrorHandler h) {
            if (context is ILinkContainer) {
                ILinkContainer linkWindow = (ILinkContainer)context;
                LinkWrapper[] selectedLinks = linkWindow.getSelectedWrappedLinks();
                // With nothing selected, neither the action nor the log entry happens.
                if (selectedLinks.Length == 0) {
                    return;
                }
                this.performLinksAction(linkWindow, h);
                TormeLinLogger.getDefaultLogger().logMessage(this.getID());
            }
        }

        public abstract bool isEnabled(ILinkContainer container, ErrorHandler h);

        public abstract void performLinksAction(ILinkContainer container, ErrorHandler h);

        public virtual ViewMember getTip(Link.Endpoint point) {
            return point.getDisembodiedViewMember();
        }

        public virtual ViewMember getTip(ILinkContainer linkWindow, LinkValue value) {
            try {
                string url = value.getURL();
                object resolved = resolve(url);
                if (resolved is ViewMember) {
                    ViewMember member = (ViewMember)resolved;
                    ViewMemberCollection history = member.getHistory();
                    // The tip is taken as the first entry of the resolved member's history.
                    return history.getAt(0);
                }
            }
            catch (SDKRuntimeException e) {
                this.m_context.showError(e);
            }
            return null;
        }

        public static object resolve(string url) {
            Application application = ServerConnectionsModel.getDefault().getApplication();
            return application.resolve(url);
        }
    }
}
