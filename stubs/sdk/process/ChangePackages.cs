// Stand-in for the server SDK: com.tormelin.ChangePackage (+ SessionType, State, Type and its
// ProcessItemProperty), Change (+ ChangeType, CommitAction, Type), ChangeCollection,
// ChangePackageCollection, ChangeSession, RollbackSession and the change-package members of
// CheckinManager, CheckinOptions, View and File. A check-in committed by a CheckinManager becomes a
// change package (a view member of the in-process server) holding one record of kind "change" per
// item revision it made, traced to its process item.
using System.Collections;
using com.tormelin.store;
using com.tormelin.exceptions;

namespace com.tormelin
{
	/// <summary>A session of changes kept as a change package.</summary>
	public interface ChangeSession
	{
		ChangePackage getChangePackage();
		string getName();
	}

	public partial class ChangePackage : ViewMember
	{
		/// <summary>How a package was made: by a check-in or by a compare/merge session.</summary>
		public sealed partial class SessionType
		{
			public static readonly SessionType CHECKIN = new SessionType(0);
			internal static readonly SessionType MERGE = new SessionType(1);

			internal readonly int m_id;

			private SessionType(int id)
			{
				m_id = id;
			}

			internal static SessionType fromID(int id)
			{
				return id == 1 ? MERGE : CHECKIN;
			}
		}

		public sealed partial class State
		{
			public static readonly State NEW = new State(0);
			internal static readonly State COMMITTED = new State(1);

			private readonly int m_id;

			private State(int id)
			{
				m_id = id;
			}

			public int getID()
			{
				return m_id;
			}
		}

