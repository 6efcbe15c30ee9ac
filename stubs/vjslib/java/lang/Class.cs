// Stand-in for the J# runtime (vjslib): java.lang.Class over System.Type.
namespace java.lang
{
    public sealed class Class
    {
        private readonly System.Type m_type;

        private Class(System.Type type)
        {
            m_type = type;
        }

        public static Class FromType(System.Type type)
        {
            return type == null ? null : new Class(type);
        }

        public string getName()
        {
            return m_type.FullName;
        }
    }
}
