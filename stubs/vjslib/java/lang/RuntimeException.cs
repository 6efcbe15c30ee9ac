// Stand-in for the J# runtime (vjslib): java.lang.RuntimeException.
namespace java.lang
{
    public class RuntimeException : Exception
    {
        public RuntimeException() { }

        public RuntimeException(string message) : base(message) { }

        public RuntimeException(string message, global::System.Exception cause) : base(message, cause) { }
    }
}
