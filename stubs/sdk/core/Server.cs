// Stands in for the server SDK: com.tormelin.Server, the connection to a server. The server is in
// the same process: a Server made for an address and port talks to the repository in the folder
// TORMELIN_SERVER_HOME names (see store/Repository.cs), not to a socket.
using System.Collections;
using com.tormelin.store;
using com.tormelin.exceptions;

namespace com.tormelin
{
	public partial class Server
	{
		/// <summary>The wire encryption a connection asks for (the in-process server needs none).</summary>
		public sealed partial class EncryptionAlgorithm
		{
			public static readonly EncryptionAlgorithm NULL = new EncryptionAlgorithm(0, "None");
			public static readonly EncryptionAlgorithm RC4 = new EncryptionAlgorithm(1, "RC4");
			public static readonly EncryptionAlgorithm RC2_ECB = new EncryptionAlgorithm(2, "RC2_ECB");
			public static readonly EncryptionAlgorithm RC2_CBC = new EncryptionAlgorithm(3, "RC2_CBC");
			public static readonly EncryptionAlgorithm RC2_CFB = new EncryptionAlgorithm(4, "RC2_CFB");

			private readonly int m_id;
			private readonly string m_name;

			private EncryptionAlgorithm(int id, string name)
			{
				m_id = id;
				m_name = name;
			}

			internal int getID()
			{
				return m_id;
			}

			public string getDisplayName()
			{
				return m_name;
			}

			internal static EncryptionAlgorithm fromID(int id)
			{
				foreach (EncryptionAlgorithm e in new EncryptionAlgorithm[] { NULL, RC4, RC2_ECB, RC2_CBC, RC2_CFB })
					if (e.m_id == id)
						return e;
				return NULL;
			}

			public override string ToString()
			{
				return m_name;
			}
		}

		/// <summary>The product editions a server may be licensed for.</summary>
		public sealed partial class ProductCode
		{
			public static readonly ProductCode ENTERPRISE = new ProductCode(1);
			public static readonly ProductCode ELITE = new ProductCode(2);
			public static readonly ProductCode CUSTOMIZATION = new ProductCode(3);

			internal readonly int m_id;

			private ProductCode(int id)
			{
				m_id = id;
			}
		}

		/// <summary>A file sent along with a mail.</summary>
		public partial class EmailAttachment
		{
			internal readonly java.io.File m_file;
			internal readonly string m_name;
			internal readonly string m_mimeType;

			public EmailAttachment(java.io.File file, string name, string mimeType)
			{
				m_file = file;
				m_name = name;
				m_mimeType = mimeType;
			}
		}

		/// <summary>The logged-on session: who is logged on.</summary>
		public partial class Session
		{
			private readonly Server m_server;
			internal readonly int m_userID;

			internal Session(Server server, int userID)
			{
				m_server = server;
				m_userID = userID;
			}

			public virtual User getUser()
			{
				return (User) m_server.wrap(m_server.repo().get(m_userID));
			}
		}

		/// <summary>Revision level the in-process server reports (features of every release).</summary>
		internal const int REVISION_LEVEL = 90;
		internal const string SERVER_BUILD = "1.0.0.0";

		private readonly Application m_application;
		private readonly ServerInfo m_info;
		private readonly string m_address;
		private readonly int m_port;
		private readonly ClientContext m_clientContext = new ClientContext();
		private Repository m_repo;
		private bool m_connected;
		private Session m_session;
		private bool m_mpxEnabled;
		private readonly ArrayList m_mpxListeners = new ArrayList();
		private int m_keepAlive = -1;
		private readonly Hashtable m_cache = new Hashtable();
		private TypeCollection m_types;
		private ServerAdministration m_administration;

		public Server(ServerInfo info) : this(null, info)
		{
		}

		internal Server(Application application, ServerInfo info)
		{
			m_application = application;
			m_info = info;
			m_address = info.getHost();
			m_port = info.getPort();
			if (application != null)
				application.addServer(this);
		}

		// ---- connection ----

		public virtual void connect()
		{
			if (m_connected)
				return;
			events.ServerCommandEvent e = startCommand("Connect", null);
			try
			{
				m_repo = Repository.open();
				m_connected = true;
			}
			catch (System.Exception ex)
			{
				java.io.IOException io = new java.io.IOException(ex.Message);
				CommandException ce = new CommandException("Cannot open the repository: " + ex.Message, io);
				endCommand(e, ce);
				throw ce;
			}
			endCommand(e, null);
		}

