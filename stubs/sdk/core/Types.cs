// Stands in for the server SDK: com.tormelin.Type, TypeCollection and Catalog, the types of the
// in-process server's schema (records of kind "type", see store/Schema.cs).
using System.Collections;
using com.tormelin.store;

namespace com.tormelin
{
	/// <summary>The type of typed resources: its name, display name and properties.</summary>
	public partial class Type : TypedResource
	{
		public const string __FILE = "File";
		public const string __CHANGE_REQUEST = "ChangeRequest";
		public const string __TASK = "Task";
		public const string __TOPIC = "Topic";
		public const string __REQUIREMENT = "Requirement";
		public const string __CHANGE_PACKAGE = "ChangePackage";
		public const string __PROBLEM_REPORT = "ProblemReport";

		private PropertyCollection m_properties;
		private int m_propertiesVersion;

		internal Type(Server server, Record record) : base(server, record)
		{
		}

		public override Type getType()
		{
			return null;
		}

		public virtual string getName()
		{
			return m_record.str("Name");
		}

		public override string getDisplayName()
		{
			return m_record.str("DisplayName") ?? getName();
		}

		/// <summary>A number that stands for the type (its record id).</summary>
		public virtual int getClassID()
		{
			return m_record.id;
		}

		public virtual bool isComponentType()
		{
			return m_record.flag("Component");
		}

		public virtual util.GUID getComponentGUID()
		{
			string g = m_record.str("GUID");
			return g == null ? null : new util.GUID(g);
		}

		/// <summary>The properties of the type, its base types' included.</summary>
		public virtual PropertyCollection getProperties()
		{
			if (m_properties == null || m_propertiesVersion != Schema.version)
			{
				m_propertiesVersion = Schema.version;
				PropertyCollection pc = new PropertyCollection();
				foreach (Record r in Schema.propertiesOf(repo(), getName()))
					pc.add((Property) m_server.wrap(r));
				pc.setReadOnly();
				m_properties = pc;
			}
			return m_properties;
		}

		internal virtual Property property(string name)
		{
			return getProperties().find(name);
		}

		public virtual Property getPrimaryDescriptor()
		{
			string name = descriptor("PrimaryDescriptor");
			if (name != null)
				return property(name);
			foreach (Property p in getProperties().toList())
				if (p.isPrimaryDescriptor())
					return p;
			return property("Name");
		}

		public virtual Property getSecondaryDescriptor()
		{
			string name = descriptor("SecondaryDescriptor");
			return name == null ? null : property(name);
		}

		/// <summary>A descriptor setting of this type or its nearest base type.</summary>
		internal string descriptor(string key)
		{
			for (Record t = m_record; t != null; t = Schema.type(repo(), t.str("Base")))
				if (t.str(key) != null)
					return t.str(key);
			return null;
		}

		public virtual Catalog getCatalog()
		{
			return new Catalog(this);
		}

		// The rights a type's component gives: to the component, its filters and its queries.
		public virtual ACE[] getComponentACL() { return Security.readACL(m_server, m_record, "Rights"); }
		public virtual void setComponentACL(ACE[] acl) { writeACL("Rights", acl); }
		public virtual ACE[] getFilterACL() { return Security.readACL(m_server, m_record, "FilterRights"); }
		public virtual void setFilterACL(ACE[] acl) { writeACL("FilterRights", acl); }
		public virtual ACE[] getQueryACL() { return Security.readACL(m_server, m_record, "QueryRights"); }
		public virtual void setQueryACL(ACE[] acl) { writeACL("QueryRights", acl); }

		private void writeACL(string key, ACE[] acl)
		{
			Security.demand(m_server, null, Permission.SERVER_ADMINISTER_COMPONENT_RIGHTS);
			lock (Repository.sync)
			{
				Security.writeACL(m_server, m_record, key, acl);
				repo().save();
			}
		}

		public override bool Equals(object obj)
		{
			Type other = obj as Type;
			return other != null && other.m_record == m_record;
		}

		public override int GetHashCode()
		{
			return m_record.id;
		}

		public override string ToString()
		{
			return getDisplayName();
		}
	}

