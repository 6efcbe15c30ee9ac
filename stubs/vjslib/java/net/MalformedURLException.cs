// Stand-in for the J# runtime (vjslib): java.net.MalformedURLException.
namespace java.net
{
    public class MalformedURLException : java.io.IOException
    {
        public MalformedURLException() { }

        public MalformedURLException(string message) : base(message) { }

        /// <summary>
        /// Java's MalformedURLException has no constructor taking a cause; this stub adds one.
        /// </summary>
        public MalformedURLException(string message, System.Exception cause) : base(message, cause) { }
    }
}
