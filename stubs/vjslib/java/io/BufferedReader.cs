// Stand-in for the J# runtime (vjslib): java.io.BufferedReader.
namespace java.io
{
    public class BufferedReader : Reader
    {
        private readonly Reader m_in;
        private readonly char[] m_buf = new char[8192];
        private int m_pos;
        private int m_count;
        private bool m_skipLF;

        public BufferedReader(Reader input)
        {
            m_in = input;
        }

        private bool fill()
        {
            int n = m_in.read(m_buf, 0, m_buf.Length);
            m_pos = 0;
            m_count = n < 0 ? 0 : n;
            return n > 0;
        }

        public override int read(char[] cbuf, int off, int len)
        {
            if (len == 0)
                return 0;
            if (m_skipLF)
            {
                m_skipLF = false;
                if ((m_pos < m_count || fill()) && m_buf[m_pos] == '\n')
                    m_pos++;
            }
            if (m_pos >= m_count && !fill())
                return -1;
            // Java's BufferedReader keeps reading while the inner reader is ready until len is
            // met; here one call returns at most what the buffer holds.
            int n = System.Math.Min(len, m_count - m_pos);
            System.Array.Copy(m_buf, m_pos, cbuf, off, n);
            m_pos += n;
            return n;
        }

        /// <summary>A line ends at "\n", "\r" or "\r\n", which is not returned; null at the end.</summary>
        public virtual string readLine()
        {
            System.Text.StringBuilder line = null;
            while (true)
            {
                if (m_pos >= m_count && !fill())
                    return line == null ? null : line.ToString();
                if (m_skipLF)
                {
                    m_skipLF = false;
                    if (m_buf[m_pos] == '\n')
                    {
                        m_pos++;
                        continue;
                    }
                }
                int start = m_pos;
                while (m_pos < m_count && m_buf[m_pos] != '\n' && m_buf[m_pos] != '\r')
                    m_pos++;
                if (line == null)
                    line = new System.Text.StringBuilder();
                line.Append(m_buf, start, m_pos - start);
                if (m_pos < m_count)
                {
                    m_skipLF = m_buf[m_pos] == '\r';
                    m_pos++;
                    return line.ToString();
                }
            }
        }

        public override void close()
        {
            m_in.close();
        }
    }
}
