/*
 * Selects the item at the other end of the single selected link in its view window. The action is
 * offered only when the link pane sits inside a ViewComponent. Running it resolves the link's
 * child item and passes it through validItem to get a live member. It then either selects the
 * member in an open view component or navigates the desktop to a shortcut for it. validItem,
 * selectInView and selectInViewComponent are static and take the desktop and context as arguments.
 */
using com.tormelin;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model.action
{
    public partial class LinkSelectItemOp : BulkLinkOperation
    {
        public LinkSelectItemOp() {
        }

        public override bool keepFocus() {
            return true;
        }

        public override bool isEnabled(ILinkContainer linkWindow, ErrorHandler errorHandler) {
            if (linkWindow == null) {
                return false;
            }
            // Without a ViewComponent ancestor, the action is disabled.
            ViewComponent viewComp = this.getViewComponentParent(linkWindow);
            if (viewComp != null) {
                LinkWrapper[] selected = linkWindow.getSelectedWrappedLinks();
                if (selected.Length != 1) {
                    return false;
                }
                LinkWrapper w = selected[0];
                // Standard links are always enabled. Anything else is cast to Trace and enabled
                // only when its opposite end is a TormeLin link.
                if (w.isStandardLink()) {
                    return true;
                }
                Trace trace = (Trace)w.getLinkObject();
                bool source = w.isItemSourceOfLink();
                LinkValue endpoint = LinkSupport.getOppositeLinkValue(trace, source);
                return endpoint.isTormeLinLink();
            }
            return false;
        }

        /// <summary>
        /// Walks up DialogUtils.getComponentParent from the link pane and returns the nearest
        /// ViewComponent ancestor. It returns null once the chain ends.
        /// </summary>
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

        private static bool isValid(ViewMember vm) {
            // A member counts as valid when it exists, is not disembodied and is not in the
            // recycle bin.
            return vm != null && !vm.isDisembodied() && !(vm.getView() is RecycleBin);
        }

        /// <summary>
        /// Returns vm unchanged when it is null or already valid. Otherwise it looks for a valid
        /// member with the same type and ID in the desktop view equal to vm's view. Failing that,
        /// it tries a view configured one second after the modification time. It returns null if
        /// neither gives a valid member.
        /// </summary>
        public static ViewMember validItem(ViewMember vm, TormeLinDesktop desktop, DateTime modTime) {
            if (vm != null && !isValid(vm)) {
                View view = vm.getView();
                if (desktop != null) {
                    View[] views = desktop.getViews();
                    for (int index = 0; index < views.Length; ++index) {
                        if (view.Equals(views[index])) {
                            ViewMember newMember = views[index].findViewMember((ViewMember.Type)vm.getType(), vm.getID());
                            if (isValid(newMember)) {
                                view = views[index];
                                vm = newMember;
                                break;
                            }
                        }
                    }
                }
                // The time-based view is tried for a member that is not disembodied, or when a
                // modification time was given. With no time given, the member's own modified time
                // is used.
                if (!isValid(vm) && (!vm.isDisembodied() || modTime != null)) {
                    if (modTime == null) {
                        modTime = vm.getModifiedTime();
                    }
                    // For example, for a member modified at time T, the view is configured as of T
                    // plus one second.
                    DateTime time = modTime.add(TimeSpan.fromSeconds(1.0));
                    ViewConfiguration config = ViewConfiguration.createFrom(time);
                    // The new view is built from vm's view with that configuration, and the member
                    // is looked up again by type and ID.
                    View newView = new View(vm.getView(), config);
                    vm = newView.findViewMember((ViewMember.Type)vm.getType(), vm.getID());
                }
                if (!isValid(vm)) {
                    vm = null;
                }
            }
            return vm;
        }

        public override int doLinksAction(ILinkContainer linkWindow, LinkWrapper[] selectedLinks, ErrorHandler errorHandler) {
            ViewComponent viewComp = this.getViewComponentParent(linkWindow);
            if (viewComp != null) {
                // The items come from the pane's current selection, not from the selectedLinks
                // argument. Anything but exactly one resolved item returns 2.
                ViewMemberList items = this.getResolvedLinkChildItems(linkWindow.getSelectedWrappedLinks());
                if (items.size() == 1) {
                    ViewMember target = items.getAt(0);
                    if (selectInView(target, DialogUtils.getDesktop(viewComp), this.m_context)) {
                        return 0;
                    }
                }
            }
            return 2;
        }

        public override string getID() {
            return "tormelin.link.select.item";
        }

        /// <summary>
        /// Shows the member selected in its view: in the window already open on that view, or else
        /// in one opened for it. A member that no longer resolves (see validItem) is reported and
        /// false is returned.
        /// </summary>
        public static bool selectInView(ViewMember item, TormeLinDesktop desktop, OperationLoggingContext context) {
            ViewMember vm = validItem(item, desktop, null);
            if (vm == null || desktop == null) {
                context.showWarning(Res.getString(ResIDs.ITEM_SELECTION_MISSING_WARNING_MSG));
                return false;
            }
            View view = vm.getView();
            ViewComponent viewComp = desktop.getViewComponent(view);
            // When no window is open on the member's view, the desktop navigates to the member's
            // shortcut instead, and true is still returned.
            if (viewComp == null) {
                desktop.navigate(OpenURLOp.getShortcut(vm), false);
                return true;
            }
            desktop.setActiveView(view);
            selectInViewComponent(viewComp, vm);
            return true;
        }

        /// <summary>
        /// Selects the member in the view component: its type's tab, its parent folder (for items)
        /// and then the member itself.
        /// </summary>
        public static void selectInViewComponent(ViewComponent viewComp, ViewMember vm) {
            viewComp.selectComponentTab(vm.getType());
            if (vm is Item && ((Item)vm).getParentFolder() != null) {
                viewComp.setCurrentFolder(((Item)vm).getParentFolder());
            }
            viewComp.selectItems(new com.elrevia.tormelin.gui.model.ViewMemberList(vm));
        }
    }
}
