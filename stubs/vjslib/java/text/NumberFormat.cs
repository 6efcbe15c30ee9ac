// Stand-in for the J# runtime (vjslib): java.text.NumberFormat, Java's decimal formats for the
// default locale: grouping, half-even rounding to a number of fraction digits, percent.
namespace java.text
{
    public class NumberFormat
    {
        private readonly System.Globalization.NumberFormatInfo m_symbols;
        private string m_prefix = "";
        private string m_suffix = "";
        private int m_multiplier = 1;
        private bool m_grouping = true;
        private int m_groupSize = 3;
        private int m_minInt = 1;
        private int m_minFrac;
        private int m_maxFrac = 3;
        private bool m_parseIntegerOnly;

        private NumberFormat()
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            m_symbols = string.IsNullOrEmpty(culture.Name) ? new System.Globalization.CultureInfo("en-US").NumberFormat : culture.NumberFormat;
        }

        /// <summary>Grouped, up to three fraction digits: 1234.5678 gives "1,234.568".</summary>
        public static NumberFormat getInstance()
        {
            return new NumberFormat();
        }

        /// <summary>Times 100, no fraction digits, a percent sign: 0.256 gives "26%".</summary>
        public static NumberFormat getPercentInstance()
        {
            NumberFormat f = new NumberFormat();
            f.m_multiplier = 100;
            f.m_maxFrac = 0;
            f.m_suffix = "%";
            return f;
        }

        internal static NumberFormat getIntegerInstance()
        {
            NumberFormat f = new NumberFormat();
            f.m_maxFrac = 0;
            f.m_parseIntegerOnly = true;
            return f;
        }

        internal static NumberFormat getCurrencyInstance()
        {
            NumberFormat f = new NumberFormat();
            f.m_prefix = f.m_symbols.CurrencySymbol;
            f.m_minFrac = f.m_maxFrac = f.m_symbols.CurrencyDecimalDigits;
            return f;
        }

        /// <summary>
        /// A DecimalFormat pattern such as "#,##0.00" or "0.#%": '0' digits are required, '#'
        /// optional, ',' sets the grouping size, a '%' suffix multiplies by 100, 'quoted' text
        /// and other characters around the digits are kept as prefix and suffix.
        /// </summary>
        internal static NumberFormat forPattern(string pattern)
        {
            NumberFormat f = new NumberFormat();
            // Only the positive subpattern is read: text after ';' is dropped, so "0;(0)" formats
            // -5 as "-5" where Java's DecimalFormat gives "(5)".
            string positive = pattern.Split(';')[0];
            int start = positive.IndexOfAny("#0,.".ToCharArray());
            if (start < 0)
                throw new java.lang.IllegalArgumentException("Malformed pattern \"" + pattern + "\"");
            int end = start;
            while (end < positive.Length && "#0,.".IndexOf(positive[end]) >= 0)
                end++;
            f.m_prefix = positive.Substring(0, start).Replace("'", "");
            f.m_suffix = positive.Substring(end).Replace("'", "");
            if (f.m_suffix.IndexOf('%') >= 0)
                f.m_multiplier = 100;
            string body = positive.Substring(start, end - start);
            int point = body.IndexOf('.');
            string intPart = point < 0 ? body : body.Substring(0, point);
            string fracPart = point < 0 ? "" : body.Substring(point + 1);
            int comma = intPart.LastIndexOf(',');
            f.m_grouping = comma >= 0;
            f.m_groupSize = comma >= 0 ? intPart.Length - comma - 1 : 3;
            f.m_minInt = intPart.Replace(",", "").Replace("#", "").Length;
            f.m_minFrac = fracPart.Replace("#", "").Length;
            f.m_maxFrac = fracPart.Length;
            return f;
        }

        public virtual void setMaximumFractionDigits(int digits)
        {
            m_maxFrac = System.Math.Max(0, digits);
            if (m_minFrac > m_maxFrac)
                m_minFrac = m_maxFrac;
        }

        public virtual void setParseIntegerOnly(bool value)
        {
            m_parseIntegerOnly = value;
        }

        public string format(long number)
        {
            return format((decimal)number);
        }

        public string format(double number)
        {
            if (double.IsNaN(number))
                return m_symbols.NaNSymbol;
            if (double.IsInfinity(number))
                return (number < 0 ? "-" : "") + m_prefix + "\u221E" + m_suffix;
            // Values from 7.9e27 divided by the multiplier upward go through Double.toString,
            // where Java's DecimalFormat writes all the digits with grouping and no exponent.
            if (System.Math.Abs(number) >= 7.9e27 / System.Math.Max(1, m_multiplier))
                return m_prefix + java.lang.Double.toString(number * m_multiplier) + m_suffix;
            return format((decimal)number);
        }

