// Stand-in for the server SDK: com.tormelin.Trace (+ TraceType, Status, Type, Properties),
// LinkValue, TraceCollection, TraceFinder (+ Direction, PinType) and the trace members of
// ViewMember, Item, View and Application. A trace is a view member of the in-process server
// joining two link values (items of this or another repository, by URL), each pinned to a
// revision or floating.
using System.Collections;
using com.tormelin.store;
using com.tormelin.exceptions;

namespace com.tormelin
{
	public partial class Trace : ViewMember
	{
		public sealed partial class TraceType : EnumeratedValue, IEnumeratedValue
		{
			public static readonly TraceType MANUAL = new TraceType(0, "Manual");
			public static readonly TraceType COPY = new TraceType(1, "Copy");
			public static readonly TraceType PROCESS_ITEM = new TraceType(2, "Process Item");

			private TraceType(int code, string name) : base(code, name)
			{
			}

			internal static TraceType fromCode(int code)
			{
				return code == 1 ? COPY : code == 2 ? PROCESS_ITEM : MANUAL;
			}
		}

		/// <summary>Whether the revisions a trace is pinned to are still the items' current ones.</summary>
		public sealed partial class Status
		{
			internal static readonly Status CURRENT = new Status("Current");
			internal static readonly Status OUT_OF_DATE = new Status("Out of Date");

			private readonly string m_name;

			private Status(string name)
			{
				m_name = name;
			}

			public override string ToString()
			{
				return m_name;
			}
		}

		public new partial class Type : ViewMember.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		internal Trace(Server server, Record record) : base(server, record)
		{
		}

		/// <summary>A new trace kept in a view (stored by update()).</summary>
		public Trace(View view) : base(view.getServer().getTypes().TRACE, null, view)
		{
			stage("Type", TraceType.MANUAL.getCode());
		}

		public virtual PropertyCollection getProperties()
		{
			return getType().getProperties();
		}

		public virtual string getDescription()
		{
			return stringValue("Description") ?? "";
		}

		public virtual void setDescription(string description)
		{
			stage("Description", description);
		}

		public virtual TraceType getTraceType()
		{
			return TraceType.fromCode(intValue("Type"));
		}

		public virtual void setTraceType(TraceType type)
		{
			stage("Type", type.getCode());
		}

		public virtual LinkValue getSource()
		{
			return raw("SourceURL") == null ? null : new LinkValue(this, "Source");
		}

		public virtual LinkValue getTarget()
		{
			return raw("TargetURL") == null ? null : new LinkValue(this, "Target");
		}

		/// <summary>Sets the source end to an item, pinned to the revision it shows.</summary>
		public virtual void setSource(ViewMember item)
		{
			LinkValue.set(this, "Source", item);
		}

		public virtual void setTarget(ViewMember item)
		{
			LinkValue.set(this, "Target", item);
		}

		/// <summary>Pins the source end to the revision its item has now.</summary>
		public virtual void pinSource()
		{
			pin("Source");
		}

		public virtual void pinTarget()
		{
			pin("Target");
		}

		public virtual void unpinSource()
		{
			stage("SourceRevision", 0);
		}

		public virtual void unpinTarget()
		{
			stage("TargetRevision", 0);
		}

		private void pin(string end)
		{
			LinkValue lv = new LinkValue(this, end);
			ViewMember item = lv.toTormeLinItem();
			if (item != null)
				stage(end + "Revision", item.getRevisionNumber());
		}

		/// <summary>Out of date when a pinned end's item has a newer revision than the pinned one.</summary>
		public virtual Status getStatus()
		{
			foreach (string end in new string[] { "Source", "Target" })
			{
				LinkValue lv = new LinkValue(this, end);
				if (!lv.isPinned() || !lv.isInternalLink())
					continue;
				ViewMember item = lv.toTormeLinItem();
				if (item != null && item.getRevisionNumber() != lv.revision())
					return Status.OUT_OF_DATE;
			}
			return Status.CURRENT;
		}

		/// <summary>Removes the trace from its view.</summary>
		public override void remove()
		{
			lock (Repository.sync)
			{
				Security.demand(m_server, m_record, Permission.ITEM_DELETE_LINKS);
				markDeleted(m_record);
				m_server.changed("Trace", "deleted", getView().getID());
			}
		}

		/// <summary>True when an end is on a member with that item id (of this repository).</summary>
		internal bool hasEnd(string end, ViewMember item)
		{
			LinkValue lv = raw(end + "URL") == null ? null : new LinkValue(this, end);
			return lv != null && lv.isInternalLink() && lv.sameServer(item.getServer()) && lv.getRootObjectID() == item.getRootObjectID();
		}

