using System;
namespace com.elrevia.tormelin.gui.model
{
	
	/// <summary> This class represents a List of ViewMember objects that is editable.
	/// Additional editing attributes are also supported.
	/// 
	/// </summary>
	
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/IEditViewMembers;")]
	public class EditViewMembers:ViewMemberList, IEditViewMembers
	{
		/// <summary>
		/// Parallel to the list: m_edited[i] is true when the item at index i has been marked
		/// edited. Capacity may exceed size(); slots past the end are kept false.
		/// </summary>
		private bool[] m_edited;
		/// <summary>
		/// Number of true entries in m_edited; getAllEdited sizes its result array from it, so it
		/// must always match the flags.
		/// </summary>
		private int m_editedCount;
		private int m_currentItemIndex;
		
		/// <summary> Constructor.</summary>
		public EditViewMembers()
		{
			// -1 means no current item.
			m_currentItemIndex = - 1;
		}
		
		/// <summary> Constructor.
		/// 
		/// </summary>
		/// <param name="item">
		/// </param>
		public EditViewMembers(com.tormelin.ViewMember item):base(item)
		{
			m_currentItemIndex = - 1;
		}
		
		/// <summary> Constructor.
		/// 
		/// </summary>
		/// <param name="items">
		/// </param>
		public EditViewMembers(IViewMembers items):base(items)
		{
			m_currentItemIndex = - 1;
		}
		
		/// <summary> This method ensures we can hold another item by
		/// expanding our edited array if needed.
		/// 
		/// </summary>
		/// <param name="add"> Not used by this method, purely for allowing async
		/// calls to be made and insuring capacity before doing the
		/// updates.
		/// </param>
		private bool assureSpace(bool add)
		{
			if (m_edited == null)
				m_edited = new bool[System.Math.Max(size(), 8)];
			else if (size() >= m_edited.Length - 1)
			{
				// Grows to at least double. Growth starts when size() reaches Length - 1, so one
				// spare slot stays free for the shift in insert and the clear in removeAt.
				bool[] large = new bool[System.Math.Max(size(), m_edited.Length * 2)];
				System.Array.Copy(m_edited, 0, large, 0, m_edited.Length);
				m_edited = large;
			}
			
			// Returns the base call's result unchanged; space is ensured after the base list has
			// already grown.
			return add;
		}
		
		/// <summary> 
		/// Appends all of the elements in the collection to the end of this list.
		/// 
		/// </summary>
		/// <param name="c">The collection of elements to be added.
		/// </param>
		public override bool addAll(java.util.Collection c)
		{

			return assureSpace(base.addAll(c));
		}
		
		/// <summary>
		/// Appends all of the elements in the array to the end of this list.
		/// 
		/// </summary>
		/// <param name="c">The array of elements to be added.
		/// 
		/// @since TormeLin SDK 5.0
		/// </param>
		public override bool addAll(System.Object[] c)
		{

			return assureSpace(base.addAll(c));
		}
		
		/// <summary> This method will add another item and return a flag as to whether or not viewUpdate needs called.
		/// 
		/// </summary>
		/// <param name="value">  The value to be added.
		/// </param>
		public override bool add(System.Object value)
		{
			return assureSpace(base.add(value));
		}
		
		/// <summary> This method will insert an item in the specified location.
		/// 
		/// </summary>
		/// <param name="location"> This the position to insert the the item at.
		/// </param>
		/// <param name="value">  The value of the item inserted.
		/// </param>
		public override void  insert(int location, System.Object value)
		{

			int size = this.size();
			base.insert(location, value);
			// Must run after base.insert so size() already counts the new item when capacity is
			// checked.
			assureSpace(true);
			
			if (location < size)
			{
				// Shifts the flags of later items one slot up so each stays with its item; the
				// inserted item starts as not edited.
				System.Array.Copy(m_edited, location, m_edited, location + 1, size - location);
				m_edited[location] = false;
			}
		}
		
		/// <summary>This method removes an item.
		/// 
		/// </summary>
		/// <param name="location">  The index to remove the item at.
		/// </param>
		public override void  removeAt(int location)
		{
			// Read before the base removal, because the index refers to the item still in the
			// list.
			bool wasEdited = getEdited(location);
			base.removeAt(location);
			
		    int size = this.size();
			if (wasEdited)
				m_editedCount-= 1;
			
			if (location < size)
				System.Array.Copy(m_edited, location + 1, m_edited, location, size - location);

		    // Clears the now-unused last slot so a stale flag cannot reappear when the list grows
		    // again.
		    m_edited[size] = false;
		}
		
		/// <summary> This method gets all ViewMember objects that match the flag supplied.
		/// 
		/// </summary>
		/// <param name="edited">  Pass in true to get all edited items or pass in false to get any
		/// non edited items.
		/// </param>
		public virtual IViewMembers getAllEdited(bool edited)
		{
			int size = this.size();
			
			// The result array is sized from the counter; if it disagreed with the flags, the fill
			// loop would overrun or leave null entries.
			int count = (edited?m_editedCount:size - m_editedCount);
			com.tormelin.ViewMember[] matched = new com.tormelin.ViewMember[count];
			
			int pos = 0;
			for (int i = 0; i < size; i++)
			{
				if (m_edited[i] == edited)
					matched[pos++] = getAt(i);
			}

            ViewMemberList list = new ViewMemberList(matched);
			
			return list;
		}
		
		/// <summary> This method returns the index to the current item.</summary>
		public virtual int getCurrentIndex()
		{
			return m_currentItemIndex;
		}
		
		/// <summary> This method returns if the item at the specified index has been edited.
		/// 
		/// </summary>
		/// <param name="index"> The index to check.
		/// </param>
		public virtual bool getEdited(int index)
		{
			// Out-of-range indexes report false instead of throwing.
			if (index >= 0 && index < size())
				return m_edited[index];
			else
				return false;
		}
		
		/// <summary> This method sets the index to the current item.
		/// 
		/// </summary>
		/// <param name="index">The index to set.
		/// 
		/// </param>
		public virtual void  setCurrentIndex(int index)
		{
			m_currentItemIndex = index;
		}
		
		/// <summary> This method sets the item at the specified index as edited.
		/// 
		/// </summary>
		/// <param name="index">
		/// </param>
		public virtual void  setEdited(int index)
		{
			if (index >= 0 && index < size())
			{
				// Only a false-to-true change is counted, so marking the same index twice does not
				// inflate m_editedCount.
				if (!m_edited[index])
				{
					m_edited[index] = true;
					m_editedCount++;
				}
			}
		}
	}
}
