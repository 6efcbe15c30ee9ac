// Stand-in for the J# runtime (vjslib): com.ms.vjsharp.lang.ThrowableWrapper, which hands a caught
// .NET exception to Java code as a java.lang.Throwable.
namespace com.ms.vjsharp.lang
{
    public sealed class ThrowableWrapper
    {
        private ThrowableWrapper() { }

        /// <summary>
        /// A Throwable comes back as it is; a .NET exception becomes the Java exception of the
        /// same meaning, with the original as its cause.
        /// </summary>
        public static java.lang.Throwable wrapThrowable(System.Exception e)
        {
            if (e == null || e is java.lang.Throwable)
                return (java.lang.Throwable)e;
            string message = e.Message;
            if (e is System.NullReferenceException)
                return new java.lang.NullPointerException(message, e);
            if (e is System.InvalidCastException)
                return new java.lang.ClassCastException(message, e);
            if (e is System.IndexOutOfRangeException || e is System.ArgumentOutOfRangeException)
                return new java.lang.ArrayIndexOutOfBoundsException(message, e);
            if (e is System.ArgumentException || e is System.FormatException)
                return new java.lang.IllegalArgumentException(message, e);
            if (e is System.IO.FileNotFoundException || e is System.IO.DirectoryNotFoundException)
                return new java.io.FileNotFoundException(message, e);
            if (e is System.IO.IOException || e is System.UnauthorizedAccessException)
                return new java.io.IOException(message, e);
            return new java.lang.RuntimeException(message, e);
        }
    }
}