		public new partial class Type : ViewMember.Type
		{
			/// <summary>The process item a package was made for (a link value to it).</summary>
			public partial class ProcessItemProperty : Property
			{
				internal ProcessItemProperty(Server server, Record record) : base(server, record)
				{
				}

				internal override object toValue(TypedResource owner, object raw)
				{
					return raw == null || owner == null ? null : new LinkValue(owner, getName());
				}

				public override string getDisplayValue(object value)
				{
					return value is LinkValue ? ((LinkValue) value).getDescription() : base.getDisplayValue(value);
				}
			}

			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		internal ChangePackage(Server server, Record record) : base(server, record)
		{
		}

		private ChangePackage(View view) : base(view.getServer().getTypes().CHANGE_PACKAGE, null, view)
		{
		}

		public virtual string getName()
		{
			return stringValue("Name") ?? "";
		}

		public virtual SessionType getSessionType()
		{
			return SessionType.fromID(intValue("SessionType"));
		}

		public virtual State getState()
		{
			return boolValue("Committed") ? State.COMMITTED : State.NEW;
		}

		public virtual bool isCommitted()
		{
			return getState() == State.COMMITTED;
		}

		public virtual User getResponsibility()
		{
			object id = raw("Responsibility");
			return id == null ? null : m_server.findUser(System.Convert.ToInt32(id));
		}

		/// <summary>The process item the package was made for, as its view shows it now.</summary>
		public virtual ViewMember getProcessItem()
		{
			if (raw("ProcessItem") == null)
				return null;
			return new LinkValue(this, "ProcessItem").toTormeLinItem();
		}

		/// <summary>The changes the package holds, in the order they were made.</summary>
		public virtual ChangeCollection getChanges()
		{
			ChangeCollection result = new ChangeCollection();
			if (m_record != null)
				foreach (Record r in repo().find(Change.KIND, "ChangePackageID", m_record.id))
					result.add(m_server.wrap(r));
			return result;
		}

		/// <summary>Opens the package's changes as a compare/merge session.</summary>
		public virtual ChangeSession open()
		{
			return open(isCommitted() || isReadOnly());
		}

		public virtual ChangeSession open(bool readOnly)
		{
			return viewcomparemerge.Session.forChangePackage(this, readOnly, false);
		}

		/// <summary>A new session that compares again what the package's session compared.</summary>
		public virtual ChangeSession restart()
		{
			return viewcomparemerge.Session.forChangePackage(this, false, true);
		}

		/// <summary>The package's session as it was saved, for going on with it.</summary>
		public virtual ChangeSession restore()
		{
			return viewcomparemerge.Session.forChangePackage(this, false, false);
		}

		/// <summary>Removes the package and its changes.</summary>
		public override void remove()
		{
			lock (Repository.sync)
			{
				foreach (Record r in repo().find(Change.KIND, "ChangePackageID", m_record.id))
				{
					repo().remove(r);
					m_server.forget(r);
				}
				foreach (Trace t in getTraces(true))
					if (!t.isDeleted())
						t.markDeleted(t.m_record);
			}
			base.remove();
		}

		/// <summary>The packages, in any view, whose process item is that (root) object.</summary>
		internal static ChangePackage[] forProcessItem(Server server, int rootObjectID)
		{
			ArrayList list = new ArrayList();
			foreach (Record m in server.repo().find(ViewMember.KIND))
			{
				if (m.type != "ChangePackage" || m.flag("Deleted"))
					continue;
				Record obj = server.repo().get(m.num("Object"));
				if (obj != null && obj.num("ProcessItemRoot") == rootObjectID && obj.get("ProcessItem") != null)
					list.Add(server.wrap(m));
			}
			return (ChangePackage[]) list.ToArray(typeof(ChangePackage));
		}

		/// <summary>Stores a committed package of changes (each a Hashtable of change values) made
		/// in a view, traces it to its process item and marks that item complete when asked.</summary>
		internal static ChangePackage commit(View view, string name, string description, SessionType session, Item processItem, ArrayList changes)
		{
			ChangePackage cp = new ChangePackage(view);
			Server server = view.getServer();
			cp.stage("Name", name == null || name.Length == 0 ? "Changes " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") : name);
			cp.stage("Description", description ?? "");
			cp.stage("Responsibility", server.userID());
			cp.stage("SessionType", session.m_id);
			cp.stage("Committed", true);
			cp.stage("CommittedTime", System.DateTime.UtcNow);
			cp.stage("ChangeCount", changes.Count);
			if (processItem != null)
			{
				LinkValue.set(cp, "ProcessItem", processItem);
				cp.stage("ProcessItem", processItem.getApplicationURL());
				cp.stage("ProcessItemRoot", processItem.getRootObjectID());
			}
			cp.update();
			lock (Repository.sync)
			{
				Repository repo = server.repo();
				foreach (Hashtable values in changes)
				{
					Record r = repo.create(Change.KIND, null);
					foreach (DictionaryEntry e in values)
						r.set((string) e.Key, e.Value);
					r.set("ChangePackageID", cp.getID());
					r.set("View", view.getID());
					r.set("CreatedTime", System.DateTime.UtcNow);
					r.set("CreatedUserID", server.userID());
				}
				repo.save();
			}
			if (processItem != null)
			{
				Trace trace = new Trace(view);
				trace.setSource(processItem);
				trace.setTarget(cp);
				trace.setTraceType(Trace.TraceType.PROCESS_ITEM);
				trace.unpinSource();
				trace.update();
			}
			return cp;
		}
	}

	public partial class ViewMember
	{
		/// <summary>This item's URL (by ids) as the server's application gives it.</summary>
		internal string getApplicationURL()
		{
			return UrlResolver.format(this, true);
		}
	}

	/// <summary>One change of a change package: an item's revision before (source) and after
	/// (target) it.</summary>
	public partial class Change : LiveObject
	{
		internal const string KIND = "change";

		public partial class Type : com.tormelin.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		public sealed partial class ChangeType
		{
			internal static readonly ChangeType ADD = new ChangeType(1, "Add");
			internal static readonly ChangeType MODIFY = new ChangeType(2, "Modify");
			internal static readonly ChangeType MOVE = new ChangeType(3, "Move");
			internal static readonly ChangeType SHARE = new ChangeType(4, "Share");
			internal static readonly ChangeType DELETE = new ChangeType(5, "Delete");

			internal readonly int m_code;
			private readonly string m_name;

			private ChangeType(int code, string name)
			{
				m_code = code;
				m_name = name;
			}

			public string getDisplayName()
			{
				return m_name;
			}

			internal static ChangeType fromCode(int code)
			{
				foreach (ChangeType t in new ChangeType[] { ADD, MODIFY, MOVE, SHARE, DELETE })
					if (t.m_code == code)
						return t;
				return null;
			}
		}

		/// <summary>What committing did with the change.</summary>
		public sealed partial class CommitAction
		{
			internal static readonly CommitAction APPLIED = new CommitAction(0, "Applied");
			internal static readonly CommitAction IGNORED = new CommitAction(1, "Ignored");

			private readonly int m_code;
			private readonly string m_name;

			private CommitAction(int code, string name)
			{
				m_code = code;
				m_name = name;
			}

			public int getCode()
			{
				return m_code;
			}

			public string getDisplayName()
			{
				return m_name;
			}
		}

		internal Change(Server server, Record record) : base(server, record)
		{
		}

		internal override string typeName()
		{
			return "Change";
		}

		/// <summary>The values of a change from an item revision to another (either may be null).</summary>
		internal static Hashtable describe(ChangeType type, ViewMember source, ViewMember target)
		{
			Hashtable v = new Hashtable();
			v["ChangeType"] = type.m_code;
			ViewMember any = target ?? source;
			v["ItemType"] = any.getType().getName();
			foreach (object[] end in new object[][] { new object[] { "Source", source }, new object[] { "Target", target } })
			{
				ViewMember m = (ViewMember) end[1];
				if (m == null)
					continue;
				string prefix = (string) end[0];
				Server s = m.getServer();
				v[prefix] = m.getApplicationURL();
				v[prefix + "URL"] = m.getApplicationURL();
				v[prefix + "Repository"] = s.getRepositoryID().ToString();
				v[prefix + "Member"] = m.getID();
				v[prefix + "Root"] = m.getRootObjectID();
				v[prefix + "Object"] = m.getObjectID();
				v[prefix + "View"] = m.getView().getID();
				v[prefix + "Type"] = m.getType().getName();
				v[prefix + "Description"] = m.getDisplayName();
				v[prefix + "Revision"] = m.getRevisionNumber();
				v[prefix + "Dot"] = m.getDotNotation().ToString();
			}
			return v;
		}

		public override string getDisplayName()
		{
			ChangeType t = getChangeType();
			string item = stringValue("TargetDescription") ?? stringValue("SourceDescription") ?? "";
			return (t == null ? "" : t.getDisplayName() + " ") + item;
		}

		public virtual ChangeType getChangeType()
		{
			return ChangeType.fromCode(intValue("ChangeType"));
		}

		public virtual CommitAction getCommitAction()
		{
			return intValue("CommitAction") == 1 ? CommitAction.IGNORED : CommitAction.APPLIED;
		}

		/// <summary>Whether the change takes part when its package's session is replayed.</summary>
		public virtual bool isEnabled()
		{
			return !boolValue("Disabled");
		}

		public virtual void setEnabled(bool enabled)
		{
			lock (Repository.sync)
			{
				m_record.set("Disabled", enabled ? (object) null : true);
				repo().save();
			}
		}

		/// <summary>The type of the changed item.</summary>
		public virtual com.tormelin.Type getItemType()
		{
			return m_server.getTypes().find(stringValue("ItemType"));
		}

		public virtual ChangePackage getChangePackage()
		{
			Record m = repo().get(intValue("ChangePackageID"), ViewMember.KIND);
			return m == null ? null : (ChangePackage) m_server.wrap(m);
		}

		public virtual View getView()
		{
			Record v = repo().get(intValue("View"), View.KIND);
			return v == null ? null : (View) m_server.wrap(v);
		}

		public virtual LinkValue getSourceLink()
		{
			return raw("Source") == null ? null : new LinkValue(this, "Source");
		}

		public virtual LinkValue getTargetLink()
		{
			return raw("Target") == null ? null : new LinkValue(this, "Target");
		}

		private Item revision(string end)
		{
			if (raw(end) == null)
				return null;
			Record m = repo().get(intValue(end + "Member"), ViewMember.KIND);
			ViewMember item = m == null ? null : (ViewMember) m_server.wrap(m);
			if (item == null)
				return null;
			int revision = intValue(end + "Revision");
			if (revision == item.getRevisionNumber())
				return item as Item;
			return (item.getFromHistory(revision) ?? item) as Item;
		}

		/// <summary>The item's revision before the change, or null for an added item.</summary>
		public virtual Item getSourceItem()
		{
			return revision("Source");
		}

		/// <summary>The item's revision the change made, or null for a deleted item.</summary>
		public virtual Item getTargetItem()
		{
			return revision("Target");
		}

		public virtual util.DotNotation getSourceVersion()
		{
			return new util.DotNotation(stringValue("SourceDot"));
		}

		public virtual util.DotNotation getTargetVersion()
		{
			return new util.DotNotation(stringValue("TargetDot"));
		}

		/// <summary>The changes with that item revision as their source.</summary>
		public static ChangeCollection findSource(ViewMember item)
		{
			return find(item, "Source");
		}

		/// <summary>The changes with that item revision as their target.</summary>
		public static ChangeCollection findTarget(ViewMember item)
		{
			return find(item, "Target");
		}

		private static ChangeCollection find(ViewMember item, string end)
		{
			ChangeCollection result = new ChangeCollection();
			Server s = item.getServer();
			foreach (Record r in s.repo().find(KIND, end + "Object", item.getObjectID()))
				if (r.num(end + "Revision") == item.getRevisionNumber() || !item.isFromHistory())
					result.add(s.wrap(r));
			return result;
		}
	}

	public partial class ChangeCollection : TormeLinCollection
	{
		public ChangeCollection()
		{
		}

		public virtual bool isEmpty()
		{
			return size() == 0;
		}

		public virtual CacheService getCache()
		{
			return new CacheService(this);
		}
	}

	public partial class ChangePackageCollection : TormeLinCollection
	{
		public ChangePackageCollection()
		{
		}

		public ChangePackageCollection(ChangePackage[] packages)
		{
			foreach (ChangePackage cp in packages)
				add(cp);
		}

		public virtual CacheService getCache()
		{
			return new CacheService(this);
		}

		/// <summary>The handle on the packages' changes.</summary>
		public virtual CacheService getChangeCache()
		{
			ArrayList changes = new ArrayList();
			foreach (ChangePackage cp in this)
				changes.AddRange(cp.getChanges().toList());
			return new CacheService(changes);
		}
	}

	public partial class View
	{
		/// <summary>The change packages of this view.</summary>
		public virtual ChangePackageCollection getChangePackages()
		{
			ChangePackageCollection result = new ChangePackageCollection();
			foreach (Record m in repo().find(ViewMember.KIND, "View", getID()))
				if (m.type == "ChangePackage" && !m.flag("Deleted"))
					result.add(m_server.wrap(m));
			return result;
		}
	}

	public partial class CheckinOptions
	{
		internal Label m_revisionLabel;
		internal Label m_buildLabel;
		internal Item[] m_crsToMarkFixed;

		public virtual void setRevisionLabel(Label label)
		{
			m_revisionLabel = label;
		}

		public virtual void setBuildLabel(Label label)
		{
			m_buildLabel = label;
		}

		public virtual Label getBuildLabel()
		{
			return m_buildLabel;
		}

		/// <summary>Change requests marked fixed (and addressed in the build label) on commit.</summary>
		public virtual void setCRsToMarkFixed(Item[] crs)
		{
			m_crsToMarkFixed = crs;
		}
	}

	public partial class CheckinManager
	{
		private ArrayList m_changes;
		private ChangePackage m_changePackage;

		/// <summary>The change package the last commit made (null when it made none).</summary>
		public virtual ChangePackage getChangePackage()
		{
			return m_changePackage;
		}

		partial void fileCheckedIn(File file, bool added)
		{
			if (m_changes == null)
				m_changes = new ArrayList();
			ViewMember before = added ? null : file.getFromHistory(file.getRevisionNumber() - 1);
			m_changes.Add(Change.describe(added ? Change.ChangeType.ADD : Change.ChangeType.MODIFY, before, file));
			CheckinOptions o = options();
			if (o.m_revisionLabel != null)
			{
				if (o.m_attachNewLabelsOnly)
				{
					bool attached = false;
					foreach (Label l in file.getAttachedLabels())
						if (l.getID() == o.m_revisionLabel.getID())
							attached = true;
					if (!attached)
						o.m_revisionLabel.attachTo(file);
				}
				else
					o.m_revisionLabel.moveItem(file);
			}
		}

		/// <summary>A queued move, share or removal done on commit is a change of the package.</summary>
		partial void itemCommitted(string verb, Item item, Item result, Folder target)
		{
			if (m_changes == null)
				m_changes = new ArrayList();
			if (verb == "move")
				m_changes.Add(Change.describe(Change.ChangeType.MOVE, item, result));
			else if (verb == "share")
				m_changes.Add(Change.describe(Change.ChangeType.SHARE, item, result));
			else
				m_changes.Add(Change.describe(Change.ChangeType.DELETE, item, null));
		}

		partial void committed()
		{
			CheckinOptions o = options();
			m_changePackage = null;
			if (o.m_crsToMarkFixed != null)
				foreach (Item item in o.m_crsToMarkFixed)
				{
					ChangeRequest cr = item as ChangeRequest;
					if (cr == null)
						continue;
					cr.setStatus(ChangeRequest.Status.FIXED);
					if (o.m_buildLabel != null)
						cr.stage("AddressedIn", o.m_buildLabel.getID());
					cr.update();
				}
			if (o.m_processItem != null && o.m_markProcessItemComplete)
				ProcessItem.markComplete(o.m_processItem);
			ArrayList changes = m_changes;
			m_changes = null;
			if (changes == null || changes.Count == 0)
				return;
			View view = getView();
			java.lang.Boolean create = view.getProject().getCreateCheckinChangePackage();
			if (create == null ? !view.getServer().canCreateCheckinChangePackages() : !create.booleanValue())
				return;
			m_changePackage = ChangePackage.commit(view, o.m_changePackageName ?? m_name, o.m_reason, ChangePackage.SessionType.CHECKIN, o.m_processItem, changes);
		}
	}

	/// <summary>Taking a file back to an older revision: a three-way merge of the revision being
	/// undone against the tip. The revisions' contents are written to temporary files.</summary>
	public partial class RollbackSession
	{
		/// <summary>One file of a rollback: the tip (target), the revision to undo (rollback) and
		/// the revision before it (ancestor), each with a temporary file of its content.</summary>
		public partial class Change
		{
			private readonly File m_target;
			private readonly File m_rollback;
			private readonly File m_ancestor;
			internal readonly java.io.File m_targetFile;
			internal readonly java.io.File m_rollbackFile;
			internal readonly java.io.File m_ancestorFile;

			internal Change(File target, File rollback, File ancestor)
			{
				m_target = target;
				m_rollback = rollback;
				m_ancestor = ancestor;
				m_targetFile = contentOf(target, "tip");
				m_rollbackFile = contentOf(rollback, "rollback");
				m_ancestorFile = contentOf(ancestor, "ancestor");
			}

			private static java.io.File contentOf(File revision, string tag)
			{
				string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "rollback-" + tag + "-" + System.Guid.NewGuid().ToString("N") + ".tmp");
				System.IO.File.WriteAllBytes(path, revision.repo().readContent(revision.stringValue("Content")));
				return new java.io.File(path);
			}

			public virtual java.io.File getTarget() { return m_targetFile; }
			public virtual ViewMember getTargetRevision() { return m_target; }
			public virtual java.io.File getRollback() { return m_rollbackFile; }
			public virtual ViewMember getRollbackRevision() { return m_rollback; }
			public virtual java.io.File getAncestor() { return m_ancestorFile; }
			public virtual ViewMember getAncestorRevision() { return m_ancestor; }
		}

		private Change[] m_changes;

		internal RollbackSession(Change[] changes)
		{
			m_changes = changes;
		}

		public virtual Change[] getChanges()
		{
			return m_changes;
		}

		/// <summary>Ends the session and deletes its temporary files.</summary>
		public virtual void remove()
		{
			foreach (Change c in m_changes)
				foreach (java.io.File f in new java.io.File[] { c.m_targetFile, c.m_rollbackFile, c.m_ancestorFile })
					if (System.IO.File.Exists(f.getAbsolutePath()))
						System.IO.File.Delete(f.getAbsolutePath());
			m_changes = new Change[0];
		}
	}