	/// <summary>A list of types. The server's (getTypes) holds every type of the schema and names
	/// the well-known ones in fields.</summary>
	public partial class TypeCollection : TormeLinTypes
	{
		public readonly Folder.Type FOLDER;
		public readonly View.Type VIEW;

		private readonly Server m_server;

		/// <summary>Set by sdk-process for the fields it adds (CHANGE_REQUEST, TASK, ...).</summary>
		partial void initProcessTypes();

		internal TypeCollection(Server server)
		{
			m_server = server;
			foreach (Record r in server.repo().find(Schema.TYPE))
				if (r.str("Name") != "ViewMember" && r.str("Name") != "Item")
					add(server.wrap(r));
			FILE = find(Type.__FILE) as File.Type;
			FOLDER = find("Folder") as Folder.Type;
			VIEW = find("View") as View.Type;
			initProcessTypes();
			setReadOnly();
		}

		public TypeCollection(Type[] types) : base()
		{
			foreach (Type t in types)
				add(t);
		}

		/// <summary>The type of that name, or null.</summary>
		public virtual Type find(string name)
		{
			if (name == null)
				return null;
			foreach (Type t in m_list)
				if (t.getName() == name)
					return t;
			if (m_server != null && (name == "ViewMember" || name == "Item"))
			{
				Record r = Schema.type(m_server.repo(), name);
				return r == null ? null : (Type) m_server.wrap(r);
			}
			return null;
		}

		/// <summary>Whether a type, property or enumerated value changed since this connection
		/// last read the schema.</summary>
		public virtual bool isRefreshRequired()
		{
			return m_server.changedSince("types", schemaSignature());
		}

		public virtual void refresh()
		{
			m_server.markRead("types", schemaSignature());
		}

		private long schemaSignature()
		{
			Repository repo = m_server.repo();
			ArrayList records = repo.find(Schema.TYPE);
			records.AddRange(repo.find(Schema.PROPERTY));
			records.AddRange(repo.find(Schema.ENUM));
			return Server.signature(repo, records);
		}
	}

	/// <summary>The objects of one type by id: the values the client shows for ids it holds
	/// (labels, folders, users, ...). For items the id is the object id.</summary>
	public partial class Catalog
	{
		private readonly Type m_type;

		internal Catalog(Type type)
		{
			m_type = type;
		}

		private Hashtable valuesOf(int id)
		{
			Repository repo = m_type.repo();
			lock (Repository.sync)
			{
				Record r = repo.get(id);
				if (r == null)
					return null;
				if (r.kind == ViewMember.KIND)
					r = repo.get(r.num("Object"));
				return r == null ? null : r.values;
			}
		}

		public virtual bool hasID(int id)
		{
			return valuesOf(id) != null;
		}

		public virtual int[] getAllIDs()
		{
			ArrayList ids = new ArrayList();
			string name = m_type.getName();
			foreach (Record r in m_type.repo().find(ViewMember.OBJECT))
				if (r.type == name)
					ids.Add(r.id);
			if (ids.Count == 0)
				foreach (Record r in Catalog.recordsOf(m_type.repo(), name))
					ids.Add(r.id);
			return (int[]) ids.ToArray(typeof(int));
		}

		internal static ArrayList recordsOf(Repository repo, string typeName)
		{
			ArrayList result = new ArrayList();
			string kind = typeName == null ? null : typeName.ToLowerInvariant();
			foreach (Record r in repo.find(kind))
				result.Add(r);
			return result;
		}

		public virtual void refreshIDs(int[] ids)
		{
		}

		public virtual PropertyCollection getProperties()
		{
			return m_type.getProperties();
		}

		/// <summary>The value of a property of object <paramref name="id"/>, as getValue gives it.</summary>
		public virtual object get(int id, Property p)
		{
			Hashtable v = valuesOf(id);
			return v == null ? null : p.toValue(null, v[p.getName()]);
		}

		/// <summary>The primary descriptor's value of object <paramref name="id"/>.</summary>
		public virtual object getPrimaryDescriptor(int id)
		{
			Property p = m_type.getPrimaryDescriptor();
			Hashtable v = valuesOf(id);
			if (v == null)
				return "";
			return p == null ? v["Name"] : p.toValue(null, v[p.getName()]);
		}
	}
}
