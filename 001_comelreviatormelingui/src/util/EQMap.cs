using System;

namespace com.elrevia.tormelin.gui.util
{

    /// <summary>
    /// Keys are matched by reference identity, so two distinct objects that are equal by value
    /// still get separate entries.
    /// </summary>
    public class EQMap
    {
        private Hashtable m_impl;

        public EQMap()
        {
            m_impl = new Hashtable();
        }

        public virtual void put(System.Object key, System.Object val)
        {
            m_impl.put(new Key(key), val);
        }

        public virtual System.Object get(System.Object key)
        {
            return m_impl.get(new Key(key));
        }

        public virtual void  clear()
        {
            m_impl.clear();
        }

        // When first specified, this key was provided as
        // a derivative of another key within a HashMap.  The EQMap
        // tests against reference equality.  If the key is not copied,
        // there may be 'impact' on the original map.
        private class Key
        {
            internal System.Object mKey;

            public Key(System.Object key)
            {
                mKey = key;
                
            }

            public override bool Equals(System.Object other)
            {
                if (other == null)
                    return false;
                if (other is Key)
                {
                    Key o = (Key) other;
                    // The == here compares references, never value equality.
                    return o.mKey == this.mKey;
                }
                return false;
            }

            /// <summary>
            /// Hashing uses the key's own GetHashCode, which must stay the same while the entry is
            /// in the map; identical references always land in the same bucket.
            /// </summary>
            public override int GetHashCode()
            {
                if (mKey == null)
                    return 0;
                return mKey.GetHashCode();
            }
        }
    }
}
