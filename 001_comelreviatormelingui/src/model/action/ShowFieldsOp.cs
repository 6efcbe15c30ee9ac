/*
 * Opens a dialog for choosing which properties the filter of an IFilteredItems source shows, and
 * applies the choice when the dialog is confirmed. A PropertyChooserModel is filled from the
 * filter, wrapped in a PropertyChooserComponent and shown through the inherited m_context. On OK
 * the model writes back into the filter and the source is told that its filter changed.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using System.Runtime.CompilerServices;

	public class ShowFieldsOp : Operation
    {
        public override String getID() => "tormelin.itemlist.showfields";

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
                    PropertyChooserModel
                        model = new PropertyChooserModel();
                    // The desktop is looked up from this operation, not from the source. Whether
                    // its active view is a MergePreview is passed to initFromFilter as a flag.
                    TormeLinDesktop
                        desktop = DialogUtils.getDesktop(this);
                    com.tormelin.View
                        view = desktop.getActiveView();
                    model.initFromFilter(filter, view != null && ((Object)view) is com.tormelin.viewcomparemerge.MergePreview);
                    PropertyChooserComponent
                        component = new PropertyChooserComponent();
                    component.setPropertyChooserModel(model);

                    // No input validator is passed. On cancel the filter is left as it was, but
                    // the filter name is still logged below.
                    if (m_context.showOKCancel(component, source, Res.getString(ResIDs.SHOW_FIELDS_DIALOG_TITLE),
                                               null)) {
                        model.updateFilter(filter);
                        active.filterChanged();
                    }
                }

                if (active.getFilter() != null) {
                    TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + active.getFilter().getName());
                }
            }
        }

        /// <summary>
        /// Enabled for any IFilteredItems source; one without a filter gets no dialog and no log
        /// line.
        /// </summary>
        public override bool isEnabled(Object source, ErrorHandler handler) {
            if (source == null) {
                return false;
            }

            if (source is IFilteredItems) {
                return true;
            }

            return false;
        }

        public ShowFieldsOp() {
        }
    }
}
