// Stand-in for the J# runtime (vjslib): java.util.StringTokenizer.
namespace java.util
{
    public class StringTokenizer : Enumeration
    {
        private readonly string m_str;
        private readonly string m_delims;
        private int m_pos;

        /// <summary>Splits at space, tab, new line, carriage return and form feed.</summary>
        public StringTokenizer(string str) : this(str, " \t\n\r\f") { }

        /// <summary>Every char of delim separates; runs of them give no empty tokens.</summary>
        public StringTokenizer(string str, string delim)
        {
            if (str == null)
                throw new java.lang.NullPointerException();
            m_str = str;
            m_delims = delim;
        }

        private bool isDelim(char c)
        {
            // A null delim makes the whole rest of the string one token here; Java documents that
            // other methods may throw NullPointerException then.
            return m_delims != null && m_delims.IndexOf(c) >= 0;
        }

        private int skipDelims(int pos)
        {
            while (pos < m_str.Length && isDelim(m_str[pos]))
                pos++;
            return pos;
        }

        public virtual bool hasMoreTokens()
        {
            return skipDelims(m_pos) < m_str.Length;
        }

        public virtual string nextToken()
        {
            m_pos = skipDelims(m_pos);
            if (m_pos >= m_str.Length)
                throw new NoSuchElementException();
            int start = m_pos;
            while (m_pos < m_str.Length && !isDelim(m_str[m_pos]))
                m_pos++;
            return m_str.Substring(start, m_pos - start);
        }

        public virtual bool hasMoreElements()
        {
            return hasMoreTokens();
        }

        public virtual object nextElement()
        {
            return nextToken();
        }

        /// <summary>How many more times nextToken can be called.</summary>
        public virtual int countTokens()
        {
            int count = 0;
            int pos = m_pos;
            while (true)
            {
                pos = skipDelims(pos);
                if (pos >= m_str.Length)
                    return count;
                while (pos < m_str.Length && !isDelim(m_str[pos]))
                    pos++;
                count++;
            }
        }
    }
}