		public virtual void disconnect()
		{
			if (m_connected)
			{
				events.ServerCommandEvent e = startCommand("Disconnect", null);
				endCommand(e, null);
			}
			if (m_mpxEnabled)
				disableMPX();
			if (m_connected && m_repo != null)
				m_repo.release();
			m_connected = false;
			m_repo = null;
			m_session = null;
			lock (m_cache)
				m_cache.Clear();
			m_types = null;
		}

		public virtual bool isConnected()
		{
			return m_connected;
		}

		/// <summary>Logs on with a user name and password of the repository's accounts. A wrong
		/// name or password is refused with a LogonException.</summary>
		public virtual void logOn(string userName, string password)
		{
			if (!m_connected)
				connect();
			events.ServerCommandEvent e = startCommand("LogOn", null);
			try
			{
				Record user;
				lock (Repository.sync)
				{
					user = Security.findAccount(m_repo, userName);
					if (user == null || user.flag("Deleted") || !Security.checkPassword(user, password))
						throw new LogonException(ServerException.LOGON_REFUSED, "Logon failed: the user name or password is not valid.");
					if (user.num("AccountStatus") == User.Status.SUSPENDED.getID())
						throw new LogonException(ServerException.LOGON_REFUSED, "Logon failed: the account " + userName + " is suspended.");
					Record server = Schema.serverRecord(m_repo);
					if (server.flag("Locked") && !Security.isAdministrator(m_repo, user))
						throw new ServerException(ServerException.SERVER_CLASS, ServerException.SERVER_LOCKED, "The server is locked by an administrator.");
					if (Security.passwordExpired(user))
						throw new PasswordExpiredException("The password of " + userName + " has expired.");
				}
				m_session = new Session(this, user.id);
				m_info.setRepositoryID(getRepositoryID());
			}
			catch (System.Exception ex)
			{
				endCommand(e, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex));
				throw;
			}
			endCommand(e, null);
		}

		public virtual bool isLoggedOn()
		{
			return m_connected && m_session != null;
		}

		public virtual void changePassword(string userName, string oldPassword, string newPassword)
		{
			if (!m_connected)
				connect();
			lock (Repository.sync)
			{
				Record user = Security.findAccount(m_repo, userName);
				if (user == null || !Security.checkPassword(user, oldPassword))
					throw new LogonException(ServerException.LOGON_REFUSED, "The user name or old password is not valid.");
				Security.setPassword(user, newPassword);
				m_repo.save();
			}
		}

		public virtual Session getSession()
		{
			loggedOn();
			return m_session;
		}

		public virtual User getLoggedInUser()
		{
			return getSession().getUser();
		}

		// ---- identity ----

		public virtual string getAddress()
		{
			return m_address;
		}

		public virtual int getPort()
		{
			return m_port;
		}

		/// <summary>The connection protocol (TCP/IP, as ServerInfo's connection type).</summary>
		public virtual int getProtocol()
		{
			return m_info.getConnectionType();
		}

		public virtual ServerInfo getServerInfo()
		{
			return m_info;
		}

		public virtual Application getApplication()
		{
			return m_application;
		}

		public virtual ClientContext getClientContext()
		{
			return m_clientContext;
		}

		public virtual util.GUID getRepositoryID()
		{
			return new util.GUID(repo().guid);
		}

		public virtual EncryptionAlgorithm getEncryptionAlgorithm()
		{
			return m_info.getEncryption();
		}

		public virtual int getRevisionLevel()
		{
			return REVISION_LEVEL;
		}

		public virtual string getServerBuild()
		{
			return SERVER_BUILD;
		}

		public virtual string getServerBuildDescription()
		{
			return "In-process server " + SERVER_BUILD + " (" + repo().home + ")";
		}

		public virtual SupportedFeatures getSupportedFeatures()
		{
			return new SupportedFeatures(getRevisionLevel());
		}

		/// <summary>The in-process server holds no licence keys, so it reports no product code.</summary>
		public virtual bool hasProductCode(ProductCode code)
		{
			return false;
		}

		public virtual util.DateTime getCurrentTime()
		{
			return new util.DateTime();
		}

		public virtual bool canCreateCheckinChangePackages()
		{
			return getRevisionLevel() >= 80;
		}

		public virtual void setKeepTraceRouteAlive(int seconds)
		{
			m_keepAlive = seconds;
		}

		// ---- accounts ----

		public virtual User[] getUsers()
		{
			return (User[]) wrapAll(repo().find(Security.USER), typeof(User));
		}

