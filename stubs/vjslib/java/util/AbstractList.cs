// Stand-in for the J# runtime (vjslib): java.util.AbstractList, a List built on get and size,
// with Java's iterator (remove through the iterator allowed).
namespace java.util
{
    /// <summary>
    /// Has no content-based equals or hashCode, unlike Java's AbstractList, so lists with equal
    /// elements are equal only when they are the same object.
    /// </summary>
    public abstract class AbstractList : List
    {
        public abstract object get(int index);

        public abstract int size();

        public virtual bool isEmpty()
        {
            return size() == 0;
        }

        public virtual bool add(object o)
        {
            add(size(), o);
            return true;
        }

        public virtual void add(int index, object element)
        {
            throw new java.lang.UnsupportedOperationException();
        }

        public virtual object set(int index, object element)
        {
            throw new java.lang.UnsupportedOperationException();
        }

        public virtual object remove(int index)
        {
            throw new java.lang.UnsupportedOperationException();
        }

        public virtual bool remove(object o)
        {
            int i = indexOf(o);
            if (i < 0)
                return false;
            remove(i);
            return true;
        }

        public virtual void clear()
        {
            for (int i = size() - 1; i >= 0; i--)
                remove(i);
        }

        /// <summary>The first index whose element equals o (null matches null), or -1.</summary>
        public virtual int indexOf(object o)
        {
            int n = size();
            for (int i = 0; i < n; i++)
            {
                if (o == null ? get(i) == null : o.Equals(get(i)))
                    return i;
            }
            return -1;
        }

        public virtual bool contains(object o)
        {
            return indexOf(o) >= 0;
        }

        public virtual Iterator iterator()
        {
            return new Itr(this);
        }

        public virtual object[] toArray()
        {
            object[] result = new object[size()];
            for (int i = 0; i < result.Length; i++)
                result[i] = get(i);
            return result;
        }

        public virtual object[] toArray(object[] a)
        {
            int n = size();
            if (a == null)
                throw new java.lang.NullPointerException();
            if (a.Length < n)
                a = (object[])System.Array.CreateInstance(a.GetType().GetElementType(), n);
            for (int i = 0; i < n; i++)
                a[i] = get(i);
            if (a.Length > n)
                a[n] = null;
            return a;
        }

        internal static java.lang.ArrayIndexOutOfBoundsException outOfBounds(int index, int size)
        {
            return new java.lang.ArrayIndexOutOfBoundsException("Index: " + index + ", Size: " + size);
        }

        /// <summary>Java's text: "[a, b, c]".</summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
            int n = size();
            for (int i = 0; i < n; i++)
            {
                if (i > 0)
                    sb.Append(", ");
                object e = get(i);
                sb.Append(e == this ? "(this Collection)" : com.ms.vjsharp.lang.StringImpl.valueOf(e));
            }
            return sb.Append(']').ToString();
        }

        private sealed class Itr : Iterator
        {
            private readonly AbstractList m_list;
            private int m_cursor;
            private int m_lastRet = -1;

            internal Itr(AbstractList list)
            {
                m_list = list;
            }

            public bool hasNext()
            {
                return m_cursor < m_list.size();
            }

            public object next()
            {
                // Keeps no modification count, so a list changed outside this iterator throws no
                // ConcurrentModificationException here, unlike Java's fail-fast iterator.
                if (m_cursor >= m_list.size())
                    throw new NoSuchElementException();
                object o = m_list.get(m_cursor);
                m_lastRet = m_cursor++;
                return o;
            }

            public void remove()
            {
                if (m_lastRet < 0)
                    throw new java.lang.IllegalStateException();
                m_list.remove(m_lastRet);
                m_cursor = m_lastRet;
                m_lastRet = -1;
            }
        }
    }
}
