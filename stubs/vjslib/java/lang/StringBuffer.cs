// Stand-in for the J# runtime (vjslib): java.lang.StringBuffer over a StringBuilder, with Java's
// text for appended values (null, booleans, floating point numbers).
namespace java.lang
{
    public sealed class StringBuffer
    {
        private readonly global::System.Text.StringBuilder m_buffer;

        public StringBuffer()
        {
            m_buffer = new global::System.Text.StringBuilder();
        }

        public StringBuffer(int capacity)
        {
            m_buffer = new global::System.Text.StringBuilder(capacity);
        }

        public StringBuffer(string s)
        {
            m_buffer = new global::System.Text.StringBuilder(s);
        }

        public StringBuffer append(object o)
        {
            m_buffer.Append(com.ms.vjsharp.lang.StringImpl.valueOf(o));
            return this;
        }

        public StringBuffer append(string s)
        {
            m_buffer.Append(s ?? "null");
            return this;
        }

        public StringBuffer append(bool b)
        {
            m_buffer.Append(b ? "true" : "false");
            return this;
        }

        public StringBuffer append(char c)
        {
            m_buffer.Append(c);
            return this;
        }

        public StringBuffer append(int i)
        {
            m_buffer.Append(i.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
            return this;
        }

        public StringBuffer append(long l)
        {
            m_buffer.Append(l.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
            return this;
        }

        public StringBuffer append(double d)
        {
            m_buffer.Append(Double.toString(d));
            return this;
        }

        public StringBuffer append(char[] chars)
        {
            m_buffer.Append(chars);
            return this;
        }

        public int length()
        {
            return m_buffer.Length;
        }

        public void setLength(int length)
        {
            // Java throws StringIndexOutOfBoundsException here, not
            // ArrayIndexOutOfBoundsException.
            if (length < 0)
                throw new ArrayIndexOutOfBoundsException("String index out of range: " + length);
            m_buffer.Length = length;
        }

        public override string ToString()
        {
            return m_buffer.ToString();
        }
    }
}
