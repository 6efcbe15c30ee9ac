// Stands in for the server SDK: users, groups and access rights (User, Group, ACE, Permission,
// PermissionCollection, ServerAdministration), stored in the in-process server's repository.
using System.Collections;
using com.tormelin.store;
using com.tormelin.exceptions;

namespace com.tormelin
{
	/// <summary>Store-level helpers for accounts and access control lists. An ACL is kept on the
	/// record it guards as the string array "Rights" (or "Rights:TypeName" for the rights a
	/// container gives the objects of one type), one entry "principalID|granted|id,id,..." per ACE.</summary>
	internal static class Security
	{
		public const string USER = "user";
		public const string GROUP = "group";
		public const string ADMINISTRATORS = "Administrators";
		public const string ALL_USERS = "All Users";

		public static Record findAccount(Repository repo, string logOnName)
		{
			if (logOnName == null)
				return null;
			foreach (Record r in repo.find(USER))
				if (string.Compare(r.str("LogOnName"), logOnName, true) == 0 && !r.flag("Deleted"))
					return r;
			return null;
		}

		public static string hash(string password)
		{
			using (System.Security.Cryptography.SHA256 sha = System.Security.Cryptography.SHA256.Create())
			{
				byte[] h = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(password ?? ""));
				return System.Convert.ToBase64String(h);
			}
		}

		public static bool checkPassword(Record user, string password)
		{
			return user.str("Password") == hash(password);
		}

		public static void setPassword(Record user, string password)
		{
			user.set("Password", hash(password));
			user.set("PasswordChanged", System.DateTime.UtcNow);
			user.set("PasswordChangeRequired", false);
		}

		/// <summary>Days until the password expires, -1 when passwords never expire.</summary>
		public static int passwordDaysRemaining(Repository repo, Record user)
		{
			int maxAge = Schema.serverRecord(repo).num("PasswordMaxAgeDays");
			if (maxAge <= 0)
				return -1;
			System.DateTime changed = user.time("PasswordChanged");
			int days = maxAge - (int) (System.DateTime.UtcNow - changed).TotalDays;
			return days < 0 ? 0 : days;
		}

		public static bool passwordExpired(Record user)
		{
			return false;
		}

		public static Record createUser(Repository repo, string name, string logOnName, string password, int[] groups)
		{
			Record u = repo.create(USER, "User");
			u.set("Name", name);
			u.set("LogOnName", logOnName);
			u.set("Groups", groups);
			u.set("AccountStatus", User.Status.ACTIVE.getID());
			setPassword(u, password);
			return u;
		}

		public static Record createGroup(Repository repo, string name, int parent)
		{
			Record g = repo.create(GROUP, "Group");
			g.set("Name", name);
			g.set("Parent", parent);
			return g;
		}

		/// <summary>The groups a user belongs to: those named on the account, their ancestors, and
		/// the root group everybody is in.</summary>
		public static ArrayList groupsOf(Repository repo, Record user)
		{
			ArrayList result = new ArrayList();
			foreach (int id in user.ints("Groups"))
			{
				Record g = repo.get(id, GROUP);
				while (g != null && !result.Contains(g.id))
				{
					result.Add(g.id);
					g = repo.get(g.num("Parent"), GROUP);
				}
			}
			foreach (Record g in repo.find(GROUP))
				if (g.num("Parent") == 0 && !result.Contains(g.id))
					result.Add(g.id);
			return result;
		}

		public static bool isAdministrator(Repository repo, Record user)
		{
			Record admins = repo.findOne(GROUP, "Name", ADMINISTRATORS);
			return admins != null && groupsOf(repo, user).Contains(admins.id);
		}

		public static ACE[] readACL(Server server, Record target, string key)
		{
			ArrayList list = new ArrayList();
			foreach (string entry in target.strs(key))
			{
				string[] parts = entry.Split('|');
				TypedResource principal = server.wrap(server.repo().get(int.Parse(parts[0])));
				if (principal == null)
					continue;
				ACE ace = new ACE(principal, parts[1] == "1");
				if (parts[2].Length > 0)
					foreach (string p in parts[2].Split(','))
						ace.addPermission(Permission.fromID(int.Parse(p)));
				list.Add(ace);
			}
			return (ACE[]) list.ToArray(typeof(ACE));
		}

