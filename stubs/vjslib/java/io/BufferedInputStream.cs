// Stand-in for the J# runtime (vjslib): java.io.BufferedInputStream.
namespace java.io
{
    public class BufferedInputStream : InputStream
    {
        private readonly InputStream m_in;
        private readonly sbyte[] m_buf;
        private int m_pos;
        private int m_count;

        public BufferedInputStream(InputStream input) : this(input, 8192) { }

        public BufferedInputStream(InputStream input, int size)
        {
            if (size <= 0)
                throw new java.lang.IllegalArgumentException("Buffer size <= 0");
            m_in = input;
            m_buf = new sbyte[size];
        }

        private bool fill()
        {
            int n = m_in.read(m_buf, 0, m_buf.Length);
            m_pos = 0;
            m_count = n < 0 ? 0 : n;
            return n > 0;
        }

        public override int read()
        {
            if (m_pos >= m_count && !fill())
                return -1;
            return (byte)m_buf[m_pos++];
        }

        /// <summary>Serves from the buffer; a request larger than the buffer reads straight through.</summary>
        public override int read(sbyte[] b, int off, int len)
        {
            // Unlike Java, which keeps reading while the inner stream reports bytes available
            // until len is met, one call here returns at most one buffer's worth.
            if (len == 0)
                return 0;
            int avail = m_count - m_pos;
            if (avail <= 0)
            {
                if (len >= m_buf.Length)
                    return m_in.read(b, off, len);
                if (!fill())
                    return -1;
                avail = m_count;
            }
            int n = System.Math.Min(avail, len);
            System.Buffer.BlockCopy(m_buf, m_pos, b, off, n);
            m_pos += n;
            return n;
        }

        public override int available()
        {
            return (m_count - m_pos) + m_in.available();
        }

        public override void close()
        {
            m_in.close();
        }
    }
}
