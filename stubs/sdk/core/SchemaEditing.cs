// Stands in for the server SDK: defining custom properties on item types (ViewMember.Type.
// createProperty and the Property setters stored by Property.update), in the in-process server's
// schema records.
using System.Collections;
using com.tormelin.store;

namespace com.tormelin
{
	public partial class ViewMember
	{
		public new partial class Type
		{
			/// <summary>Adds a user-defined property to the type. The kind codes are the server's
			/// property type codes: 0x3001 text, 0x3002 enumerated, 0x3003 user, 0x3004 group,
			/// 0x3005 integer, 0x3006 real, 0x3007 date-time, 0x3008 boolean, 0x30B1 date,
			/// 0x30B2 map. Its settings are stored by the property's update().</summary>
			public virtual Property createProperty(string name, int kindCode)
			{
				Security.demand(m_server, null, Permission.SERVER_MODIFY_SCHEMA);
				string kind;
				string typeOfValue = null;
				switch (kindCode)
				{
					case 0x3001: kind = Schema.TEXT; break;
					case 0x3002: kind = Schema.ENUMERATED; break;
					case 0x3003: kind = Schema.OBJECT; typeOfValue = "User"; break;
					case 0x3004: kind = Schema.OBJECT; typeOfValue = "Group"; break;
					case 0x3005: kind = Schema.INTEGER; break;
					case 0x3006: kind = Schema.DOUBLE; break;
					case 0x3007: kind = Schema.DATETIME; break;
					case 0x3008: kind = Schema.BOOLEAN; break;
					case 0x30B1: kind = Schema.DATE; break;
					case 0x30B2: kind = Schema.MAP; break;
					default: throw new java.lang.IllegalArgumentException("Unknown property type " + kindCode);
				}
				if (getProperties().find(name) != null)
					throw new exceptions.ServerException(exceptions.ServerException.SERVER_CLASS, exceptions.ServerException.CONFLICT, "The type already has a property named " + name + ".");
				Record r;
				lock (Repository.sync)
					r = Schema.defineProperty(repo(), getName(), name, name, kind, "UserDefined", true, "TypeOfValue", typeOfValue);
				return (Property) m_server.wrap(r);
			}
		}
	}

	public partial class Property
	{
		public virtual void setDisplayNameTranslations(Translations names)
		{
			stage("DisplayName", names == null ? null : names.getDefault());
		}

		public virtual void setRequired(bool required)
		{
			stage("Required", required);
		}
	}

	public partial class VectorProperty
	{
		public virtual void setMaxLength(int length)
		{
			stage("MaxLength", length);
		}
	}

	public partial class IntegerProperty
	{
		public virtual void setDefaultValue(int value)
		{
			stage("Default", value);
		}
	}

	public partial class DoubleProperty
	{
		public virtual void setDefaultValue(double value)
		{
			stage("Default", value);
		}
	}

	public partial class DateTimeProperty
	{
		public virtual void setDefaultValue(util.DateTime value)
		{
			stage("Default", value == null ? (object) null : value.toSystem());
		}
	}

	public partial class EnumeratedProperty
	{
		private EnumeratedValue[] m_newValues;

		public virtual void setMultiSelectable(bool multi)
		{
			stage("MultiSelect", multi);
		}

		/// <summary>Replaces the list of values (stored by update()).</summary>
		public virtual void setValues(EnumeratedValue[] values)
		{
			m_newValues = values;
		}

		public virtual void setDefaultValues(EnumeratedValue[] values)
		{
			int[] codes = new int[values == null ? 0 : values.Length];
			for (int i = 0; i < codes.Length; i++)
				codes[i] = values[i].getCode();
			stage("Default", codes.Length == 1 ? (object) codes[0] : codes);
		}

		/// <summary>Writes the new list of values over the stored one.</summary>
		internal override void storeExtra()
		{
			if (m_newValues == null)
				return;
			Repository r = repo();
			foreach (Record old in r.find(Schema.ENUM, "Property", m_record.id))
				r.remove(old);
			int order = 0;
			foreach (EnumeratedValue v in m_newValues)
			{
				Record e = Schema.defineEnum(r, m_record, v.getCode(), v.getDisplayName(), "SortOrder", order++, "Enabled", v.isEnabled());
				EnumeratedValue parent = v.getParentValue();
				if (parent != null)
					e.set("Parent", parent.getCode());
			}
			m_newValues = null;
		}
	}
}
