/*
 * Rewrites every \n, lone \r and \r\n pair written through it as the configured line-end bytes for
 * the wrapped stream. A \r is held back until the next byte shows whether a \n follows, and close
 * emits any \r still held.
 */
namespace com.elrevia.tormelin.cacheagent
{
	using System;
	using System.IO;

	// Filter stream, filters text data written and converts new lines to
	// the given line-end sequence.
	// 
	// If the line end sequence is anything other than a plain \n,
	// particular care is taken when handling buffers of data, so that a \r
	// which ends a written buffer followed by a \n in the next buffer
	// will still correctly be converted to the line end sequence.

	public class EOLOutputStream : java.io.FilterOutputStream
	{
		private SByte[] m_eol = null;
		private SByte[] m_tmp;
		private int m_last;

		public EOLOutputStream(java.io.OutputStream @out, System.String eol) : base(@out)
		{
			this.m_tmp = new SByte[1];
			// -1 marks that no byte has been written yet, so the first byte never emits a held
			// line end.
			m_last = - 1;
			m_eol = com.ms.vjsharp.lang.StringImpl.getBytes(eol);
		}

		/// <exception cref="java.io.IOException">IOException</exception>
		public override void  write(int b)
		{
			if (b == '\n')
				this.@out.write(m_eol);
			else
			{
				// A held \r with no \n after it ends a line by itself: writing \r then x gives
				// eol, then x.
				if (m_last == '\r')
					this.@out.write(m_eol);
				if (b != '\r')
					this.@out.write(b);
			}
			m_last = b;
		}

		/// <exception cref="java.io.IOException">IOException</exception>
		public override void  close()
		{
			if (m_last == '\r')
			{
				this.@out.write(m_eol);
				this.@out.flush();
			}
			base.close();
		}
	}
}
