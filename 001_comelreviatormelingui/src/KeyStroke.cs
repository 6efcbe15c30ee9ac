/*
 * A key and modifier pair, used as a hashtable key and as readable shortcut text. The constructor
 * keeps the modifier only when it is exactly Alt, Shift, Control or Shift+Control; any other
 * combination is stored as no modifier. Equals and GetHashCode compare both fields, so equal
 * strokes find the same map entry.
 */
using System;

namespace com.elrevia.tormelin.gui
{
	//------------------------------------------------------------------------------
	public class KeyStroke
	{
		private const string EMPTY = "";
		private const string PLUS = "+";
		private const string CONTROL = "Ctrl";
		private const string BACKSPACE = "Bksp";
		private const string INSERT = "Ins";
		private const string DELETE = "Del";
		
		private System.Windows.Forms.Keys m_key = System.Windows.Forms.Keys.None;
		private System.Windows.Forms.Keys m_mod = System.Windows.Forms.Keys.None;
		/* -------------------------------------------------
		 * Constructor method for KeyStroke	
		 * -------------------------------------------------*/
		public KeyStroke(System.Windows.Forms.Keys modifier, System.Windows.Forms.Keys key)
		{
			m_key = key;
			// The match must be exact. For example, Control|Alt matches none of the four cases, so
			// m_mod stays None.
			if (modifier.Equals(System.Windows.Forms.Keys.Alt) ||
				modifier.Equals(System.Windows.Forms.Keys.Shift) ||
				modifier.Equals(System.Windows.Forms.Keys.Control) ||
				modifier.Equals((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control)))
				m_mod = modifier;
		}

		/* ------------------------------------------------------------------
		 * getKey(): System.Windows.Forms.Keys	
		 * @exception 
		 * @return System.Windows.Forms.Keys
		 * ------------------------------------------------------------------*/
		public virtual System.Windows.Forms.Keys getKey()
		{
			return m_key;
		}

		/* ------------------------------------------------------------------
		 * getModifier(): System.Windows.Forms.Keys	
		 * @exception 
		 * @return System.Windows.Forms.Keys
		 * ------------------------------------------------------------------*/
		public virtual System.Windows.Forms.Keys getModifier()
		{
			return m_mod;
		}

		/* ------------------------------------------------------------------
		 * getDisplayText(): String	
		 * @exception 
		 * @return String
		 * ------------------------------------------------------------------*/
		public virtual String getDisplayText()
		{
			String s = EMPTY;
			if (!m_mod.Equals(System.Windows.Forms.Keys.None))
			{
				// Control is shown as Ctrl, and Shift+Control as Ctrl+Shift. Alt and Shift use the
				// enum name.
				if (m_mod.Equals(System.Windows.Forms.Keys.Control))
					s = s + CONTROL;
				else if (m_mod.Equals((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control)))
					s = s + CONTROL + PLUS + System.Windows.Forms.Keys.Shift;
				else
					s = s + m_mod.ToString();

				// The separator is left out when there is no key or the key is itself a modifier
				// key (ControlKey, ShiftKey or Menu). Pressing Ctrl alone therefore shows just
				// "Ctrl".
				if (!m_key.Equals(System.Windows.Forms.Keys.None)
					&& !m_key.Equals(System.Windows.Forms.Keys.ControlKey)
					&& !m_key.Equals(System.Windows.Forms.Keys.ShiftKey)
					&& !m_key.Equals(System.Windows.Forms.Keys.Menu))
					s = s + PLUS;
			}

			if (!m_key.Equals(System.Windows.Forms.Keys.None))
			{
				int key = (int)m_key;
				// 65 to 90 are A to Z, and 112 to 123 are F1 to F12, shown by name. 48 to 57 are
				// D0 to D9, with the leading "D" cut off. 96 to 105 are NumPad0 to NumPad9, with
				// the six-letter "NumPad" cut off. Of the other keys, only Insert, Delete and Back
				// add text.
				if (key >= 65 && key <= 90)
					s = s + m_key.ToString();
				else if (key >= 48 && key <= 57)
					s = s + m_key.ToString().Substring(1);
				else if (key >= 96 && key <= 105)
					s = s + m_key.ToString().Substring(6);
				else if (key >= 112 && key <= 123)
					s = s + m_key.ToString();
				else if (m_key.Equals(System.Windows.Forms.Keys.Insert))
					s = s + INSERT;
				else if (m_key.Equals(System.Windows.Forms.Keys.Delete))
					s = s + DELETE;
				else if (m_key.Equals(System.Windows.Forms.Keys.Back))
					s = s + BACKSPACE;
			}
			// Example: Shift+Control with D5 gives "Ctrl+Shift", then "+", then "5", so
			// "Ctrl+Shift+5".
			return s;
		}

		// Overrides default toString() to provide keystroke's display text
		public override String ToString()
		{
			return getDisplayText();
		}

		// Overrides default equals() to provide comparison for equivalent strokes			
		public override bool Equals(System.Object o)
		{
			if (o == null || (!(o is KeyStroke)))
				return false;
			KeyStroke ks = (KeyStroke)o;
			return getKey().Equals(ks.getKey()) && getModifier().Equals(ks.getModifier());
		}

		public override int GetHashCode()
		{
			// Sums the two values, so strokes that are equal under Equals always get equal hashes.
			return ((int)m_key) + ((int)m_mod);
		}
	}
}
