/*
 * Keeps distinct keys in an array of singly linked bucket chains, choosing a bucket as the
 * sign-masked hash modulo the table length. add and remove adjust count, and add doubles the table
 * once count exceeds half its length. The iterator walks buckets in index order along each chain
 * and can unlink the entry it last returned; public fields let ObjectMap and the iterator share
 * table and count.
 */
using System;

namespace com.elrevia.tormelin.gui.util
{
	
	
	public class ObjectSet
	{
		/// <summary>
		/// 37 buckets with load factor 0.5 hold up to 18 keys before the first growth.
		/// </summary>
		public ObjectSet():this(37)
		{
		}
		
		public ObjectSet(int initialSize)
		{
			InitBlock();
			table = new Entry[initialSize];
		}
		
		
		public virtual int size()
		{
			return count;
		}
		
		public virtual bool contains(System.Object key)
		{
			System.Object k =key;
			int hashValue = (key is System.String) ? com.ms.vjsharp.lang.StringImpl.hashCode(((System.String) k)) : com.ms.vjsharp.lang.ObjectImpl.hashCode(k);
			
			for (ObjectSet.Entry entry = table[((hashValue & 0x7FFFFFFF) % table.Length)]; entry != null;entry = entry.next)
			{
				if (entry.hash == hashValue && key.Equals(entry.key))
					return true;
			}
			return false;
		}
		
		public virtual bool add(System.Object key)
		{
			System.Object k = key;
			int hashValue = (key is System.String) ? com.ms.vjsharp.lang.StringImpl.hashCode(((System.String) k)) : com.ms.vjsharp.lang.ObjectImpl.hashCode(k);
			
			int index = (hashValue & 0x7FFFFFFF) % table.Length;
			for (ObjectSet.Entry entry = table[index]; entry != null; entry = entry.next)
			{
				if (entry.hash == hashValue && key.Equals(entry.key))
					return false;
			}
			
			ObjectSet.Entry entry2 = new ObjectSet.Entry(this);
			entry2.hash = hashValue;
			entry2.key = key;
			// New entries are pushed at the head of their chain, so a chain reads newest first.
			entry2.next = table[index];
			table[index] = entry2;
			count++;
			exandTableIfNeeded();
			return true;
		}
		
		public virtual int addAll(object[] array)
		{
			int added = 0;
			int size = array.Length ;
			// Walks the array from its last element to its first and returns how many were new; a
			// duplicate within the array counts once.
			while (--size >= 0)
				if (add(array[size])) added++;
			return added;
		}
		
		public virtual void  exandTableIfNeeded()
		{
			// Example: with 37 buckets the 19th key gives 19/37, about 0.51, so the table becomes
			// 74 buckets.
			if ((System.Single) count / (System.Single) table.Length > loadfactor)
			{
				Entry[] oldtable = table;
				int newCap = oldtable.Length * 2;
				Entry[] newtable = new Entry[newCap];
				
				for (int i = oldtable.Length; --i >= 0; )
				{
					ObjectSet.Entry entry;
					ObjectSet.Entry next ;
				
					for (entry = oldtable[i];entry != null ;entry = next)
					{
						next = entry.next;
						// Entries move by their stored hash, so no key is rehashed; each is pushed
						// onto the head of its new chain.
						int index = (entry.hash & 0x7FFFFFFF) % newCap;
						entry.next = newtable[index];
						newtable[index] = entry;
					}
				}
				table = newtable;
			}
		}
		
		public virtual bool remove(System.Object key)
		{
			System.Object k = key;
			int hashValue = (key is System.String) ? com.ms.vjsharp.lang.StringImpl.hashCode(((System.String) k)) : com.ms.vjsharp.lang.ObjectImpl.hashCode(k);
			
			int index = (hashValue & 0x7FFFFFFF) % table.Length;
			ObjectSet.Entry entry = table[index];
			ObjectSet.Entry previous = null;
			
			while (entry != null)
			{
				if (entry.hash == hashValue && key.Equals(entry.key))
				{
					if (previous != null)
						previous.next = entry.next;
					else
						table[index] = entry.next;
					count--;
					return true;
				}
				else
				{
					previous = entry;
					entry = entry.next;
				}
			}
			return false;
		}
		
		public virtual void  clear()
		{
			// Buckets are emptied in place; the table keeps its grown length.
			Entry[] array = table;
			for (int i = array.Length; --i >= 0; )
				array[i] = null;
			count = 0;
		}
		
		public virtual ObjectIterator keys()
		{
			return new EntryIterator(this, false);
		}
		
		public class EntryIterator : ObjectIterator
		{
			/// <summary>
			/// Unlinks the entry from the last next(), through last as its predecessor or through
			/// bucket index when it headed the chain; current then becomes last or a blank entry so
			/// the following next() finds the right predecessor.
			/// </summary>
			public virtual void  remove()
			{
				if (last != null)
					last.next = current.next;
				else
					owner.table[index] = current.next;
				owner.count--;
				current = last != null ? last : new ObjectSet.Entry(owner);
			}
			
			public EntryIterator(ObjectSet owner, bool values)
			{
				this.owner = owner;
				// A blank current with no next makes the first next() set last to null and record
				// the first bucket's index.
				current = new ObjectSet.Entry(owner);
				wantValues = values;
				for (; nextIndex < owner.table.Length;)
				{
					ObjectSet.Entry entry;
					
					if ((nextEntry = (entry = owner.table[nextIndex++])) != null)
						break;
				}
			}
			
			public virtual bool hasNext()
			{
				return nextEntry != null;
			}
			
			public virtual System.Object next()
			{
				// When current has a successor, the coming entry shares its bucket and current is
				// its predecessor; otherwise the coming entry heads bucket nextIndex - 1.
				if (current.next != null)
					last = current;
				else
				{
					last = null;
					index = nextIndex - 1;
				}
				
				current = nextEntry;
				if ((nextEntry = nextEntry.next) == null)
				{
					for (; nextIndex < owner.table.Length;)
					{
						ObjectSet.Entry entry;
						
						if ((nextEntry = (entry = owner.table[nextIndex++])) != null)
							break;
					}
				}
				return wantValues?current.value:current.key;
			}
			
			public int index;
			public int nextIndex;
			public ObjectSet.Entry last;
			public ObjectSet.Entry current;
			public ObjectSet.Entry nextEntry;
			public bool wantValues;
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private ObjectSet owner;
		}
		
		private void  InitBlock()
		{
			loadfactor = 0.5f;
		}
		
		public class Entry
		{
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private ObjectSet owner;
			public Entry(ObjectSet owner)
			{
				this.owner = owner;
			}
			public int hash;
			public Entry next;
			public System.Object key;
			public System.Object value;
		}
		public Entry[] table;
		public int count;
		public float loadfactor;
	}
}
