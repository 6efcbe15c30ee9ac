// Stand-in for the J# runtime (vjslib): java.lang.IllegalThreadStateException.
namespace java.lang
{
    public class IllegalThreadStateException : IllegalArgumentException
    {
        public IllegalThreadStateException() { }

        public IllegalThreadStateException(string message) : base(message) { }

        /// <summary>
        /// Java's class lacks this cause constructor.
        /// </summary>
        public IllegalThreadStateException(string message, global::System.Exception cause) : base(message, cause) { }
    }
}
