/*
 * Keeps a list of objects in an array sized exactly to the item count. The array is replaced on
 * every change, never resized in place. getItemAt and getSize read it with bounds and null checks.
 * addItem, insertItemAt and removeItemAt each build a new array one longer or shorter and copy the
 * old elements across. Bad indexes are ignored or answered with null rather than thrown, and a
 * null array makes the model act as empty.
 */
namespace com.elrevia.tormelin.gui
{
	using System;
	/// <summary> A default implementation of ListDataModel.
	/// </summary>
	/// <seealso cref="com.elrevia.tormelin.gui.ListDataModel">
	/// </seealso>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/ListDataModel;")]	
	public class DefaultListDataModel : ListDataModel
	{
		private object[] m_array;
		
		/// <summary>
		/// Starts with an empty, non-null array, because addItem and insertItemAt do nothing while
		/// the array is null.
		/// </summary>
		public DefaultListDataModel()
		{
			DefaultListDataModel enclosingInstance = this;
			int _len = 0;
			if (_len >= 0)
			{
				;
			}
			else
				throw new java.lang.NegativeArraySizeException();
			// length
			enclosingInstance.m_array = new object[_len];
			DefaultListDataModel enclosingInstance1 = this;
			_len = 0;
			if (_len >= 0)
			{
				;
			}
			else
				throw new java.lang.NegativeArraySizeException();
			// dimension 1
			enclosingInstance1.m_array = new object[_len];
		}
		
		/// <summary>
		/// Keeps the caller's array itself, not a copy, so the caller's element writes show through
		/// until the next add, insert or remove swaps in a new array. A null argument leaves a
		/// model that stays empty and ignores every change.
		/// </summary>
		public DefaultListDataModel(object[] array)
		{
			DefaultListDataModel enclosingInstance = this;
			int _len = 0;
			if (_len >= 0)
			{
				;
			}
			else
				throw new java.lang.NegativeArraySizeException();
			// length
			enclosingInstance.m_array = new object[_len];
			m_array = array;
		}
		
		/// <summary>
		/// Copies the vector's elements in order into an array sized to the vector, so later adds
		/// or removes on the vector don't reach the model.
		/// </summary>
		public DefaultListDataModel(java.util.Vector vector)
		{
			DefaultListDataModel enclosingInstance = this;
			int i;
			int _len = 0;
			if (_len >= 0)
			{
				;
			}
			else
				throw new java.lang.NegativeArraySizeException();
			// length
			enclosingInstance.m_array = new object[_len];
			DefaultListDataModel enclosingInstance1 = this;
			_len = vector.size();
			if (_len >= 0)
			{
				;
			}
			else
				throw new java.lang.NegativeArraySizeException();
			// dimension 1
			enclosingInstance1.m_array = new object[_len];
			for (i = 0; i < vector.size(); i++)
				m_array[i] = vector.elementAt(i);
		}
		
		public virtual object getItemAt(int index)
		{
			if (m_array != null && index >= 0 && index < m_array.Length)
			{
				return m_array[index];
			}
			return null;
		}
		
		public virtual int getSize()
		{
			if (m_array != null)
			{
				return m_array.Length;
			}
			return 0;
		}
		
		/// <summary>
		/// Appends by copying every element into an array one longer, so each add costs time in
		/// proportion to the current size.
		/// </summary>
		public virtual void  addItem(object item)
		{
			if (m_array != null)
			{
				int oldLen = m_array.Length;
				object[] newArray;
				int i;
				int _len1 = oldLen + 1;
				if (_len1 >= 0)
				{
					;
				}
				else
					throw new java.lang.NegativeArraySizeException();
				// new length
				newArray = new object[_len1];
				for (i = 0; i < oldLen; i++)
					newArray[i] = m_array[i];
				newArray[oldLen] = item;
				m_array = newArray;
			}
		}
		
		public virtual void  insertItemAt(object item, int index)
		{
			if (m_array != null && index >= 0)
			{
				// An index at or past the end appends instead; a negative index does nothing.
				if (index >= m_array.Length)
				{
					addItem(item);
					return ;
				}
				int oldLen = m_array.Length;
				object[] newArray;
				int i, j;
				int _len2 = oldLen + 1;
				if (_len2 >= 0)
				{
					;
				}
				else
					throw new java.lang.NegativeArraySizeException();
				// new length
				newArray = new object[_len2];
				// Example: [a,b,c] with x at index 1 copies a, puts x at 1, then shifts b and c up
				// a place, giving [a,x,b,c].
				for (i = 0; i < index; i++)
					newArray[i] = m_array[i];
				newArray[index] = item;
				for (j = index; j < oldLen; j++)
					newArray[j + 1] = m_array[j];
				m_array = newArray;
			}
		}
		
		public virtual void removeItemAt(int index)
		{
			if (m_array != null && index >= 0 && index < m_array.Length)
			{
				int oldLen = m_array.Length - 1;
				object[] newArray;
				int i;
				int _len3 = oldLen;
				if (_len3 >= 0)
				{
					;
				}
				else
					throw new java.lang.NegativeArraySizeException();
				// new length
				newArray = new object[_len3];
				// Elements from index onward are read one place later to close the gap. Removing
				// index 1 from [a,b,c] gives oldLen 2 and [a,c].
				for (i = 0; i < oldLen; i++)
					newArray[i] = (i >= index)?m_array[i + 1]:m_array[i];
				m_array = newArray;
			}
		}
		
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(0x408005)]
		public virtual object MemberwiseClone()
		{
			// Gives a shallow copy that shares the current array. Changes replace the array rather
			// than edit it, so the copy and the original go separate ways after the first change
			// to either.
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[com.ms.vjsharp.cor.JavaFlags(0x408001)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
