/*
 * Opens the same property chooser as ShowFieldsOp, but for the filter of an ILinkedItem source. On
 * OK it passes the updated filter to updateColumnInfo instead of signalling a filter change. The
 * model is filled from the filter, shown through m_context under a title taken from resources, and
 * written back into the filter only when the dialog is confirmed.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using System.Runtime.CompilerServices;

	public class ShowLinkedItemFieldsOp : Operation
    {
        public override String getID() => "tormelin.itemlist.showfields";

        public override void performAction(Object source, ErrorHandler handler) {
            if (source == null) {
                return;
            }

            if (source is ILinkedItem) {
                ILinkedItem
                    active = (ILinkedItem)source;
                com.tormelin.Filter
                    filter = active.getFilter();

                if (filter != null) {
                    PropertyChooserModel
                        model = new PropertyChooserModel();
                    TormeLinDesktop
                        desktop = DialogUtils.getDesktop(this);
                    com.tormelin.View
                        view = desktop.getActiveView();
                    // The flag is true only when a view is active and is a MergePreview. The
                    // desktop comes from this operation rather than from the source.
                    model.initFromFilter(filter, view != null && ((Object)view) is com.tormelin.viewcomparemerge.MergePreview);
                    PropertyChooserComponent
                        component = new PropertyChooserComponent();
                    component.setPropertyChooserModel(model);

                    if (m_context.showOKCancel(component, source, Res.getString(ResIDs.SHOW_FIELDS_DIALOG_TITLE),
                                               null)) {
                        // The filter is updated before updateColumnInfo receives it, so that call
                        // sees the new choice.
                        model.updateFilter(filter);
                        active.updateColumnInfo(filter);
                    }
                }

                if (active.getFilter() != null) {
                    TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + active.getFilter().getName());
                }
            }
        }

        /// <summary>
        /// Enabled for any ILinkedItem, even one without a filter; performAction then shows no
        /// dialog and logs nothing.
        /// </summary>
        public override bool isEnabled(Object source, ErrorHandler handler) {
            if (source == null) {
                return false;
            }

            if (source is ILinkedItem) {
                return true;
            }

            return false;
        }

        public ShowLinkedItemFieldsOp() {
        }
    }
}
