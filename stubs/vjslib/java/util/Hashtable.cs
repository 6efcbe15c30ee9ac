// Stand-in for the J# runtime (vjslib): java.util.Hashtable; null keys and values throw.
namespace java.util
{
    public class Hashtable : Map
    {
        private HashStore m_store = new HashStore();

        public Hashtable() { }

        public Hashtable(int initialCapacity) : this(initialCapacity, 0.75f) { }

        public Hashtable(int initialCapacity, float loadFactor)
        {
            // A load factor that is zero, negative or NaN also gets the "Illegal Capacity" message
            // here, where Java's says "Illegal Load: " and the factor; apart from these checks,
            // neither argument is kept.
            if (initialCapacity < 0 || !(loadFactor > 0))
                throw new java.lang.IllegalArgumentException("Illegal Capacity: " + initialCapacity);
        }

        private static object check(object o)
        {
            if (o == null)
                throw new java.lang.NullPointerException();
            return o;
        }

        public virtual int size()
        {
            return m_store.count();
        }

        public virtual bool isEmpty()
        {
            return m_store.count() == 0;
        }

        public virtual bool containsKey(object key)
        {
            return m_store.containsKey(check(key));
        }

        /// <summary>Whether some key maps to this value.</summary>
        public virtual bool contains(object value)
        {
            return m_store.containsValue(check(value));
        }

        public virtual object get(object key)
        {
            return m_store.get(check(key));
        }

        public virtual object put(object key, object value)
        {
            return m_store.put(check(key), check(value));
        }

        public virtual object remove(object key)
        {
            return m_store.remove(check(key));
        }

        public virtual void clear()
        {
            m_store.clear();
        }

        public virtual Enumeration keys()
        {
            return m_store.keyEnumeration();
        }

        public virtual Enumeration elements()
        {
            return m_store.valueEnumeration();
        }

        public virtual Set keySet()
        {
            return m_store.keySet();
        }

        public virtual Collection values()
        {
            return m_store.values();
        }

        public virtual Set entrySet()
        {
            return m_store.entrySet();
        }

        /// <summary>Java's clone: a new table with the same keys and values.</summary>
        public new virtual object MemberwiseClone()
        {
            Hashtable copy = (Hashtable)base.MemberwiseClone();
            copy.m_store = m_store.copy();
            return copy;
        }

        public override string ToString()
        {
            return m_store.text();
        }
    }
}
