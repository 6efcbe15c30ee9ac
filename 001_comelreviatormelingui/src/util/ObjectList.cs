using System;

namespace com.elrevia.tormelin.gui.util
{
	
	using Arrays = java.util.Arrays;

	/// <summary> This class is a very small and light implementation of a list of objects
	/// which exists for the sole purpose of replacing the java.util.Vector class.  It
	/// makes the assumption that the list is a Java 2 class, and behaves essentially
	/// just like the ArrayList class behaves from the java.util framework.  The reason
	/// for this re-invention of the wheel is to avoid the unnecessary normalization
	/// performed in Vector -- there is no need to mark the elements in the list
	/// vulnerable to multi-threaded access because (a) we don't need that overhead
	/// right now, and (b) we don't know for sure that the Vector is being used in
	/// a multi-threaded way.
	///
	/// </summary>
	public class ObjectList
	{
		/// <summary>
		/// Starts with room for 10 elements; the array grows on demand.
		/// </summary>
		public ObjectList():this(10)
		{
		}

		public ObjectList(int initialCapacity)
		{
			array = new object[initialCapacity];
		}
		
		/// <summary> Set the size of the list.</summary>
		/// <parameter name="newSize">The new size.
		/// </parameter>
		public virtual void  setSize(int newSize)
		{
			// Shrinking nulls out the dropped slots so the list keeps no references to removed
			// objects.
			if (newSize <= count)
			{
				while (count > newSize)
					array[--count] = null;
			}
			else
			{
				// Growing leaves the new slots null; the size can therefore count null entries.
				assureCapacity(newSize - count);
				count = newSize;
			}
		}
		
		/// <summary>
		/// The argument is the number of extra slots needed. The array at least doubles, so 10
		/// slots with 10 used plus 1 more needed become 20.
		/// </summary>
		private void  assureCapacity(int capacity)
		{
			if (count + capacity > array.Length)
			{
				object[] newarray = new object[System.Math.Max(count + capacity, array.Length * 2)];
				System.Array.Copy((System.Array) array, 0, (System.Array) newarray, 0, count);
				array = newarray;
			}
		}
		
		/// <summary> Add an object to this list.</summary>
		/// <parameter name="obj">The object to add - this is normally expected to be
		/// non-null and the method will silently ignore any nulls.  If you
		/// really want to add a null to the list, use the
		/// insert(...,int index) method.
		/// </parameter>
		public virtual void  add(System.Object obj)
		{
			// Nulls are dropped silently, so size does not change for add(null).
			if (obj != null)
			{
				assureCapacity(1);
				array[count++] = obj;
			}
		}
		
		/// <summary> Appends the objects of the array supplied to the end of this list.
		/// </summary>
		public virtual void  addAll(object[] arr)
		{
			if (arr != null)
			{
				// Nulls inside arr are copied as they are, unlike add, which skips nulls.
				assureCapacity(arr.Length);
				System.Array.Copy((System.Array) arr, 0, (System.Array) array, count, arr.Length);
				count += arr.Length;
			}
		}
		
		/// <summary> Retrieve an element stored at the specified location in the list.</summary>
		/// <parameter name="index">The index to retrieve the element from.
		/// </parameter>
		/// <returns> The object at the specifed index.
		/// </returns>
		public virtual object get(int index)
		{
			// Reads the backing array directly, so an index between count and the capacity returns
			// a stale null and raises no error.
			return array[index];
		}
		
		/// <summary> Set the value of the element at the specified index.</summary>
		/// <parameter name="obj">The new object to put into the list.
		/// </parameter>
		/// <parameter name="index">The location in the list to put the object.
		/// </parameter>
		/// <postconditions>The size of the list is not changed by this operation.
		/// </postconditions>
		public virtual System.Object set(System.Object obj, int index)
		{
			// The index is not checked against count, so a set at or beyond size does not change
			// size.
			Object prev = array[index];
			array[index] = obj;
			return prev;
		}
		
