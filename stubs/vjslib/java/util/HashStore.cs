// Stand-in for the J# runtime (vjslib): the hash table behind HashMap, Hashtable and HashSet
// (a Dictionary that also takes a null key), with the key, value and entry views Java's maps hand
// out: live views whose iterators may remove.
namespace java.util
{
    internal sealed class HashStore
    {
        private static readonly object NullKey = new object();
        private System.Collections.Generic.Dictionary<object, object> m_map = new System.Collections.Generic.Dictionary<object, object>();

        private static object wrap(object key)
        {
            return key ?? NullKey;
        }

        private static object unwrap(object key)
        {
            return key == NullKey ? null : key;
        }

        internal int count()
        {
            return m_map.Count;
        }

        internal object get(object key)
        {
            object value;
            return m_map.TryGetValue(wrap(key), out value) ? value : null;
        }

        internal bool containsKey(object key)
        {
            return m_map.ContainsKey(wrap(key));
        }

        internal bool containsValue(object value)
        {
            foreach (object v in m_map.Values)
            {
                if (value == null ? v == null : value.Equals(v))
                    return true;
            }
            return false;
        }

        internal object put(object key, object value)
        {
            object k = wrap(key);
            object old;
            m_map.TryGetValue(k, out old);
            m_map[k] = value;
            return old;
        }

        internal object remove(object key)
        {
            object k = wrap(key);
            object old;
            if (!m_map.TryGetValue(k, out old))
                return null;
            m_map.Remove(k);
            return old;
        }

        internal void clear()
        {
            m_map.Clear();
        }

        internal HashStore copy()
        {
            HashStore c = new HashStore();
            c.m_map = new System.Collections.Generic.Dictionary<object, object>(m_map);
            return c;
        }

        /// <summary>The keys as they are now, so the table may change while they are walked.</summary>
        internal object[] keys()
        {
            object[] result = new object[m_map.Count];
            int i = 0;
            foreach (object k in m_map.Keys)
                result[i++] = unwrap(k);
            return result;
        }

        internal Enumeration keyEnumeration()
        {
            return new Walker(this, 0);
        }

        internal Enumeration valueEnumeration()
        {
            return new Walker(this, 1);
        }

        internal Set keySet()
        {
            return new View(this, 0);
        }

        internal Collection values()
        {
            return new View(this, 1);
        }

        internal Set entrySet()
        {
            return new View(this, 2);
        }

        /// <summary>Java's text: "{k1=v1, k2=v2}".</summary>
        internal string text()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("{");
            foreach (object k in keys())
            {
                if (sb.Length > 1)
                    sb.Append(", ");
                sb.Append(com.ms.vjsharp.lang.StringImpl.valueOf(k)).Append('=').Append(com.ms.vjsharp.lang.StringImpl.valueOf(get(k)));
            }
            return sb.Append('}').ToString();
        }

        /// <summary>Walks a snapshot of the keys; kind 0 yields keys, 1 values, 2 entries.</summary>
        private sealed class Walker : Enumeration, Iterator
        {
            private readonly HashStore m_store;
            private readonly object[] m_keys;
            private readonly int m_kind;
            private int m_next;

            internal Walker(HashStore store, int kind)
            {
                m_store = store;
                // Works from a snapshot of the keys, so it never throws
                // ConcurrentModificationException as Java's fail-fast iterators do, and a key
                // removed meanwhile still comes out, with a null value.
                m_keys = store.keys();
                m_kind = kind;
            }

            public bool hasMoreElements()
            {
                return m_next < m_keys.Length;
            }

            public object nextElement()
            {
                if (m_next >= m_keys.Length)
                    throw new NoSuchElementException();
                object k = m_keys[m_next++];
                return m_kind == 0 ? k : m_kind == 1 ? m_store.get(k) : new Entry(k, m_store.get(k));
            }

            public bool hasNext()
            {
                return hasMoreElements();
            }

            public object next()
            {
                return nextElement();
            }

            public void remove()
            {
                // Java throws IllegalStateException on a second remove after one next, while here
                // it just removes the same key again.
                if (m_next == 0)
                    throw new java.lang.IllegalStateException();
                m_store.remove(m_keys[m_next - 1]);
            }
        }

        /// <summary>
        /// Has no setValue and no equals or hashCode by key and value, unlike Java's map entries,
        /// so entrySet().remove with an entry never matches.
        /// </summary>
        private sealed class Entry : Map.Entry
        {
            private readonly object m_key;
            private readonly object m_value;

            internal Entry(object key, object value)
            {
                m_key = key;
                m_value = value;
            }

            public object getKey()
            {
                return m_key;
            }

            public object getValue()
            {
                return m_value;
            }

            public override string ToString()
            {
                return com.ms.vjsharp.lang.StringImpl.valueOf(m_key) + "=" + com.ms.vjsharp.lang.StringImpl.valueOf(m_value);
            }
        }

        /// <summary>A live view of the table's keys (0), values (1) or entries (2).</summary>
        private sealed class View : Set
        {
            private readonly HashStore m_store;
            private readonly int m_kind;

            internal View(HashStore store, int kind)
            {
                m_store = store;
                m_kind = kind;
            }

            public int size()
            {
                return m_store.count();
            }

            public bool isEmpty()
            {
                return m_store.count() == 0;
            }

            public bool contains(object o)
            {
                if (m_kind == 0)
                    return m_store.containsKey(o);
                if (m_kind == 1)
                    return m_store.containsValue(o);
                Map.Entry e = o as Map.Entry;
                return e != null && m_store.containsKey(e.getKey()) && object.Equals(m_store.get(e.getKey()), e.getValue());
            }

            public bool add(object o)
            {
                throw new java.lang.UnsupportedOperationException();
            }

            public bool remove(object o)
            {
                Iterator it = iterator();
                while (it.hasNext())
                {
                    if (object.Equals(it.next(), o))
                    {
                        it.remove();
                        return true;
                    }
                }
                return false;
            }

            public void clear()
            {
                m_store.clear();
            }

            public Iterator iterator()
            {
                return new Walker(m_store, m_kind);
            }

            public object[] toArray()
            {
                return toArray(new object[0]);
            }

            public object[] toArray(object[] a)
            {
                int n = size();
                if (a.Length < n)
                    a = (object[])System.Array.CreateInstance(a.GetType().GetElementType(), n);
                Iterator it = iterator();
                for (int i = 0; i < n; i++)
                    a[i] = it.next();
                if (a.Length > n)
                    a[n] = null;
                return a;
            }
        }
    }
}
