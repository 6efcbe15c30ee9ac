/*
 * Edits the groupings of the filter of an IFilteredItems source in a SortAndGroupComponent dialog.
 * On OK it stores the groupings back into the filter and calls filterChanged.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using System.Runtime.CompilerServices;

	public class SortAndGroupOp : Operation
    {
        public SortAndGroupOp() {
        }
        public override String getID() => "tormelin.itemlist.sortandgroup";

        public override void performAction(Object source, ErrorHandler handler) {
            if (source == null) {
                return;
            }

            if (source is IFilteredItems) {
                IFilteredItems
                    active = (IFilteredItems)source;
                com.tormelin.Filter
                    filter = active.getFilter();

                if (filter != null) {
                    SortAndGroupComponent
                        comp = new SortAndGroupComponent();
                    // The component is first set up from the filter's type and then given the
                    // current groupings, so the dialog opens on the present state. The dialog
                    // title comes from the component itself.
                    comp.initFromType(filter.getType());
                    comp.setSelectedInfo(filter.getGroupings());

                    // No validator is passed, and cancel leaves the groupings untouched. The
                    // filter name is logged whether or not the dialog was confirmed.
                    if (m_context.showOKCancel(comp, source, comp.getDialogTitle(), null)) {
                        filter.setGroupings(comp.getSelectedInfo());
                        active.filterChanged();
                    }
                }

                if (active.getFilter() != null) {
                    TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + active.getFilter().getName());
                }
            }
        }

        public override bool isEnabled(Object source, ErrorHandler handler) {
            if (source == null) {
                return false;
            }

            if (source is IFilteredItems) {
                return true;
            }

            return false;
        }
    }
}
