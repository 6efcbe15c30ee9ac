// Stand-in for the J# runtime (vjslib): java.io.ByteArrayInputStream.
namespace java.io
{
    public class ByteArrayInputStream : InputStream
    {
        private readonly sbyte[] m_buf;
        private int m_pos;

        public ByteArrayInputStream(sbyte[] buf)
        {
            m_buf = buf;
        }

        public override int read()
        {
            return m_pos < m_buf.Length ? (byte)m_buf[m_pos++] : -1;
        }

        public override int read(sbyte[] b, int off, int len)
        {
            // At the end a zero-length request gives 0 here, where Java's ByteArrayInputStream
            // gives -1.
            if (m_pos >= m_buf.Length)
                return len == 0 ? 0 : -1;
            int n = System.Math.Min(len, m_buf.Length - m_pos);
            System.Buffer.BlockCopy(m_buf, m_pos, b, off, n);
            m_pos += n;
            return n;
        }

        public override int available()
        {
            return m_buf.Length - m_pos;
        }
    }
}
