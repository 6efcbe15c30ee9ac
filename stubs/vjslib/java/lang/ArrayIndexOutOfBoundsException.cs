// Stand-in for the J# runtime (vjslib): java.lang.ArrayIndexOutOfBoundsException.
namespace java.lang
{
    public class ArrayIndexOutOfBoundsException : RuntimeException
    {
        public ArrayIndexOutOfBoundsException() { }

        public ArrayIndexOutOfBoundsException(string message) : base(message) { }

        /// <summary>
        /// Java's class lacks this cause constructor.
        /// </summary>
        public ArrayIndexOutOfBoundsException(string message, global::System.Exception cause) : base(message, cause) { }
    }
}
