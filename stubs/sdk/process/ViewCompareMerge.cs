// Stand-in for the server SDK: com.tormelin.viewcomparemerge (Session + State, ItemDifference,
// DifferenceType, MergeAction, MergeType, MergePreview, Options, Scope and the VCM properties,
// answered by the items got through a preview),
// the scopes com.tormelin.AnyScope, ItemTypeScope, ItemListScope, FolderScope, RevisionLabelScope
// and ProcessItemScope, com.tormelin.ProcessItem and FileMergeAdapter. A session compares the items
// of a source and a target view (matched by their root object), decides per item what a merge
// would do and keeps the user's choices; it can be saved to a file and restored, kept on the server
// as a change package and committed into the target view.
using System.Collections;
using System.Xml;
using com.tormelin.store;
using com.tormelin.exceptions;

namespace com.tormelin.viewcomparemerge
{
	/// <summary>What a session does: compare only, or carry changes between the views.</summary>
	public sealed partial class MergeType
	{
		public static readonly MergeType COMPARE = new MergeType(0, "Compare");
		public static readonly MergeType PROMOTE = new MergeType(1, "Promote");
		public static readonly MergeType REBASE = new MergeType(2, "Rebase");
		public static readonly MergeType REPLICATE = new MergeType(3, "Replicate");

		private readonly int m_id;
		private readonly string m_name;

		private MergeType(int id, string name)
		{
			m_id = id;
			m_name = name;
		}

		public string getName() { return m_name; }
		public int toInt() { return m_id; }

		internal static MergeType fromInt(int id)
		{
			foreach (MergeType t in new MergeType[] { COMPARE, PROMOTE, REBASE, REPLICATE })
				if (t.m_id == id)
					return t;
			return COMPARE;
		}
	}

	/// <summary>What a merge does with one difference.</summary>
	public sealed partial class MergeAction
	{
		public static readonly MergeAction IGNORE = new MergeAction(0, "Ignore");
		public static readonly MergeAction OVERWRITE = new MergeAction(1, "Overwrite");
		public static readonly MergeAction MERGE = new MergeAction(2, "Merge");
		public static readonly MergeAction MOVE_AND_MERGE = new MergeAction(3, "Move and Merge");
		public static readonly MergeAction NEEDS_REVIEW = new MergeAction(4, "Needs Review");

		private readonly int m_id;
		private readonly string m_name;

		private MergeAction(int id, string name)
		{
			m_id = id;
			m_name = name;
		}

		public int getID() { return m_id; }
		public string getName() { return m_name; }

		public static MergeAction[] getAllActions()
		{
			return new MergeAction[] { IGNORE, OVERWRITE, MERGE, MOVE_AND_MERGE, NEEDS_REVIEW };
		}

		public static MergeAction fromID(int id)
		{
			foreach (MergeAction a in getAllActions())
				if (a.m_id == id)
					return a;
			return null;
		}
	}

	/// <summary>How an item differs between the views.</summary>
	public sealed partial class DifferenceType
	{
		internal static readonly DifferenceType UNCHANGED = new DifferenceType(0, "Unchanged");
		internal static readonly DifferenceType ADDED = new DifferenceType(1, "Added in source");
		internal static readonly DifferenceType DELETED = new DifferenceType(2, "Not in source");
		internal static readonly DifferenceType CHANGED_IN_SOURCE = new DifferenceType(3, "Changed in source");
		internal static readonly DifferenceType CHANGED_IN_TARGET = new DifferenceType(4, "Changed in target");
		internal static readonly DifferenceType CHANGED_IN_BOTH = new DifferenceType(5, "Changed in both");
		internal static readonly DifferenceType MOVED = new DifferenceType(6, "Moved");
		internal static readonly DifferenceType DELETED_IN_TARGET = new DifferenceType(7, "Deleted in target");

		private readonly int m_id;
		private readonly string m_name;

		private DifferenceType(int id, string name)
		{
			m_id = id;
			m_name = name;
		}

		public int getID() { return m_id; }

		public bool isDifference()
		{
			return this != UNCHANGED;
		}

		public override string ToString()
		{
			return m_name;
		}

		internal static DifferenceType fromID(int id)
		{
			foreach (DifferenceType t in new DifferenceType[] { UNCHANGED, ADDED, DELETED, CHANGED_IN_SOURCE, CHANGED_IN_TARGET, CHANGED_IN_BOTH, MOVED, DELETED_IN_TARGET })
				if (t.m_id == id)
					return t;
			return null;
		}
	}

	/// <summary>The properties a merge preview's items carry about their difference (answered by
	/// the item, not stored).</summary>
	public partial class ViewCompareMergeProperty : EnumeratedProperty
	{
		internal ViewCompareMergeProperty(Server server, Record record) : base(server, record)
		{
		}
	}

	/// <summary>VCMMergeStatus: the code of the item's merge status, as an Integer.</summary>
	internal sealed class MergeStatusProperty : ViewCompareMergeProperty
	{
		internal MergeStatusProperty(Server server, Record record) : base(server, record)
		{
		}

		internal override object toValue(TypedResource owner, object raw)
		{
			return raw == null ? null : new java.lang.Integer((int) raw);
		}
	}

	public partial class DifferenceTypeProperty : ViewCompareMergeProperty
	{
		internal DifferenceTypeProperty(Server server, Record record) : base(server, record)
		{
		}

		public static DifferenceType toDifferenceType(EnumeratedValue value)
		{
			return value == null ? null : DifferenceType.fromID(value.getCode());
		}
	}

	public partial class MergeActionProperty : ViewCompareMergeProperty
	{
		internal MergeActionProperty(Server server, Record record) : base(server, record)
		{
		}
	}

	public partial class IsActionOverriddenProperty : ViewCompareMergeProperty
	{
		public readonly EnumeratedValue YES_VALUE = new EnumeratedValue(1, "Yes");

		internal IsActionOverriddenProperty(Server server, Record record) : base(server, record)
		{
		}
	}

	/// <summary>The part of the views a session compares.</summary>
	public abstract partial class Scope
	{
		internal abstract bool includes(Session session, Item item);

		/// <summary>Writes what the scope holds into an element of a saved session.</summary>
		internal abstract void save(XmlElement e);

		/// <summary>The scope a saved session's element holds, on the server it is joined to.</summary>
		internal static Scope restore(Server server, XmlElement e)
		{
			switch (e.GetAttribute("kind"))
			{
				case "any":
					AnyScope any = new AnyScope();
					foreach (XmlNode n in e.ChildNodes)
						any.add(restore(server, (XmlElement) n));
					return any;
				case "types":
					return new ItemTypeScope(types(server, e));
				case "items":
					return new ItemListScope(e.GetAttribute("roots"));
				case "folder":
					return new FolderScope(int.Parse(e.GetAttribute("folder")), bool.Parse(e.GetAttribute("subfolders")), types(server, e));
				case "label":
					return new RevisionLabelScope((Label) server.wrap(server.repo().get(int.Parse(e.GetAttribute("label")), Labels.LABEL)), types(server, e));
			}
			ViewMember m = (ViewMember) server.wrap(server.repo().get(int.Parse(e.GetAttribute("member")), ViewMember.KIND));
			ProcessItemScope scope = m is Item ? new ProcessItemScope((Item) m, bool.Parse(e.GetAttribute("exclude"))) : new ProcessItemScope(m);
			scope.setRollup(bool.Parse(e.GetAttribute("rollup")));
			return scope;
		}

