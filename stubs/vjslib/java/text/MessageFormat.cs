// Stand-in for the J# runtime (vjslib): java.text.MessageFormat with Java's pattern rules: ''
// for a quote, 'quoted' text kept as is, {n}, {n,number[,integer|percent|currency|pattern]},
// {n,date|time[,short|medium|long|full|pattern]} and {n,choice,limit#text|limit<text...}.
namespace java.text
{
    public class MessageFormat
    {
        // Literal texts and the elements between them: m_texts[i] comes before m_elements[i].
        private readonly System.Collections.Generic.List<string> m_texts = new System.Collections.Generic.List<string>();
        private readonly System.Collections.Generic.List<string[]> m_elements = new System.Collections.Generic.List<string[]>();

        public MessageFormat(string pattern)
        {
            System.Text.StringBuilder[] part = { new System.Text.StringBuilder(), new System.Text.StringBuilder(), new System.Text.StringBuilder(), new System.Text.StringBuilder() };
            int seg = 0;
            bool inQuote = false;
            int braces = 0;
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (seg == 0)
                {
                    if (c == '\'')
                    {
                        if (i + 1 < pattern.Length && pattern[i + 1] == '\'')
                        {
                            part[0].Append('\'');
                            i++;
                        }
                        else
                            inQuote = !inQuote;
                    }
                    else if (c == '{' && !inQuote)
                        seg = 1;
                    else
                        part[0].Append(c);
                    continue;
                }
                if (inQuote)
                {
                    part[seg].Append(c);
                    if (c == '\'')
                        inQuote = false;
                    continue;
                }
                switch (c)
                {
                    case ',':
                        if (seg < 3)
                            seg++;
                        else
                            part[seg].Append(c);
                        break;
                    case '{':
                        braces++;
                        part[seg].Append(c);
                        break;
                    case '}':
                        if (braces == 0)
                        {
                            m_texts.Add(part[0].ToString());
                            m_elements.Add(element(part[1].ToString(), part[2].ToString().Trim(), part[3].ToString()));
                            for (int k = 0; k < 4; k++)
                                part[k].Length = 0;
                            seg = 0;
                        }
                        else
                        {
                            braces--;
                            part[seg].Append(c);
                        }
                        break;
                    case ' ':
                        if (seg != 2 || part[2].Length > 0)
                            part[seg].Append(c);
                        break;
                    case '\'':
                        inQuote = true;
                        part[seg].Append(c);
                        break;
                    default:
                        part[seg].Append(c);
                        break;
                }
            }
            if (seg != 0)
                throw new java.lang.IllegalArgumentException("Unmatched braces in the pattern.");
            m_texts.Add(part[0].ToString());
        }

        private static string[] element(string index, string type, string style)
        {
            int n;
            if (!int.TryParse(index, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out n))
                throw new java.lang.IllegalArgumentException("can't parse argument number: " + index);
            type = type.ToLowerInvariant();
            if (type != "" && type != "number" && type != "date" && type != "time" && type != "choice")
                throw new java.lang.IllegalArgumentException("unknown format type: " + type);
            return new string[] { index, type, style };
        }

        public static string format(string pattern, object[] arguments)
        {
            return new MessageFormat(pattern).format(arguments);
        }

