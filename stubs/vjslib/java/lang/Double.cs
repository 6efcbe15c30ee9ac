// Stand-in for the J# runtime (vjslib): java.lang.Double with Java's parsing and text rules.
namespace java.lang
{
    public sealed class Double : Number, Comparable
    {
        private readonly double m_value;

        public Double(double value)
        {
            m_value = value;
        }

        /// <summary>
        /// Java's rules: surrounding whitespace is ignored, an optional sign, decimal digits with
        /// an optional point and exponent, an optional f/F/d/D suffix, or NaN/Infinity.
        /// </summary>
        public static double parseDouble(string s)
        {
            if (s == null)
                throw new NullPointerException();
            // Java trims every char up to a space; only these are trimmed here.
            string t = s.Trim(new char[] { ' ', '\t', '\n', '\r', '\f', '\v', '\0' });
            string body = t.TrimStart('+', '-');
            bool negative = t.StartsWith("-");
            // Java also accepts signed NaN and hexadecimal forms like 0x1p3; neither parses here.
            if (body == "NaN" && body.Length == t.Length)
                return double.NaN;
            if (body == "Infinity" && t.Length - body.Length <= 1)
                return negative ? double.NegativeInfinity : double.PositiveInfinity;
            if (t.Length > 0 && "fFdD".IndexOf(t[t.Length - 1]) >= 0)
                t = t.Substring(0, t.Length - 1);
            double result = 0;
            bool ok = t.Length > 0 && (char.IsDigit(t[t.Length - 1]) || t[t.Length - 1] == '.')
                && double.TryParse(t, global::System.Globalization.NumberStyles.AllowLeadingSign | global::System.Globalization.NumberStyles.AllowDecimalPoint | global::System.Globalization.NumberStyles.AllowExponent,
                    global::System.Globalization.CultureInfo.InvariantCulture, out result);
            if (!ok)
                throw new NumberFormatException("For input string: \"" + s + "\"");
            return result;
        }

        /// <summary>
        /// Java's form: plain decimal with at least one fraction digit for 10^-3 &lt;= |d| &lt;
        /// 10^7, otherwise d.dddE±n; the fewest digits that read back as the same value.
        /// </summary>
        public static string toString(double d)
        {
            if (double.IsNaN(d))
                return "NaN";
            if (double.IsInfinity(d))
                return d > 0 ? "Infinity" : "-Infinity";
            if (d == 0)
                return (1 / d) < 0 ? "-0.0" : "0.0";
            string r = global::System.Math.Abs(d).ToString("R", global::System.Globalization.CultureInfo.InvariantCulture);
            int exp = 0;
            int e = r.IndexOfAny(new char[] { 'E', 'e' });
            if (e >= 0)
            {
                exp = int.Parse(r.Substring(e + 1), global::System.Globalization.CultureInfo.InvariantCulture);
                r = r.Substring(0, e);
            }
            int point = r.IndexOf('.');
            string digits = point < 0 ? r : r.Remove(point, 1);
            int intLen = (point < 0 ? r.Length : point) + exp;
            int lead = 0;
            while (lead < digits.Length - 1 && digits[lead] == '0')
            {
                lead++;
                intLen--;
            }
            digits = digits.Substring(lead).TrimEnd('0');
            if (digits.Length == 0)
                digits = "0";
            // intLen: the position of the decimal point relative to the first significant digit.
            global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
            if (d < 0)
                sb.Append('-');
            double abs = global::System.Math.Abs(d);
            if (abs >= 1e-3 && abs < 1e7)
            {
                if (intLen <= 0)
                    sb.Append("0.").Append('0', -intLen).Append(digits);
                else if (intLen >= digits.Length)
                    sb.Append(digits).Append('0', intLen - digits.Length).Append(".0");
                else
                    sb.Append(digits, 0, intLen).Append('.').Append(digits, intLen, digits.Length - intLen);
            }
            else
            {
                sb.Append(digits[0]).Append('.');
                sb.Append(digits.Length > 1 ? digits.Substring(1) : "0");
                sb.Append('E').Append((intLen - 1).ToString(global::System.Globalization.CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        public override int intValue()
        {
            // C# leaves this cast, like longValue's, unspecified for NaN or out-of-range values;
            // Java gives 0 for NaN and clamps.
            return (int)m_value;
        }

        public override long longValue()
        {
            return (long)m_value;
        }

        public override double doubleValue()
        {
            return m_value;
        }

        /// <summary>
        /// NaN sorts below all values here and -0.0 equals 0.0; Java puts NaN above all and -0.0
        /// below 0.0.
        /// </summary>
        public int compareTo(object o)
        {
            return m_value.CompareTo(((Double)o).m_value);
        }

        public override bool Equals(object obj)
        {
            Double other = obj as Double;
            // Raw bits here, so NaNs with different bit patterns are unequal; Java treats every
            // NaN alike.
            return other != null && global::System.BitConverter.DoubleToInt64Bits(other.m_value) == global::System.BitConverter.DoubleToInt64Bits(m_value);
        }

        public override int GetHashCode()
        {
            long bits = global::System.BitConverter.DoubleToInt64Bits(m_value);
            return (int)(bits ^ (long)((ulong)bits >> 32));
        }

        public override string ToString()
        {
            return toString(m_value);
        }
    }
}
