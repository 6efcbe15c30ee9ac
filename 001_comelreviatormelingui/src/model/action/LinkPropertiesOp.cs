/*
 * Shows a properties dialog for a single selected link or trace. Standard links and
 * LinkToTraceAdapter objects get a LinkPropertiesComponent, and its changes are written by
 * updateLink after OK. Traces get a TracePropertiesComponent kept in m_comp, and this object is
 * passed as that dialog's input validator. Read-only components are shown with only a Close
 * button, so nothing is written.
 */
using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action
{
    public partial class LinkPropertiesOp : BulkLinkOperation, InputValidator
    {
        /// <summary>
        /// Set by each trace run before its dialog opens. isValidInput reads it, so it must not be
        /// null when the validator is called.
        /// </summary>
        private TracePropertiesComponent m_comp;

        public LinkPropertiesOp() {
        }

        public override bool isEnabled(ILinkContainer linkWindow, ErrorHandler errorHandler) {
            if (linkWindow == null) {
                return false;
            }
            LinkWrapper[] selected = linkWindow.getSelectedWrappedLinks();
            return selected != null && selected.Length == 1;
        }

        public override bool actionStarted(ILinkContainer linkWindow, LinkWrapper[] selectedLinks, ErrorHandler errorHandler) {
            return true;
        }

        public override void actionEnded(ILinkContainer linkWindow, PostItemsOpEvent @event, ErrorHandler errorHandler) {
            linkWindow.refresh();
        }

        public override int doLinksAction(ILinkContainer linkWindow, LinkWrapper[] selectedLinks, ErrorHandler errorHandler) {
            if (selectedLinks.Length != 1) {
                return 1;
            }
            LinkWrapper lw = selectedLinks[0];
            if (lw.isStandardLink() || lw.isLinkAdapter()) {
                object link = lw.getLinkObject();
                Link linkObj = (link is Link) ? ((Link)link) : ((LinkToTraceAdapter)link).getLink();
                LinkPropertiesComponent comp = new LinkPropertiesComponent();
                comp.setLink(linkObj);
                bool okOrApply = false;
                // A read-only dialog only offers Close, so okOrApply stays false and the method
                // falls through to the final return.
                if (comp.isReadOnly()) {
                    this.m_context.showClose(comp, linkWindow, comp.getDialogTitle());
                }
                else {
                    okOrApply = this.m_context.showOKCancel(comp, linkWindow, comp.getDialogTitle(), null);
                }
                if (okOrApply) {
                    // Returns 0 only when the dialog was accepted and updateLink succeeded. A
                    // failed update returns 2 without a refresh.
                    if (comp.updateLink()) {
                        linkWindow.refresh();
                        return 0;
                    }
                    return 2;
                }
            }
            else if (lw.isTrace()) {
                Trace trace = (Trace)selectedLinks[0].getLinkObject();
                if (trace != null) {
                    // The trace cache is refreshed before the component is built, so the dialog
                    // starts from current values.
                    trace.getCache().refresh();
                }
                this.m_comp = new TracePropertiesComponent(trace);
                bool okOrApply = false;
                if (this.m_comp.isReadOnly()) {
                    this.m_context.showClose(this.m_comp, linkWindow, this.m_comp.getDialogTitle());
                }
                else {
                    okOrApply = this.m_context.showOKCancel(this.m_comp, linkWindow, this.m_comp.getDialogTitle(), this);
                }
                if (okOrApply) {
                    linkWindow.refresh();
                }
                else {
                    return 2;
                }
            }
            return 2;
        }

        public override string getID() {
            return "tormelin.link.props";
        }

        /// <summary>
        /// OK on the trace dialog saves its changes to the trace; a save that throws keeps the
        /// dialog open.
        /// </summary>
        public virtual bool isValidInput() {
            this.m_comp.updateTrace();
            return true;
        }
    }
}
