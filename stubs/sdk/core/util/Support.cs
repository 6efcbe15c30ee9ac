// Stands in for the server SDK: the small helpers of com.tormelin.util (Encoding, GUID, MD5, Base64,
// UTF8, DotNotation, QuickSort, SortCompare, StringHelper, XMLUtils, Registry, Assert, StreamUtils),
// written over the .NET base library.
using System.Collections;

namespace com.tormelin.util
{
	/// <summary>A character encoding the client offers for files.</summary>
	public partial class Encoding
	{
		public static readonly Encoding UTF_8 = new Encoding("UTF-8", "utf-8");
		public static readonly Encoding UTF_16LE = new Encoding("UTF-16LE", "utf-16");
		public static readonly Encoding UTF_16BE = new Encoding("UTF-16BE", "utf-16BE");
		public static readonly Encoding US_ASCII = new Encoding("US-ASCII", "us-ascii");
		public static readonly Encoding ISO_8859_1 = new Encoding("ISO-8859-1", "iso-8859-1");

		private static Encoding s_default;

		private readonly string m_name;
		private readonly string m_platformName;

		private Encoding(string name, string platformName)
		{
			m_name = name;
			m_platformName = platformName;
		}

		/// <summary>The encoding for a registered or platform name; null when unknown.</summary>
		public static Encoding forName(string name)
		{
			if (name == null)
				return null;
			foreach (Encoding e in getSupportedEncodings())
				if (string.Compare(e.m_name, name, true) == 0 || string.Compare(e.m_platformName, name, true) == 0)
					return e;
			try
			{
				System.Text.Encoding sys = System.Text.Encoding.GetEncoding(name);
				return new Encoding(sys.WebName.ToUpperInvariant(), sys.WebName);
			}
			catch (System.ArgumentException)
			{
				return null;
			}
		}

		public static Encoding getDefaultTormeLinEncoding()
		{
			if (s_default == null)
				s_default = forName(System.Text.Encoding.Default.WebName) ?? UTF_8;
			return s_default;
		}

		public static void setDefaultTormeLinEncoding(Encoding e)
		{
			if (e != null)
				s_default = e;
		}

		public static Encoding[] getSupportedEncodings()
		{
			return new Encoding[] { UTF_8, UTF_16LE, UTF_16BE, US_ASCII, ISO_8859_1 };
		}

		public static Encoding[] getWritableEncodings()
		{
			return getSupportedEncodings();
		}

		public virtual string getName()
		{
			return m_name;
		}

		public virtual string getRegisteredName()
		{
			return m_name;
		}

		public virtual string getPlatformName()
		{
			return m_platformName;
		}

		public virtual string getPlatformNameForReading()
		{
			return m_platformName;
		}

		public virtual string getPlatformNameForWriting()
		{
			return m_platformName;
		}

		internal System.Text.Encoding toSystem()
		{
			if (this == UTF_8)
				return new System.Text.UTF8Encoding(false);
			if (this == UTF_16LE)
				return new System.Text.UnicodeEncoding(false, false);
			if (this == UTF_16BE)
				return new System.Text.UnicodeEncoding(true, false);
			return System.Text.Encoding.GetEncoding(m_platformName);
		}

		public override bool Equals(object obj)
		{
			return obj is Encoding && ((Encoding) obj).m_name == m_name;
		}

		public override int GetHashCode()
		{
			return m_name.GetHashCode();
		}

		public override string ToString()
		{
			return m_name;
		}
	}

	/// <summary>A globally unique id. <c>new GUID()</c> is the empty (all-zero) id.</summary>
	public partial class GUID
	{
		internal readonly System.Guid m_value;

		public GUID()
		{
			m_value = System.Guid.Empty;
		}

		public GUID(string text)
		{
			m_value = new System.Guid(text);
		}

		internal GUID(System.Guid value)
		{
			m_value = value;
		}

		public virtual string getCanonicalFormat()
		{
			return m_value.ToString("B").ToUpperInvariant();
		}

		public override bool Equals(object obj)
		{
			return obj is GUID && ((GUID) obj).m_value == m_value;
		}

		public override int GetHashCode()
		{
			return m_value.GetHashCode();
		}

