using System;
using com.ms.vjsharp.cor;

namespace com.elrevia.tormelin.url
{
	/// <summary>
	/// Simple debug logging to standard output, enabled by a static flag.
	/// </summary>
	[JavaFlags(32)]
	public class Debug
	{
		private static bool m_debug = false;

		public static bool isDebugEnabled()
		{
			return m_debug;
		}
		public static void  debug(System.Object message)
		{
			// Output is written only when the static flag is set; it starts false and nothing
			// shown sets it.
			if (m_debug)
				java.lang.System.@out.println("DEBUG: " + message);
		}
		public static void  debug(System.Object message, java.lang.Throwable t)
		{
			if (m_debug)
			{
				java.lang.System.@out.println("DEBUG: " + message);
				// The stack trace goes to standard output as well, next to the message.
				t.printStackTrace(java.lang.System.@out);
			}
		}
	}
}
