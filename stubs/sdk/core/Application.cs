// Stands in for the server SDK: com.tormelin.Application (the client's set of servers, resolving
// servers and URLs), ServerInfo and ServerInfoCollection (the server list file), ConfigFiles
// (the client's configuration folder: TORMELIN_CLIENT_HOME, default tormelin-client under the
// user's application data) and TormeLinClientOptions (the client's options file there).
using System.Collections;
using System.Xml;
using com.tormelin.exceptions;

namespace com.tormelin
{
	/// <summary>The client application: the servers it made and how URLs resolve to objects.</summary>
	public partial class Application
	{
		private readonly string m_name;
		private readonly ArrayList m_servers = new ArrayList();

		public Application(string name, object context)
		{
			m_name = name;
		}

		public virtual string getName()
		{
			return m_name;
		}

		internal void addServer(Server server)
		{
			lock (m_servers)
				m_servers.Add(server);
		}

		public virtual Server[] getServers()
		{
			lock (m_servers)
				return (Server[]) m_servers.ToArray(typeof(Server));
		}

		public virtual Server newServer(ServerInfo info)
		{
			return new Server(this, info);
		}

		public virtual Server newServer(string address, int port)
		{
			ServerInfo info = new ServerInfo();
			info.setHost(address);
			info.setPort(port);
			info.setDescription(address + ":" + port);
			return new Server(this, info);
		}

		/// <summary>The descriptions of the server-list entries last seen serving the repository.</summary>
		public virtual string[] findRepositoryID(util.GUID repositoryID)
		{
			ArrayList result = new ArrayList();
			ServerInfoCollection list = new ServerInfoCollection(ServerInfoCollection.getDefaultFile());
			foreach (ServerInfo info in list.toArray(new ServerInfo[0]))
				if (info.getRepositoryID() != null && info.getRepositoryID().Equals(repositoryID))
					result.Add(info.getDescription());
			return (string[]) result.ToArray(typeof(string));
		}

		/// <summary>The server-list entry with that description.</summary>
		public virtual ServerInfo resolveServerInfo(string description)
		{
			return new ServerInfoCollection(ServerInfoCollection.getDefaultFile()).find(description);
		}

		public virtual bool isTargetRepositoryID(Server server, util.GUID repositoryID)
		{
			return server != null && server.getRepositoryID().Equals(repositoryID);
		}

		/// <summary>A logged-on server of this application serving the repository (as the user
		/// when a name is given), or null.</summary>
		public virtual Server resolveUsingServerCollection(util.GUID repositoryID, string userName)
		{
			foreach (Server s in getServers())
			{
				if (!s.isLoggedOn() || !s.getRepositoryID().Equals(repositoryID))
					continue;
				if (userName == null || string.Compare(s.getLoggedInUser().getLogOnName(), userName, true) == 0)
					return s;
			}
			return null;
		}

		/// <summary>A server serving the repository (the client overrides this to log on).</summary>
		public virtual Server resolveServer(util.GUID repositoryID, string userName, string password)
		{
			Server s = resolveUsingServerCollection(repositoryID, userName);
			if (s != null)
				return s;
			foreach (string description in findRepositoryID(repositoryID))
			{
				s = resolveToNewServer(resolveServerInfo(description), repositoryID, userName, password);
				if (s != null && isTargetRepositoryID(s, repositoryID))
					return s;
			}
			return null;
		}

		/// <summary>Logs on to a server of the list (the client overrides this to ask for a password).</summary>
		public virtual Server resolveToNewServer(ServerInfo info, util.GUID repositoryID, string userName, string password)
		{
			if (info == null || userName == null || password == null)
				return null;
			Server s = newServer(info);
			s.logOn(userName, password);
			return s;
		}

