// Stand-in for the J# runtime (vjslib): maps Java charset names (UTF8, UnicodeBig, Cp1252,
// ISO8859_1, ...) to .NET encodings for the readers, writers and String bytes.
namespace java.io
{
    internal static class Charsets
    {
        internal static System.Text.Encoding forName(string name)
        {
            if (name == null)
                throw new java.lang.NullPointerException("charsetName");
            // Dashes and underscores are dropped before matching, so spellings Java would reject,
            // such as "u-t-f-8", are accepted here.
            string key = name.Replace("-", "").Replace("_", "").ToLowerInvariant();
            switch (key)
            {
                case "utf8": return new System.Text.UTF8Encoding(false);
                case "unicodebig": case "utf16": case "unicode": return new System.Text.UnicodeEncoding(true, true);
                case "unicodebigunmarked": case "utf16be": return new System.Text.UnicodeEncoding(true, false);
                case "unicodelittle": return new System.Text.UnicodeEncoding(false, true);
                case "unicodelittleunmarked": case "utf16le": return new System.Text.UnicodeEncoding(false, false);
                case "iso88591": case "latin1": case "8859_1": return System.Text.Encoding.GetEncoding(28591);
                case "ascii": case "usascii": return System.Text.Encoding.ASCII;
            }
            try
            {
                if (key.StartsWith("cp") && key.Length > 2 && char.IsDigit(key[2]))
                    return System.Text.Encoding.GetEncoding(int.Parse(key.Substring(2), System.Globalization.CultureInfo.InvariantCulture));
                return System.Text.Encoding.GetEncoding(name);
            }
            catch (System.Exception e) when (e is System.ArgumentException || e is System.NotSupportedException || e is System.FormatException || e is System.OverflowException)
            {
                throw new UnsupportedEncodingException(name);
            }
        }
    }
}
