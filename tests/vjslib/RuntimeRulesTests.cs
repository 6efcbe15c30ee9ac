/*
 * Checks that the Java-compatible runtime classes used from C# follow Java's rules for message and
 * date formatting, tokenizing, number text, integer parsing, collection iteration with removal,
 * stable sorting, file paths and disk operations, and properties loading. Each test builds its own
 * objects and asserts the exact Java result, so the classes share no state; the disk test works in
 * a freshly named temp directory.
 */
using Xunit;

namespace tests.vjslib
{
    public class TextRulesTests
    {
        [Theory]
        [InlineData("It''s {0}", "It's x")]
        [InlineData("'{0}' is {0}", "{0} is x")]
        [InlineData("{0} of {5}, {2}", "x of {5}, null")]
        [InlineData("{1,number,integer} file(s)", "1,234 file(s)")]
        [InlineData("{1,choice,0#no files|1#one file|1<{1,number,integer} files}", "1,234 files")]
        [InlineData("{3,choice,0#no files|1#one file|1<many}", "one file")]
        [InlineData("{4,choice,0#no files|1#one file|1<many}", "no files")]
        public void MessageFormatFollowsJavaPatternRules(string pattern, string expected)
        {
            // Pattern indices map to these: {1} is 1234.5, which the integer style shows as
            // "1,234" (Java's half-even rounding keeps the even neighbour); {2} null prints
            // "null"; {3} is 1 and picks "one file"; {4} is 0 and picks "no files"; {5} is past
            // the array and stays literal. Doubled quotes give one quote, and a quoted '{0}' is
            // plain text.
            object[] args = { "x", new java.lang.Double(1234.5), null, new java.lang.Integer(1), 0 };
            Assert.Equal(expected, java.text.MessageFormat.format(pattern, args));
        }

        [Fact]
        public void MessageFormatRejectsUnmatchedBrace()
        {
            // The unclosed argument is rejected when the pattern is parsed, before any format
            // call.
            Assert.Throws<java.lang.IllegalArgumentException>(() => new java.text.MessageFormat("a {0"));
        }

        [Theory]
        [InlineData("yyyy'-'MM'-'dd' 'HH':'mm':'ss'Z'", "2009-02-13 23:31:30Z")]
        [InlineData("EEE MMM d ''yy h:mm a", "Fri Feb 13 '09 11:31 PM")]
        public void SimpleDateFormatWritesJavaLetters(string pattern, string expected)
        {
            // Locale.US fixes the day and month names and AM/PM; quoted letters and '' are written
            // literally.
            java.text.SimpleDateFormat f = new java.text.SimpleDateFormat(pattern, java.util.Locale.US);
            // A zero-offset zone makes the output the same on every machine; the 123 milliseconds
            // are dropped because neither pattern has an S field.
            f.setTimeZone(new java.util.SimpleTimeZone(0, "GMT"));
            Assert.Equal(expected, f.format(new java.util.Date(1234567890123L)));
        }

        [Theory]
        [InlineData("a b\tc", null, new[] { "a", "b", "c" })]
        [InlineData("/x//y/", "/", new[] { "x", "y" })]
        [InlineData(",,", ",", new string[0])]
        public void StringTokenizerSkipsDelimiterRuns(string text, string delims, string[] expected)
        {
            // With no delimiters given, the default whitespace set is used; a run of delimiters
            // yields no empty tokens, so ",," has zero tokens.
            java.util.StringTokenizer t = delims == null ? new java.util.StringTokenizer(text) : new java.util.StringTokenizer(text, delims);
            Assert.Equal(expected.Length, t.countTokens());
            foreach (string token in expected)
                Assert.Equal(token, t.nextToken());
            Assert.False(t.hasMoreTokens());
        }

        [Theory]
        [InlineData(1.0, "1.0")]
        [InlineData(0.001, "0.001")]
        [InlineData(1e7, "1.0E7")]
        [InlineData(-2.5e-4, "-2.5E-4")]
        [InlineData(123456.789, "123456.789")]
        public void DoubleToStringUsesJavaForm(double d, string expected)
        {
            // Java's form always keeps a fractional digit and switches to E notation at or above
            // 1e7 or below 1e-3, so 0.001 stays plain while 1e7 becomes "1.0E7".
            Assert.Equal(expected, java.lang.Double.toString(d));
        }

        [Theory]
        [InlineData("+12", 12)]
        [InlineData("-2147483648", int.MinValue)]
        [InlineData(" 1", null)]
        [InlineData("2147483648", null)]
        [InlineData("1.0", null)]
        public void ParseIntAcceptsOnlyJavaIntegers(string text, object expected)
        {
            // A null expectation means parseInt must throw: a leading space, 2147483648 (one past
            // int.MaxValue) and a decimal point all fail, while a leading '+' is accepted.
            if (expected == null)
                Assert.Throws<java.lang.NumberFormatException>(() => java.lang.Integer.parseInt(text));
            else
                Assert.Equal((int)expected, java.lang.Integer.parseInt(text));
        }
    }

