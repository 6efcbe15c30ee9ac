using System;

namespace com.elrevia.tormelin.gui.model
{
	/// <summary>
	/// Carries a standard link in a list of traces; the operations on such an entry work on the
	/// link it holds.
	/// </summary>
	public class LinkToTraceAdapter
	{
		private com.tormelin.Link m_link;

		public LinkToTraceAdapter(com.tormelin.Link link)
		{
			m_link = link;
		}

		public virtual com.tormelin.Link getLink()
		{
			return m_link;
		}
	}
}
