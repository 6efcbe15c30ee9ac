// Stand-in for the J# runtime (vjslib): java.io.File, an abstract path over System.IO. Both '/'
// and '\' separate names, as in Java on Windows; paths are kept with this system's separator.
namespace java.io
{
    public class File
    {
        public static readonly char separatorChar = System.IO.Path.DirectorySeparatorChar;
        public static readonly string separator = separatorChar.ToString();

        private static readonly System.Collections.Generic.List<string> s_deleteOnExit = new System.Collections.Generic.List<string>();
        private readonly string m_path;

        static File()
        {
            System.AppDomain.CurrentDomain.ProcessExit += delegate
            {
                lock (s_deleteOnExit)
                {
                    for (int i = s_deleteOnExit.Count - 1; i >= 0; i--)
                        new File(s_deleteOnExit[i]).delete();
                }
            };
        }

        public File(string pathname)
        {
            if (pathname == null)
                throw new java.lang.NullPointerException();
            m_path = normalize(pathname);
        }

        public File(string parent, string child)
        {
            if (child == null)
                throw new java.lang.NullPointerException();
            m_path = parent == null ? normalize(child) : join(normalize(parent), normalize(child));
        }

        public File(File parent, string child) : this(parent == null ? null : parent.m_path, child) { }

        /// <summary>One separator between names, none at the end (except a root).</summary>
        private static string normalize(string path)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(path.Length);
            foreach (char c in path)
            {
                char ch = (c == '/' || c == '\\') ? separatorChar : c;
                // Keep a leading double separator (a network path); squeeze all others.
                if (ch == separatorChar && sb.Length > 1 && sb[sb.Length - 1] == separatorChar)
                    continue;
                sb.Append(ch);
            }
            if (sb.Length > 1 && sb[sb.Length - 1] == separatorChar && !(sb.Length == 3 && sb[1] == ':'))
                sb.Length--;
            return sb.ToString();
        }

        private static string join(string parent, string child)
        {
            if (parent.Length == 0)
                return separator + child.TrimStart(separatorChar);
            if (parent[parent.Length - 1] == separatorChar)
                return parent + child.TrimStart(separatorChar);
            return parent + (child.StartsWith(separator) ? "" : separator) + child;
        }

        public string getPath()
        {
            return m_path;
        }

        public string getName()
        {
            int i = m_path.LastIndexOf(separatorChar);
            return i < 0 ? m_path : m_path.Substring(i + 1);
        }

        /// <summary>The path before the last separator, or null when there is none.</summary>
        public string getParent()
        {
            int i = m_path.LastIndexOf(separatorChar);
            if (i < 0 || i == m_path.Length - 1)
                return null;
            if (i == 0)
                return separator;
            if (i == 2 && m_path[1] == ':')
                return m_path.Substring(0, 3);
            return m_path.Substring(0, i);
        }

        public File getParentFile()
        {
            string parent = getParent();
            return parent == null ? null : new File(parent);
        }

        public bool isAbsolute()
        {
            return System.IO.Path.IsPathRooted(m_path) && (separatorChar == '/' || (m_path.Length > 2 && m_path[1] == ':') || m_path.StartsWith(separator + separator));
        }

        /// <summary>A relative path is resolved against the user.dir property.</summary>
        public string getAbsolutePath()
        {
            if (isAbsolute())
                return m_path;
            // Java on Windows resolves a path that starts with one separator against the drive of
            // user.dir only ("\a" gives "C:\a"); here it is appended to the whole of user.dir. An
            // empty path gives user.dir with a separator added, where Java gives user.dir itself.
            return join(normalize(java.lang.System.getProperty("user.dir")), m_path);
        }

        public File getAbsoluteFile()
        {
            return new File(getAbsolutePath());
        }

        /// <summary>The absolute path with "." and ".." resolved.</summary>
        public string getCanonicalPath()
        {
            try
            {
                // Only "." and ".." are folded here; Java also resolves symbolic links and, on
                // Windows, takes the letter case stored on disk, which GetFullPath does not do.
                return normalize(System.IO.Path.GetFullPath(getAbsolutePath()));
            }
            catch (System.Exception e) when (e is System.ArgumentException || e is System.NotSupportedException || e is System.IO.IOException)
            {
                throw new IOException(e.Message, e);
            }
        }

        public bool exists()
        {
            return System.IO.File.Exists(m_path) || System.IO.Directory.Exists(m_path);
        }

        public bool isDirectory()
        {
            return System.IO.Directory.Exists(m_path);
        }

        public bool isFile()
        {
            return System.IO.File.Exists(m_path);
        }

        /// <summary>The file's size in bytes; 0 when it does not exist or is a folder.</summary>
        public long length()
        {
            return isFile() ? new System.IO.FileInfo(m_path).Length : 0L;
        }

