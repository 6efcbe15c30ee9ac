// Stand-in for the J# runtime (vjslib): java.util.HashMap; null keys and values allowed.
namespace java.util
{
    /// <summary>
    /// Lacks Java's containsValue and its content-based equals and hashCode.
    /// </summary>
    public class HashMap : Map
    {
        private readonly HashStore m_store = new HashStore();

        public HashMap() { }

        public HashMap(int initialCapacity)
        {
            if (initialCapacity < 0)
                throw new java.lang.IllegalArgumentException("Illegal initial capacity: " + initialCapacity);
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
            return m_store.containsKey(key);
        }

        public virtual object get(object key)
        {
            return m_store.get(key);
        }

        public virtual object put(object key, object value)
        {
            return m_store.put(key, value);
        }

        public virtual object remove(object key)
        {
            return m_store.remove(key);
        }

        public virtual void clear()
        {
            m_store.clear();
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

        public override string ToString()
        {
            return m_store.text();
        }
    }
}