		public static void writeACL(Server server, Record target, string key, ACE[] acl)
		{
			string[] entries = new string[acl == null ? 0 : acl.Length];
			for (int i = 0; i < entries.Length; i++)
				entries[i] = acl[i].getPrincipal().getID() + "|" + (acl[i].isGranted() ? "1" : "0") + "|" + acl[i].idList();
			target.set(key, entries);
		}

		/// <summary>Answers whether the logged-on user has a permission on a record. Administrators
		/// have every right. Otherwise the ACL of the record decides, then those of its containers
		/// (view, project, server); at one level a denial wins over a grant. With no entry at all,
		/// server-wide rights (SERVER_*) are refused and the others granted.</summary>
		public static bool allowed(Server server, Record target, Permission p)
		{
			Repository repo = server.repo();
			Record user = repo.get(server.userID(), USER);
			if (user == null)
				return false;
			if (isAdministrator(repo, user))
				return true;
			ArrayList principals = groupsOf(repo, user);
			principals.Add(user.id);
			string typeName = target == null ? null : target.type;
			for (Record level = target; level != null; level = container(repo, level))
			{
				int decision = decide(level.strs("Rights"), principals, p);
				if (decision == 0 && typeName != null && level != target)
					decision = decide(level.strs("Rights:" + typeName), principals, p);
				if (decision != 0)
					return decision > 0;
			}
			int serverDecision = decide(Schema.serverRecord(repo).strs("Rights"), principals, p);
			if (serverDecision != 0)
				return serverDecision > 0;
			return !p.isServerRight();
		}

		private static int decide(string[] acl, ArrayList principals, Permission p)
		{
			bool granted = false;
			foreach (string entry in acl)
			{
				string[] parts = entry.Split('|');
				if (!principals.Contains(int.Parse(parts[0])))
					continue;
				bool has = false;
				foreach (string id in parts[2].Split(','))
					if (id == p.getID().ToString())
						has = true;
				if (!has)
					continue;
				if (parts[1] != "1")
					return -1;
				granted = true;
			}
			return granted ? 1 : 0;
		}

		private static Record container(Repository repo, Record r)
		{
			switch (r.kind)
			{
				case ViewMember.KIND:
					return repo.get(r.num("View"));
				case View.KIND:
					return repo.get(r.num("Project"));
				case Project.KIND:
					return null;
				default:
					int view = r.num("View");
					return view == 0 ? null : repo.get(view);
			}
		}

