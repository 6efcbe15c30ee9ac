// Stand-in for the J# runtime (vjslib): java.io.InputStreamReader, decoding bytes with a Java
// charset name.
namespace java.io
{
    public class InputStreamReader : Reader
    {
        private readonly InputStream m_in;
        private readonly System.Text.Decoder m_decoder;
        private readonly sbyte[] m_bytes = new sbyte[8192];
        private readonly char[] m_chars;
        private int m_pos;
        private int m_count;
        private bool m_eof;

        public InputStreamReader(InputStream input) : this(input, System.Text.Encoding.Default) { }

        /// <summary>An unknown charset name throws UnsupportedEncodingException.</summary>
        public InputStreamReader(InputStream input, string charsetName) : this(input, Charsets.forName(charsetName)) { }

        private InputStreamReader(InputStream input, System.Text.Encoding encoding)
        {
            m_in = input;
            m_decoder = encoding.GetDecoder();
            m_chars = new char[encoding.GetMaxCharCount(m_bytes.Length) + 2];
        }

        /// <summary>
        /// After close, chars already decoded are still returned here; Java's reader throws
        /// IOException on any read once closed.
        /// </summary>
        public override int read(char[] cbuf, int off, int len)
        {
            if (len == 0)
                return 0;
            while (m_pos >= m_count)
            {
                if (m_eof)
                    return -1;
                int n = m_in.read(m_bytes, 0, m_bytes.Length);
                m_pos = 0;
                if (n < 0)
                {
                    m_eof = true;
                    m_count = m_decoder.GetChars(new byte[0], 0, 0, m_chars, 0, true);
                }
                else
                    m_count = m_decoder.GetChars((byte[])(object)m_bytes, 0, n, m_chars, 0, false);
            }
            int k = System.Math.Min(len, m_count - m_pos);
            System.Array.Copy(m_chars, m_pos, cbuf, off, k);
            m_pos += k;
            return k;
        }

        public override void close()
        {
            m_in.close();
        }
    }
}
