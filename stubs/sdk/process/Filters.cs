// Stand-in for the server SDK: com.tormelin.Filter (+ Column, Grouping, Context), Query (+ Context),
// QueryNode (+ Operator), QueryPart (+ Relation) and the filter/query members of Type and
// Property. Filters and queries are records of kinds "filter" and "query" of an item type, public
// or private to their owner; a query is a tree of conditions evaluated on an item's property
// values.
using System.Collections;
using System.Text;
using System.Xml;
using com.tormelin.store;
using com.tormelin.exceptions;

namespace com.tormelin
{
	public partial class Filter : TypedResource
	{
		internal const string KIND = "filter";

		/// <summary>Where a filter is kept and applied: on the server, on the client, or both.</summary>
		public sealed partial class Context
		{
			public static readonly Context SERVER = new Context(0);
			public static readonly Context LOCAL = new Context(1);
			public static readonly Context BOTH = new Context(2);

			private readonly int m_id;

			private Context(int id)
			{
				m_id = id;
			}

			public int getID()
			{
				return m_id;
			}

			internal static Context fromID(int id)
			{
				return id == 1 ? LOCAL : id == 2 ? BOTH : SERVER;
			}
		}

		/// <summary>A column of a filter: a property shown with a width in pixels.</summary>
		public partial class Column
		{
			private readonly Property m_property;
			private readonly int m_width;

			public Column(Property property, int pixelWidth)
			{
				m_property = property;
				m_width = pixelWidth;
			}

			public virtual Property getProperty()
			{
				return m_property;
			}

			public virtual int getPixelWidth()
			{
				return m_width;
			}
		}

		/// <summary>A sort (or group, when isGroup) on a property.</summary>
		public partial class Grouping
		{
			private Property m_property;
			private bool m_group;
			private bool m_ascending = true;
			private bool m_byDateOnly;
			private bool m_byTextValue;
			private bool m_caseSensitive;

			public Grouping(Property property, bool group)
			{
				m_property = property;
				m_group = group;
			}

			public virtual Property getProperty() { return m_property; }
			public virtual void setProperty(Property property) { m_property = property; }
			public virtual bool isGroup() { return m_group; }
			public virtual bool isAscending() { return m_ascending; }
			public virtual void setAscending(bool ascending) { m_ascending = ascending; }
			public virtual bool isByDateOnly() { return m_byDateOnly; }
			public virtual void setByDateOnly(bool byDateOnly) { m_byDateOnly = byDateOnly; }
			public virtual bool isByTextValue() { return m_byTextValue; }
			public virtual void setByTextValue(bool byTextValue) { m_byTextValue = byTextValue; }
			public virtual bool isCaseSensitive() { return m_caseSensitive; }
			public virtual void setCaseSensitive(bool caseSensitive) { m_caseSensitive = caseSensitive; }

			public virtual object MemberwiseClone()
			{
				return base.MemberwiseClone();
			}

			internal string encode()
			{
				return getProperty().getName() + "|" + m_group + "|" + m_ascending + "|" + m_byDateOnly + "|" + m_byTextValue + "|" + m_caseSensitive;
			}

			internal static Grouping decode(Type type, string text)
			{
				string[] p = text.Split('|');
				Property property = type.getProperties().find(p[0]);
				if (property == null)
					return null;
				Grouping g = new Grouping(property, bool.Parse(p[1]));
				g.m_ascending = bool.Parse(p[2]);
				g.m_byDateOnly = bool.Parse(p[3]);
				g.m_byTextValue = bool.Parse(p[4]);
				g.m_caseSensitive = bool.Parse(p[5]);
				return g;
			}

			internal bool same(Grouping o)
			{
				return o != null && o.getProperty() != null && getProperty() != null && o.getProperty().getID() == getProperty().getID() && o.isGroup() == isGroup() && o.isAscending() == isAscending() && o.isByDateOnly() == isByDateOnly() && o.isByTextValue() == isByTextValue() && o.isCaseSensitive() == isCaseSensitive();
			}
		}

		private readonly ViewMember.Type m_filterType;
		private string m_name;
		private Context m_context;
		private bool m_public;
		private int m_queryID;
		private ArrayList m_columns = new ArrayList();
		private ArrayList m_groupings = new ArrayList();
		private ACE[] m_rights;
		private bool m_dirty;

		internal Filter(Server server, Record record) : base(server, record)
		{
			m_filterType = server.getTypes().find(record.str("Type")) as ViewMember.Type;
			load();
		}

		/// <summary>A new filter of an item type (stored by update()).</summary>
		public Filter(ViewMember.Type type, string name, Context context, bool isPublic) : base(type.getServer(), null)
		{
			m_filterType = type;
			m_name = name;
			m_context = context ?? Context.SERVER;
			m_public = isPublic;
			m_dirty = true;
		}

