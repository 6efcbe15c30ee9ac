// Stands in for the server SDK: com.tormelin.View, ViewConfiguration and Project. A project is a
// record of kind "project" with its root view; a view is a record of kind "view" (parent view,
// root folder, configuration, kind of child view, default working folder).
using System.Collections;
using com.tormelin.store;
using com.tormelin.exceptions;

namespace com.tormelin
{
	/// <summary>Store-level helpers for labels and promotion states, which view configurations
	/// select revisions by. A label is a record of kind "label" (values View, Name, Time, ...); its
	/// attachments are the int[] "Attached" of (object id, revision number) pairs. A promotion
	/// state is a record of kind "promotionstate" whose "Label" names the label it stands for.</summary>
	internal static class Labels
	{
		public const string LABEL = "label";
		public const string PROMOTION_STATE = "promotionstate";

		public static int attachedRevision(Record label, int objectID)
		{
			int[] a = label.ints("Attached");
			for (int i = 0; i + 1 < a.Length; i += 2)
				if (a[i] == objectID)
					return a[i + 1];
			return 0;
		}

		public static void attach(Record label, int objectID, int revision)
		{
			ArrayList list = new ArrayList();
			int[] a = label.ints("Attached");
			for (int i = 0; i + 1 < a.Length; i += 2)
				if (a[i] != objectID)
				{
					list.Add(a[i]);
					list.Add(a[i + 1]);
				}
			list.Add(objectID);
			list.Add(revision);
			label.set("Attached", (int[]) list.ToArray(typeof(int)));
		}

		public static void detach(Record label, int objectID)
		{
			ArrayList list = new ArrayList();
			int[] a = label.ints("Attached");
			for (int i = 0; i + 1 < a.Length; i += 2)
				if (a[i] != objectID)
				{
					list.Add(a[i]);
					list.Add(a[i + 1]);
				}
			label.set("Attached", (int[]) list.ToArray(typeof(int)));
		}
	}

	/// <summary>Which revisions a view (or a pinned item) shows: the tip, those at a time, those
	/// a label holds, or those of a promotion state's label.</summary>
	public partial class ViewConfiguration
	{
		internal const int TIP = 0, TIME = 1, LABEL = 2, STATE = 3;

		internal readonly int m_kind;
		internal readonly System.DateTime m_time;
		internal readonly int m_id;
		internal Server m_server;

		internal ViewConfiguration(int kind, System.DateTime time, int id, Server server)
		{
			m_kind = kind;
			m_time = time;
			m_id = id;
			m_server = server;
		}

		public static ViewConfiguration createTip()
		{
			return new ViewConfiguration(TIP, System.DateTime.MinValue, 0, null);
		}

		/// <summary>The revisions current at a time (DateTime.CURRENT_SERVER_TIME: now).</summary>
		public static ViewConfiguration createFrom(util.DateTime time)
		{
			System.DateTime t = time == null || time.Equals(util.DateTime.CURRENT_SERVER_TIME) ? System.DateTime.UtcNow : time.toSystem();
			return new ViewConfiguration(TIME, t, 0, null);
		}

		public virtual bool isTip() { return m_kind == TIP; }
		public virtual bool isTimeBased() { return m_kind == TIME; }
		public virtual bool isLabelBased() { return m_kind == LABEL; }
		public virtual bool isPromotionStateBased() { return m_kind == STATE; }

		public virtual util.DateTime getTime()
		{
			return m_kind == TIME ? new util.DateTime(m_time) : null;
		}

		/// <summary>The stored form ("tip", "time:ticks", "label:id", "state:id").</summary>
		internal string encode()
		{
			switch (m_kind)
			{
				case TIME: return "time:" + m_time.Ticks;
				case LABEL: return "label:" + m_id;
				case STATE: return "state:" + m_id;
				default: return "tip";
			}
		}

		internal static ViewConfiguration decode(string text, Server server)
		{
			if (text == null || text == "tip")
				return createTip();
			string[] parts = text.Split(':');
			switch (parts[0])
			{
				case "time": return new ViewConfiguration(TIME, new System.DateTime(long.Parse(parts[1]), System.DateTimeKind.Utc), 0, server);
				case "label": return new ViewConfiguration(LABEL, System.DateTime.MinValue, int.Parse(parts[1]), server);
				case "state": return new ViewConfiguration(STATE, System.DateTime.MinValue, int.Parse(parts[1]), server);
				default: return createTip();
			}
		}

