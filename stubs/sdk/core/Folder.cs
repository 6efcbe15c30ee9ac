// Stands in for the server SDK: com.tormelin.Folder, a folder item of a view with its working
// folder (a path fragment below the parent's, or an absolute path), exclude list and child
// folders and items, all kept in the in-process server's repository.
using System.Collections;
using com.tormelin.store;
using com.tormelin.exceptions;

namespace com.tormelin
{
	public partial class Folder : Item
	{
		public new partial class Type : Item.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		/// <summary>How a folder's exclude list combines with its parent's.</summary>
		public sealed partial class ExcludeFlags
		{
			public static readonly ExcludeFlags INHERIT = new ExcludeFlags(0);
			public static readonly ExcludeFlags LOCAL = new ExcludeFlags(1);
			public static readonly ExcludeFlags NONE = new ExcludeFlags(2);

			private readonly int m_id;

			private ExcludeFlags(int id)
			{
				m_id = id;
			}

			public int getID()
			{
				return m_id;
			}
		}

		/// <summary>A folder's state against its working folder (codes as File.Status).</summary>
		public sealed partial class Status
		{
			internal static readonly Status CURRENT = new Status(0);
			internal static readonly Status MISSING = new Status(4);
			internal static readonly Status NEW = new Status(5);

			private readonly int m_id;

			private Status(int id)
			{
				m_id = id;
			}

			public int getID()
			{
				return m_id;
			}
		}

		private readonly ArrayList m_newChildren = new ArrayList();
		private string m_alternate;
		private bool m_alternateSet;
		private bool m_visibleSet;
		private bool m_visible = true;
		private bool m_discarded;

		internal Folder(Server server, Record record) : base(server, record)
		{
		}

		internal Folder(com.tormelin.Type type, Folder parent, View view) : base(type, parent, view)
		{
			if (parent != null)
				parent.m_newChildren.Add(this);
		}

		/// <summary>A new folder not placed anywhere yet (the root folder of a new project or view).</summary>
		public Folder(Server server) : base(server.getTypes().FOLDER, null, null)
		{
		}

		/// <summary>A new child folder (stored by update(), or with its new parent).</summary>
		public Folder(Folder parent, string name, string workingFolder) : this(parent.getServer().getTypes().FOLDER, parent, parent.getView())
		{
			setName(name);
			setDefaultPathFragment(workingFolder);
		}

		// ---- names and paths ----

		public virtual string getName()
		{
			return stringValue("Name");
		}

		public virtual void setName(string name)
		{
			stage("Name", name);
		}

		public virtual void setDescription(string description)
		{
			stage("Description", description);
		}

		public override string getDisplayName()
		{
			return getName() ?? "";
		}

		public virtual bool getHasParentFolder()
		{
			return getParentFolder() != null;
		}

		/// <summary>The names from the root folder down to this one, separated by '/'.</summary>
		public virtual string getFolderHierarchy()
		{
			string path = getName();
			for (Folder f = getParentFolder(); f != null; f = f.getParentFolder())
				path = f.getName() + "/" + path;
			return path;
		}

		/// <summary>The working-folder fragment stored with the folder. A view's root folder holds
		/// the view's default working folder, kept with the view's member (so a child view has its
		/// own).</summary>
		public virtual string getDefaultPathFragment()
		{
			if (m_record != null && m_record.num("Parent") == 0)
			{
				if (m_rootPath != null)
					return m_rootPath;
				string path = m_record.str("RootPath");
				if (path != null)
					return path;
			}
			string v = stringValue("WorkingFolder");
			return v ?? getName() ?? "";
		}

		public virtual void setDefaultPathFragment(string fragment)
		{
			if (m_record != null && m_record.num("Parent") == 0)
				m_rootPath = fragment;
			else
				stage("WorkingFolder", fragment);
		}

		/// <summary>A new default working folder of an existing root folder (stored by update()).</summary>
		private string m_rootPath;

		/// <summary>The fragment this workstation uses instead of the default one, or null.</summary>
		public virtual string getAlternatePathFragment()
		{
			if (m_alternateSet)
				return m_alternate;
			if (m_record == null)
				return null;
			if (getParentFolder() == null)
				return getView().getAlternatePath();
			return TormeLinClientOptions.getDefault().folderAlternatePath(this);
		}

		public virtual void setAlternatePathFragment(string fragment)
		{
			m_alternate = fragment;
			m_alternateSet = true;
		}

		public virtual string getPathFragment()
		{
			string alt = getAlternatePathFragment();
			return alt != null && alt.Length > 0 ? alt : getDefaultPathFragment();
		}

