using System;
using com.elrevia.tormelin.gui.util;
using java.lang;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>Class representing the information for an action item.</summary>
	/// <version>$Revision: 1$</version>
	public class ActionInfo : System.Object
	{
		/// <summary>The raw text of this action item.</summary>
		private System.String m_rawtext;
		/// <summary>The mnemonic text of this action item.</summary>
		private MnemonicText m_mnemonic;
		
		/// <summary>The tool tip associated with this action item.</summary>
		private System.String m_tooltip;
		
		/// <summary>Primary constructor of the ActionInfo.</summary>
		/// <param name='text'>The display text</param>
		/// <param name='tooltip'>The tool tip text</param>
		public ActionInfo(System.String text, System.String tooltip)
		{
			// Clears all three fields before they are assigned, so every field starts from a known
			// null state.
			InitClassMembersHelper();
			m_rawtext = text;
			m_tooltip = tooltip;
			// The mnemonic is parsed from the raw text, so the display text and mnemonic come from
			// it while getText returns the text unparsed.
			m_mnemonic = new MnemonicText(text);
			// An empty tool tip is stored as null, so callers only have to test for null when
			// deciding whether to show one.
			if (m_tooltip != null && StringSupport.EqualsIgnoreCase(m_tooltip, ""))
				m_tooltip = null;
		} //ActionInfo
		
		/// <summary>@see com.elrevia.tormelin.gui.model.action.ActionInfo#getDisplayText()</summary>
		/// <returns>The raw text</returns>
		public virtual System.String getText()
		{
			return m_rawtext;
		} //getText
		
		/// <summary>@see com.elrevia.tormelin.gui.model.action.ActionInfo#getDisplayText()</summary>
		/// <returns>The dispay text</returns>
		public virtual System.String getDisplayText()
		{
			return m_mnemonic.getText();
		} //getDisplayText
		
		/// <summary>@see com.elrevia.tormelin.gui.model.action.ActionInfo#getMnemonic()</summary>
		/// <returns>The mnemonic</returns>
		public virtual char getMnemonic()
		{
			return m_mnemonic.getMnemonic();
		} //getMnemonic
		
		/// <summary>@see com.elrevia.tormelin.gui.model.action.ActionInfo#getMnemonicIndex()</summary>
		/// <returns>The mnemonic index</returns>
		public virtual int getMnemonicIndex()
		{
			return m_mnemonic.getMnemonicIndex();
		} //getMnemonicIndex
		
		/// <summary>@see com.elrevia.tormelin.gui.model.action.ActionInfo#getToolTip()</summary>
		/// <returns>The tool tip</returns>
		public virtual System.String getToolTip()
		{
			return m_tooltip;
		} //getToolTip
		
		/// <summary>Return a String representation of this object. Overrides Object.toString().</summary>
		/// <returns>The String</returns>
		public override System.String ToString()
		{
			java.lang.StringBuffer sb = new java.lang.StringBuffer();
			sb.append("ActionInfo[");
			sb.append("rawtext=\"" + (m_rawtext ?? "null") + "\", tt=\"" + (m_tooltip ?? "null") + "\"");
			sb.append("]");
			return sb.ToString();
		} //ToString

		/// <summary>
		/// Strings are hashed with the Java string hash, so equal strings give the same value as in
		/// the J# runtime; null hashes to 0.
		/// </summary>
		private int ohash(System.Object o)
		{
			if (o is System.String)
				return com.ms.vjsharp.lang.StringImpl.hashCode((System.String) o);
			return o == null ? 0 : o.GetHashCode();
		} //ohash

		/// <summary>
		/// Two nulls count as equal, while null against non-null counts as unequal; otherwise the
		/// runtime Equals decides.
		/// </summary>
		private bool oeq(System.Object a, System.Object b)
		{
			if (a == null)
			{
				if (b == null)
					return true;
			}
			else
			{
				if (b != null)
					return object.Equals((System.Object) a, (System.Object) b);
			}

			return false;
		} //oeq

		/// <summary>@see Object#hashCode()</summary>
		public override int GetHashCode()
		{
			// Hashes the same two fields that Equals compares, keeping the equals/hash contract;
			// the mnemonic is derived from the raw text and is left out.
			return this.ohash(this.m_rawtext) + this.ohash(this.m_tooltip);
		} //GetHashCode

		/// <summary>@see Object#equals(java.lang.Object)</summary>
		public override bool Equals(System.Object o)
		{
			if (o == null)
				return false;

			if (!(o is ActionInfo))
				return false;

			ActionInfo ai = (ActionInfo)o;
			bool result;
			// Only the raw text and the tool tip decide equality, so two items with the same text
			// and no tool tip (whether given as null or as "") are equal.
			if (!this.oeq(this.m_rawtext, ai.m_rawtext) || !this.oeq(this.m_tooltip, ai.m_tooltip))
				result = false;
			else
				result = true;

			return result;
		} //equals

		private void  InitClassMembersHelper()
		{
			m_rawtext = null;
			m_mnemonic = null;
			m_tooltip = null;
		}
	} //ActionInfo
} //namespace com.elrevia.tormelin.gui.model.action
