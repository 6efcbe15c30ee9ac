// Stands in for the server SDK: com.tormelin.ViewMember and Item (with TreeItem,
// ViewMemberBehavior, Share and Content). In the in-process server an item is two records: the
// "member" record places it in a view's folder (view, parent folder, object, deleted, behavior),
// the "object" record holds its values and revisions. Sharing adds members for one object; a
// change made in a branching child view first copies the object (the branch).
using System.Collections;
using com.tormelin.store;
using com.tormelin.exceptions;

namespace com.tormelin
{
	public partial class ViewMember : VersionedObject
	{
		internal const string KIND = "member";
		internal const string OBJECT = "object";

		// Non-versioned object values (not copied into revisions).
		internal const string LOCKER = "~ExclusiveLocker";
		internal const string LOCKERS = "~NonExclusiveLockers";
		internal const string ORIGIN_VIEW = "~View";
		internal const string ROOT = "~Root";
		internal const string DOT_PREFIX = "~DotPrefix";

		public sealed partial class LockType
		{
			public static readonly LockType UNCHANGED = new LockType(-1);
			public static readonly LockType UNLOCKED = new LockType(0);
			public static readonly LockType EXCLUSIVE = new LockType(1);
			public static readonly LockType NON_EXCLUSIVE = new LockType(2);

			private readonly int m_id;

			private LockType(int id)
			{
				m_id = id;
			}

			public static LockType fromID(int id)
			{
				switch (id)
				{
					case 0: return UNLOCKED;
					case 1: return EXCLUSIVE;
					case 2: return NON_EXCLUSIVE;
					default: return UNCHANGED;
				}
			}

			public int getID()
			{
				return m_id;
			}
		}

		public sealed partial class MyLock
		{
			public static readonly MyLock NOT_LOCKED_BY_ME = new MyLock(0);
			public static readonly MyLock EXCLUSIVELY_LOCKED_BY_ME = new MyLock(1);
			public static readonly MyLock NON_EXCLUSIVELY_LOCKED_BY_ME = new MyLock(2);

			private readonly int m_id;

			private MyLock(int id)
			{
				m_id = id;
			}

			public int getID()
			{
				return m_id;
			}
		}

		public new partial class Type : com.tormelin.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		/// <summary>The view of a new member (existing members read theirs from the record).</summary>
		internal View m_newView;
		/// <summary>The folder a new member is created in.</summary>
		internal Folder m_newParent;
		/// <summary>The type of a new member.</summary>
		internal com.tormelin.Type m_newType;
		/// <summary>For a revision from history: the revision's values; null for the current one.</summary>
		internal Hashtable m_snapshot;
		/// <summary>The view (at another configuration) this member was got through, or null.</summary>
		internal View m_boundView;

		internal ViewMember(Server server, Record record) : base(server, record)
		{
		}

		/// <summary>A new member of a type in a folder (stored by update()).</summary>
		internal ViewMember(com.tormelin.Type type, Folder parent, View view) : base(type.getServer(), null)
		{
			m_newType = type;
			m_type = type;
			m_newParent = parent;
			m_newView = view;
		}

		internal ViewMember copyFor(Hashtable snapshot)
		{
			ViewMember copy = (ViewMember) Factories.create(m_server, m_record);
			copy.m_snapshot = snapshot;
			copy.m_boundView = m_boundView;
			return copy;
		}

		internal Record objectRecord()
		{
			return m_record == null ? null : repo().get(m_record.num("Object"));
		}

		internal override string typeName()
		{
			return m_record != null ? m_record.type : m_newType == null ? null : m_newType.getName();
		}

		internal override Hashtable values()
		{
			if (m_snapshot != null)
				return m_snapshot;
			if (m_record == null)
				return new Hashtable();
			Record obj = objectRecord();
			if (obj == null)
				return new Hashtable();
			Hashtable v = getView().revisionValues(m_record, obj);
			return v ?? new Hashtable();
		}

