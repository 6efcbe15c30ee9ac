// Stand-in for the J# runtime (vjslib): java.lang.reflect.Array.
namespace java.lang.reflect
{
    public sealed class Array
    {
        private Array() { }

        public static int getLength(object array)
        {
            if (array == null)
                throw new java.lang.NullPointerException();
            global::System.Array a = array as global::System.Array;
            if (a == null)
                throw new java.lang.IllegalArgumentException("Argument is not an array");
            return a.Length;
        }
    }
}
