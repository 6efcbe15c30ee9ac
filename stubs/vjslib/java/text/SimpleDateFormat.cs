// Stand-in for the J# runtime (vjslib): java.text.SimpleDateFormat, formatting with Java's pattern
// letters (y M d E H k K h m s S a z Z D G) and quoting ('text', '' for a quote).
namespace java.text
{
    public class SimpleDateFormat : DateFormat
    {
        private readonly string m_pattern;
        private readonly System.Globalization.DateTimeFormatInfo m_names;
        private java.util.TimeZone m_zone = java.util.TimeZone.getDefault();

        public SimpleDateFormat(string pattern) : this(pattern, java.util.Locale.getDefault()) { }

        public SimpleDateFormat(string pattern, java.util.Locale locale)
        {
            if (pattern == null)
                throw new java.lang.NullPointerException();
            m_pattern = pattern;
            System.Globalization.CultureInfo culture;
            try
            {
                culture = System.Globalization.CultureInfo.GetCultureInfo(locale.getCountry().Length > 0 ? locale.getLanguage() + "-" + locale.getCountry() : locale.getLanguage());
            }
            catch (System.ArgumentException)
            {
                culture = System.Globalization.CultureInfo.InvariantCulture;
            }
            m_names = culture.DateTimeFormat;
            // Reject letters Java doesn't know now, as Java does.
            format(new java.util.Date(0));
        }

        public override void setTimeZone(java.util.TimeZone zone)
        {
            m_zone = zone;
        }

        public override string format(java.util.Date date)
        {
            long utc = date.getTime();
            int offset = m_zone.getOffset(utc);
            // Reads the instant on System.DateTime's proleptic Gregorian calendar, which throws
            // for instants before year 1. Java reads it through GregorianCalendar instead, which
            // uses Julian dates before the changeover and can give BC years.
            System.DateTime t = new System.DateTime(621355968000000000L + (utc + offset) * 10000L);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string p = m_pattern;
            for (int i = 0; i < p.Length; i++)
            {
                char c = p[i];
                if (c == '\'')
                {
                    if (i + 1 < p.Length && p[i + 1] == '\'')
                    {
                        sb.Append('\'');
                        i++;
                        continue;
                    }
                    int j = i + 1;
                    while (j < p.Length)
                    {
                        if (p[j] == '\'')
                        {
                            if (j + 1 < p.Length && p[j + 1] == '\'')
                            {
                                sb.Append('\'');
                                j += 2;
                                continue;
                            }
                            break;
                        }
                        sb.Append(p[j++]);
                    }
                    if (j >= p.Length)
                        throw new java.lang.IllegalArgumentException("Unterminated quote");
                    i = j;
                    continue;
                }
                if (!((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z')))
                {
                    sb.Append(c);
                    continue;
                }
                int n = 1;
                while (i + n < p.Length && p[i + n] == c)
                    n++;
                i += n - 1;
                switch (c)
                {
                    case 'G': sb.Append(t.Year > 0 ? "AD" : "BC"); break;
                    case 'y': sb.Append(n == 2 ? (t.Year % 100).ToString("00") : t.Year.ToString().PadLeft(n, '0')); break;
                    case 'M':
                        if (n >= 4)
                            sb.Append(m_names.GetMonthName(t.Month));
                        else if (n == 3)
                            sb.Append(m_names.GetAbbreviatedMonthName(t.Month));
                        else
                            sb.Append(t.Month.ToString().PadLeft(n, '0'));
                        break;
                    case 'd': sb.Append(t.Day.ToString().PadLeft(n, '0')); break;
                    case 'E': sb.Append(n >= 4 ? m_names.GetDayName(t.DayOfWeek) : m_names.GetAbbreviatedDayName(t.DayOfWeek)); break;
                    case 'D': sb.Append(t.DayOfYear.ToString().PadLeft(n, '0')); break;
                    case 'H': sb.Append(t.Hour.ToString().PadLeft(n, '0')); break;
                    case 'k': sb.Append((t.Hour == 0 ? 24 : t.Hour).ToString().PadLeft(n, '0')); break;
                    case 'K': sb.Append((t.Hour % 12).ToString().PadLeft(n, '0')); break;
                    case 'h': sb.Append((t.Hour % 12 == 0 ? 12 : t.Hour % 12).ToString().PadLeft(n, '0')); break;
                    case 'm': sb.Append(t.Minute.ToString().PadLeft(n, '0')); break;
                    case 's': sb.Append(t.Second.ToString().PadLeft(n, '0')); break;
                    case 'S': sb.Append(t.Millisecond.ToString().PadLeft(n, '0')); break;
                    case 'a':
                    {
                        string mark = t.Hour < 12 ? m_names.AMDesignator : m_names.PMDesignator;
                        sb.Append(mark.Length > 0 ? mark : (t.Hour < 12 ? "AM" : "PM"));
                        break;
                    }
                    // Always gives the short zone name, where Java gives the long name for four or
                    // more letters.
                    case 'z': sb.Append(m_zone.shortName(utc)); break;
                    case 'Z':
                    {
                        int minutes = offset / 60000;
                        sb.Append(minutes < 0 ? '-' : '+').Append((System.Math.Abs(minutes) / 60).ToString("00")).Append((System.Math.Abs(minutes) % 60).ToString("00"));
                        break;
                    }
                    // Java also accepts w, W and F here, which this stub rejects.
                    default:
                        throw new java.lang.IllegalArgumentException("Illegal pattern character '" + c + "'");
                }
            }
            return sb.ToString();
        }
    }
}