		/// <summary>Writes the names of the types (none for all types).</summary>
		internal static void saveTypes(XmlElement e, TypeCollection types)
		{
			if (types == null)
				return;
			ArrayList names = new ArrayList();
			foreach (com.tormelin.Type t in types)
				names.Add(t.getName());
			e.SetAttribute("types", string.Join(",", names.ToArray()));
		}

		private static TypeCollection types(Server server, XmlElement e)
		{
			if (!e.HasAttribute("types"))
				return null;
			ArrayList list = new ArrayList();
			foreach (string name in e.GetAttribute("types").Split(','))
				if (server.getTypes().find(name) != null)
					list.Add(server.getTypes().find(name));
			return new TypeCollection((com.tormelin.Type[]) list.ToArray(typeof(com.tormelin.Type)));
		}
	}

	/// <summary>Per-type settings of a session.</summary>
	public partial class Options
	{
		internal CheckinOptions m_checkinOptions;
		internal readonly Hashtable m_verbose = new Hashtable();

		internal Options()
		{
		}

		public virtual void setCheckinOptions(CheckinOptions options)
		{
			m_checkinOptions = options;
		}

		/// <summary>With verbose differences, items of the type differing only in revision (not
		/// in values) count as changed.</summary>
		public virtual void setVerboseDifferences(Item.Type type, bool verbose)
		{
			m_verbose[type.getName()] = verbose;
		}

		internal bool isVerbose(com.tormelin.Type type)
		{
			object v = m_verbose[type.getName()];
			return v != null && (bool) v;
		}
	}

	/// <summary>The target view as the merge would leave it: its items are the merged results.</summary>
	public partial class MergePreview : View
	{
		private readonly Session m_session;

		/// <summary>The target view's members got through the preview belong to it (their view is
		/// the preview).</summary>
		internal MergePreview(Session session) : base(session.getTargetView(), session.getTargetView().getConfiguration())
		{
			m_session = session;
		}

		public virtual Session getSession()
		{
			return m_session;
		}

		public override string getDisplayName()
		{
			return m_session.getDescription();
		}

		/// <summary>Read-only with its session (committed, or opened read-only): the merge actions
		/// of a writable session's differences are taken in the preview.</summary>
		public override bool isReadOnly()
		{
			return m_session.isReadOnly();
		}

		/// <summary>Besides the target view's members, the preview shows the items a difference
		/// has only on the source side (added in the source, or deleted in the target): the merge
		/// may carry them over.</summary>
		internal override bool isVisible(Record member)
		{
			return base.isVisible(member) || sourceOnly().Contains(member);
		}

		/// <summary>A source-only item is a child of the folder matching its source folder.</summary>
		internal override ArrayList children(Folder folder)
		{
			ArrayList list = base.children(folder);
			foreach (Record m in sourceOnly())
			{
				Folder parent = ((Item) m_server.wrap(m)).getParentFolder();
				if (parent != null && parent.getRootObjectID() == folder.getRootObjectID() && !list.Contains(m))
					list.Add(m);
			}
			return list;
		}

		private ArrayList sourceOnly()
		{
			ArrayList list = new ArrayList();
			foreach (ItemDifference d in m_session.getDifferences())
				if (d.m_target == null && d.m_source != null)
					list.Add(d.m_source.m_record);
			return list;
		}
	}

	/// <summary>One item's difference between the source and target views and what to do with it.</summary>
	public partial class ItemDifference
	{
		private readonly Session m_session;
		internal readonly Item m_source;
		internal readonly Item m_target;
		internal readonly Item m_sourceAncestor;
		internal readonly Item m_targetAncestor;
		internal readonly DifferenceType m_type;
		internal readonly ArrayList m_changedProperties;
		internal MergeAction m_action;
		internal bool m_resolved;
		internal java.io.File m_mergedContent;

		internal ItemDifference(Session session, Item source, Item target, Item sourceAncestor, Item targetAncestor, DifferenceType type, ArrayList changedProperties)
		{
			m_session = session;
			m_source = source;
			m_target = target;
			m_sourceAncestor = sourceAncestor;
			m_targetAncestor = targetAncestor;
			m_type = type;
			// A change package's differences are compared here, as the views' are.
			m_changedProperties = changedProperties ?? (source != null && target != null ? Session.differs(source, target) : null);
			m_action = defaultAction();
			m_resolved = m_action != MergeAction.NEEDS_REVIEW && m_action != MergeAction.MERGE;
		}

		private MergeAction defaultAction()
		{
			if (m_session.getMergeType() == MergeType.COMPARE || m_type == DifferenceType.UNCHANGED || m_type == DifferenceType.CHANGED_IN_TARGET || m_type == DifferenceType.DELETED || m_type == DifferenceType.DELETED_IN_TARGET)
				return MergeAction.IGNORE;
			if (m_type == DifferenceType.CHANGED_IN_BOTH)
				return m_source is File && !((File) m_source).isBinary() ? MergeAction.MERGE : MergeAction.NEEDS_REVIEW;
			if (m_type == DifferenceType.MOVED)
				return MergeAction.MOVE_AND_MERGE;
			return MergeAction.OVERWRITE;
		}

		public virtual Session getSession() { return m_session; }
		public virtual DifferenceType getDifferenceType() { return m_type; }
		public virtual MergeAction getAction() { return m_action; }
		public virtual Item getSourceItem() { return m_source; }
		public virtual Item getTargetItem() { return m_target; }
		public virtual Item getSourceAncestor() { return m_sourceAncestor; }
		public virtual Item getTargetAncestor() { return m_targetAncestor; }

		public virtual Item.Type getType()
		{
			return (Item.Type) (m_source ?? m_target).getType();
		}

		/// <summary>The item as the merge leaves it: the source's when it is carried over, else the target's.</summary>
		public virtual Item getMergedItem()
		{
			if (m_action == MergeAction.IGNORE || m_source == null)
				return m_target;
			return m_target ?? m_source;
		}

		/// <summary>The source revision compared (the common ancestor's when the source has none).</summary>
		public virtual Item getSourceItemForCompare()
		{
			return m_source ?? m_sourceAncestor;
		}

		public virtual Item getTargetItemForCompare()
		{
			return m_target ?? m_targetAncestor;
		}

		public virtual bool isLegalAction(MergeAction action)
		{
			if (action == MergeAction.IGNORE || action == MergeAction.NEEDS_REVIEW)
				return true;
			if (m_session.getMergeType() == MergeType.COMPARE || m_source == null)
				return false;
			if (action == MergeAction.MERGE)
				return m_target != null && m_type != DifferenceType.UNCHANGED;
			if (action == MergeAction.MOVE_AND_MERGE)
				return m_type == DifferenceType.MOVED;
			return true;
		}

