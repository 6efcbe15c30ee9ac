/*
 * Adapts a property column to a history column. Its ID and advanced flag come from the property,
 * and a null property gives a null ID and not advanced.
 */
using System.Windows.Forms;
using com.ms.vjsharp.cor;
namespace com.elrevia.tormelin.gui.model
{
	[JavaInterfaces("1;com/elrevia/tormelin/gui/model/IHistoryColumn;")]
	public class HistoryPropertyColumn:PropertyColumn, IHistoryColumn
	{
		public HistoryPropertyColumn(com.tormelin.Property prop, string title):base(prop, true, title)
		{
			// The width stays -1 until setWidth is called.
			m_width = - 1;
		}
		
		virtual public string getColumnID()
		{
			com.tormelin.Property p = getProperty();
			return (p == null) ? null : p.getName();
		}
		virtual public int getWidth()
		{
			return m_width;
		}
		virtual public void  setWidth(int w)
		{
			m_width = w;
		}
		virtual public bool isAdvanced()
		{
			com.tormelin.Property p = getProperty();
			return (p != null) ? p.isAdvanced() : false;
		}
		
		private int m_width;
	}
}