		public virtual User[] getActiveUsers()
		{
			ArrayList active = new ArrayList();
			foreach (Record r in repo().find(Security.USER))
				if (!r.flag("Deleted") && r.num("AccountStatus") != User.Status.SUSPENDED.getID())
					active.Add(r);
			return (User[]) wrapAll(active, typeof(User));
		}

		/// <summary>The users that have an email address.</summary>
		public virtual User[] fetchEmailUsers()
		{
			ArrayList result = new ArrayList();
			foreach (Record r in repo().find(Security.USER))
				if (!r.flag("Deleted") && r.str("EmailAddress") != null && r.str("EmailAddress").Length > 0)
					result.Add(r);
			return (User[]) wrapAll(result, typeof(User));
		}

		public virtual User findUser(int id)
		{
			Record r = repo().get(id, Security.USER);
			return r == null ? null : (User) wrap(r);
		}

		public virtual User findUser(string logOnName)
		{
			Record r = Security.findAccount(repo(), logOnName);
			return r == null ? null : (User) wrap(r);
		}

		public virtual Group[] getGroups()
		{
			return (Group[]) wrapAll(repo().find(Security.GROUP), typeof(Group));
		}

		public virtual Group[] getActiveGroups()
		{
			ArrayList active = new ArrayList();
			foreach (Record r in repo().find(Security.GROUP))
				if (!r.flag("Deleted"))
					active.Add(r);
			return (Group[]) wrapAll(active, typeof(Group));
		}

		public virtual Group findGroup(int id)
		{
			Record r = repo().get(id, Security.GROUP);
			return r == null ? null : (Group) wrap(r);
		}

		public virtual Group findGroup(string name)
		{
			Record r = repo().findOne(Security.GROUP, "Name", name);
			return r == null ? null : (Group) wrap(r);
		}

		public virtual void refreshUsers()
		{
		}

		public virtual void refreshGroups()
		{
		}

		public virtual ServerAdministration getAdministration()
		{
			loggedOn();
			if (m_administration == null)
				m_administration = new ServerAdministration(this);
			return m_administration;
		}

		// ---- projects and types ----

		public virtual Project[] getProjects()
		{
			loggedOn();
			ArrayList visible = new ArrayList();
			foreach (Record r in repo().find(Project.KIND))
				if (!r.flag("Deleted") && Security.allowed(this, r, Permission.GENERIC_SEE_OBJECT))
					visible.Add(r);
			return (Project[]) wrapAll(visible, typeof(Project));
		}

		public virtual Project findProject(int id)
		{
			Record r = repo().get(id, Project.KIND);
			return r == null || r.flag("Deleted") ? null : (Project) wrap(r);
		}

		public virtual Project findProject(string name)
		{
			foreach (Record r in repo().find(Project.KIND, "Name", name))
				if (!r.flag("Deleted"))
					return (Project) wrap(r);
			return null;
		}

		public virtual void refreshProjects()
		{
		}

		public virtual TypeCollection getTypes()
		{
			if (m_types == null)
				m_types = new TypeCollection(this);
			return m_types;
		}

		// ---- message broker (MPX) ----

		public virtual bool isMPXAvailable()
		{
			return m_connected;
		}

		public virtual bool isMPXEnabled()
		{
			return m_mpxEnabled;
		}

		public virtual bool isMPXResponding()
		{
			return m_mpxEnabled && m_connected;
		}

		public virtual void enableMPX()
		{
			enableMPX(MPXProfile.DEFAULT_NAME);
		}

		public virtual void enableMPX(string profileName)
		{
			if (!m_connected)
				throw new MPXException(MPXException.ErrorCode.NOT_AVAILABLE, "Not connected.");
			m_currentProfile = new MPXProfile(profileName);
			m_mpxEnabled = true;
			MPXTransport.attach(this);
			fireMPXStatus("enabled", null);
			fireMPXStatus("online", null);
		}

		public virtual void disableMPX()
		{
			if (!m_mpxEnabled)
				return;
			m_mpxEnabled = false;
			MPXTransport.detach(this);
			fireMPXStatus("offline", null);
			fireMPXStatus("disabled", null);
		}

		private MPXProfile m_currentProfile;

		public virtual MPXProfile getCurrentMPXProfile()
		{
			return m_currentProfile;
		}

		public virtual string getMPXTransmitterName()
		{
			return MPXTransport.TRANSMITTER_NAME;
		}

		public virtual void addMPXStatusListener(events.MPXStatusListener listener)
		{
			lock (m_mpxListeners)
				if (!m_mpxListeners.Contains(listener))
					m_mpxListeners.Add(listener);
		}

