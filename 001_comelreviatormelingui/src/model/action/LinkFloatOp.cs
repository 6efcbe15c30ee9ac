/*
 * Unpins, or floats, the chosen ends of each selected link or trace, then refreshes the link pane
 * once the bulk action ends. The two constructor flags choose the source end, the target end or
 * both, and they also choose the reported ID. Standard links and LinkToTraceAdapter objects are
 * unpinned through their underlying Link. Every other selected object is handled as a Trace. The
 * action is offered when at least one link is selected and allTracesToRestrictedComponents does
 * not hold for the selection.
 */
using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action
{
    public class LinkFloatOp : BulkLinkOperation
    {
        private bool m_floatSource;
        private bool m_floatTarget;

        public LinkFloatOp(bool floatSource, bool floatTarget) {
            this.m_floatSource = false;
            this.m_floatTarget = false;
            this.m_floatSource = floatSource;
            this.m_floatTarget = floatTarget;
        }

        public override bool isEnabled(ILinkContainer linkWindow, ErrorHandler errorHandler) {
            LinkWrapper[] selectedLinks = linkWindow.getSelectedWrappedLinks();
            return selectedLinks != null && selectedLinks.Length > 0 && !this.allTracesToRestrictedComponents(selectedLinks);
        }

        public override bool actionStarted(ILinkContainer linkWindow, LinkWrapper[] selectedLinks, ErrorHandler errorHandler) {
            return true;
        }

        public override void actionEnded(ILinkContainer linkWindow, PostItemsOpEvent @event, ErrorHandler errorHandler) {
            linkWindow.refresh();
        }

        public override int doLinksAction(ILinkContainer linkWindow, LinkWrapper[] selectedLinks, ErrorHandler errorHandler) {
            for (int i = 0; i < selectedLinks.Length; ++i) {
                LinkWrapper w = selectedLinks[i];
                object container = w.getLinkObject();
                // A plain Link and an adapter wrapping one both end up as a Link here. The source
                // flag unpins the parent end and the target flag unpins the child end.
                if (w.isStandardLink() || container is LinkToTraceAdapter) {
                    Link link = (container is Link) ? ((Link)container) : ((LinkToTraceAdapter)container).getLink();
                    if (this.m_floatSource) {
                        link.unpinParent();
                    }
                    if (this.m_floatTarget) {
                        link.unpinChild();
                    }
                    // The link is updated whenever either flag is set. Unlike the trace branch, it
                    // does not first check whether an end is already floating.
                    if (this.m_floatSource || this.m_floatTarget) {
                        link.update();
                    }
                }
                else {
                    // Every object that is neither a standard link nor an adapter is cast to Trace
                    // here.
                    Trace trace = (Trace)selectedLinks[i].getLinkObject();
                    LinkValue endpoint = trace.getSource();
                    bool update = false;
                    // An end that already floats is left alone. So a trace whose requested ends
                    // all float already is not updated at all.
                    if (this.m_floatSource && !endpoint.isFloating()) {
                        trace.unpinSource();
                        update = true;
                    }
                    endpoint = trace.getTarget();
                    if (this.m_floatTarget && !endpoint.isFloating()) {
                        trace.unpinTarget();
                        update = true;
                    }
                    if (update) {
                        // After a change, the trace's own view member is looked up by type and ID
                        // and its cache is refreshed, so the pane shows the new state. A missing
                        // view or member skips the refresh.
                        trace.update();
                        if (trace != null) {
                            View view = trace.getView();
                            if (view != null) {
                                ViewMember member = view.findViewMember((ViewMember.Type)trace.getType(), trace.getID());
                                if (member != null) {
                                    member.getCache().refresh();
                                }
                            }
                        }
                    }
                }
            }
            // Returns 0 for every selection, whatever the individual updates did.
            return 0;
        }

        /// <summary>
        /// With neither flag set, the ID falls through to "tormelin.link.floattarget".
        /// </summary>
        public override string getID() {
            if (this.m_floatSource) {
                if (this.m_floatTarget) {
                    return "tormelin.link.floatboth";
                }
                return "tormelin.link.floatsource";
            }
            return "tormelin.link.floattarget";
        }
    }
}