		public override string ToString()
		{
			return getCanonicalFormat();
		}
	}

	/// <summary>An MD5 digest.</summary>
	public partial class MD5
	{
		private byte[] m_data = new byte[16];

		public MD5()
		{
		}

		public MD5(sbyte[] data)
		{
			m_data = (byte[]) (System.Array) data.Clone();
		}

		internal MD5(byte[] data)
		{
			m_data = (byte[]) data.Clone();
		}

		internal static MD5 ofBytes(byte[] content)
		{
			using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
				return new MD5(md5.ComputeHash(content));
		}

		public virtual void computeBufferMD5(sbyte[] buffer)
		{
			using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
				m_data = md5.ComputeHash((byte[]) (System.Array) buffer);
		}

		public virtual void computeFileMD5(java.io.File file)
		{
			using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
			using (System.IO.FileStream s = System.IO.File.OpenRead(file.getPath()))
				m_data = md5.ComputeHash(s);
		}

		public virtual sbyte[] getData()
		{
			return (sbyte[]) (System.Array) m_data.Clone();
		}

		internal string toHex()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (byte b in m_data)
				sb.Append(b.ToString("x2"));
			return sb.ToString();
		}

		internal static MD5 fromHex(string hex)
		{
			if (hex == null || hex.Length != 32)
				return null;
			byte[] data = new byte[16];
			for (int i = 0; i < 16; i++)
				data[i] = System.Convert.ToByte(hex.Substring(i * 2, 2), 16);
			return new MD5(data);
		}

		public override bool Equals(object obj)
		{
			MD5 other = obj as MD5;
			if (other == null)
				return false;
			for (int i = 0; i < m_data.Length; i++)
				if (m_data[i] != other.m_data[i])
					return false;
			return true;
		}

		public override int GetHashCode()
		{
			return System.BitConverter.ToInt32(m_data, 0);
		}