		/// <summary>The revision of an object this configuration selects; null when it selects none.</summary>
		internal Hashtable select(Repository repo, Record obj)
		{
			switch (m_kind)
			{
				case TIME:
					return View.revisionAt(obj, m_time);
				case LABEL:
				case STATE:
					Record state = m_kind == STATE ? repo.get(m_id) : null;
					// A promotion state with no label stands for the current revisions.
					if (state != null && state.num("Label") == 0)
						return obj.values;
					Record label = repo.get(m_kind == LABEL ? m_id : state == null ? 0 : state.num("Label"));
					if (label == null)
						return null;
					int rev = Labels.attachedRevision(label, obj.id);
					if (rev == 0)
						rev = Labels.attachedRevision(label, obj.num(ViewMember.ROOT, obj.id));
					return rev == 0 ? null : obj.revision(rev);
				default:
					return obj.values;
			}
		}

		public override bool Equals(object obj)
		{
			ViewConfiguration o = obj as ViewConfiguration;
			return o != null && o.m_kind == m_kind && o.m_time == m_time && o.m_id == m_id;
		}

		public override int GetHashCode()
		{
			return m_kind * 31 + m_id;
		}
	}

	public partial class View : TypedResource
	{
		internal const string KIND = "view";

		public new partial class Type : com.tormelin.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		// A new view (stored by update()).
		private readonly View m_newParent;
		private readonly bool m_newReference;
		private readonly bool m_newReadOnly;
		private readonly Folder m_newFolder;
		private readonly ViewConfiguration m_newConfig;
		private readonly bool m_newFloating;
		private readonly string m_newBranch;
		private readonly TypeCollection m_newTypes;
		private string m_alternatePath;
		private bool m_alternateSet;
		private StatusMethod m_statusMethod;

		/// <summary>Set for a view looked at in another configuration than its own.</summary>
		private readonly ViewConfiguration m_configOverride;

		internal View(Server server, Record record) : base(server, record)
		{
		}

		/// <summary>The same view as it was at a configuration (a label, time or promotion
		/// state): its items show the revisions that configuration selects.</summary>
		public View(View view, ViewConfiguration configuration) : base(view.getServer(), view.m_record)
		{
			m_configOverride = configuration;
			// A time before the view's root folder was made is refused: the view did not exist.
			Record root = repo().get(m_record.num("RootFolder"), ViewMember.KIND);
			if (configuration.isTimeBased() && root != null && revisionValues(root, repo().get(root.num("Object"))) == null)
				throw new ServerException(ServerException.SERVER_CLASS, ServerException.NOT_FOUND, "The view " + getName() + " did not exist at " + configuration.getTime() + ".");
		}

		/// <summary>The SDK object for a member record as this view shows it.</summary>
		internal TypedResource wrapMember(Record member)
		{
			if (member == null)
				return null;
			if (m_configOverride == null)
				return m_server.wrap(member);
			ViewMember vm = (ViewMember) Factories.create(m_server, member);
			vm.m_boundView = this;
			return vm;
		}

		/// <summary>A new child view of <paramref name="parent"/>: a reference view (sharing the
		/// parent's items from <paramref name="folder"/>, read-only when asked) when
		/// <paramref name="reference"/>, else a blank view with a new root folder.</summary>
		public View(View parent, bool reference, bool readOnly, string name, string description, Folder folder, string path, ViewConfiguration configuration, bool floating) : base(parent.getServer(), null)
		{
			m_newParent = parent;
			m_newReference = reference;
			m_newReadOnly = readOnly;
			m_newFolder = folder;
			m_newConfig = configuration ?? ViewConfiguration.createTip();
			m_newFloating = floating;
			m_newBranch = reference ? "reference" : "blank";
			stage("Name", name);
			stage("Description", description);
			stage("DefaultPath", path);
		}

		private View(View parent, string branch, string name, string description, Folder folder, string path, ViewConfiguration configuration, bool floating, TypeCollection types) : base(parent.getServer(), null)
		{
			m_newParent = parent;
			m_newFolder = folder;
			m_newConfig = configuration ?? ViewConfiguration.createTip();
			m_newFloating = floating;
			m_newBranch = branch;
			m_newTypes = types;
			stage("Name", name);
			stage("Description", description);
			stage("DefaultPath", path);
		}

		internal override string typeName()
		{
			return "View";
		}

		// ---- identity ----

		public virtual int getViewID()
		{
			return getID();
		}

		public virtual string getName()
		{
			return stringValue("Name");
		}

		public override string getDisplayName()
		{
			return getName();
		}

		public virtual string getDescription()
		{
			return stringValue("Description");
		}

