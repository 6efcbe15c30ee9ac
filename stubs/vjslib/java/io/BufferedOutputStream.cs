// Stand-in for the J# runtime (vjslib): java.io.BufferedOutputStream.
namespace java.io
{
    public class BufferedOutputStream : FilterOutputStream
    {
        private readonly sbyte[] m_buf;
        private int m_count;

        public BufferedOutputStream(OutputStream output) : this(output, 8192) { }

        public BufferedOutputStream(OutputStream output, int size) : base(output)
        {
            if (size <= 0)
                throw new java.lang.IllegalArgumentException("Buffer size <= 0");
            m_buf = new sbyte[size];
        }

        private void flushBuffer()
        {
            if (m_count > 0)
            {
                @out.write(m_buf, 0, m_count);
                m_count = 0;
            }
        }

        public override void write(int b)
        {
            if (m_count >= m_buf.Length)
                flushBuffer();
            m_buf[m_count++] = (sbyte)b;
        }

        public override void write(sbyte[] b, int off, int len)
        {
            if (len >= m_buf.Length)
            {
                flushBuffer();
                @out.write(b, off, len);
                return;
            }
            if (len > m_buf.Length - m_count)
                flushBuffer();
            System.Buffer.BlockCopy(b, off, m_buf, m_count, len);
            m_count += len;
        }

        public override void flush()
        {
            flushBuffer();
            @out.flush();
        }
    }
}