		/// <summary>The folder's working folder on this workstation: its fragment when absolute,
		/// else below the parent's working folder.</summary>
		public virtual string getPath()
		{
			string fragment = getPathFragment();
			Folder parent = getParentFolder();
			if (parent == null)
				return System.IO.Path.GetFullPath(fragment == null || fragment.Length == 0 ? "." : fragment);
			if (util.FileUtils.isAbsolute(fragment))
				return System.IO.Path.GetFullPath(fragment);
			return System.IO.Path.Combine(parent.getPath(), fragment ?? "");
		}

		public virtual bool getCaseSensitiveFileNames()
		{
			return m_server.getClientContext().getCaseSensitiveFileNames();
		}

		// ---- visibility and exclude lists ----

		public virtual bool getUserVisible()
		{
			if (m_visibleSet || m_record == null)
				return m_visible;
			return TormeLinClientOptions.getDefault().folderUserVisible(this);
		}

		public virtual void setUserVisible(bool visible)
		{
			m_visible = visible;
			m_visibleSet = true;
		}

		public virtual bool getEffectiveUserVisible()
		{
			for (Folder f = this; f != null; f = f.getParentFolder())
				if (!f.getUserVisible())
					return false;
			return true;
		}

		public virtual void setExcludeFlags(ExcludeFlags flags)
		{
			stage("ExcludeFlags", flags.getID());
		}

		public virtual void setExcludeList(string list)
		{
			stage("ExcludeSpec", list);
		}

		/// <summary>The exclude patterns in force: this folder's list, with the parent's effective
		/// list first when the folder inherits.</summary>
		public virtual string getEffectiveExcludeList()
		{
			int flags = raw("ExcludeFlags") == null ? ExcludeFlags.INHERIT.getID() : intValue("ExcludeFlags");
			string own = stringValue("ExcludeSpec") ?? "";
			if (flags == ExcludeFlags.NONE.getID())
				return "";
			if (flags == ExcludeFlags.LOCAL.getID())
				return own;
			Folder parent = getParentFolder();
			string inherited = parent == null ? "" : parent.getEffectiveExcludeList();
			if (inherited.Length == 0)
				return own;
			return own.Length == 0 ? inherited : inherited + ";" + own;
		}

		public virtual bool isExcluded(string fileName)
		{
			return util.FileUtils.matchPatternList(fileName, getEffectiveExcludeList(), getCaseSensitiveFileNames());
		}

		// ---- status ----

		/// <summary>NEW for a folder not in the view yet, MISSING when its working folder does not
		/// exist, else CURRENT.</summary>
		public virtual Status getStatus()
		{
			if (isNew())
				return Status.NEW;
			return System.IO.Directory.Exists(getPath()) ? Status.CURRENT : Status.MISSING;
		}

		// ---- children ----

		/// <summary>The child folders: those in the view and new ones made under this one.</summary>
		public virtual Folder[] getSubFolders()
		{
			ArrayList list = new ArrayList();
			if (m_record != null)
			{
				View view = getView();
				foreach (Record m in view.children(this))
					if (Schema.isA(repo(), m.type, "Folder") && view.isVisible(m) && Security.allowed(m_server, m, Permission.GENERIC_SEE_OBJECT))
						list.Add(view.wrapMember(m));
			}
			foreach (Folder f in m_newChildren)
				if (f.isNew())
					list.Add(f);
			return (Folder[]) list.ToArray(typeof(Folder));
		}

		/// <summary>The items of a type directly in this folder.</summary>
		public virtual ViewMemberCollection getItems(Item.Type type)
		{
			ViewMemberCollection result = new ViewMemberCollection();
			if (m_record == null)
				return result;
			events.ServerCommandEvent e = m_server.startCommand("GetItems", type);
			View view = getView();
			string name = type.getName();
			foreach (Record m in view.children(this))
				if (Schema.isA(repo(), m.type, name) && view.isVisible(m) && Security.allowed(m_server, m, Permission.GENERIC_SEE_OBJECT))
					result.add(view.wrapMember(m));
			markItemsRead(type, 0);
			m_server.endCommand(e, null);
			return result;
		}

		/// <summary>The items of a type in this folder and, with depth -1, every folder below it.</summary>
		internal void collect(Item.Type type, int depth, ViewMemberCollection into)
		{
			foreach (object o in getItems(type).toList())
				into.add(o);
			if (depth == 0)
				return;
			foreach (Folder f in getSubFolders())
				if (!f.isNew())
					f.collect(type, depth < 0 ? -1 : depth - 1, into);
		}

		public virtual void populate(Item.Type type, PropertyCollection properties, int depth)
		{
			markItemsRead(type, depth);
		}

