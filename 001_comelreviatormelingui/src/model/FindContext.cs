/*
 * Holds the settings of a find operation: the search text, the properties to search, and whether
 * case must match. Callers set these and read them back unchanged, with no checks. A new instance
 * starts with null text, null properties and match-case off.
 */
using System;
namespace com.elrevia.tormelin.gui.model
{
	using Property = com.tormelin.Property;

	public class FindContext
	{
		private System.String m_findText;
		private Property[] m_findProps;
		private bool m_match;

		public FindContext()
		{
			this.m_findText = null;
			this.m_findProps = null;
			this.m_match = false;
		}

		public virtual void  setFindText(System.String text)
		{
			this.m_findText = text;
		}

		public virtual System.String getFindText()
		{
			return m_findText;
		}

		public virtual void  setFindProps(Property[] props)
		{
			this.m_findProps = props;
		}

		public virtual Property[] getFindProps()
		{
			return m_findProps;
		}

		public virtual void  setMatchCase(bool match)
		{
			m_match = match;
		}

		public virtual bool getMatchCase()
		{
			return m_match;
		}
	}
}