		public override string ToString()
		{
			return toHex();
		}
	}

	public sealed partial class Base64
	{
		private Base64()
		{
		}

		public static sbyte[] decode(string text)
		{
			return (sbyte[]) (System.Array) System.Convert.FromBase64String(text);
		}

		public static string encode(sbyte[] data)
		{
			return System.Convert.ToBase64String((byte[]) (System.Array) data);
		}
	}

	public sealed partial class UTF8
	{
		private UTF8()
		{
		}

		public static sbyte[] StringToUtf8(string text)
		{
			return (sbyte[]) (System.Array) new System.Text.UTF8Encoding(false).GetBytes(text);
		}
	}

	/// <summary>A branch-revision path such as 1.3 or 1.2.1.4.</summary>
	public partial class DotNotation
	{
		private readonly string m_text;

		internal DotNotation(string text)
		{
			m_text = text ?? "";
		}

		public override bool Equals(object obj)
		{
			return obj is DotNotation && ((DotNotation) obj).m_text == m_text;
		}

		public override int GetHashCode()
		{
			return m_text.GetHashCode();
		}

		public override string ToString()
		{
			return m_text;
		}

		public static implicit operator string(DotNotation d)
		{
			return d == null ? null : d.m_text;
		}
	}

	/// <summary>Orders two objects (the client implements it).</summary>
	public interface SortCompare
	{
		int compare(object a, object b);
	}

	public sealed partial class QuickSort
	{
		private QuickSort()
		{
		}

		private sealed class Adapter : IComparer
		{
			private readonly SortCompare m_compare;

			public Adapter(SortCompare compare)
			{
				m_compare = compare;
			}

			public int Compare(object a, object b)
			{
				return m_compare.compare(a, b);
			}
		}

		public static void sortArray(object[] array, SortCompare compare)
		{
			if (array == null || array.Length < 2)
				return;
			// A stable merge keeps equal elements in their order.
			object[] sorted = mergeSort(array, 0, array.Length, new Adapter(compare));
			System.Array.Copy(sorted, array, array.Length);
		}

		/// <summary>The elements from..to-1 of the array, sorted (a new array).</summary>
		private static object[] mergeSort(object[] array, int from, int to, IComparer c)
		{
			if (to - from < 2)
			{
				object[] one = new object[to - from];
				System.Array.Copy(array, from, one, 0, to - from);
				return one;
			}
			int mid = from + (to - from) / 2;
			object[] a = mergeSort(array, from, mid, c);
			object[] b = mergeSort(array, mid, to, c);
			object[] r = new object[to - from];
			int i = 0, j = 0, k = 0;
			while (i < a.Length && j < b.Length)
				r[k++] = c.Compare(b[j], a[i]) < 0 ? b[j++] : a[i++];
			while (i < a.Length)
				r[k++] = a[i++];
			while (j < b.Length)
				r[k++] = b[j++];
			return r;
		}

		public static void sort(com.tormelin.Sortable sortable)
		{
			int n = sortable.getSize();
			object[] items = new object[n];
			for (int i = 0; i < n; i++)
				items[i] = sortable.get(i);
			sortArray(items, new SortableCompare(sortable));
			for (int i = 0; i < n; i++)
				sortable.set(i, items[i]);
		}

		private sealed class SortableCompare : SortCompare
		{
			private readonly com.tormelin.Sortable m_sortable;

			public SortableCompare(com.tormelin.Sortable sortable)
			{
				m_sortable = sortable;
			}

			public int compare(object a, object b)
			{
				return m_sortable.compare(a, b);
			}
		}

		public static void sortInts(int[] values)
		{
			System.Array.Sort(values);
		}

		public static void sortStrings(string[] values)
		{
			System.Array.Sort(values, System.StringComparer.Ordinal);
		}
	}

	public sealed partial class StringHelper
	{
		private StringHelper()
		{
		}

		public static int indexOf(string text, string part)
		{
			return text == null ? -1 : text.IndexOf(part, System.StringComparison.Ordinal);
		}
	}

	public sealed partial class XMLUtils
	{
		private XMLUtils()
		{
		}

		public static string escape(string text)
		{
			if (text == null)
				return null;
			return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&apos;");
		}

		public static void writeEscapedAttributeValue(string value, java.io.Writer writer)
		{
			writer.write(escape(value));
		}
	}

	/// <summary>Reads string values below a root key of the system registry.</summary>
	public partial class Registry
	{
		public static readonly Registry HKEY_LOCAL_MACHINE = new Registry(Microsoft.Win32.RegistryHive.LocalMachine);

		private readonly Microsoft.Win32.RegistryHive m_hive;

		private Registry(Microsoft.Win32.RegistryHive hive)
		{
			m_hive = hive;
		}

		/// <summary>The string value <paramref name="name"/> of key <paramref name="path"/>, or
		/// null when the key or value does not exist.</summary>
		public virtual string getStringKey(string path, string name)
		{
			try
			{
				using (Microsoft.Win32.RegistryKey root = Microsoft.Win32.RegistryKey.OpenBaseKey(m_hive, Microsoft.Win32.RegistryView.Default))
				using (Microsoft.Win32.RegistryKey key = root.OpenSubKey(path))
				{
					object v = key == null ? null : key.GetValue(name);
					return v == null ? null : v.ToString();
				}
			}
			catch (System.Exception)
			{
				return null;
			}
		}
	}

	public sealed partial class Assert
	{
		private Assert()
		{
		}

		/// <summary>Refuses a null argument.</summary>
		public static void nullArgument(string typeName, string argumentName)
		{
			throw new java.lang.IllegalArgumentException(argumentName + " (" + typeName + ") must not be null");
		}
	}

	public sealed partial class StreamUtils
	{
		private StreamUtils()
		{
		}

		/// <summary>Copies everything from one stream to the other; returns the bytes copied.</summary>
		public static int bufferedTransfer(java.io.InputStream from, java.io.OutputStream to, int bufferSize)
		{
			sbyte[] buffer = new sbyte[bufferSize];
			int total = 0;
			int n;
			while ((n = from.read(buffer, 0, buffer.Length)) > 0)
			{
				to.write(buffer, 0, n);
				total += n;
			}
			return total;
		}
	}
}

namespace com.tormelin
{
	/// <summary>A list the client sorts in place with QuickSort.sort (the client implements it).</summary>
	public interface Sortable
	{
		int compare(object a, object b);
		object get(int index);
		void set(int index, object value);
		int getSize();
	}
}