		/// <summary>Every trace (not deleted) in the views of a server.</summary>
		internal static ArrayList all(Server server)
		{
			ArrayList list = new ArrayList();
			foreach (Record m in server.repo().find(ViewMember.KIND))
				if (m.type == "Trace" && !m.flag("Deleted"))
					list.Add(server.wrap(m));
			return list;
		}
	}

	/// <summary>One end of a trace: an item named by URL and ids, pinned or floating.</summary>
	public partial class LinkValue
	{
		private readonly TypedResource m_trace;
		private readonly string m_end;

		internal LinkValue(TypedResource trace, string end)
		{
			m_trace = trace;
			m_end = end;
		}

		private object v(string name)
		{
			return m_trace.raw(m_end + name);
		}

		private int n(string name)
		{
			object o = v(name);
			return o == null ? 0 : System.Convert.ToInt32(o);
		}

		internal int revision()
		{
			return n("Revision");
		}

		internal static void set(TypedResource trace, string end, ViewMember item)
		{
			Server s = item.getServer();
			trace.stage(end + "URL", UrlResolver.format(item, true));
			trace.stage(end + "Repository", s.getRepositoryID().ToString());
			trace.stage(end + "Member", item.getID());
			trace.stage(end + "Root", item.getRootObjectID());
			trace.stage(end + "View", item.getView().getID());
			trace.stage(end + "Type", item.getType().getName());
			trace.stage(end + "Description", item.getDisplayName());
			trace.stage(end + "Revision", item.getRevisionNumber());
		}

		internal bool sameServer(Server server)
		{
			return (string) v("Repository") == server.getRepositoryID().ToString();
		}

		/// <summary>The URL of the end's item (with its pinned revision when pinned).</summary>
		public virtual string getURL()
		{
			string url = (string) v("URL");
			util.DotNotation dot = isPinned() ? getDotNotation() : null;
			return dot == null || dot.ToString() == null || dot.ToString().Length == 0 ? url : url + "?dot=" + dot;
		}

		/// <summary>The URL that resolves the end from another repository.</summary>
		public virtual string getExternalID()
		{
			return (string) v("URL");
		}

		/// <summary>True when the end is an item of the trace's own repository.</summary>
		public virtual bool isInternalLink()
		{
			return sameServer(m_trace.getServer());
		}

		/// <summary>True when the end is an item shown by that view.</summary>
		public virtual bool isInternalTo(View view)
		{
			return isInternalLink() && view != null && getViewID() == view.getID();
		}

		public virtual bool isTormeLinLink()
		{
			string url = (string) v("URL");
			return url != null && url.StartsWith("tormelin://");
		}

		public virtual int getVMID()
		{
			return n("Member");
		}

		public virtual int getViewID()
		{
			return n("View");
		}

		public virtual int getRootObjectID()
		{
			return n("Root");
		}

		public virtual int getClassID()
		{
			ViewMember.Type t = getType();
			return t == null ? -1 : t.getClassID();
		}

		public virtual ViewMember.Type getType()
		{
			return m_trace.getServer().getTypes().find((string) v("Type")) as ViewMember.Type;
		}

		public virtual string getDescription()
		{
			return (string) v("Description") ?? "";
		}

		public virtual bool isPinned()
		{
			return n("Revision") > 0;
		}

		public virtual bool isFloating()
		{
			return !isPinned();
		}

		/// <summary>The pinned revision's number as text (the item's current one when floating).</summary>
		public virtual string getVersionID()
		{
			if (isPinned())
				return n("Revision").ToString();
			ViewMember item = toTormeLinItem();
			return item == null ? null : item.getRevisionNumber().ToString();
		}

		public virtual util.DotNotation getDotNotation()
		{
			ViewMember item = member();
			if (item == null)
				return new util.DotNotation(null);
			if (isPinned())
			{
				ViewMember h = item.getFromHistory(n("Revision"));
				if (h != null)
					return h.getDotNotation();
			}
			return item.getDotNotation();
		}

		private ViewMember member()
		{
			if (!isInternalLink())
				return null;
			Record m = m_trace.getServer().repo().get(getVMID(), ViewMember.KIND);
			return m == null ? null : (ViewMember) m_trace.getServer().wrap(m);
		}

		/// <summary>The end's item (its pinned revision when pinned) in this repository, or null.</summary>
		public virtual ViewMember toTormeLinItem()
		{
			ViewMember m = member();
			if (m == null || m.isDisembodied())
				return null;
			if (isPinned())
				return m.getFromHistory(n("Revision")) ?? m;
			return m;
		}
	}

