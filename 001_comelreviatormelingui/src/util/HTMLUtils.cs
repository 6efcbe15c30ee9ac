using System;

namespace com.elrevia.tormelin.gui.util
{
	
	/// <summary> Basic utilities for the working copy of HTML to provide compliance to
	/// clipboard formats on Windows platforms.
	/// </summary>
	public class HTMLUtils
	{
		public const System.String VERSION = "Version:";
		public const System.String START_HTML = "StartHTML:";
		public const System.String END_HTML = "EndHTML:";
		public const System.String START_FRAGMENT = "StartFragment:";
		public const System.String END_FRAGMENT = "EndFragment:";
		public const System.String START_FRAGMENT_COMMENT = "<!--StartFragment-->";
		public const System.String END_FRAGMENT_COMMENT = "<!--EndFragment-->";
		public const System.String EOL = "\r\n";
		
		/// <summary>
		/// Each offset is written as ten zero-padded digits, which keeps the header the same length
		/// whatever the offsets are.
		/// </summary>
		private const int PADDED_WIDTH = 10;
		
		private const System.String VERSION_NUM = "1.0";
		
		// globals that can be used to calculate the start/end
		// positions when our property header is constructed
		
		private static readonly int HEADER_LEN = (VERSION.Length + VERSION_NUM.Length + EOL.Length + START_HTML.Length + PADDED_WIDTH + EOL.Length + END_HTML.Length + PADDED_WIDTH + EOL.Length + START_FRAGMENT.Length + PADDED_WIDTH + EOL.Length + END_FRAGMENT.Length + PADDED_WIDTH + EOL.Length) + START_FRAGMENT_COMMENT.Length + EOL.Length;
		
		// -- dynamic constants
		//
		private static readonly System.String HEADER_LEN_STR = System.Convert.ToString(HEADER_LEN);
		private static readonly System.String TRAILER = EOL + END_FRAGMENT_COMMENT + EOL;
		
		/// <summary> Escape special HTML characters.</summary>
		public static System.String escape(System.String source)
		{
			java.lang.StringBuffer dest = new java.lang.StringBuffer(source.Length);
			int len = source.Length;
			for (int i = 0; i < len; i++)
				appendEscapedChar(dest, source[i]);
			
			return dest.ToString();
		}
		
		/// <summary> Append a escaped character to a StringBuffer.</summary>
		public static void  appendEscapedChar(java.lang.StringBuffer b, char ch)
		{
			// Characters above 127 are written as hexadecimal character references, so the output
			// stays ASCII. For example, the e-acute character, code 233, becomes &#xe9;.
			if (ch > 127)
			{
				// We do this just for the chars in these branches.  For
				// others that are in the encoding set, we could check it, but it
				// ain't worth it because the other part, the writing, which
				// is what we really need to be doing, is optimized for doing
				// that quick check as it is.
				b.append("&#x");
				b.append(((System.Int32) ch).ToString("x"));
				b.append(";");
			}
			else if (ch == '&')
				b.append("&amp;");
			else if (ch == '<')
				b.append("&lt;");
			else if (ch == '>')
				b.append("&gt;");
			else
				b.append(ch);
		}
		
		/// <summary> Encode the HTML doc we are sending to the clipboard
		/// so that it will work on all Windows versions.
		/// </summary>
		/// <param name="">html passed in HTML to encode - it can be a full doc,
		/// partial with BODY tags, or just a fragment.
		/// </param>
		public static System.String toWindowsHTMLClipboardFormat(System.String html)
		{
			// startHTML is the header length, in characters, with padded offsets. The numbers are
			// 8+3+2, then 10+10+2, 8+10+2, 14+10+2 and 12+10+2, which comes to 105.
			int startHTML = (VERSION.Length + VERSION_NUM.Length + EOL.Length + START_HTML.Length + PADDED_WIDTH + EOL.Length + END_HTML.Length + PADDED_WIDTH + EOL.Length + START_FRAGMENT.Length + PADDED_WIDTH + EOL.Length + END_FRAGMENT.Length + PADDED_WIDTH + EOL.Length);
			// The fragment starts after the start comment and its line break: 105+20+2 gives 127.
			int startFragment = startHTML + START_FRAGMENT_COMMENT.Length + (EOL.Length);
			// Offsets are counted in characters, so they match byte offsets only when the HTML is
			// ASCII, which escape ensures.
			int endFragment = startFragment + html.Length;
			// endHTML ends after the end comment, not after the final line break.
			int endHTML = endFragment + END_FRAGMENT_COMMENT.Length;
			
			System.Text.StringBuilder clippy = new System.Text.StringBuilder(HEADER_LEN);
			
			clippy.Append(VERSION);
			clippy.Append(VERSION_NUM);
			clippy.Append(EOL);
			clippy.Append(START_HTML);
			clippy.Append(padString(startHTML, PADDED_WIDTH));
			clippy.Append(EOL);
			clippy.Append(END_HTML);
			clippy.Append(padString(endHTML, PADDED_WIDTH));
			clippy.Append(EOL);
			clippy.Append(START_FRAGMENT);
			clippy.Append(padString(startFragment, PADDED_WIDTH));
			clippy.Append(EOL);
			clippy.Append(END_FRAGMENT);
			clippy.Append(padString(endFragment, PADDED_WIDTH));
			clippy.Append(EOL);
			
			clippy.Append(START_FRAGMENT_COMMENT);
			clippy.Append(EOL);
			clippy.Append(html);
			clippy.Append(END_FRAGMENT_COMMENT);
			clippy.Append(EOL);
			
			return clippy.ToString();
		}
		
		/// <summary> Left pad a value and return that padding with a leading
		/// zero.  It is intended that this value is used as a
		/// padding for a string.
		/// </summary>
		private static System.String padString(int val, int paddedWidth)
		{
			System.String result = System.Convert.ToString(val);
			int length = result.Length;
			// Negative values and values that already fill the width are returned unpadded, so the
			// header keeps a fixed width only for values from 0 to 9,999,999,999.
			if (val >= 0 && length < paddedWidth)
			{
				char[] zeros = new char[paddedWidth - length];
				for (int i = 0; i < zeros.Length; i++)
					zeros[i] = '0';
				System.Text.StringBuilder pad = new System.Text.StringBuilder();
				pad.Append(zeros);
				pad.Append(result);
				
				result = pad.ToString();
			}
			return result;
		}
	}
}
