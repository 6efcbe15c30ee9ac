// Stand-in for the J# runtime (vjslib): java.io.BufferedWriter.
namespace java.io
{
    public class BufferedWriter : Writer
    {
        private readonly Writer m_out;
        private readonly System.Text.StringBuilder m_buf = new System.Text.StringBuilder();

        public BufferedWriter(Writer output)
        {
            m_out = output;
        }

        public override void write(char[] cbuf, int off, int len)
        {
            m_buf.Append(cbuf, off, len);
            if (m_buf.Length >= 8192)
                flushBuffer();
        }

        public override void write(string s)
        {
            m_buf.Append(s);
            if (m_buf.Length >= 8192)
                flushBuffer();
        }

        /// <summary>Writes the line.separator system property.</summary>
        public virtual void newLine()
        {
            write(java.lang.System.getProperty("line.separator"));
        }

        private void flushBuffer()
        {
            if (m_buf.Length > 0)
            {
                m_out.write(m_buf.ToString());
                m_buf.Length = 0;
            }
        }

        public override void flush()
        {
            flushBuffer();
            m_out.flush();
        }

        /// <summary>
        /// Unlike Java, a write after close is still buffered rather than throwing IOException, and
        /// a second close reaches the inner writer again.
        /// </summary>
        public override void close()
        {
            flushBuffer();
            m_out.close();
        }
    }
}
