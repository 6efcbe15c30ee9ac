/*
 * Keeps a per-process cache of logged-on server connections for the GUI, keyed by server
 * description, with one ServerGroup per user holding credentials, the server object and the
 * handles that GUI parts register against it. logOn is the main entry: it first tries cached or
 * toolbar-supplied credentials through getDefaultServer and ensureLoggedOn, and only then prompts
 * through the context's authenticator in logOnServer; a successful log-on ends in addToCache.
 * register and release count the users of a connection, and when the last handle goes the server
 * is disconnected and usually swapped for a fresh unconnected object, so the group stays cached.
 * The flags m_serverLocked and m_ignoreLocked are shared across these calls to carry lock outcomes
 * out of nested log-on attempts. setApplication must be called on the default model before any
 * static lookup runs.
 */
#region Imports

using System;

#endregion

namespace com.elrevia.tormelin.gui.model
{
	
	/// <summary> The <code> ServerConnectionsModel </code> class enables coordinated access
	/// to servers by the GUI.  First, servers that are accessed by the GUI can be
	/// registered and released.  When a server that is registered to unused by the
	/// GUI, it is disconnected.  Second, releasing a server returns it to the model,
	/// rather than disconnecting it --allowing the model to cache it for use later.
	/// When the model holds servers, it can thus return a connected server for the
	/// user when the server is requested.
	/// 
	/// The class also holds default logon information, so that when a client has
	/// logged-on to a specific server, that server does not need to be logged-on
	/// on subsequent attempts by the GUI -unless it is forcibly disconnected.
	/// 
	/// </summary>
	public partial class ServerConnectionsModel
	{
		/// <summary>
		/// Markup pieces for the HTML tooltip built by getDefaultServerTooltip; EMPTY_STRING also
		/// serves as the blank default-user symbol and as the result for a logged-off server.
		/// </summary>
		private const System.String HTML_HTML = "<html>";
		private const System.String HTML_BODY = "<body>";
		private const System.String HTML_BR = "<BR>";
		private const System.String HTML_HTML_CLOSE = "</html>";
		private const System.String HTML_BODY_CLOSE = "</body>";
		private const System.String EMPTY_STRING = "";
		private const System.String LPAREN = "(";
		private const System.String RPAREN = ")";
		/// <summary>
		/// Default for the client MPX option read in isClientMPXEnabled; MPX counts as enabled only
		/// when the option equals this value, so an absent option means enabled.
		/// </summary>
		private const System.String DEFAULT_OPTION_VALUE_1 = "1";
		/// <summary>
		/// Compared with the ServerInfo connection type only to choose which warning
		/// createServerObject shows when a server object cannot be built.
		/// </summary>
		private const int CONNECTION_TYPE_TCPIP = 6;
		
		/// <summary>
		/// Maps a ServerInfo description string to an ObjectList of ServerGroup entries, one per
		/// user name matched case-insensitively; addToCache puts the newest or most recently reused
		/// entry at index 0, so each list runs from most to least recently used.
		/// </summary>
		private com.elrevia.tormelin.gui.util.ObjectMap m_allServers;
		/// <summary>
		/// Source of the servers searched by the static lookups and the factory for new servers; it
		/// stays null until setApplication is called, and every static helper reaches it through
		/// getDefault().
		/// </summary>
		private com.tormelin.Application m_application;
		
		/// <summary>
		/// Returns a new array of the objects registered on the server's group, or an empty array
		/// when the server is not in the cache.
		/// </summary>
		public virtual System.Object[] getHandlesForServer(com.tormelin.Server serverToReconnect)
		{
			ServerGroup group = findGroupForServer(serverToReconnect);
			if (group == null)
				return new System.Object[0];
			return group.getHandles();
		}
		
		/// <summary>
		/// Searches only cached servers that are currently logged on, comparing their ServerInfo
		/// with Equals, so a cached but logged-off server for the same info yields null.
		/// </summary>
		public virtual com.tormelin.Server getServerForInfo(com.tormelin.ServerInfo info)
		{
			com.tormelin.Server[] connectedServers = getActiveServers();
			for (int i = 0; i < connectedServers.Length; i++)
				if (connectedServers[i].getServerInfo().Equals((System.Object) info))
					return connectedServers[i];
			
			return null;
		}
		
		/// <summary> Returns the single instance of the server util model in this process.
		/// {@link #setDefault(ServerConnectionsModel) set} the default model 
		/// before calling <code> getDefault </code> in order to have it 
		/// act as the default model singleton.  Otherwise, the singleton will
		/// be a model with no servers in its cache. The client <i> must </i>
		/// invoke <code> ServerConnectionsModel.setDefault </code> before
		/// any use of the GUI.</i> 
		/// 
		/// </summary>
		public static ServerConnectionsModel getDefault()
		{
			// The outer check avoids taking the lock once the singleton exists; the inner check
			// under the lock stops two threads that both saw null from creating two models.
			if (m_singleton == null)
			{
				System.Object tempObject;
				tempObject = sync;
				System.Threading.Monitor.Enter(tempObject);
				try
				{
					if (m_singleton == null)
						m_singleton = new ServerConnectionsModel();
				}
				finally
				{
					System.Threading.Monitor.Exit(tempObject);
				}
			}
			return m_singleton;
		}
		
		/// <summary> Sets the default model that will be returned by {@link #getDefault() }.
		/// This method overrides any successful call to <code> getDefault </code>
		/// within the process.  The first successful call to this method sets
		/// the default model for the process, unless <code> getDefault </code>
		/// is invoked first -in which case the default for the process will 
		/// remain unchanged.
		/// </summary>
		public static void  setDefault(ServerConnectionsModel model)
		{
			// Same double-checked pattern as getDefault, so the call is ignored once any model is
			// installed, whether created by getDefault or supplied here; passing null leaves the
			// slot empty for a later call.
			if (m_singleton == null)
			{
				System.Object tempObject;
				tempObject = sync;
				System.Threading.Monitor.Enter(tempObject);
				try
				{
					if (m_singleton == null)
						m_singleton = model;
				}
				finally
				{
					System.Threading.Monitor.Exit(tempObject);
				}
			}
		}
		
		/// <summary> The constructor for the <code> ServerConnectionsModel </code> class 
		/// instantiates the underlying collections for the model and establishes
		/// reasonable defaults.
		/// 
		/// </summary>
		public ServerConnectionsModel()
		{
			// Starts unlocked and with no keep-alive: -1 is the sentinel setKeepAlive checks
			// before touching a server, and the map starts empty so every lookup misses until
			// addToCache runs.
			m_application = null;
			m_serverLocked = false;
			m_ignoreLocked = false;
			m_modeSetSuccessfully = false;
			m_keepAliveInterval = -1;
			m_allServers = new com.elrevia.tormelin.gui.util.ObjectMap();
		}
		
		/// <summary> Set the TormeLin application object.
		/// </summary>
		public virtual void  setApplication(com.tormelin.Application app)
		{
			m_application = app;
		}
		
		/// <summary> Get the TormeLin application object.
		/// </summary>
		public virtual com.tormelin.Application getApplication()
		{
			return m_application;
		}
		
		/// <summary> Determine if a user is logged on for a server given by 
		/// the specified URL -where the URL consists of the repository ID
		/// and the port number.
		/// </summary>
		public static bool isServerConnected(System.String url)
		{
			return getLoggedInServer(url) != null;
		}
		
		/// <summary> Provide the connected server the specified URL names, by its repository ID
		/// in GUID form or else by address and port.  Return <code> null </code> if there is none.
		/// </summary>
		public static com.tormelin.Server getLoggedInServer(System.String url)
		{
			// The URL is tried first as a repository GUID; only when that yields nothing is it
			// split into address and port, and a URL that fits neither returns null. A non-numeric
			// port makes Int32.Parse throw a FormatException.
			com.tormelin.util.GUID guid = SDKTypeUtils.getServerGUID(url);
			if (guid != null)
				return getLoggedInServer(guid);
			System.String[] addressPort = SDKTypeUtils.getServerAddressPort(url);
			if (addressPort == null)
				return null;
			return getLoggedInServer(addressPort[0], System.Int32.Parse(addressPort[1]));
		}
		
		/// <summary> Provide the connected server whose repository ID matches the
		/// specified ID.  Return <code> null </code> if there is no connected
		/// server in the process with that repository ID.
		/// </summary>
		private static com.tormelin.Server getLoggedInServer(com.tormelin.util.GUID targetGuid)
		{
			com.tormelin.Server[] servers;
			// Searches every server the application knows, not only this model's cache, and
			// considers only connected ones.
			servers = getDefault().getApplication().getServers();
			for (int i = 0; i < servers.Length; i++)
			{
				if (servers[i].isConnected())
				{
					com.tormelin.util.GUID guid = servers[i].getRepositoryID();
					if (targetGuid.Equals((System.Object) guid))
					{
						return servers[i];
					}
				}
			}
			return null;
		}
		
