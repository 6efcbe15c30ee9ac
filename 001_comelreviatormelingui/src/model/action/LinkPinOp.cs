/*
 * Pins the chosen ends of each selected link or trace to a specific member, then refreshes the
 * link pane when the bulk action ends. The constructor flags choose the source end, the target end
 * or both, and they also choose the reported ID. For standard links and LinkToTraceAdapter
 * objects, the tip comes from the endpoint's disembodied member. For traces, it comes from
 * resolving the end's URL and taking the first history entry. Both ways use the getTip helpers
 * inherited from LinkOperation.
 */
using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action
{
    public class LinkPinOp : BulkLinkOperation
    {
        private bool m_pinSource;
        private bool m_pinTarget;

        public LinkPinOp(bool pinSource, bool pinTarget) {
            this.m_pinSource = false;
            this.m_pinTarget = false;
            this.m_pinSource = pinSource;
            this.m_pinTarget = pinTarget;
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
                LinkWrapper link = selectedLinks[i];
                object linkObject = link.getLinkObject();
                if (link.isStandardLink() || linkObject is LinkToTraceAdapter) {
                    Link starLink = (linkObject is Link) ? ((Link)linkObject) : ((LinkToTraceAdapter)linkObject).getLink();
                    ViewMember tip = null;
                    // The source flag pins the parent endpoint and the target flag pins the child
                    // endpoint. Each end gets its own tip, computed separately.
                    if (this.m_pinSource) {
                        tip = this.getTip(starLink.getParentEndpoint());
                        starLink.pinParent(tip);
                    }
                    if (this.m_pinTarget) {
                        tip = this.getTip(starLink.getChildEndpoint());
                        starLink.pinChild(tip);
                    }
                    if (this.m_pinSource || this.m_pinTarget) {
                        starLink.update();
                    }
                }
                else if (selectedLinks[i].isTrace()) {
                    Trace trace = (Trace)selectedLinks[i].getLinkObject();
                    if (trace != null) {
                        // The trace's cache is refreshed before its ends are read, so the tips are
                        // taken from current values.
                        trace.getCache().refresh();
                    }
                    ViewMember tip = null;
                    bool update = false;
                    if (this.m_pinSource) {
                        tip = this.getTip(linkWindow, trace.getSource());
                        // An end is pinned only when its tip is an Item. A null or non-Item tip
                        // leaves that end unchanged, and if both ends fail, the trace is not
                        // updated.
                        if (tip is Item) {
                            trace.setSource(tip);
                            trace.pinSource();
                            update = true;
                        }
                    }
                    if (this.m_pinTarget) {
                        tip = this.getTip(linkWindow, trace.getTarget());
                        if (tip is Item) {
                            trace.setTarget(tip);
                            trace.pinTarget();
                            update = true;
                        }
                    }
                    if (update) {
                        // After a change, the trace's own view member is found by type and ID and
                        // its cache is refreshed. A missing view or member skips this refresh.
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
            // Returns 0 for every selection, whatever the individual pins did.
            return 0;
        }

        /// <summary>
        /// With neither flag set, the ID falls through to "tormelin.link.pintarget".
        /// </summary>
        public override string getID() {
            if (this.m_pinSource) {
                if (this.m_pinTarget) {
                    return "tormelin.link.pinboth";
                }
                return "tormelin.link.pinsource";
            }
            return "tormelin.link.pintarget";
        }
    }
}
