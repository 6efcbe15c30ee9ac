// Stands in for the server SDK: com.tormelin.TypedResource, the base of every object with a type
// and typed property values (items, folders, views, projects, users, ...), with TrackedObject,
// LiveObject, VersionedObject and CacheService. Each is a view on one record of the in-process
// server's repository: getters read the record, setters stage values that update() stores.
using System.Collections;
using com.tormelin.store;
using com.tormelin.exceptions;

namespace com.tormelin
{
	public partial class TypedResource
	{
		/// <summary>How an item of a child view stands to its parent view's item.</summary>
		public sealed partial class BranchState
		{
			public static readonly BranchState NOT_SUPPORTED = new BranchState(-1);
			public static readonly BranchState ROOT = new BranchState(0);
			public static readonly BranchState NOT_BRANCHED = new BranchState(1);
			public static readonly BranchState BRANCHED = new BranchState(2);

			private readonly int m_id;

			private BranchState(int id)
			{
				m_id = id;
			}

			public int getID()
			{
				return m_id;
			}
		}

		internal Server m_server;
		internal Record m_record;
		internal Type m_type;
		internal Hashtable m_pending;

		internal TypedResource(Server server, Record record)
		{
			m_server = server;
			m_record = record;
		}

		// ---- raw values ----

		/// <summary>The stored values this object shows (overridden by view members, whose values
		/// live in their object's revision).</summary>
		internal virtual Hashtable values()
		{
			return m_record == null ? new Hashtable() : m_record.values;
		}

		/// <summary>A value computed rather than stored; <paramref name="found"/> tells whether the
		/// name is one.</summary>
		internal virtual object computed(string name, out bool found)
		{
			found = false;
			if (name == "ID")
			{
				found = true;
				return getID();
			}
			return null;
		}

		/// <summary>The raw (stored form) value of a property name: a staged value, a computed one
		/// or the stored one.</summary>
		internal virtual object raw(string name)
		{
			if (m_pending != null && m_pending.ContainsKey(name))
				return m_pending[name];
			bool found;
			object v = computed(name, out found);
			if (found)
				return v;
			lock (Repository.sync)
				return values()[name];
		}

		internal string stringValue(string name)
		{
			object v = raw(name);
			return v == null ? null : v.ToString();
		}

		internal int intValue(string name)
		{
			object v = raw(name);
			return v == null ? 0 : System.Convert.ToInt32(v);
		}

		internal bool boolValue(string name)
		{
			object v = raw(name);
			return v != null && System.Convert.ToBoolean(v);
		}

		/// <summary>Stages a raw value for the next update().</summary>
		internal virtual void stage(string name, object raw)
		{
			if (m_pending == null)
				m_pending = new Hashtable();
			m_pending[name] = raw;
		}

		/// <summary>Writes the staged values into a record and forgets them.</summary>
		internal void commitPending(Record target)
		{
			if (m_pending == null)
				return;
			foreach (DictionaryEntry e in m_pending)
				target.set((string) e.Key, e.Value);
			m_pending = null;
		}

		internal Repository repo()
		{
			return m_server.repo();
		}

		// ---- identity ----

		public virtual int getID()
		{
			return m_record == null ? -1 : m_record.id;
		}

		public virtual int getObjectID()
		{
			return getID();
		}

		public virtual Server getServer()
		{
			return m_server;
		}

		public virtual bool isNew()
		{
			return m_record == null;
		}

		internal virtual string typeName()
		{
			return m_record == null ? null : m_record.type;
		}

		public virtual Type getType()
		{
			if (m_type == null && m_server != null)
				m_type = m_server.getTypes().find(typeName());
			return m_type;
		}

		public virtual string getDisplayName()
		{
			Type t = getType();
			Property p = t == null ? null : t.getPrimaryDescriptor();
			if (p != null)
				return p.getDisplayValue(getValue(p));
			return stringValue("Name") ?? "";
		}

		// ---- typed values ----

		public virtual object getValue(Property p)
		{
			return p.toValue(this, raw(p.getName()));
		}

		public virtual void setValue(Property p, object value)
		{
			stage(p.getName(), p.toRaw(value));
		}

		public virtual bool hasValue(Property p)
		{
			return raw(p.getName()) != null;
		}

		public virtual int getIntegerValue(Property p)
		{
			return p.toInt(this, raw(p.getName()));
		}

		public virtual void setIntegerValue(Property p, int value)
		{
			stage(p.getName(), p.fromInt(value));
		}

		public virtual int[] getIntegerArrayValue(Property p)
		{
			object v = raw(p.getName());
			if (v is int[])
				return (int[]) ((int[]) v).Clone();
			return v == null ? new int[0] : new int[] { System.Convert.ToInt32(v) };
		}

		public virtual void setIntegerArrayValue(Property p, int[] value)
		{
			stage(p.getName(), value == null ? null : (int[]) value.Clone());
		}

		public virtual string getStringValue(Property p)
		{
			object v = raw(p.getName());
			if (v == null)
				return null;
			return v is string ? (string) v : p.getDisplayValue(p.toValue(this, v));
		}

		public virtual double getDoubleValue(Property p)
		{
			object v = raw(p.getName());
			return v == null ? 0 : System.Convert.ToDouble(v);
		}