		/// <summary> Insert a value into the middle of the list.
		/// Any objects previously stored in the location at or after the
		/// specified index will be moved down down the list, and the new
		/// value will be inserted at the specified index.
		/// </summary>
		public virtual void  insert(System.Object obj, int index)
		{
			assureCapacity(1);
			// Elements from index to count-1 shift up by one. An index equal to count appends; an
			// index above count leaves a gap but still raises count by one.
			if (index < count)
				System.Array.Copy((System.Array) array, index, (System.Array) array, index + 1, count - index);
			array[index] = obj;
			count++;
		}
		
		/// <summary> Searches the list for the specifed object, and returns the
		/// index of the object in the list.
		/// </summary>
		/// <returns> The index of the object in the list, or -1 if the object
		/// is not in the list.  If there are duplicates in the list of
		/// the object, that will be ignored in this method.
		/// </returns>
		public virtual int indexOf(System.Object obj)
		{
			if (obj != null)
			{
				for (int i = 0; i < count; ++i)
				{
					// Uses Equals, so equal values match; positionOf matches by reference instead.
					if (obj.Equals(array[i]))
						return i;
				}
			}
			return - 1;
		}
		
		/// <summary> Check to see if the list contains an object (or an object with an
		/// equivalent value).
		/// </summary>
		/// <param name="obj">The object to search for in the list.
		/// </param>
		/// <returns> true if the object is in the list, false otherwise.
		/// </returns>
		public virtual bool contains(System.Object obj)
		{
			return indexOf(obj) >= 0;
		}
		
		/// <summary> Searches the list for the specified object itself (not an equivalent value).
		/// </summary>
		/// <param name="obj">The object to search for in the list.
		/// </param>
		/// <returns> The index of the object in the list, or -1 if the object
		/// is not in the list.
		/// </returns>
		public virtual int positionOf(System.Object obj)
		{
			// A null argument matches the first null slot, unlike indexOf, which returns -1 for
			// null.
			for (int i = 0; i < count; ++i)
			{
				if (obj == array[i])
					return i;
			}
			return - 1;
		}
		
		/// <summary>Remove an object from the list.</summary>
		/// <parameter name="obj">The object to remove from the list.
		/// </parameter>
		/// <returns> The object removed from the list, or null if the object was
		/// not in the list.
		/// </returns>
		public virtual System.Object remove(System.Object obj)
		{
			int idx = indexOf(obj);
			return idx < 0?null:removeAt(idx);
		}
		
		/// <summary>Remove an object from the list.</summary>
		/// <parameter name="index">The index to remove from.
		/// </parameter>
		/// <returns> The object removed from the list.
		/// </returns>
		public virtual System.Object removeAt(int index)
		{
			object obj = array[index];
			// count is decremented first, so the copy moves the count-index elements after the
			// removed one down by one.
			if (index < --count)
			{
				System.Array.Copy((System.Array) array, index + 1, (System.Array) array, index, count - index);
			}
			// Clears the vacated last slot so the removed reference is released.
			array[count] = null;
			return obj;
		}
		
		/// <summary> Reset the contents of the list.</summary>
		public virtual void  clear()
		{
			while (count > 0)
				array[--count] = null;
		}
		
		/// <summary> Answers the number of elements in this list.</summary>
		/// <returns> int, the number of elements.
		/// </returns>
		public virtual int size()
		{
			return count;
		}
		
		/// <summary> Copy the elements of this list to a supplied array.
		/// If the array is smaller than the number of elements in the list,
		/// only the first N elements of the list is copied, where N is the
		/// size of the array.
		/// </summary>
		/// <param name="arr">The array to copy into.
		/// </param>
		public virtual void  toArray(object[] arr)
		{
			if (arr != null)
				System.Array.Copy((System.Array) array, 0, (System.Array) arr, 0, System.Math.Min(count, arr.Length));
		}
		
		public virtual ObjectIterator iterator()
		{
			return new ListIterator(this);
		}

		private object[] array;
		private int count;

		public class ListIterator : ObjectIterator
		{
			public virtual bool hasNext()
			{
				// The iterator reads the live count, so adds or removes during iteration change
				// what it visits.
				return index < list.count;
			}

			public virtual object next()
			{
				return list.array[index ++];
			}

			public ListIterator(ObjectList list)
			{
				this.list = list;
				index = 0;
			}

			public int index;
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private ObjectList list;
		}
	}
}
