// Stand-in for the J# runtime (vjslib): java.lang.Long with Java's parsing and text rules.
namespace java.lang
{
    public sealed class Long : Number, Comparable
    {
        private readonly long m_value;

        public Long(long value)
        {
            m_value = value;
        }

        /// <summary>
        /// Java's decimal parse: an optional '+' or '-', then one or more digits, no spaces; out
        /// of range or anything else throws NumberFormatException.
        /// </summary>
        internal static long parse(string s, long min, long max)
        {
            if (s == null)
                throw new NumberFormatException("null");
            int i = 0;
            bool negative = false;
            if (s.Length > 0 && (s[0] == '-' || s[0] == '+'))
            {
                negative = s[0] == '-';
                i = 1;
            }
            if (i >= s.Length)
                throw new NumberFormatException("For input string: \"" + s + "\"");
            decimal result = 0;
            for (; i < s.Length; i++)
            {
                if (!char.IsDigit(s[i]))
                    throw new NumberFormatException("For input string: \"" + s + "\"");
                result = result * 10 + (decimal)char.GetNumericValue(s[i]);
                if (result > (decimal)max + 1)
                    throw new NumberFormatException("For input string: \"" + s + "\"");
            }
            if (negative)
                result = -result;
            if (result < min || result > max)
                throw new NumberFormatException("For input string: \"" + s + "\"");
            return (long)result;
        }

        public static string toString(long l)
        {
            return l.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
        }

        public override int intValue()
        {
            return (int)m_value;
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
            long other = ((Long)o).m_value;
            return m_value < other ? -1 : (m_value == other ? 0 : 1);
        }

        public override bool Equals(object obj)
        {
            Long other = obj as Long;
            return other != null && other.m_value == m_value;
        }

        public override int GetHashCode()
        {
            return (int)(m_value ^ (long)((ulong)m_value >> 32));
        }

        public override string ToString()
        {
            return toString(m_value);
        }
    }
}
