// Stand-in for the J# runtime (vjslib): java.lang.IllegalStateException.
namespace java.lang
{
    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }

        public IllegalStateException(string message) : base(message) { }

        public IllegalStateException(string message, global::System.Exception cause) : base(message, cause) { }
    }
}