		private static com.tormelin.Server getLoggedInServer(System.String address, int port)
		{
			com.tormelin.Server[] servers;
			
			servers = getDefault().getApplication().getServers();
			for (int i = 0; i < servers.Length; i++)
			{
				// The address is matched without regard to case and the port exactly; the first
				// connected match wins.
				if (servers[i].isConnected() && com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(servers[i].getAddress(), address) && servers[i].getPort() == port)
				{
					return servers[i];
				}
			}
			return null;
		}
		
		/// <summary> Resolve the specified URL -provided that it references an item that is 
		/// currently in the cache.
		/// </summary>
		public static com.tormelin.ViewMember resolve(System.String url)
		{
			com.tormelin.Application app = getDefault().getApplication();
			System.Object obj = app.resolve(url);
			// A URL that resolves to nothing, or to something other than a ViewMember, comes back
			// as null.
			return (obj is com.tormelin.ViewMember) ? (com.tormelin.ViewMember)obj : null;
		}
		
		/// <summary> Provide a new server created with the specified server address and 
		/// port.
		/// </summary>
		public static com.tormelin.Server newServer(System.String address, int port)
		{
			return getDefault().getApplication().newServer(address, port);
		}
		
		/// <summary>
		/// Unlike the address and port overload, this goes through createServer, so cache-agent
		/// defaults are applied to the info first.
		/// </summary>
		public static com.tormelin.Server newServer(com.tormelin.ServerInfo info)
		{
			return getDefault().createServer(info);
		}
		
		
		private com.tormelin.Server createServer(com.tormelin.ServerInfo info)
		{
			// Mutates the passed ServerInfo with default cache-agent properties before the
			// application builds a server from it.
			com.elrevia.tormelin.cacheagent.CacheAgentProperties.applyDefaultCAProps(info);
			return getApplication().newServer(info);
		}
		
		/// <summary>
		/// Takes effect only on later log-ons, when setKeepAlive passes it to each server; setting
		/// -1 turns it off again for future log-ons.
		/// </summary>
		public virtual void  setKeepAliveInterval(int interval)
		{
			m_keepAliveInterval = interval;
		}
		
		public virtual com.tormelin.Server logOn(LogOnContext context)
		{
			// All five context parts are required; if any is missing the method returns null
			// without prompting.
			if (context == null || context.getServerInfo() == null || context.getAuthenticator() == null || context.getPasswordChooser() == null || context.getErrorHandler() == null)
				return null;
			// Cleared before each attempt because nested calls set it on lock or read-only
			// failures, and its value decides below whether prompting may go on.
			m_serverLocked = false;
			System.String user = context.getUserName();
			System.String pwd = context.getPassword();
			bool forceLogon = context.isForceUserLogon();
			bool alwaysShow = context.isAlwaysShow();
			
			// Explicit credentials force that user, and the cached password of an idle group is
			// updated so the cached retry uses them. Example: user ann with a password gives force
			// true; a null user drops the force flag, since getDefaultServer needs a name to
			// force.
			if (user != null && pwd != null)
			{
				forceLogon = true;
				setNewCachedPassword(context.getServerInfo(), user, pwd);
			}
			if (user == null)
				forceLogon = false;
			context.setForceUserLogon(forceLogon);
			
			// check for existing connections first
			if (!alwaysShow)
			{
				com.tormelin.Server server = getDefaultServer(context);
				if (server != null)
					return server;
			}
			
			// A lock discovered during the cached attempts stops the prompt, and the method
			// returns null.
			if (!m_serverLocked)
				return logOnServer(context);
			
			return null;
		}
		
		public virtual com.tormelin.Server setServerMode(LogOnContext context, bool @lock)
		{
			bool test;
			test = true;
			m_modeSetSuccessfully = false;
			// true XOR lock is the negation of lock: an unlock request sets m_ignoreLocked so
			// log-on accepts a server that reports it is already locked, while a lock request
			// keeps such failures fatal. The flag is cleared right after logOn so ordinary log-ons
			// never see it.
			m_ignoreLocked = @lock^test;
			com.tormelin.Server server = logOn(context);
			m_ignoreLocked = false;
			if (server != null)
			{
				// On failure the error is reported and the server disconnected, yet the server is
				// still returned; callers read getModeSetSuccessfully to tell the outcomes apart.
				if (@lock)
				{
					try
					{
						server.getAdministration().lockServer();
						m_modeSetSuccessfully = true;
					}
					catch (System.Exception ex)
					{
						System.Exception e = ex;
						java.lang.Throwable e1 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
						context.getErrorHandler().handleError(null, null, e1, null, null, 0, 0, 1);
						server.disconnect();
						m_modeSetSuccessfully = false;
					}
				}
				else
				{
					try
					{
						server.getAdministration().unlockServer();
						m_modeSetSuccessfully = true;
					}
					catch (System.Exception exc)
					{
						System.Exception e = exc;
						java.lang.Throwable e1 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
						context.getErrorHandler().handleError(null, null, e1, null, null, 0, 0, 1);
						server.disconnect();
						m_modeSetSuccessfully = false;
					}
				}
				return server;
			}
			return null;
		}
		
		public virtual bool getModeSetSuccessfully()
		{
			return m_modeSetSuccessfully;
		}
		
		/// <summary>
		/// Turns off MPX and disconnects each group under the description that has no registered
		/// handles, then drops the whole entry; groups still holding handles stay connected but are
		/// no longer in the cache.
		/// </summary>
		public virtual void  remove(com.tormelin.ServerInfo info)
		{
			System.Object eachUser = m_allServers.get(info.getDescription());
			if (eachUser != null)
			{
				com.elrevia.tormelin.gui.util.ObjectList serverList = (com.elrevia.tormelin.gui.util.ObjectList) eachUser;
				for (int i = 0; i < serverList.size(); i++)
				{
					ServerGroup group = (ServerGroup) serverList.get(i);
					if (!group.hasHandles())
					{
						disableMPX(group.getServer());
						group.getServer().disconnect();
					}
				}
				m_allServers.remove(info.getDescription());
			}
		}
		
		/// <summary>
		/// Finds the group holding this exact object by reference, disconnects its server and
		/// deletes the group; only the first match is handled, and a server not in the cache is
		/// left untouched.
		/// </summary>
		public virtual void  removeServer(com.tormelin.Server server)
		{
			if (server != null)
			{
				com.elrevia.tormelin.gui.util.ObjectIterator keys = m_allServers.keys();
				while (keys.hasNext())
				{
					System.Object key = keys.next();
					com.elrevia.tormelin.gui.util.ObjectList list = (com.elrevia.tormelin.gui.util.ObjectList) m_allServers.get(key);
					for (int i = 0; i < list.size(); i++)
					{
						ServerGroup group = (ServerGroup) list.get(i);
						if (server == group.getServer())
						{
							disableMPX(server);
							server.disconnect();
							list.removeAt(i);
							return ;
						}
					}
				}
			}
		}
		
		public virtual void  rename(com.tormelin.ServerInfo old, com.tormelin.ServerInfo current)
		{
			// Same host and port means the same connections, so the list just moves to the new
			// description key; otherwise the old entry goes through remove. The host comparison
			// here is case-sensitive.
			if (!old.Equals((System.Object) current))
			{
				if (com.ms.vjsharp.lang.StringImpl.equals(old.getHost(), current.getHost()) && old.getPort() == current.getPort())
				{
					System.Object l = m_allServers.get(old.getDescription());
					if (l != null)
					{
						m_allServers.remove(old.getDescription());
						m_allServers.put(current.getDescription(), l);
					}
				}
				else
				{
					remove(old);
				}
			}
		}
		
		/// <summary>
		/// Registration on a server the cache does not know is silently ignored, so that object
		/// does not stop disconnectIfNeeded from disconnecting the server.
		/// </summary>
		public virtual void  register(com.tormelin.Server s, System.Object @object)
		{
			ServerGroup group = findGroupForServer(s);
			if (group != null)
				group.register(@object);
		}
		
		/// <summary>
		/// Defaults to replacing the server, so the group stays usable from the cache after its
		/// last user leaves.
		/// </summary>
		public virtual void  release(com.tormelin.Server s, System.Object @object)
		{
			release(s, @object, true);
		}
		
		public virtual void  release(com.tormelin.Server s, System.Object @object, bool replaceServer)
		{
			// When the last handle goes, MPX is turned off and the server is either disconnected
			// and swapped for a fresh object, keeping the group and its credentials cached, or
			// simply disconnected in place.
			ServerGroup group = findGroupForServer(s);
			if (group != null)
			{
				group.release(@object);
				if (!group.hasHandles())
				{
					disableMPX(s);
					if (replaceServer)
						disconnectAndReplaceServer(group);
					else
						s.disconnect();
				}
			}
		}
		