		private void load()
		{
			m_name = m_record.str("Name");
			m_context = Context.fromID(m_record.num("Context"));
			m_public = m_record.flag("Public");
			m_queryID = m_record.num("Query");
			m_columns = new ArrayList();
			foreach (string c in m_record.strs("Columns"))
			{
				int bar = c.LastIndexOf('|');
				Property p = m_filterType == null ? null : m_filterType.getProperties().find(c.Substring(0, bar));
				if (p != null)
					m_columns.Add(new Column(p, int.Parse(c.Substring(bar + 1))));
			}
			m_groupings = new ArrayList();
			foreach (string g in m_record.strs("Groupings"))
			{
				Grouping grouping = m_filterType == null ? null : Grouping.decode(m_filterType, g);
				if (grouping != null)
					m_groupings.Add(grouping);
			}
			m_rights = null;
			m_dirty = false;
		}

		internal override string typeName()
		{
			return null;
		}

		/// <summary>The item type the filter lists.</summary>
		public override Type getType()
		{
			return m_filterType;
		}

		public virtual string getName() { return m_name; }
		public override string getDisplayName() { return m_name ?? ""; }
		public virtual Context getContext() { return m_context; }
		public virtual bool isPublic() { return m_public; }
		public override bool isDirty() { return m_dirty; }

		public virtual void setContext(Context context)
		{
			if (context != m_context)
				m_dirty = true;
			m_context = context;
		}

		public virtual void makePublic()
		{
			if (!m_public)
				m_dirty = true;
			m_public = true;
		}

		public virtual Query getQuery()
		{
			if (m_queryID <= 0)
				return null;
			Record r = m_server.repo().get(m_queryID, Query.KIND);
			return r == null ? null : (Query) m_server.wrap(r);
		}

		public virtual void setQuery(Query query)
		{
			int id = query == null ? 0 : query.getID();
			if (id != m_queryID)
				m_dirty = true;
			m_queryID = id;
		}

		public virtual Column[] getColumns()
		{
			return (Column[]) m_columns.ToArray(typeof(Column));
		}

		public virtual void setColumns(Column[] columns)
		{
			m_columns = new ArrayList(columns ?? new Column[0]);
			m_dirty = true;
		}

		public virtual void appendColumn(Property property, int pixelWidth)
		{
			m_columns.Add(new Column(property, pixelWidth));
			m_dirty = true;
		}

		public virtual Grouping[] getGroupings()
		{
			return (Grouping[]) m_groupings.ToArray(typeof(Grouping));
		}

		public virtual void setGroupings(Grouping[] groupings)
		{
			m_groupings = new ArrayList(groupings ?? new Grouping[0]);
			m_dirty = true;
		}

		/// <summary>Adds a sort on a property (a group when <paramref name="group"/>).</summary>
		public virtual void appendGrouping(Property property, bool group)
		{
			m_groupings.Add(new Grouping(property, group));
			m_dirty = true;
		}

		public virtual void clearAllGroupings()
		{
			m_groupings.Clear();
			m_dirty = true;
		}

		/// <summary>The properties the filter shows (its columns, in order).</summary>
		public virtual PropertyCollection getProperties()
		{
			PropertyCollection result = new PropertyCollection();
			foreach (Column c in m_columns)
				if (result.find(c.getProperty().getName()) == null)
					result.add(c.getProperty());
			return result;
		}

		public virtual ACE[] getRights()
		{
			if (m_rights != null)
				return m_rights;
			return m_record == null ? new ACE[0] : Security.readACL(m_server, m_record, "Rights");
		}

		public virtual void setRights(ACE[] acl)
		{
			m_rights = acl;
			m_dirty = true;
		}

		/// <summary>A copy with the same settings (and the same stored filter, if any).</summary>
		public virtual Filter copy()
		{
			Filter f = m_record != null ? new Filter(m_server, m_record) : new Filter(m_filterType, m_name, m_context, m_public);
			f.m_name = m_name;
			f.m_context = m_context;
			f.m_public = m_public;
			f.m_queryID = m_queryID;
			f.m_columns = new ArrayList(m_columns);
			f.m_groupings = new ArrayList(m_groupings);
			f.m_rights = m_rights;
			f.m_dirty = m_dirty;
			return f;
		}

		/// <summary>True for the same filter (id and name) with the same columns, sorts, query and
		/// context.</summary>
		public virtual bool isEqualTo(Filter other)
		{
			if (other == null || other.getID() != getID() || other.m_name != m_name || other.m_queryID != m_queryID || other.m_context != m_context || other.m_columns.Count != m_columns.Count || other.m_groupings.Count != m_groupings.Count)
				return false;
			for (int i = 0; i < m_columns.Count; i++)
			{
				Column a = (Column) m_columns[i], b = (Column) other.m_columns[i];
				if (a.getProperty().getID() != b.getProperty().getID() || a.getPixelWidth() != b.getPixelWidth())
					return false;
			}
			for (int i = 0; i < m_groupings.Count; i++)
				if (!((Grouping) m_groupings[i]).same((Grouping) other.m_groupings[i]))
					return false;
			return true;
		}

