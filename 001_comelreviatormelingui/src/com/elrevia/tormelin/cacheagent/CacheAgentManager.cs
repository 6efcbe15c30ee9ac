/*
 * Process-wide singleton holding the default cache agent settings and moving them between its
 * public fields and the client options store under the "Cache Agent::" keys. getCacheAgentProps
 * reads each option, falling back to the current field value when the option is unset, writes the
 * result back into the fields and returns a fresh CacheAgentProperties. saveCacheAgentProps goes
 * the other way: it copies a CacheAgentProperties into the fields, writes every option and saves.
 * Booleans are stored as "1" or "0".
 */
using com.elrevia.sequoia;
namespace com.elrevia.tormelin.cacheagent
{
	public class CacheAgentManager
	{
		private Log m_logger;
		public static int DEFAULT_CA_PORT;
		public static int INVALID_CA_PORT;
		/// <summary>
		/// Created lazily by getManager and shared by every caller afterwards.
		/// </summary>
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
		/// <summary>
		/// These starting values match the CacheAgentProperties defaults, so options never saved
		/// give the same result either way.
		/// </summary>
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
		private const string FIND_OPTION = "Cache Agent::Find";
		private const string ADDRESS_OPTION = "Cache Agent::Address";
		private const string PORT_OPTION = "Cache Agent::Port";
		private const string THREADS_OPTION = "Cache Agent::Threads";
		private const string CONTENT_OPTION = "Cache Agent::Use For Content";
		private const string PROPS_OPTION = "Cache Agent::Use For Properties";
		/// <summary>
		/// The default cache agent settings from the client options; settings never saved keep
		/// the manager's values.
		/// </summary>
		public virtual CacheAgentProperties getCacheAgentProps()
		{
			com.tormelin.TormeLinClientOptions options = com.tormelin.TormeLinClientOptions.getDefault();
			options.reloadIfNeeded();
			// Any stored value other than "0" counts as true, so "yes" or an empty string both
			// read as enabled.
			m_find = !"0".Equals(options.getOption(FIND_OPTION, m_find ? "1" : "0"));
			m_caAddress = options.getOption(ADDRESS_OPTION, m_caAddress);
			try
			{
				// Port and thread count share one try, so a bad port such as "abc" keeps the old
				// port and also skips reading the thread count. A bad thread count comes after the
				// port line, so the port is already updated by then.
				m_caPort = java.lang.Integer.parseInt(options.getOption(PORT_OPTION, m_caPort.ToString()));
				// The short cast wraps large values, for example 70000 becomes 4464.
				m_numThreads = (short) java.lang.Integer.parseInt(options.getOption(THREADS_OPTION, m_numThreads.ToString()));
			}
			catch (System.Exception e)
			{
				m_logger.debug("bad cache agent option: " + e.Message);
			}
			m_useForContent = !"0".Equals(options.getOption(CONTENT_OPTION, m_useForContent ? "1" : "0"));
			m_useForProps = !"0".Equals(options.getOption(PROPS_OPTION, m_useForProps ? "1" : "0"));
			CacheAgentProperties props = new CacheAgentProperties();
			props.setFind(m_find);
			props.setAddress(m_caAddress);
			props.setPort(m_caPort);
			props.setNumThreads(m_numThreads);
			props.setUseForContent(m_useForContent);
			props.setUseForProperties(m_useForProps);
			return props;
		}
		/// <summary>
		/// Keeps the settings as the defaults and saves them to the client options.
		/// </summary>
		public virtual void  saveCacheAgentProps(CacheAgentProperties props)
		{
			m_find = props.isFind();
			m_caAddress = props.getAddress();
			m_caPort = props.getPort();
			// The int count is narrowed to short, so values above 32767 wrap.
			m_numThreads = (short) props.getNumThreads();
			m_useForContent = props.getUseForContent();
			m_useForProps = props.getUseForProperties();
			com.tormelin.TormeLinClientOptions options = com.tormelin.TormeLinClientOptions.getDefault();
			options.reloadIfNeeded();
			options.setOption(FIND_OPTION, m_find ? "1" : "0");
			options.setOption(ADDRESS_OPTION, m_caAddress);
			options.setOption(PORT_OPTION, m_caPort.ToString());
			options.setOption(THREADS_OPTION, m_numThreads.ToString());
			options.setOption(CONTENT_OPTION, m_useForContent ? "1" : "0");
			options.setOption(PROPS_OPTION, m_useForProps ? "1" : "0");
			options.save();
		}
		public static CacheAgentManager getManager()
		{
			if (m_singleton == null)
			{
				// Double-checked locking: the unlocked test skips the lock once the instance
				// exists, and the second test inside the lock stops two racing callers from both
				// creating one.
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
