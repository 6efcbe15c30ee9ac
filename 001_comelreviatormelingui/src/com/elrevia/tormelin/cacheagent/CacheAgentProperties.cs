/*
 * Holds one set of cache agent settings and converts them to and from ServerInfo. The ServerInfo
 * constructor copies a server's settings in, and updateServerInfo writes them back.
 * applyDefaultCAProps fills a server that has neither auto-locate nor an address with the
 * manager's defaults and rewrites its entry in the default server file.
 */
using com.tormelin;
namespace com.elrevia.tormelin.cacheagent
{
	public class CacheAgentProperties
	{
		private const string EMPTY = "";
		/// <summary>
		/// No ServerInfo conversion reads or sets this flag, so it stays false unless setEnabled is
		/// called.
		/// </summary>
		public bool m_enabled;
		public bool m_find;
		public string m_address;
		public int m_port;
		public int m_numThreads;
		public bool m_useForContent;
		public bool m_useForProperties;
		public CacheAgentProperties()
		{
			m_enabled = false;
			m_find = true;
			m_address = EMPTY;
			m_port = 0;
			m_numThreads = 2;
			m_useForContent = true;
			m_useForProperties = true;
		}
		public virtual void  setEnabled(bool enabled)
		{
			m_enabled = enabled;
		}
		public virtual bool isEnabled()
		{
			return m_enabled;
		}
		public static void  applyDefaultCAProps(ServerInfo info)
		{
			// Runs only when the server neither auto-locates nor has an address; a server with
			// either setting keeps what it has.
			if (!info.getAutoLocateCacheAgent() && info.getMPXCacheAgentAddress() == "")
			{
				// An IOException from reading or saving the server file is dropped, but by then
				// info has already been changed in memory.
				try
				{
					CacheAgentProperties caProps = CacheAgentManager.getManager().getCacheAgentProps();
					info.setAutoLocateCacheAgent(caProps.isFind());
					info.setEnableCacheAgentForFileContent(caProps.getUseForContent());
					info.setEnableCacheAgentForObjectProperties(caProps.getUseForProperties());
					// Address and port are copied only when auto-locate is off, so an
					// auto-locating server keeps its previous address and port.
					if (!info.getAutoLocateCacheAgent())
					{
						info.setMPXCacheAgentAddress(caProps.getAddress());
						info.setMPXCacheAgentPort(caProps.getPort());
					}
					info.setMPXCacheAgentThreadCount(caProps.getNumThreads());
					// Write changes to default server file
					ServerInfoCollection servers = new ServerInfoCollection(ServerInfoCollection.getDefaultFile());
					// The old entry with the same description is replaced by a copy of info. If a
					// second entry with that description remains after the removal, nothing is
					// added or saved.
					ServerInfo oldInfo = servers.find(info.getDescription());
					if (oldInfo != null)
					{
						servers.remove(oldInfo);
					}
					if (servers.find(info.getDescription()) == null)
					{
						servers.add(new ServerInfo(info));
						servers.saveTo(ServerInfoCollection.getDefaultFile());
					}
				}
				catch (java.io.IOException)
				{
				}
			}
		}
		/// <summary>
		/// Chains to the default constructor first. Every setting except m_enabled is then
		/// overwritten from info.
		/// </summary>
		public CacheAgentProperties(ServerInfo info) : this()
		{
			setFind(info.getAutoLocateCacheAgent());
			setAddress(info.getMPXCacheAgentAddress());
			setPort(info.getMPXCacheAgentPort());
			setNumThreads(info.getMPXCacheAgentThreadCount());
			setUseForContent(info.getEnableCacheAgentForFileContent());
			setUseForProperties(info.getEnableCacheAgentForObjectProperties());
		}
		/// <summary>
		/// When find is on, the info's address and port are left unchanged and only auto-locate is
		/// set.
		/// </summary>
		public virtual void  updateServerInfo(ServerInfo info)
		{
			if (!isFind())
			{
				info.setMPXCacheAgentAddress(getAddress());
				info.setMPXCacheAgentPort(getPort());
				info.setAutoLocateCacheAgent(false);
			}
			else
			{
				info.setAutoLocateCacheAgent(true);
			}
			info.setMPXCacheAgentThreadCount(getNumThreads());
			info.setEnableCacheAgentForFileContent(getUseForContent());
			info.setEnableCacheAgentForObjectProperties(getUseForProperties());
		}
		public virtual void  setFind(bool find)
		{
			this.m_find = find;
		}
		public virtual bool isFind()
		{
			return m_find;
		}
		public virtual void  setAddress(string address)
		{
			this.m_address = address;
		}
		public virtual string getAddress()
		{
			return m_address;
		}
		public virtual void  setPort(int port)
		{
			this.m_port = port;
		}
		public virtual int getPort()
		{
			return m_port;
		}
		public virtual void  setNumThreads(int threads)
		{
			this.m_numThreads = threads;
		}
		public virtual int getNumThreads()
		{
			return m_numThreads;
		}
		public virtual void  setUseForContent(bool useForContent)
		{
			this.m_useForContent = useForContent;
		}
		public virtual bool getUseForContent()
		{
			return m_useForContent;
		}
		public virtual void  setUseForProperties(bool useForProperties)
		{
			this.m_useForProperties = useForProperties;
		}
		public virtual bool getUseForProperties()
		{
			return m_useForProperties;
		}
	}
}