		/// <summary>The view's name with its ancestors', separated by '\'.</summary>
		public virtual string getFullName()
		{
			string name = getName();
			for (View v = getParentView(); v != null; v = v.getParentView())
				name = v.getName() + "\\" + name;
			return name;
		}

		private Project m_project;

		/// <summary>The view's project (kept, so a view read before its server disconnects still
		/// gives it).</summary>
		public virtual Project getProject()
		{
			if (m_project == null || m_server.isConnected())
				m_project = (Project) m_server.wrap(repo().get(m_record.num("Project")));
			return m_project;
		}

		public virtual View getParentView()
		{
			if (m_record == null)
				return m_newParent;
			int parent = m_record.num("Parent");
			return parent == 0 ? null : (View) m_server.wrap(repo().get(parent));
		}

		public virtual View[] getDerivedViews()
		{
			ArrayList list = new ArrayList();
			foreach (Record r in repo().find(KIND, "Parent", getID()))
				if (!r.flag("Deleted") && Security.allowed(m_server, r, Permission.GENERIC_SEE_OBJECT))
					list.Add(r);
			return (View[]) m_server.wrapAll(list, typeof(View));
		}

		public virtual Folder getRootFolder()
		{
			return (Folder) wrapMember(repo().get(m_record.num("RootFolder"), ViewMember.KIND));
		}

		public virtual bool isRoot() { return m_record != null && m_record.num("Parent") == 0; }
		public virtual bool isReference() { return branch() == "reference"; }
		public virtual bool isBranch() { return branch() == "all" || branch() == "float"; }
		public virtual bool isBranchAll() { return isBranch(); }
		public virtual bool isBranchNone() { return branch() == "none"; }
		public virtual bool isBranchOnShare() { return isBranch(); }
		public virtual bool isNonDerived() { return branch() == "blank"; }
		public virtual bool isReadOnly() { return m_record != null && m_record.flag("ReadOnly"); }
		public virtual bool isDeleted() { return m_record != null && m_record.flag("Deleted"); }

		private string branch()
		{
			return m_record == null ? m_newBranch : m_record.str("Branch");
		}

		public virtual bool isAccessible()
		{
			return !isDeleted() && Security.allowed(m_server, m_record, Permission.GENERIC_SEE_OBJECT);
		}

		/// <summary>Design data (labels, promotion model) may change in a writable view.</summary>
		public virtual bool canModifyDesignData()
		{
			return !isReadOnly() && Security.allowed(m_server, m_record, Permission.GENERIC_MODIFY_OBJECT);
		}

		public virtual ViewConfiguration getConfiguration()
		{
			if (m_record == null)
				return m_newConfig;
			if (m_configOverride != null)
				return m_configOverride;
			ViewConfiguration c = ViewConfiguration.decode(m_record.str("Config"), m_server);
			c.m_server = m_server;
			return c;
		}

		/// <summary>The configuration the view was made from (for child views made from a label,
		/// time or promotion state).</summary>
		public virtual ViewConfiguration getBaseConfiguration()
		{
			ViewConfiguration c = ViewConfiguration.decode(m_record.str("BaseConfig") ?? m_record.str("Config"), m_server);
			c.m_server = m_server;
			return c;
		}

		// ---- working folder ----

		/// <summary>The view's default working folder (its root folder's).</summary>
		public virtual string getDefaultPath()
		{
			if (m_record == null)
				return stringValue("DefaultPath");
			return getRootFolder().getDefaultPathFragment();
		}

		public virtual void setDefaultPath(string path)
		{
			if (m_record == null)
				stage("DefaultPath", path);
			else
				getRootFolder().setDefaultPathFragment(path);
		}

		/// <summary>The working folder this workstation uses instead of the default one, or null.</summary>
		public virtual string getAlternatePath()
		{
			if (m_alternateSet)
				return m_alternatePath;
			return TormeLinClientOptions.getDefault().viewAlternatePath(this);
		}

		public virtual void setAlternatePath(string path)
		{
			m_alternatePath = path;
			m_alternateSet = true;
		}

		/// <summary>The view's working folder: the alternate one when set, else the default.</summary>
		public virtual string getPath()
		{
			string alt = getAlternatePath();
			return alt != null && alt.Length > 0 ? alt : getDefaultPath();
		}

		public virtual StatusMethod getStatusMethodOverride()
		{
			if (m_statusMethod != null)
				return m_statusMethod;
			return TormeLinClientOptions.getDefault().viewStatusMethodOverride(this);
		}

