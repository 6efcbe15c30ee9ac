// Stand-in for the J# runtime (vjslib): java.lang.Exception.
namespace java.lang
{
    public class Exception : Throwable
    {
        public Exception() { }

        public Exception(string message) : base(message) { }

        public Exception(string message, global::System.Exception cause) : base(message, cause) { }
    }
}
