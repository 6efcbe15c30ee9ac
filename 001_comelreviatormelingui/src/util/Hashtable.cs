using System;

using java.io;
using java.util;
namespace com.elrevia.tormelin.gui.util
{
	/// <summary> Our Hashtable class stores a key equal to Integer.MIN_VALUE
	/// under a special key object, and maps that special key back to
	/// Integer.MIN_VALUE when the keys are enumerated.
	/// </summary>
    public class Hashtable : java.util.Hashtable
    {
        /// <summary>
        /// When set, keys() maps the special key back to Integer.MIN_VALUE.
        /// </summary>
        private bool m_bSPECIAL_KEY_INTEGER_MIN_VALUE_used;
        private static java.lang.Integer INTEGER_MIN_VALUE = new java.lang.Integer(System.Int32.MinValue);
        private static readonly System.Object SPECIAL_KEY_INTEGER_MIN_VALUE = new System.Object();

        /// <summary> Constructs a new, empty hashtable with the specified initial
        /// capacity and the specified load factor.
        /// 
        /// </summary>
        /// <param name="initialCapacity">the initial number of buckets
        /// </param>
        /// <param name="loadFactor">a number between 0.0 and 1.0, it defines
        /// the threshold for rehashing the hashtable into
        /// a bigger one.
        /// </param>
        /// <exception cref="">IllegalArgumentException If the initial capacity
        /// is less than or equal to zero.
        /// </exception>
        public Hashtable(int initialCapacity, float loadFactor) : base(initialCapacity, loadFactor)
        {
            m_bSPECIAL_KEY_INTEGER_MIN_VALUE_used = false;
        }
        
        /// <summary> Constructs a new, empty hashtable with the specified inital
        /// capacity and default load factor
        /// the initial number of buckets
        /// </summary>
        public Hashtable(int initialCapacity) : base(initialCapacity)
        {
            m_bSPECIAL_KEY_INTEGER_MIN_VALUE_used = false;
        }
        
        /// <summary> Constructs a new, empty hashtable with a default capacity and load
        /// factor, which is <code>0.75</code>.
        /// </summary>
        public Hashtable() : base()
        {
            m_bSPECIAL_KEY_INTEGER_MIN_VALUE_used = false;
        }
        
        private bool isInteger_MIN_VAVLUE(System.Object key)
        {
            // Only a boxed java Integer qualifies; other numeric types holding the same value are
            // stored normally.
            return key != null && key is java.lang.Integer && ((java.lang.Integer) key).intValue() == System.Int32.MinValue;
        }

        private bool isConverted_Integer_MIN_VAVLUE(System.Object key)
        {
            return key == SPECIAL_KEY_INTEGER_MIN_VALUE;
        }
        
        /*
        * Tests if the specified object is a key in this hashtable.
        *
        * @param   key     possible key.
        * @return  <code>true</code> if and only if the specified object
        *          is a key in this hashtable, as determined by the
        *          <tt>equals</tt> method; <code>false</code> otherwise.
        * @throws  NullPointerException  if the key is <code>null</code>.
        * @see     java.util.Hashtable#contains(java.lang.Object)
        */
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override bool containsKey(System.Object key)
		{
			
            if (isInteger_MIN_VAVLUE(key))
				return base.containsKey(SPECIAL_KEY_INTEGER_MIN_VALUE);

			return base.containsKey(key);
		}
		
		
		/**
		* Returns the value to which the specified key is mapped in this hashtable.
		* 
		* @param   key   a key in the hashtable.
		* @return  the value to which the key is mapped in this hashtable;
		*          <code>null</code> if the key is not
		*          mapped to any value in this hashtable.
		* @throws  NullPointerException  if the key is <code>null</code>.
		* @see     java.util.Hashtable#put(java.lang.Object, java.lang.Object)
		* @see     java.util.Map#containsKey(java.lang.Object)
		*/
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override System.Object get(System.Object key)
		{
            if (isInteger_MIN_VAVLUE(key))
            {
                // get also sets the flag, so a lookup alone can turn on key translation even when
                // no entry exists.
                m_bSPECIAL_KEY_INTEGER_MIN_VALUE_used = true;
                return base.get(SPECIAL_KEY_INTEGER_MIN_VALUE);
            }
			return base.get(key);
		}