		public virtual void populate(Item.Type type, int depth)
		{
			markItemsRead(type, depth);
		}

		/// <summary>Whether an item of the type below this folder (to the depth) was added,
		/// changed, moved or removed since this connection last read them.</summary>
		public virtual bool isRefreshItemsRequired(Item.Type type, PropertyCollection properties, int depth)
		{
			return m_record != null && m_server.changedSince(itemsKey(type, depth), Server.signature(repo(), itemRecords(type, depth)));
		}

		public virtual void refreshItems(Item.Type type, PropertyCollection properties, int depth)
		{
			markItemsRead(type, depth);
		}

		/// <summary>Forgets the items this folder has fetched (nothing is held in-process).</summary>
		public virtual void discardItems(Item.Type type, int depth)
		{
			m_discarded = false;
		}

		public virtual bool isDiscarded()
		{
			return m_discarded;
		}

		// ---- rights ----

		public virtual ACE[] getRights(com.tormelin.Type type)
		{
			return Security.readACL(m_server, m_record, "Rights:" + type.getName());
		}

		public virtual void setRights(com.tormelin.Type type, ACE[] acl)
		{
			Security.demand(m_server, m_record, Permission.GENERIC_CHANGE_ACCESS_RIGHTS);
			lock (Repository.sync)
			{
				Security.writeACL(m_server, m_record, "Rights:" + type.getName(), acl);
				repo().save();
			}
		}

		/// <summary>Whether the logged-on user has the permissions for objects of a type in this folder.</summary>
		public virtual bool hasPermissions(PermissionCollection permissions, com.tormelin.Type type)
		{
			foreach (Permission p in permissions.m_list)
				if (!Security.allowed(m_server, m_record ?? (getView() == null ? null : getView().m_record), p))
					return false;
			return true;
		}

		// ---- storing ----

		/// <summary>Stores changes; a new folder is created, with the new folders made under it
		/// when <paramref name="withNewChildren"/>.</summary>
		public virtual void update(bool withNewChildren)
		{
			if (withNewChildren || m_record != null || (m_newParent != null && m_newParent.isNew()))
			{
				update();
				return;
			}
			base.update();
		}

		/// <summary>Stores changes; a new folder is created with the new folders made under it.</summary>
		public override void update()
		{
			if (m_record != null)
			{
				if (m_alternateSet && getParentFolder() != null)
					TormeLinClientOptions.getDefault().setFolderAlternatePath(this, m_alternate);
				if (m_rootPath != null)
					lock (Repository.sync)
					{
						m_record.set("RootPath", m_rootPath);
						m_rootPath = null;
						repo().save();
					}
				if (isDirty())
					base.update();
				return;
			}
			if (m_newParent != null && m_newParent.isNew())
			{
				m_newParent.update();
				return;
			}
			base.update();
			createChildren();
		}

		private void createChildren()
		{
			foreach (Folder child in (ArrayList) m_newChildren.Clone())
				if (child.isNew())
				{
					child.m_newView = getView();
					child.create(null);
					child.createChildren();
				}
		}

		/// <summary>Creates this new folder as the root folder of a view, with its new subfolders;
		/// gives the root member.</summary>
		internal Record createTree(View view, Record parent)
		{
			m_newView = view;
			m_newParent = null;
			create(null);
			createChildren();
			return m_record;
		}

		/// <summary>A root folder for a new view.</summary>
		internal static Record createRoot(Server server, Record view, string name, string path)
		{
			Folder f = new Folder(server);
			f.setName(name);
			f.setDefaultPathFragment(path);
			return f.createTree((View) server.wrap(view), null);
		}

		/// <summary>Removes the folder with the items and folders in it.</summary>
		public override void remove()
		{
			if (getParentFolder() == null)
				throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "The root folder of a view can't be removed.");
			lock (Repository.sync)
				removeContents(m_record);
			base.remove();
		}

		private void removeContents(Record folder)
		{
			foreach (Record m in repo().find(KIND, "Parent", folder.id))
				if (!m.flag("Deleted") && m.num("View") == folder.num("View"))
				{
					if (Schema.isA(repo(), m.type, "Folder"))
						removeContents(m);
					markDeleted(m);
				}
		}

		/// <summary>A folder never given exclude settings inherits its parent's, with no list of
		/// its own.</summary>
		internal override object raw(string name)
		{
			object v = base.raw(name);
			if (v == null && name == "ExcludeFlags")
				return ExcludeFlags.INHERIT.getID();
			if (v == null && name == "ExcludeSpec")
				return "";
			return v;
		}

		public virtual string getDescription()
		{
			return stringValue("Description");
		}
	}
}
