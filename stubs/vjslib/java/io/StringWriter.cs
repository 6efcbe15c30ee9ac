// Stand-in for the J# runtime (vjslib): java.io.StringWriter over a StringBuilder.
namespace java.io
{
    public class StringWriter : Writer
    {
        private readonly System.Text.StringBuilder m_buffer = new System.Text.StringBuilder();

        public override void write(char[] cbuf, int off, int len)
        {
            m_buffer.Append(cbuf, off, len);
        }

        public override void write(string s)
        {
            // Null appends nothing here; Java throws NullPointerException.
            m_buffer.Append(s);
        }

        public override string ToString()
        {
            return m_buffer.ToString();
        }
    }
}
