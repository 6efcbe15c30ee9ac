// Stand-in for the J# runtime (vjslib): java.util.Properties, string pairs read in Java's
// .properties format.
namespace java.util
{
    public class Properties : Hashtable
    {
        public virtual string getProperty(string key)
        {
            // This stub has no defaults table, so a missing key always gives null; Java's
            // Properties also looks the key up in its defaults list.
            return get(key) as string;
        }

        public virtual string getProperty(string key, string defaultValue)
        {
            return getProperty(key) ?? defaultValue;
        }

        public virtual object setProperty(string key, string value)
        {
            return put(key, value);
        }

        public virtual Enumeration propertyNames()
        {
            return keys();
        }

        /// <summary>
        /// Java's format, read as ISO-8859-1: lines starting with '#' or '!' are comments; the key
        /// ends at an unescaped '=', ':' or white space; a line ending in an odd number of '\'
        /// goes on in the next line; \t \n \r \f and \uXXXX escapes are decoded.
        /// </summary>
        public virtual void load(java.io.InputStream inStream)
        {
            java.io.BufferedReader reader = new java.io.BufferedReader(new java.io.InputStreamReader(inStream, "ISO-8859-1"));
            string line;
            while ((line = reader.readLine()) != null)
            {
                line = line.TrimStart(' ', '\t', '\f');
                if (line.Length == 0 || line[0] == '#' || line[0] == '!')
                    continue;
                while (endsInContinuation(line))
                {
                    string next = reader.readLine();
                    line = line.Substring(0, line.Length - 1) + (next == null ? "" : next.TrimStart(' ', '\t', '\f'));
                    if (next == null)
                        break;
                }
                int i = 0;
                while (i < line.Length && "=: \t\f".IndexOf(line[i]) < 0)
                    i += line[i] == '\\' ? 2 : 1;
                int keyEnd = System.Math.Min(i, line.Length);
                while (i < line.Length && " \t\f".IndexOf(line[i]) >= 0)
                    i++;
                if (i < line.Length && (line[i] == '=' || line[i] == ':'))
                    i++;
                while (i < line.Length && " \t\f".IndexOf(line[i]) >= 0)
                    i++;
                put(unescape(line.Substring(0, keyEnd)), unescape(line.Substring(i)));
            }
        }

        private static bool endsInContinuation(string line)
        {
            int slashes = 0;
            for (int i = line.Length - 1; i >= 0 && line[i] == '\\'; i--)
                slashes++;
            return slashes % 2 == 1;
        }

        private static string unescape(string s)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c != '\\' || i + 1 >= s.Length)
                {
                    sb.Append(c);
                    continue;
                }
                c = s[++i];
                switch (c)
                {
                    case 't': sb.Append('\t'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (i + 4 >= s.Length)
                            throw new java.lang.IllegalArgumentException("Malformed \\uxxxx encoding.");
                        sb.Append((char)System.Convert.ToInt32(s.Substring(i + 1, 4), 16));
                        i += 4;
                        break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }
    }
}
