// Stand-in for the J# runtime (vjslib): java.util.zip.ZipException.
namespace java.util.zip
{
    public class ZipException : java.io.IOException
    {
        public ZipException() { }

        public ZipException(string message) : base(message) { }

        public ZipException(string message, System.Exception cause) : base(message, cause) { }
    }
}
