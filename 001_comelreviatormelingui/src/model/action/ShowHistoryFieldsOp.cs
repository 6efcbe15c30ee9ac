/*
 * Lets the user pick which history columns an IHistoryColumnsDisplay shows. performAction builds a
 * HistoryColumnChooserModel from all possible columns and the ones showing now, and shows it in a
 * ListPickerComponent together with the two nested helpers. On OK it copies the selection into a
 * typed array and passes that array to showColumns. The ID string is the same one ShowFieldsOp and
 * ShowLinkedItemFieldsOp return.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using System.Runtime.CompilerServices;

	public class ShowHistoryFieldsOp : Operation
    {
        /// <summary>
        /// Renders list entries: null becomes an empty string, a history column shows its display
        /// name, and any other object falls back to ToString.
        /// </summary>
        public class ColumnStringView : StringView
        {
            private ShowHistoryFieldsOp m_owner;

            public virtual String getText(Object obj) {
                if (obj == null) {
                    return "";
                }

                if (obj is IHistoryColumn) {
                    return ((IHistoryColumn)obj).getColumnDisplayName();
                }

                return obj.ToString();
            }

            public ColumnStringView(ShowHistoryFieldsOp owner) {
                m_owner = owner;
            }
        }

        /// <summary>
        /// Reports input as valid only while at least one column is selected in the model it was
        /// built with, so an empty choice is reported as invalid.
        /// </summary>
        public class ColumnSelectionValidator : InputValidator
        {
            private ShowHistoryFieldsOp m_owner;
            public readonly HistoryColumnChooserModel m_model;

            public virtual bool isValidInput() {
                return m_model.getSelected().Length > 0;
            }

            public ColumnSelectionValidator(ShowHistoryFieldsOp owner, HistoryColumnChooserModel model) {
                m_owner = owner;
                m_model = model;
            }
        }

        public override String getID() => "tormelin.itemlist.showfields";

        public override void performAction(Object source, ErrorHandler handler) {
            if (source == null) {
                return;
            }

            if (source is IHistoryColumnsDisplay) {
                IHistoryColumnsDisplay
                    active = (IHistoryColumnsDisplay)source;
                IHistoryColumn[]
                    current_columns = active.getShowingColumns();

                // Null showing or possible columns end the action. When the possible list is null
                // the method returns before the log call at the end, unlike the other paths.
                if (current_columns != null) {
                    IHistoryColumn[]
                        all_possible_columns = active.getAllPossibleColumns();

                    if (all_possible_columns == null) {
                        return;
                    }

                    HistoryColumnChooserModel
                        columns_model = new HistoryColumnChooserModel();
                    columns_model.init(all_possible_columns, current_columns);
                    ListPickerComponent
                        component = new ListPickerComponent();
                    component.setStringView(new ShowHistoryFieldsOp.ColumnStringView(this));
                    component.setModel(columns_model);

                    if (m_context.showOKCancel(component, source, Res.getString(ResIDs.SHOW_FIELDS_DIALOG_TITLE),
                                               new ShowHistoryFieldsOp.ColumnSelectionValidator(this, columns_model))) {
                        // The model returns Object[], and each entry is cast to IHistoryColumn
                        // while being copied. With three entries selected, a three-element array
                        // goes to showColumns; with none, the display is left unchanged.
                        Object[]
                            selected = columns_model.getSelected();
                        int
                            num_selected = selected.Length;

                        if (num_selected > 0) {
                            IHistoryColumn[]
                                new_columns = new IHistoryColumn[num_selected];

                            for (int i = 0; i < num_selected; i++)
                                new_columns[i] = (IHistoryColumn)selected[i];
                            active.showColumns(new_columns);
                        }
                    }
                }

                TormeLinLogger.getDefaultLogger().logMessage(getID());
            }
        }

        /// <summary>
        /// Enabled only for an IHistoryColumnsDisplay whose showing columns are non-null and whose
        /// possible columns are non-null and non-empty. For example, an empty possible list
        /// disables it even while columns are showing.
        /// </summary>
        public override bool isEnabled(Object source, ErrorHandler handler) {
            if (source == null) {
                return false;
            }

            if (!(source is IHistoryColumnsDisplay)) {
                return false;
            }

            IHistoryColumnsDisplay
                active = (IHistoryColumnsDisplay)source;
            IHistoryColumn[]
                current_columns = active.getShowingColumns();

            if (current_columns == null) {
                return false;
            }

            IHistoryColumn[]
                all_possible_columns = active.getAllPossibleColumns();

            if (all_possible_columns == null) {
                return false;
            }

            return all_possible_columns.Length > 0;
        }

        public ShowHistoryFieldsOp() {
        }
    }
}
