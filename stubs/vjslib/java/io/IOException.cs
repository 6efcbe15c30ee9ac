// Stand-in for the J# runtime (vjslib): java.io.IOException.
namespace java.io
{
    public class IOException : java.lang.Exception
    {
        public IOException() { }

        public IOException(string message) : base(message) { }

        public IOException(string message, System.Exception cause) : base(message, cause) { }
    }
}