		public virtual void setAction(MergeAction action)
		{
			if (m_session.isReadOnly())
				throw new SDKRuntimeException("The session is read-only.");
			if (!isLegalAction(action))
				throw new SDKRuntimeException("The action " + action.getName() + " does not apply to this difference.");
			m_action = action;
			m_resolved = action != MergeAction.NEEDS_REVIEW;
			m_session.m_dirty = true;
			// A file to merge that nobody merged yet is merged now; with conflicts it stays
			// unresolved for Merge Content.
			if (isFileMerge() && action == MergeAction.MERGE && m_mergedContent == null)
			{
				m_resolved = false;
				new BuiltInMerge(this).merge();
			}
		}

		/// <summary>A file changed on both sides, merged line by line.</summary>
		public virtual bool isFileMerge()
		{
			return m_source is File && m_target != null && (m_action == MergeAction.MERGE || m_action == MergeAction.MOVE_AND_MERGE || m_action == MergeAction.NEEDS_REVIEW);
		}

		public virtual bool isUnresolved()
		{
			return !m_resolved;
		}

		internal bool isActionOverridden()
		{
			return m_action != defaultAction();
		}

		/// <summary>The merge status code (VCMMergeStatus): 1 unchanged, 3 unresolved, 2 resolved
		/// (a change on both sides, or an action the user chose), 4 changed.</summary>
		internal int getMergeStatus()
		{
			if (!m_type.isDifference())
				return 1;
			if (isUnresolved())
				return 3;
			return m_type == DifferenceType.CHANGED_IN_BOTH || isActionOverridden() ? 2 : 4;
		}

		public virtual bool isUnresolvedFileMerge()
		{
			return isFileMerge() && isUnresolved();
		}

		/// <summary>A non-file item whose properties were changed on both sides.</summary>
		public virtual bool isPropertyMergeFor(Property p)
		{
			return !(m_source is File) && m_type == DifferenceType.CHANGED_IN_BOTH && m_changedProperties != null && m_changedProperties.Contains(p.getName());
		}

		public virtual bool isUnresolvedPropertyMerge()
		{
			return !(m_source is File) && m_type == DifferenceType.CHANGED_IN_BOTH && isUnresolved();
		}

		public virtual bool isUnresolvedPropertyMergeFor(Property p)
		{
			return isPropertyMergeFor(p) && isUnresolved();
		}

		/// <summary>The merged file content a merge stored for the difference, or null.</summary>
		public virtual java.io.File getMergedFileContent()
		{
			return m_mergedContent;
		}

		internal void setMergedFileContent(java.io.File content)
		{
			m_mergedContent = content;
			m_resolved = true;
			m_session.m_dirty = true;
		}

		/// <summary>Property name -> { property, value } chosen for a property merge.</summary>
		private readonly Hashtable m_mergedValues = new Hashtable();

		/// <summary>Chooses the merged value of a property the item's merge decides; once every
		/// such property has one, the difference is resolved as a merge.</summary>
		public virtual void setMergedValue(Property p, object value)
		{
			if (m_session.isReadOnly() || !isPropertyMergeFor(p))
				throw new SDKRuntimeException("The property " + p.getName() + " is not merged here.");
			m_mergedValues[p.getName()] = new object[] { p, value };
			m_session.m_dirty = true;
			foreach (string name in m_changedProperties)
				if (name != "Content" && !m_mergedValues.ContainsKey(name))
					return;
			m_action = MergeAction.MERGE;
			m_resolved = true;
		}

		/// <summary>Does the action in the target view: the source's values (or the merged content
		/// and values) become a new revision of the target item, an item only in the source is
		/// added to the matching folder, a moved one is moved. A new revision keeps the source
		/// revision as the objects' last common one. Returns the change made (as a change package
		/// records it), or null.</summary>
		internal Hashtable commit(View target)
		{
			if (m_source == null || m_action == MergeAction.IGNORE || m_action == MergeAction.NEEDS_REVIEW)
				return null;
			if (m_target == null)
			{
				Folder parent = m_source.getParentFolder();
				Folder folder = (parent == null ? null : ProcessItem.find(target, parent.getRootObjectID()) as Folder) ?? target.getRootFolder();
				Item added;
				lock (Repository.sync)
				{
					// The source's object branches into the folder with its history, so later
					// compares find the revision both last shared.
					Record share = m_source.shareRecord(folder);
					share.set("BranchOnChange", true);
					added = (Item) target.getServer().wrap(share);
					added.branchIfNeeded();
					added.repo().save();
					target.getServer().changed(added.typeName(), "added", target.getID());
				}
				return Change.describe(Change.ChangeType.ADD, null, added);
			}
			Item before = (Item) m_target.getFromHistory(m_target.getRevisionNumber());
			if (m_action == MergeAction.MOVE_AND_MERGE)
			{
				Folder parent = m_source.getParentFolder();
				Folder folder = parent == null ? null : ProcessItem.find(target, parent.getRootObjectID()) as Folder;
				if (folder == null)
					return null;
				m_target.moveTo(folder);
				return Change.describe(Change.ChangeType.MOVE, before, m_target);
			}
			if (m_action == MergeAction.OVERWRITE)
				copy(m_source, m_target, m_changedProperties);
			else if (m_source is File)
			{
				stageContent((File) m_target, System.IO.File.ReadAllBytes(m_mergedContent.getAbsolutePath()));
			}
			else
				foreach (string name in m_changedProperties)
				{
					object[] chosen = (object[]) m_mergedValues[name];
					if (chosen != null)
						m_target.setValue((Property) chosen[0], chosen[1]);
					else if (m_sourceAncestor == null || !Session.same(m_sourceAncestor.raw(name), m_source.raw(name)))
						m_target.stage(name, m_source.raw(name));
				}
			m_target.update();
			lock (Repository.sync)
			{
				Record so = m_source.objectRecord(), to = m_target.objectRecord();
				so.set("~MergeBase." + to.id, new int[] { so.id, m_source.getRevisionNumber() });
				to.set("~MergeBase." + so.id, new int[] { so.id, m_source.getRevisionNumber() });
			}
			return Change.describe(Change.ChangeType.MODIFY, before, m_target);
		}

		/// <summary>Stages the values of those names (the content as the file's own) from an item on another.</summary>
		private static void copy(Item from, Item to, ArrayList names)
		{
			foreach (string name in names)
				if (name != "Content")
					to.stage(name, from.raw(name));
			if (names.Contains("Content") && from is File)
				stageContent((File) to, ((File) from).readContent());
		}

		private static void stageContent(File to, byte[] data)
		{
			foreach (DictionaryEntry e in CheckinManager.storedContent(to, data))
				to.stage((string) e.Key, e.Value);
		}

