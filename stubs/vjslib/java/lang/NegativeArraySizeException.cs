// Stand-in for the J# runtime (vjslib): java.lang.NegativeArraySizeException.
namespace java.lang
{
    public class NegativeArraySizeException : RuntimeException
    {
        public NegativeArraySizeException() { }

        public NegativeArraySizeException(string message) : base(message) { }

        public NegativeArraySizeException(string message, global::System.Exception cause) : base(message, cause) { }
    }
}