		/**
		* Maps the specified <code>key</code> to the specified
		* <code>value</code> in this hashtable. Neither the key nor the 
		* value can be <code>null</code>. <p>
		*      
		* The value can be retrieved by calling the <code>get</code> method 
		* with a key that is equal to the original key.
		*
		* @param      key     the hashtable key.
		* @param      value   the value.
		* @return     the previous value of the specified key in this hashtable,
		*             or <code>null</code> if it did not have one.
		* @exception  NullPointerException  if the key or value is 
		*               <code>null</code>.
		* @see     java.util.Hashtable#get(java.lang.Object)
		*/
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override System.Object put(System.Object key, System.Object value)
		{
            if (isInteger_MIN_VAVLUE(key))
            {
                m_bSPECIAL_KEY_INTEGER_MIN_VALUE_used = true;
                return base.put(SPECIAL_KEY_INTEGER_MIN_VALUE, value);
            }
            return base.put(key, value);
		}


		/**
		* Removes the key (and its corresponding value) from this 
		* hashtable.
		*
		* @param   key   the key that needs to be removed.
		* @return  the value to which the key had been mapped in this hashtable,
		*          or <code>null</code> if the key did not have a mapping.
		* @throws  NullPointerException  if the key is <code>null</code>.
		*/
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override System.Object remove(System.Object key)
		{
			
            if(isInteger_MIN_VAVLUE(key))
			{
                // Removing the special entry clears the flag, and later enumerations go back to
                // the raw base keys.
                m_bSPECIAL_KEY_INTEGER_MIN_VALUE_used = false;
				return base.remove(SPECIAL_KEY_INTEGER_MIN_VALUE);
			}
			
			return base.remove(key);
		}


		/**
		* Clears this hashtable so that it contains no keys.
		*/
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override void  clear()
		{
			base.clear();
            m_bSPECIAL_KEY_INTEGER_MIN_VALUE_used = false;
		}
		
		
		/*
		* Creates a shallow copy of this hashtable. All the structure of the
		* hashtable itself is copied, but the keys and values are not cloned.
		* This is a relatively expensive operation.
		*
		* @return  a clone of the hashtable.
		*/
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override System.Object MemberwiseClone()
		{
			Hashtable newClone = (Hashtable) base.MemberwiseClone();
            // Copying the flag keeps enumeration of the copy consistent with the original, because
            // the copy shares the same special key.
            newClone.m_bSPECIAL_KEY_INTEGER_MIN_VALUE_used = m_bSPECIAL_KEY_INTEGER_MIN_VALUE_used;
			return newClone;
		}
		
		
		/*
		* Returns an enumeration of the keys in this hashtable.
		*
		* @return  an enumeration of the keys in this hashtable.
		* @see     java.util.Enumeration
		* @see     java.util.Hashtable#elements()
		* @see     java.util.Hashtable#keySet()
		*/
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override Enumeration keys()
		{
            // Translation is applied only while the flag is set; otherwise the base keys are
            // returned unchanged.
            if (m_bSPECIAL_KEY_INTEGER_MIN_VALUE_used)
				return new D2IEnumerator(this, base.keys());
			
			return base.keys();
		}
		
		
		/* Class serializes Integer.MIN_VALUE as Hashtable.INTEGER_MIN_VALUE
		*/
		private class D2IEnumerator : Enumeration, Iterator
		{
			public Enumeration m_enumeration;
			
			public D2IEnumerator(Hashtable enclosingInstance, Enumeration enumeration)
			{
				m_enumeration = null;
				m_enumeration = enumeration;
			}
			
            public virtual bool hasMoreElements()
			{
                return m_enumeration.hasMoreElements();
			}
			
            public virtual System.Object nextElement()
			{
				System.Object o = m_enumeration.nextElement();
				
				// The reference test is enough, because the special key is one shared instance.
				if (o == SPECIAL_KEY_INTEGER_MIN_VALUE)
					return INTEGER_MIN_VALUE;
                return o;
			}
			
            public virtual bool hasNext()
			{
                // The Iterator methods cast the wrapped enumeration, so they work only when the
                // base keys() result also implements Iterator.
                return ((Iterator) m_enumeration).hasNext();
			}
			
            public virtual System.Object next()
			{
				System.Object o = ((Iterator) m_enumeration).next();
				
				if (o == SPECIAL_KEY_INTEGER_MIN_VALUE)
					return INTEGER_MIN_VALUE;
                return o;
			}
			
			public virtual void  remove()
			{
				((Iterator) m_enumeration).remove();
			}
		}
	}
}
