// Stand-in for the J# runtime (vjslib): java.util.ArrayList over a List of objects.
namespace java.util
{
    public class ArrayList : AbstractList
    {
        private readonly System.Collections.Generic.List<object> m_items;

        public ArrayList()
        {
            m_items = new System.Collections.Generic.List<object>();
        }

        public ArrayList(int initialCapacity)
        {
            if (initialCapacity < 0)
                throw new java.lang.IllegalArgumentException("Illegal Capacity: " + initialCapacity);
            m_items = new System.Collections.Generic.List<object>(initialCapacity);
        }

        public ArrayList(Collection c) : this()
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

        public override object set(int index, object element)
        {
            check(index, m_items.Count);
            object old = m_items[index];
            m_items[index] = element;
            return old;
        }

        public override object remove(int index)
        {
            check(index, m_items.Count);
            object old = m_items[index];
            m_items.RemoveAt(index);
            return old;
        }

        public override void clear()
        {
            m_items.Clear();
        }
    }
}
