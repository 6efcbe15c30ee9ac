// Stands in for the server SDK: com.tormelin.Property and its kinds (TextProperty, IntegerProperty,
// EnumeratedProperty, DateTimeProperty, ObjectProperty, ...), EnumeratedValue, IEnumeratedValue
// and Translations. A property is a record of kind "property" of the in-process server's schema;
// each kind converts between the stored (raw) value and the value the client sees.
using System.Collections;
using com.tormelin.store;

namespace com.tormelin
{
	public partial class Property : TypedResource
	{
		internal Property(Server server, Record record) : base(server, record)
		{
		}

		public virtual string getName()
		{
			return m_record.str("Name");
		}

		public override string getDisplayName()
		{
			return m_record.str("DisplayName") ?? getName();
		}

		public virtual Translations getDisplayNameTranslations()
		{
			Translations t = new Translations();
			t.setDefault(getDisplayName());
			return t;
		}

		/// <summary>The type the property belongs to.</summary>
		public override Type getType()
		{
			return m_server.getTypes().find(m_record.str("Owner"));
		}

		internal string kind()
		{
			return m_record.str("Kind");
		}

		public virtual bool isRequired() { return m_record.flag("Required"); }
		public virtual bool isUserDefined() { return m_record.flag("UserDefined"); }
		public virtual bool isSysDefined() { return !isUserDefined(); }
		public virtual bool isAdvanced() { return m_record.flag("Advanced"); }
		public virtual bool isDescriptor() { return m_record.flag("Descriptor"); }
		public virtual bool isPrimaryDescriptor() { return m_record.flag("PrimaryDescriptor"); }
		public virtual bool isHeader() { return m_record.flag("Header"); }
		public virtual bool isDisabled() { return m_record.flag("Disabled"); }
		public virtual bool isRestricted() { return m_record.flag("Restricted"); }
		public virtual bool isServerCalculated() { return m_record.str("Calculated") == "server"; }
		public virtual bool isClientCalculated() { return m_record.str("Calculated") == "client"; }
		public virtual bool isCalculated() { return m_record.str("Calculated") != null; }

		public virtual bool isUserModifiable()
		{
			object v = m_record.get("UserModifiable");
			return v == null ? !isCalculated() : System.Convert.ToBoolean(v);
		}

		/// <summary>Enables or disables the property (stored by update()).</summary>
		public virtual void setEnabled(bool enabled)
		{
			stage("Disabled", !enabled);
		}

		public override void update()
		{
			Security.demand(m_server, null, Permission.SERVER_MODIFY_SCHEMA);
			lock (Repository.sync)
			{
				commitPending(m_record);
				storeExtra();
				Schema.version++;
				repo().save();
			}
		}

		/// <summary>Stores settings kept in records of their own (enumerated values).</summary>
		internal virtual void storeExtra()
		{
		}

		/// <summary>The properties needed to compute the given ones: calculated properties are
		/// replaced by what they are computed from (stored values need nothing more).</summary>
		public static PropertyCollection resolveAllDependencies(PropertyCollection properties)
		{
			PropertyCollection result = new PropertyCollection();
			foreach (Property p in properties.toList())
				if (p != null && result.find(p.getName()) == null)
					result.add(p);
			return result;
		}

		// ---- value conversion (overridden by the kinds) ----

		/// <summary>The value the client sees for a stored value.</summary>
		internal virtual object toValue(TypedResource owner, object raw)
		{
			return raw;
		}

		/// <summary>The stored form of a value the client sets.</summary>
		internal virtual object toRaw(object value)
		{
			return value;
		}

		internal virtual int toInt(TypedResource owner, object raw)
		{
			if (raw == null)
				return -1;
			if (raw is int[])
				return ((int[]) raw).Length == 0 ? -1 : ((int[]) raw)[0];
			if (raw is string)
			{
				int n;
				return int.TryParse((string) raw, out n) ? n : 0;
			}
			if (raw is bool)
				return (bool) raw ? 1 : 0;
			if (raw is System.DateTime)
				return 0;
			return System.Convert.ToInt32(raw);
		}

		internal virtual object fromInt(int value)
		{
			return value;
		}

		/// <summary>The text the client shows for a value of this property.</summary>
		public virtual string getDisplayValue(object value)
		{
			if (value == null)
				return "";
			if (value is System.Array)
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				foreach (object o in (System.Array) value)
				{
					if (sb.Length > 0)
						sb.Append(", ");
					sb.Append(o is TypedResource ? ((TypedResource) o).getDisplayName() : o == null ? "" : o.ToString());
				}
				return sb.ToString();
			}
			if (value is TypedResource)
				return ((TypedResource) value).getDisplayName();
			return value.ToString();
		}