		internal override object computed(string name, out bool found)
		{
			found = true;
			switch (name)
			{
				case "ID":
					return getID();
				case "ViewID":
					return getView() == null ? -1 : getView().getID();
				case "RootObjectID":
					return getRootObjectID();
				case "DotNotation":
					return m_record == null ? null : rawSnapshot(Repository.DOT_NOTATION);
				case "ExclusiveLocker":
				{
					Record obj = objectRecord();
					int locker = obj == null ? 0 : obj.num(LOCKER);
					return locker == 0 ? null : (object) locker;
				}
				case "NonExclusiveLockers":
				{
					Record obj = objectRecord();
					return obj == null ? new int[0] : obj.ints(LOCKERS);
				}
				case "ReadStatus":
					return !isUnread();
				case "Bookmark":
					return m_record != null && contains(m_record.ints("Flagged"), m_server.userID());
				case "ItemDeletedUserID":
					return m_record == null || !m_record.flag("Deleted") ? null : (object) m_record.num("DeletedUserID");
				case "ItemDeletedTime":
					return m_record == null || !m_record.flag("Deleted") ? null : m_record.get("DeletedTime");
			}
			found = false;
			return null;
		}

		private object rawSnapshot(string name)
		{
			lock (Repository.sync)
				return values()[name];
		}

		internal static bool contains(int[] ids, int id)
		{
			foreach (int i in ids)
				if (i == id)
					return true;
			return false;
		}

		internal static int[] with(int[] ids, int id, bool present)
		{
			ArrayList list = new ArrayList();
			foreach (int i in ids)
				if (i != id)
					list.Add(i);
			if (present)
				list.Add(id);
			return (int[]) list.ToArray(typeof(int));
		}

		// ---- identity ----

		/// <summary>The member's id (the item id within its view).</summary>
		public override int getID()
		{
			return m_record == null ? -1 : m_record.id;
		}

		public virtual int getVMID()
		{
			return getID();
		}

		/// <summary>The id of the object (shared by every share of the item).</summary>
		public override int getObjectID()
		{
			return m_record == null ? -1 : m_record.num("Object");
		}

		public virtual int getRootObjectID()
		{
			Record obj = objectRecord();
			return obj == null ? -1 : obj.num(ROOT, obj.id);
		}

		public virtual View getView()
		{
			if (m_record == null)
				return m_newView;
			if (m_boundView != null)
				return m_boundView;
			return (View) m_server.wrap(repo().get(m_record.num("View")));
		}

		public virtual util.DotNotation getDotNotation()
		{
			return new util.DotNotation((string) rawSnapshot(Repository.DOT_NOTATION));
		}

		public virtual int getRevisionNumber()
		{
			return intValue(Repository.REVISION);
		}

		public override int getViewVersion()
		{
			return getRevisionNumber();
		}

		public override bool isFromHistory()
		{
			return m_snapshot != null;
		}

		public virtual bool isDeleted()
		{
			return m_record != null && m_record.flag("Deleted");
		}

		/// <summary>True when the item can't be placed in its view (deleted there, or not in the
		/// view's configuration).</summary>
		public virtual bool isDisembodied()
		{
			return m_record != null && (isDeleted() || !getView().isVisible(m_record));
		}

		public virtual bool isReadOnly()
		{
			View v = getView();
			return isFromHistory() || (v != null && (v.isReadOnly() || !v.getConfiguration().isTip()));
		}

		public virtual string getComment()
		{
			return stringValue(Repository.COMMENT);
		}

		public virtual void setComment(string comment)
		{
			stage(Repository.COMMENT, comment);
		}

		public virtual User getDeletedBy()
		{
			return m_record == null || !isDeleted() ? null : m_server.findUser(m_record.num("DeletedUserID"));
		}

		public virtual util.DateTime getDeletedTime()
		{
			return m_record == null || !isDeleted() ? null : new util.DateTime(m_record.time("DeletedTime"));
		}

		// ---- history ----

		/// <summary>Every revision of the item, newest first.</summary>
		public virtual ViewMemberCollection getHistory()
		{
			ViewMemberCollection result = new ViewMemberCollection();
			if (m_record == null)
				return result;
			Security.demand(m_server, m_record, Permission.ITEM_SEE_HISTORY);
			Record obj = objectRecord();
			ArrayList revisions;
			lock (Repository.sync)
				revisions = obj.revisions == null ? new ArrayList() : (ArrayList) obj.revisions.Clone();
			for (int i = revisions.Count - 1; i >= 0; i--)
				result.add(copyFor((Hashtable) revisions[i]));
			return result;
		}

