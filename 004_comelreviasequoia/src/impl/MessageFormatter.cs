/*
 * Fills each "{}" placeholder in a pattern, left to right, with the next argument's ToString text,
 * and copies the text between placeholders unchanged.
 */
using System;
using System.Text;

namespace com.elrevia.sequoia.impl
{
    public class MessageFormatter
    {
        private const char LDELIM = '{';
        private const char RDELIM = '}';

        /// <summary>
        /// The constructor is private, so the class is used only through the static format method.
        /// </summary>
        private MessageFormatter()
        {
        }

        public static string format(string pattern, object[] args)
        {
            if (pattern != null)
            {
                int i = 0;
                StringBuilder builder = new StringBuilder(pattern.Length + 50);
                int argIndex = 0;
                int pos = pattern.IndexOf('{');
                while (pos >= 0)
                {
                    if (pos > i)
                        builder.Append(pattern.Substring(i, pos - i));
                    if (pos != 0)
                    {
                        char prev = pattern[pos - 1];
                        // A brace after a backslash is copied as text and uses no argument, and
                        // the backslash stays in the output, so "a\{}b" gives "a\{}b".
                        if (prev == '\\')
                        {
                            builder.Append(LDELIM);
                            i = pos + 1;
                            pos = pattern.IndexOf('{', i);
                            continue;
                        }
                    }
                    // A '{' at the very end stops scanning and is copied by the final append.
                    if (pos == pattern.Length - 1)
                    {
                        i = pos;
                        break;
                    }
                    if (pattern[pos + 1] == '}')
                    {
                        object arg = null;
                        if (args != null && args.Length > argIndex)
                            arg = args[argIndex];
                        // A missing or null argument prints its index instead: "x={} y={}" with
                        // ["1"] gives "x=1 y={1}".
                        if (arg == null)
                            builder.Append("{" + argIndex + "}");
                        else
                            builder.Append(arg.ToString());
                        ++argIndex;
                        i = pos + 2;
                        pos = pattern.IndexOf('{', i);
                    }
                    else
                    {
                        // Any other '{' ends substitution; the rest of the pattern, including any
                        // later "{}", is copied verbatim.
                        i = pos;
                        break;
                    }
                }
                builder.Append(pattern.Substring(i));
                return builder.ToString();
            }
            // A null pattern gives null, whatever the arguments are.
            return null;
        }
    }
} // namespace com.elrevia.sequoia.impl