		public virtual void setStatusMethodOverride(StatusMethod method)
		{
			m_statusMethod = method;
		}

		/// <summary>Where the working files' recorded revisions are kept for this view.</summary>
		public virtual FileBasedStatusManager getFileStatusManager()
		{
			StatusMethod m = getStatusMethodOverride();
			if (m == null || m.Equals(StatusMethod.DEFAULT))
				m = StatusMethod.getDefaultStatusMethod();
			return new FileBasedStatusManager(m);
		}

		// ---- members ----

		/// <summary>The revision a member of this view shows: its pinned revision, else the one the
		/// view's configuration selects.</summary>
		internal Hashtable revisionValues(Record member, Record obj)
		{
			int pinned = member.num("Pinned");
			if (pinned > 0)
				return obj.revision(pinned) ?? obj.values;
			return getConfiguration().select(repo(), obj);
		}

		internal Hashtable revisionFor(Record obj, ViewConfiguration configuration)
		{
			return configuration.select(repo(), obj);
		}

		/// <summary>The last revision made at or before a time.</summary>
		internal static Hashtable revisionAt(Record obj, System.DateTime time)
		{
			Hashtable found = null;
			if (obj.revisions != null)
				foreach (Hashtable r in obj.revisions)
				{
					object t = r[Repository.MODIFIED_TIME];
					if (t is System.DateTime && (System.DateTime) t <= time)
						found = r;
				}
			return found;
		}

		/// <summary>True when a member record belongs to what this view shows now.</summary>
		internal virtual bool isVisible(Record member)
		{
			if (member.num("View") != getID())
				return false;
			ViewConfiguration c = getConfiguration();
			if (c.isTip())
				return !member.flag("Deleted") && parentsVisible(member);
			Record obj = repo().get(member.num("Object"));
			if (obj == null || revisionValues(member, obj) == null)
				return false;
			if (c.isTimeBased() && member.flag("Deleted") && member.time("DeletedTime") <= c.m_time)
				return false;
			return true;
		}

		/// <summary>The member records that may be a folder's children in this view (isVisible
		/// decides which are).</summary>
		internal virtual ArrayList children(Folder folder)
		{
			return repo().find(ViewMember.KIND, "Parent", folder.getID());
		}

		private bool parentsVisible(Record member)
		{
			Repository r = repo();
			Record m = member;
			for (int depth = 0; m != null && depth < 1000; depth++)
			{
				int parent = m.num("Parent");
				if (parent == 0)
					return true;
				m = r.get(parent);
				if (m == null || m.flag("Deleted"))
					return false;
			}
			return false;
		}

		/// <summary>Every member of a type this view shows.</summary>
		public virtual ViewMemberCollection getViewMembers(com.tormelin.Type type)
		{
			ViewMemberCollection result = new ViewMemberCollection();
			string name = type.getName();
			foreach (Record m in repo().find(ViewMember.KIND, "View", getID()))
				if (Schema.isA(repo(), m.type, name) && isVisible(m) && Security.allowed(m_server, m, Permission.GENERIC_SEE_OBJECT))
					result.add(wrapMember(m));
			return result;
		}

		/// <summary>The member with that item id in this view, or null.</summary>
		public virtual ViewMember findViewMember(com.tormelin.Type type, int itemID)
		{
			Record m = repo().get(itemID, ViewMember.KIND);
			if (m == null || m.num("View") != getID() || !isVisible(m) || (type != null && !Schema.isA(repo(), m.type, type.getName())))
				return null;
			return (ViewMember) wrapMember(m);
		}

		public virtual Item findItem(Item.Type type, int itemID)
		{
			return findViewMember(type, itemID) as Item;
		}

		/// <summary>The member with that item id even when the view does not show it (deleted or
		/// outside the configuration), or null when it never was in this view.</summary>
		public virtual Item getDisembodiedItem(Item.Type type, int itemID)
		{
			Record m = repo().get(itemID, ViewMember.KIND);
			if (m == null || m.num("View") != getID())
				return null;
			return wrapMember(m) as Item;
		}

