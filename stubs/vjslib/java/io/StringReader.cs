// Stand-in for the J# runtime (vjslib): java.io.StringReader.
namespace java.io
{
    public class StringReader : Reader
    {
        private string m_text;
        private int m_pos;

        /// <summary>
        /// Null is accepted here, then reads throw IOException; Java's constructor throws
        /// NullPointerException.
        /// </summary>
        public StringReader(string s)
        {
            m_text = s;
        }

        public override int read(char[] cbuf, int off, int len)
        {
            if (m_text == null)
                throw new IOException("Stream closed");
            if (len == 0)
                return 0;
            if (m_pos >= m_text.Length)
                return -1;
            int n = System.Math.Min(len, m_text.Length - m_pos);
            m_text.CopyTo(m_pos, cbuf, off, n);
            m_pos += n;
            return n;
        }

        public override void close()
        {
            m_text = null;
        }
    }
}