		/// <summary>The revision with that number, or null.</summary>
		public virtual ViewMember getFromHistory(int revisionNumber)
		{
			Hashtable r;
			lock (Repository.sync)
				r = objectRecord().revision(revisionNumber);
			return r == null ? null : copyFor(r);
		}

		/// <summary>The revision that was current at that time, or null.</summary>
		public virtual ViewMember getFromHistory(util.DateTime time)
		{
			Hashtable r;
			lock (Repository.sync)
				r = View.revisionAt(objectRecord(), time.toSystem());
			return r == null ? null : copyFor(r);
		}

		/// <summary>Changes the comment of this revision (from history) or the current one.</summary>
		public virtual void updateRevisionComment(string comment)
		{
			Security.demand(m_server, m_record, Permission.GENERIC_MODIFY_OBJECT);
			lock (Repository.sync)
			{
				Record obj = objectRecord();
				Hashtable rev = m_snapshot != null ? obj.revision(System.Convert.ToInt32(m_snapshot[Repository.REVISION])) : obj.lastRevision();
				if (rev != null)
					rev[Repository.COMMENT] = comment;
				obj.touch();
				if (rev == obj.lastRevision())
					obj.set(Repository.COMMENT, comment);
				m_server.changed(typeName(), "modified", getView().getID());
			}
		}

		// ---- read status, flags, locks ----

		public virtual bool isUnread()
		{
			if (m_record == null)
				return false;
			return !contains(m_record.ints("ReadBy"), m_server.userID());
		}

		public virtual void modifyReadStatus(bool read)
		{
			lock (Repository.sync)
			{
				m_record.set("ReadBy", with(m_record.ints("ReadBy"), m_server.userID(), read));
				repo().save();
			}
		}

		public virtual void modifyBookmark(bool flag)
		{
			lock (Repository.sync)
			{
				m_record.set("Flagged", with(m_record.ints("Flagged"), m_server.userID(), flag));
				repo().save();
			}
		}

		/// <summary>The user holding the exclusive lock, or null.</summary>
		public virtual User getLocker()
		{
			Record obj = objectRecord();
			int locker = obj == null ? 0 : obj.num(LOCKER);
			return locker == 0 ? null : m_server.findUser(locker);
		}

		/// <summary>Sets the logged-on user's lock. An exclusive lock someone else holds is broken
		/// only when asked (and allowed); otherwise the request is refused.</summary>
		public virtual void putLock(LockType type, bool breakLock)
		{
			if (type == null || type == LockType.UNCHANGED)
				return;
			events.ServerCommandEvent e = m_server.startCommand(CommandStrings.SET_ITEM_LOCK, getType());
			try
			{
				lock (Repository.sync)
				{
					Record obj = objectRecord();
					applyLock(obj, type, breakLock);
					m_server.changed(typeName(), "locked", getView().getID());
				}
			}
			catch (System.Exception ex)
			{
				m_server.endCommand(e, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex));
				throw;
			}
			m_server.endCommand(e, null);
		}

