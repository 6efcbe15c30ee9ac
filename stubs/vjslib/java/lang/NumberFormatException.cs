// Stand-in for the J# runtime (vjslib): java.lang.NumberFormatException.
namespace java.lang
{
    public class NumberFormatException : IllegalArgumentException
    {
        public NumberFormatException() { }

        public NumberFormatException(string message) : base(message) { }

        public NumberFormatException(string message, global::System.Exception cause) : base(message, cause) { }
    }
}
