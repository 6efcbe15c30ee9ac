/*
 * Opens the properties editor for the item at the far end of a single selected link or trace. For
 * a trace, an external or change-package end is resolved by URL through the server application.
 * Any other end is taken as a disembodied item in the link's view, and for a pinned end the
 * matching revision is picked from that item's history. For a standard link, the child endpoint is
 * handled the same way, but revisions are matched by object ID and revision number. A member with
 * no creator is refused with a no-access warning, and the pane is refreshed when the bulk action
 * ends.
 */
using com.tormelin;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model.action
{
    public class LinkItemPropertiesOp : BulkLinkOperation
    {
        public LinkItemPropertiesOp() {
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
            object link = w.getLinkObject();
            // For a trace, check the end opposite the current item: the target when the item is
            // the source, else the source. Only TormeLin ends enable the action.
            if (link is Trace) {
                Trace trace = (Trace)link;
                LinkValue endpoint = trace.getTarget();
                if (!w.isItemSourceOfLink()) {
                    endpoint = trace.getSource();
                }
                if (!endpoint.isTormeLinLink()) {
                    return false;
                }
            }
            return true;
        }

        public override bool actionStarted(ILinkContainer linkWindow, LinkWrapper[] selectedLinks, ErrorHandler errorHandler) {
            return true;
        }

        public override void actionEnded(ILinkContainer linkWindow, PostItemsOpEvent @event, ErrorHandler errorHandler) {
            linkWindow.refresh();
        }

        public override int doLinksAction(ILinkContainer linkWindow, LinkWrapper[] selectedLinks, ErrorHandler errorHandler) {
            // A selection of anything other than exactly one link returns 1 and opens nothing.
            if (selectedLinks.Length != 1) {
                return 1;
            }
            ViewMember propertiesMember = null;
            LinkWrapper linkWrap = selectedLinks[0];
            View link = linkWrap.getView();
            if (linkWrap.isTrace()) {
                Trace trace = (Trace)linkWrap.getLinkObject();
                // getOppositeLinkValue picks the trace end that is not the current item, the same
                // end isEnabled chooses by hand.
                LinkValue endpoint = LinkSupport.getOppositeLinkValue(trace, linkWrap.isItemSourceOfLink());
                if (!endpoint.isInternalLink() || SDKTypeUtils.isChangePackage(endpoint.getType())) {
                    // External ends and change packages are looked up by URL through the default
                    // server connection's application, rather than in the link's own view.
                    Application application = ServerConnectionsModel.getDefault().getApplication();
                    object resolved = application.resolve(endpoint.getURL());
                    propertiesMember = (ViewMember)resolved;
                }
                else {
                    propertiesMember = link.getDisembodiedItem((Item.Type)endpoint.getType(), endpoint.getVMID());
                    // A pinned end names one revision. The history is scanned for the entry whose
                    // dot notation equals the endpoint's, and if none matches, the disembodied
                    // item is kept.
                    if (endpoint.isPinned()) {
                        ViewMemberCollection collection = propertiesMember.getHistory();
                        Item[] items = (Item[])collection.toArray(new Item[collection.size()]);
                        DotNotation dn = endpoint.getDotNotation();
                        for (int k = 0; k < items.Length; ++k) {
                            Item item2 = items[k];
                            if (dn.Equals(item2.getDotNotation())) {
                                propertiesMember = item2;
                                break;
                            }
                        }
                    }
                }
            }
            else if (linkWrap.isStandardLink()) {
                Link l = (Link)linkWrap.getLinkObject();
                // For standard links the child endpoint is always used, whichever side the current
                // item is on.
                Link.Endpoint endpoint2 = l.getChildEndpoint();
                propertiesMember = link.getDisembodiedItem((Item.Type)endpoint2.getType(), endpoint2.getVMID());
                if (endpoint2.isPinned()) {
                    ViewMemberCollection collection2 = propertiesMember.getHistory();
                    Item[] items2 = (Item[])collection2.toArray(new Item[collection2.size()]);
                    for (int l2 = 0; l2 < items2.Length; ++l2) {
                        Item item3 = items2[l2];
                        // A revision matches only when both its object ID and its revision number
                        // match. If no entry matches, the disembodied item is kept.
                        if (endpoint2.getObjectID() == item3.getObjectID() && endpoint2.getRevisionNumber() == item3.getRevisionNumber()) {
                            propertiesMember = item3;
                            break;
                        }
                    }
                }
            }
            // A null creator is taken as a lack of access rights, so a warning is shown and 1 is
            // returned before any editor opens.
            if (propertiesMember != null && propertiesMember.getCreatedBy() == null) {
                this.m_context.showWarning(Res.getString(ResIDs.NO_ACCESS_RIGHTS_ERROR_MSG));
                return 1;
            }
            if (propertiesMember != null) {
                bool isSameView = linkWrap.getView().getID() == propertiesMember.getView().getID();
                // The member is resolved to a full item before editing only when all three hold:
                // it is in the same view as the link, it is disembodied, and it is a task.
                if (isSameView && propertiesMember.isDisembodied() && SDKTypeUtils.isTask(propertiesMember.getType())) {
                    propertiesMember = ((Item)propertiesMember).resolve();
                }
                // editItems takes a list, so the single member is wrapped in a one-element list,
                // and cascade is passed as false.
                ViewMemberList items3 = new ViewMemberList();
                items3.add(propertiesMember);
                bool cascade = false;
                this.m_context.editItems(linkWindow, items3, 0, true, cascade);
            }
            // When no member was found, because the object was neither a trace nor a standard
            // link, this still returns 0.
            return 0;
        }

        public override string getID() {
            return "tormelin.link.itemprops";
        }
    }
}
