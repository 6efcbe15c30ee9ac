/*
 * Describes one cache fetch: the raw MD5, a caller-supplied argument, a status from NewRequest,
 * RequestComplete or RequestFailed, and a fail reason. The public MD5 is computed once at
 * construction: it is the MD5 of the raw MD5's own bytes, written as hex.
 */
using com.tormelin.util;
namespace com.elrevia.tormelin.cacheagent
{
	public class CacheRequest
	{
		private object m_reqArg;
		private int m_status;
		private MD5 m_rawMD5;
		private string m_publicMD5;
		private int m_failReason;
		public const int NewRequest = 0;
		public const int RequestComplete = 1;
		public const int RequestFailed = 2;
		public const int NoFailure = 0;
		public const int FailNoSuchMD5 = 1;
		public const int FailIOError = 2;
		public const int FailOther = 3;
		public CacheRequest(MD5 rawMD5, object reqArg)
		{
			m_reqArg = reqArg;
			m_rawMD5 = rawMD5;
			m_status = NewRequest;
			m_failReason = NoFailure;
			// Hashes the raw digest bytes rather than reusing them, so the public value differs
			// from the raw MD5.
			MD5 md5tmp = new MD5();
			md5tmp.computeBufferMD5(m_rawMD5.getData());
			m_publicMD5 = getMD5HexString(md5tmp);
		}
		/// <summary>
		/// Masks each of the 16 bytes to 0–255 and pads to two digits. For example, byte -1 gives
		/// "ff" and byte 10 gives "0a", so the result is always 32 characters.
		/// </summary>
		private string getMD5HexString(MD5 md5)
		{
			java.lang.StringBuffer str = new java.lang.StringBuffer(32);
			sbyte[] data = md5.getData();
			for (int i = 0; i < 16; i++)
			{
				if ((data[i] & 255) < 16)
					str.append("0");
				str.append(java.lang.Integer.toHexString(data[i] & 255));
			}
			return str.ToString();
		}
		public virtual object getReqArg()
		{
			return m_reqArg;
		}
		public virtual string getPublicMD5()
		{
			return m_publicMD5;
		}
		public virtual MD5 getRawMD5()
		{
			return m_rawMD5;
		}
		public virtual int getStatus()
		{
			return m_status;
		}
		public virtual int getFailReason()
		{
			return m_failReason;
		}
		/// <summary>
		/// The values are stored as given, with no check against the constants.
		/// </summary>
		public virtual void  setStatus(int status, int failReason)
		{
			m_status = status;
			m_failReason = failReason;
		}
	}
}
