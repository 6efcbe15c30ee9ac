// Stand-in for the J# runtime (vjslib): java.util.Vector over a List of objects.
namespace java.util
{
    public class Vector : AbstractList
    {
        internal readonly System.Collections.Generic.List<object> m_items;

        public Vector()
        {
            m_items = new System.Collections.Generic.List<object>();
        }

        public Vector(int initialCapacity) : this(initialCapacity, 0) { }

        /// <summary>
        /// capacityIncrement is dropped; in Java it only sets how the capacity grows, which here is
        /// left to List.
        /// </summary>
        public Vector(int initialCapacity, int capacityIncrement)
        {
            if (initialCapacity < 0)
                throw new java.lang.IllegalArgumentException("Illegal Capacity: " + initialCapacity);
            m_items = new System.Collections.Generic.List<object>(initialCapacity);
        }

        public Vector(Collection c) : this()
        {
            Iterator it = c.iterator();
            while (it.hasNext())
                m_items.Add(it.next());
        }

        private void check(int index, int limit)
        {
            if (index < 0 || index >= limit)
                throw outOfBounds(index, m_items.Count);
        }

        public override int size()
        {
            return m_items.Count;
        }

        public override object get(int index)
        {
            check(index, m_items.Count);
            return m_items[index];
        }

        public virtual object elementAt(int index)
        {
            return get(index);
        }

        public override bool add(object o)
        {
            m_items.Add(o);
            return true;
        }

        public override void add(int index, object element)
        {
            check(index, m_items.Count + 1);
            m_items.Insert(index, element);
        }

        public virtual void addElement(object o)
        {
            m_items.Add(o);
        }

        public virtual void insertElementAt(object o, int index)
        {
            add(index, o);
        }

        public override object set(int index, object element)
        {
            check(index, m_items.Count);
            object old = m_items[index];
            m_items[index] = element;
            return old;
        }

        public virtual void setElementAt(object o, int index)
        {
            set(index, o);
        }

        public override object remove(int index)
        {
            check(index, m_items.Count);
            object old = m_items[index];
            m_items.RemoveAt(index);
            return old;
        }

        public virtual void removeElementAt(int index)
        {
            remove(index);
        }

        public virtual bool removeElement(object o)
        {
            return remove(o);
        }

        public override void clear()
        {
            m_items.Clear();
        }

        public virtual void removeAllElements()
        {
            m_items.Clear();
        }

        /// <summary>Grows with nulls or cuts the vector to newSize.</summary>
        public virtual void setSize(int newSize)
        {
            if (newSize < 0)
                throw outOfBounds(newSize, m_items.Count);
            if (newSize < m_items.Count)
                m_items.RemoveRange(newSize, m_items.Count - newSize);
            while (m_items.Count < newSize)
                m_items.Add(null);
        }

        public virtual void copyInto(object[] anArray)
        {
            // An array shorter than the vector raises System.ArgumentException from List.CopyTo
            // here, where Java's copyInto throws ArrayIndexOutOfBoundsException.
            m_items.CopyTo(anArray);
        }

        /// <summary>
        /// Walks the vector by position as it is at each step, as Java's does: removing the
        /// current element while enumerating skips the one after it.
        /// </summary>
        public virtual Enumeration elements()
        {
            return new Elements(this);
        }

        private sealed class Elements : Enumeration
        {
            private readonly Vector m_vector;
            private int m_count;

            internal Elements(Vector vector)
            {
                m_vector = vector;
            }

            public bool hasMoreElements()
            {
                return m_count < m_vector.m_items.Count;
            }

            public object nextElement()
            {
                if (m_count >= m_vector.m_items.Count)
                    throw new NoSuchElementException("Vector Enumeration");
                return m_vector.m_items[m_count++];
            }
        }
    }
}
