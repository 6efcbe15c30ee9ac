// Stand-in for the J# runtime (vjslib): java.text.DateFormat, the style constants and Java's
// en_US style patterns (other cultures take their .NET patterns).
namespace java.text
{
    public abstract class DateFormat
    {
        public const int FULL = 0;
        public const int LONG = 1;
        public const int MEDIUM = 2;
        public const int SHORT = 3;

        public abstract string format(java.util.Date date);

        public abstract void setTimeZone(java.util.TimeZone zone);

        /// <summary>The date pattern of the style, then a space and the time pattern of the style.</summary>
        public static DateFormat getDateTimeInstance(int dateStyle, int timeStyle)
        {
            return new SimpleDateFormat(datePattern(dateStyle) + " " + timePattern(timeStyle));
        }

        private static System.Globalization.DateTimeFormatInfo culturePatterns()
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            if (string.IsNullOrEmpty(culture.Name) || culture.Name == "en-US")
                return null;
            return culture.DateTimeFormat;
        }

        internal static string datePattern(int style)
        {
            System.Globalization.DateTimeFormatInfo info = culturePatterns();
            switch (style)
            {
                // Outside en-US, FULL and LONG both take the culture's long date pattern, while
                // Java's locale data usually gives FULL a pattern of its own, often with the
                // weekday.
                case FULL: return info == null ? "EEEE, MMMM d, yyyy" : fromNet(info.LongDatePattern);
                case LONG: return info == null ? "MMMM d, yyyy" : fromNet(info.LongDatePattern);
                case MEDIUM: return info == null ? "MMM d, yyyy" : fromNet(info.ShortDatePattern.Replace("yyyy", "y").Replace("yy", "y").Replace("y", "yyyy"));
                case SHORT: return info == null ? "M/d/yy" : fromNet(info.ShortDatePattern);
            }
            throw new java.lang.IllegalArgumentException("Illegal date style " + style);
        }

        internal static string timePattern(int style)
        {
            System.Globalization.DateTimeFormatInfo info = culturePatterns();
            switch (style)
            {
                case FULL:
                case LONG: return info == null ? "h:mm:ss a z" : fromNet(info.LongTimePattern) + " z";
                case MEDIUM: return info == null ? "h:mm:ss a" : fromNet(info.LongTimePattern);
                case SHORT: return info == null ? "h:mm a" : fromNet(info.ShortTimePattern);
            }
            throw new java.lang.IllegalArgumentException("Illegal time style " + style);
        }

        /// <summary>A .NET date pattern in Java's letters: dddd/ddd become EEEE/EEE, tt becomes a, f becomes S.</summary>
        private static string fromNet(string pattern)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                int run = 1;
                while (i + run < pattern.Length && pattern[i + run] == c)
                    run++;
                if (c == '\'' || c == '"')
                {
                    int close = pattern.IndexOf(c, i + 1);
                    if (close < 0)
                        close = pattern.Length;
                    sb.Append('\'').Append(pattern, i + 1, close - i - 1).Append('\'');
                    i = close;
                    continue;
                }
                string letters = new string(c, run);
                if (c == 'd' && run >= 3)
                    letters = new string('E', run);
                else if (c == 't')
                    letters = "a";
                else if (c == 'f' || c == 'F')
                    letters = new string('S', run);
                else if (c == 'z')
                    letters = "Z";
                else if (c == 'g')
                    letters = "G";
                else if (c == '\\' && i + 1 < pattern.Length)
                {
                    letters = "'" + pattern[i + 1] + "'";
                    run = 2;
                }
                else if (char.IsLetter(c) && "yMdHhmsS".IndexOf(c) < 0)
                    letters = "'" + letters + "'";
                sb.Append(letters);
                i += run - 1;
            }
            return sb.ToString();
        }
    }
}
