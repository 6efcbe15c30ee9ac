// Stand-in for the J# runtime (vjslib): java.net.UnknownServiceException.
namespace java.net
{
    public class UnknownServiceException : java.io.IOException
    {
        public UnknownServiceException() { }

        public UnknownServiceException(string message) : base(message) { }

        public UnknownServiceException(string message, System.Exception cause) : base(message, cause) { }
    }
}
