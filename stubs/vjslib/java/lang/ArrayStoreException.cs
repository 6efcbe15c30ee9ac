// Stand-in for the J# runtime (vjslib): java.lang.ArrayStoreException.
namespace java.lang
{
    public class ArrayStoreException : RuntimeException
    {
        public ArrayStoreException() { }

        public ArrayStoreException(string message) : base(message) { }

        public ArrayStoreException(string message, global::System.Exception cause) : base(message, cause) { }
    }
}