        /// <summary>Milliseconds since 1970 (UTC); 0 when the file does not exist.</summary>
        public long lastModified()
        {
            if (!exists())
                return 0L;
            System.DateTime t = System.IO.File.GetLastWriteTimeUtc(m_path);
            return (t.Ticks - 621355968000000000L) / 10000L;
        }

        public bool setLastModified(long time)
        {
            if (time < 0)
                throw new java.lang.IllegalArgumentException("Negative time");
            if (!exists())
                return false;
            try
            {
                System.DateTime t = new System.DateTime(time * 10000L + 621355968000000000L, System.DateTimeKind.Utc);
                if (isDirectory())
                    System.IO.Directory.SetLastWriteTimeUtc(m_path, t);
                else
                    System.IO.File.SetLastWriteTimeUtc(m_path, t);
                return true;
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>The names in this folder, or null when it is not a readable folder.</summary>
        public string[] list()
        {
            if (!isDirectory())
                return null;
            try
            {
                string[] entries = System.IO.Directory.GetFileSystemEntries(m_path);
                for (int i = 0; i < entries.Length; i++)
                    entries[i] = System.IO.Path.GetFileName(entries[i]);
                return entries;
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException)
            {
                return null;
            }
        }

        public File[] listFiles()
        {
            string[] names = list();
            if (names == null)
                return null;
            File[] files = new File[names.Length];
            for (int i = 0; i < names.Length; i++)
                files[i] = new File(this, names[i]);
            return files;
        }

        /// <summary>Creates the folder and any missing parents; false when nothing was created.</summary>
        public bool mkdirs()
        {
            if (exists())
                return false;
            try
            {
                System.IO.Directory.CreateDirectory(m_path);
                return true;
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException || e is System.ArgumentException)
            {
                return false;
            }
        }

        /// <summary>Deletes a file or an empty folder; false when that fails.</summary>
        public bool delete()
        {
            try
            {
                if (System.IO.File.Exists(m_path))
                {
                    System.IO.File.Delete(m_path);
                    return true;
                }
                if (System.IO.Directory.Exists(m_path))
                {
                    System.IO.Directory.Delete(m_path, false);
                    return true;
                }
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException)
            {
            }
            return false;
        }

        public void deleteOnExit()
        {
            // Java keeps each path once; here a path registered twice is listed twice, and its
            // second delete at exit just returns false.
            lock (s_deleteOnExit)
                s_deleteOnExit.Add(getAbsolutePath());
        }

        /// <summary>Moves the file or folder; false when the target exists or the move fails.</summary>
        public bool renameTo(File dest)
        {
            if (dest == null)
                throw new java.lang.NullPointerException();
            try
            {
                if (System.IO.File.Exists(m_path))
                {
                    if (dest.exists())
                        return false;
                    System.IO.File.Move(m_path, dest.m_path);
                    return true;
                }
                if (System.IO.Directory.Exists(m_path))
                {
                    System.IO.Directory.Move(m_path, dest.m_path);
                    return true;
                }
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException)
            {
            }
            return false;
        }

        /// <summary>Creates the empty file if no file of this name exists; false when one does.</summary>
        public bool createNewFile()
        {
            try
            {
                new System.IO.FileStream(m_path, System.IO.FileMode.CreateNew, System.IO.FileAccess.Write).Close();
                return true;
            }
            catch (System.IO.IOException) when (exists())
            {
                return false;
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException)
            {
                throw new IOException(e.Message, e);
            }
        }

        /// <summary>A new empty file named prefix + a random number + suffix (".tmp" when null) in java.io.tmpdir.</summary>
        public static File createTempFile(string prefix, string suffix)
        {
            if (prefix == null)
                throw new java.lang.NullPointerException();
            if (prefix.Length < 3)
                throw new java.lang.IllegalArgumentException("Prefix string too short");
            File dir = new File(java.lang.System.getProperty("java.io.tmpdir"));
            System.Random random = new System.Random();
            while (true)
            {
                File f = new File(dir, prefix + (uint)random.Next() + (suffix ?? ".tmp"));
                if (f.createNewFile())
                    return f;
            }
        }

        /// <summary>A file: URL of the absolute path, ending in '/' for a folder.</summary>
        public java.net.URL toURL()
        {
            string path = getAbsolutePath().Replace(separatorChar, '/');
            if (!path.StartsWith("/"))
                path = "/" + path;
            if (isDirectory() && !path.EndsWith("/"))
                path += "/";
            return new java.net.URL("file:" + path);
        }

        public override bool Equals(object obj)
        {
            File other = obj as File;
            return other != null && string.Equals(other.m_path, m_path, separatorChar == '/' ? System.StringComparison.Ordinal : System.StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            // The rule matches Java's, but the value does not: .NET string hashes use another
            // algorithm than Java's String.hashCode and are not guaranteed to stay the same
            // between runs.
            return (separatorChar == '/' ? m_path : m_path.ToLowerInvariant()).GetHashCode() ^ 1234321;
        }

        public override string ToString()
        {
            return m_path;
        }
    }
}