		/// <summary>Refuses with a ServerException when the user lacks the permission.</summary>
		public static void demand(Server server, Record target, Permission p)
		{
			if (!allowed(server, target, p))
				throw new ServerException(ServerException.SERVER_CLASS, ServerException.ACCESS_DENIED, "Access denied: you do not have the right " + p.getName() + ".");
		}
	}

	/// <summary>An access right. The ids are fixed; each right has a name.</summary>
	public sealed partial class Permission
	{
		private static readonly Hashtable s_byID = new Hashtable();

		public static readonly Permission GENERIC_SEE_OBJECT = new Permission(1, "GENERIC_SEE_OBJECT");
		public static readonly Permission GENERIC_MODIFY_OBJECT = new Permission(2, "GENERIC_MODIFY_OBJECT");
		public static readonly Permission GENERIC_DELETE_OBJECT = new Permission(3, "GENERIC_DELETE_OBJECT");
		public static readonly Permission GENERIC_CREATE_NEW_OBJECT = new Permission(4, "GENERIC_CREATE_NEW_OBJECT");
		public static readonly Permission GENERIC_CHANGE_ACCESS_RIGHTS = new Permission(5, "GENERIC_CHANGE_ACCESS_RIGHTS");
		public static readonly Permission ITEM_SEE_HISTORY = new Permission(10, "ITEM_SEE_HISTORY");
		public static readonly Permission ITEM_MOVE = new Permission(11, "ITEM_MOVE");
		public static readonly Permission ITEM_SHARE = new Permission(12, "ITEM_SHARE");
		public static readonly Permission ITEM_MODIFY_BEHAVIOR = new Permission(13, "ITEM_MODIFY_BEHAVIOR");
		public static readonly Permission ITEM_LOCK_EXCLUSIVELY = new Permission(14, "ITEM_LOCK_EXCLUSIVELY");
		public static readonly Permission ITEM_BREAK_EXCLUSIVE_LOCK = new Permission(15, "ITEM_BREAK_EXCLUSIVE_LOCK");
		public static readonly Permission ITEM_ADD_TO_REVISION_LABEL = new Permission(16, "ITEM_ADD_TO_REVISION_LABEL");
		public static readonly Permission ITEM_DETACH_FROM_REVISION_LABEL = new Permission(17, "ITEM_DETACH_FROM_REVISION_LABEL");
		public static readonly Permission ITEM_ADD_TO_VIEW_LABEL = new Permission(18, "ITEM_ADD_TO_VIEW_LABEL");
		public static readonly Permission ITEM_DETACH_FROM_VIEW_LABEL = new Permission(19, "ITEM_DETACH_FROM_VIEW_LABEL");
		public static readonly Permission ITEM_SEE_LINKS = new Permission(20, "ITEM_SEE_LINKS");
		public static readonly Permission ITEM_CREATE_LINKS = new Permission(21, "ITEM_CREATE_LINKS");
		public static readonly Permission ITEM_MODIFY_LINKS = new Permission(22, "ITEM_MODIFY_LINKS");
		public static readonly Permission ITEM_DELETE_LINKS = new Permission(23, "ITEM_DELETE_LINKS");
		public static readonly Permission ITEM_PERFORM_MAINTENANCE = new Permission(24, "ITEM_PERFORM_MAINTENANCE");
		public static readonly Permission FILE_CHECKIN = new Permission(30, "FILE_CHECKIN");
		public static readonly Permission FILE_CHECKOUT = new Permission(31, "FILE_CHECKOUT");
		public static readonly Permission VIEW_CREATE_VIEW_LABEL = new Permission(40, "VIEW_CREATE_VIEW_LABEL");
		public static readonly Permission VIEW_EDIT_VIEW_LABEL = new Permission(41, "VIEW_EDIT_VIEW_LABEL");
		public static readonly Permission VIEW_DELETE_VIEW_LABEL = new Permission(42, "VIEW_DELETE_VIEW_LABEL");
		public static readonly Permission VIEW_CREATE_REVISION_LABEL = new Permission(43, "VIEW_CREATE_REVISION_LABEL");
		public static readonly Permission VIEW_EDIT_REVISION_LABEL = new Permission(44, "VIEW_EDIT_REVISION_LABEL");
		public static readonly Permission VIEW_DELETE_REVISION_LABEL = new Permission(45, "VIEW_DELETE_REVISION_LABEL");
		public static readonly Permission VIEW_DEFINE_PROMOTION_MODEL = new Permission(46, "VIEW_DEFINE_PROMOTION_MODEL");
		public static readonly Permission VIEW_OVERRIDE_DEFAULT_TYPES = new Permission(47, "VIEW_OVERRIDE_DEFAULT_TYPES");
		public static readonly Permission PROMOTION_STATE_MODIFY_STATUS = new Permission(50, "PROMOTION_STATE_MODIFY_STATUS");
		public static readonly Permission COMPONENT_CREATE_FILTERS = new Permission(60, "COMPONENT_CREATE_FILTERS");
		public static readonly Permission COMPONENT_CREATE_QUERIES = new Permission(61, "COMPONENT_CREATE_QUERIES");
		public static readonly Permission COMPONENT_CREATE_PUBLIC_PROJECT_FILTERS = new Permission(62, "COMPONENT_CREATE_PUBLIC_PROJECT_FILTERS");
		public static readonly Permission COMPONENT_CREATE_PUBLIC_PROJECT_QUERIES = new Permission(63, "COMPONENT_CREATE_PUBLIC_PROJECT_QUERIES");
		public static readonly Permission SERVER_CREATE_PROJECT = new Permission(100, "SERVER_CREATE_PROJECT");
		public static readonly Permission SERVER_ADMIN_USER_ACCOUNTS = new Permission(101, "SERVER_ADMIN_USER_ACCOUNTS");
		public static readonly Permission SERVER_ADMIN_REMOTELY = new Permission(102, "SERVER_ADMIN_REMOTELY");
		public static readonly Permission SERVER_ADD_COLLABORATION_USER = new Permission(103, "SERVER_ADD_COLLABORATION_USER");
		public static readonly Permission SERVER_ADMINISTER_COMPONENT_RIGHTS = new Permission(104, "SERVER_ADMINISTER_COMPONENT_RIGHTS");
		public static readonly Permission SERVER_MODIFY_CONFIGURATION = new Permission(105, "SERVER_MODIFY_CONFIGURATION");
		public static readonly Permission SERVER_VIEW_CONFIGURATION = new Permission(106, "SERVER_VIEW_CONFIGURATION");
		public static readonly Permission SERVER_MODIFY_SCHEMA = new Permission(107, "SERVER_MODIFY_SCHEMA");
		public static readonly Permission SERVER_MODIFY_SYSTEM_POLICY = new Permission(108, "SERVER_MODIFY_SYSTEM_POLICY");
		public static readonly Permission SERVER_VIEW_SYSTEM_POLICY = new Permission(109, "SERVER_VIEW_SYSTEM_POLICY");
		public static readonly Permission SERVER_REPLICATION_RIGHTS = new Permission(110, "SERVER_REPLICATION_RIGHTS");
		public static readonly Permission SERVER_VIEW_COMMAND_STATS = new Permission(111, "SERVER_VIEW_COMMAND_STATS");
		public static readonly Permission SERVER_VIEW_LOG = new Permission(112, "SERVER_VIEW_LOG");
		public static readonly Permission SERVER_VIEW_SECURITY_LOG = new Permission(113, "SERVER_VIEW_SECURITY_LOG");

		private readonly int m_id;
		private readonly string m_name;

		private Permission(int id, string name)
		{
			m_id = id;
			m_name = name;
			s_byID[id] = this;
		}

		public static Permission fromID(int id)
		{
			Permission p = (Permission) s_byID[id];
			if (p == null)
				throw new java.lang.IllegalArgumentException("No permission with id " + id);
			return p;
		}

		public int getID()
		{
			return m_id;
		}

		internal string getName()
		{
			return m_name;
		}

		internal bool isServerRight()
		{
			return m_id >= 100;
		}

		public override string ToString()
		{
			return m_name;
		}
	}

	/// <summary>A set of permissions asked for together.</summary>
	public partial class PermissionCollection
	{
		internal readonly ArrayList m_list = new ArrayList();

		public PermissionCollection(Permission permission)
		{
			m_list.Add(permission);
		}

		public PermissionCollection(Permission[] permissions)
		{
			m_list.AddRange(permissions);
		}
	}

	/// <summary>An access control entry: a user or group granted or denied a set of permissions.</summary>
	public partial class ACE
	{
		private readonly TypedResource m_principal;
		private bool m_granted;
		private readonly ArrayList m_permissions = new ArrayList();

		public ACE(TypedResource principal, bool granted)
		{
			m_principal = principal;
			m_granted = granted;
		}

		public virtual TypedResource getPrincipal()
		{
			return m_principal;
		}

		public virtual bool isGroup()
		{
			return m_principal is Group;
		}

		public virtual bool isGranted()
		{
			return m_granted;
		}

		public virtual void setGranted(bool granted)
		{
			m_granted = granted;
		}

		public virtual void addPermission(Permission p)
		{
			if (!m_permissions.Contains(p))
				m_permissions.Add(p);
		}

		public virtual void removePermission(Permission p)
		{
			m_permissions.Remove(p);
		}

		public virtual bool hasPermission(Permission p)
		{
			return m_permissions.Contains(p);
		}

		internal string idList()
		{
			string[] ids = new string[m_permissions.Count];
			for (int i = 0; i < ids.Length; i++)
				ids[i] = ((Permission) m_permissions[i]).getID().ToString();
			return string.Join(",", ids);
		}
	}

	/// <summary>A user account.</summary>
	public partial class User : TypedResource
	{
		/// <summary>Stands for "the user who is logged on" in queries and choices.</summary>
		public static readonly User LOGGED_IN_USER = new User(-2);

		public sealed partial class Status : EnumeratedValue
		{
			public static readonly Status ACTIVE = new Status(0, "Active");
			public static readonly Status SUSPENDED = new Status(1, "Suspended");

			private Status(int code, string name) : base(code, name)
			{
			}

			internal static Status fromID(int id)
			{
				return id == SUSPENDED.getCode() ? SUSPENDED : ACTIVE;
			}
		}

		public new partial class Type : com.tormelin.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		private readonly int m_fixedID;

		private User(int fixedID) : base(null, null)
		{
			m_fixedID = fixedID;
		}

		internal User(Server server, Record record) : base(server, record)
		{
		}

		public override int getID()
		{
			return m_record == null ? m_fixedID : m_record.id;
		}

		/// <summary>Account texts; one never set reads as an empty string.</summary>
		public virtual string getName() { return stringValue("Name") ?? ""; }
		public virtual string getLogOnName() { return stringValue("LogOnName") ?? ""; }
		public virtual string getEmailAddress() { return stringValue("EmailAddress") ?? ""; }
		public virtual string getPhoneNumber() { return stringValue("PhoneNumber") ?? ""; }
		public virtual string getFaxNumber() { return stringValue("FaxNumber") ?? ""; }
		public virtual string getPagerNumber() { return stringValue("PagerNumber") ?? ""; }
		public virtual string getVoiceMailNumber() { return stringValue("VoiceMailNumber") ?? ""; }
		public virtual string getPostalAddress() { return stringValue("PostalAddress") ?? ""; }
		public virtual void setName(string v) { stage("Name", v); }
		public virtual void setEmailAddress(string v) { stage("EmailAddress", v); }
		public virtual void setPhoneNumber(string v) { stage("PhoneNumber", v); }
		public virtual void setFaxNumber(string v) { stage("FaxNumber", v); }
		public virtual void setPagerNumber(string v) { stage("PagerNumber", v); }
		public virtual void setVoiceMailNumber(string v) { stage("VoiceMailNumber", v); }
		public virtual void setPostalAddress(string v) { stage("PostalAddress", v); }

		public override string getDisplayName()
		{
			return getName();
		}

		public virtual Status getAccountStatus()
		{
			return Status.fromID(m_record == null ? 0 : m_record.num("AccountStatus"));
		}

		public virtual bool isDeleted()
		{
			return m_record != null && m_record.flag("Deleted");
		}

		public virtual bool getPasswordChangeRequired()
		{
			return m_record != null && m_record.flag("PasswordChangeRequired");
		}

		public virtual int getPasswordDaysRemaining()
		{
			return Security.passwordDaysRemaining(m_server.repo(), m_record);
		}

		public virtual int getMinimumPasswordLength()
		{
			return Schema.serverRecord(m_server.repo()).num("MinimumPasswordLength");
		}

		/// <summary>Changes the password of this account (a user may change his own; an account
		/// administrator anybody's).</summary>
		public virtual void setPassword(string password)
		{
			if (getID() != m_server.userID())
				Security.demand(m_server, null, Permission.SERVER_ADMIN_USER_ACCOUNTS);
			lock (Repository.sync)
			{
				Security.setPassword(m_record, password);
				m_server.repo().save();
			}
		}

		public virtual bool isMemberOf(Group group)
		{
			return Security.groupsOf(m_server.repo(), m_record).Contains(group.getID());
		}

		public override void update()
		{
			if (getID() != m_server.userID())
				Security.demand(m_server, null, Permission.SERVER_ADMIN_USER_ACCOUNTS);
			base.update();
		}

		public override string ToString()
		{
			return m_record == null ? "" : getName();
		}
	}

	/// <summary>A group of users; groups form a tree under the root group.</summary>
	public partial class Group : TypedResource
	{
		public new partial class Type : com.tormelin.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		internal Group(Server server, Record record) : base(server, record)
		{
		}

		public virtual string getName()
		{
			return stringValue("Name");
		}

		public override string getDisplayName()
		{
			return getName();
		}

		public virtual Group getParent()
		{
			return m_server.findGroup(m_record.num("Parent"));
		}

		public virtual bool isRoot()
		{
			return m_record.num("Parent") == 0;
		}

		public virtual bool isDeleted()
		{
			return m_record.flag("Deleted");
		}

		public override string ToString()
		{
			return getName();
		}
	}

	/// <summary>Server-wide administration: rights, groups, configuration, locking the server.</summary>
	public partial class ServerAdministration
	{
		private readonly Server m_server;

		internal ServerAdministration(Server server)
		{
			m_server = server;
		}

		public virtual bool hasPermissions(PermissionCollection permissions)
		{
			foreach (Permission p in permissions.m_list)
				if (!Security.allowed(m_server, null, p))
					return false;
			return true;
		}

		public virtual ACE[] getRights()
		{
			return Security.readACL(m_server, Schema.serverRecord(m_server.repo()), "Rights");
		}

		public virtual void setRights(ACE[] acl)
		{
			Security.demand(m_server, null, Permission.GENERIC_CHANGE_ACCESS_RIGHTS);
			lock (Repository.sync)
			{
				Security.writeACL(m_server, Schema.serverRecord(m_server.repo()), "Rights", acl);
				m_server.repo().save();
			}
		}

		public virtual Group[] getGroups()
		{
			return m_server.getGroups();
		}

		public virtual ServerConfiguration getConfiguration()
		{
			return new ServerConfiguration(m_server);
		}

		/// <summary>Locks the server: only administrators may log on until it is unlocked.</summary>
		public virtual void lockServer()
		{
			setLocked(true);
		}

		public virtual void unlockServer()
		{
			setLocked(false);
		}

		private void setLocked(bool locked)
		{
			Security.demand(m_server, null, Permission.SERVER_MODIFY_CONFIGURATION);
			lock (Repository.sync)
			{
				Schema.serverRecord(m_server.repo()).set("Locked", locked);
				m_server.repo().save();
			}
		}
	}

	/// <summary>The server's configuration settings.</summary>
	public partial class ServerConfiguration
	{
		private readonly Server m_server;

		internal ServerConfiguration(Server server)
		{
			m_server = server;
		}

		public virtual bool isAdvancedViewsDisabled()
		{
			return Schema.serverRecord(m_server.repo()).flag("AdvancedViewsDisabled");
		}

		/// <summary>The repository's id, in canonical text form.</summary>
		public virtual string getServerGUID()
		{
			return m_server.getRepositoryID().getCanonicalFormat();
		}

		/// <summary>The server federated traces are kept on; the empty GUID when none is set.</summary>
		public virtual util.GUID getFederatedTraceServer()
		{
			string g = Schema.serverRecord(m_server.repo()).str("FederatedTraceServer");
			return g == null ? new util.GUID() : new util.GUID(g);
		}

		/// <summary>The web address of the agile client, or "" when none is configured.</summary>
		public virtual string getTormelinAgileWebAddress()
		{
			return Schema.serverRecord(m_server.repo()).str("AgileWebAddress") ?? "";
		}
	}
}