		/// <summary>The date-time value; an unset one is the OLE automation zero (toOATime() 0).</summary>
		public virtual util.DateTime getDateTimeValue(Property p)
		{
			object v = raw(p.getName());
			return v is System.DateTime ? new util.DateTime((System.DateTime) v) : new util.DateTime(0.0);
		}

		public virtual void setDateTimeValue(Property p, util.DateTime value)
		{
			stage(p.getName(), value == null ? (object) null : value.toSystem());
		}

		public virtual util.Date getDateValue(Property p)
		{
			object v = raw(p.getName());
			return v is System.DateTime ? new util.Date((System.DateTime) v) : null;
		}

		public virtual util.TimeSpan getTimeSpanValue(Property p)
		{
			object v = raw(p.getName());
			return v == null ? null : util.TimeSpan.fromTicks(System.Convert.ToInt64(v));
		}

		public virtual sbyte[] getByteArrayValue(Property p)
		{
			object v = raw(p.getName());
			return v is byte[] ? (sbyte[]) (System.Array) ((byte[]) v).Clone() : null;
		}

		public virtual EnumeratedValue[] getEnumeratedValues(Property p)
		{
			object v = getValue(p);
			return v as EnumeratedValue[] ?? new EnumeratedValue[0];
		}

		public virtual string getDisplayValue(Property p)
		{
			return p.getDisplayValue(getValue(p));
		}

		public virtual bool isDirty()
		{
			return m_pending != null && m_pending.Count > 0;
		}

		public virtual CacheService getCache()
		{
			return new CacheService(this);
		}

		/// <summary>Stores the staged values (the default for records that keep no revisions).</summary>
		public virtual void update()
		{
			if (m_record == null)
				throw new SDKRuntimeException("This object can't be created this way.");
			Security.demand(m_server, m_record, Permission.GENERIC_MODIFY_OBJECT);
			lock (Repository.sync)
			{
				commitPending(m_record);
				m_server.changed(m_record.kind, "modified", m_record.num("View"));
			}
		}

		internal virtual void discardPending()
		{
			m_pending = null;
		}

		public virtual bool isEqualTo(TypedResource other)
		{
			return other != null && other.GetType() == GetType() && other.getID() == getID() && !isNew();
		}

		public override bool Equals(object obj)
		{
			TypedResource other = obj as TypedResource;
			if (other == null || isNew() || other.isNew())
				return ReferenceEquals(this, obj);
			return other.m_record == m_record && sameSnapshot(other);
		}

		internal virtual bool sameSnapshot(TypedResource other)
		{
			return true;
		}

		public override int GetHashCode()
		{
			return m_record == null ? System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this) : m_record.id;
		}

		public override string ToString()
		{
			return getDisplayName();
		}
	}

	/// <summary>A typed resource whose last modification is recorded.</summary>
	public partial class TrackedObject : TypedResource
	{
		internal TrackedObject(Server server, Record record) : base(server, record)
		{
		}

		public virtual util.DateTime getModifiedTime()
		{
			object v = raw("ModifiedTime");
			return v is System.DateTime ? new util.DateTime((System.DateTime) v) : null;
		}
	}

	/// <summary>A tracked object whose creation is recorded.</summary>
	public partial class LiveObject : TrackedObject
	{
		internal LiveObject(Server server, Record record) : base(server, record)
		{
		}

		public virtual User getCreatedBy()
		{
			return m_server.findUser(intValue("CreatedUserID"));
		}

		public virtual util.DateTime getCreatedTime()
		{
			object v = raw("CreatedTime");
			return v is System.DateTime ? new util.DateTime((System.DateTime) v) : null;
		}
	}

	/// <summary>A live object with revisions: it may be a current revision or one from history.</summary>
	public partial class VersionedObject : LiveObject
	{
		internal VersionedObject(Server server, Record record) : base(server, record)
		{
		}

		public virtual bool isFromHistory()
		{
			return false;
		}

		/// <summary>The revision this object shows (its revision number).</summary>
		public virtual int getViewVersion()
		{
			return intValue("RevisionNumber");
		}
	}

	/// <summary>The client's handle on what an object (or collection) has fetched. The in-process
	/// server holds every value at once, so populating fetches nothing; discarding drops edits
	/// not yet stored.</summary>
	public partial class CacheService
	{
		private readonly object m_owner;

		internal CacheService(object owner)
		{
			m_owner = owner;
		}

		public virtual void populate()
		{
		}

		public virtual void populate(PropertyCollection properties)
		{
		}

		public virtual void populate(Property property)
		{
		}

		public virtual bool isPopulated(PropertyCollection properties)
		{
			return true;
		}

		public virtual bool isRefreshRequired(PropertyCollection properties)
		{
			return false;
		}

		public virtual void refresh()
		{
		}

		public virtual void refresh(PropertyCollection properties)
		{
		}

		public virtual void discard()
		{
			if (m_owner is TypedResource)
				((TypedResource) m_owner).discardPending();
			else if (m_owner is IEnumerable)
				foreach (object o in (IEnumerable) m_owner)
					if (o is TypedResource)
						((TypedResource) o).discardPending();
		}
	}
}
