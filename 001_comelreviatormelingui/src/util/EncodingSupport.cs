using System;
namespace com.elrevia.tormelin.gui.util
{
	
	
	/// <summary> The EncodingSupport class provides utilities for Swing
	/// classes to assist in interaction with streams ( a la Reader and Writer).
	/// </summary>
	public class EncodingSupport
	{
		private const System.String UTF8 = "UTF8";
		private const System.String ISO_8859_1 = "ISO-8859-1";
		private const System.String UNICODE_BIG = "UnicodeBig";
		private const System.String UNICODE_LITTLE = "UnicodeLittle";
		
		/// <summary>
		/// Both caches are filled on first use and kept for the life of the process.
		/// </summary>
		private static System.String[] m_validInputEncodings = null;
		private static System.String[] m_validOutputEncodings = null;
		private static System.String[] m_baseEncodings = new System.String[]{UTF8, ISO_8859_1, UNICODE_BIG, UNICODE_LITTLE};
		
		
		/// <summary> Report the UTF8 encoding name</summary>
		public static System.String getUTF8()
		{
			return com.tormelin.util.Encoding.UTF_8.getPlatformName();
		}
		/// <summary> Report the Unicode Big Endian encoding name</summary>
		public static System.String getUnicodeBig()
		{
			return com.tormelin.util.Encoding.UTF_16BE.getPlatformName();
		}
		/// <summary> Report the Unicode Little endian encoding name</summary>
		public static System.String getUnicodeLittle()
		{
			return com.tormelin.util.Encoding.UTF_16LE.getPlatformName();
		}
		/// <summary> Report the Latin-1 encoding name</summary>
		public static System.String getISO8859_1()
		{
			return com.tormelin.util.Encoding.ISO_8859_1.getPlatformName();
		}

        public static System.String getLocalEncoding() {
            return com.tormelin.util.Encoding.getDefaultTormeLinEncoding().getPlatformName();
        }

        public static void setLocalEncoding(System.String enc) {
            com.tormelin.util.Encoding.setDefaultTormeLinEncoding(com.tormelin.util.Encoding.forName(enc));
        }
		
		/// <summary> Map an encoding name to a printable string.</summary>
		public static System.String getDisplayName(com.tormelin.util.Encoding e)
		{
			return e.getName();
		}
		
		/// <summary> Map an encoding name to a tool tip.</summary>
		public static System.String getToolTip(com.tormelin.util.Encoding e)
		{
			return e.getName();
		}
		
		/*
	* Determine if a given encoding is supported (readable).
	*/
		private static bool isEncodingReadSupported(System.String encoding)
		{
			try
			{
				java.io.InputStream tempstream = new java.io.ByteArrayInputStream(new sbyte[0]);
				java.io.Reader tempreader = new java.io.InputStreamReader(tempstream, encoding);
				return true;
			}
			catch (System.Exception e)
			{
				return false;
			}
		}
		
		/*
	* Determine if a given encoding is suppoerted (writable).
	*/
		private static bool isEncodingWriteSupported(System.String encoding)
		{
			try
			{
				java.io.OutputStream tempstream = new java.io.ByteArrayOutputStream();
				java.io.Writer tempwriter = new java.io.OutputStreamWriter(tempstream, encoding);
				return true;
			}
			catch (System.Exception e)
			{
				return false;
			}
		}
		
		
		/// <summary> Determine which encodings are valid on the platform
		/// for both read/write (streams)
		/// <P>
		/// The cache used to store these results is PROCESS
		/// not 'bookmark relative'.
		/// </P>
		/// </summary>
		private static System.String[] getTwoWayEncodings()
		{
			return getValidInputEncodings();
		}
		
		
		/// <summary> Determine which encodings are valid on the platform
		/// for read (streams)
		/// <P>
		/// The cache used to store these results is PROCESS
		/// not 'bookmark relative'.
		/// </P>
		/// </summary>
		private static System.String[] getValidInputEncodings()
		{
			if (m_validInputEncodings == null)
				checkKnownInputEncodings();
			return m_validInputEncodings;
		}
		
		/// <summary> Determine which encodings are valid on the platform
		/// for write.
		/// <P>
		/// The cache used to store these results is PROCESS
		/// not 'bookmark relative'.
		/// </P>
		/// </summary>
		private static System.String[] getValidOutputEncodings()
		{
			if (m_validOutputEncodings == null)
				checkKnownOutputEncodings();
			return m_validOutputEncodings;
		}
		
		/// <summary> Return the set of known encodings</summary>
		private static System.String[] getAllKnownEncodings()
		{
			return m_baseEncodings;
		}
		
		
		
		private static void  checkKnownInputEncodings()
		{
			int introduced = 0;
			// The first pass counts supported encodings so the result array can be sized exactly,
			// and the second pass fills it, which means each encoding is tested twice.
			for (int i = 0; i < m_baseEncodings.Length; i++)
			{
				if (isEncodingReadSupported(m_baseEncodings[i]))
					introduced++;
			}
			System.String[] temp = new System.String[introduced];
			int next = 0;
			for (int i = 0; i < m_baseEncodings.Length; i++)
			{
				if (isEncodingReadSupported(m_baseEncodings[i]))
				{
					temp[next++] = m_baseEncodings[i];
				}
			}
			m_validInputEncodings = temp;
		}
		
		private static void  checkKnownOutputEncodings()
		{
			int introduced = 0;
			for (int i = 0; i < m_baseEncodings.Length; i++)
			{
				if (isEncodingWriteSupported(m_baseEncodings[i]))
					introduced++;
			}
			System.String[] temp = new System.String[introduced];
			int next = 0;
			for (int i = 0; i < m_baseEncodings.Length; i++)
			{
				if (isEncodingWriteSupported(m_baseEncodings[i]))
				{
					temp[next++] = m_baseEncodings[i];
				}
			}
			m_validOutputEncodings = temp;
		}
		
		/// <summary> A case blind linear search</summary>
		private static System.String contains(System.String a, System.String[] b)
		{
			// Both sides are lowered, so the match ignores case and the array's own spelling is
			// returned; null means no match.
			System.String c = a.ToLower();
			for (int i = 0; i < b.Length; i++)
				if (c.Equals(b[i].ToLower()))
					return b[i];
			return null;
		}
		
		private static void  sort(System.String[] names)
		{
			com.tormelin.util.QuickSort.sortArray(names, new IgnoreCaseCompare());
		}
		public class IgnoreCaseCompare : com.tormelin.util.SortCompare
		{
			public virtual int compare(System.Object a, System.Object b)
			{
				// ToLower uses the current culture, so the order can vary between locales.
				return ((System.String) a).ToLower().CompareTo(((System.String) b).ToLower());
			}
		}
	}
}