    public class CollectionRulesTests
    {
        [Fact]
        public void IteratorRemoveDropsTheLastReturnedElement()
        {
            java.util.Vector v = new java.util.Vector();
            for (int i = 0; i < 5; i++)
                v.addElement(new java.lang.Integer(i));
            java.util.Iterator it = v.iterator();
            while (it.hasNext())
            {
                // Each remove drops the element next just returned, so 0, 2 and 4 go and [1, 3] is
                // left.
                if (((java.lang.Integer)it.next()).intValue() % 2 == 0)
                    it.remove();
            }
            Assert.Equal("[1, 3]", v.ToString());
            // A second remove with no next in between has no element to drop and throws.
            Assert.Throws<java.lang.IllegalStateException>(() => it.remove());
        }

        [Fact]
        public void VectorEnumerationWalksTheLiveVector()
        {
            java.util.Vector v = new java.util.Vector();
            v.addElement("a");
            v.addElement("b");
            v.addElement("c");
            System.Text.StringBuilder seen = new System.Text.StringBuilder();
            for (java.util.Enumeration e = v.elements(); e.hasMoreElements();)
            {
                string s = (string)e.nextElement();
                seen.Append(s);
                // Removing "a" shifts "b" into the slot the enumeration has already passed, so "b"
                // is never returned and only "ac" is seen.
                if (s == "a")
                    v.removeElement(s);
            }
            Assert.Equal("ac", seen.ToString());
        }

        [Fact]
        public void HashtableKeysSurviveRemovalWhileEnumerating()
        {
            java.util.Hashtable h = new java.util.Hashtable();
            h.put(new java.lang.Integer(1), "one");
            h.put(new java.lang.Integer(2), "two");
            // The keys enumeration keeps working while its keys are removed, so every entry goes.
            for (java.util.Enumeration e = h.keys(); e.hasMoreElements();)
                h.remove(e.nextElement());
            Assert.Equal(0, h.size());
            // Hashtable refuses a null value.
            Assert.Throws<java.lang.NullPointerException>(() => h.put("k", null));
        }

        [Fact]
        public void ArraysSortIsStableUnderComparator()
        {
            object[] a = { "bb", "a", "cc", "b", "aa" };
            java.util.Arrays.sort(a, new ByLength());
            // Equal lengths keep their input order: "a" before "b", and "bb", "cc", "aa" as given.
            Assert.Equal(new object[] { "a", "b", "bb", "cc", "aa" }, a);
        }

        private sealed class ByLength : java.util.Comparator
        {
            public int compare(object x, object y)
            {
                return ((string)x).Length - ((string)y).Length;
            }
        }
    }

    public class FileRulesTests
    {
        [Theory]
        [InlineData("a/b\\c.txt", "c.txt", "a/b")]
        [InlineData("/a//b/", "b", "/a")]
        [InlineData("c.txt", "c.txt", null)]
        public void FileSplitsPathsAtEitherSeparator(string path, string name, string parent)
        {
            java.io.File f = new java.io.File(path);
            Assert.Equal(name, f.getName());
            // Either slash splits the path; trailing and doubled separators are dropped, and a
            // bare name has a null parent.
            Assert.Equal(parent == null ? null : parent.Replace('/', java.io.File.separatorChar), f.getParent());
        }

        [Fact]
        public void FileCreatesListsAndDeletesOnDisk()
        {
            // The GUID keeps each run's directory apart; the trailing "/x" makes mkdirs create two
            // levels.
            java.io.File dir = new java.io.File(System.IO.Path.GetTempPath(), "vj-" + System.Guid.NewGuid().ToString("N") + "/x");
            Assert.True(dir.mkdirs());
            java.io.File file = new java.io.File(dir, "f.txt");
            Assert.True(file.createNewFile());
            Assert.False(file.createNewFile());
            Assert.Equal(new[] { "f.txt" }, dir.list());
            // A directory that still holds a file can't be deleted, so the file goes first, then
            // x, then its GUID parent.
            Assert.False(dir.delete());
            Assert.True(file.delete() && dir.delete() && dir.getParentFile().delete());
            Assert.Null(dir.listFiles());
        }

        [Fact]
        public void PropertiesLoadReadsJavaFormat()
        {
            string text = "# comment\nkey = a \\\n  b\nother:\\u0041\\tz\n";
            java.util.Properties p = new java.util.Properties();
            p.load(new java.io.ByteArrayInputStream(com.ms.vjsharp.lang.StringImpl.getBytes(text, "ISO-8859-1")));
            Assert.Equal("a b", p.getProperty("key"));
            Assert.Equal("A\tz", p.getProperty("other"));
            Assert.Null(p.getProperty("# comment"));
        }
    }
}