		public virtual void removeMPXStatusListener(events.MPXStatusListener listener)
		{
			lock (m_mpxListeners)
				m_mpxListeners.Remove(listener);
		}

		private void fireMPXStatus(string what, java.lang.Throwable error)
		{
			object[] listeners;
			lock (m_mpxListeners)
				listeners = m_mpxListeners.ToArray();
			events.MPXStatusEvent e = new events.MPXStatusEvent(this, error);
			foreach (events.MPXStatusListener l in listeners)
			{
				switch (what)
				{
					case "enabled": l.enabled(e); break;
					case "disabled": l.disabled(e); break;
					case "online": l.online(e); break;
					case "offline": l.offline(e); break;
					default: l.exception(e); break;
				}
			}
		}

		/// <summary>No cache agent runs beside the in-process server.</summary>
		public virtual CacheAgent getCurrentCacheAgent()
		{
			return null;
		}

		// ---- mail ----

		public virtual bool isMailAvailable()
		{
			return m_connected;
		}

		public virtual void sendMail(View view, User[] to, User[] cc, User[] bcc, string subject, string body)
		{
			sendMail(view, to, cc, bcc, subject, body, null);
		}

		public virtual void sendMail(View view, User[] to, User[] cc, User[] bcc, string subject, string body, EmailAttachment[] attachments)
		{
			loggedOn();
			Mail.send(this, view, to, cc, bcc, subject, body, attachments);
		}

		// ---- internals shared by the SDK classes ----

		/// <summary>The repository; refuses when not connected.</summary>
		internal Repository repo()
		{
			if (!m_connected || m_repo == null)
				throw new CommandException("The server connection is closed.", new java.io.IOException("not connected"));
			return m_repo;
		}

		/// <summary>Refuses requests that need a logged-on session.</summary>
		internal void loggedOn()
		{
			repo();
			if (m_session == null)
				throw new ServerException(ServerException.SERVER_CLASS, ServerException.NOT_LOGGED_ON, "Not logged on.");
		}

		internal int userID()
		{
			return m_session == null ? 0 : m_session.m_userID;
		}

		/// <summary>The SDK object for a stored record, one per record and connection.</summary>
		internal TypedResource wrap(Record r)
		{
			if (r == null)
				return null;
			lock (m_cache)
			{
				TypedResource o = (TypedResource) m_cache[r.id];
				if (o == null)
				{
					o = Factories.create(this, r);
					m_cache[r.id] = o;
				}
				return o;
			}
		}

		internal void forget(Record r)
		{
			lock (m_cache)
				m_cache.Remove(r.id);
		}

		internal System.Array wrapAll(ArrayList records, System.Type elementType)
		{
			System.Array result = System.Array.CreateInstance(elementType, records.Count);
			for (int i = 0; i < records.Count; i++)
				result.SetValue(wrap((Record) records[i]), i);
			return result;
		}

		internal events.ServerCommandEvent startCommand(string name, Type type)
		{
			events.ServerCommandEvent e = new events.ServerCommandEvent(this, name, type, null);
			NetMonitor.fireStart(e);
			return e;
		}

		internal void endCommand(events.ServerCommandEvent e, java.lang.Throwable error)
		{
			e.finish(error);
			if (error != null)
				NetMonitor.fireError(e);
			else
				NetMonitor.fireEnd(e);
		}

		/// <summary>Saves the repository and tells the message broker what changed.</summary>
		internal void changed(string className, string verb, int viewID)
		{
			repo().save();
			MPXTransport.publish(this, className, verb, viewID);
		}
	}

	/// <summary>Client-side settings of a connection: file-name case, path delimiter, EOL.</summary>
	public partial class ClientContext
	{
		private util.Platform.EOL m_eol;

		internal ClientContext()
		{
		}

		public virtual bool getCaseSensitiveFileNames()
		{
			return util.Platform.getCaseSensitiveFileNames();
		}

		public virtual string getFilePathDelimiter()
		{
			return util.Platform.getFilePathDelimiter();
		}

		public virtual util.Platform.EOL getEOL()
		{
			return m_eol ?? util.Platform.EOL.fromEOL(util.Platform.getEOL());
		}

		public virtual void setEOL(util.Platform.EOL eol)
		{
			m_eol = eol;
		}
	}

	/// <summary>A named set of message-broker settings.</summary>
	public partial class MPXProfile
	{
		internal const string DEFAULT_NAME = "Default";

		private readonly string m_name;

		internal MPXProfile(string name)
		{
			m_name = name;
		}

		public virtual string getName()
		{
			return m_name;
		}
	}
}