	/// <summary>A list of traces, with lookups by end.</summary>
	public partial class TraceCollection : TormeLinCollection
	{
		public TraceCollection()
		{
		}

		public virtual Trace getAt(int index)
		{
			return (Trace) get(index);
		}

		public virtual bool addAll(TraceCollection traces)
		{
			foreach (object t in traces)
				add(t);
			return traces.size() > 0;
		}

		public virtual CacheService getCache()
		{
			return new CacheService(this);
		}

		/// <summary>The traces with an end on the item.</summary>
		public virtual TraceCollection getTraces(ViewMember item)
		{
			TraceCollection result = new TraceCollection();
			foreach (Trace t in this)
				if (t.hasEnd("Source", item) || t.hasEnd("Target", item))
					result.add(t);
			return result;
		}

		/// <summary>The traces whose source is the item.</summary>
		public virtual TraceCollection getTracesFrom(ViewMember item)
		{
			TraceCollection result = new TraceCollection();
			foreach (Trace t in this)
				if (t.hasEnd("Source", item))
					result.add(t);
			return result;
		}

		/// <summary>The traces whose target is the item.</summary>
		public virtual TraceCollection getTracesTo(ViewMember item)
		{
			TraceCollection result = new TraceCollection();
			foreach (Trace t in this)
				if (t.hasEnd("Target", item))
					result.add(t);
			return result;
		}
	}

	/// <summary>Finds the traces on an item across the views of its server.</summary>
	public partial class TraceFinder
	{
		public sealed partial class Direction
		{
			internal static readonly Direction FROM = new Direction();
			internal static readonly Direction TO = new Direction();
			public static readonly Direction ANY = new Direction();
		}

		public sealed partial class PinType
		{
			internal static readonly PinType PINNED = new PinType();
			internal static readonly PinType FLOATING = new PinType();
			public static readonly PinType ANY = new PinType();
		}

		internal TraceFinder()
		{
		}

		public virtual TraceCollection getTraces(ViewMember item, Direction direction, PinType pin)
		{
			TraceCollection result = new TraceCollection();
			foreach (Trace t in Trace.all(item.getServer()))
			{
				bool from = t.hasEnd("Source", item);
				bool to = t.hasEnd("Target", item);
				if (!(direction == Direction.ANY ? from || to : direction == Direction.FROM ? from : to))
					continue;
				if (pin != PinType.ANY)
				{
					LinkValue end = from ? t.getSource() : t.getTarget();
					if (end.isPinned() != (pin == PinType.PINNED))
						continue;
				}
				result.add(t);
			}
			return result;
		}
	}

	public partial class Application
	{
		public virtual TraceFinder getTraceFinder()
		{
			return new TraceFinder();
		}
	}

	public partial class ViewMember
	{
		/// <summary>The traces with an end on this item. With allRevisions false, only those
		/// floating or pinned to the revision this item shows.</summary>
		public virtual TraceCollection getTraces(bool allRevisions)
		{
			TraceCollection result = new TraceCollection();
			if (m_record == null)
				return result;
			int revision = getRevisionNumber();
			foreach (Trace t in Trace.all(m_server))
			{
				foreach (string end in new string[] { "Source", "Target" })
					if (t.hasEnd(end, this))
					{
						LinkValue lv = end == "Source" ? t.getSource() : t.getTarget();
						if (allRevisions || !lv.isPinned() || lv.revision() == revision)
						{
							result.add(t);
							break;
						}
					}
			}
			return result;
		}
	}

	public partial class Item
	{
		/// <summary>The traces kept in any of the views given with an end on this item (any of its
		/// branches and shares).</summary>
		public virtual TraceCollection getSharedTraces(View[] views)
		{
			TraceCollection result = new TraceCollection();
			foreach (Trace t in Trace.all(m_server))
			{
				bool inViews = false;
				foreach (View v in views)
					if (v != null && t.getView() != null && v.getID() == t.getView().getID())
						inViews = true;
				if (inViews && (t.hasEnd("Source", this) || t.hasEnd("Target", this)))
					result.add(t);
			}
			return result;
		}
	}

	public partial class View
	{
		/// <summary>The traces kept in this view.</summary>
		public virtual TraceCollection getTraces()
		{
			TraceCollection result = new TraceCollection();
			foreach (Record m in repo().find(ViewMember.KIND, "View", getID()))
				if (m.type == "Trace" && !m.flag("Deleted"))
					result.add(m_server.wrap(m));
			return result;
		}
	}
}
