#region Using directives

using System;
using java.lang.reflect;

#endregion

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// This splits a label that uses '&amp;' markers into display text and a mnemonic. "&amp;&amp;"
	/// gives a literal '&amp;'. The first '&amp;' followed by another character marks that
	/// character as the mnemonic.
	/// </summary>
	public class MnemonicText
	{
		private MnemonicText()
		{
			m_rawtext = null;
			m_displayText = null;
			m_mnemonic = ((System.Char) '\x0000');
			m_mnemonicIndex = -1;
		}
		
		public MnemonicText(System.String text)
		{
			m_rawtext = null;
			m_displayText = null;
			m_mnemonic = ((System.Char) '\x0000');
			m_mnemonicIndex = -1;
			
			m_rawtext = text;
			// Display text and mnemonic are computed once, when the object is built. The getters
			// only read those cached values.
			cacheInfo();
		}
		
		public virtual System.String getText()
		{
			return m_displayText;
		}
		
		public virtual System.Char getMnemonic()
		{
			return m_mnemonic;
		}
		
		public virtual int getMnemonicIndex()
		{
			return m_mnemonicIndex;
		}
		
		/* Overrides the default to_string with one that dumps all key info.
		* */
		public override System.String ToString()
		{
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			buffer.Append("MnemonicText[");
			buffer.Append("rawtext=\"" + m_rawtext + "\", text=\"" + m_displayText + "\"" + " mnemonic=" + m_mnemonic + " index=" + m_mnemonicIndex);
			buffer.Append("]");
			return buffer.ToString();
		}
		/* CACHING */
		private void  cacheInfo()
		{
			System.Text.StringBuilder cacheBuffer = new System.Text.StringBuilder();
			System.Char lastChar = ((System.Char) '\x0000');
			System.Char thisChar;
			int length			= m_rawtext.Length;
			m_mnemonic = ((System.Char) '\x0000');
			m_mnemonicIndex = -1;
			int displayIndex	= 0;
			// Example: "Save && &Close" becomes "Save & Close", with mnemonic 'C' at index 7. A
			// trailing single '&' is dropped.
			for (int i = 0; i < length; i++)
			{
				thisChar = m_rawtext[i];
				
				if (thisChar == '&')
				{
					// After "&&", lastChar is reset. So in "&&&x", the third '&' starts a marker,
					// and 'x' then becomes the mnemonic.
					if (lastChar == '&')
					{
						/* just append this one, the previous append didn't do it. */
						cacheBuffer.Append(thisChar);
						displayIndex++;
						thisChar = ((System.Char) '\x0000');
					}
					/* else don't do anything, wait to see what the next character is. */
				}
				else if (lastChar == '&')
				{
					/* previous character was an amp, and this character
					is not the same time.  We assume this character is
					the mnemonic.
					*/
					if (m_mnemonicIndex < 0)
					{
						m_mnemonic = thisChar;
						m_mnemonicIndex = displayIndex;
					}
					cacheBuffer.Append(thisChar);
					displayIndex++;
				}
				else
				{
					/* just a regular character. */
					cacheBuffer.Append(thisChar);
					displayIndex++;
				}
				lastChar = thisChar;
			}
			m_displayText = cacheBuffer.ToString();
		}
		
		private System.String m_rawtext;
		private System.String m_displayText;
		private System.Char m_mnemonic;
		private int m_mnemonicIndex;
	}
}