		/// <summary>A server for a host and port: a logged-on one of this application, or a new
		/// one logged on through resolveToNewServer.</summary>
		internal Server resolveAddress(string host, int port, string userName, string password)
		{
			foreach (Server s in getServers())
				if (s.isLoggedOn() && string.Compare(s.getAddress(), host, true) == 0 && s.getPort() == port)
					return s;
			ServerInfo info = null;
			foreach (ServerInfo i in new ServerInfoCollection(ServerInfoCollection.getDefaultFile()).toArray(new ServerInfo[0]))
				if (string.Compare(i.getHost(), host, true) == 0 && i.getPort() == port)
					info = i;
			if (info == null)
			{
				info = new ServerInfo();
				info.setHost(host);
				info.setPort(port);
				info.setDescription(host + port);
			}
			return resolveToNewServer(info, null, userName, password);
		}

		/// <summary>The object a URL names: a server, project, view, folder or item. URLs have the
		/// form tormelin://[user[:password]@]host:port/project/view/folder/.../item, where each
		/// part is a name or, with ";scheme=id", an id, and ";ns=Type" names the kind of the last
		/// part; a server may also be given as {GUID};id=guid.</summary>
		public virtual object resolve(string url)
		{
			return UrlResolver.resolve(this, url);
		}

		/// <summary>The URL of an item (by ids or by names).</summary>
		public virtual string toTormeLinURL(TypedResource item, bool idBased, bool withConfiguration)
		{
			return UrlResolver.format(item, idBased);
		}
	}

	/// <summary>One entry of the server list: how to reach a server.</summary>
	public partial class ServerInfo
	{
		/// <summary>TCP/IP connections.</summary>
		public sealed partial class TCPConnection
		{
			public const int typeCode = 6;
		}

		private string m_description;
		private string m_host;
		private int m_port;
		private int m_connectionType = TCPConnection.typeCode;
		private Server.EncryptionAlgorithm m_encryption = Server.EncryptionAlgorithm.NULL;
		private bool m_compression;
		private bool m_autoLocateCacheAgent;
		private string m_cacheAgentAddress = "";
		private int m_cacheAgentPort;
		private int m_cacheAgentThreads;
		private bool m_cacheFileContent;
		private bool m_cacheObjectProperties;
		private string m_mpxProfile;
		internal util.GUID m_repositoryID;

		public ServerInfo()
		{
		}

		public ServerInfo(ServerInfo other)
		{
			m_description = other.m_description;
			m_host = other.m_host;
			m_port = other.m_port;
			m_connectionType = other.m_connectionType;
			m_encryption = other.m_encryption;
			m_compression = other.m_compression;
			m_autoLocateCacheAgent = other.m_autoLocateCacheAgent;
			m_cacheAgentAddress = other.m_cacheAgentAddress;
			m_cacheAgentPort = other.m_cacheAgentPort;
			m_cacheAgentThreads = other.m_cacheAgentThreads;
			m_cacheFileContent = other.m_cacheFileContent;
			m_cacheObjectProperties = other.m_cacheObjectProperties;
			m_mpxProfile = other.m_mpxProfile;
			m_repositoryID = other.m_repositoryID;
		}

