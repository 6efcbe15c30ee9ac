/*
 * A text cell value that tests equality through a collator when one is given, and otherwise by
 * exact string match.
 */
using System;
using java.text;
using java.util;
using com.tormelin;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model.sort
{
	public class TextCellValue : CellValue
	{
		private Collator m_collator;
		
		public TextCellValue(System.String text, Collator collator, bool caseSens, System.String display) :
			base(text, display)
		{
			m_collator = null;
			// With no collator, case-insensitive cells store lowercase text, so "Abc" and "abc"
			// both become "abc" and match under plain string Equals.
			if (!caseSens && collator == null) {
				m_val = text.ToLower();
			}
			m_collator = collator;
		}
		
		override public bool Equals(System.Object o)
		{
			if (o != null && o is TextCellValue) { 
				TextCellValue comp = (TextCellValue)o;
				String a = (System.String)comp.m_val;
				String b = (System.String)m_val;
				if (m_collator == null) {
					return ((System.String)b).Equals(a);
				}
				return m_collator.equals(a, b);
			}
			return false;
		}

		public override int GetHashCode()
		{
			System.Object o = m_val;
			if (o is System.String) {
				return ((System.String)o).GetHashCode();
			}
			return o.GetHashCode();
		}
	}
}
