/*
 * Parses one segment of a URL path into its decoded name and its ;name=value parameters, and
 * provides the escape codec used for that. The constructor splits the raw text on semicolons and
 * percent-decodes each piece, keeping the raw and source text alongside. decode rejects characters
 * outside a fixed URI set and turns %XX escapes and plus signs into bytes read as UTF-8. encode
 * escapes every byte that is not a letter, digit or mark character.
 */
using System;
using java.util;
using java.io;

namespace com.elrevia.tormelin.url
{
	[com.ms.vjsharp.cor.JavaFlags(32)]
	public class Segment
	{
        private com.elrevia.tormelin.gui.util.Hashtable m_params;
        private System.String m_rawsegment;
        private System.String m_segment;
        private System.String m_source;
        /// <summary>
        /// Charset name passed to createString when decode turns bytes back into text.
        /// </summary>
        private static readonly System.String UTF8_NAME = "UTF8";
        /// <summary>
        /// Punctuation that encode leaves unescaped alongside letters and digits.
        /// </summary>
        private const System.String MARK = "-_.!~*'()";

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/net/MalformedURLException;")]
        public Segment(System.String raw)
        {
            m_params = new com.elrevia.tormelin.gui.util.Hashtable();
            m_rawsegment = null;
            m_segment = null;
            m_source = null;
            this.m_source = raw;
            this.m_segment = "";
            this.m_rawsegment = "";
            // Example: a%20b;x=1;flag gives raw segment a%20b, segment a b and the single
            // parameter x=1; flag has no equals sign and is dropped. A null raw fails inside
            // tokenize.
            System.String[] tmp = tokenize(raw, ';');
            System.String[] part;
            int i;
            part = new System.String[2];
            // tokenize always returns at least one element, so an empty raw yields empty segment
            // strings and no parameters.
            if (tmp.Length > 0)
            {
                m_rawsegment = tmp[0];
                m_segment = decode(m_rawsegment);
                for (i = 1; i < tmp.Length; i++)
                {
                    // Only the first equals sign splits, so x=a=b gives name x and value a=b, and
                    // x= gives an empty value that is kept.
                    split(part, tmp[i], '=');
                    if (part[1] != null)
                        m_params.put(decode(part[0]), decode(part[1]));
                }
            }
        }
        
