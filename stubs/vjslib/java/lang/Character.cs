// Stand-in for the J# runtime (vjslib): java.lang.Character's static tests.
namespace java.lang
{
    public sealed class Character
    {
        private Character() { }

        /// <summary>
        /// Java's rule: Unicode space separators other than the no-break spaces, plus the
        /// controls tab, line feed, vertical tab, form feed, carriage return and 0x1C-0x1F.
        /// </summary>
        public static bool isWhitespace(char ch)
        {
            if (ch == '\u00A0' || ch == '\u2007' || ch == '\u202F')
                return false;
            global::System.Globalization.UnicodeCategory cat = char.GetUnicodeCategory(ch);
            if (cat == global::System.Globalization.UnicodeCategory.SpaceSeparator
                || cat == global::System.Globalization.UnicodeCategory.LineSeparator
                || cat == global::System.Globalization.UnicodeCategory.ParagraphSeparator)
                return true;
            return (ch >= '\t' && ch <= '\r') || (ch >= '\u001C' && ch <= '\u001F');
        }

        public static char toLowerCase(char ch)
        {
            return char.ToLowerInvariant(ch);
        }
    }
}
