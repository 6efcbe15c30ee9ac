/*
 * Defines a fixed set of two horizontal alignments. The private constructor allows no others, so
 * values can be compared by reference, and ToString gives the name.
 */
using System.Windows.Forms;
using com.ms.vjsharp.cor;
namespace com.elrevia.tormelin.gui.model
{
	public class HAlign
	{
		private HAlign(string name)
		{
			m_name = name;
		}
		public override string ToString()
		{
			return m_name;
		}
		
		private string m_name;
		
		public readonly static HAlign LEADING = new HAlign("Leading");
		public readonly static HAlign TRAILING = new HAlign("Trailing");
		
		[JavaFlags(4227077)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
