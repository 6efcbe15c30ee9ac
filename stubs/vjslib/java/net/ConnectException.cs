// Stand-in for the J# runtime (vjslib): java.net.ConnectException.
namespace java.net
{
    public class ConnectException : SocketException
    {
        public ConnectException() { }

        public ConnectException(string message) : base(message) { }

        public ConnectException(string message, System.Exception cause) : base(message, cause) { }
    }
}
