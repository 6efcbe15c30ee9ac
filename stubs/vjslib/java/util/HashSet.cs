// Stand-in for the J# runtime (vjslib): java.util.HashSet; null allowed.
namespace java.util
{
    /// <summary>
    /// Lacks the content-based equals and hashCode and the "[a, b]" ToString of Java's HashSet.
    /// </summary>
    public class HashSet : Set
    {
        private readonly HashStore m_store = new HashStore();

        public virtual int size()
        {
            return m_store.count();
        }

        public virtual bool isEmpty()
        {
            return m_store.count() == 0;
        }

        public virtual bool contains(object o)
        {
            return m_store.containsKey(o);
        }

        /// <summary>False when the set already held o.</summary>
        public virtual bool add(object o)
        {
            if (m_store.containsKey(o))
                return false;
            m_store.put(o, this);
            return true;
        }

        public virtual bool remove(object o)
        {
            if (!m_store.containsKey(o))
                return false;
            m_store.remove(o);
            return true;
        }

        public virtual void clear()
        {
            m_store.clear();
        }

        public virtual Iterator iterator()
        {
            return m_store.keySet().iterator();
        }

        public virtual object[] toArray()
        {
            return m_store.keySet().toArray();
        }

        public virtual object[] toArray(object[] a)
        {
            return m_store.keySet().toArray(a);
        }
    }
}
