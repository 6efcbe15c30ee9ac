// Stand-in for the J# runtime (vjslib): java.lang.Integer with Java's parsing and text rules.
namespace java.lang
{
    public sealed class Integer : Number, Comparable
    {
        public const int MIN_VALUE = int.MinValue;
        public const int MAX_VALUE = int.MaxValue;

        private readonly int m_value;

        public Integer(int value)
        {
            m_value = value;
        }

        public Integer(string s) : this(parseInt(s)) { }

        /// <summary>Java's rules: an optional sign and decimal digits only, within int range.</summary>
        public static int parseInt(string s)
        {
            return (int)Long.parse(s, int.MinValue, int.MaxValue);
        }

        public static Integer valueOf(string s)
        {
            return new Integer(parseInt(s));
        }

        /// <summary>
        /// Java returns shared objects for -128 to 127; here every call makes a new one, so
        /// reference comparisons differ.
        /// </summary>
        public static Integer valueOf(int i)
        {
            return new Integer(i);
        }

        public static string toString(int i)
        {
            return i.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The value as unsigned hexadecimal, lower case, no leading zeros.</summary>
        public static string toHexString(int i)
        {
            return ((uint)i).ToString("x");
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
            int other = ((Integer)o).m_value;
            return m_value < other ? -1 : (m_value == other ? 0 : 1);
        }

        public override bool Equals(object obj)
        {
            Integer other = obj as Integer;
            return other != null && other.m_value == m_value;
        }

        public override int GetHashCode()
        {
            return m_value;
        }

        public override string ToString()
        {
            return toString(m_value);
        }
    }
}
