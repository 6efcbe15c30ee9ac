/*
 * An InputStream that reads at most contentLength bytes from the inner stream and RC4-decrypts
 * them in place with a key built from encKey. m_contentLength holds the bytes still to deliver.
 * close only zeroes that count and leaves the inner stream open.
 */
namespace com.elrevia.tormelin.cacheagent
{
	public class EncryptedChunkStream : java.io.InputStream
	{
		public java.io.InputStream m_inStream;
		public long m_contentLength;
		public RC4.Key m_rc4Key;
		public sbyte[] singleByte;
		public EncryptedChunkStream(java.io.InputStream inStream, sbyte[] encKey, long contentLength) : base()
		{
			int inLen = 1;
			singleByte = new sbyte[inLen];
			m_inStream = inStream;
			m_contentLength = contentLength;
			m_rc4Key = new RC4.Key(encKey);
		}
		/// <summary>
		/// Reports the remaining content length, narrowed to int.
		/// </summary>
		public override int available()
		{
			// Returns 0 if no more bytes are available without blocking.
			return (int)(m_contentLength);
		}
		public override void  close()
		{
			m_contentLength = 0;
		}
		public override bool markSupported()
		{
			// Returns false, not supported
			return false;
		}
		public override int read()
		{
			if (m_contentLength <= 0)
				return - 1;
			// decrypt single byte...
			int i = this.read(singleByte, 0, 1);
			if (i == - 1)
				return - 1;
			// Masks the byte to 0–255 so that a decrypted 0xFF isn't mistaken for end of stream
			// (-1).
			return (singleByte[0] & 255);
		}
		public override int read(sbyte[] b)
		{
			return read(b, 0, b.Length);
		}
		public override int read(sbyte[] b, int off, int len)
		{
			if (m_contentLength <= 0)
				return - 1;
			// Caps the read at the remaining length. For example, with 10 bytes left and len 4096,
			// at most 10 bytes are read.
			if (len > m_contentLength)
			{
				len = (int)m_contentLength;
			}
			int readByteCnt = m_inStream.read(b, off, len);
			// When the inner stream ends early, the remaining count is zeroed so that later reads
			// return -1.
			if (readByteCnt == - 1)
			{
				m_contentLength = 0;
				return - 1;
			}
			// decrypt read bytes...
			RC4.rc4(b, off, readByteCnt, m_rc4Key);
			m_contentLength -= readByteCnt;
			return readByteCnt;
		}
	}
}
