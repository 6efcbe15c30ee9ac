/*
 * Drop-down list of filters backed by a FilterTableModel, showing column 0 in a fixed list.
 * Setting the FilterAndQueryManager passes it to the model and rebuilds the list.
 * getSelectedFilter maps the selected index to a model row, and selectFilter searches the rows for
 * an equal filter.
 */
using System;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
/// <summary> A drop-down list for choosing a filter.
/// 
/// </summary>
    public class FilterChooser:ComboBoxEx
    {
        private com.elrevia.tormelin.gui.model.FilterAndQueryManager m_manager = null;
        private com.elrevia.tormelin.gui.model.FilterTableModel m_model;
        public FilterChooser()
        {
            m_model = new com.elrevia.tormelin.gui.model.FilterTableModel();
            setTableModel(m_model);
            setTableColumn(0);
            DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        }
        
        public virtual void  setFilterAndQueryManager(com.elrevia.tormelin.gui.model.FilterAndQueryManager man)
        {
            m_manager = man;
            m_model.setFilterAndQueryManager(man);
            resetFromModel();
        }
        public virtual com.tormelin.Filter getSelectedFilter()
        {
            int row = SelectedIndex;
            // The list index is used directly as the model row, and the cast assumes that row
            // holds a Filter.
            return (com.tormelin.Filter) m_model.getRowObject(row);
        }
        public virtual void  selectFilter(com.tormelin.Filter f)
        {
            // Rows that are not Filters are skipped, and the first row whose isEqualTo matches is
            // selected. If nothing matches, the current selection stays as it is.
            int rows = m_model.getRowCount();
            for (int i = 0; i < rows; i++)
            {
                System.Object o = m_model.getRowObject(i);
                if (o is com.tormelin.Filter)
                {
                    if (((com.tormelin.Filter) o).isEqualTo(f))
                    {
                        SelectedIndex = i;
                        break;
                    }
                }
            }
        }
    }
}
