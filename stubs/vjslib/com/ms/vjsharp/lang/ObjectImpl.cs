// Stand-in for the J# runtime (vjslib): com.ms.vjsharp.lang.ObjectImpl, java.lang.Object's methods
// as static helpers on System.Object.
namespace com.ms.vjsharp.lang
{
    public sealed class ObjectImpl
    {
        private static readonly System.Reflection.MethodInfo s_memberwiseClone =
            typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

        private ObjectImpl() { }

        private static object check(object o)
        {
            if (o == null)
                throw new java.lang.NullPointerException();
            return o;
        }

        /// <summary>Object.getClass; on null it throws, which is how callers null-check.</summary>
        public static java.lang.Class getClass(object o)
        {
            return java.lang.Class.FromType(check(o).GetType());
        }

        public static int hashCode(object o)
        {
            return check(o).GetHashCode();
        }

        /// <summary>Object.clone: a shallow copy of the fields.</summary>
        public static object clone(object o)
        {
            return s_memberwiseClone.Invoke(check(o), null);
        }

        /// <summary>Object.toString: the class name, '@', the hash code in hexadecimal.</summary>
        public static string jloToString(object o)
        {
            return getClass(o).getName() + "@" + java.lang.Integer.toHexString(o.GetHashCode());
        }
    }
}
