// Stand-in for the J# runtime (vjslib): java.io.FileNotFoundException.
namespace java.io
{
    public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }

        public FileNotFoundException(string message) : base(message) { }

        public FileNotFoundException(string message, System.Exception cause) : base(message, cause) { }
    }
}