		public virtual string getDescription() { return m_description; }
		public virtual void setDescription(string description) { m_description = description; }
		public virtual string getHost() { return m_host; }
		public virtual void setHost(string host) { m_host = host; }
		public virtual int getPort() { return m_port; }
		public virtual void setPort(int port) { m_port = port; }
		public virtual int getConnectionType() { return m_connectionType; }
		public virtual void setConnectionType(int type) { m_connectionType = type; }
		public virtual Server.EncryptionAlgorithm getEncryption() { return m_encryption; }
		public virtual void setEncryption(Server.EncryptionAlgorithm e) { m_encryption = e ?? Server.EncryptionAlgorithm.NULL; }
		public virtual bool isCompression() { return m_compression; }
		public virtual void setCompression(bool c) { m_compression = c; }
		public virtual bool getAutoLocateCacheAgent() { return m_autoLocateCacheAgent; }
		public virtual void setAutoLocateCacheAgent(bool b) { m_autoLocateCacheAgent = b; }
		public virtual string getMPXCacheAgentAddress() { return m_cacheAgentAddress; }
		public virtual void setMPXCacheAgentAddress(string a) { m_cacheAgentAddress = a ?? ""; }
		public virtual int getMPXCacheAgentPort() { return m_cacheAgentPort; }
		public virtual void setMPXCacheAgentPort(int p) { m_cacheAgentPort = p; }
		public virtual int getMPXCacheAgentThreadCount() { return m_cacheAgentThreads; }
		public virtual void setMPXCacheAgentThreadCount(int n) { m_cacheAgentThreads = n; }
		public virtual bool getEnableCacheAgentForFileContent() { return m_cacheFileContent; }
		public virtual void setEnableCacheAgentForFileContent(bool b) { m_cacheFileContent = b; }
		public virtual bool getEnableCacheAgentForObjectProperties() { return m_cacheObjectProperties; }
		public virtual void setEnableCacheAgentForObjectProperties(bool b) { m_cacheObjectProperties = b; }
		public virtual string getMPXProfileName() { return m_mpxProfile; }

		/// <summary>The repository the server was last seen serving (kept in the server list).</summary>
		internal util.GUID getRepositoryID() { return m_repositoryID; }

		internal void setRepositoryID(util.GUID id)
		{
			if (id == null || id.Equals(m_repositoryID))
				return;
			m_repositoryID = id;
			ServerInfoCollection.recordRepository(this);
		}

		internal void write(XmlElement e)
		{
			e.SetAttribute("description", m_description ?? "");
			e.SetAttribute("host", m_host ?? "");
			e.SetAttribute("port", m_port.ToString());
			e.SetAttribute("connectionType", m_connectionType.ToString());
			e.SetAttribute("encryption", m_encryption.getID().ToString());
			e.SetAttribute("compression", m_compression.ToString());
			e.SetAttribute("autoLocateCacheAgent", m_autoLocateCacheAgent.ToString());
			e.SetAttribute("cacheAgentAddress", m_cacheAgentAddress ?? "");
			e.SetAttribute("cacheAgentPort", m_cacheAgentPort.ToString());
			e.SetAttribute("cacheAgentThreads", m_cacheAgentThreads.ToString());
			e.SetAttribute("cacheFileContent", m_cacheFileContent.ToString());
			e.SetAttribute("cacheObjectProperties", m_cacheObjectProperties.ToString());
			if (m_mpxProfile != null)
				e.SetAttribute("mpxProfile", m_mpxProfile);
			if (m_repositoryID != null)
				e.SetAttribute("repository", m_repositoryID.getCanonicalFormat());
		}

		internal static ServerInfo read(XmlElement e)
		{
			ServerInfo i = new ServerInfo();
			i.m_description = e.GetAttribute("description");
			i.m_host = e.GetAttribute("host");
			i.m_port = int.Parse(e.GetAttribute("port"));
			i.m_connectionType = int.Parse(e.GetAttribute("connectionType"));
			i.m_encryption = Server.EncryptionAlgorithm.fromID(int.Parse(e.GetAttribute("encryption")));
			i.m_compression = bool.Parse(e.GetAttribute("compression"));
			i.m_autoLocateCacheAgent = bool.Parse(e.GetAttribute("autoLocateCacheAgent"));
			i.m_cacheAgentAddress = e.GetAttribute("cacheAgentAddress");
			i.m_cacheAgentPort = int.Parse(e.GetAttribute("cacheAgentPort"));
			i.m_cacheAgentThreads = int.Parse(e.GetAttribute("cacheAgentThreads"));
			i.m_cacheFileContent = bool.Parse(e.GetAttribute("cacheFileContent"));
			i.m_cacheObjectProperties = bool.Parse(e.GetAttribute("cacheObjectProperties"));
			if (e.HasAttribute("mpxProfile"))
				i.m_mpxProfile = e.GetAttribute("mpxProfile");
			if (e.HasAttribute("repository"))
				i.m_repositoryID = new util.GUID(e.GetAttribute("repository"));
			return i;
		}