		public override bool Equals(object obj)
		{
			Property other = obj as Property;
			return other != null && other.m_record == m_record;
		}

		public override int GetHashCode()
		{
			return m_record.id;
		}

		public override string ToString()
		{
			return getName();
		}
	}

	/// <summary>A property holding a sequence with a maximum length.</summary>
	public partial class VectorProperty : Property
	{
		internal VectorProperty(Server server, Record record) : base(server, record)
		{
		}

		public virtual int getMaxLength()
		{
			return m_record.num("MaxLength", 254);
		}
	}

	public partial class TextProperty : VectorProperty
	{
		internal TextProperty(Server server, Record record) : base(server, record)
		{
		}

		internal override object toRaw(object value)
		{
			return value == null ? null : value.ToString();
		}
	}

	public partial class IntegerProperty : Property
	{
		internal IntegerProperty(Server server, Record record) : base(server, record)
		{
		}

		internal override object toValue(TypedResource owner, object raw)
		{
			return raw == null ? null : new java.lang.Integer(System.Convert.ToInt32(raw));
		}

		internal override object toRaw(object value)
		{
			if (value == null)
				return null;
			if (value is java.lang.Number)
				return ((java.lang.Number) value).intValue();
			return System.Convert.ToInt32(value);
		}

		public virtual int getDefaultValue()
		{
			return m_record.num("Default");
		}

		/// <summary>An unset integer reads as the property's default (0 when none).</summary>
		internal override int toInt(TypedResource owner, object raw)
		{
			return raw == null ? getDefaultValue() : base.toInt(owner, raw);
		}
	}

	public partial class LongIntegerProperty : Property
	{
		internal LongIntegerProperty(Server server, Record record) : base(server, record)
		{
		}

		internal override object toValue(TypedResource owner, object raw)
		{
			return raw == null ? null : new java.lang.Long(System.Convert.ToInt64(raw));
		}

		internal override object toRaw(object value)
		{
			if (value == null)
				return null;
			if (value is java.lang.Number)
				return ((java.lang.Number) value).longValue();
			return System.Convert.ToInt64(value);
		}
	}

	public partial class DoubleProperty : Property
	{
		internal DoubleProperty(Server server, Record record) : base(server, record)
		{
		}

		internal override object toValue(TypedResource owner, object raw)
		{
			return raw == null ? null : new java.lang.Double(System.Convert.ToDouble(raw));
		}

		internal override object toRaw(object value)
		{
			if (value == null)
				return null;
			if (value is java.lang.Number)
				return ((java.lang.Number) value).doubleValue();
			return System.Convert.ToDouble(value);
		}

		public virtual double getDefaultValue()
		{
			object v = m_record.get("Default");
			return v == null ? 0 : System.Convert.ToDouble(v);
		}
	}

	/// <summary>A yes/no property: getValue gives java.lang.Integer 1 or 0 (an unset value is the
	/// property's default), as the client's check boxes and project pages read it.</summary>
	public partial class BooleanProperty : Property
	{
		internal BooleanProperty(Server server, Record record) : base(server, record)
		{
		}

		internal override object toValue(TypedResource owner, object raw)
		{
			bool value = raw == null ? getDefaultValue() : System.Convert.ToBoolean(raw);
			return new java.lang.Integer(value ? 1 : 0);
		}

		public override string getDisplayValue(object value)
		{
			if (value is java.lang.Number)
				return ((java.lang.Number) value).intValue() != 0 ? "true" : "false";
			return base.getDisplayValue(value);
		}

		internal override object toRaw(object value)
		{
			if (value == null)
				return null;
			if (value is java.lang.Boolean)
				return ((java.lang.Boolean) value).booleanValue();
			if (value is java.lang.Number)
				return ((java.lang.Number) value).intValue() != 0;
			return System.Convert.ToBoolean(value);
		}

		internal override object fromInt(int value)
		{
			return value != 0;
		}

		public virtual bool getDefaultValue()
		{
			return m_record.flag("Default");
		}
	}

	public partial class DateTimeProperty : Property
	{
		internal DateTimeProperty(Server server, Record record) : base(server, record)
		{
		}

		internal override object toValue(TypedResource owner, object raw)
		{
			return raw is System.DateTime ? new util.DateTime((System.DateTime) raw) : null;
		}

		internal override object toRaw(object value)
		{
			if (value is util.DateTime)
				return ((util.DateTime) value).toSystem();
			if (value is util.Date)
				return ((util.Date) value).m_value;
			return value;
		}

		public virtual util.DateTime getDefaultValue()
		{
			object v = m_record.get("Default");
			return v is System.DateTime ? new util.DateTime((System.DateTime) v) : null;
		}
	}

	public partial class DateProperty : Property
	{
		internal DateProperty(Server server, Record record) : base(server, record)
		{
		}

		internal override object toValue(TypedResource owner, object raw)
		{
			return raw is System.DateTime ? new util.Date((System.DateTime) raw) : null;
		}

		internal override object toRaw(object value)
		{
			if (value is util.Date)
				return ((util.Date) value).m_value;
			if (value is util.DateTime)
				return ((util.DateTime) value).toSystem().Date;
			return value;
		}

		public virtual util.Date getDefaultValue()
		{
			object v = m_record.get("Default");
			return v is System.DateTime ? new util.Date((System.DateTime) v) : null;
		}
	}

	public partial class TimeSpanProperty : Property
	{
		private string m_format;

		internal TimeSpanProperty(Server server, Record record) : base(server, record)
		{
		}

		internal override object toValue(TypedResource owner, object raw)
		{
			return raw == null ? null : util.TimeSpan.fromTicks(System.Convert.ToInt64(raw));
		}

		internal override object toRaw(object value)
		{
			return value is util.TimeSpan ? (object) ((util.TimeSpan) value).getTicks() : value;
		}

		/// <summary>Sets how spans show: "h" (hours), "d" (days) or null (days.hours:minutes).</summary>
		public virtual void setDisplayFormat(string format)
		{
			m_format = format;
		}

		public override string getDisplayValue(object value)
		{
			util.TimeSpan span = value as util.TimeSpan;
			if (span == null)
				return "";
			System.TimeSpan t = new System.TimeSpan(span.getTicks());
			if (m_format == "h")
				return t.TotalHours.ToString("0.##");
			if (m_format == "d")
				return t.TotalDays.ToString("0.##");
			return t.ToString();
		}
	}

	/// <summary>A property whose values are chosen from a list (one or, when multi-selectable,
	/// several). getValue gives an EnumeratedValue[]; the stored form is the code (int) or codes (int[]).</summary>
	public partial class EnumeratedProperty : Property
	{
		internal EnumeratedProperty(Server server, Record record) : base(server, record)
		{
		}

		public virtual bool isMultiSelectable()
		{
			return m_record.flag("MultiSelect");
		}

		public virtual EnumeratedValue[] getAllValues()
		{
			ArrayList list = new ArrayList();
			foreach (Record r in Schema.enumsOf(repo(), m_record))
				list.Add(new EnumeratedValue(this, r));
			return (EnumeratedValue[]) list.ToArray(typeof(EnumeratedValue));
		}

		public virtual EnumeratedValue[] getSortedValues()
		{
			return getAllValues();
		}

		public virtual EnumeratedValue findValue(int code)
		{
			foreach (EnumeratedValue v in getAllValues())
				if (v.getCode() == code)
					return v;
			return null;
		}

		public virtual string getEnumDisplayName(int code)
		{
			EnumeratedValue v = findValue(code);
			return v == null ? "" : v.getDisplayName();
		}

		public virtual EnumeratedValue[] getDefaultValues()
		{
			ArrayList list = new ArrayList();
			foreach (int code in codes(m_record.get("Default")))
			{
				EnumeratedValue v = findValue(code);
				if (v != null)
					list.Add(v);
			}
			if (list.Count == 0)
			{
				EnumeratedValue[] all = getAllValues();
				if (all.Length > 0)
					list.Add(all[0]);
			}
			return (EnumeratedValue[]) list.ToArray(typeof(EnumeratedValue));
		}

		internal static int[] codes(object raw)
		{
			if (raw == null)
				return new int[0];
			if (raw is int[])
				return (int[]) raw;
			return new int[] { System.Convert.ToInt32(raw) };
		}

		internal override object toValue(TypedResource owner, object raw)
		{
			ArrayList list = new ArrayList();
			foreach (int code in codes(raw))
			{
				EnumeratedValue v = findValue(code);
				list.Add(v ?? new EnumeratedValue(code, code.ToString()));
			}
			return (EnumeratedValue[]) list.ToArray(typeof(EnumeratedValue));
		}

		internal override object toRaw(object value)
		{
			if (value == null)
				return null;
			if (value is EnumeratedValue[])
			{
				EnumeratedValue[] values = (EnumeratedValue[]) value;
				if (!isMultiSelectable())
					return values.Length == 0 ? null : (object) values[0].getCode();
				int[] result = new int[values.Length];
				for (int i = 0; i < values.Length; i++)
					result[i] = values[i].getCode();
				return result;
			}
			if (value is IEnumeratedValue)
				return ((IEnumeratedValue) value).getID();
			if (value is java.lang.Number)
				return ((java.lang.Number) value).intValue();
			if (value is int[])
				return isMultiSelectable() ? value : (object) (((int[]) value).Length == 0 ? 0 : ((int[]) value)[0]);
			return System.Convert.ToInt32(value);
		}

		public override string getDisplayValue(object value)
		{
			if (value is EnumeratedValue[])
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				foreach (EnumeratedValue v in (EnumeratedValue[]) value)
				{
					if (sb.Length > 0)
						sb.Append(", ");
					sb.Append(v.getDisplayName());
				}
				return sb.ToString();
			}
			if (value is java.lang.Number)
				return getEnumDisplayName(((java.lang.Number) value).intValue());
			return base.getDisplayValue(value);
		}
	}

	/// <summary>A property whose value is another object (a user, group, folder, label, ...),
	/// stored as its id.</summary>
	public partial class ObjectProperty : Property
	{
		internal ObjectProperty(Server server, Record record) : base(server, record)
		{
		}

		public virtual Type getTypeOfValue()
		{
			return m_server.getTypes().find(m_record.str("TypeOfValue"));
		}

		internal override object toValue(TypedResource owner, object raw)
		{
			if (raw == null)
				return null;
			int id = System.Convert.ToInt32(raw);
			if (id <= 0)
				return null;
			return m_server.wrap(m_server.repo().getReferenced(id));
		}

		internal override object toRaw(object value)
		{
			if (value is TypedResource)
				return ((TypedResource) value).getID();
			if (value is java.lang.Number)
				return ((java.lang.Number) value).intValue();
			return value == null ? null : (object) System.Convert.ToInt32(value);
		}
	}

	/// <summary>A property whose value is a list of objects, stored as their ids.</summary>
	public partial class ObjectArrayProperty : Property
	{
		internal ObjectArrayProperty(Server server, Record record) : base(server, record)
		{
		}

		public virtual Type getTypeOfMembers()
		{
			return m_server.getTypes().find(m_record.str("TypeOfValue"));
		}

		internal override object toValue(TypedResource owner, object raw)
		{
			int[] ids = EnumeratedProperty.codes(raw);
			ArrayList list = new ArrayList();
			System.Type element = typeof(TypedResource);
			foreach (int id in ids)
			{
				TypedResource o = m_server.wrap(m_server.repo().getReferenced(id));
				if (o != null)
				{
					list.Add(o);
					element = o.GetType();
				}
			}
			string of = m_record.str("TypeOfValue");
			if (of == "User")
				element = typeof(User);
			else if (of == "Group")
				element = typeof(Group);
			return list.ToArray(list.Count == 0 && of == null ? typeof(TypedResource) : element);
		}

		internal override object toRaw(object value)
		{
			if (value == null)
				return null;
			if (value is int[])
				return ((int[]) value).Clone();
			object[] items = (object[]) value;
			int[] ids = new int[items.Length];
			for (int i = 0; i < items.Length; i++)
				ids[i] = items[i] is TypedResource ? ((TypedResource) items[i]).getID() : System.Convert.ToInt32(items[i]);
			return ids;
		}
	}

	/// <summary>A property holding bytes.</summary>
	public partial class BinaryProperty : Property
	{
		internal BinaryProperty(Server server, Record record) : base(server, record)
		{
		}

		internal override object toValue(TypedResource owner, object raw)
		{
			return raw is byte[] ? (sbyte[]) (System.Array) ((byte[]) raw).Clone() : null;
		}

		internal override object toRaw(object value)
		{
			return value is sbyte[] ? (object) (byte[]) (System.Array) ((sbyte[]) value).Clone() : value;
		}
	}

	/// <summary>A property holding a stored content (attachments and the like).</summary>
	public partial class ContentProperty : Property
	{
		internal ContentProperty(Server server, Record record) : base(server, record)
		{
		}
	}

	/// <summary>A property holding key/value pairs (stored as "key=value" strings).</summary>
	public partial class MapProperty : Property
	{
		internal MapProperty(Server server, Record record) : base(server, record)
		{
		}
	}

	/// <summary>An enumerated code as an object.</summary>
	public interface IEnumeratedValue
	{
		int getID();
	}

	/// <summary>One choice of an enumerated property: a code, a display name (with translations),
	/// a place in a hierarchy and flags.</summary>
	public partial class EnumeratedValue
	{
		private readonly EnumeratedProperty m_property;
		private readonly Record m_record;
		private int m_code;
		private Translations m_names;
		private EnumeratedValue m_parent;
		private bool m_enabled = true;

		public EnumeratedValue(int code, string name)
		{
			m_code = code;
			m_names = new Translations();
			m_names.setDefault(name);
		}

		public EnumeratedValue(int code, Translations names)
		{
			m_code = code;
			m_names = names;
		}

		internal EnumeratedValue(EnumeratedProperty property, Record record)
		{
			m_property = property;
			m_record = record;
			m_code = record.num("Code");
			m_names = new Translations();
			m_names.setDefault(record.str("Name"));
			m_enabled = record.get("Enabled") == null || record.flag("Enabled");
		}

		public virtual int getCode()
		{
			return m_code;
		}

		/// <summary>Changes the code of a value not yet stored (stored by the property's update()).</summary>
		public virtual void setCode(int code)
		{
			m_code = code;
		}

		/// <summary>The same as getCode (constants of the SDK read their code this way).</summary>
		public virtual int getID()
		{
			return m_code;
		}

		public virtual string getDisplayName()
		{
			string name = m_names == null ? null : m_names.getDefault();
			return name ?? "";
		}

		public virtual Translations getDisplayNameTranslations()
		{
			return m_names;
		}

		public virtual void setDisplayNameTranslations(Translations names)
		{
			m_names = names;
		}

		public virtual int getSortOrder()
		{
			return m_record == null ? m_code : m_record.num("SortOrder");
		}

		public virtual bool isEnabled()
		{
			return m_enabled;
		}

		public virtual bool isDisabled()
		{
			return !m_enabled;
		}

		public virtual void setEnabled(bool enabled)
		{
			m_enabled = enabled;
		}

		/// <summary>True for values that close a workflow (marked "Closed" in the schema).</summary>
		public virtual bool isClosedState()
		{
			return m_record != null && m_record.flag("Closed");
		}

		public virtual EnumeratedValue getParentValue()
		{
			if (m_parent != null || m_record == null || m_property == null)
				return m_parent;
			object parentCode = m_record.get("Parent");
			return parentCode == null ? null : m_property.findValue(System.Convert.ToInt32(parentCode));
		}

		public virtual void assignParent(EnumeratedValue parent)
		{
			m_parent = parent;
		}

		public virtual EnumeratedValue[] getChildValues()
		{
			ArrayList list = new ArrayList();
			if (m_property != null)
				foreach (EnumeratedValue v in m_property.getAllValues())
				{
					EnumeratedValue p = v.getParentValue();
					if (p != null && p.getCode() == m_code)
						list.Add(v);
				}
			return (EnumeratedValue[]) list.ToArray(typeof(EnumeratedValue));
		}

		public virtual int getDepthInHierarchy()
		{
			int depth = 0;
			for (EnumeratedValue p = getParentValue(); p != null && depth < 64; p = p.getParentValue())
				depth++;
			return depth;
		}

		public override bool Equals(object obj)
		{
			EnumeratedValue other = obj as EnumeratedValue;
			return other != null && other.m_code == m_code;
		}

		public override int GetHashCode()
		{
			return m_code;
		}

		public override string ToString()
		{
			return getDisplayName();
		}
	}

	/// <summary>A text with translations by locale; the default text stands for no locale.</summary>
	public partial class Translations
	{
		private string m_default;
		private readonly Hashtable m_byLocale = new Hashtable();

		public Translations()
		{
		}

		public virtual string getDefault()
		{
			return m_default;
		}

		public virtual void setDefault(string text)
		{
			m_default = text;
		}

		public virtual string getTranslation(java.util.Locale locale)
		{
			return (string) m_byLocale[locale.ToString()];
		}

		public virtual void setTranslation(java.util.Locale locale, string text)
		{
			m_byLocale[locale.ToString()] = text;
			m_locales[locale.ToString()] = locale;
		}

		private readonly Hashtable m_locales = new Hashtable();

		public virtual java.util.Locale[] getLocales()
		{
			java.util.Locale[] result = new java.util.Locale[m_locales.Count];
			m_locales.Values.CopyTo(result, 0);
			return result;
		}

		public virtual void removeLocale(java.util.Locale locale)
		{
			m_byLocale.Remove(locale.ToString());
			m_locales.Remove(locale.ToString());
		}

		public virtual object copy()
		{
			Translations t = new Translations();
			t.m_default = m_default;
			foreach (DictionaryEntry e in m_byLocale)
				t.m_byLocale[e.Key] = e.Value;
			foreach (DictionaryEntry e in m_locales)
				t.m_locales[e.Key] = e.Value;
			return t;
		}
	}
}
