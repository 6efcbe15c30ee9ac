/*
 * Checks that the logger factory returns one shared NullLog, whether asked by name or by class,
 * with debug off. It also checks how MessageFormatter fills {} placeholders in order, writes {n}
 * for a missing or null argument, leaves an escaped or unmatched brace as it is, and returns null
 * for a null pattern.
 */
using com.elrevia.sequoia;
using com.elrevia.sequoia.impl;
using Xunit;

namespace tests.sequoia
{
    public class LogFactoryTests
    {
        [Fact]
        public void GetLoggerHandsOutTheAdaptersLogger()
        {
            Log byName = LogFactory.getLogger("com.elrevia.tormelin.gui");
            Log byClass = LogFactory.getLogger(java.lang.Class.FromType(typeof(LogFactoryTests)));

            Assert.IsType<NullLog>(byName);
            // Different names give the very same object, so the name does not choose the logger.
            Assert.Same(byName, byClass);
            Assert.False(byName.isDebugEnabled());
        }
    }

    public class MessageFormatterTests
    {
        [Theory]
        [InlineData("a{}b{}c", new object[] { "x", 2 }, "axb2c")]
        [InlineData("a{}b{}", new object[] { "x" }, "axb{1}")]
        [InlineData("a{}b", new object[] { null }, "a{0}b")]
        [InlineData("a\\{}b{}", new object[] { "x" }, "a\\{}bx")]
        [InlineData("a{b}{", new object[] { "x" }, "a{b}{")]
        public void FormatFillsPlaceholdersInOrder(string pattern, object[] args, string expected)
        {
            Assert.Equal(expected, MessageFormatter.format(pattern, args));
        }

        [Fact]
        public void FormatOfNullPatternIsNull()
        {
            Assert.Null(MessageFormatter.format(null, new object[] { "x" }));
        }
    }
}