		public override bool Equals(object obj)
		{
			ServerInfo o = obj as ServerInfo;
			return o != null && o.m_description == m_description && o.m_host == m_host && o.m_port == m_port && o.m_connectionType == m_connectionType;
		}

		public override int GetHashCode()
		{
			return (m_description ?? "").GetHashCode() ^ m_port;
		}

		public override string ToString()
		{
			return m_description;
		}
	}

	/// <summary>The server list: entries by unique description, read from and saved to a file.</summary>
	public partial class ServerInfoCollection : TormeLinCollection
	{
		public ServerInfoCollection()
		{
		}

		/// <summary>The list in a file (empty when the file does not exist).</summary>
		public ServerInfoCollection(java.io.File file)
		{
			string path = file.getPath();
			if (!System.IO.File.Exists(path))
				return;
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			foreach (XmlNode n in doc.DocumentElement.ChildNodes)
				if (n is XmlElement && n.Name == "server")
					m_list.Add(ServerInfo.read((XmlElement) n));
		}

		public static java.io.File getDefaultFile()
		{
			return ConfigFiles.getServerList();
		}

		/// <summary>Adds an entry; refuses one whose description another entry has.</summary>
		public virtual void add(ServerInfo info)
		{
			if (find(info.getDescription()) != null)
				throw new DuplicateServerListEntryException("The server list already has an entry named " + info.getDescription() + ".");
			base.add(info);
		}

		public virtual void remove(ServerInfo info)
		{
			for (int i = m_list.Count - 1; i >= 0; i--)
				if (((ServerInfo) m_list[i]).getDescription() == info.getDescription())
					m_list.RemoveAt(i);
		}

		public virtual ServerInfo find(string description)
		{
			foreach (ServerInfo i in m_list)
				if (i.getDescription() == description)
					return i;
			return null;
		}

		public virtual void saveTo(java.io.File file)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("servers");
			doc.AppendChild(root);
			foreach (ServerInfo i in m_list)
			{
				XmlElement e = doc.CreateElement("server");
				i.write(e);
				root.AppendChild(e);
			}
			string path = file.getPath();
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
			doc.Save(path);
		}

		/// <summary>Notes in the default list which repository an entry's server serves.</summary>
		internal static void recordRepository(ServerInfo info)
		{
			java.io.File file = getDefaultFile();
			ServerInfoCollection list = new ServerInfoCollection(file);
			ServerInfo entry = list.find(info.getDescription());
			if (entry == null || entry.getHost() != info.getHost() || entry.getPort() != info.getPort() || info.getRepositoryID().Equals(entry.getRepositoryID()))
				return;
			entry.m_repositoryID = info.getRepositoryID();
			list.saveTo(file);
		}
	}

	/// <summary>The client's configuration files, in the folder TORMELIN_CLIENT_HOME names (default:
	/// tormelin-client under the user's application data).</summary>
	public sealed partial class ConfigFiles
	{
		public const string HOME_VARIABLE = "TORMELIN_CLIENT_HOME";

		private ConfigFiles()
		{
		}

		internal static string folder()
		{
			string home = System.Environment.GetEnvironmentVariable(HOME_VARIABLE);
			if (home == null || home.Length == 0)
				home = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "tormelin-client");
			return System.IO.Path.GetFullPath(home);
		}

		/// <summary>The server list file.</summary>
		public static java.io.File getServerList()
		{
			return new java.io.File(System.IO.Path.Combine(folder(), "servers.xml"));
		}

		/// <summary>The client options file.</summary>
		public static java.io.File getTormeLinXML()
		{
			return new java.io.File(System.IO.Path.Combine(folder(), "tormelin.xml"));
		}

		/// <summary>The folder working-file records are kept in centrally.</summary>
		public static java.io.File getDefaultCentralStatusDirectory()
		{
			return new java.io.File(System.IO.Path.Combine(folder(), "status"));
		}
	}
}
