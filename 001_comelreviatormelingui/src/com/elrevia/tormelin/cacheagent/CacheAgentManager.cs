using com.elrevia.sequoia;
namespace com.elrevia.tormelin.cacheagent
{
	public class CacheAgentManager
	{
		private Log m_logger;
		public static int DEFAULT_CA_PORT;
		public static int INVALID_CA_PORT;
		private static CacheAgentManager m_singleton = null;
		private static readonly object sync = new object();
		private CacheClient m_cacheClient;
		public string m_testFileDir;
		public string m_caAddress;
		public int m_caPort;
		public bool m_find;
		public bool m_bFetchAll;
		public short m_numThreads;
		public bool m_useForContent;
		public bool m_useForProps;
		public string m_listFileName;
		public java.io.File m_listFile;
		public java.io.BufferedWriter m_listWriter;
		public string m_serverGUID;
		public int m_nTestFiles;
		public long m_lastMod;
		private CacheAgentManager()
		{
			m_logger = LogFactory.getLogger(java.lang.Class.FromType(typeof(CacheAgentManager)));
			m_cacheClient = null;
			m_testFileDir = null;
			m_caAddress = "";
			m_caPort = 0;
			m_find = true;
			m_bFetchAll = false;
			m_numThreads = 2;
			m_useForContent = true;
			m_useForProps = true;
			m_listFileName = null;
			m_listFile = null;
			m_listWriter = null;
			m_serverGUID = "";
			m_nTestFiles = 0;
			m_lastMod = 0L;
		}
		public static CacheAgentManager getManager()
		{
			if (m_singleton == null)
			{
				lock (sync)
				{
					if (m_singleton == null)
						m_singleton = new CacheAgentManager();
				}
			}
			return m_singleton;
		}
	}
}
