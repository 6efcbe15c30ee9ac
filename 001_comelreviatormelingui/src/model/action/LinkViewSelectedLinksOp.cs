/*
 * Re-targets the link pane on the item at the other end of the single selected link. For a
 * standard link, the enabled check rejects a change-package endpoint. The far item is the child
 * when the current item is the source, and otherwise the resolved parent endpoint. For traces, the
 * opposite link value is resolved by URL. Nothing is refreshed when the action ends.
 */
using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action
{
    public class LinkViewSelectedLinksOp : BulkLinkOperation
    {
        public LinkViewSelectedLinksOp() {
        }

        public override bool isEnabled(ILinkContainer linkWindow, ErrorHandler errorHandler) {
            if (linkWindow == null) {
                return false;
            }
            LinkWrapper[] selected = linkWindow.getSelectedWrappedLinks();
            if (selected == null) {
                return false;
            }
            if (selected.Length != 1) {
                return false;
            }
            LinkWrapper w = selected[0];
            if (w.isStandardLink()) {
                Link link = (Link)w.getLinkObject();
                Link.Endpoint endpoint = null;
                if (w.isItemSourceOfLink()) {
                    endpoint = link.getParentEndpoint();
                }
                else {
                    endpoint = link.getChildEndpoint();
                }
                return !SDKTypeUtils.isChangePackage(endpoint.getType());
            }
            // Anything that is not a standard link is cast to Trace and enabled only when its
            // opposite end is a TormeLin link.
            Trace trace = (Trace)w.getLinkObject();
            bool source = w.isItemSourceOfLink();
            LinkValue endpoint2 = LinkSupport.getOppositeLinkValue(trace, source);
            return endpoint2.isTormeLinLink();
        }

        public override bool actionStarted(ILinkContainer linkWindow, LinkWrapper[] selectedLinks, ErrorHandler errorHandler) {
            return true;
        }

        public override void actionEnded(ILinkContainer linkWindow, PostItemsOpEvent @event, ErrorHandler errorHandler) {
        }

        /// <summary>
        /// When both ends share a view ID, the child is looked up as a live item in the link's
        /// view. Otherwise the disembodied child is returned.
        /// </summary>
        private ViewMember getChildLinkItem(Link l) {
            Link.Endpoint childEndpoint = l.getChildEndpoint();
            if (childEndpoint.getViewID() == l.getParentEndpoint().getViewID()) {
                return l.getView().findItem((Item.Type)childEndpoint.getType(), childEndpoint.getVMID());
            }
            return l.getDisembodiedChild();
        }

        /// <summary>
        /// Shows in the link pane the links of the item at the other end of the selected link.
        /// Returns 0 when that item was found and 2 when it was not.
        /// </summary>
        public override int doLinksAction(ILinkContainer linkWindow, LinkWrapper[] selectedLinks, ErrorHandler errorHandler) {
            if (selectedLinks.Length != 1) {
                // A selection that is not exactly one link returns 1.
                return 1;
            }
            LinkWrapper w = selectedLinks[0];
            ViewMember item = null;
            if (w.isStandardLink()) {
                Link link = (Link)w.getLinkObject();
                // From the source side the far end is the child, found through getChildLinkItem.
                // From the target side, the parent endpoint is resolved.
                item = w.isItemSourceOfLink() ? getChildLinkItem(link) : link.getParentEndpoint().resolve();
            }
            else {
                LinkValue endpoint = LinkSupport.getOppositeLinkValue((Trace)w.getLinkObject(), w.isItemSourceOfLink());
                // A URL that resolves to something other than a ViewMember gives null, and the
                // method then returns 2.
                item = LinkOperation.resolve(endpoint.getURL()) as ViewMember;
            }
            if (item == null) {
                return 2;
            }
            linkWindow.viewLinksForItem(item);
            return 0;
        }

        public override string getID() {
            return "tormelin.link.view.selected.links";
        }
    }
}