        /// <summary>A Number, a .NET number or anything numeric; others throw IllegalArgumentException.</summary>
        internal string format(object number)
        {
            if (number is java.lang.Double)
                return format(((java.lang.Double)number).doubleValue());
            // Every Number other than Double, a java.lang.Float too, is formatted from longValue
            // and loses its fraction, whereas Java's DecimalFormat uses doubleValue for types
            // other than the integer ones.
            if (number is java.lang.Number)
                return format(((java.lang.Number)number).longValue());
            if (number is double || number is float)
                return format(System.Convert.ToDouble(number));
            if (number is System.IConvertible && !(number is string) && !(number is bool) && !(number is char))
                return format(System.Convert.ToDecimal(number));
            throw new java.lang.IllegalArgumentException("Cannot format given Object as a Number");
        }

        private string format(decimal value)
        {
            value = System.Math.Round(value * m_multiplier, System.Math.Min(m_maxFrac, 28), System.MidpointRounding.ToEven);
            // A negative value that rounds to zero, such as -0.0001 here, prints without a sign,
            // while Java's DecimalFormat prints "-0".
            bool negative = value < 0;
            string digits = System.Math.Abs(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
            int point = digits.IndexOf('.');
            string intPart = point < 0 ? digits : digits.Substring(0, point);
            string fracPart = point < 0 ? "" : digits.Substring(point + 1).TrimEnd('0');
            if (intPart == "0" && m_minInt == 0 && fracPart.Length > 0)
                intPart = "";
            intPart = intPart.PadLeft(m_minInt, '0');
            fracPart = fracPart.PadRight(m_minFrac, '0');
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (negative)
                sb.Append(m_symbols.NegativeSign);
            sb.Append(m_prefix);
            for (int i = 0; i < intPart.Length; i++)
            {
                if (m_grouping && m_groupSize > 0 && i > 0 && (intPart.Length - i) % m_groupSize == 0)
                    sb.Append(m_symbols.NumberGroupSeparator);
                sb.Append(intPart[i]);
            }
            if (fracPart.Length > 0)
                sb.Append(m_symbols.NumberDecimalSeparator).Append(fracPart);
            return sb.Append(m_suffix).ToString();
        }

        /// <summary>
        /// Reads a number from pos on as far as it goes: a sign, digits with grouping separators,
        /// a decimal separator and digits (not when parsing integers only). Gives a Long when the
        /// value is whole and fits, else a Double; null with pos unmoved when no digit is there.
        /// </summary>
        public virtual java.lang.Number parse(string text, ParsePosition pos)
        {
            int i = pos.getIndex();
            bool negative = false;
            if (text.Length > i && text.Substring(i).StartsWith(m_symbols.NegativeSign, System.StringComparison.Ordinal))
            {
                negative = true;
                i += m_symbols.NegativeSign.Length;
            }
            // The prefix, and the suffix checked below, are optional here; Java's DecimalFormat
            // returns null when the text lacks them.
            if (m_prefix.Length > 0 && string.CompareOrdinal(text, i, m_prefix, 0, m_prefix.Length) == 0)
                i += m_prefix.Length;
            System.Text.StringBuilder number = new System.Text.StringBuilder();
            bool digits = false, point = false;
            int end = i;
            while (i < text.Length)
            {
                char c = text[i];
                if (c >= '0' && c <= '9')
                {
                    number.Append(c);
                    digits = true;
                    i++;
                    end = i;
                }
                else if (!point && m_grouping && text.Substring(i).StartsWith(m_symbols.NumberGroupSeparator, System.StringComparison.Ordinal) && m_symbols.NumberGroupSeparator.Length > 0 && digits)
                    i += m_symbols.NumberGroupSeparator.Length;
                else if (!point && !m_parseIntegerOnly && text.Substring(i).StartsWith(m_symbols.NumberDecimalSeparator, System.StringComparison.Ordinal))
                {
                    point = true;
                    number.Append('.');
                    i += m_symbols.NumberDecimalSeparator.Length;
                    if (digits)
                        end = i;
                }
                else
                    break;
            }
            if (!digits)
            {
                return null;
            }
            if (m_suffix.Length > 0 && string.CompareOrdinal(text, end, m_suffix, 0, m_suffix.Length) == 0)
                end += m_suffix.Length;
            pos.setIndex(end);
            double value = double.Parse(number.ToString().TrimEnd('.'), System.Globalization.CultureInfo.InvariantCulture) / m_multiplier;
            if (negative)
                value = -value;
            if (value == System.Math.Floor(value) && System.Math.Abs(value) < 9.2e18 && !(value == 0 && negative))
                return new java.lang.Long((long)value);
            return new java.lang.Double(value);
        }
    }
}