		/// <summary>The built-in three-way merge of a file difference nobody merged by hand.</summary>
		private sealed class BuiltInMerge : FileMergeAdapter
		{
			internal BuiltInMerge(ItemDifference difference) : base(difference)
			{
			}

			public override string getApplication()
			{
				return null;
			}
		}
	}

	/// <summary>A comparison of two views (or the changes of a package, or a rollback) and the
	/// merge decided on it.</summary>
	public partial class Session : ChangeSession
	{
		public sealed partial class State
		{
			public static readonly State COMPARED = new State(0);
			public static readonly State COMMITTED = new State(1);
			public static readonly State CLOSED = new State(2);

			internal readonly int m_id;

			private State(int id)
			{
				m_id = id;
			}

			internal static State fromID(int id)
			{
				return id == 1 ? COMMITTED : id == 2 ? CLOSED : COMPARED;
			}
		}

		private Server m_server;
		private ServerInfo m_serverInfo;
		private int m_sourceViewID;
		private int m_targetViewID;
		private MergeType m_mergeType;
		private readonly Options m_options = new Options();
		private Scope m_scope;
		private State m_state = State.COMPARED;
		private bool m_readOnly;
		private bool m_rollback;
		private int m_changePackageID;
		/// <summary>The change package the session is kept as (saved or committed), when it was not
		/// made from a package.</summary>
		private int m_sessionPackageID;
		private string m_description;
		private string m_rootDirectory;
		private object m_applicationObject;
		internal bool m_dirty;
		private ArrayList m_differences;
		private Hashtable m_savedActions;
		/// <summary>A restored session's saved scope, made on the server it is joined to.</summary>
		private XmlElement m_savedScope;
		private readonly ArrayList m_locked = new ArrayList();
		private MergePreview m_preview;

		/// <summary>A session comparing (and merging from) the source view into the target view.</summary>
		public Session(View source, View target, MergeType type)
		{
			m_server = target.getServer();
			m_serverInfo = m_server.getServerInfo();
			m_sourceViewID = source.getID();
			m_targetViewID = target.getID();
			m_mergeType = type;
			m_description = type.getName() + " " + source.getName() + " / " + target.getName();
			m_rootDirectory = target.getPath();
		}

		private Session()
		{
		}

		// ---- making sessions ----

		/// <summary>A session undoing the changes of a committed package: its target revisions are
		/// compared with the revisions before them.</summary>
		public static Session forRollback(ChangePackage cp)
		{
			if (cp == null)
				throw new SDKRuntimeException("A rollback needs a committed change package.");
			Session s = new Session(cp.getView(), cp.getView(), MergeType.REBASE);
			s.m_rollback = true;
			s.m_changePackageID = cp.getID();
			s.m_description = "Rollback " + cp.getDisplayName();
			return s;
		}

		/// <summary>The session of a change package: the changes it holds as differences.</summary>
		internal static Session forChangePackage(ChangePackage cp, bool readOnly, bool restart)
		{
			Session s = new Session(cp.getView(), cp.getView(), MergeType.COMPARE);
			s.m_changePackageID = cp.getID();
			s.m_readOnly = readOnly;
			s.m_description = cp.getDisplayName();
			if (cp.isCommitted() && !restart)
				s.m_state = State.COMMITTED;
			return s;
		}

		// ---- comparing ----

		private ArrayList differences()
		{
			if (m_differences == null)
			{
				m_differences = compare();
				if (m_savedActions != null)
					foreach (ItemDifference d in m_differences)
					{
						object a = m_savedActions[(d.m_source ?? d.m_target).getRootObjectID()];
						if (a != null && MergeAction.fromID((int) a) != null)
						{
							// A restored choice is resolved as a new one is; a merge's content and
							// values are not saved, so it is to be merged again.
							d.m_action = MergeAction.fromID((int) a);
							d.m_resolved = d.m_action != MergeAction.NEEDS_REVIEW && d.m_action != MergeAction.MERGE;
						}
					}
			}
			return m_differences;
		}

		private ArrayList compare()
		{
			ArrayList result = new ArrayList();
			if (m_changePackageID > 0)
			{
				Record cp = m_server.repo().get(m_changePackageID, ViewMember.KIND);
				ChangePackage package = cp == null ? null : (ChangePackage) m_server.wrap(cp);
				if (package != null)
					foreach (Change c in package.getChanges())
					{
						Item before = c.getSourceItem();
						Item after = c.getTargetItem();
						if (m_rollback)
							result.Add(new ItemDifference(this, before, after == null ? null : (Item) after.resolve(), after, before, before == null ? DifferenceType.DELETED : DifferenceType.CHANGED_IN_SOURCE, null));
						else
							result.Add(new ItemDifference(this, after, before, before, before, before == null ? DifferenceType.ADDED : after == null ? DifferenceType.DELETED : DifferenceType.CHANGED_IN_SOURCE, null));
					}
				return result;
			}
			Hashtable source = items(getSourceView());
			Hashtable target = items(getTargetView());
			ArrayList roots = new ArrayList(source.Keys);
			foreach (object k in target.Keys)
				if (!source.ContainsKey(k))
					roots.Add(k);
			roots.Sort();
			foreach (int root in roots)
			{
				Item s = (Item) source[root];
				Item t = (Item) target[root];
				if (m_scope != null && !((s != null && m_scope.includes(this, s)) || (t != null && m_scope.includes(this, t))))
					continue;
				result.Add(difference(s, t));
			}
			return result;
		}

		private Hashtable items(View view)
		{
			Hashtable map = new Hashtable();
			foreach (Record m in view.repo().find(ViewMember.KIND, "View", view.getID()))
			{
				if (!view.isVisible(m))
					continue;
				Item item = m_server.wrap(m) as Item;
				if (item != null && !(item is Audit))
					map[item.getRootObjectID()] = item;
			}
			return map;
		}

		/// <summary>The difference of an item present in one or both views. The common ancestor
		/// is the revision both sides last shared (the source revision a commit between them last
		/// merged, else the branch point of a branched object).</summary>
		private ItemDifference difference(Item s, Item t)
		{
			if (t == null)
				return new ItemDifference(this, s, null, null, null, deletedIn(getTargetView(), s) ? DifferenceType.DELETED_IN_TARGET : DifferenceType.ADDED, null);
			if (s == null)
				return new ItemDifference(this, null, t, null, null, DifferenceType.DELETED, null);
			Item ancestor = null;
			bool sourceChanged, targetChanged;
			if (s.getObjectID() == t.getObjectID())
			{
				int sr = s.getRevisionNumber(), tr = t.getRevisionNumber();
				ancestor = (Item) (sr < tr ? s : t);
				sourceChanged = sr > tr;
				targetChanged = tr > sr;
			}
			else
			{
				int baseRev = branchBase(s, t);
				ancestor = mergeBase(s, t) ?? (baseRev > 0 ? (Item) (s.getObjectID() == s.getRootObjectID() ? s : t).getFromHistory(baseRev) : null);
				sourceChanged = ancestor == null || differs(ancestor, s).Count > 0;
				targetChanged = ancestor == null || differs(ancestor, t).Count > 0;
			}
			ArrayList changed = differs(s, t);
			bool verbose = m_options.isVerbose(s.getType());
			if (changed.Count == 0 && !(verbose && (sourceChanged || targetChanged)))
			{
				string sf = s.getParentFolderHierarchy(), tf = t.getParentFolderHierarchy();
				return new ItemDifference(this, s, t, ancestor, ancestor, sf == tf ? DifferenceType.UNCHANGED : DifferenceType.MOVED, changed);
			}
			DifferenceType type = sourceChanged && targetChanged ? DifferenceType.CHANGED_IN_BOTH : targetChanged ? DifferenceType.CHANGED_IN_TARGET : DifferenceType.CHANGED_IN_SOURCE;
			return new ItemDifference(this, s, t, ancestor, ancestor, type, changed);
		}