		/// <summary>Stores the filter (created when new). Public filters need the right to create
		/// them; private ones belong to the user who stores them.</summary>
		public override void update()
		{
			if (m_name == null || m_name.Trim().Length == 0)
				throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "A filter needs a name.");
			lock (Repository.sync)
			{
				Record r = m_record;
				if (r == null)
				{
					Security.demand(m_server, Schema.type(m_server.repo(), m_filterType.getName()), Permission.COMPONENT_CREATE_FILTERS);
					r = m_server.repo().create(KIND, null);
					r.set("Type", m_filterType.getName());
					r.set("Owner", m_server.userID());
					r.set("CreatedTime", System.DateTime.UtcNow);
				}
				else if (m_public && !r.flag("Public"))
					Security.demand(m_server, Schema.type(m_server.repo(), m_filterType.getName()), Permission.COMPONENT_CREATE_PUBLIC_PROJECT_FILTERS);
				r.set("Name", m_name);
				r.set("Context", m_context.getID());
				r.set("Public", m_public);
				r.set("Query", m_queryID == 0 ? (object) null : m_queryID);
				string[] columns = new string[m_columns.Count];
				for (int i = 0; i < columns.Length; i++)
					columns[i] = ((Column) m_columns[i]).getProperty().getName() + "|" + ((Column) m_columns[i]).getPixelWidth();
				r.set("Columns", columns);
				string[] groupings = new string[m_groupings.Count];
				for (int i = 0; i < groupings.Length; i++)
					groupings[i] = ((Grouping) m_groupings[i]).encode();
				r.set("Groupings", groupings);
				if (m_rights != null)
					Security.writeACL(m_server, r, "Rights", m_rights);
				if (m_record == null)
				{
					m_record = r;
					m_server.adopt(r, this);
				}
				m_dirty = false;
				// The connection's object for this filter (what getFilters gives) reads the saved
				// settings, unless it holds unsaved edits of its own.
				Filter shared = (Filter) m_server.wrap(r);
				if (shared != this && !shared.m_dirty)
					shared.load();
				m_server.changed("Filter", "modified", 0);
			}
		}

		public virtual void delete()
		{
			if (m_record == null)
				return;
			lock (Repository.sync)
			{
				if (m_record.num("Owner") != m_server.userID())
					Security.demand(m_server, Schema.type(m_server.repo(), m_filterType.getName()), Permission.COMPONENT_CREATE_PUBLIC_PROJECT_FILTERS);
				m_server.repo().remove(m_record);
				m_server.forget(m_record);
				m_server.changed("Filter", "deleted", 0);
			}
		}

