// Stand-in for the J# runtime (vjslib): java.lang.NullPointerException.
namespace java.lang
{
    public class NullPointerException : RuntimeException
    {
        public NullPointerException() { }

        public NullPointerException(string message) : base(message) { }

        /// <summary>
        /// Java's NullPointerException has no constructor taking a cause; this stub adds one.
        /// </summary>
        public NullPointerException(string message, global::System.Exception cause) : base(message, cause) { }
    }
}