		/// <summary>Items of a type changed since the logged-on user last read them and naming him
		/// in their notification list.</summary>
		/// <summary>The unread items of a type whose notification list holds the user and that
		/// were not yet handed out to the user at their current revision; each is handed out once
		/// (recorded on its member as "Notified" user/revision pairs) until it changes again.</summary>
		public virtual ViewMemberCollection getNewNotificationItems(com.tormelin.Type type)
		{
			ViewMemberCollection result = newNotificationItems(type);
			lock (Repository.sync)
			{
				int me = m_server.userID();
				foreach (ViewMember vm in result.toList())
				{
					int[] pairs = vm.m_record.ints("Notified");
					ArrayList kept = new ArrayList();
					for (int i = 0; i + 1 < pairs.Length; i += 2)
						if (pairs[i] != me)
						{
							kept.Add(pairs[i]);
							kept.Add(pairs[i + 1]);
						}
					kept.Add(me);
					kept.Add(vm.getRevisionNumber());
					vm.m_record.set("Notified", (int[]) kept.ToArray(typeof(int)));
				}
				if (result.size() > 0)
					repo().save();
			}
			return result;
		}

		public virtual bool hasNewNotificationItems(com.tormelin.Type type)
		{
			return newNotificationItems(type).size() > 0;
		}

		private ViewMemberCollection newNotificationItems(com.tormelin.Type type)
		{
			ViewMemberCollection result = new ViewMemberCollection();
			int me = m_server.userID();
			foreach (ViewMember vm in getViewMembers(type).toList())
			{
				object ids = vm.raw("NotificationIDs");
				if (!ViewMember.contains(EnumeratedProperty.codes(ids), me) || !vm.isUnread())
					continue;
				int[] pairs = vm.m_record.ints("Notified");
				bool handedOut = false;
				for (int i = 0; i + 1 < pairs.Length; i += 2)
					if (pairs[i] == me && pairs[i + 1] == vm.getRevisionNumber())
						handedOut = true;
				if (!handedOut)
					result.add(vm);
			}
			return result;
		}

		public virtual CheckinManager createCheckinManager()
		{
			return new CheckinManager(this);
		}

		public virtual CheckinManager createCheckinManager(CheckinOptions options)
		{
			return new CheckinManager(this, options);
		}

		public virtual CheckoutManager createCheckoutManager()
		{
			return new CheckoutManager(this);
		}

		public virtual CheckoutManager createCheckoutManager(CheckoutOptions options)
		{
			return new CheckoutManager(this, options);
		}

		// ---- rights ----

		public virtual ACE[] getRights()
		{
			return Security.readACL(m_server, m_record, "Rights");
		}

		public virtual ACE[] getRights(com.tormelin.Type type)
		{
			return Security.readACL(m_server, m_record, "Rights:" + type.getName());
		}

		public virtual void setRights(ACE[] acl)
		{
			writeRights("Rights", acl);
		}

		public virtual void setRights(com.tormelin.Type type, ACE[] acl)
		{
			writeRights("Rights:" + type.getName(), acl);
		}

		private void writeRights(string key, ACE[] acl)
		{
			Security.demand(m_server, m_record, Permission.GENERIC_CHANGE_ACCESS_RIGHTS);
			lock (Repository.sync)
			{
				Security.writeACL(m_server, m_record, key, acl);
				repo().save();
			}
		}

		// ---- refresh ----

		/// <summary>Whether the view itself changed since this connection last read it.</summary>
		public virtual bool isRefreshRequired() { return m_server.changedSince("view:" + m_record.id, viewSignature()); }
		/// <summary>Whether a folder of the view was added, changed, moved or removed since the
		/// folders were last read.</summary>
		public virtual bool isRefreshFoldersRequired() { return m_server.changedSince("folders:" + m_record.id, foldersSignature()); }
		public virtual void refresh() { m_server.markRead("view:" + m_record.id, viewSignature()); refreshFolders(); }
		public virtual void refreshFolders() { m_server.markRead("folders:" + m_record.id, foldersSignature()); }

		private long viewSignature()
		{
			return Server.signature(repo(), new Record[] { m_record });
		}

		private long foldersSignature()
		{
			ArrayList folders = new ArrayList();
			foreach (Record m in repo().find(ViewMember.KIND, "View", m_record.id))
				if (Schema.isA(repo(), m.type, "Folder"))
					folders.Add(m);
			return Server.signature(repo(), folders);
		}

		// ---- child views ----

		public virtual View createChildViewShareNoItems(string name, string description, Folder folder, string path, ViewConfiguration configuration, bool floating)
		{
			return new View(this, floating ? "float" : "all", name, description, folder, path, configuration, floating, new TypeCollection(new com.tormelin.Type[] { m_server.getTypes().FOLDER }));
		}

		public virtual View createChildViewShareTheseItems(string name, string description, Folder folder, string path, ViewConfiguration configuration, bool floating, TypeCollection types)
		{
			return new View(this, floating ? "float" : "all", name, description, folder, path, configuration, floating, types);
		}

