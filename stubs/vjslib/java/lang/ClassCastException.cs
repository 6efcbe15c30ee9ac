// Stand-in for the J# runtime (vjslib): java.lang.ClassCastException.
namespace java.lang
{
    public class ClassCastException : RuntimeException
    {
        public ClassCastException() { }

        public ClassCastException(string message) : base(message) { }

        public ClassCastException(string message, global::System.Exception cause) : base(message, cause) { }
    }
}