        /// <summary>Formats an Object[] of arguments; an index past its end stays as "{n}".</summary>
        public string format(object arguments)
        {
            // A single non-array argument is wrapped as argument 0, and a null argument list
            // becomes one null argument, so {0} prints "null"; Java's MessageFormat throws
            // ClassCastException for a non-array and keeps "{0}" for a null list.
            object[] args = arguments as object[] ?? new object[] { arguments };
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < m_elements.Count; i++)
            {
                sb.Append(m_texts[i]);
                string[] e = m_elements[i];
                int index = int.Parse(e[0], System.Globalization.CultureInfo.InvariantCulture);
                if (index >= args.Length)
                {
                    sb.Append('{').Append(e[0]).Append('}');
                    continue;
                }
                object arg = args[index];
                if (arg == null)
                {
                    sb.Append("null");
                    continue;
                }
                string text = formatArgument(arg, e[1], e[2]);
                if (e[1] == "choice" && text.IndexOf('{') >= 0)
                    text = new MessageFormat(text).format(args);
                sb.Append(text);
            }
            return sb.Append(m_texts[m_texts.Count - 1]).ToString();
        }

        private static bool isNumber(object o)
        {
            return o is java.lang.Number || (o is System.IConvertible && !(o is string) && !(o is bool) && !(o is char) && !(o is System.DateTime));
        }

        private static string formatArgument(object arg, string type, string style)
        {
            string key = style.Trim().ToLowerInvariant();
            switch (type)
            {
                case "number":
                    switch (key)
                    {
                        case "": return NumberFormat.getInstance().format(arg);
                        case "integer": return NumberFormat.getIntegerInstance().format(arg);
                        case "percent": return NumberFormat.getPercentInstance().format(arg);
                        case "currency": return NumberFormat.getCurrencyInstance().format(arg);
                        default: return NumberFormat.forPattern(style).format(arg);
                    }
                case "date":
                case "time":
                {
                    int s = key == "short" ? DateFormat.SHORT : key == "long" ? DateFormat.LONG : key == "full" ? DateFormat.FULL : DateFormat.MEDIUM;
                    string pattern = key == "" || key == "short" || key == "medium" || key == "long" || key == "full"
                        ? (type == "date" ? DateFormat.datePattern(s) : DateFormat.timePattern(s)) : style;
                    return new SimpleDateFormat(pattern).format(toDate(arg));
                }
                case "choice":
                    return choose(style, toDouble(arg));
            }
            if (isNumber(arg))
                return NumberFormat.getInstance().format(arg);
            if (arg is java.util.Date)
                return DateFormat.getDateTimeInstance(DateFormat.SHORT, DateFormat.SHORT).format((java.util.Date)arg);
            return arg as string ?? arg.ToString();
        }

        private static java.util.Date toDate(object arg)
        {
            if (arg is java.util.Date)
                return (java.util.Date)arg;
            if (arg is java.lang.Number)
                return new java.util.Date(((java.lang.Number)arg).longValue());
            throw new java.lang.IllegalArgumentException("Cannot format given Object as a Date");
        }

        private static double toDouble(object arg)
        {
            if (arg is java.lang.Number)
                return ((java.lang.Number)arg).doubleValue();
            if (isNumber(arg))
                return System.Convert.ToDouble(arg, System.Globalization.CultureInfo.InvariantCulture);
            throw new java.lang.IllegalArgumentException("Cannot format given Object as a Number");
        }

        /// <summary>
        /// Java's choice: "limit#text" takes values from limit on, "limit&lt;text" values above
        /// it; the last limit not above the value wins, the first one below all limits.
        /// </summary>
        private static string choose(string pattern, double value)
        {
            System.Collections.Generic.List<double> limits = new System.Collections.Generic.List<double>();
            System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
            System.Text.StringBuilder limit = new System.Text.StringBuilder();
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            bool inText = false, inQuote = false, above = false;
            for (int i = 0; i <= pattern.Length; i++)
            {
                char c = i < pattern.Length ? pattern[i] : '|';
                if (c == '\'' && i < pattern.Length)
                {
                    if (i + 1 < pattern.Length && pattern[i + 1] == '\'')
                    {
                        (inText ? text : limit).Append('\'');
                        i++;
                    }
                    else
                        inQuote = !inQuote;
                }
                else if (inQuote)
                    (inText ? text : limit).Append(c);
                else if (!inText && (c == '#' || c == '<' || c == '\u2264'))
                {
                    above = c == '<';
                    inText = true;
                }
                else if (inText && c == '|')
                {
                    string l = limit.ToString().Trim();
                    // A limit that is not a number throws System.FormatException here, where
                    // Java's ChoiceFormat throws NumberFormatException, an
                    // IllegalArgumentException.
                    double d = l == "\u221E" ? double.PositiveInfinity : l == "-\u221E" ? double.NegativeInfinity
                        : double.Parse(l, System.Globalization.CultureInfo.InvariantCulture);
                    if (above)
                        d = nextUp(d);
                    if (limits.Count > 0 && d < limits[limits.Count - 1])
                        throw new java.lang.IllegalArgumentException("Incorrect order of intervals, must be in ascending order");
                    limits.Add(d);
                    texts.Add(text.ToString());
                    limit.Length = 0;
                    text.Length = 0;
                    inText = false;
                }
                else if (c == '|' && limit.ToString().Trim().Length == 0 && i == pattern.Length)
                    break;
                else
                    (inText ? text : limit).Append(c);
            }
            if (limits.Count == 0)
                return "";
            int k = 0;
            while (k + 1 < limits.Count && value >= limits[k + 1])
                k++;
            return texts[k];
        }

        private static double nextUp(double d)
        {
            if (double.IsNaN(d) || double.IsPositiveInfinity(d))
                return d;
            if (d == 0)
                return double.Epsilon;
            long bits = System.BitConverter.DoubleToInt64Bits(d);
            return System.BitConverter.Int64BitsToDouble(d > 0 ? bits + 1 : bits - 1);
        }
    }
}
