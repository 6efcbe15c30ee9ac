/*
 * Records a history column's name and width, and compares arrays of such records.
 */
using System.Windows.Forms;
using com.ms.vjsharp.cor;
namespace com.elrevia.tormelin.gui.model
{
	public class HistoryColumnInfo
	{
		public HistoryColumnInfo(string name, int width)
		{
			m_width = 0;
			m_name = name;
			m_width = width;
		}
		virtual public string getColumnName()
		{
			return m_name;
		}
		virtual public int getWidth()
		{
			return m_width;
		}
		private bool isEqualTo(HistoryColumnInfo theOther)
		{
			if (theOther == null)
				return false;
			return com.ms.vjsharp.lang.StringImpl.equals(theOther.m_name, m_name) && theOther.m_width == m_width;
		}
		/// <summary>
		/// Arrays match only when neither is null, their lengths agree and each pair in the same
		/// position has equal names and widths. Order therefore matters, and two null arrays do not
		/// match. Elements of the first array must not be null; a null element in the second array
		/// gives false.
		/// </summary>
		public static bool isEqualTo(HistoryColumnInfo[] theOne, HistoryColumnInfo[] theOther)
		{
			if (theOne == null || theOther == null)
				return false;
			if (theOne.Length != theOther.Length)
				return false;
			for (int i = 0; i < theOne.Length; i++)
			{
				if (!theOne[i].isEqualTo(theOther[i]))
					return false;
			}
			return true;
		}
		[JavaFlags(4227077)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[JavaFlags(4227073)]
		public override string ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		
		private string m_name;
		private int m_width;
	}
}