	public partial class File
	{
		/// <summary>A session for undoing this revision (from history) against the tip; null when
		/// it is the first revision or the tip itself.</summary>
		public virtual RollbackSession rollback()
		{
			if (!isFromHistory() || getRevisionNumber() <= 1)
				return null;
			File tip = (File) m_server.wrap(m_record);
			if (tip.getRevisionNumber() == getRevisionNumber())
				return null;
			File ancestor = (File) getFromHistory(getRevisionNumber() - 1);
			return new RollbackSession(new RollbackSession.Change[] { new RollbackSession.Change(tip, this, ancestor) });
		}
	}

	namespace util
	{
		public partial class DotNotation
		{
			/// <summary>Orders dot notations number by number ("1.10" after "1.9"): -1, 0 or 1.</summary>
			public virtual int compareTo(DotNotation other)
			{
				string[] a = ToString().Split('.');
				string[] b = other == null ? new string[0] : other.ToString().Split('.');
				for (int i = 0; i < a.Length && i < b.Length; i++)
				{
					int x, y;
					int c = int.TryParse(a[i], out x) && int.TryParse(b[i], out y) ? x.CompareTo(y) : string.CompareOrdinal(a[i], b[i]);
					if (c != 0)
						return c < 0 ? -1 : 1;
				}
				return a.Length == b.Length ? 0 : a.Length < b.Length ? -1 : 1;
			}
		}
	}
}
