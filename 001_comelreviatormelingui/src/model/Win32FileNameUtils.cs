/*
 * Provides a character lookup table and a path canonicalizer. createUpperCaseLookupTable builds a
 * table covering all 65536 char values from three tables of entries. toUpperCase reads
 * uppercase_lookup_table, and getWin32CanonicalPath also passes the final path's characters
 * through that table. getWin32CanonicalPath rewrites a path in place in one character array ending
 * in '\0', through several passes: unify separators, merge repeated separators, drop "." segments,
 * resolve ".." segments, trim a trailing separator, map the characters, and give a bare drive a
 * root separator.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.tormelin.gui.model
{
    public class Win32FileNameUtils
    {
        [JavaFlags(24)]
        public static readonly int[][] uc_run_table;

        [JavaFlags(24)]
        public static readonly char[][] uc_dup_table;

        [JavaFlags(24)]
        public static readonly char[][] uc_word_table;

        private const int uppercase_table_size = 65536;

        private static readonly char[] uppercase_lookup_table;

        /// <summary>
        /// Starts from the identity mapping. Each run entry [start, end, delta] adds delta to every
        /// char in [start, end). Each dup entry [start, end] subtracts 1 from char k+1 for every k
        /// from start below end, in steps of 2. Each word entry [from, to] sets one char directly,
        /// and word entries are applied last.
        /// </summary>
        public static char[] createUpperCaseLookupTable()
        {
            int num = Win32FileNameUtils.uppercase_table_size;
            char[] array = new char[num];
            for (int i = 0; i < Win32FileNameUtils.uppercase_table_size; i++)
            {
                array[i] = (char)i;
            }
            for (int j = 0; j < Win32FileNameUtils.uc_run_table.Length; j++)
            {
                int k = Win32FileNameUtils.uc_run_table[j][0];
                while (k < Win32FileNameUtils.uc_run_table[j][1])
                {
                    array[k] = (char)((int)array[k] + Win32FileNameUtils.uc_run_table[j][2]);
                    k++;
                }
            }
            for (int j = 0; j < Win32FileNameUtils.uc_dup_table.Length; j++)
            {
                int k = (int)Win32FileNameUtils.uc_dup_table[j][0];
                while (k < (int)Win32FileNameUtils.uc_dup_table[j][1])
                {
                    array[k + 1] = (char)((int)array[k + 1] + -1);
                    k += 2;
                }
            }
            for (int j = 0; j < Win32FileNameUtils.uc_word_table.Length; j++)
            {
                array[(int)Win32FileNameUtils.uc_word_table[j][0]] = Win32FileNameUtils.uc_word_table[j][1];
            }
            return array;
        }

        public static char toUpperCase(char uc)
        {
            return Win32FileNameUtils.uppercase_lookup_table[(int)uc];
        }

        /// <summary>
        /// The array is one char longer than the path, so it ends in '\0', and every pass stops at
        /// that terminator. An empty path comes out empty.
        /// </summary>
        public static string getWin32CanonicalPath(string aPathName)
        {
            char c = '\\';
            char c2 = '.';
            char c3 = '\0';
            int num = StringImpl.length(aPathName) + 1;
            char[] array = new char[num];
            int i = 0;
            StringImpl.getChars(aPathName, 0, StringImpl.length(aPathName), array, 0);
            if (c != c3)
            {
                i = 0;
                // Turns each forward slash or backslash into a backslash.
                while (array[i] != c3)
                {
                    bool flag = array[i] == '\\' || array[i] == '/';
                    if (flag)
                    {
                        array[i] = c;
                    }
                    i++;
                }
            }
            i = 0;
            int j;
            // Merges repeated separators, but only from output position 2 on, so a leading pair of
            // backslashes is kept. For example, "a\\\\b" (two backslashes) becomes "a\\b".
            for (j = 0; array[i] != c3; i++)
            {
                bool flag2 = j > 1 && c == array[j - 1] && c == array[i];
                if (!flag2)
                {
                    array[j++] = array[i];
                }
            }
            array[j] = c3;
            i = 0;
            j = 0;
            // Drops each ".\\" that begins a segment, at the start or after a separator. For
            // example, ".\\a\\.\\b" becomes "a\\b".
            while (array[i] != c3)
            {
                bool flag3 = c2 == array[i] && c == array[i + 1] && (i == 0 || c == array[i - 1]);
                if (flag3)
                {
                    i += 2;
                }
                else
                {
                    array[j++] = array[i++];
                }
            }
            // A path that is only "." becomes empty. A trailing "\\." loses its dot, and the
            // separator left behind is removed further down.
            bool flag4 = j == 1 && c2 == array[0];
            if (flag4)
            {
                j--;
            }
            else
            {
                bool flag5 = j > 1 && c2 == array[j - 1] && c == array[j - 2];
                if (flag5)
                {
                    j--;
                }
            }
            array[j] = c3;
            i = 0;
            while (array[i] != c3)
            {
                // When "..\\" begins a segment, the text after it is shifted back over the parent
                // segment, and the loop re-examines position i without advancing. For example,
                // "a\\b\\..\\c" becomes "a\\c".
                bool flag6 = c2 == array[i] && c2 == array[i + 1] && c == array[i + 2] && (i == 0 || c == array[i - 1]);
                if (flag6)
                {
                    int num2 = i + 3;
                    i -= 2;
                    bool flag7 = i >= 0;
                    if (flag7)
                    {
                        // After a drive root such as "C:\\", ".." has no parent to remove, so only
                        // the "..\\" is dropped: "C:\\..\\x" becomes "C:\\x".
                        bool flag8 = i == 1 && array[i] == ':' && c == array[i + 1];
                        if (flag8)
                        {
                            i += 2;
                        }
                        else
                        {
                            while (i >= 0 && c != array[i])
                            {
                                i--;
                            }
                            i++;
                        }
                    }
                    else
                    {
                        // A ".." at the very start has nothing before it and is simply removed.
                        i = 0;
                    }
                    int num3 = i;
                    while ((array[num3++] = array[num2++]) != c3)
                    {
                    }
                }
                else
                {
                    i++;
                }
            }
            // After that loop, i is the length of the path. Here a path that is only ".." becomes
            // empty.
            bool flag10 = i == 2 && c2 == array[0] && c2 == array[1];
            if (flag10)
            {
                array[0] = c3;
            }
            else
            {
                // A trailing "\\.." cuts the path off at the start of the parent segment. For
                // example, "a\\b\\.." becomes "a\\", and its trailing separator is removed further
                // down.
                bool flag11 = i > 2 && c2 == array[i - 1] && c2 == array[i - 2] && c == array[i - 3];
                if (flag11)
                {
                    i -= 4;
                    bool flag12 = i >= 0;
                    if (flag12)
                    {
                        while (i >= 0 && c != array[i])
                        {
                            i--;
                        }
                        i++;
                    }
                    else
                    {
                        i = 0;
                    }
                    array[i] = c3;
                }
            }
            j = 0;
            while (array[j] != c3)
            {
                j++;
            }
            // Strips one trailing separator.
            bool flag13 = j != 0 && c == array[j - 1];
            if (flag13)
            {
                j--;
                array[j] = c3;
            }
            for (int i2 = 0; i2 < j; i2++)
            {
                array[i2] = Win32FileNameUtils.uppercase_lookup_table[(int)array[i2]];
            }
            // A bare drive such as "C:" gets its separator back, so a root comes out as "C:\\".
            // The array has room for it, because such a result comes from an input at least two
            // characters long.
            bool flag14 = j == 2 && array[1] == ':' && Win32FileNameUtils.isDriveLetter(array[0]);
            if (flag14)
            {
                array[2] = c;
                j++;
            }
            return StringImpl.createString(array, 0, j);
        }

        private static bool isDriveLetter(char ch)
        {
            return ('a' <= ch && ch <= 'z') || ('A' <= ch && ch <= 'Z');
        }

        public Win32FileNameUtils()
        {
            return;
        }

        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [JavaFlags(4227077)]
        public virtual object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [JavaFlags(4227073)]
        public override string ToString()
        {
            return ObjectImpl.jloToString(this);
        }
    }
}
