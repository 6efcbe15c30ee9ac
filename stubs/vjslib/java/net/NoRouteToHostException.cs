// Stand-in for the J# runtime (vjslib): java.net.NoRouteToHostException.
namespace java.net
{
    public class NoRouteToHostException : SocketException
    {
        public NoRouteToHostException() { }

        public NoRouteToHostException(string message) : base(message) { }

        /// <summary>
        /// Java's NoRouteToHostException has no constructor taking a cause; this stub adds one.
        /// </summary>
        public NoRouteToHostException(string message, System.Exception cause) : base(message, cause) { }
    }
}
