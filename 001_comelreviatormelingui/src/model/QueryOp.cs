namespace com.elrevia.tormelin.gui.model
{
	using System;

	//====================================================
	// QueryOp
	//====================================================
	/** Container class for a single operation in a query.
	*/
	public class QueryOp
	{
		//----------------
		// privates
		//----------------
		private String m_text;
		private int m_code;
		private bool m_ignore;
		
		public QueryOp(String text, int code)
		{
			m_text = text;
			m_code = code;
			m_ignore = false;
		}
		
		public QueryOp(String text, int code, bool ignoreFlag)
		{
			m_text = text;
			m_code = code;
			m_ignore = ignoreFlag;
		}
		
		public virtual String getText()
		{
			return m_text;
		}
		
		public virtual int getCode()
		{
			return m_code;
		}
		
		public virtual bool getIgnoreFlag()
		{
			return m_ignore;
		}
		
		//==========================
		// Object method overrides
		//==========================
		
		public override String ToString()
		{
			return m_text;
		}
		
		public override bool Equals(Object obj)
		{
			bool vbResult = false;
			if (obj == null)
			{
				vbResult = false;
			}
			else if (obj is QueryOp)
			{
				QueryOp qo = (QueryOp) obj;
				// Text is compared by content, so two ops with equal text in
				// separate string instances are equal.
				vbResult = ((m_code == qo.m_code) && String.Equals(m_text, qo.m_text) && (m_ignore == qo.m_ignore));
			}
			else
			{
				vbResult = false;
			}
			return vbResult;
		}
		
		public override int GetHashCode()
		{
			// Hashing on the code alone keeps equal ops on equal hashes, since Equals also
			// requires equal codes.
			return m_code;
		}
		
		private QueryOp()
		{
		}
	}
}
