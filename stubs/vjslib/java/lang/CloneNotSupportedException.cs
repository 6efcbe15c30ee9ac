// Stand-in for the J# runtime (vjslib): java.lang.CloneNotSupportedException.
namespace java.lang
{
    public class CloneNotSupportedException : Exception
    {
        public CloneNotSupportedException() { }

        public CloneNotSupportedException(string message) : base(message) { }

        /// <summary>
        /// Java's class lacks this cause constructor.
        /// </summary>
        public CloneNotSupportedException(string message, global::System.Exception cause) : base(message, cause) { }
    }
}