		/// <summary>The revision the last commit between the two objects merged from its source
		/// (kept on both objects as { object, revision }), or null.</summary>
		private static Item mergeBase(Item s, Item t)
		{
			int[] point = s.objectRecord().ints("~MergeBase." + t.getObjectID());
			return point.Length < 2 ? null : (Item) (point[0] == t.getObjectID() ? t : s).getFromHistory(point[1]);
		}

		/// <summary>True when the view had the item and deleted it.</summary>
		private static bool deletedIn(View view, Item item)
		{
			foreach (Record m in view.repo().find(ViewMember.KIND, "View", view.getID()))
			{
				Record obj = view.repo().get(m.num("Object"));
				if (m.flag("Deleted") && obj != null && obj.num(ViewMember.ROOT, obj.id) == item.getRootObjectID())
					return true;
			}
			return false;
		}

		/// <summary>The revision of the root object a branched object started from (0 if unknown).</summary>
		private int branchBase(Item a, Item b)
		{
			foreach (Item i in new Item[] { a, b })
			{
				Record obj = i.objectRecord();
				if (obj != null && obj.id != obj.num(ViewMember.ROOT, obj.id))
					return obj.num("~BranchBase");
			}
			return 0;
		}

		/// <summary>The names of the stored properties whose values differ between two items.</summary>
		internal static ArrayList differs(Item a, Item b)
		{
			ArrayList names = new ArrayList();
			foreach (Property p in a.getType().getProperties().toList())
			{
				if (p.isCalculated())
					continue;
				object x = a.raw(p.getName()), y = b.raw(p.getName());
				if (!same(x, y))
					names.Add(p.getName());
			}
			object cx = a.raw("Content"), cy = b.raw("Content");
			if (!same(cx, cy))
				names.Add("Content");
			return names;
		}

		internal static bool same(object x, object y)
		{
			if (x is System.Array && y is System.Array)
			{
				System.Array ax = (System.Array) x, ay = (System.Array) y;
				if (ax.Length != ay.Length)
					return false;
				for (int i = 0; i < ax.Length; i++)
					if (!Repository.sameValue(ax.GetValue(i), ay.GetValue(i)))
						return false;
				return true;
			}
			return Repository.sameValue(x, y);
		}

		// ---- reading ----

		public virtual ItemDifference[] getDifferences()
		{
			return (ItemDifference[]) differences().ToArray(typeof(ItemDifference));
		}

		private ItemDifference find(Item item, int which)
		{
			if (item == null)
				return null;
			foreach (ItemDifference d in differences())
			{
				Item i = which == 0 ? d.m_source : which == 1 ? d.m_target : d.getMergedItem();
				if (i != null && i.getRootObjectID() == item.getRootObjectID())
					return d;
			}
			return null;
		}

		public virtual ItemDifference getDifferencesForSourceItem(Item item) { return find(item, 0); }
		public virtual ItemDifference getDifferencesForTargetItem(Item item) { return find(item, 1); }
		public virtual ItemDifference getDifferencesForMergedItem(Item item) { return find(item, 2); }

		/// <summary>For each target item, its match in the source view (items with no match are left out).</summary>
		public virtual ViewMemberCollection getSourceMatchesForTargetItems(ViewMemberCollection targets)
		{
			Hashtable source = items(getSourceView());
			ViewMemberCollection result = new ViewMemberCollection();
			foreach (ViewMember t in targets)
			{
				object s = source[t.getRootObjectID()];
				if (s != null)
					result.add(s);
			}
			return result;
		}

		public virtual View getSourceView()
		{
			Record r = m_server.repo().get(m_sourceViewID, View.KIND);
			return r == null ? null : (View) m_server.wrap(r);
		}

		public virtual View getTargetView()
		{
			Record r = m_server.repo().get(m_targetViewID, View.KIND);
			return r == null ? null : (View) m_server.wrap(r);
		}

		public virtual MergePreview getMergePreview()
		{
			if (m_preview == null)
				m_preview = new MergePreview(this);
			return m_preview;
		}

		public virtual ChangePackage getChangePackage()
		{
			int id = m_changePackageID > 0 ? m_changePackageID : m_sessionPackageID;
			Record r = id <= 0 ? null : m_server.repo().get(id, ViewMember.KIND);
			return r == null || r.flag("Deleted") ? null : (ChangePackage) m_server.wrap(r);
		}

		public virtual string getName() { return m_description; }

		/// <summary>Names the session (and the change package it is kept as).</summary>
		public virtual void setName(string name)
		{
			m_description = name;
			m_dirty = true;
		}
		public virtual string getDescription() { return m_description; }
		public virtual Server getServer() { return m_server; }
		public virtual ServerInfo getServerInfo() { return m_serverInfo; }
		public virtual MergeType getMergeType() { return m_mergeType; }
		public virtual Options getOptions() { return m_options; }
		public virtual State getSessionState() { return m_state; }
		public virtual bool isCommitted() { return m_state == State.COMMITTED; }
		public virtual bool isReadOnly() { return m_readOnly || m_state != State.COMPARED; }
		public virtual bool isRollbackSession() { return m_rollback; }
		public virtual bool isDirty() { return m_dirty; }
		public virtual object getApplicationObject() { return m_applicationObject; }
		public virtual void setApplicationObject(object o) { m_applicationObject = o; }
		public virtual string getRootDirectory() { return m_rootDirectory; }

		public virtual bool hasAlternatePathSet()
		{
			View t = getTargetView();
			return m_rootDirectory != null && t != null && m_rootDirectory != t.getPath();
		}

		public virtual Scope getScope() { return m_scope; }

		public virtual void setScope(Scope scope)
		{
			m_scope = scope;
			m_differences = null;
			m_dirty = true;
		}

		/// <summary>True when no difference waits for a decision (and the session can still change).</summary>
		public virtual bool canCommit()
		{
			if (isReadOnly() || m_mergeType == MergeType.COMPARE && !m_rollback)
				return false;
			foreach (ItemDifference d in differences())
				if (d.isUnresolved())
					return false;
			return true;
		}

