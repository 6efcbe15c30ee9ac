// Stands in for the server SDK: com.tormelin.util.Platform, com.tormelin.util.FileUtils and
// com.tormelin.FileAccess, the file-system helpers, over System.IO.
using System.Collections;
using System.IO;

namespace com.tormelin.util
{
	public sealed partial class Platform
	{
		private Platform()
		{
		}

		/// <summary>An end-of-line sequence.</summary>
		public sealed partial class EOL
		{
			internal readonly string m_text;

			private EOL(string text)
			{
				m_text = text;
			}

			/// <summary>The EOL for a sequence ("\r\n", "\n", "\r"); null for anything else.</summary>
			public static EOL fromEOL(string eol)
			{
				if (eol == null)
					return null;
				if (eol == "\r\n" || eol == "\n" || eol == "\r")
					return new EOL(eol);
				return null;
			}

			public override bool Equals(object obj)
			{
				return obj is EOL && ((EOL) obj).m_text == m_text;
			}

			public override int GetHashCode()
			{
				return m_text.GetHashCode();
			}

			public override string ToString()
			{
				return m_text;
			}
		}

		public static string getEOL()
		{
			return System.Environment.NewLine;
		}

		public static bool isWin32()
		{
			return Path.DirectorySeparatorChar == '\\';
		}

		public static bool isDotNET()
		{
			return true;
		}

		public static bool getCaseSensitiveFileNames()
		{
			return !isWin32();
		}

		public static string getFilePathDelimiter()
		{
			return Path.DirectorySeparatorChar.ToString();
		}

		public static string getTempDirectoryPath()
		{
			return Path.GetTempPath();
		}

		/// <summary>Last write time of a file in Java milliseconds; 0 when it does not exist.</summary>
		public static long getLastModified(string path)
		{
			if (!System.IO.File.Exists(path))
				return 0;
			return new DateTime(System.IO.File.GetLastWriteTimeUtc(path)).toJavaMsec();
		}

		public static void loadFileAttributes(com.tormelin.FileAccess.Attributes[] attributes)
		{
			foreach (com.tormelin.FileAccess.Attributes a in attributes)
			{
				a.isDirectory = Directory.Exists(a.fileName);
				a.exists = a.isDirectory || System.IO.File.Exists(a.fileName);
			}
		}

		[System.Runtime.InteropServices.DllImport("libc")]
		private static extern int access(string path, int mode);

		/// <summary>Whether a local file can be run: its execute permission on Unix, its
		/// extension (PATHEXT) on Windows.</summary>
		internal static bool isExecutable(string path)
		{
			if (!System.IO.File.Exists(path))
				return false;
			if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
				return access(path, 1) == 0;
			string exts = System.Environment.GetEnvironmentVariable("PATHEXT") ?? ".COM;.EXE;.BAT;.CMD";
			return System.Array.IndexOf(exts.ToUpperInvariant().Split(';'), Path.GetExtension(path).ToUpperInvariant()) >= 0;
		}

		public static void setFileWritable(java.io.File file, bool writable)
		{
			setFileWritable(file.getPath(), writable);
		}

		public static void setFileWritable(string path, bool writable)
		{
			if (!System.IO.File.Exists(path))
				return;
			FileAttributes attributes = System.IO.File.GetAttributes(path);
			attributes = writable ? attributes & ~FileAttributes.ReadOnly : attributes | FileAttributes.ReadOnly;
			System.IO.File.SetAttributes(path, attributes);
		}
	}

	public sealed partial class FileUtils
	{
		private FileUtils()
		{
		}

		/// <summary>Compares two files byte by byte: -1 when they are the same, else the offset of
		/// the first difference.</summary>
		public static long cmp(java.io.File a, java.io.File b)
		{
			byte[] x = System.IO.File.ReadAllBytes(a.getPath());
			byte[] y = System.IO.File.ReadAllBytes(b.getPath());
			int n = System.Math.Min(x.Length, y.Length);
			for (int i = 0; i < n; i++)
				if (x[i] != y[i])
					return i;
			return x.Length == y.Length ? -1 : n;
		}

		public static bool isAbsolute(string path)
		{
			if (path == null || path.Length == 0)
				return false;
			return path[0] == '/' || path[0] == '\\' || (path.Length > 1 && path[1] == ':');
		}

		/// <summary>Resolves "." and ".." parts of a path written with the given delimiter.</summary>
		public static string fullyResolvedPath(string path, string delimiter)
		{
			if (path == null)
				return null;
			string d = delimiter == null || delimiter.Length == 0 ? Platform.getFilePathDelimiter() : delimiter;
			string normal = path.Replace('\\', d[0]).Replace('/', d[0]);
			bool lead = normal.StartsWith(d);
			ArrayList parts = new ArrayList();
			foreach (string p in normal.Split(d[0]))
			{
				if (p.Length == 0 || p == ".")
					continue;
				if (p == ".." && parts.Count > 0 && (string) parts[parts.Count - 1] != "..")
					parts.RemoveAt(parts.Count - 1);
				else
					parts.Add(p);
			}
			string result = string.Join(d, (string[]) parts.ToArray(typeof(string)));
			return lead ? d + result : result;
		}

		/// <summary>The full path, folded to lower case where file names ignore case.</summary>
		public static string getCanonicalPathName(string path, bool caseSensitive)
		{
			string full = Path.GetFullPath(path);
			return caseSensitive ? full : full.ToLowerInvariant();
		}

		/// <summary>The encoding a file's byte order mark shows; the default encoding without one.</summary>
		public static Encoding getEncoding(java.io.File file)
		{
			byte[] head = new byte[3];
			int n = 0;
			using (FileStream s = System.IO.File.OpenRead(file.getPath()))
				n = s.Read(head, 0, 3);
			if (n >= 3 && head[0] == 0xEF && head[1] == 0xBB && head[2] == 0xBF)
				return Encoding.UTF_8;
			if (n >= 2 && head[0] == 0xFF && head[1] == 0xFE)
				return Encoding.UTF_16LE;
			if (n >= 2 && head[0] == 0xFE && head[1] == 0xFF)
				return Encoding.UTF_16BE;
			return Encoding.getDefaultTormeLinEncoding();
		}

		/// <summary>True when the name matches one of the patterns of a list separated by ';' or
		/// ',' or blanks (wildcards * and ?).</summary>
		public static bool matchPatternList(string name, string patterns, bool caseSensitive)
		{
			if (name == null || patterns == null)
				return false;
			foreach (string pattern in patterns.Split(new char[] { ';', ',', ' ', '\t' }))
			{
				if (pattern.Length == 0)
					continue;
				if (matches(name, pattern, caseSensitive))
					return true;
			}
			return false;
		}

		internal static bool matches(string name, string pattern, bool caseSensitive)
		{
			string regex = "^" + System.Text.RegularExpressions.Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
			System.Text.RegularExpressions.RegexOptions options = caseSensitive ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase;
			return System.Text.RegularExpressions.Regex.IsMatch(name, regex, options);
		}
	}
}

namespace com.tormelin
{
	public sealed partial class FileAccess
	{
		private FileAccess()
		{
		}

		/// <summary>The attributes of one path, filled in by Platform.loadFileAttributes.</summary>
		public partial class Attributes
		{
			public string fileName;
			public bool isDirectory;
			public bool exists;
		}
	}
}
