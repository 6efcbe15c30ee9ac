// Stand-in for the J# runtime (vjslib): java.lang.Class over System.Type.
namespace java.lang
{
    public sealed class Class
    {
        private readonly global::System.Type m_type;

        private Class(global::System.Type type)
        {
            m_type = type;
        }

        public static Class FromType(global::System.Type type)
        {
            return type == null ? null : new Class(type);
        }

        public static global::System.Type ToType(Class c)
        {
            return c == null ? null : c.m_type;
        }

        /// <summary>Java's binary name: nested classes joined with '$'.</summary>
        public string getName()
        {
            return m_type.FullName.Replace('+', '$');
        }

        /// <summary>
        /// Finds a resource file beside the class's assembly: a name starting with '/' from the
        /// assembly's folder, any other name from the class's package folder below it.
        /// </summary>
        public java.net.URL getResource(string name)
        {
            string root = global::System.IO.Path.GetDirectoryName(m_type.Assembly.Location);
            string relative;
            if (name.StartsWith("/"))
                relative = name.Substring(1);
            else
            {
                string ns = m_type.Namespace;
                relative = (ns == null ? "" : ns.Replace('.', '/') + "/") + name;
            }
            string path = global::System.IO.Path.Combine(root, relative.Replace('/', global::System.IO.Path.DirectorySeparatorChar));
            if (!global::System.IO.File.Exists(path) && !global::System.IO.Directory.Exists(path))
                return null;
            return new java.io.File(path).toURL();
        }

        public override bool Equals(object obj)
        {
            Class other = obj as Class;
            return other != null && other.m_type == m_type;
        }

        public override int GetHashCode()
        {
            return m_type.GetHashCode();
        }

        public override string ToString()
        {
            return (m_type.IsInterface ? "interface " : "class ") + getName();
        }
    }
}