		/// <summary>Keeps the session on the server as an uncommitted change package of the target
		/// view, named after it (the package is renamed on later saves).</summary>
		public virtual void update()
		{
			ChangePackage cp = getChangePackage();
			if (cp == null)
			{
				cp = ChangePackage.forSession(getTargetView(), m_description);
				m_sessionPackageID = cp.getID();
			}
			else if (!cp.isCommitted() && cp.getName() != m_description)
			{
				cp.stage("Name", m_description);
				cp.update();
			}
			m_dirty = false;
		}

		/// <summary>Carries the chosen actions into the target view and records what they changed
		/// as the session's committed change package; the session is then committed (read-only).
		/// Refused while it can't be committed (a difference unresolved, read-only, a compare).</summary>
		public virtual void commit()
		{
			if (!canCommit())
				throw new SDKRuntimeException("The session can't be committed: it is read-only, a compare, or a difference is unresolved.");
			View target = getTargetView();
			ArrayList changes = new ArrayList();
			foreach (ItemDifference d in differences())
			{
				Hashtable change = d.commit(target);
				if (change != null)
					changes.Add(change);
			}
			ChangePackage saved = m_sessionPackageID > 0 ? getChangePackage() : null;
			if (saved != null)
				saved.remove();
			m_sessionPackageID = ChangePackage.commit(target, m_description, "", ChangePackage.SessionType.MERGE, null, changes).getID();
			m_state = State.COMMITTED;
			m_dirty = false;
		}

		// ---- locks ----

		public virtual int getLockCount() { return m_locked.Count; }
		public virtual bool hasLocks() { return m_locked.Count > 0; }

		public virtual void removeLocks()
		{
			foreach (Item i in m_locked)
				if (i.myLock() != ViewMember.MyLock.NOT_LOCKED_BY_ME)
					i.putLock(ViewMember.LockType.UNLOCKED, false);
			m_locked.Clear();
		}

		public virtual void close()
		{
			removeLocks();
			m_state = State.CLOSED;
		}

		/// <summary>Joins a restored session to a (logged-on) server of its repository.</summary>
		public virtual void connect(Server server)
		{
			m_server = server;
			m_serverInfo = server.getServerInfo();
			m_differences = null;
			if (m_savedScope != null)
				m_scope = Scope.restore(server, m_savedScope);
			if (m_assertLock && m_savedUser != 0 && m_savedUser != server.userID())
				m_readOnly = true;
		}

		// ---- saving ----

		/// <summary>Saves the session to a file: its views, type, settings, scope and the
		/// actions chosen (with <paramref name="full"/>, also the difference list as compared).</summary>
		public virtual void saveTo(java.io.File file, bool full)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("vcmsession");
			root.SetAttribute("host", m_serverInfo == null ? "" : m_serverInfo.getHost());
			root.SetAttribute("port", m_serverInfo == null ? "0" : m_serverInfo.getPort().ToString());
			root.SetAttribute("connection", m_serverInfo == null ? "0" : m_serverInfo.getConnectionType().ToString());
			root.SetAttribute("repository", m_server.getRepositoryID().ToString());
			root.SetAttribute("source", m_sourceViewID.ToString());
			root.SetAttribute("target", m_targetViewID.ToString());
			root.SetAttribute("type", m_mergeType.toInt().ToString());
			root.SetAttribute("state", m_state.m_id.ToString());
			root.SetAttribute("rollback", m_rollback.ToString());
			root.SetAttribute("changepackage", m_changePackageID.ToString());
			root.SetAttribute("sessionpackage", m_sessionPackageID.ToString());
			root.SetAttribute("description", m_description ?? "");
			root.SetAttribute("root", m_rootDirectory ?? "");
			root.SetAttribute("user", m_server.userID().ToString());
			doc.AppendChild(root);
			if (m_scope != null)
			{
				XmlElement scope = doc.CreateElement("scope");
				m_scope.save(scope);
				root.AppendChild(scope);
			}
			foreach (ItemDifference d in differences())
			{
				XmlElement e = doc.CreateElement("difference");
				e.SetAttribute("root", (d.m_source ?? d.m_target).getRootObjectID().ToString());
				e.SetAttribute("action", d.m_action.getID().ToString());
				if (full)
					e.SetAttribute("type", d.m_type.getID().ToString());
				root.AppendChild(e);
			}
			doc.Save(file.getAbsolutePath());
			m_dirty = false;
		}

		/// <summary>Reads a saved session; it is joined to a server by connect(). With
		/// <paramref name="assertLock"/> a session saved by another user is opened read-only.</summary>
		public static Session restoreFrom(java.io.File file, bool assertLock)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(file.getAbsolutePath());
			}
			catch (XmlException e)
			{
				throw new java.io.IOException(e.Message);
			}
			XmlElement root = doc.DocumentElement;
			if (root == null || root.Name != "vcmsession")
				throw new java.io.IOException("Not a saved compare/merge session: " + file.getPath());
			Session s = new Session();
			s.m_serverInfo = new ServerInfo();
			s.m_serverInfo.setHost(root.GetAttribute("host"));
			s.m_serverInfo.setPort(int.Parse(root.GetAttribute("port")));
			s.m_serverInfo.setConnectionType(int.Parse(root.GetAttribute("connection")));
			s.m_sourceViewID = int.Parse(root.GetAttribute("source"));
			s.m_targetViewID = int.Parse(root.GetAttribute("target"));
			s.m_mergeType = MergeType.fromInt(int.Parse(root.GetAttribute("type")));
			s.m_state = State.fromID(int.Parse(root.GetAttribute("state")));
			s.m_rollback = bool.Parse(root.GetAttribute("rollback"));
			s.m_changePackageID = int.Parse(root.GetAttribute("changepackage"));
			int.TryParse(root.GetAttribute("sessionpackage"), out s.m_sessionPackageID);
			s.m_description = root.GetAttribute("description");
			s.m_rootDirectory = root.GetAttribute("root");
			s.m_savedScope = root["scope"];
			s.m_savedActions = new Hashtable();
			foreach (XmlNode n in root.ChildNodes)
			{
				XmlElement e = n as XmlElement;
				if (e != null && e.Name == "difference")
					s.m_savedActions[int.Parse(e.GetAttribute("root"))] = int.Parse(e.GetAttribute("action"));
			}
			s.m_savedUser = int.Parse(root.GetAttribute("user"));
			s.m_assertLock = assertLock;
			return s;
		}

		private int m_savedUser;
		private bool m_assertLock;
	}
}

namespace com.tormelin
{
	using com.tormelin.viewcomparemerge;