		/// <summary>Stores changes, or creates the view when new.</summary>
		public override void update()
		{
			if (m_record != null)
			{
				if (m_alternateSet)
				{
					TormeLinClientOptions.getDefault().setViewAlternatePath(this, m_alternatePath);
					m_alternateSet = false;
				}
				getRootFolder().update();
				if (isDirty())
					base.update();
				return;
			}
			create();
		}

		private void create()
		{
			View parent = m_newParent;
			Security.demand(m_server, parent.m_record, Permission.GENERIC_CREATE_NEW_OBJECT);
			lock (Repository.sync)
			{
				Repository r = repo();
				Record v = r.create(KIND, "View");
				v.set("Project", parent.m_record.num("Project"));
				v.set("Parent", parent.getID());
				v.set("Branch", m_newBranch);
				v.set("ReadOnly", m_newReadOnly);
				v.set("CreatedTime", System.DateTime.UtcNow);
				v.set("CreatedUserID", m_server.userID());
				v.set("BaseConfig", m_newConfig.encode());
				v.set("Config", m_newReadOnly ? m_newConfig.encode() : "tip");
				m_record = v;
				commitPending(v);
				m_server.adopt(v, this);
				if (m_newBranch == "blank" || m_newFolder == null || m_newFolder.isNew())
				{
					Folder root = m_newFolder;
					string rootName = root == null ? stringValue("Name") : root.getName();
					Record rootMember = Folder.createRoot(m_server, v, rootName ?? stringValue("Name"), stringValue("DefaultPath"));
					v.set("RootFolder", rootMember.id);
				}
				else
					v.set("RootFolder", copyMembers(r, parent, m_newFolder.m_record, v).id);
				m_server.changed("View", "added", v.id);
			}
		}

		/// <summary>Gives a child view members for the parent view's folder tree from
		/// <paramref name="folder"/> (sharing the same objects), of the types asked for; returns
		/// the new root folder member.</summary>
		private Record copyMembers(Repository r, View parent, Record folder, Record view)
		{
			bool branchOnChange = m_newBranch == "all" || m_newBranch == "float";
			ViewConfiguration config = m_newConfig;
			Hashtable map = new Hashtable();
			Record root = null;
			ArrayList queue = new ArrayList();
			queue.Add(folder);
			while (queue.Count > 0)
			{
				Record m = (Record) queue[0];
				queue.RemoveAt(0);
				Record copy = r.create(ViewMember.KIND, m.type);
				copy.set("View", view.id);
				copy.set("Parent", m == folder ? 0 : (int) map[m.num("Parent")]);
				copy.set("Object", m.num("Object"));
				copy.set("CreatedTime", System.DateTime.UtcNow);
				copy.set("CreatedUserID", m_server.userID());
				copy.set("BranchOnChange", branchOnChange);
				if (m == folder)
					copy.set("RootPath", view.str("DefaultPath"));
				if (!config.isTip() && !m_newFloating)
				{
					Record obj = r.get(m.num("Object"));
					Hashtable rev = config.select(r, obj);
					if (rev != null)
						copy.set("Pinned", System.Convert.ToInt32(rev[Repository.REVISION]));
				}
				map[m.id] = copy.id;
				if (root == null)
					root = copy;
				foreach (Record child in r.find(ViewMember.KIND, "Parent", m.id))
				{
					if (child.flag("Deleted") || child.num("View") != parent.getID() || child.type == "Audit")
						continue;
					bool isFolder = Schema.isA(r, child.type, "Folder");
					if (isFolder || m_newTypes == null || m_newTypes.find(child.type) != null)
						queue.Add(child);
				}
			}
			return root;
		}

		/// <summary>Marks the view deleted.</summary>
		public virtual void remove()
		{
			Security.demand(m_server, m_record, Permission.GENERIC_DELETE_OBJECT);
			if (isRoot())
				throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "The root view of a project can only be removed with the project.");
			lock (Repository.sync)
			{
				m_record.set("Deleted", true);
				m_server.changed("View", "deleted", getID());
			}
		}

