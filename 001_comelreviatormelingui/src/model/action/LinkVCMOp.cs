/*
 * Starts the VCM wizard for the items at the far end of the selected links. The working view is
 * the one given to the constructor or, without one, the view of the ViewComponent that encloses
 * the link pane. isValidLink decides which selected links count. isEnabled needs only one such
 * link, while doLinksAction collects the child item of every valid link as the target. It adds the
 * selections of the active view component's other initialized, non-folder viewers as incoming
 * members and passes both to the wizard. If the wizard returns true, a VCM view is created from
 * the options.
 */
using com.tormelin;
using com.elrevia.tormelin.gui.util;

namespace com.elrevia.tormelin.gui.model.action
{
    public class LinkVCMOp : BulkLinkOperation
    {
        /// <summary>
        /// Null means the view is taken from the enclosing ViewComponent on each call.
        /// </summary>
        private View m_view;

        public LinkVCMOp() {
            this.m_view = null;
        }

        public LinkVCMOp(View view) {
            this.m_view = null;
            this.m_view = view;
        }

        public override bool isEnabled(ILinkContainer linkWindow, ErrorHandler errorHandler) {
            if (linkWindow == null) {
                return false;
            }
            // The constructor's view wins. Otherwise the enclosing ViewComponent's view is used,
            // and with neither, the action is disabled.
            View view = this.m_view;
            if (view == null) {
                ViewComponent viewComp = this.getViewComponentParent(linkWindow);
                if (viewComp != null) {
                    view = viewComp.getView();
                }
            }
            if (view != null) {
                LinkWrapper[] selected = linkWindow.getSelectedWrappedLinks();
                if (selected != null) {
                    for (int i = 0; i < selected.Length; ++i) {
                        if (this.isValidLink(selected[i], view)) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A link qualifies when its child item has a process item type for the working view's
        /// project. That item must either live in the working view or resolve there through
        /// ProcessItem to at least one item.
        /// </summary>
        private bool isValidLink(LinkWrapper wrap, View view) {
            if (wrap == null || view == null) {
                return false;
            }
            object linkObject = wrap.getLinkObject();
            ViewMember member = null;
            if (linkObject is Link) {
                Link link = (Link)linkObject;
                // For standard links the disembodied child is checked, and there is no test that
                // the link belongs to the working view.
                member = link.getDisembodiedChild();
            }
            else if (linkObject is Trace) {
                Trace trace = (Trace)linkObject;
                // A trace must belong to the working view itself.
                if (!view.Equals(trace.getView())) {
                    return false;
                }
                LinkValue endpoint = trace.getTarget();
                // A target internal to the trace's own view is accepted at once, skipping the
                // process-item test.
                if (endpoint.isInternalTo(trace.getView())) {
                    return true;
                }
                // Otherwise the target must be an internal TormeLin link that converts to a
                // member.
                if (!endpoint.isTormeLinLink() || !endpoint.isInternalLink()) {
                    return false;
                }
                member = SDKTypeUtils.toTormeLinItemOrNull(endpoint);
            }
            if (member == null || !(member is Item)) {
                return false;
            }
            Item candidateItem = (Item)member;
            if (ProcessItem.isProcessItemType(view.getProject(), candidateItem.getType())) {
                // A process item already in the working view qualifies directly. One from another
                // view qualifies when resolving it in this view yields at least one item.
                if (candidateItem.getView().Equals(view)) {
                    return true;
                }
                com.tormelin.ProcessItem processItem = new com.tormelin.ProcessItem(candidateItem, view);
                ViewMemberCollection list = processItem.resolve();
                Item[] items = (Item[])list.toArray(new Item[0]);
                if (items != null && items.Length > 0) {
                    return true;
                }
            }
            return false;
        }

        public virtual ViewComponent getViewComponentParent(ILinkContainer linkWindow) {
            for (object parent = DialogUtils.getComponentParent(linkWindow); parent != null; parent = DialogUtils.getComponentParent(parent)) {
                if (parent is ViewComponent) {
                    return (ViewComponent)parent;
                }
            }
            return null;
        }

        public override bool actionStarted(ILinkContainer linkWindow, LinkWrapper[] selectedLinks, ErrorHandler errorHandler) {
            return true;
        }

        public override void actionEnded(ILinkContainer linkWindow, PostItemsOpEvent @event, ErrorHandler errorHandler) {
            linkWindow.refresh();
        }

        public override int doLinksAction(ILinkContainer linkWindow, LinkWrapper[] selectedLinks, ErrorHandler errorHandler) {
            if (selectedLinks == null) {
                return 2;
            }
            View view = this.m_view;
            if (view == null) {
                ViewComponent viewComp = this.getViewComponentParent(linkWindow);
                if (viewComp != null) {
                    view = viewComp.getView();
                }
            }
            if (view != null) {
                ViewMemberList target = new ViewMemberList();
                for (int i = 0; i < selectedLinks.Length; ++i) {
                    if (this.isValidLink(selectedLinks[i], view)) {
                        object linkObject = selectedLinks[i].getLinkObject();
                        ViewMember item = null;
                        if (linkObject is Link) {
                            Link star = (Link)selectedLinks[i].getLinkObject();
                            Link.Endpoint child = star.getChildEndpoint();
                            // The child endpoint carries only a view ID. So the view is searched
                            // across every project on the working view's server, including derived
                            // views, and the item is looked up there by type and ID.
                            View child_view = this.findView(view.getServer(), child.getViewID());
                            if (child_view != null) {
                                item = child_view.findItem((Item.Type)child.getType(), child.getVMID());
                            }
                        }
                        else {
                            Trace trace = (Trace)linkObject;
                            LinkValue other = trace.getTarget();
                            // For a trace, the target is converted directly to an item, and a null
                            // result is skipped.
                            item = SDKTypeUtils.toTormeLinItemOrNull(other);
                        }
                        if (item != null) {
                            target.add(item);
                        }
                    }
                }
                // Nothing is shown when no valid link gave an item.
                if (target.size() > 0) {
                    TormeLinDesktop desktop = DialogUtils.getDesktop(linkWindow);
                    if (desktop != null) {
                        ObjectList targetList = new ObjectList();
                        // The incoming members come from the desktop's active view component. The
                        // link pane itself, uninitialized viewers, folder viewers and viewers with
                        // nothing selected are skipped.
                        ViewComponent partner = desktop.getActiveViewComponent();
                        ItemContainer[] containers = partner.getAllTypeViewers();
                        for (int i = 0; i < containers.Length; ++i) {
                            if (containers[i] != linkWindow) {
                                if (containers[i].isInitialized()) {
                                    ItemContainer container = containers[i];
                                    if (SDKTypeUtils.isFolder(container.getItemType())) {
                                        continue;
                                    }
                                    IViewMembers selected = container.getSelectedItems();
                                    if (selected.size() > 0) {
                                        targetList.add(selected);
                                    }
                                }
                            }
                        }
                        IViewMembers[] incoming = new IViewMembers[targetList.size()];
                        targetList.toArray(incoming);
                        // The options combine the server, the far-end items as the target, and one
                        // IViewMembers per contributing viewer as the incoming members.
                        VCMOptions options = new VCMOptions(view.getServer(), target, incoming);
                        if (this.m_context.showVCMWizard(desktop, view, options)) {
                            DialogUtils.createVCMView(options, null, desktop, errorHandler);
                        }
                    }
                }
            }
            // Returns 2 only for a null selection. Every other path returns 0, even when no wizard
            // was shown.
            return 0;
        }

        /// <summary>
        /// Searches the default view tree of each refreshed project for the ID. The first match in
        /// project order wins, and null means no project holds the view.
        /// </summary>
        private View findView(Server server, int viewID) {
            Project[] projects = SDKTypedResourceUtils.getRefreshedProjects(server);
            if (projects != null && projects.Length > 0) {
                for (int i = 0; i < projects.Length; ++i) {
                    View root = this.findInView(SDKTypedResourceUtils.getRefreshedDefaultView(projects[i]), viewID);
                    if (root != null) {
                        return root;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A depth-first search: the root is checked before its derived views, and each subtree is
        /// searched fully before the next.
        /// </summary>
        private View findInView(View root, int viewID) {
            if (root.getID() == viewID) {
                return root;
            }
            View[] derived = root.getDerivedViews();
            if (derived != null && derived.Length > 0) {
                for (int i = 0; i < derived.Length; ++i) {
                    View match = this.findInView(derived[i], viewID);
                    if (match != null) {
                        return match;
                    }
                }
            }
            return null;
        }

        public override string getID() {
            return "tormelin.link.vcm";
        }
    }
}