	public partial class Item
	{
		/// <summary>Got through a merge preview, an item answers the VCM properties from its
		/// difference (merge status 0, excluded, when it has none); elsewhere they have no value.</summary>
		internal override object computed(string name, out bool found)
		{
			if (name != "VCMMergeStatus" && name != "VCMMergeAction" && name != "VCMIsActionOverridden")
				return base.computed(name, out found);
			found = true;
			MergePreview preview = getView() as MergePreview;
			ItemDifference d = preview == null ? null : preview.getSession().getDifferencesForMergedItem(this);
			if (name == "VCMMergeStatus")
				return preview == null ? null : (object) (d == null ? 0 : d.getMergeStatus());
			if (d == null)
				return null;
			return name == "VCMMergeAction" ? d.m_action.getID() : d.isActionOverridden() ? 1 : 0;
		}
	}

	public partial class ChangePackage
	{
		/// <summary>The (uncommitted) change package a compare/merge session is kept as.</summary>
		internal static ChangePackage forSession(View view, string name)
		{
			ChangePackage cp = new ChangePackage(view);
			cp.stage("Name", name);
			cp.stage("Description", "");
			cp.stage("Responsibility", view.getServer().userID());
			cp.stage("SessionType", SessionType.MERGE.m_id);
			cp.update();
			return cp;
		}
	}

	/// <summary>Items any of several scopes include.</summary>
	public partial class AnyScope : Scope
	{
		private readonly ArrayList m_scopes = new ArrayList();

		public AnyScope()
		{
		}

		public virtual void add(Scope scope)
		{
			m_scopes.Add(scope);
		}

		internal override bool includes(Session session, Item item)
		{
			foreach (Scope s in m_scopes)
				if (s.includes(session, item))
					return true;
			return false;
		}

		internal override void save(XmlElement e)
		{
			e.SetAttribute("kind", "any");
			foreach (Scope s in m_scopes)
			{
				XmlElement child = e.OwnerDocument.CreateElement("scope");
				s.save(child);
				e.AppendChild(child);
			}
		}
	}

	/// <summary>Items of some types.</summary>
	public partial class ItemTypeScope : Scope
	{
		private readonly TypeCollection m_types;

		public ItemTypeScope(TypeCollection types)
		{
			m_types = types;
		}

		internal static bool ofTypes(TypeCollection types, Item item)
		{
			if (types == null)
				return true;
			foreach (com.tormelin.Type t in types)
				if (t.getName() == item.getType().getName())
					return true;
			return false;
		}

		internal override bool includes(Session session, Item item)
		{
			return ofTypes(m_types, item);
		}

		internal override void save(XmlElement e)
		{
			e.SetAttribute("kind", "types");
			saveTypes(e, m_types);
		}
	}

	/// <summary>Those items (matched in either view by their root object).</summary>
	public partial class ItemListScope : Scope
	{
		private readonly ArrayList m_roots = new ArrayList();

		public ItemListScope(ViewMemberCollection items)
		{
			foreach (ViewMember m in items)
				m_roots.Add(m.getRootObjectID());
		}

		internal ItemListScope(string roots) : this(new ViewMemberCollection())
		{
			foreach (string r in roots.Split(','))
				if (r.Length > 0)
					m_roots.Add(int.Parse(r));
		}

		internal override bool includes(Session session, Item item)
		{
			return m_roots.Contains(item.getRootObjectID());
		}

		internal override void save(XmlElement e)
		{
			e.SetAttribute("kind", "items");
			e.SetAttribute("roots", string.Join(",", m_roots.ToArray()));
		}
	}

	/// <summary>Items of some types in a folder (and its subfolders).</summary>
	public partial class FolderScope : Scope
	{
		private readonly int m_folderRoot;
		private readonly bool m_subfolders;
		private readonly TypeCollection m_types;

		public FolderScope(Folder folder, bool subfolders, TypeCollection types) : this(folder.getRootObjectID(), subfolders, types)
		{
		}

		internal FolderScope(int folderRoot, bool subfolders, TypeCollection types)
		{
			m_folderRoot = folderRoot;
			m_subfolders = subfolders;
			m_types = types;
		}

		internal override void save(XmlElement e)
		{
			e.SetAttribute("kind", "folder");
			e.SetAttribute("folder", m_folderRoot.ToString());
			e.SetAttribute("subfolders", m_subfolders.ToString());
			saveTypes(e, m_types);
		}

		internal override bool includes(Session session, Item item)
		{
			if (!ItemTypeScope.ofTypes(m_types, item))
				return false;
			Folder f = item.getParentFolder();
			for (int depth = 0; f != null; depth++, f = f.getParentFolder())
			{
				if (f.getRootObjectID() == m_folderRoot)
					return true;
				if (!m_subfolders)
					return false;
			}
			return false;
		}
	}

	/// <summary>Items of some types a revision label holds.</summary>
	public partial class RevisionLabelScope : Scope
	{
		private readonly Label m_label;
		private readonly TypeCollection m_types;

		public RevisionLabelScope(Label label, TypeCollection types)
		{
			m_label = label;
			m_types = types;
		}

		internal override bool includes(Session session, Item item)
		{
			return ItemTypeScope.ofTypes(m_types, item) && Labels.attachedRevision(m_label.m_record, item.getObjectID()) > 0;
		}

		internal override void save(XmlElement e)
		{
			e.SetAttribute("kind", "label");
			e.SetAttribute("label", m_label.getID().ToString());
			saveTypes(e, m_types);
		}
	}

	/// <summary>The items a process item (or a change package) stands for.</summary>
	public partial class ProcessItemScope : Scope
	{
		private readonly Item m_processItem;
		private readonly ChangePackage m_changePackage;
		private readonly bool m_excludeProcessItem;
		private bool m_rollup;
		private ArrayList m_roots;

		public ProcessItemScope(Item processItem) : this(processItem, false)
		{
		}

		public ProcessItemScope(Item processItem, bool excludeProcessItem)
		{
			m_processItem = processItem;
			m_excludeProcessItem = excludeProcessItem;
		}

		public ProcessItemScope(ViewMember member)
		{
			m_changePackage = member as ChangePackage;
			m_processItem = member as Item;
		}

		/// <summary>With rollup, the items of the process item's children (linked tasks) count too.</summary>
		public virtual void setRollup(bool rollup)
		{
			m_rollup = rollup;
			m_roots = null;
		}

		internal override bool includes(Session session, Item item)
		{
			if (m_roots == null)
			{
				m_roots = new ArrayList();
				ViewMemberCollection items = m_changePackage != null ? ProcessItem.changedBy(new ChangePackage[] { m_changePackage }) : new ProcessItem(m_processItem).resolve();
				foreach (ViewMember m in items)
					m_roots.Add(m.getRootObjectID());
				if (m_rollup && m_processItem != null)
					foreach (Link l in m_processItem.findLinks())
					{
						ViewMember other = l.getParentEndpoint().getObjectID() == m_processItem.getObjectID() ? l.getChildEndpoint().resolve() : l.getParentEndpoint().resolve();
						if (other is Item)
							foreach (ViewMember m in new ProcessItem((Item) other).resolve())
								m_roots.Add(m.getRootObjectID());
					}
				if (m_processItem != null && !m_excludeProcessItem)
					m_roots.Add(m_processItem.getRootObjectID());
			}
			return m_roots.Contains(item.getRootObjectID());
		}