        [com.ms.vjsharp.cor.JavaFlags(8)]
        public static void split(System.String[] result, System.String str, char c)
		{
            // result must have room for two entries; with no separator the whole string is the key
            // and the value is null.
            int i = str.IndexOf(c);
            System.String key = null;
            System.String val = null;
            if (i < 0)
            {
                key = str;
                val = null;
            }
            else
            {
                key = str.Substring(0, (i) - (0));
                val = str.Substring(i + 1);
            }
            result[0] = key;
            result[1] = val;
        }
        public static System.String[] tokenize(System.String src, char delim)
        {
            return splitImpl(src, delim, false);
        }
        public static System.String[] splitHierarchy(System.String src, char delim)
        {
            return splitImpl(src, delim, true);
        }
        /// <summary>
        /// Non-hierarchical splitting keeps every empty token: a;;b gives a, empty, b, and an empty
        /// string gives one empty token. Hierarchical splitting starts from a null token and resets
        /// it to null at a final delimiter. So /a/b/ gives just a and b, and an empty string gives
        /// no tokens, while inner empty tokens are still kept.
        /// </summary>
        private static System.String[] splitImpl(System.String src, char delim, bool hier)
        {
            Vector vect = new Vector();
            int len = src.Length;
            System.String reg = !hier ? "" : null;
            for (int i = 0; i < len; i++)
            {
                char ch = src[i];
                if (ch != delim)
                    reg = reg + ch;
                else
                {
                    if (reg != null)
                        vect.addElement(reg);
                    reg = !(hier && i == len - 1) ? "" : null;
                }
            }
            if (reg != null)
                vect.addElement(reg);
            System.String[] res;
            res = new System.String[vect.size()];
            vect.copyInto(res);
            return res;
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/net/MalformedURLException;")]
        public static System.String decode(System.String raw)
        {
            if (raw == null)
                return null;

            ByteArrayOutputStream output = new ByteArrayOutputStream();
            int len = raw.Length;
            {
                for (int i = 0; i < len; i++)
                {
                    char ch = raw[i];
                    // Every character is checked, including the percent sign; the two hex digits
                    // after it are checked only by digit.
                    validateURIChar(ch);

                    if (ch == '%')
                        if (i < len - 2)
                        {
                            int n0 = digit(raw[++i]);
                            int n1 = digit(raw[++i]);
                            if ((n0 == - 1) || (n1 == - 1))
                                throw new java.net.MalformedURLException(com.elrevia.tormelin.url.Res.getString(com.elrevia.tormelin.url.ResIDs.INVALID_ESCAPE_SEQUENCE_ERROR));
                            // Example: %C3 gives n0 12 and n1 3, so the byte is 12*16+3 = 195.
                            output.write((sbyte) ((n1 + 16 * n0) & 0xff));
                        }
                        else
                            throw new java.net.MalformedURLException(com.elrevia.tormelin.url.Res.getString(com.elrevia.tormelin.url.ResIDs.INVALID_ESCAPE_SEQUENCE_ERROR));
                    else if (ch == '+')
                        output.write(32);
                    else
                        output.write((sbyte) (ch & 0xff));
                }
            }

            try
            {
                output.flush();
            }
            catch (java.io.IOException ioe)
            {
                throw new com.elrevia.tormelin.gui.NestedException(ioe);
            }
            
            // The collected bytes are read as UTF-8, so caf%C3%A9 decodes to café; I/O and
            // encoding failures are wrapped in NestedException.
            sbyte[] bytes = output.toByteArray();
            try
            {
                return com.ms.vjsharp.lang.StringImpl.createString(bytes, UTF8_NAME);
            }
            catch (java.io.UnsupportedEncodingException uee)
            {
                throw new com.elrevia.tormelin.gui.NestedException(uee);
            }
        }
        private static int digit(char ch)
        {
            // Case-insensitive, so c and C both give 12; any other character gives -1.
            char uch = System.Char.ToUpper(ch);
            if (uch >= '0' && uch <= '9')
                return uch - '0';
            if (uch >= 'A' && uch <= 'F')
                return 10 + (uch - 'A');
            return - 1;
        }
        public static System.String hexName(char ch)
        {
            // Convert.ToString with base 16 gives lowercase digits, so a space becomes U+0020 and
            // the delete character U+007f.
            System.String s = System.Convert.ToString((int) ch, 16);
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            buf.Append("U+");
            for (int i = 0; i < 4 - s.Length; i++)
                buf.Append("0");
            buf.Append(s);
            return buf.ToString();
        }
        public static System.String encode(System.String unicode)
        {
            if (unicode == null)
                return null;

            java.lang.StringBuffer buff = new java.lang.StringBuffer();
            appendEncode(unicode, buff);
            return buff.ToString();
        }

        public static void appendEncode(System.String unicode, java.lang.StringBuffer b)
        {
            if (unicode == null)
                return ;

            // Escaping works on the bytes from StringToUtf8, one escape per byte rather than per
            // character.
            sbyte[] utf8 = com.tormelin.util.UTF8.StringToUtf8(unicode);
            foreach (sbyte octet in utf8)
            {
                char ch = (char) (octet & 0xff);
                if (!needsEscaping(octet))
                    b.append((char) (octet & 0xff));
                else if (ch == ' ')
                    b.append('+');
                else
                    appendHex(octet, b);
            }
        }

        private static void appendHex(sbyte b, java.lang.StringBuffer buff)
        {
            buff.append('%');
            // Uppercase hex, padded to two digits, so byte 10 gives %0A.
            System.String hex = java.lang.Integer.toHexString(b & 0xff).ToUpperInvariant();
            if (hex.Length == 1)
                buff.append('0');
            buff.append(hex);
        }
        private static bool needsEscaping(sbyte b)
        {
            char ch = (char) (b & 0xff);
            if (ch >= '0' && ch <= '9')
                return false;
            if (ch >= 'a' && ch <= 'z')
                return false;
            if (ch >= 'A' && ch <= 'Z')
                return false;
            if (MARK.IndexOf(ch) != - 1)
                return false;
            return true;
        }
        private static bool validURIChar(char ch)
        {
            // Rejects control characters and space, everything from the left brace upward except
            // the tilde, and backtick, double quote, angle brackets, square brackets, backslash
            // and caret. Percent, slash, semicolon, equals, plus and hash are accepted.
            if (ch <= ' ')
                return false;
            if (ch == '~')
                return true;
            if (ch >= '{')
                return false;
            if (ch == '`')
                return false;
            if (ch == '"')
                return false;
            if (ch == '<')
                return false;
            if (ch == '>')
                return false;
            if (ch >= '[' && ch <= '^')
                return false;
            return true;
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/net/MalformedURLException;")]
        private static void validateURIChar(char ch)
        {
            if (!validURIChar(ch))
            {
                // The key, not its text, is passed on. formatKey looks it up and fills in the
                // character's U+ code, for example U+003c for a less-than sign.
                System.String message = com.elrevia.tormelin.url.ResIDs.INVALID_URI_CHARACTER_ERROR;
                System.Object[] args = new System.Object[1];
                args[0] = hexName(ch);
                throw new java.net.MalformedURLException(com.elrevia.tormelin.url.Res.formatKey(message, args));
            }
        }
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        public virtual System.String getSource()
        {
            return m_source;
        }
        public virtual System.String getSegment()
        {
            return m_segment;
        }
        public virtual System.String getRawSegment()
        {
            return m_rawsegment;
        }
        public virtual java.util.Enumeration getParameterNames()
        {
            return m_params.keys();
        }
        public virtual System.String getParameter(System.String name)
        {
            // Returns the decoded value, or null for a name that is absent or was given without an
            // equals sign.
            return (System.String) m_params.get((System.String) name);
        }
        public virtual bool hasParameter(System.String name)
        {
            return ((System.Object) getParameter(name)) != null;
        }
        public override System.String ToString()
        {
            // The original raw text including its parameters, not the decoded segment.
            return m_source;
        }
    }
}
