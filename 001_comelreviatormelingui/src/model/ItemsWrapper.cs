namespace com.elrevia.tormelin.gui.model
{
	using com.tormelin;
	using com.quavavio.tormelin;
	
	/// <summary>
	/// Presents a com.tormelin item collection through the com.quavavio.tormelin.Items interface. A
	/// null collection appears empty.
	/// </summary>
	public class ItemsWrapper : com.quavavio.tormelin.Items
	{
		private com.tormelin.ViewMemberCollection m_items;
		
		public ItemsWrapper(com.tormelin.ViewMemberCollection items)
		{
			m_items = items;
		}
		
		// @see com.quavavio.tormelin.Items#getAt(int)
		public virtual com.quavavio.tormelin.Item getAt(int index)
		{
			if (m_items != null)
				return com.quavavio.tormelin.Item.wrap((com.tormelin.Item) m_items.getAt(index));
			return null;
		}
		
		// @see com.quavavio.tormelin.Items#size()
		public virtual int size()
		{
			if (m_items != null)
				return m_items.size();
			return 0;
		}
	}
}