		/// <summary>
		/// A cached server is disconnected only when no handles remain; a non-null server the cache
		/// does not know is disconnected directly.
		/// </summary>
		public virtual void  disconnectIfNeeded(com.tormelin.Server s)
		{
			if (s != null)
			{
				ServerGroup group = findGroupForServer(s);
				if (group != null)
				{
					if (!group.hasHandles())
					{
						disableMPX(s);
						disconnectAndReplaceServer(group);
					}
				}
				else
				{
					disableMPX(s);
					s.disconnect();
				}
			}
		}
		
		public virtual void  disconnectAllServers()
		{
			// Unlike release, this ignores registered handles: every cached group is disconnected
			// and replaced, while the groups and their credentials remain for later ensureLoggedOn
			// calls.
			com.elrevia.tormelin.gui.util.ObjectIterator keys = m_allServers.keys();
			while (keys.hasNext())
			{
				System.Object key = keys.next();
				com.elrevia.tormelin.gui.util.ObjectList list = (com.elrevia.tormelin.gui.util.ObjectList) m_allServers.get(key);
				
				if (list != null)
				{
					for (int i = 0; i < list.size(); i++)
					{
						ServerGroup group = (ServerGroup) list.get(i);
						if (group != null)
						{
							disableMPX(group.getServer());
							disconnectAndReplaceServer(group);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Reverse lookup by reference across all descriptions; the returned value is the map key,
		/// which is the server description.
		/// </summary>
		public virtual System.String findDescriptionForServer(com.tormelin.Server server)
		{
			if (server == null)
			{
				return null;
			}
			com.elrevia.tormelin.gui.util.ObjectIterator keys = m_allServers.keys();
			while (keys.hasNext())
			{
				System.Object key = keys.next();
				com.elrevia.tormelin.gui.util.ObjectList list = (com.elrevia.tormelin.gui.util.ObjectList) m_allServers.get(key);
				for (int i = 0; i < list.size(); i++)
				{
					ServerGroup group = (ServerGroup) list.get(i);
					if (server == group.getServer())
					{
						return (System.String) key;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns a two-element array holding the cached user name and password, in that order, or
		/// null when the server is unknown.
		/// </summary>
		public virtual System.String[] getCredentialsForServer(com.tormelin.Server server)
		{
			if (server == null)
			{
				return null;
			}
			com.elrevia.tormelin.gui.util.ObjectIterator keys = m_allServers.keys();
			while (keys.hasNext())
			{
				System.Object key = keys.next();
				com.elrevia.tormelin.gui.util.ObjectList list = (com.elrevia.tormelin.gui.util.ObjectList) m_allServers.get(key);
				for (int i = 0; i < list.size(); i++)
				{
					ServerGroup group = (ServerGroup) list.get(i);
					if (server == group.getServer())
					{
						return new System.String[]{group.getUserName(), group.getPassword()};
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// The time is set only when addToCache sees a new group's server logged on or after a
		/// successful re-log-on in ensureLoggedOn, so it can be null for a cached group.
		/// </summary>
		public virtual java.util.Date findLogOnTimeForServer(com.tormelin.Server server)
		{
			ServerGroup group = findGroupForServer(server);
			if (group != null)
				return group.getLogOnTime();
			return null;
		}
		
		public virtual System.String getCachedPassword(com.tormelin.ServerInfo info, System.String user)
		{
			ServerGroup group = findServerGroup(info, user);
			if (group != null)
				return group.getPassword();
			return null;
		}
		
		/// <summary>
		/// Registered handles count as connected even when the server is not logged on at that
		/// moment.
		/// </summary>
		public virtual bool isServerConnected(com.tormelin.ServerInfo info, System.String user)
		{
			ServerGroup group = findServerGroup(info, user);
			if (group != null)
				return (group.hasHandles() || group.getServer().isLoggedOn()) ? true : false;
			return false;
		}
		
		public virtual com.tormelin.Server findActiveServer(com.tormelin.ServerInfo info, System.String user)
		{
			ServerGroup group = findServerGroup(info, user);
			if (group != null)
			{
				com.tormelin.Server server = group.getServer();
				if (server.isLoggedOn())
					return server;
			}
			return null;
		}
		
		/// <summary>
		/// Returns the first logged-on server in most-recently-used order among all users cached
		/// for this description.
		/// </summary>
		public virtual com.tormelin.Server findActiveServer(com.tormelin.ServerInfo info)
		{
			System.Object serverUsers = m_allServers.get(info.getDescription());
			if (serverUsers != null)
			{
				com.elrevia.tormelin.gui.util.ObjectList serverList = (com.elrevia.tormelin.gui.util.ObjectList) serverUsers;
				for (int i = 0; i < serverList.size(); i++)
				{
					ServerGroup group = (ServerGroup) serverList.get(i);
					com.tormelin.Server server = group.getServer();
					if (server.isLoggedOn())
						return server;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Collects logged-on servers across every description and user; servers that are cached
		/// but logged off are left out.
		/// </summary>
		public virtual com.tormelin.Server[] getActiveServers()
		{
			com.elrevia.tormelin.gui.util.ObjectList activeServers = new com.elrevia.tormelin.gui.util.ObjectList();
			
			com.elrevia.tormelin.gui.util.ObjectIterator serverUserKeys = m_allServers.keys();
			while (serverUserKeys.hasNext())
			{
				System.Object serverUserKey = serverUserKeys.next();
				com.elrevia.tormelin.gui.util.ObjectList serverList = (com.elrevia.tormelin.gui.util.ObjectList) m_allServers.get(serverUserKey);
				for (int i = 0; i < serverList.size(); i++)
				{
					ServerGroup serverGroup = (ServerGroup) serverList.get(i);
					com.tormelin.Server server = serverGroup.getServer();
					if (server.isLoggedOn())
					{
						activeServers.add(server);
					}
				}
			}
			
			com.tormelin.Server[] results = new com.tormelin.Server[activeServers.size()];
			activeServers.toArray(results);
			return results;
		}
		
		/// <summary>
		/// Calls addToolbarUserToCache first, which can build a server object and add a cache
		/// entry, so the toolbar's default user is listed whenever the toolbar supplies both name
		/// and password and a server can be created. Names come back newest first; a null info or
		/// unknown description gives an empty array.
		/// </summary>
		public virtual System.String[] getCachedUsers(com.tormelin.ServerInfo info)
		{
			System.String[] users = new System.String[0];
			if (info != null)
			{
				addToolbarUserToCache(info);
				System.Object eachUser = m_allServers.get(info.getDescription());
				if (eachUser != null)
				{
					com.elrevia.tormelin.gui.util.ObjectList serverList = (com.elrevia.tormelin.gui.util.ObjectList) eachUser;
					users = new System.String[serverList.size()];
					for (int i = 0; i < serverList.size(); i++)
					{
						ServerGroup group = (ServerGroup) serverList.get(i);
						users[i] = group.getUserName();
					}
				}
			}
			return users;
		}
		
		/// <summary>
		/// Example: three cached users of which one is logged on gives 3 with connectedOnly false
		/// and 1 with it true; an unknown description gives 0 either way.
		/// </summary>
		public virtual int numConnections(com.tormelin.ServerInfo info, bool connectedOnly)
		{
			System.Object eachUser = m_allServers.get(info.getDescription());
			if (eachUser != null)
			{
				com.elrevia.tormelin.gui.util.ObjectList serverList = (com.elrevia.tormelin.gui.util.ObjectList) eachUser;
				if (!connectedOnly)
					return serverList.size();
				int cnt = 0;
				for (int i = 0; i < serverList.size(); i++)
				{
					ServerGroup group = (ServerGroup) serverList.get(i);
					if (group.getServer().isLoggedOn())
						cnt++;
				}
				return cnt;
			}
			return 0;
		}
		
		public virtual System.String getUserName(com.tormelin.Server s)
		{
			ServerGroup group = findGroupForServer(s);
			if (group != null)
				return group.getUserName();
			return null;
		}
		
		/// <summary> Determine if a user's server connection has been disconnected by 
		/// an administrator.
		/// </summary>
		public virtual bool forcedOff(com.tormelin.Server server)
		{
			// Any call that needs the session works as a probe: a ServerException or
			// CommandException is read as the session having been ended, while other exceptions
			// propagate to the caller.
			try
			{
				server.getLoggedInUser();
				return false;
			}
			catch (com.tormelin.exceptions.ServerException)
			{
				return true;
			}
			catch (com.tormelin.exceptions.CommandException)
			{
				return true;
			}
		}
		
		public virtual System.String getDefaultServerTooltip(com.tormelin.ServerInfo info)
		{
			if (info == null)
				return null;
			// The default user is listed first with the default symbol, then each other cached
			// user except the default, compared ignoring case; with no toolbar default the first
			// cached user gets the symbol. Example: default ann and cache [bob, ann] lists ann
			// with the symbol, then bob; no default and [bob, carl] marks bob.
			System.String serverDefUser = getDefaultUserName(info);
			System.String[] users = getCachedUsers(info);
			java.lang.StringBuffer buffer = new java.lang.StringBuffer().append(HTML_HTML).append(HTML_BODY);
			buffer.append(Res.formatKey(ResIDs.SERVER_UTIL_TOOLTIP_SERVER_DISPLAY, new System.Object[]{info.getDescription(), info.getHost()})).append(HTML_BR);
			// The count is every cached user name for the description, including a toolbar user
			// just added by getCachedUsers, whether or not it is logged on.
			buffer.append(Res.formatKey(ResIDs.SERVER_UTIL_TOOLTIP_ACTIVE_USER_COUNT, new System.Object[]{new java.lang.Integer(users.Length)})).append(HTML_BR);
			
			bool def = false;
			if (serverDefUser != null)
			{
				buffer.append(Res.formatKey(ResIDs.SERVER_UTIL_TOOLTIP_USER_DISPLAY, new System.Object[]{serverDefUser, Res.getString(ResIDs.SERVER_UTIL_TOOLTIP_DEFAULT_USER_SYMBOL)})).append(HTML_BR);
				def = true;
			}
			for (int i = 0; i < users.Length; i++)
			{
				if (!com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(users[i], serverDefUser))
				{
					System.String defSymbol = EMPTY_STRING;
					if (!def)
					{
						defSymbol = Res.getString(ResIDs.SERVER_UTIL_TOOLTIP_DEFAULT_USER_SYMBOL);
						def = true;
					}
					buffer.append(Res.formatKey(ResIDs.SERVER_UTIL_TOOLTIP_USER_DISPLAY, new System.Object[]{users[i], defSymbol})).append(HTML_BR);
				}
			}
			buffer.append(HTML_BR);
			buffer.append(Res.formatKey(ResIDs.SERVER_UTIL_TOOLTIP_DEFAULT_USER_MSG, new System.Object[]{Res.getString(ResIDs.SERVER_UTIL_TOOLTIP_DEFAULT_USER_SYMBOL)})).append(HTML_BODY_CLOSE).append(HTML_HTML_CLOSE);
			return buffer.ToString();
		}
		
		public virtual System.String getDefaultServerString(com.tormelin.Server server)
		{
			// Example: a logged-on server cached for ann gives "(ann)"; a logged-off server gives
			// the empty string.
			if (server.isLoggedOn())
				return new java.lang.StringBuffer().append(LPAREN).append(getUserName(server)).append(RPAREN).ToString();
			return EMPTY_STRING;
		}
		
		public virtual System.String getDefaultUserName(com.tormelin.ServerInfo info)
		{
			// Credentials come from the external toolbar, keyed by the product name, host and
			// port; when the toolbar is not running there is no default user.
			if (isToolbarRunning())
				return SBToolbarIF.fetchUserName("TormeLin", info.getHost(), info.getPort());
			return null;
		}
		
		public static bool isToolbarRunning()
		{
			return SBToolbarIF.sbToolbarIsRunning();
		}
		
		public static bool isToolbarInstalled()
		{
			return SBToolbarIF.sbToolbarIsInstalled();
		}
		
		public static bool startToolbar()
		{
			return SBToolbarIF.startSBToolbar();
		}
		
		/// <summary>
		/// User names match ignoring case, so ANN and ann share one group per description; the
		/// first match in list order is returned.
		/// </summary>
		private ServerGroup findServerGroup(com.tormelin.ServerInfo info, System.String username)
		{
			System.Object evalue = m_allServers.get(info.getDescription());
			if (evalue != null)
			{
				com.elrevia.tormelin.gui.util.ObjectList serverList = (com.elrevia.tormelin.gui.util.ObjectList) evalue;
				for (int i = 0; i < serverList.size(); i++)
				{
					ServerGroup group = (ServerGroup) serverList.get(i);
					if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(username, group.getUserName()))
						return group;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Linear scan over every description and group comparing by reference; the first group
		/// holding the same server object wins.
		/// </summary>
		private ServerGroup findGroupForServer(com.tormelin.Server server)
		{
			if (server == null)
				return null;
			com.elrevia.tormelin.gui.util.ObjectIterator keys = m_allServers.keys();
			while (keys.hasNext())
			{
				System.Object key = keys.next();
				com.elrevia.tormelin.gui.util.ObjectList list = (com.elrevia.tormelin.gui.util.ObjectList) m_allServers.get(key);
				for (int i = 0; i < list.size(); i++)
				{
					ServerGroup group = (ServerGroup) list.get(i);
					if (server == group.getServer())
						return group;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the web address captured in setLogOnTime, which is null when the server reported
		/// none or an empty one.
		/// </summary>
		public virtual System.String getAgileURL(com.tormelin.Server server)
		{
			ServerGroup group = findGroupForServer(server);
			return group.getAgileURL();
		}

		/// <summary>
		/// Unlike the public remove, this disconnects the named user's server even if it still has
		/// handles, and deletes only that one group.
		/// </summary>
		private void  remove(com.tormelin.ServerInfo info, System.String username)
		{
			System.Object eachUser = m_allServers.get(info.getDescription());
			if (eachUser != null)
			{
				com.elrevia.tormelin.gui.util.ObjectList serverList = (com.elrevia.tormelin.gui.util.ObjectList) eachUser;
				for (int i = 0; i < serverList.size(); i++)
				{
					ServerGroup group = (ServerGroup) serverList.get(i);
					if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(username, group.getUserName()))
					{
						com.tormelin.Server server = group.getServer();
						disableMPX(server);
						server.disconnect();
						serverList.removeAt(i);
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// An existing group for the user is only moved to the front, keeping its server, password
		/// and log-on time; the passed server and password are used only for a new group, which is
		/// stamped and logged only if its server is already logged on.
		/// </summary>
		public virtual void  addToCache(com.tormelin.ServerInfo info, System.String username, System.String password, com.tormelin.Server s)
		{
			ServerGroup group = findServerGroup(info, username);
			com.elrevia.tormelin.gui.util.ObjectList servers = (com.elrevia.tormelin.gui.util.ObjectList) m_allServers.get(info.getDescription());
			if (servers == null)
			{
				servers = new com.elrevia.tormelin.gui.util.ObjectList();
				m_allServers.put(info.getDescription(), servers);
			}
			if (group == null)
			{
				group = new ServerGroup(this, username, password, s, info);
				if (s.isLoggedOn())
				{
					group.setLogOnTime(new java.util.Date());
					group.reportLogOn();
				}
				servers.insert(group, 0);
			}
			else
			{
				servers.remove(group);
				servers.insert(group, 0);
			}
		}
		
		/// <summary>
		/// Works in two phases: an attempt with the context's credentials, or the toolbar's when no
		/// authenticator is set, then a prompt loop through the authenticator until a log-on holds
		/// or the user cancels. cancel starts true and means the attempt may go on; a
		/// ServerException sets it false unless it is code 1010 or an ignored lock. Both phases end
		/// with checkPasswordStatus and addToCache.
		/// </summary>
		private com.tormelin.Server logOnServer(LogOnContext ctx)
		{
			com.tormelin.ServerInfo serverInfo = ctx.getServerInfo();
			System.String username = ctx.getUserName();
			System.String password = ctx.getPassword();
			PasswordAuthenticator authenticator = ctx.getAuthenticator();
			PasswordChooser passwordChooser = ctx.getPasswordChooser();
			ErrorHandler errorHandler = ctx.getErrorHandler();
			
			// Each call builds a new server object; it stays unused if the prompt loop picks a
			// cached group's server instead.
			com.tormelin.Server server = createServerObject(serverInfo, errorHandler);
			if (server == null)
				return null;
			System.String pwd = EMPTY_STRING;
			bool cancel = true;
			// Try the default username and password combination if any
			if (authenticator == null)
			{
				username = getDefaultUserName(serverInfo);
				password = getDefaultPassword(serverInfo);
			}
			if (username != null && password != null)
			{
				java.lang.Throwable ex = null;
				try
				{
					server.logOn(username, password);
				}
				catch (com.tormelin.exceptions.PasswordExpiredException)
				{
					System.String newPassword = null;
					try
					{
						// The user picks a new password, the server password is changed from the
						// old one, the toolbar copy updated and the log-on retried; a cancelled
						// choice returns null at once.
						newPassword = resetExpiredPassword(server, passwordChooser, password, errorHandler);
						if (newPassword != null)
						{
							server.changePassword(username, password, newPassword);
							setToolbarCredentials(server.getServerInfo(), username, newPassword);
							password = newPassword;
							server.logOn(username, newPassword);
						}
						else
							return null;
					}
					catch (System.Exception e)
					{
						java.lang.Throwable e1 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
						ex = e1;
					}
				}
				catch (System.Exception e)
				{
					java.lang.Throwable e1 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
					ex = e1;
				}
				bool result = false;
				// Code 1004 from CStServerException is the already-locked case: it is accepted
				// when m_ignoreLocked is set, and result then skips the password check. Code 1010
				// keeps cancel true so the server is still set up; code 1020 shows the server's
				// message, marks the model locked and stops.
				if (ex is com.tormelin.exceptions.ServerException)
				{
					cancel = false;
					com.tormelin.exceptions.ServerException sex = (com.tormelin.exceptions.ServerException) ex;
					bool issueDisconnect = false;
					if (com.ms.vjsharp.lang.StringImpl.equals(sex.getClassName(), "CStServerException"))
					{
						if (sex.getErrorCode() == 1004)
						{
							if (m_ignoreLocked)
								result = cancel = true;
							else
								issueDisconnect = true;
						}
						else if (sex.getErrorCode() == 1010)
						{
							cancel = true; //end this cycle, but allow retries
						}
						else if (sex.getErrorCode() == 1020)
						{
							errorHandler.handleMessage(null, sex.getErrorMessage(), null, 0, 0, 1);
							m_serverLocked = true;
							return null;
						}
					}
					if (com.ms.vjsharp.lang.StringImpl.equals(sex.getClassName(), "StTransactionException") && sex.getErrorCode() == 4) // SERVER_IS_READ_ONLY
						issueDisconnect = true;
					// The server is disconnected and the model marked locked so logOn and
					// getDefaultServer stop trying; cancel is false here, so the method returns
					// null below without prompting.
					if (issueDisconnect)
					{
						server.disconnect(); //we want to make sure
						m_serverLocked = true;
						errorHandler.handleError(null, null, ex, null, null, 0, 0, 1);
					}
				}
				else if (ex != null)
				{
					// Any non-server failure is reported once and ends the whole log-on, even when
					// an authenticator could prompt.
					errorHandler.handleError(null, null, ex, null, null, 0, 0, 1);
					return null;
				}
				
				// Reached on success, on code 1010 or on an ignored lock; a failed password check
				// falls through to the prompt loop.
				if (cancel)
				{
					setKeepAlive(server);
					enableMPX(server, serverInfo, errorHandler);
					if (result || checkPasswordStatus(server, password, passwordChooser, errorHandler))
					{
						addToCache(serverInfo, username, password, server);
						return server;
					}
				}
			}
			
			// Default credentials that failed with a server error, or a run with no authenticator,
			// end here without prompting.
			if (!cancel || authenticator == null)
				return null;
			
			PasswordAuthentication auth = null;
			
			// Loop until user cancels or no exceptions thrown
			while ((auth = getPasswordAuthentication(ctx)) != null)
			{
				// getPasswordAuthentication returns null when the user cancels, which ends the
				// loop with auth null and makes the method return null.
				username = auth.getUserName();
				ServerGroup group = findServerGroup(serverInfo, username);
				// A cached group for the chosen user is reused: its password is refreshed only
				// while it is idle and logged off, and ensureLoggedOn shows errors since showError
				// is true. If that fails without a lock, the group is removed and the user
				// prompted again, reaching the fresh-server branch next time.
				if (group != null)
				{
					if (!group.hasHandles() && !group.getServer().isLoggedOn() && !com.ms.vjsharp.lang.StringImpl.equals(group.getPassword(), auth.getPassword()))
						group.setPassword(auth.getPassword());
				 
					if (ensureLoggedOn(group, serverInfo, passwordChooser, true, errorHandler))
					{
						server = group.getServer();
						pwd = group.getPassword();
						break;
					}
					else if (m_serverLocked)
					{
						if (m_ignoreLocked)
							return group.getServer();
						return null;
					}
					else
					{
						// otherwise try to re-log-on using supplied credentials
						remove(serverInfo, group.getUserName());
					}
				}
				else
				{
					java.lang.Throwable ex = null;
					try
					{
						// Resets the fresh server in case an earlier pass of the loop left it
						// logged on, before trying the new credentials.
						if (server.isLoggedOn())
							server.disconnect();
						server.logOn(auth.getUserName(), auth.getPassword());
						pwd = auth.getPassword();
						setKeepAlive(server);
						enableMPX(server, serverInfo, errorHandler);
					}
					catch (com.tormelin.exceptions.PasswordExpiredException)
					{
						System.String logOnName = null;
						System.String oldPassword = null;
						System.String newPassword = null;
						
						try
						{
							logOnName = auth.getUserName();
							oldPassword = auth.getPassword();
							newPassword = resetExpiredPassword(server, passwordChooser, auth.getPassword(), errorHandler);
							if (newPassword != null)
							{
								server.changePassword(logOnName, oldPassword, newPassword);
								setToolbarCredentials(server.getServerInfo(), logOnName, newPassword);
								pwd = newPassword;
								server.logOn(logOnName, newPassword);
								setKeepAlive(server);
								enableMPX(server, serverInfo, errorHandler);
								break;
							}
							else
								return null;
						}
						catch (System.Exception e)
						{
							java.lang.Throwable e1 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
							ex = e1;
						}
					}
					catch (System.Exception e)
					{
						java.lang.Throwable e1 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
						ex = e1;
					}
					// No exception means the log-on worked; breaking keeps auth non-null for the
					// caching step after the loop.
					if (ex == null)
						break;
					if (ex is com.tormelin.exceptions.ServerException)
					{
						cancel = false;
						com.tormelin.exceptions.ServerException sex = (com.tormelin.exceptions.ServerException) ex;
						bool issueDisconnect = false;
						
						if (com.ms.vjsharp.lang.StringImpl.equals(sex.getClassName(), "CStServerException"))
						{
							if (sex.getErrorCode() == 1004)
							{
								// The server is cached and returned at once, skipping
								// checkPasswordStatus; the toolbar copy is stored only when
								// isSetCredentialsOn is true.
								if (m_ignoreLocked) // if user explicitly invoked setServerMode method
								{
									addToCache(serverInfo, auth.getUserName(), auth.getPassword(), server);
									if (auth.isSetCredentialsOn())
										setToolbarCredentials(serverInfo, auth.getUserName(), auth.getPassword());
									return server;
								}
								issueDisconnect = true;
							}
							else if (sex.getErrorCode() == 1010)
							{
								cancel = true; //end this cycle, but allow retries
							}
							else if (sex.getErrorCode() == 1020)
							{
								errorHandler.handleMessage(null, sex.getErrorMessage(), null, 0, 0, 1);
								m_serverLocked = true;
								return null;
							}
						}
						if (com.ms.vjsharp.lang.StringImpl.equals(sex.getClassName(), "StTransactionException") && sex.getErrorCode() == 4) // SERVER_IS_READ_ONLY
							issueDisconnect = true;
						if (issueDisconnect)
						{
							server.disconnect(); //we want to make sure
							m_serverLocked = true;
							errorHandler.handleError(null, null, ex, null, null, 0, 0, 1);
							return null;
						}
						// A server error other than 1010 is reported and the loop prompts again;
						// 1010 re-prompts silently.
						if (!cancel)
							errorHandler.handleError(null, null, ex, null, null, 0, 0, 1);
					}
					else if (ex != null)
					{
						errorHandler.handleError(null, null, ex, null, null, 0, 0, 1);
						return null;
					}
				}
			}
			// auth is non-null only after a break, and server and pwd then hold either the reused
			// group's values or the fresh log-on's; the toolbar is updated only when the
			// authenticator reported isSetCredentialsOn.
			if (auth != null)
			{
				if (checkPasswordStatus(server, pwd, passwordChooser, errorHandler))
				{
					addToCache(serverInfo, auth.getUserName(), pwd, server);
					if (auth.isSetCredentialsOn())
						setToolbarCredentials(serverInfo, auth.getUserName(), pwd);
					
					return server;
				}
			}
			return null;
		}
		
		/// <summary>
		/// With alwaysShow the cached user names are passed so the authenticator can offer them;
		/// otherwise it receives null for the list.
		/// </summary>
		public virtual PasswordAuthentication getPasswordAuthentication(LogOnContext context)
		{
			PasswordAuthentication auth = null;
			
			com.tormelin.ServerInfo serverInfo = context.getServerInfo();
			System.String username = context.getUserName();
			System.String[] users = null;
			
			if (context.isAlwaysShow())
				users = getCachedUsers(serverInfo);
			
			PasswordAuthenticatorContext ctx = new PasswordAuthenticatorContext(serverInfo, username, users);
			auth = context.getAuthenticator().getPasswordAuthentication(ctx);
			
			return auth;
		}
		
		private com.tormelin.Server getDefaultServer(LogOnContext context)
		{
			com.tormelin.ServerInfo info = context.getServerInfo();
			bool forceLogOn = context.isForceUserLogon();
			System.String forceUser = context.getUserName();
			ErrorHandler errors = context.getErrorHandler();
			PasswordChooser passwordChooser = context.getPasswordChooser();
			
			// Three stages, each returning the first server that ensureLoggedOn accepts: the
			// forced user's group, then the toolbar's default user, then every cached group in
			// order. A failure that set m_serverLocked returns the group's server only under
			// m_ignoreLocked and otherwise blocks later stages; a plain failure drops the group.
			System.Object v = m_allServers.get(info.getDescription());
			
			// A forced user's cached group is tried first; if it fails without a lock it is
			// removed, which disconnects its server, before the default-user stage runs.
			if (forceLogOn && forceUser != null)
			{
				ServerGroup group = findServerGroup(info, forceUser);
				if (group != null)
				{
					if (ensureLoggedOn(group, info, passwordChooser, false, errors))
						return group.getServer();
					else if (m_serverLocked && m_ignoreLocked)
						return group.getServer();
					else if (!m_serverLocked)
						remove(info, forceUser);
				}
			}
			
			System.String serverDefUser = getDefaultUserName(info);
			// The default user is used when no user is forced, or when the forced user equals the
			// default ignoring case. Example: default ann with forced ANN passes; forced bob skips
			// this stage.
			if ((serverDefUser != null && !forceLogOn) || (serverDefUser != null && forceUser != null && com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(serverDefUser, forceUser)))
			{
				ServerGroup group = findServerGroup(info, serverDefUser);
				if (group != null)
				{
					if (ensureLoggedOn(group, info, passwordChooser, false, errors))
						return group.getServer();
					else if (m_serverLocked && m_ignoreLocked)
						return group.getServer();
					else if (!m_serverLocked)
						remove(info, serverDefUser);
				}
				// A lock found above skips the fresh log-on, so logOnServer does not build another
				// server.
				if (!m_serverLocked)
				{
					// The copy without an authenticator makes logOnServer try the toolbar's saved
					// credentials and never prompt.
					LogOnContext defContext = new LogOnContext(context);
					defContext.setAuthenticator(null);
					com.tormelin.Server server = logOnServer(defContext);
					if (server != null)
						return server;
				}
			}
			
			// check all the active servers in the table for a match
			if (v != null && !m_serverLocked && !forceLogOn)
			{
				// Forced log-ons skip this stage so a different cached user cannot stand in for
				// the requested one.
				com.elrevia.tormelin.gui.util.ObjectList serverList = (com.elrevia.tormelin.gui.util.ObjectList) v;
				int size = serverList.size();
				for (int i = 0; i < size; i++)
				{
					ServerGroup group = (ServerGroup) serverList.get(i);
					if (ensureLoggedOn(group, info, passwordChooser, false, errors))
						return group.getServer();
					else if (m_serverLocked && m_ignoreLocked)
						return group.getServer();
					else if (!m_serverLocked)
					{
						// Removing during the loop is balanced by stepping i and size back, so the
						// group that slid into slot i is not skipped. Example: size 3 and a
						// failure at i=0 give i=-1, then 0 after the increment, with size 2.
						serverList.removeAt(i);
						i--;
						size--;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns null instead of throwing; with a handler it shows a TCP/IP-only warning when the
		/// connection type differs from CONNECTION_TYPE_TCPIP and a general invalid-parameters
		/// warning otherwise. Every server built here gets the shared static MPX listener.
		/// </summary>
		private com.tormelin.Server createServerObject(com.tormelin.ServerInfo info, ErrorHandler handler)
		{
			com.tormelin.Server server = null;
			try
			{
				server = createServer(info);
				server.addMPXStatusListener(m_mpxlistener);
				return server;
			}
			catch (System.Exception)
			{
				if (handler != null)
				{
					System.String message = Res.getString(ResIDs.INVALID_SERVER_PARAMETERS_WARNING_MSG);
					if (info.getConnectionType() != CONNECTION_TYPE_TCPIP)
						message = Res.getString(ResIDs.TCPIP_ONLY_SUPPORTED_WARNING_MSG);
					handler.handleMessage(null, message, null, 0, 0, 0);
				}
			}
			return null;
		}
		
		/// <summary>
		/// Keeps the group cached with a new unconnected server so a later ensureLoggedOn can log
		/// back on with the stored credentials; if creation fails the group keeps the old
		/// disconnected server.
		/// </summary>
		private void  disconnectAndReplaceServer(ServerGroup group)
		{
			com.tormelin.Server oldServer = group.getServer();
			oldServer.disconnect();
			//  the server can be replaced with a new one
			com.tormelin.Server newServer = createServerObject(group.getServerInfo(), null);
			if (newServer != null)
				group.setServer(newServer);
		}
		
		private bool ensureLoggedOn(ServerGroup group, com.tormelin.ServerInfo info, PasswordChooser chooser, bool showError, ErrorHandler handler)
		{
			com.tormelin.Server server = group.getServer();
			if (server != null)
			{
				java.lang.Throwable e = null;
				// A live session that has not been ended from the server side is accepted as it
				// is, with only MPX brought in line with the client option.
				if (server.isLoggedOn() && !forcedOff(server))
				{
					enableMPX(server, info, handler);
					return true;
				}
				try
				{
					// Disconnecting first clears a stale or forced-off session before logging on
					// again with the cached credentials.
					server.disconnect();
					server.logOn(group.getUserName(), group.getPassword());
					setKeepAlive(server);
					enableMPX(server, info, handler);
					bool result = checkPasswordStatus(server, group.getPassword(), chooser, handler);
					if (result)
					{
						group.setLogOnTime(new java.util.Date());
						group.reportLogOn();
					}
					return result;
				}
				catch (com.tormelin.exceptions.PasswordExpiredException)
				{
					System.String newPassword = null;
					try
					{
						System.String username = group.getUserName();
						System.String oldPassword = group.getPassword();
						// The new password must differ from the cached one; if the user cancels,
						// resetExpiredPassword has already disconnected the server and this
						// returns false.
						newPassword = resetExpiredPassword(server, chooser, group.getPassword(), handler);
						if (newPassword != null)
						{
							server.changePassword(username, oldPassword, newPassword);
							setToolbarCredentials(server.getServerInfo(), username, newPassword);
							server.logOn(username, newPassword);
							setKeepAlive(server);
							enableMPX(server, info, handler);
							bool result = checkPasswordStatus(server, newPassword, chooser, handler);
							if (result)
							{
								group.setLogOnTime(new java.util.Date());
								group.reportLogOn();
							}
							return result;
						}
						else
							return false;
					}
					catch (System.Exception e1)
					{
						java.lang.Throwable e2 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e1);
						e = e2;
					}
				}
				catch (System.Exception e1)
				{
					java.lang.Throwable e2 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e1);
					e = e2;
				}
				// Lock (1004) and read-only (code 4) failures set m_serverLocked; with
				// m_ignoreLocked the method returns true although the log-on failed, so the caller
				// still hands out the server. Errors are shown when showError is set or a lock was
				// found, but 1010 is never shown.
				if (e != null && e is com.tormelin.exceptions.ServerException)
				{
					com.tormelin.exceptions.ServerException se = (com.tormelin.exceptions.ServerException) e;
					if (com.ms.vjsharp.lang.StringImpl.equals(se.getClassName(), "CStServerException") && se.getErrorCode() == 1004) // SERVER_ALREADY_LOCKED
					{
						m_serverLocked = true;
						if (m_ignoreLocked)
							return true;
						else
							server.disconnect();
					}
					if (com.ms.vjsharp.lang.StringImpl.equals(se.getClassName(), "StTransactionException") && se.getErrorCode() == 4) // SERVER_IS_READ_ONLY
					{
						m_serverLocked = true;
						if (m_ignoreLocked)
							return true;
						else
							server.disconnect();
					}
					bool attributeError = false;
					if (com.ms.vjsharp.lang.StringImpl.equals(se.getClassName(), "CStServerException") && se.getErrorCode() == 1010) // SERVER_ARTIFACT_ATTRIBUTES_NOT_FOUND
						attributeError = true;
					
					if (showError || m_serverLocked)
					{
						if (!attributeError)
							handler.handleError(null, null, se, null, null, 0, 0, 1);
					}
				}
				else if (e != null)
				{
					if (showError)
						handler.handleError(null, null, e, null, null, 0, 0, 1);
				}
			}
			return false;
		}
		
		private void  setKeepAlive(com.tormelin.Server server)
		{
			try
			{
				// -1 means no interval is configured; a failure while setting it is ignored so it
				// never blocks a log-on.
				if (m_keepAliveInterval != -1)
					server.setKeepTraceRouteAlive(m_keepAliveInterval);
			}
			catch (System.Exception)
			{
			}
		}
		
		private void  disableMPX(com.tormelin.Server server)
		{
			try
			{
				// Failures are swallowed, so callers always go on to disconnect the server.
				if (server.isMPXEnabled())
					server.disableMPX();
			}
			catch (System.Exception)
			{
			}
		}
		
		private void  enableMPX(com.tormelin.Server server, com.tormelin.ServerInfo info, ErrorHandler handler)
		{
			try
			{
				// Follows the client option both ways: turns MPX on when enabled and available,
				// using the info's named profile or the default when the name is null or empty,
				// and turns it off when the option is disabled.
				if (isClientMPXEnabled())
				{
					if (!server.isMPXEnabled())
					{
						if (!server.isConnected())
							server.connect();
						if (server.isMPXAvailable())
						{
							System.String profileName = info.getMPXProfileName();
							if (profileName == null || com.ms.vjsharp.lang.StringImpl.equals(profileName, ""))
								server.enableMPX();
							else
								server.enableMPX(profileName);
						}
					}
				}
				else
				{
					if (server.isMPXEnabled())
						server.disableMPX();
				}
			}
			catch (com.tormelin.exceptions.ServerException e)
			{
				handler.handleError(null, null, e, null, null, 0, 0, 1);
			}
			catch (com.tormelin.exceptions.MPXException e)
			{
				if (e.getErrorCode().getID() == com.tormelin.exceptions.MPXException.ErrorCode.MULTICAST_NOT_SUPPORTED.getID())
					handler.handleMessage(null, Res.getString(ResIDs.SERVER_UTIL_MPX_MULTICAST_NOT_SUPPORTED_INFO_MSG), null, 0, 0, 2);
				else
					handler.handleMessage(null, Res.getString(ResIDs.SERVER_UTIL_MPX_NOT_STARTED_INFO_MSG), null, 0, 0, 2);
			}
		}
		
		private bool isClientMPXEnabled()
		{
			try
			{
				// The options are reloaded if needed before each read; an IOException while
				// reading counts as MPX disabled.
				com.tormelin.TormeLinClientOptions options = com.tormelin.TormeLinClientOptions.getDefault();
				options.reloadIfNeeded();
				System.String enableFlag = options.getOption("Workspace::Falcon", DEFAULT_OPTION_VALUE_1);
				return com.ms.vjsharp.lang.StringImpl.equals(enableFlag, DEFAULT_OPTION_VALUE_1);
			}
			catch (java.io.IOException)
			{
				return false;
			}
		}
		
		/// <summary>
		/// Loops until the user picks a password whose trimmed form differs from oldPwd and returns
		/// the untrimmed choice. Cancelling turns off MPX, disconnects the server and returns null;
		/// any exception also yields null without a message.
		/// </summary>
		private System.String resetExpiredPassword(com.tormelin.Server server, PasswordChooser chooser, System.String oldPwd, ErrorHandler handler)
		{
			if (server != null)
			{
				try
				{
					handler.handleMessage(null, Res.getString(ResIDs.MUST_CHANGE_PASSWORD_WARNING_MSG), null, 0, 0, 0);
					bool changed = false;
					while (!changed)
					{
						System.String pwd = chooser.getPassword(null);
						if (pwd == null)
						{
							handler.handleMessage(null, Res.getString(ResIDs.PASSWORD_HAS_EXPIRED_WARNING_MSG), null, 0, 0, 1);
							disableMPX(server);
							server.disconnect();
							return null;
						}
						if (com.ms.vjsharp.lang.StringImpl.equals(com.ms.vjsharp.lang.StringImpl.trim(pwd), oldPwd))
						{
							handler.handleMessage(null, Res.getString(ResIDs.PASSWORD_SAME_WARNING_MSG), null, 0, 0, 0);
						}
						else
						{
							return pwd;
						}
					}
				}
				catch (System.Exception)
				{
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns whether the server is still logged on once password policy is handled. A
		/// required change loops until setNewPassword succeeds or the user cancels, which
		/// disconnects and returns false; otherwise, with 0 to 13 days left, the user may change
		/// now, and cancelling just ends the prompt.
		/// </summary>
		private bool checkPasswordStatus(com.tormelin.Server server, System.String pwd, PasswordChooser chooser, ErrorHandler handler)
		{
			if (server != null)
			{
				try
				{
					com.tormelin.User acc = server.getLoggedInUser();
					int days = acc.getPasswordDaysRemaining();
					if (acc.getPasswordChangeRequired())
					{
						handler.handleMessage(null, Res.getString(ResIDs.MUST_CHANGE_PASSWORD_WARNING_MSG), null, 0, 0, 0);
						bool set = false;
						while (!set)
						{
							System.String newPwd = chooser.getPassword(acc);
							if (newPwd == null)
							{
								handler.handleMessage(null, Res.getString(ResIDs.PASSWORD_HAS_EXPIRED_WARNING_MSG), null, 0, 0, 1);
								disableMPX(server);
								server.disconnect();
								return false;
							}
							else
								set = setNewPassword(server, acc, newPwd, pwd, handler);
						}
					}
					else if (days >= 0 && days <= 13)
					{
						int iValue = days;
						System.String dayVal = "";
						// Example: 0 days shows the today text and 5 days the formatted day count;
						// 14 or more days, or a negative count, shows no warning.
						switch (iValue)
						{
							
							case 0:
								dayVal = Res.getString(ResIDs.SERVER_UTIL_TODAY);
								break;
							
							default: 
								dayVal = Res.formatKey(ResIDs.SERVER_UTIL_NUM_DAYS, new System.Object[]{new java.lang.Integer(days)});
								break;
							
						}
						// Offers YES and NO; only YES starts the change loop, and a null from the
						// chooser ends it with the old password still in force.
						System.Object result = handler.handleMessage(null, Res.formatKey(ResIDs.PASSWORD_WILL_EXPIRE_WARNING_MSG, new System.Object[]{dayVal, dayVal}), new ErrorHandlerOption[]{ErrorHandlerOption.YES, ErrorHandlerOption.NO}, 0, 1, 0);
						if (result.Equals(ErrorHandlerOption.YES))
						{
							bool changed = false;
							while (!changed)
							{
								System.String newPwd = chooser.getPassword(acc);
								if (newPwd != null)
									changed = setNewPassword(server, acc, newPwd, pwd, handler);
								else
									break;
							}
						}
					}
				}
				catch (System.Exception e)
				{
					java.lang.Throwable e1 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
					handler.handleError(null, null, e1, null, null, 0, 0, 1);
				}
				// Any exception above has been reported, and the result falls back to whether the
				// session survived.
				if (!server.isLoggedOn())
					return false;
				return true;
			}
			return false;
		}
		
		/// <summary> Sets and tries the new password press on the account object.
		/// </summary>
		private bool setNewPassword(com.tormelin.Server server, com.tormelin.User acc, System.String newPwd, System.String oldPwd, ErrorHandler handler)
		{
			// A new password whose trimmed form equals the old one, or is shorter than the account
			// minimum, is rejected with a message so the caller's loop prompts again. Example:
			// minimum 8 and "  abc  " trims to length 3 and is rejected.
			if (com.ms.vjsharp.lang.StringImpl.equals(com.ms.vjsharp.lang.StringImpl.trim(newPwd), oldPwd))
			{
				handler.handleMessage(null, Res.getString(ResIDs.PASSWORD_SAME_WARNING_MSG), null, 0, 0, 0);
				return false;
			}
			else if (com.ms.vjsharp.lang.StringImpl.length(com.ms.vjsharp.lang.StringImpl.trim(newPwd)) < acc.getMinimumPasswordLength())
			{
				handler.handleMessage(null, Res.formatKey(ResIDs.PASSWORD_MIN_LENGTH_REQUIRED_WARNING_MSG, new System.Object[]{new java.lang.Integer(acc.getMinimumPasswordLength())}), null, 0, 0, 0);
				return false;
			}
			try
			{
				// The change is made after disconnecting, and the server then logs on with the new
				// password; any failure is reported and returns false, which can leave the server
				// disconnected.
				disableMPX(server);
				server.disconnect();
				System.String username = acc.getLogOnName();
				server.changePassword(username, oldPwd, newPwd);
				setToolbarCredentials(server.getServerInfo(), username, newPwd);
				server.logOn(username, newPwd);
				com.tormelin.ServerInfo si = server.getServerInfo();
				enableMPX(server, si, handler);
			}
			catch (System.Exception e)
			{
				java.lang.Throwable e1 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				handler.handleError(null, null, e1, null, null, 0, 0, 1);
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// A cached password is overwritten only for an idle, logged-off group, so a session in use
		/// keeps the credentials it logged on with.
		/// </summary>
		private void  setNewCachedPassword(com.tormelin.ServerInfo info, System.String username, System.String password)
		{
			ServerGroup group = findServerGroup(info, username);
			if (group != null && !group.hasHandles() && !group.getServer().isLoggedOn() && !com.ms.vjsharp.lang.StringImpl.equals(group.getPassword(), password))
				group.setPassword(password);
		}
		
		private System.String getDefaultPassword(com.tormelin.ServerInfo info)
		{
			if (isToolbarRunning())
				return SBToolbarIF.fetchPassword("TormeLin", info.getHost(), info.getPort());
			return null;
		}
		
		/// <summary>
		/// Starts the toolbar when it is installed but not running; nothing is stored when it is
		/// not installed or fails to start.
		/// </summary>
		public static void  setToolbarCredentials(com.tormelin.ServerInfo info, System.String username, System.String password)
		{
			if (isToolbarInstalled())
			{
				bool status = isToolbarRunning();
				if (!status)
					status = startToolbar();
				if (status)
					SBToolbarIF.setToolbarCredentials("TormeLin", info.getHost(), info.getPort(), username, password);
			}
		}
		
		/// <summary>
		/// Adds the toolbar's default user as a cache entry with a new server that is not yet
		/// logged on, unless that user is already cached ignoring case; both name and password must
		/// come from the toolbar.
		/// </summary>
		private void  addToolbarUserToCache(com.tormelin.ServerInfo info)
		{
			System.String username = getDefaultUserName(info);
			System.String password = getDefaultPassword(info);
			if (username != null && password != null)
			{
				System.Object eachUser = m_allServers.get(info.getDescription());
				bool found = false;
				if (eachUser != null)
				{
					com.elrevia.tormelin.gui.util.ObjectList serverList = (com.elrevia.tormelin.gui.util.ObjectList) eachUser;
					for (int i = 0; i < serverList.size(); i++)
					{
						ServerGroup group = (ServerGroup) serverList.get(i);
						if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(username, group.getUserName()))
						{
							found = true;
						}
					}
				}
				if (!found)
				{
					com.tormelin.Server server = createServerObject(info, null);
					if (server != null)
						addToCache(info, username, password, server);
				}
			}
		}
		
		private static ServerConnectionsModel m_singleton;
		private static readonly System.Object sync = new System.Object();
		/// <summary>
		/// Set by log-on failures that report a locked or read-only server and cleared at the start
		/// of each logOn; it stops further attempts and prompts within that call.
		/// </summary>
		private bool m_serverLocked;
		/// <summary>
		/// True only while setServerMode runs its logOn for an unlock request, letting lock
		/// failures hand back the server instead of failing.
		/// </summary>
		private bool m_ignoreLocked;
		/// <summary>
		/// Outcome of the most recent lock or unlock in setServerMode, read through
		/// getModeSetSuccessfully.
		/// </summary>
		private bool m_modeSetSuccessfully;
		private int m_keepAliveInterval;
		/// <summary>
		/// One static listener instance is attached to every server built by createServerObject; it
		/// only logs MPX status changes.
		/// </summary>
		private static com.tormelin.events.MPXStatusListener m_mpxlistener = new MPXListener();

		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		/// <summary>
		/// Cache entry for one user on one server description: credentials, the current server
		/// object, which disconnectAndReplaceServer can swap, and the GUI objects registered as
		/// users of that connection.
		/// </summary>
		private class ServerGroup
		{
			private System.String m_userName;
			private System.String m_password;
			private com.tormelin.Server m_server;
			private com.tormelin.ServerInfo m_info;
			/// <summary>
			/// Objects added by register; while this list is non-empty, release and
			/// disconnectIfNeeded leave the server connected.
			/// </summary>
			private com.elrevia.tormelin.gui.util.ObjectList m_handles;
			private java.util.Date m_date;
			private System.String m_agileURL;
			
			private ServerConnectionsModel m_owner;
			
			public ServerGroup(ServerConnectionsModel owner, System.String userName, System.String password, com.tormelin.Server server, com.tormelin.ServerInfo info)
			{
				m_owner = owner;
				m_userName = userName;
				m_password = password;
				m_server = server;
				m_info = info;
				m_handles = new com.elrevia.tormelin.gui.util.ObjectList();
			}
			
			public virtual System.String getUserName()
			{
				return m_userName;
			}
			
			public virtual System.String getPassword()
			{
				return m_password;
			}
			
			public virtual com.tormelin.Server getServer()
			{
				return m_server;
			}
			
			public virtual com.tormelin.ServerInfo getServerInfo()
			{
				return m_info;
			}
			
			public virtual java.util.Date getLogOnTime()
			{
				return m_date;
			}
			
			public virtual void  setUserName(System.String userName)
			{
				m_userName = userName;
			}
			
			public virtual void  setPassword(System.String password)
			{
				m_password = password;
			}

			public virtual void  setServer(com.tormelin.Server server)
			{
				m_server = server;
			}

			/// <summary>
			/// Also reads the web address from the server's administration configuration, so the
			/// server must be reachable when this runs; an empty address is stored as null.
			/// </summary>
			public virtual void  setLogOnTime(java.util.Date date)
			{
				m_date = date;
				m_agileURL = m_server.getAdministration().getConfiguration().getTormelinAgileWebAddress();
				if(m_agileURL != null && com.ms.vjsharp.lang.StringImpl.equals(m_agileURL, ""))
					m_agileURL = null;
			}
			
			public virtual System.String getAgileURL()
			{
				return m_agileURL;
			}

			public virtual void  register(System.Object @object)
			{
				m_handles.add(@object);
			}
			
			public virtual System.Object[] getHandles()
			{
				System.Object[] handles = new System.Object[m_handles.size()];
				m_handles.toArray(handles);
				return handles;
			}
			
			public virtual void  release(System.Object @object)
			{
				m_handles.remove(@object);
			}
			
			public virtual bool hasHandles()
			{
				return m_handles.size() > 0;
			}
			
			/// <summary>
			/// Logs the user, address, port and build, then the MPX profile and transmitter when
			/// MPX is on, and whether a cache agent is in use.
			/// </summary>
			public virtual void  reportLogOn()
			{
				TormeLinLogger logger = TormeLinLogger.getDefaultLogger();
				logger.logMessage(new java.lang.StringBuffer().append(m_userName).append(" has logged on to server ").append(m_server.getAddress()).append(":").append(m_server.getPort()).append(" ").append(m_server.getServerBuildDescription()).append("(").append(m_server.getServerBuild()).append(")").ToString());
				System.String message = EMPTY_STRING;
				if (m_server.isMPXEnabled())
				{
					message = new java.lang.StringBuffer().append("MPX Enabled using profile: '").append(m_server.getCurrentMPXProfile().getName()).append("', event transmitter: '").append(m_server.getMPXTransmitterName()).append("'").ToString();
					logger.logMessage(message);
				}
				com.tormelin.CacheAgent ca = m_server.getCurrentCacheAgent();
				if (ca != null)
					logger.logMessage(new java.lang.StringBuffer().append("Client is connected to a cache agent at ").append(ca.getHostName()).append(":").append(ca.getPort()).ToString());
				else
					logger.logMessage("Client is not connected to a cache agent");
			}
			
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}

		/// <summary>
		/// Writes one log entry per MPX status event, naming the event kind and the server as
		/// address:port.
		/// </summary>
		public class MPXListener : com.tormelin.events.MPXStatusListener
		{
			private System.String getServerInfo(com.tormelin.events.MPXStatusEvent e)
			{
				// A null event or a missing server is logged as unknown server instead of failing.
				if (e == null || e.getServer() == null)
					return "unknown server";
				com.tormelin.Server server = e.getServer();
				return new java.lang.StringBuffer().append(server.getAddress()).append(":").append(server.getPort()).ToString();
			}

			public virtual void  enabled(com.tormelin.events.MPXStatusEvent e)
			{
				TormeLinLogger logger = TormeLinLogger.getDefaultLogger();
				logger.logMPXEvent(new java.lang.StringBuffer().append("TormeLinMPX: Enabled for ").append(getServerInfo(e)).ToString());
			}
			
			public virtual void  disabled(com.tormelin.events.MPXStatusEvent e)
			{
				TormeLinLogger logger = TormeLinLogger.getDefaultLogger();
				logger.logMPXEvent(new java.lang.StringBuffer().append("TormeLinMPX: Disabled for ").append(getServerInfo(e)).ToString());
			}
			
			public virtual void  offline(com.tormelin.events.MPXStatusEvent e)
			{
				TormeLinLogger logger = TormeLinLogger.getDefaultLogger();
				logger.logMPXEvent(new java.lang.StringBuffer().append("TormeLinMPX: Offline for ").append(getServerInfo(e)).ToString());
			}
			
			public virtual void  online(com.tormelin.events.MPXStatusEvent e)
			{
				TormeLinLogger logger = TormeLinLogger.getDefaultLogger();
				logger.logMPXEvent(new java.lang.StringBuffer().append("TormeLinMPX: Online for ").append(getServerInfo(e)).ToString());
			}
			
			public virtual void  exception(com.tormelin.events.MPXStatusEvent e)
			{
				TormeLinLogger logger = TormeLinLogger.getDefaultLogger();
				logger.logMPXEvent(new java.lang.StringBuffer().append("TormeLinMPX: server: ").append(getServerInfo(e)).append(" exception: ").append(e.getException().getMessage()).ToString());
			}

			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
	}
}
