using System;


namespace com.elrevia.tormelin.gui.util
{
	
	/// <summary> Basic utilities for the parsing of command lines according
	/// to Win 32 conventions.
	/// </summary>
	public class CommandLineUtils
	{
		
		/// <summary> Perform a simple string replace operation on a single string.</summary>
		/// <param name="">source The source string.
		/// </param>
		/// <param name="">patt The pattern to be replaced.
		/// </param>
		/// <param name="">value The new string to insert in place of the pattern.
		/// </param>
		/// <returns>the new string with pattern replaced with the new value.
		/// </returns>
		public static System.String substitute(System.String source, System.String patt, System.String value_Renamed)
		{
			System.String v = source;
			for (int i = v.IndexOf(patt); i != - 1; i = v.IndexOf(patt, i + value_Renamed.Length))
			{
				// A match at the start is rebuilt from the tail alone; when the pattern is the
				// whole string the result is just the value.
				if (i == 0)
				{
					if (v.Length > patt.Length)
						v = value_Renamed + v.Substring(patt.Length);
					else
						return value_Renamed;
				}
				else if (i == (v.Length - 1))
				{
					// This branch keeps only the text before the match, which is the same as the
					// general case only when the pattern is one character long.
					v = v.Substring(0, i) + value_Renamed;
				}
				else
				{
					// The search resumes after the inserted value, so a value that contains
					// the pattern is not substituted again.
					v = v.Substring(0, (i) - (0)) + value_Renamed + v.Substring(i + patt.Length);
				}
			}
			return v;
		}
		
		/// <summary> Given a sinlge command line string, parseCommandline will break the string
		/// into constituent (argc, argv) parts using Win32 (well, and UNIX pretty much
		/// everywhere else).
		/// rules for breaking up the command line, assumable with escape sequences:
		/// WS = [\t\r\n-]
		/// CHAR = [.*!WS]
		/// QUOTE = "
		/// ARG = (CHAR | QUOTE (CHAR | WS)* QUOTE*)+ WS
		/// 
		/// </summary>
		public static System.String[] parseCommandline(System.String cl)
		{
			java.util.Vector parameters = new java.util.Vector();
			System.Text.StringBuilder currentArg = null;
			bool inQuote = false;
			int len = cl.Length;
			
			for (int i = 0; i < len; i++)
			{
				char ch = cl[i];
				if (ch == '\\')
				{
					// Look ahead
					if (i == (len - 1))
					{
						if (currentArg == null)
							currentArg = new System.Text.StringBuilder();
						currentArg.Append(ch);
					}
					else
					{
						ch = cl[i + 1];
						if (ch == '"')
						{
							// Escaped quote.
							i++;
							if (currentArg == null)
								currentArg = new System.Text.StringBuilder();
							currentArg.Append(ch);
						}
						else if (ch == ' ')
						{
							// Escaped WS is single WS; no escaping
							i++;
							if (currentArg == null)
								currentArg = new System.Text.StringBuilder();
							currentArg.Append(ch);
						}
						else
						{
							// Any other backslash is kept literally; the next character is left
							// for the following pass, so "a\\b" yields a backslash followed by b.
							if (currentArg == null)
								currentArg = new System.Text.StringBuilder();
							currentArg.Append('\\');
						}
					}
				}
				else if (ch == '"')
				{
					// Outside quote?
					if (inQuote)
						inQuote = false;
					else
						inQuote = true;
				}
				else if (isWS(ch))
				{
					if (inQuote)
					{
						if (currentArg == null)
							currentArg = new System.Text.StringBuilder();
						currentArg.Append(ch);
					}
					else
					{
						// Runs of whitespace outside quotes produce no empty arguments; an empty
						// pair of quotes also produces nothing.
						if (currentArg != null)
						{
							parameters.addElement(currentArg.ToString());
							currentArg = null;
						}
					}
				}
				else
				{
					if (currentArg == null)
						currentArg = new System.Text.StringBuilder();
					currentArg.Append(ch);
				}
			}
			// The final argument has no whitespace after it to end it, so it is flushed here.
			if (currentArg != null)
				parameters.addElement(currentArg.ToString());
			
			System.String[] result = new System.String[parameters.size()];
			parameters.copyInto(result);
			return result;
		}
		
		private static bool isWS(char ch)
		{
			// Only space, CR, LF and tab count as separators.
			return ch == ' ' || ch == 13 || ch == 10 || ch == 9;
		}
	}
}
