// Stand-in for the J# runtime (vjslib): java.io.UnsupportedEncodingException.
namespace java.io
{
    public class UnsupportedEncodingException : IOException
    {
        public UnsupportedEncodingException() { }

        public UnsupportedEncodingException(string message) : base(message) { }

        /// <summary>
        /// Java's class lacks this cause constructor.
        /// </summary>
        public UnsupportedEncodingException(string message, System.Exception cause) : base(message, cause) { }
    }
}