		internal override void save(XmlElement e)
		{
			e.SetAttribute("kind", "process");
			e.SetAttribute("member", (m_changePackage ?? (ViewMember) m_processItem).getID().ToString());
			e.SetAttribute("exclude", m_excludeProcessItem.ToString());
			e.SetAttribute("rollup", m_rollup.ToString());
		}
	}

	/// <summary>A process item (change request, task, requirement, ...) and the items changed for it.</summary>
	public partial class ProcessItem
	{
		private readonly ViewMember m_item;
		private readonly View m_view;

		public ProcessItem(ViewMember item) : this(item, item.getView())
		{
		}

		/// <summary>The process item, with its items looked up in another view.</summary>
		public ProcessItem(ViewMember item, View view)
		{
			m_item = item;
			m_view = view;
		}

		/// <summary>The items resolve() gives, and those linked or traced to the process item,
		/// as the view shows them.</summary>
		public virtual ViewMemberCollection resolveEx()
		{
			ViewMemberCollection result = resolve();
			ArrayList seen = new ArrayList();
			foreach (ViewMember m in result)
				seen.Add(m.getRootObjectID());
			ArrayList others = new ArrayList();
			foreach (Link l in m_item.findLinks())
				others.Add(l.getParentEndpoint().getVMID() == m_item.getID() ? l.getChildEndpoint().getDisembodiedViewMember() : l.getParentEndpoint().getDisembodiedViewMember());
			foreach (Trace t in m_item.getTraces(true))
			{
				LinkValue other = t.hasEnd("Source", m_item) ? t.getTarget() : t.getSource();
				if (other != null)
					others.Add(other.toTormeLinItem());
			}
			foreach (ViewMember o in others)
			{
				if (o == null || o is ChangePackage || seen.Contains(o.getRootObjectID()))
					continue;
				seen.Add(o.getRootObjectID());
				ViewMember inView = find(m_view, o.getRootObjectID());
				if (inView != null)
					result.add(inView);
			}
			return result;
		}

		/// <summary>The items the change packages made for the process item changed, as the view
		/// shows them.</summary>
		public virtual ViewMemberCollection resolve()
		{
			ViewMemberCollection changed = changedBy(ChangePackage.forProcessItem(m_item.getServer(), m_item.getRootObjectID()));
			ViewMemberCollection result = new ViewMemberCollection();
			ArrayList seen = new ArrayList();
			foreach (ViewMember m in changed)
			{
				if (seen.Contains(m.getRootObjectID()))
					continue;
				seen.Add(m.getRootObjectID());
				ViewMember inView = find(m_view, m.getRootObjectID());
				if (inView != null)
					result.add(inView);
			}
			return result;
		}

		internal static ViewMember find(View view, int root)
		{
			foreach (Record m in view.repo().find(ViewMember.KIND, "View", view.getID()))
			{
				if (!view.isVisible(m))
					continue;
				Record obj = view.repo().get(m.num("Object"));
				if (obj != null && obj.num(ViewMember.ROOT, obj.id) == root)
					return (ViewMember) view.getServer().wrap(m);
			}
			return null;
		}

		/// <summary>The items (current revisions) the packages' changes made or changed.</summary>
		internal static ViewMemberCollection changedBy(ChangePackage[] packages)
		{
			ViewMemberCollection result = new ViewMemberCollection();
			foreach (ChangePackage cp in packages)
				foreach (Change c in cp.getChanges())
				{
					Item target = c.getTargetItem() ?? c.getSourceItem();
					if (target != null)
						result.add(target.resolve());
				}
			return result;
		}

		/// <summary>Marks a process item complete (fixed, finished, complete) after a check-in.</summary>
		internal static void markComplete(Item item)
		{
			if (item is ChangeRequest)
				((ChangeRequest) item).setStatus(ChangeRequest.Status.FIXED);
			else if (item is Task)
				((Task) item).setStatus(Task.Status.FINISHED);
			else if (item is Requirement)
				((Requirement) item).setStatus(Requirement.Status.COMPLETE);
			else
				return;
			item.update();
		}
	}

	/// <summary>Merges the file of a compare/merge difference: the source, target and common
	/// ancestor revisions are written to temporary files for a merge tool (the built-in
	/// three-way merge unless a subclass runs another), whose output becomes the difference's
	/// merged content.</summary>
	public abstract partial class FileMergeAdapter
	{
		private readonly ItemDifference m_difference;
		private java.io.File m_source;
		private java.io.File m_target;
		private java.io.File m_ancestor;
		private java.io.File m_output;

		protected FileMergeAdapter(ItemDifference difference)
		{
			m_difference = difference;
		}

		/// <summary>The merge program to run, or null for the built-in merge.</summary>
		public abstract string getApplication();

		/// <summary>Runs the merge on the four files; 0 when the output is the merge result.</summary>
		public virtual int runMergeTool()
		{
			diff.TormeLinMerge merge = new diff.TormeLinMerge();
			bool conflicts = merge.merge(new diff.TormeLinMerge.FileDetails(getTargetFile(), null), new diff.TormeLinMerge.FileDetails(getCommonAncestor(), null), new diff.TormeLinMerge.FileDetails(getSourceFile(), null), new diff.TormeLinMerge.FileDetails(getOutputFile(), null));
			return conflicts ? 1 : 0;
		}

		public virtual java.io.File getSourceFile() { return m_source; }
		public virtual java.io.File getTargetFile() { return m_target; }
		public virtual java.io.File getCommonAncestor() { return m_ancestor; }
		public virtual java.io.File getOutputFile() { return m_output; }

		private static java.io.File contentOf(Item item, string tag)
		{
			string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vcm-" + tag + "-" + System.Guid.NewGuid().ToString("N") + ".tmp");
			File file = item as File;
			byte[] data = file == null ? new byte[0] : file.repo().readContent(file.stringValue("Content"));
			System.IO.File.WriteAllBytes(path, data);
			return new java.io.File(path);
		}

		/// <summary>Writes the inputs, runs the merge tool and, on success, keeps the output as
		/// the difference's merged content. Returns the tool's result (0 = merged).</summary>
		public virtual int merge()
		{
			Item source = m_difference.getSourceItem();
			Item target = m_difference.getTargetItem();
			Item ancestor = m_difference.getSourceAncestor() ?? m_difference.getTargetAncestor() ?? target;
			if (source == null || target == null)
				throw new java.io.IOException("Only an item present in both views can be merged.");
			m_source = contentOf(source, "source");
			m_target = contentOf(target, "target");
			m_ancestor = contentOf(ancestor, "ancestor");
			m_output = contentOf(null, "merged");
			int rc = runMergeTool();
			if (rc == 0)
				m_difference.setMergedFileContent(m_output);
			foreach (java.io.File f in new java.io.File[] { m_source, m_target, m_ancestor, rc == 0 ? null : m_output })
				if (f != null)
					System.IO.File.Delete(f.getAbsolutePath());
			return rc;
		}
	}
}
