// Stand-in for the J# runtime (vjslib): the compiler-generated string cast helpers of com.ms.vjsharp.lang.
namespace com.ms.vjsharp.lang
{
    public sealed class __n214b0f1c28eed475ce67c68b
    {
        private __n214b0f1c28eed475ce67c68b() { }

        public static bool isInstanceOfString(object o)
        {
            return o is string;
        }

        /// <summary>A Java cast to String: null passes, anything else not a string throws.</summary>
        public static string genCastToString(object o)
        {
            if (o != null && !(o is string))
                throw new java.lang.ClassCastException(o.GetType().FullName);
            return (string)o;
        }
    }
}