		internal void applyLock(Record obj, LockType type, bool breakLock)
		{
			int me = m_server.userID();
			int locker = obj.num(LOCKER);
			if (type == LockType.UNLOCKED)
			{
				if (locker == me)
					obj.set(LOCKER, null);
				obj.set(LOCKERS, with(obj.ints(LOCKERS), me, false));
				return;
			}
			if (locker != 0 && locker != me)
			{
				if (!breakLock)
					throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "The item is locked exclusively by " + m_server.findUser(locker).getName() + ".");
				Security.demand(m_server, m_record, Permission.ITEM_BREAK_EXCLUSIVE_LOCK);
				obj.set(LOCKER, null);
			}
			if (type == LockType.EXCLUSIVE)
			{
				Security.demand(m_server, m_record, Permission.ITEM_LOCK_EXCLUSIVELY);
				int[] others = with(obj.ints(LOCKERS), me, false);
				if (others.Length > 0 && !breakLock)
					throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "Other users hold non-exclusive locks on the item.");
				obj.set(LOCKERS, new int[0]);
				obj.set(LOCKER, me);
			}
			else
			{
				if (locker == me)
					obj.set(LOCKER, null);
				obj.set(LOCKERS, with(obj.ints(LOCKERS), me, true));
			}
		}

		public virtual void unlock()
		{
			putLock(LockType.UNLOCKED, false);
		}

		internal MyLock myLock()
		{
			Record obj = objectRecord();
			if (obj == null)
				return MyLock.NOT_LOCKED_BY_ME;
			int me = m_server.userID();
			if (obj.num(LOCKER) == me)
				return MyLock.EXCLUSIVELY_LOCKED_BY_ME;
			if (contains(obj.ints(LOCKERS), me))
				return MyLock.NON_EXCLUSIVELY_LOCKED_BY_ME;
			return MyLock.NOT_LOCKED_BY_ME;
		}

		// ---- rights, attachments, behavior, shares ----

		public virtual ACE[] getRights()
		{
			return Security.readACL(m_server, m_record, "Rights");
		}

		public virtual void setRights(ACE[] acl)
		{
			Security.demand(m_server, m_record, Permission.GENERIC_CHANGE_ACCESS_RIGHTS);
			lock (Repository.sync)
			{
				Security.writeACL(m_server, m_record, "Rights", acl);
				repo().save();
			}
		}

		public virtual Content[] getAttachments()
		{
			ArrayList list = new ArrayList();
			object ids = raw("AttachmentIDs");
			foreach (int id in EnumeratedProperty.codes(ids))
			{
				Record c = repo().get(id, Content.KIND);
				if (c != null)
					list.Add(new Content(m_server, c));
			}
			return (Content[]) list.ToArray(typeof(Content));
		}

		/// <summary>Sets the attachments (stored by update()); new contents are stored now.</summary>
		public virtual void setAttachments(Content[] contents)
		{
			int[] ids = new int[contents == null ? 0 : contents.Length];
			string[] names = new string[ids.Length];
			for (int i = 0; i < ids.Length; i++)
			{
				ids[i] = contents[i].store(m_server);
				names[i] = contents[i].getName();
			}
			stage("AttachmentIDs", ids);
			stage("AttachmentCount", ids.Length);
			stage("AttachmentNames", string.Join(", ", names));
		}

		public virtual ViewMemberBehavior getBehavior()
		{
			return m_record == null ? null : new ViewMemberBehavior(this);
		}

		public virtual void setBehavior(ViewMemberBehavior behavior)
		{
			Security.demand(m_server, m_record, Permission.ITEM_MODIFY_BEHAVIOR);
			lock (Repository.sync)
			{
				behavior.applyTo(m_record);
				m_server.changed(typeName(), "modified", getView().getID());
			}
		}

		/// <summary>Every place the item's object is shared to (this one included).</summary>
		public virtual Share[] getAllShares()
		{
			ArrayList list = new ArrayList();
			foreach (Record m in repo().find(KIND, "Object", getObjectID()))
				if (!m.flag("Deleted"))
					list.Add(new Share(m_server, m, this));
			return (Share[]) list.ToArray(typeof(Share));
		}

		// ---- storing ----

		/// <summary>Stores the staged values as a new revision (creating the item when new).</summary>
		public override void update()
		{
			if (isFromHistory())
				throw new SDKRuntimeException("A revision from history can't be changed.");
			if (m_record == null)
			{
				create(null);
				return;
			}
			Security.demand(m_server, m_record, Permission.GENERIC_MODIFY_OBJECT);
			lock (Repository.sync)
			{
				Record obj = branchIfNeeded();
				writeRevision(obj, m_pending, (string) (m_pending == null ? null : m_pending[Repository.COMMENT]));
				m_pending = null;
				m_server.changed(typeName(), "modified", getView().getID());
			}
		}

		/// <summary>Adds a revision to the object with the given raw values changed.</summary>
		internal void writeRevision(Record obj, Hashtable changes, string comment)
		{
			if (changes != null)
				foreach (DictionaryEntry e in changes)
				{
					string name = (string) e.Key;
					bool found;
					computed(name, out found);
					if (!found)
						obj.set(name, e.Value);
				}
			Repository r = repo();
			r.addRevision(obj, m_server.userID(), comment);
			m_record.set("ReadBy", new int[] { m_server.userID() });
			Audit.record(this, obj.revisions.Count == 1 ? "Added" : "Modified", null);
		}

		/// <summary>In a branching view, a change to an object the view still shares with its
		/// parent first gives the view its own copy of the object (history included).</summary>
		internal Record branchIfNeeded()
		{
			Record obj = objectRecord();
			if (!m_record.flag("BranchOnChange") || obj.num(ORIGIN_VIEW) == m_record.num("View"))
				return obj;
			Repository r = repo();
			Record copy = r.create(OBJECT, obj.type);
			foreach (DictionaryEntry e in obj.values)
				copy.values[e.Key] = e.Value is System.Array ? ((System.Array) e.Value).Clone() : e.Value;
			copy.revisions = new ArrayList();
			foreach (Hashtable rev in obj.revisions)
				copy.revisions.Add(rev.Clone());
			copy.set(ORIGIN_VIEW, m_record.num("View"));
			copy.set(ROOT, obj.num(ROOT, obj.id));
			copy.set(DOT_PREFIX, obj.str(Repository.DOT_NOTATION) + ".1.");
			copy.set("~BranchBase", obj.num(Repository.REVISION));
			copy.set(LOCKER, null);
			copy.set(LOCKERS, null);
			m_record.set("Object", copy.id);
			m_record.set("BranchOnChange", false);
			m_record.set("Pinned", 0);
			return copy;
		}

		/// <summary>Creates a new item: its object (first revision) and its member in the folder.</summary>
		internal void create(Hashtable extra)
		{
			Folder parent = m_newParent;
			View view = m_newView ?? (parent == null ? null : parent.getView());
			if (view == null)
				throw new SDKRuntimeException("A new item needs a folder of a view.");
			Security.demand(m_server, parent == null ? view.m_record : parent.m_record, Permission.GENERIC_CREATE_NEW_OBJECT);
			lock (Repository.sync)
			{
				Repository r = repo();
				string type = typeName();
				Record obj = r.create(OBJECT, type);
				obj.set("CreatedTime", System.DateTime.UtcNow);
				obj.set("CreatedUserID", m_server.userID());
				obj.set(ORIGIN_VIEW, view.getID());
				obj.set(ROOT, obj.id);
				obj.set(DOT_PREFIX, "1.");
				if (extra != null)
					foreach (DictionaryEntry e in extra)
						obj.set((string) e.Key, e.Value);
				Record member = r.createMember(type, obj);
				member.set("View", view.getID());
				member.set("Parent", parent == null ? 0 : parent.getID());
				member.set("Object", obj.id);
				member.set("CreatedTime", System.DateTime.UtcNow);
				member.set("CreatedUserID", m_server.userID());
				m_record = member;
				string comment = m_pending == null ? null : (string) m_pending[Repository.COMMENT];
				writeRevision(obj, m_pending, comment);
				m_pending = null;
				m_server.adopt(member, this);
				m_server.changed(type, "added", view.getID());
			}
		}

		/// <summary>Marks the item deleted in its view (its revisions are kept).</summary>
		public virtual void remove()
		{
			Security.demand(m_server, m_record, Permission.GENERIC_DELETE_OBJECT);
			lock (Repository.sync)
			{
				markDeleted(m_record);
				Audit.record(this, "Deleted", null);
				m_server.changed(typeName(), "deleted", getView().getID());
			}
		}

		internal void markDeleted(Record member)
		{
			member.set("Deleted", true);
			member.set("DeletedTime", System.DateTime.UtcNow);
			member.set("DeletedUserID", m_server.userID());
		}

		internal override bool sameSnapshot(TypedResource other)
		{
			return ((ViewMember) other).m_snapshot == m_snapshot || (m_snapshot != null && ((ViewMember) other).m_snapshot != null && System.Convert.ToInt32(m_snapshot[Repository.REVISION]) == System.Convert.ToInt32(((ViewMember) other).m_snapshot[Repository.REVISION]));
		}

		public override int GetHashCode()
		{
			return base.GetHashCode() * 31 + (m_snapshot == null ? 0 : System.Convert.ToInt32(m_snapshot[Repository.REVISION]));
		}
	}

	/// <summary>An item of a view: a folder, a file or a process item.</summary>
	public partial class Item : ViewMember
	{
		public new partial class Type : ViewMember.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}

			/// <summary>A new item of this type in a folder (stored by update()).</summary>
			public virtual Item createItem(Folder parent)
			{
				return Factories.createNew(this, parent, parent.getView());
			}

			public virtual EnumeratedProperty getStatusProperty()
			{
				string name = descriptor("StatusProperty");
				return name == null ? null : property(name) as EnumeratedProperty;
			}

			/// <summary>The property naming who is responsible for an item (its assignee).</summary>
			public virtual Property getAssignableProperty()
			{
				string name = descriptor("AssignableProperty");
				return name == null ? null : property(name);
			}
		}

		internal Item(Server server, Record record) : base(server, record)
		{
		}

		internal Item(com.tormelin.Type type, Folder parent, View view) : base(type, parent, view)
		{
		}

		public virtual int getItemID()
		{
			return getID();
		}

		/// <summary>The item's type (an item type).</summary>
		public new virtual Item.Type getType()
		{
			return (Item.Type) base.getType();
		}

		public virtual Folder getParentFolder()
		{
			if (m_record == null)
				return m_newParent;
			int parent = m_record.num("Parent");
			return parent == 0 ? null : (Folder) getView().wrapMember(repo().get(parent, KIND));
		}

		public virtual string getParentFolderName()
		{
			Folder f = getParentFolder();
			return f == null ? "" : f.getName();
		}

		/// <summary>The path of folder names from the root folder down to the item's folder,
		/// separated by '/'.</summary>
		public virtual string getParentFolderHierarchy()
		{
			Folder f = getParentFolder();
			return f == null ? "" : f.getFolderHierarchy();
		}

		/// <summary>Items can branch in views that branch on change.</summary>
		public virtual bool isBranchable()
		{
			View v = getView();
			return v != null && !v.isRoot() && !v.isReference();
		}

		public virtual void setValue(Property p, object value, bool checkRequired)
		{
			setValue(p, value);
		}

		/// <summary>Moves the item to another folder (of the same view: re-parenting; of another
		/// view: shared there and removed here).</summary>
		public virtual void moveTo(Folder target)
		{
			Security.demand(m_server, m_record, Permission.ITEM_MOVE);
			lock (Repository.sync)
			{
				if (target.getView().getID() == getView().getID())
				{
					m_record.set("Parent", target.getID());
				}
				else
				{
					Record share = shareRecord(target);
					markDeleted(m_record);
					m_server.forget(m_record);
					m_record = share;
					m_server.adopt(share, this);
				}
				Audit.record(this, "Moved", target);
				m_server.changed(typeName(), "moved", getView().getID());
			}
		}

		/// <summary>Shares the item into a folder: a new member there for the same object.</summary>
		public virtual Item shareTo(Folder target)
		{
			Security.demand(m_server, m_record, Permission.ITEM_SHARE);
			lock (Repository.sync)
			{
				Record share = shareRecord(target);
				Audit.record((Item) m_server.wrap(share), "Shared", target);
				m_server.changed(typeName(), "shared", target.getView().getID());
				return (Item) m_server.wrap(share);
			}
		}

		/// <summary>Shares the item into a folder, or, when the target view is a branching child
		/// of this item's view, shares it so it branches on change.</summary>
		public virtual Item smartShareTo(Folder target)
		{
			Item result = shareTo(target);
			if (!target.getView().isRoot() && !target.getView().isReference())
				lock (Repository.sync)
				{
					result.m_record.set("BranchOnChange", true);
					repo().save();
				}
			return result;
		}

		internal Record shareRecord(Folder target)
		{
			Repository r = repo();
			Record m = r.create(KIND, typeName());
			m.set("View", target.getView().getID());
			m.set("Parent", target.getID());
			m.set("Object", getObjectID());
			m.set("CreatedTime", System.DateTime.UtcNow);
			m.set("CreatedUserID", m_server.userID());
			return m;
		}

		/// <summary>The item as it is now in its view (a history revision resolves to the current one).</summary>
		public virtual Item resolve()
		{
			return m_record == null ? this : (Item) m_server.wrap(m_record);
		}
	}

	/// <summary>An item that can have child items of its own type (tasks, topics, requirements).</summary>
	public partial class TreeItem : Item
	{
		internal TreeItem(Server server, Record record) : base(server, record)
		{
		}

		internal TreeItem(com.tormelin.Type type, Folder parent, View view) : base(type, parent, view)
		{
		}

		internal virtual string parentProperty()
		{
			return "ParentID";
		}

		/// <summary>The object id of the parent item, -1 for a top-level one.</summary>
		public virtual int getParentID()
		{
			object v = raw(parentProperty());
			return v == null ? -1 : System.Convert.ToInt32(v);
		}

		/// <summary>Makes the item a child of another item of its type (stored now). Parents are
		/// named by object id.</summary>
		public virtual void moveTo(TreeItem parent)
		{
			for (TreeItem p = parent; p != null; p = p.parentItem())
				if (p.getObjectID() == getObjectID())
					throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "An item can't be moved below itself or one of its own children.");
			stage(parentProperty(), parent == null ? -1 : parent.getObjectID());
			update();
		}

		/// <summary>The parent item in this item's view, or null.</summary>
		internal TreeItem parentItem()
		{
			int parent = getParentID();
			if (parent <= 0 || m_record == null)
				return null;
			foreach (Record m in repo().find(KIND, "Object", parent))
				if (m.num("View") == m_record.num("View") && !m.flag("Deleted"))
					return getView().wrapMember(m) as TreeItem;
			return null;
		}

		public virtual TreeItem[] getChildren()
		{
			ArrayList list = new ArrayList();
			if (m_record != null)
				foreach (Record m in repo().find(KIND, "View", m_record.num("View")))
				{
					if (m.type != m_record.type || m.flag("Deleted"))
						continue;
					TreeItem child = getView().wrapMember(m) as TreeItem;
					if (child != null && child.getParentID() == getObjectID())
						list.Add(child);
				}
			return (TreeItem[]) list.ToArray(typeof(TreeItem));
		}
	}

	/// <summary>How a member follows its object: floating (tip) or pinned to a configuration,
	/// and whether a change branches it.</summary>
	public partial class ViewMemberBehavior
	{
		private readonly ViewMember m_member;
		private bool m_branchOnChange;
		private ViewConfiguration m_configuration;

		internal ViewMemberBehavior(ViewMember member)
		{
			m_member = member;
			m_branchOnChange = member.m_record.flag("BranchOnChange");
			int pinned = member.m_record.num("Pinned");
			Hashtable rev = null;
			if (pinned > 0)
				lock (Repository.sync)
					rev = member.objectRecord().revision(pinned);
			// A pinned member shows the configuration "as of its revision's time".
			m_configuration = rev != null ? new ViewConfiguration(ViewConfiguration.TIME, (System.DateTime) rev[Repository.MODIFIED_TIME], 0, null) : ViewConfiguration.createTip();
		}

		public virtual TypedResource.BranchState getBranchState()
		{
			View v = m_member.getView();
			if (v == null || v.isRoot())
				return TypedResource.BranchState.ROOT;
			Record obj = m_member.objectRecord();
			if (obj.num(ViewMember.ORIGIN_VIEW) == v.getID())
				return obj.num(ViewMember.ROOT, obj.id) == obj.id ? TypedResource.BranchState.ROOT : TypedResource.BranchState.BRANCHED;
			return TypedResource.BranchState.NOT_BRANCHED;
		}

		public virtual bool isBranchOnChange()
		{
			return m_branchOnChange;
		}

		public virtual void setBranchOnChange(bool branch)
		{
			m_branchOnChange = branch;
		}

		public virtual bool isPinned()
		{
			return !m_configuration.isTip();
		}

		public virtual ViewConfiguration getConfiguration()
		{
			return m_configuration;
		}

		public virtual void setConfiguration(ViewConfiguration configuration)
		{
			m_configuration = configuration;
		}

		public virtual void setFloatingConfiguration()
		{
			m_configuration = ViewConfiguration.createTip();
		}

		/// <summary>Stores the behavior: a pinned configuration is kept as the revision it
		/// selects at this moment.</summary>
		internal void applyTo(Record member)
		{
			member.set("BranchOnChange", m_branchOnChange);
			int pinned = 0;
			if (!m_configuration.isTip())
			{
				Hashtable rev = m_member.getView().revisionFor(m_member.objectRecord(), m_configuration);
				pinned = rev == null ? 0 : System.Convert.ToInt32(rev[Repository.REVISION]);
			}
			member.set("Pinned", pinned);
		}
	}

	/// <summary>One place an object is shared to: a member in a view's folder.</summary>
	public partial class Share
	{
		/// <summary>The properties of a share the client reads.</summary>
		public partial class Properties
		{
			public readonly Property ITEM_ID;

			internal Properties(Property itemID)
			{
				ITEM_ID = itemID;
			}
		}

		private readonly Server m_server;
		private readonly Record m_member;
		private readonly ViewMember m_of;

		internal Share(Server server, Record member, ViewMember of)
		{
			m_server = server;
			m_member = member;
			m_of = of;
		}

		private ViewMember member()
		{
			return (ViewMember) m_server.wrap(m_member);
		}

		public virtual int getObjectID()
		{
			return m_member.num("Object");
		}

		public virtual View getView()
		{
			return member().getView();
		}

		public virtual Project getProject()
		{
			return getView().getProject();
		}

		public virtual string getProjectName()
		{
			return getProject().getName();
		}

		public virtual string getViewPath()
		{
			return getView().getFullName();
		}

		public virtual string getFolderPath()
		{
			Item item = member() as Item;
			return item == null ? "" : item.getParentFolderHierarchy();
		}

		public virtual util.DotNotation getDotNotation()
		{
			return member().getDotNotation();
		}

		public virtual bool isDeleted()
		{
			return m_member.flag("Deleted");
		}

		/// <summary>True when the share is in the same view as, or a view related to, the item asked about.</summary>
		public virtual bool isRelated()
		{
			View a = getView();
			View b = m_of.getView();
			return a.getProject().getID() == b.getProject().getID();
		}

		/// <summary>How many child views share this member's object from this view.</summary>
		public virtual int getDerivedCount()
		{
			int count = 0;
			foreach (Record m in m_server.repo().find(ViewMember.KIND, "Object", getObjectID()))
			{
				Record v = m_server.repo().get(m.num("View"));
				if (v != null && v.num("Parent") == m_member.num("View") && !m.flag("Deleted"))
					count++;
			}
			return count;
		}

		public virtual Properties getProperties()
		{
			return new Properties(member().getType().getProperties().find("ID"));
		}

		public virtual object getValue(Property p)
		{
			return member().getValue(p);
		}
	}

	/// <summary>A stored file content (an attachment): a name and bytes.</summary>
	public partial class Content
	{
		internal const string KIND = "content";

		private readonly string m_name;
		private readonly java.io.File m_source;
		private Record m_record;
		private Server m_server;

		public Content(string name, java.io.File source)
		{
			m_name = name;
			m_source = source;
		}

		internal Content(Server server, Record record)
		{
			m_server = server;
			m_record = record;
			m_name = record.str("Name");
		}

		public virtual int getID()
		{
			return m_record == null ? -1 : m_record.id;
		}

		public virtual string getName()
		{
			return m_name;
		}

		/// <summary>Writes the content into a file.</summary>
		public virtual void toFile(java.io.File file)
		{
			byte[] data = m_record != null ? m_server.repo().readContent(m_record.str("Key")) : System.IO.File.ReadAllBytes(m_source.getPath());
			System.IO.File.WriteAllBytes(file.getPath(), data);
		}

		/// <summary>Stores a new content; gives its id.</summary>
		internal int store(Server server)
		{
			if (m_record != null)
				return m_record.id;
			lock (Repository.sync)
			{
				Repository r = server.repo();
				Record c = r.create(KIND, null);
				c.set("Name", m_name);
				c.set("Key", r.storeContent(System.IO.File.ReadAllBytes(m_source.getPath())));
				m_record = c;
				m_server = server;
				return c.id;
			}
		}
	}
}
