/*
 * Turns the chained hash set into a key-to-value map: put fills the value slot of the key's bucket
 * entry, get walks one bucket chain, and values() runs the set's entry iterator in value mode.
 */
using System;

namespace com.elrevia.tormelin.gui.util
{
	
	public class ObjectMap:ObjectSet
	{
		public ObjectMap():base()
		{
		}
		
		public ObjectMap(int initialSize):base(initialSize)
		{
		}
		
		public virtual System.Object get(System.Object key)
		{
			System.Object k = key;
			// Hashing matches the set methods, so the same key reaches the same bucket.
			int hashValue = (key is System.String) ? com.ms.vjsharp.lang.StringImpl.hashCode(((System.String) k)) : com.ms.vjsharp.lang.ObjectImpl.hashCode(k);
			
			for (ObjectSet.Entry entry = table[((hashValue & 0x7FFFFFFF) % table.Length)]; entry != null;entry = entry.next)
			{
				if (entry.hash == hashValue && key.Equals(entry.key))
					return entry.value;
			}
			return null;
		}
		
		public virtual System.Object put(System.Object key, System.Object value)
		{
			System.Object k = key;
			int hashValue = (key is System.String) ? com.ms.vjsharp.lang.StringImpl.hashCode(((System.String) k)) : com.ms.vjsharp.lang.ObjectImpl.hashCode(k);
			
			int index = (hashValue & 0x7FFFFFFF) % table.Length;
			for (ObjectSet.Entry entry = table[index]; entry != null; entry = entry.next)
			{
				if (entry.hash == hashValue && key.Equals(entry.key))
				{
					// An existing key keeps its entry and the count stays the same; only the value
					// is swapped and the old one returned.
					System.Object result = entry.value;
					entry.value = value;
					return result;
				}
			}
			
			ObjectSet.Entry entry2 = new ObjectSet.Entry(this);
			entry2.hash = hashValue;
			entry2.key = key;
			entry2.value = value;
			entry2.next = table[index];
			table[index] = entry2;
			count++;
			exandTableIfNeeded();
			return null;
		}
		
		/// <summary>
		/// Returning false keeps every entry paired with a value, so the inherited addAll adds
		/// nothing here.
		/// </summary>
		public override bool add(System.Object key)
		{
			return false;
		}
		
		public virtual ObjectIterator values()
		{
			return new ObjectSet.EntryIterator(this, true);
		}
	}
}
