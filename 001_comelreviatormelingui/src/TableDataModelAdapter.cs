using System;
using System.Data;

using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin;

namespace com.elrevia.tormelin.gui
{
	
	// A DataTable that extracts information from a TableModel. For now,
	// it's a little dumb: rows and columns are all stored in memory, and
	// the fire* methods discard everything and reparse the entire table.
	
	public class TableDataModelAdapter:DataTable
	{
		private ITableModel m_model;
		
		public TableDataModelAdapter(ITableModel model)
		{
			m_model = null;
			setModel(model);
		}
		
		public virtual void  setModel(ITableModel model)
		{
			m_model = model;
			fireStructureChanged();
		}
		
		public virtual ITableModel getModel()
		{
			return m_model;
		}
		
		public virtual void  fireDataChanged()
		{
			setupRows();
		}
		
		public virtual void  fireStructureChanged()
		{
			setupColumns();
			setupRows();
		}
		
		private void  setupColumns()
		{
			Columns.Clear();
			if (m_model != null)
			{
				for (int ii = 0; ii < m_model.getColumnCount(); ii++)
				{
					// Column 0 is typed as String and every other column as Object.
					DataColumn dc = new DataColumn(m_model.getTableColumn(ii).getColumnDisplayName(), (ii != 0)?System.Type.GetType("System.Object"):System.Type.GetType("System.String"));
					Columns.Add(dc);
				}
			}
		}
		
		/// <summary>
		/// Rows are cleared and rebuilt from the model on every data change. Each cell stores the
		/// column's display value at that moment, so later model changes do not show until another
		/// fire call.
		/// </summary>
		private void  setupRows()
		{
			Rows.Clear();
			if (m_model != null)
			{
				for (int ii = 0; ii < m_model.getRowCount(); ii++)
				{
					System.Object userRow = m_model.getRowObject(ii);
					System.Object[] rowData = new System.Object[m_model.getColumnCount()];
					for (int jj = 0; jj < rowData.Length; jj++)
					{
						rowData[jj] = m_model.getTableColumn(jj).getDisplayValue(userRow);
					}
					Rows.Add(rowData);
				}
			}
		}
	}
}
