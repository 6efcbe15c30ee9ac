// Stand-in for the J# runtime (vjslib): com.ms.vjsharp.lang.StringImpl, java.lang.String's methods
// as static helpers on System.String, with Java's rules (ordinal search, end-index substring,
// Java hash and trim).
namespace com.ms.vjsharp.lang
{
    public sealed class StringImpl
    {
        private StringImpl() { }

        private static string check(string s)
        {
            if (s == null)
                throw new java.lang.NullPointerException();
            return s;
        }

        public static char charAt(string s, int index)
        {
            // An index outside the string throws .NET's IndexOutOfRangeException from the indexer
            // here, unlike Java's String.charAt, which throws StringIndexOutOfBoundsException.
            return check(s)[index];
        }

        /// <summary>Java's order: the first differing UTF-16 unit, else the length difference.</summary>
        public static int compareTo(string s, string other)
        {
            check(s);
            check(other);
            int n = System.Math.Min(s.Length, other.Length);
            for (int i = 0; i < n; i++)
            {
                if (s[i] != other[i])
                    return s[i] - other[i];
            }
            return s.Length - other.Length;
        }

        public static bool equals(string s, object other)
        {
            return check(s).Equals(other as string);
        }

        public static bool equalsIgnoreCase(string s, string other)
        {
            check(s);
            if (other == null || other.Length != s.Length)
                return false;
            for (int i = 0; i < s.Length; i++)
            {
                char a = s[i], b = other[i];
                if (a != b && char.ToUpperInvariant(a) != char.ToUpperInvariant(b)
                    && char.ToLowerInvariant(a) != char.ToLowerInvariant(b))
                    return false;
            }
            return true;
        }

        /// <summary>Java's string hash: s[0]*31^(n-1) + ... + s[n-1].</summary>
        public static int hashCode(string s)
        {
            int h = 0;
            foreach (char c in check(s))
                h = unchecked(31 * h + c);
            return h;
        }

        public static int length(string s)
        {
            return check(s).Length;
        }

        public static int indexOf(string s, string sub)
        {
            return check(s).IndexOf(check(sub), System.StringComparison.Ordinal);
        }

        public static int indexOf(string s, int ch)
        {
            return check(s).IndexOf((char)ch);
        }

        public static int lastIndexOf(string s, string sub)
        {
            return check(s).LastIndexOf(check(sub), System.StringComparison.Ordinal);
        }

        public static int lastIndexOf(string s, int ch)
        {
            return check(s).LastIndexOf((char)ch);
        }

        public static bool startsWith(string s, string prefix)
        {
            return check(s).StartsWith(check(prefix), System.StringComparison.Ordinal);
        }

        public static string substring(string s, int begin)
        {
            // A begin index below zero or past the end throws .NET's ArgumentOutOfRangeException
            // here, unlike Java's String.substring, which throws StringIndexOutOfBoundsException.
            return check(s).Substring(begin);
        }

        /// <summary>Java's form: from begin up to, not including, end.</summary>
        public static string substring(string s, int begin, int end)
        {
            check(s);
            if (begin < 0 || end > s.Length || begin > end)
                throw new java.lang.ArrayIndexOutOfBoundsException("String index out of range: " + (begin < 0 ? begin : end));
            return s.Substring(begin, end - begin);
        }

        public static string replace(string s, char oldChar, char newChar)
        {
            return check(s).Replace(oldChar, newChar);
        }

        public static string toLowerCase(string s)
        {
            return check(s).ToLower(System.Globalization.CultureInfo.CurrentCulture);
        }

        public static string toUpperCase(string s)
        {
            return check(s).ToUpper(System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>Java's trim: every char at or below ' ' goes from both ends.</summary>
        public static string trim(string s)
        {
            check(s);
            int start = 0, end = s.Length;
            while (start < end && s[start] <= ' ')
                start++;
            while (end > start && s[end - 1] <= ' ')
                end--;
            return start == 0 && end == s.Length ? s : s.Substring(start, end - start);
        }

        public static string toString(string s)
        {
            return check(s);
        }

        public static void getChars(string s, int srcBegin, int srcEnd, char[] dst, int dstBegin)
        {
            check(s).CopyTo(srcBegin, dst, dstBegin, srcEnd - srcBegin);
        }

        public static sbyte[] getBytes(string s)
        {
            return toSigned(System.Text.Encoding.Default.GetBytes(check(s)));
        }

        public static sbyte[] getBytes(string s, string charsetName)
        {
            return toSigned(encoding(charsetName).GetBytes(check(s)));
        }

        public static string createString(char[] chars, int offset, int count)
        {
            return new string(chars, offset, count);
        }

        public static string createString(sbyte[] bytes, string charsetName)
        {
            return encoding(charsetName).GetString((byte[])(System.Array)bytes);
        }

        /// <summary>String.valueOf: Java's text for null, booleans, chars and numbers.</summary>
        public static string valueOf(object o)
        {
            if (o == null)
                return "null";
            if (o is bool)
                return (bool)o ? "true" : "false";
            if (o is double)
                return java.lang.Double.toString((double)o);
            if (o is float)
                return java.lang.Double.toString((double)(decimal)(float)o);
            if (o is System.IFormattable)
                return ((System.IFormattable)o).ToString(null, System.Globalization.CultureInfo.InvariantCulture);
            return o.ToString();
        }

        public static string valueOf(int i)
        {
            return i.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string valueOf(long l)
        {
            return l.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string valueOf(char c)
        {
            return c.ToString();
        }

        public static string valueOf(bool b)
        {
            return b ? "true" : "false";
        }

        public static string valueOf(double d)
        {
            return java.lang.Double.toString(d);
        }

        private static System.Text.Encoding encoding(string charsetName)
        {
            return java.io.Charsets.forName(charsetName);
        }

        internal static sbyte[] toSigned(byte[] bytes)
        {
            sbyte[] signed = new sbyte[bytes.Length];
            System.Buffer.BlockCopy(bytes, 0, signed, 0, bytes.Length);
            return signed;
        }
    }
}
