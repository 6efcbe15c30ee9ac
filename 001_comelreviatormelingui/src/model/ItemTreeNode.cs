/*
 * Holds one item plus an array of child nodes, building a tree of items. Adding a child copies the
 * array into one slot longer. Sorting children passes their items through a sort collection using
 * the given groupings, then rebuilds the child array in the list's resulting order by looking up
 * each item's node in a map.
 */
using System;
using com.elrevia.tormelin.gui.util;
using Item = com.tormelin.Item;
using Filter = com.tormelin.Filter;

namespace com.elrevia.tormelin.gui.model
{
	/**
	 * A simple tree node
	 */
	public class ItemTreeNode
	{
		private  com.tormelin.Item m_item = null;
		private  ItemTreeNode[] m_children;

		public ItemTreeNode(Item item)
		{
			m_children = new ItemTreeNode[0];
			m_item = item;
		} 


		public virtual Item getItem()
		{
			return m_item;
		} 


		public virtual ItemTreeNode[] getChildren()
		{
			return m_children;
		} 


		public virtual void setChildren(ItemTreeNode[] children)
		{
			m_children = children;
		} 


		public virtual void  add(ItemTreeNode node)
		{
			int len = m_children.Length;
			// Each add copies the whole array, e.g. with two children a three-slot array is built
			// and the new node lands at index 2.
			ItemTreeNode[] newChildren = new ItemTreeNode[len + 1];
			System.Array.Copy(m_children, 0, newChildren, 0, len);
			newChildren[len] = node;
			m_children = newChildren;
		} 

		
		/**
		 * Sort this node's children
		 */
		public virtual void  sort(Filter.Grouping[] gsinfo)
		{
			if (gsinfo == null)
				return ;
			int len = m_children.Length;
			// A single child is already in order; with zero children the loops below simply do
			// nothing.
			if (len == 1)
				return ;
			ViewMemberList tempVML = new ViewMemberList();
			EQMap map = new EQMap();
			for (int i = 0; i < len; i++)
			{
				ItemTreeNode tNode = m_children[i];
				Item item = tNode.getItem();
				tempVML.add(item);
				map.put(item, tNode);
			}
			
			gui.model.sort.ItemListSortCollection ilsc = new gui.model.sort.ItemListSortCollection(tempVML);
			ilsc.createGrouping(gsinfo);
			
			for (int i = 0; i < len; i++)
			{
				com.tormelin.ViewMember atI = tempVML.getAt(i);
				// When no node matches the item, slot i keeps whichever node it held before.
				object obj = map.get(atI);
				if (obj != null)
					m_children[i] = (ItemTreeNode) obj;
			}
		}
	}
}