		internal bool visibleTo(Server server)
		{
			return m_public || m_record == null || m_record.num("Owner") == server.userID();
		}
	}

	public partial class Query : TypedResource
	{
		internal const string KIND = "query";

		/// <summary>What a query is evaluated against (none needed in the in-process server).</summary>
		public partial class Context
		{
		}

		private readonly ViewMember.Type m_queryType;
		private string m_name;
		private bool m_public;
		private QueryNode m_node;
		private ACE[] m_rights;
		private bool m_dirty;

		internal Query(Server server, Record record) : base(server, record)
		{
			m_queryType = server.getTypes().find(record.str("Type")) as ViewMember.Type;
			load();
		}

		/// <summary>A new query of an item type (stored by update()).</summary>
		public Query(ViewMember.Type type, bool isPublic, string name, QueryNode node) : base(type.getServer(), null)
		{
			m_queryType = type;
			m_public = isPublic;
			m_name = name;
			m_node = node ?? new QueryNode(QueryNode.Operator.AND);
			m_dirty = true;
		}

		private void load()
		{
			m_name = m_record.str("Name");
			m_public = m_record.flag("Public");
			m_node = QueryNode.decode(m_queryType, m_record.str("Node"));
		}

		internal override string typeName()
		{
			return null;
		}

		public override Type getType() { return m_queryType; }
		public virtual string getName() { return m_name; }
		public override string getDisplayName() { return m_name ?? ""; }
		public virtual bool isPublic() { return m_public; }
		public override bool isDirty() { return m_dirty; }
		public virtual QueryNode getQueryNode() { return m_node; }

		public virtual void setName(string name)
		{
			m_name = name;
			m_dirty = true;
		}

		public virtual void makePublic()
		{
			if (!m_public)
				m_dirty = true;
			m_public = true;
		}

		public virtual void setQueryNode(QueryNode node)
		{
			m_node = node;
			m_dirty = true;
		}

		public virtual ACE[] getRights()
		{
			if (m_rights != null)
				return m_rights;
			return m_record == null ? new ACE[0] : Security.readACL(m_server, m_record, "Rights");
		}

		public virtual void setRights(ACE[] acl)
		{
			m_rights = acl;
			m_dirty = true;
		}

		/// <summary>The properties the query's conditions read.</summary>
		public virtual PropertyCollection getProperties()
		{
			PropertyCollection result = new PropertyCollection();
			if (m_node != null)
				m_node.collect(result);
			return result;
		}

		public virtual Query copy()
		{
			Query q = m_record != null ? new Query(m_server, m_record) : new Query(m_queryType, m_public, m_name, null);
			q.m_name = m_name;
			q.m_public = m_public;
			q.m_node = m_node == null ? null : m_node.copyQueryNode();
			q.m_rights = m_rights;
			q.m_dirty = m_dirty;
			return q;
		}

		/// <summary>True when the item's values meet the query's conditions.</summary>
		public virtual bool evaluate(Context context, ViewMember item)
		{
			return m_node == null || m_node.evaluate(item);
		}

		public override void update()
		{
			lock (Repository.sync)
			{
				Record r = m_record;
				if (r == null)
				{
					Security.demand(m_server, Schema.type(m_server.repo(), m_queryType.getName()), Permission.COMPONENT_CREATE_QUERIES);
					r = m_server.repo().create(KIND, null);
					r.set("Type", m_queryType.getName());
					r.set("Owner", m_server.userID());
					r.set("CreatedTime", System.DateTime.UtcNow);
				}
				else if (m_public && !r.flag("Public"))
					Security.demand(m_server, Schema.type(m_server.repo(), m_queryType.getName()), Permission.COMPONENT_CREATE_PUBLIC_PROJECT_QUERIES);
				r.set("Name", m_name);
				r.set("Public", m_public);
				r.set("Node", m_node == null ? null : m_node.encode());
				if (m_rights != null)
					Security.writeACL(m_server, r, "Rights", m_rights);
				if (m_record == null)
				{
					m_record = r;
					m_server.adopt(r, this);
				}
				m_dirty = false;
				// The connection's object for this query (what getQueries and Filter.getQuery give)
				// reads the saved conditions, unless it holds unsaved edits of its own.
				Query shared = (Query) m_server.wrap(r);
				if (shared != this && !shared.m_dirty)
					shared.load();
				m_server.changed("Query", "modified", 0);
			}
		}

		public virtual void delete()
		{
			if (m_record == null)
				return;
			lock (Repository.sync)
			{
				if (m_record.num("Owner") != m_server.userID())
					Security.demand(m_server, Schema.type(m_server.repo(), m_queryType.getName()), Permission.COMPONENT_CREATE_PUBLIC_PROJECT_QUERIES);
				foreach (Record f in m_server.repo().find(Filter.KIND, "Query", m_record.id))
					f.set("Query", null);
				m_server.repo().remove(m_record);
				m_server.forget(m_record);
				m_server.changed("Query", "deleted", 0);
			}
		}

		internal bool visibleTo(Server server)
		{
			return m_public || m_record == null || m_record.num("Owner") == server.userID();
		}
	}

	/// <summary>A node of a query: its conditions and child nodes joined by AND or OR, or negated by NOT.</summary>
	public partial class QueryNode
	{
		public sealed partial class Operator
		{
			public static readonly Operator AND = new Operator(0);
			public static readonly Operator OR = new Operator(1);
			public static readonly Operator NOT = new Operator(2);

			internal readonly int m_id;

			private Operator(int id)
			{
				m_id = id;
			}

			internal static Operator fromID(int id)
			{
				return id == 1 ? OR : id == 2 ? NOT : AND;
			}
		}

		private Operator m_operator;
		private QueryPart[] m_parts = new QueryPart[0];
		private QueryNode[] m_nodes = new QueryNode[0];

		public QueryNode(Operator op)
		{
			m_operator = op ?? Operator.AND;
		}

		public virtual Operator getOperator() { return m_operator; }
		public virtual void setOperator(Operator op) { m_operator = op; }
		/// <summary>The node's own array: the query editor replaces a condition by writing into it.</summary>
		public virtual QueryPart[] getQueryParts() { return m_parts; }
		public virtual void setQueryParts(QueryPart[] parts) { m_parts = parts == null ? new QueryPart[0] : (QueryPart[]) parts.Clone(); }
		public virtual QueryNode[] getQueryNodes() { return (QueryNode[]) m_nodes.Clone(); }
		public virtual void setQueryNodes(QueryNode[] nodes) { m_nodes = nodes == null ? new QueryNode[0] : (QueryNode[]) nodes.Clone(); }

		/// <summary>A deep copy of the node and its children.</summary>
		public virtual QueryNode copyQueryNode()
		{
			QueryNode n = new QueryNode(m_operator);
			n.m_parts = (QueryPart[]) m_parts.Clone();
			n.m_nodes = new QueryNode[m_nodes.Length];
			for (int i = 0; i < m_nodes.Length; i++)
				n.m_nodes[i] = m_nodes[i].copyQueryNode();
			return n;
		}

		/// <summary>AND: every condition and child holds (true when empty); OR: one does; NOT:
		/// not all of them hold.</summary>
		internal bool evaluate(ViewMember item)
		{
			if (m_operator == Operator.OR)
			{
				foreach (QueryPart p in m_parts)
					if (p.evaluate(item))
						return true;
				foreach (QueryNode n in m_nodes)
					if (n.evaluate(item))
						return true;
				return false;
			}
			bool all = true;
			foreach (QueryPart p in m_parts)
				if (!p.evaluate(item))
				{
					all = false;
					break;
				}
			if (all)
				foreach (QueryNode n in m_nodes)
					if (!n.evaluate(item))
					{
						all = false;
						break;
					}
			return m_operator == Operator.NOT ? !all : all;
		}

		internal void collect(PropertyCollection into)
		{
			foreach (QueryPart p in m_parts)
				if (p.getProperty() != null && into.find(p.getProperty().getName()) == null)
					into.add(p.getProperty());
			foreach (QueryNode n in m_nodes)
				n.collect(into);
		}

		internal string encode()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(write(doc));
			return doc.OuterXml;
		}

		private XmlElement write(XmlDocument doc)
		{
			XmlElement e = doc.CreateElement("node");
			e.SetAttribute("op", m_operator.m_id.ToString());
			foreach (QueryPart p in m_parts)
				e.AppendChild(p.write(doc));
			foreach (QueryNode n in m_nodes)
				e.AppendChild(n.write(doc));
			return e;
		}

		internal static QueryNode decode(Type type, string text)
		{
			if (text == null || text.Length == 0)
				return new QueryNode(Operator.AND);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(text);
			return read(type, doc.DocumentElement);
		}

		private static QueryNode read(Type type, XmlElement e)
		{
			QueryNode n = new QueryNode(Operator.fromID(int.Parse(e.GetAttribute("op"))));
			ArrayList parts = new ArrayList();
			ArrayList nodes = new ArrayList();
			foreach (XmlNode c in e.ChildNodes)
			{
				XmlElement ce = c as XmlElement;
				if (ce == null)
					continue;
				if (ce.Name == "node")
					nodes.Add(read(type, ce));
				else
				{
					QueryPart p = QueryPart.read(type, ce);
					if (p != null)
						parts.Add(p);
				}
			}
			n.m_parts = (QueryPart[]) parts.ToArray(typeof(QueryPart));
			n.m_nodes = (QueryNode[]) nodes.ToArray(typeof(QueryNode));
			return n;
		}
	}

	/// <summary>A condition: a property's value compared with a value by a relation.</summary>
	public partial class QueryPart
	{
		public sealed partial class Relation
		{
			public static readonly Relation EQUAL_TO = new Relation(1);
			public static readonly Relation NOT_EQUAL_TO = new Relation(2);
			public static readonly Relation LESS_THAN = new Relation(3);
			public static readonly Relation LESS_THAN_OR_EQUAL_TO = new Relation(4);
			public static readonly Relation GREATER_THAN = new Relation(5);
			public static readonly Relation GREATER_THAN_OR_EQUAL_TO = new Relation(6);
			public static readonly Relation STRING_CONTAINS_TEXT = new Relation(7);
			public static readonly Relation STRING_STARTS_WITH_TEXT = new Relation(8);
			public static readonly Relation STRING_ENDS_WITH_TEXT = new Relation(9);
			public static readonly Relation CONTAINS = new Relation(10);
			public static readonly Relation DATE_WITHIN_LAST_DAYS = new Relation(11);
			public static readonly Relation DATE_WITHIN_LAST_WEEKS = new Relation(12);
			public static readonly Relation DATE_OLDER_THAN_DAYS = new Relation(13);
			public static readonly Relation DATE_OLDER_THAN_WEEKS = new Relation(14);
			public static readonly Relation CONTAINS_KEY = new Relation(15);
			public static readonly Relation CONTAINS_VALUE = new Relation(16);
			public static readonly Relation KEY_CONTAINS_VALUE = new Relation(17);

			public static readonly Relation[] ALL = new Relation[] { EQUAL_TO, NOT_EQUAL_TO, LESS_THAN, LESS_THAN_OR_EQUAL_TO, GREATER_THAN, GREATER_THAN_OR_EQUAL_TO, STRING_CONTAINS_TEXT, STRING_STARTS_WITH_TEXT, STRING_ENDS_WITH_TEXT, CONTAINS, DATE_WITHIN_LAST_DAYS, DATE_WITHIN_LAST_WEEKS, DATE_OLDER_THAN_DAYS, DATE_OLDER_THAN_WEEKS, CONTAINS_KEY, CONTAINS_VALUE, KEY_CONTAINS_VALUE };

			private readonly int m_id;

			private Relation(int id)
			{
				m_id = id;
			}

			public int getID()
			{
				return m_id;
			}

			public static Relation fromID(int id)
			{
				foreach (Relation r in ALL)
					if (r.m_id == id)
						return r;
				return null;
			}
		}

		private readonly Property m_property;
		private readonly Relation m_relation;
		private readonly object m_value;
		private readonly bool m_ignoreCase;

		/// <summary>A condition on a property. Values: java.lang.Integer codes or ids for
		/// enumerated and object properties, util.DateTime for dates, java.lang.Double (days or
		/// weeks) or util.TimeSpan for the DATE_WITHIN/OLDER relations, and the property's own
		/// kind (string, java.lang.Integer, Double, Long, Boolean, util.TimeSpan) otherwise.</summary>
		public QueryPart(Property property, Relation relation, object value, bool ignoreCase)
		{
			m_property = property;
			m_relation = relation;
			m_value = value;
			m_ignoreCase = ignoreCase;
		}

		public QueryPart(Property property, Relation relation, object value) : this(property, relation, value, false)
		{
		}

		public virtual Property getProperty() { return m_property; }
		public virtual Relation getRelation() { return m_relation; }
		public virtual object getValue() { return m_value; }
		public virtual bool isCaseIgnored() { return m_ignoreCase; }

		// ---- evaluation ----

		/// <summary>A value in a comparable plain form: string, double, bool, System.DateTime, long
		/// (ticks of a time span) or int[] (codes, ids).</summary>
		private static object plain(object v)
		{
			if (v == null)
				return null;
			if (v is java.lang.Boolean)
				return ((java.lang.Boolean) v).booleanValue();
			if (v is java.lang.Number)
				return ((java.lang.Number) v).doubleValue();
			if (v is util.DateTime)
				return ((util.DateTime) v).toSystem();
			if (v is util.Date)
				return ((util.Date) v).m_value;
			if (v is util.TimeSpan)
				return (double) ((util.TimeSpan) v).getTicks();
			if (v is EnumeratedValue)
				return (double) ((EnumeratedValue) v).getCode();
			if (v is TypedResource)
				return (double) ((TypedResource) v).getID();
			if (v is int[])
				return v;
			if (v is string[])
				return string.Join("\n", (string[]) v);
			if (v is string || v is bool || v is System.DateTime)
				return v;
			if (v is System.IConvertible)
				return System.Convert.ToDouble(v);
			return v.ToString();
		}

		private static int compare(object a, object b, bool ignoreCase)
		{
			if (a is double && b is double)
				return ((double) a).CompareTo((double) b);
			if (a is System.DateTime && b is System.DateTime)
				return ((System.DateTime) a).CompareTo((System.DateTime) b);
			if (a is bool && b is bool)
				return ((bool) a).CompareTo((bool) b);
			return string.Compare(a.ToString(), b.ToString(), ignoreCase ? System.StringComparison.OrdinalIgnoreCase : System.StringComparison.Ordinal);
		}

		private System.TimeSpan span()
		{
			if (m_value is util.TimeSpan)
				return System.TimeSpan.FromTicks(((util.TimeSpan) m_value).getTicks());
			double n = m_value is java.lang.Number ? ((java.lang.Number) m_value).doubleValue() : System.Convert.ToDouble(m_value);
			bool weeks = m_relation == Relation.DATE_WITHIN_LAST_WEEKS || m_relation == Relation.DATE_OLDER_THAN_WEEKS;
			return System.TimeSpan.FromDays(weeks ? n * 7 : n);
		}

		internal bool evaluate(ViewMember item)
		{
			object raw = item.raw(m_property.getName());
			object have = raw is int[] ? raw : plain(raw);
			if (raw is int && !(m_property is BooleanProperty))
				have = (double) (int) raw;
			object want = plain(m_value);
			if (m_property is BooleanProperty)
			{
				have = (double) ((java.lang.Integer) m_property.toValue(item, raw)).intValue();
				if (want is bool)
					want = (bool) want ? 1.0 : 0.0;
			}
			if (m_relation == Relation.DATE_WITHIN_LAST_DAYS || m_relation == Relation.DATE_WITHIN_LAST_WEEKS)
				return have is System.DateTime && (System.DateTime) have >= System.DateTime.UtcNow - span();
			if (m_relation == Relation.DATE_OLDER_THAN_DAYS || m_relation == Relation.DATE_OLDER_THAN_WEEKS)
				return have is System.DateTime && (System.DateTime) have < System.DateTime.UtcNow - span();
			if (have is int[])
			{
				int[] codes = (int[]) have;
				bool contains = want is double && System.Array.IndexOf(codes, (int) (double) want) >= 0;
				if (m_relation == Relation.CONTAINS || m_relation == Relation.EQUAL_TO)
					return contains;
				if (m_relation == Relation.NOT_EQUAL_TO)
					return !contains;
				return false;
			}
			if (m_relation == Relation.EQUAL_TO)
				return have == null || want == null ? have == want : compare(have, want, m_ignoreCase) == 0;
			if (m_relation == Relation.NOT_EQUAL_TO)
				return have == null || want == null ? have != want : compare(have, want, m_ignoreCase) != 0;
			if (have == null || want == null)
				return false;
			string text = have.ToString(), part = want.ToString();
			System.StringComparison how = m_ignoreCase ? System.StringComparison.OrdinalIgnoreCase : System.StringComparison.Ordinal;
			if (m_relation == Relation.LESS_THAN)
				return compare(have, want, m_ignoreCase) < 0;
			if (m_relation == Relation.LESS_THAN_OR_EQUAL_TO)
				return compare(have, want, m_ignoreCase) <= 0;
			if (m_relation == Relation.GREATER_THAN)
				return compare(have, want, m_ignoreCase) > 0;
			if (m_relation == Relation.GREATER_THAN_OR_EQUAL_TO)
				return compare(have, want, m_ignoreCase) >= 0;
			if (m_relation == Relation.STRING_CONTAINS_TEXT || m_relation == Relation.CONTAINS || m_relation == Relation.CONTAINS_VALUE)
				return text.IndexOf(part, how) >= 0;
			if (m_relation == Relation.STRING_STARTS_WITH_TEXT)
				return text.StartsWith(part, how);
			if (m_relation == Relation.STRING_ENDS_WITH_TEXT)
				return text.EndsWith(part, how);
			if (m_relation == Relation.CONTAINS_KEY || m_relation == Relation.KEY_CONTAINS_VALUE)
				foreach (string line in text.Split('\n'))
				{
					int eq = line.IndexOf('=');
					string key = eq < 0 ? line : line.Substring(0, eq);
					if (m_relation == Relation.CONTAINS_KEY ? string.Equals(key, part, how) : line.IndexOf(part, how) >= 0)
						return true;
				}
			return false;
		}

		// ---- storing ----

		internal XmlElement write(XmlDocument doc)
		{
			XmlElement e = doc.CreateElement("part");
			e.SetAttribute("property", m_property.getName());
			e.SetAttribute("relation", m_relation.getID().ToString());
			e.SetAttribute("ignoreCase", m_ignoreCase.ToString());
			string kind, text;
			object v = m_value;
			if (v == null) { kind = "null"; text = ""; }
			else if (v is java.lang.Integer) { kind = "int"; text = ((java.lang.Integer) v).intValue().ToString(); }
			else if (v is java.lang.Long) { kind = "long"; text = ((java.lang.Long) v).longValue().ToString(); }
			else if (v is java.lang.Double) { kind = "double"; text = ((java.lang.Double) v).doubleValue().ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
			else if (v is java.lang.Boolean) { kind = "bool"; text = ((java.lang.Boolean) v).booleanValue().ToString(); }
			else if (v is util.DateTime) { kind = "datetime"; text = ((util.DateTime) v).toSystem().Ticks.ToString(); }
			else if (v is util.TimeSpan) { kind = "timespan"; text = ((util.TimeSpan) v).getTicks().ToString(); }
			else if (v is EnumeratedValue) { kind = "int"; text = ((EnumeratedValue) v).getCode().ToString(); }
			else if (v is TypedResource) { kind = "int"; text = ((TypedResource) v).getID().ToString(); }
			else { kind = "string"; text = v.ToString(); }
			e.SetAttribute("kind", kind);
			e.InnerText = text;
			return e;
		}

		internal static QueryPart read(Type type, XmlElement e)
		{
			Property p = type == null ? null : type.getProperties().find(e.GetAttribute("property"));
			Relation r = Relation.fromID(int.Parse(e.GetAttribute("relation")));
			if (p == null || r == null)
				return null;
			string text = e.InnerText;
			object v;
			switch (e.GetAttribute("kind"))
			{
				case "null": v = null; break;
				case "int": v = new java.lang.Integer(int.Parse(text)); break;
				case "long": v = new java.lang.Long(long.Parse(text)); break;
				case "double": v = new java.lang.Double(double.Parse(text, System.Globalization.CultureInfo.InvariantCulture)); break;
				case "bool": v = new java.lang.Boolean(bool.Parse(text)); break;
				case "datetime": v = new util.DateTime(new System.DateTime(long.Parse(text), System.DateTimeKind.Utc)); break;
				case "timespan": v = util.TimeSpan.fromTicks(long.Parse(text)); break;
				default: v = text; break;
			}
			return new QueryPart(p, r, v, bool.Parse(e.GetAttribute("ignoreCase")));
		}
	}

	public partial class Type
	{
		/// <summary>The filters of this item type the user may use (public ones and their own).</summary>
		public virtual Filter[] getFilters()
		{
			ArrayList list = new ArrayList();
			foreach (Record r in repo().find(Filter.KIND, "Type", getName()))
			{
				Filter f = (Filter) m_server.wrap(r);
				if (f.visibleTo(m_server))
					list.Add(f);
			}
			return (Filter[]) list.ToArray(typeof(Filter));
		}

		/// <summary>The queries of this item type the user may use (public ones and their own).</summary>
		public virtual Query[] getQueries()
		{
			ArrayList list = new ArrayList();
			foreach (Record r in repo().find(Query.KIND, "Type", getName()))
			{
				Query q = (Query) m_server.wrap(r);
				if (q.visibleTo(m_server))
					list.Add(q);
			}
			return (Query[]) list.ToArray(typeof(Query));
		}

		public virtual Query getQuery(int id)
		{
			Record r = repo().get(id, Query.KIND);
			if (r == null || r.str("Type") != getName())
				return null;
			Query q = (Query) m_server.wrap(r);
			return q.visibleTo(m_server) ? q : null;
		}

		public virtual bool hasQuery(int id)
		{
			return getQuery(id) != null;
		}

		/// <summary>Filters and queries are read from the server each time they are asked for;
		/// this records them as read.</summary>
		public virtual void refreshFiltersAndQueries()
		{
			m_server.markRead("fq:" + getName(), filtersSignature());
		}

		/// <summary>Whether a filter or query of this type was added, changed or removed since
		/// this connection last refreshed them.</summary>
		public virtual bool isRefreshFiltersAndQueriesRequired()
		{
			return m_server.changedSince("fq:" + getName(), filtersSignature());
		}

		private long filtersSignature()
		{
			ArrayList records = repo().find(Filter.KIND, "Type", getName());
			records.AddRange(repo().find(Query.KIND, "Type", getName()));
			return Server.signature(repo(), records);
		}
	}

	public partial class Property
	{
		/// <summary>Whether queries may compare this property's values by a relation.</summary>
		public virtual bool isQueryRelationSupported(QueryPart.Relation r)
		{
			bool equality = r == QueryPart.Relation.EQUAL_TO || r == QueryPart.Relation.NOT_EQUAL_TO;
			bool order = r == QueryPart.Relation.LESS_THAN || r == QueryPart.Relation.LESS_THAN_OR_EQUAL_TO || r == QueryPart.Relation.GREATER_THAN || r == QueryPart.Relation.GREATER_THAN_OR_EQUAL_TO;
			bool text = r == QueryPart.Relation.STRING_CONTAINS_TEXT || r == QueryPart.Relation.STRING_STARTS_WITH_TEXT || r == QueryPart.Relation.STRING_ENDS_WITH_TEXT;
			bool age = r == QueryPart.Relation.DATE_WITHIN_LAST_DAYS || r == QueryPart.Relation.DATE_WITHIN_LAST_WEEKS || r == QueryPart.Relation.DATE_OLDER_THAN_DAYS || r == QueryPart.Relation.DATE_OLDER_THAN_WEEKS;
			if (this is BooleanProperty)
				return r == QueryPart.Relation.EQUAL_TO;
			if (this is TextProperty)
				return equality || order || text;
			if (this is IntegerProperty || this is DoubleProperty || this is LongIntegerProperty || this is TimeSpanProperty)
				return equality || order;
			if (this is DateTimeProperty || this is DateProperty)
				return order || age;
			if (this is EnumeratedProperty)
				return ((EnumeratedProperty) this).isMultiSelectable() ? r == QueryPart.Relation.CONTAINS : equality;
			if (this is ObjectArrayProperty)
				return r == QueryPart.Relation.CONTAINS;
			if (this is ObjectProperty)
				return equality;
			if (this is MapProperty)
				return r == QueryPart.Relation.CONTAINS_KEY || r == QueryPart.Relation.CONTAINS_VALUE || r == QueryPart.Relation.KEY_CONTAINS_VALUE;
			return false;
		}
	}
}
