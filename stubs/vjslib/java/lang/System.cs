// Stand-in for the J# runtime (vjslib): java.lang.System over System.Environment.
namespace java.lang
{
    public sealed class System
    {
        private static java.util.Properties s_props = defaultProperties();

        public static readonly java.io.PrintStream @out = new java.io.PrintStream(global::System.Console.Out);

        private System() { }

        /// <summary>The properties Java defines at start, read from this machine.</summary>
        private static java.util.Properties defaultProperties()
        {
            java.util.Properties p = new java.util.Properties();
            string home = global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.UserProfile);
            if (string.IsNullOrEmpty(home))
                home = global::System.Environment.GetEnvironmentVariable("HOME") ?? "";
            p.setProperty("user.home", home);
            p.setProperty("user.dir", global::System.IO.Directory.GetCurrentDirectory());
            p.setProperty("user.name", global::System.Environment.UserName);
            p.setProperty("line.separator", global::System.Environment.NewLine);
            p.setProperty("file.separator", global::System.IO.Path.DirectorySeparatorChar.ToString());
            p.setProperty("path.separator", global::System.IO.Path.PathSeparator.ToString());
            p.setProperty("java.io.tmpdir", global::System.IO.Path.GetTempPath());
            global::System.OperatingSystem os = global::System.Environment.OSVersion;
            // os.name is only ever "Linux", "Mac OS X" or "Windows" here, and any Unix platform
            // gives "Linux"; Java reports the actual system name, such as "Windows 10".
            p.setProperty("os.name", os.Platform == global::System.PlatformID.Unix ? "Linux"
                : os.Platform == global::System.PlatformID.MacOSX ? "Mac OS X" : "Windows");
            p.setProperty("os.version", os.Version.ToString());
            p.setProperty("sun.arch.data.model", global::System.Environment.Is64BitProcess ? "64" : "32");
            return p;
        }

        public static string getProperty(string key)
        {
            return s_props.getProperty(key);
        }

        public static string getProperty(string key, string def)
        {
            return s_props.getProperty(key, def);
        }

        public static string setProperty(string key, string value)
        {
            return (string)s_props.setProperty(key, value);
        }

        public static java.util.Properties getProperties()
        {
            return s_props;
        }

        public static void setProperties(java.util.Properties props)
        {
            s_props = props ?? defaultProperties();
        }

        public static string getenv(string name)
        {
            return global::System.Environment.GetEnvironmentVariable(name);
        }

        public static long currentTimeMillis()
        {
            return (global::System.DateTime.UtcNow.Ticks - 621355968000000000L) / 10000L;
        }

        public static void exit(int status)
        {
            global::System.Environment.Exit(status);
        }

        public static int identityHashCode(object o)
        {
            return o == null ? 0 : global::System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
        }

        /// <summary>Java's arraycopy: overlapping ranges copy as if through a temporary array.</summary>
        public static void arraycopy(object src, int srcPos, object dest, int destPos, int length)
        {
            if (src == null || dest == null)
                throw new NullPointerException();
            global::System.Array s = src as global::System.Array;
            global::System.Array d = dest as global::System.Array;
            if (s == null || d == null)
                throw new java.lang.ArrayStoreException("arraycopy: not an array");
            if (srcPos < 0 || destPos < 0 || length < 0 || srcPos + length > s.Length || destPos + length > d.Length)
                throw new ArrayIndexOutOfBoundsException("arraycopy: last source index " + (srcPos + length) + " out of bounds");
            try
            {
                // Array.Copy widens primitive elements, so copying an int[] into a long[] succeeds
                // in this stub, where Java throws ArrayStoreException for any pair of differing
                // primitive array types.
                global::System.Array.Copy(s, srcPos, d, destPos, length);
            }
            catch (global::System.Exception e) when (e is global::System.ArrayTypeMismatchException || e is global::System.InvalidCastException)
            {
                throw new java.lang.ArrayStoreException("arraycopy: type mismatch");
            }
        }
    }
}
