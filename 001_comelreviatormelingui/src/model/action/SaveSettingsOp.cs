/*
 * Saves the current filter of an IFilteredItems source and logs the operation ID together with
 * that filter's name.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using System.Runtime.CompilerServices;

	public class SaveSettingsOp : Operation
    {
        public SaveSettingsOp() {
        }
        public override String getID() => "tormelin.itemlist.savefilter";

        public override void performAction(Object source, ErrorHandler handler) {
            if (source == null) {
                return;
            }

            if (source is IFilteredItems) {
                IFilteredItems
                    active = (IFilteredItems)source;
                com.tormelin.Filter
                    filter = active.getFilter();

                // Saving is skipped when the source has no filter. The name logged below is read
                // from the source again after the save.
                if (filter != null) {
                    active.saveCurrentFilter();
                }

                if (active.getFilter() != null) {
                    TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + active.getFilter().getName());
                }
            }
        }

        /// <summary>
        /// Enabled for any IFilteredItems source, even one whose filter is null; in that case
        /// performAction saves and logs nothing.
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
    }
}
