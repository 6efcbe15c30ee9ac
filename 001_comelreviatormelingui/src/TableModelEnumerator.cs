/*
 * Enumerates row objects by index, from 0 to the model's row count minus one. The count is read
 * once at construction, so rows added later are not visited. The model must be non-null.
 */
using System;
using System.Collections;

using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin;

namespace com.elrevia.tormelin.gui
{
	
	/// <summary>
	/// Enumerates the row objects of a table model.
	/// </summary>
	public class TableModelEnumerator : IEnumerator
	{
		// Data
		private ITableModel m_model;
		private int m_index;
		private int m_lastIndex;
		
		// Construction
		public TableModelEnumerator(ITableModel model)
		{
			m_model = null;
			m_index = -1;
			m_lastIndex = 0;
			
			m_model = model;
			// For an empty model this is -1, so the first MoveNext returns false.
			m_lastIndex = m_model.getRowCount() - 1;
		}
		
		public virtual void  Reset()
		{
			m_index = -1;
		}
		
		public virtual bool MoveNext()
		{
			if (m_index >= m_lastIndex)
				return false;
			m_index++;
			return true;
		}
		
		public virtual System.Object Current
		{
			get
			{
				return m_model.getRowObject(m_index);
			}
		}
	}
}