		public override bool isEqualTo(TypedResource other)
		{
			return other is View && other.getID() == getID();
		}
	}

	public partial class Project : TypedResource
	{
		internal const string KIND = "project";

		public new partial class Type : com.tormelin.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		private readonly Folder m_newRoot;

		internal Project(Server server, Record record) : base(server, record)
		{
		}

		/// <summary>A new project (stored by update()) with its root view around the given root
		/// folder (also new) and default working folder.</summary>
		public Project(Server server, string name, string defaultPath, Folder rootFolder) : base(server, null)
		{
			m_newRoot = rootFolder;
			stage("Name", name);
			stage("DefaultPath", defaultPath);
		}

		internal override string typeName()
		{
			return "Project";
		}

		public virtual string getName()
		{
			return stringValue("Name");
		}

		public override string getDisplayName()
		{
			return getName();
		}

		public virtual void setDescription(string description)
		{
			stage("Description", description);
		}

		public virtual View getDefaultView()
		{
			return (View) m_server.wrap(repo().get(m_record.num("RootView")));
		}

		/// <summary>The views of the project the user may see, the root view first.</summary>
		public virtual View[] getViews()
		{
			ArrayList list = new ArrayList();
			foreach (Record r in repo().find(View.KIND, "Project", getID()))
				if (!r.flag("Deleted") && Security.allowed(m_server, r, Permission.GENERIC_SEE_OBJECT))
					list.Add(r);
			return (View[]) m_server.wrapAll(list, typeof(View));
		}

		public virtual View[] getAccessibleViews()
		{
			return getViews();
		}

		public virtual View findView(int id)
		{
			Record r = repo().get(id, View.KIND);
			return r == null || r.num("Project") != getID() || r.flag("Deleted") ? null : (View) m_server.wrap(r);
		}

		public virtual View findView(string name)
		{
			foreach (View v in getViews())
				if (v.getName() == name)
					return v;
			return null;
		}

		public virtual void refresh()
		{
			if (m_record != null)
				m_server.markRead("project:" + m_record.id, projectSignature());
		}
		public virtual void refreshViews() { refresh(); }
		/// <summary>Whether the project or the list of its views changed since this connection
		/// last read them.</summary>
		public virtual bool isRefreshRequired() { return m_record != null && m_server.changedSince("project:" + m_record.id, projectSignature()); }

		private long projectSignature()
		{
			ArrayList records = repo().find(View.KIND, "Project", m_record.id);
			records.Insert(0, m_record);
			return Server.signature(repo(), records);
		}

		public virtual void discard()
		{
			discardPending();
		}

		public virtual ACE[] getRights()
		{
			return Security.readACL(m_server, m_record, "Rights");
		}

		public virtual ACE[] getRights(com.tormelin.Type type)
		{
			return Security.readACL(m_server, m_record, "Rights:" + type.getName());
		}

		public virtual void setRights(ACE[] acl)
		{
			writeRights("Rights", acl);
		}

		public virtual void setRights(com.tormelin.Type type, ACE[] acl)
		{
			writeRights("Rights:" + type.getName(), acl);
		}

		private void writeRights(string key, ACE[] acl)
		{
			Security.demand(m_server, m_record, Permission.GENERIC_CHANGE_ACCESS_RIGHTS);
			lock (Repository.sync)
			{
				Security.writeACL(m_server, m_record, key, acl);
				repo().save();
			}
		}

		// ---- check-in and process rules ----

		public virtual bool isRequireLockForCheckin() { return boolValue("RequireLockForCheckin"); }
		public virtual bool isForceCheckinReasonRequired() { return boolValue("ForceCheckinReason"); }
		public virtual void setForceCheckinReasonRequired(bool value) { stage("ForceCheckinReason", value); }
		public virtual bool isProcessItemRequired() { return boolValue("ProcessRequired"); }
		public virtual void setProcessItemRequired(bool value) { stage("ProcessRequired", value); }

		/// <summary>Whether check-ins record a change package (null when the project does not say).</summary>
		public virtual java.lang.Boolean getCreateCheckinChangePackage()
		{
			object v = raw("CreateCheckinChangePackage");
			return v == null ? null : new java.lang.Boolean(System.Convert.ToBoolean(v));
		}

		/// <summary>The types that may serve as process items (all process-item types when none
		/// were chosen).</summary>
		public virtual bool isProcessItemTypeEnabled(com.tormelin.Type type)
		{
			string[] enabled = (string[]) raw("ProcessTypes");
			if (enabled == null)
				return type.getName() == "ChangeRequest" || type.getName() == "Task" || type.getName() == "Requirement";
			return System.Array.IndexOf(enabled, type.getName()) >= 0;
		}

		/// <summary>Whether an item in this state may be a process item. Unless set otherwise,
		/// every state that does not close the item is active.</summary>
		public virtual bool isActiveProcessItemStateEnabled(EnumeratedValue state)
		{
			string key = "ActiveStates:" + state.ownerTypeName();
			int[] codes = raw(key) as int[];
			if (codes == null)
				return !state.isClosedState();
			return ViewMember.contains(codes, state.getCode());
		}

		public virtual void setActiveProcessItemStateEnabled(EnumeratedValue state, bool enabled)
		{
			string key = "ActiveStates:" + state.ownerTypeName();
			int[] codes = raw(key) as int[];
			if (codes == null)
			{
				ArrayList defaults = new ArrayList();
				foreach (EnumeratedValue v in statesOf(state.ownerTypeName()))
					if (!v.isClosedState())
						defaults.Add(v.getCode());
				codes = (int[]) defaults.ToArray(typeof(int));
			}
			stage(key, ViewMember.with(codes, state.getCode(), enabled));
		}

		private EnumeratedValue[] statesOf(string typeName)
		{
			Item.Type t = m_server.getTypes().find(typeName) as Item.Type;
			EnumeratedProperty status = t == null ? null : t.getStatusProperty() as EnumeratedProperty;
			return status == null ? new EnumeratedValue[0] : status.getAllValues();
		}

		/// <summary>The states of a process-item type that are active in this project.</summary>
		public virtual EnumeratedValue[] getActiveProcessItemStates(com.tormelin.Type type)
		{
			ArrayList list = new ArrayList();
			foreach (EnumeratedValue v in statesOf(type.getName()))
				if (isActiveProcessItemStateEnabled(v))
					list.Add(v);
			return (EnumeratedValue[]) list.ToArray(typeof(EnumeratedValue));
		}

		/// <summary>The editor program configured for items of a type, or null.</summary>
		public virtual string getAlternateEditorPath(Item.Type type)
		{
			return stringValue("AltEditorPath:" + type.getName());
		}

		public virtual void setAlternateEditorPath(Item.Type type, string path)
		{
			stage("AltEditorPath:" + type.getName(), path);
		}

		public virtual TypeCollection getDefaultItemTypes()
		{
			string[] names = (string[]) raw("DefaultItemTypes");
			ArrayList types = new ArrayList();
			foreach (com.tormelin.Type t in m_server.getTypes().toList())
				if (names == null ? t.isComponentType() : System.Array.IndexOf(names, t.getName()) >= 0)
					types.Add(t);
			return new TypeCollection((com.tormelin.Type[]) types.ToArray(typeof(com.tormelin.Type)));
		}

		public virtual void setDefaultItemTypes(TypeCollection types)
		{
			string[] names = new string[types.size()];
			for (int i = 0; i < names.Length; i++)
				names[i] = ((com.tormelin.Type) types.get(i)).getName();
			stage("DefaultItemTypes", names);
		}

		// ---- storing ----

		public override void update()
		{
			if (m_record != null)
			{
				base.update();
				return;
			}
			Security.demand(m_server, null, Permission.SERVER_CREATE_PROJECT);
			lock (Repository.sync)
			{
				Repository r = repo();
				string name = stringValue("Name");
				foreach (Record other in r.find(KIND, "Name", name))
					if (!other.flag("Deleted"))
						throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "A project named " + name + " already exists.");
				Record p = r.create(KIND, "Project");
				p.set("CreatedTime", System.DateTime.UtcNow);
				p.set("CreatedUserID", m_server.userID());
				string defaultPath = stringValue("DefaultPath");
				commitPending(p);
				Record v = r.create(View.KIND, "View");
				v.set("Project", p.id);
				v.set("Parent", 0);
				v.set("Name", name);
				v.set("Description", p.str("Description"));
				v.set("Config", "tip");
				v.set("DefaultPath", defaultPath);
				v.set("CreatedTime", System.DateTime.UtcNow);
				v.set("CreatedUserID", m_server.userID());
				p.set("RootView", v.id);
				m_record = p;
				View view = (View) m_server.wrap(v);
				Record root = m_newRoot == null ? Folder.createRoot(m_server, v, name, defaultPath) : m_newRoot.createTree(view, null);
				v.set("RootFolder", root.id);
				m_server.adopt(p, this);
				m_server.changed("Project", "added", v.id);
			}
		}

		/// <summary>Marks the project (and its views) deleted.</summary>
		public virtual void remove()
		{
			Security.demand(m_server, m_record, Permission.GENERIC_DELETE_OBJECT);
			lock (Repository.sync)
			{
				m_record.set("Deleted", true);
				foreach (Record v in repo().find(View.KIND, "Project", getID()))
					v.set("Deleted", true);
				m_server.changed("Project", "deleted", 0);
			}
		}

		public override bool isEqualTo(TypedResource other)
		{
			return other is Project && other.getID() == getID();
		}
	}
}
