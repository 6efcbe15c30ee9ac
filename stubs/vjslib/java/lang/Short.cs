// Stand-in for the J# runtime (vjslib): java.lang.Short.
namespace java.lang
{
    public sealed class Short : Number, Comparable
    {
        private readonly short m_value;

        public Short(short value)
        {
            m_value = value;
        }

        public override short shortValue()
        {
            return m_value;
        }

        public override int intValue()
        {
            return m_value;
        }

        public override long longValue()
        {
            return m_value;
        }

        public override double doubleValue()
        {
            return m_value;
        }

        public int compareTo(object o)
        {
            return m_value - ((Short)o).m_value;
        }

        public override bool Equals(object obj)
        {
            Short other = obj as Short;
            return other != null && other.m_value == m_value;
        }

        public override int GetHashCode()
        {
            return m_value;
        }

        public override string ToString()
        {
            return m_value.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
