// Stands in for the server SDK: com.tormelin.TormeLinCollection, the base of the SDK's lists (a
// java.util list), with PropertyCollection and ViewMemberCollection.
using System.Collections;
using com.tormelin.store;

namespace com.tormelin
{
	/// <summary>An ordered list of SDK objects; may be made read-only.</summary>
	public partial class TormeLinCollection : java.util.AbstractList, IEnumerable
	{
		internal readonly ArrayList m_list = new ArrayList();
		private bool m_readOnly;

		public TormeLinCollection()
		{
		}

		internal ArrayList toList()
		{
			return m_list;
		}

		private void writable()
		{
			if (m_readOnly)
				throw new java.lang.UnsupportedOperationException("The collection is read-only.");
		}

		public virtual void setReadOnly(bool readOnly)
		{
			m_readOnly = readOnly;
		}

		internal void setReadOnly()
		{
			m_readOnly = true;
		}

		public virtual bool isReadOnly()
		{
			return m_readOnly;
		}

		public override int size()
		{
			return m_list.Count;
		}

		public override object get(int index)
		{
			return m_list[index];
		}

		public override bool add(object o)
		{
			writable();
			m_list.Add(o);
			return true;
		}

		public override void add(int index, object o)
		{
			writable();
			m_list.Insert(index, o);
		}

		public virtual void insert(int index, object o)
		{
			add(index, o);
		}

		/// <summary>Adds each element through add (as a Java list does), so subclasses that
		/// override add see every element.</summary>
		public virtual bool addAll(object[] items)
		{
			if (items == null)
				return false;
			foreach (object o in items)
				add(o);
			return items.Length > 0;
		}

		public virtual bool addAll(java.util.Collection items)
		{
			if (items == null)
				return false;
			return addAll(items.toArray());
		}

		public override object set(int index, object o)
		{
			writable();
			object old = m_list[index];
			m_list[index] = o;
			return old;
		}

		public override object remove(int index)
		{
			writable();
			object old = m_list[index];
			m_list.RemoveAt(index);
			return old;
		}

		public virtual void removeAt(int index)
		{
			remove(index);
		}

		public override bool remove(object o)
		{
			writable();
			int i = indexOf(o);
			if (i < 0)
				return false;
			m_list.RemoveAt(i);
			return true;
		}

		public override void clear()
		{
			writable();
			m_list.Clear();
		}

		public override int indexOf(object o)
		{
			for (int i = 0; i < m_list.Count; i++)
				if (o == null ? m_list[i] == null : o.Equals(m_list[i]))
					return i;
			return -1;
		}

		public override bool contains(object o)
		{
			return indexOf(o) >= 0;
		}

		public override object[] toArray()
		{
			return m_list.ToArray();
		}

		/// <summary>Fills the given array when it is large enough, else a new array of its element type.</summary>
		public override object[] toArray(object[] a)
		{
			if (a == null)
				return m_list.ToArray();
			if (a.Length < m_list.Count)
				a = (object[]) System.Array.CreateInstance(a.GetType().GetElementType(), m_list.Count);
			m_list.CopyTo(a);
			if (a.Length > m_list.Count)
				a[m_list.Count] = null;
			return a;
		}

		public IEnumerator GetEnumerator()
		{
			return ((ArrayList) m_list.Clone()).GetEnumerator();
		}

		/// <summary>A shallow copy (J# clone).</summary>
		public new virtual object MemberwiseClone()
		{
			return base.MemberwiseClone();
		}
	}

	/// <summary>A list of properties.</summary>
	public partial class PropertyCollection : TormeLinCollection
	{
		public PropertyCollection()
		{
		}

		public PropertyCollection(Property property)
		{
			if (property != null)
				add(property);
		}

		public PropertyCollection(Property[] properties)
		{
			if (properties != null)
				foreach (Property p in properties)
					if (p != null)
						add(p);
		}

		public PropertyCollection(PropertyCollection properties)
		{
			if (properties != null)
				addAll(properties.toArray());
		}

		public new virtual Property get(int index)
		{
			return (Property) m_list[index];
		}

		/// <summary>The property of that name, or null.</summary>
		public virtual Property find(string name)
		{
			foreach (Property p in m_list)
				if (p != null && p.getName() == name)
					return p;
			return null;
		}

		/// <summary>The property with that id, or null.</summary>
		public virtual Property find(int id)
		{
			foreach (Property p in m_list)
				if (p != null && p.getID() == id)
					return p;
			return null;
		}
	}

	/// <summary>A list of view members (items, folders, ...), with the operations the client
	/// applies to several at once.</summary>
	public partial class ViewMemberCollection : TormeLinCollection
	{
		public ViewMemberCollection()
		{
		}

		public ViewMemberCollection(ViewMember[] members)
		{
			if (members != null)
				addAll(members);
		}

		public ViewMemberCollection(ViewMemberCollection members)
		{
			if (members != null)
				addAll(members.toArray());
		}

		/// <summary>The member at that index, or null past either end.</summary>
		public virtual ViewMember getAt(int index)
		{
			return index < 0 || index >= m_list.Count ? null : (ViewMember) m_list[index];
		}

		/// <summary>The member with that id, or null.</summary>
		public virtual ViewMember find(int id)
		{
			foreach (ViewMember m in m_list)
				if (m.getID() == id)
					return m;
			return null;
		}

		/// <summary>The member whose name (display name) is the one given, or null.</summary>
		public virtual ViewMember find(string name)
		{
			foreach (ViewMember m in m_list)
				if (m.getDisplayName() == name)
					return m;
			return null;
		}

		public virtual CacheService getCache()
		{
			return new CacheService(this);
		}

		public virtual void lockExclusive(bool breakLock)
		{
			foreach (ViewMember m in toList().ToArray())
				m.putLock(ViewMember.LockType.EXCLUSIVE, breakLock);
		}

		public virtual void lockNonExclusive()
		{
			foreach (ViewMember m in toList().ToArray())
				m.putLock(ViewMember.LockType.NON_EXCLUSIVE, false);
		}

		public virtual void unlock()
		{
			foreach (ViewMember m in toList().ToArray())
				m.unlock();
		}

		public virtual void modifyReadStatus(bool read)
		{
			foreach (ViewMember m in toList().ToArray())
				m.modifyReadStatus(read);
		}

		public virtual void modifyBookmark(bool flag)
		{
			foreach (ViewMember m in toList().ToArray())
				m.modifyBookmark(flag);
		}
	}
}
