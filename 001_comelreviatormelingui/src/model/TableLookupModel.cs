using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using Hashtable = com.elrevia.tormelin.gui.util.Hashtable;

namespace com.elrevia.tormelin.gui.model {
	
	
	/// <summary> With an eye to making things modular, I decided to create a class to encapsulate
	/// the lookup into a table.  The tri class only works on the current view, so a
	/// lot of the recursive lookup code works fine just using the view they specified.
	/// </summary>
	public class TableLookupModel {
		
		private ViewMemberList m_items;
		private bool m_useHashtable = false;
		private Hashtable m_idToIndexMap = new Hashtable();
		
		public TableLookupModel(ViewMemberList items) {
			m_items = items;
		}
		
		/// <summary> If we have only one selected item in the table,
		/// there is no use in wasting time and memory to create
		/// a throw away hashtable, since we will encounter a hit
		/// on our first element.
		/// </summary>
		public virtual void  buildHashtable(int numberSelectedItems) {
			// With one selection or fewer the map is not built and lookups use linear search;
			// callers must rebuild the map if the list changes while it is enabled.
			m_useHashtable = numberSelectedItems > 1;
			if (m_useHashtable)
				buildIdToIndexMap();
		}
		
		public virtual void  disableHashtable() {
			m_useHashtable = false;
		}
		
		/// <summary> we keep all of the working items in an arraylist with the same index
		/// as the items themselves.
		/// we want to make a shortcut to avoid the perf hit of searching items based on
		/// item ID and item parent
		/// 
		/// this map is calculated once per new file/history
		/// </summary>
		public virtual void  buildIdToIndexMap() {
			m_idToIndexMap.clear();
			// Walks from the end down, so where two items share a key, the lower index is stored
			// last and wins.
			for (int i = m_items.size() - 1; i >= 0; i--) {
				com.tormelin.ViewMember it = m_items.getAt(i);
				System.Object key = createItemKey(it);
				if (key != null)
					m_idToIndexMap.put(key, new java.lang.Integer(i));
			}
		}
		
		/// <summary>
		/// Saved items are keyed by their Integer ID. New files and folders are keyed by
		/// FolderTreePath, and any other new item gets null and is left out of the map.
		/// </summary>
		public virtual System.Object createItemKey(com.tormelin.ViewMember it) {
			if (it == null)
				return null;
			else if (it.isNew()) {
				if (it is com.tormelin.File)
					return FolderTreePath.createPathForFile((com.tormelin.File) it);
				else if (it is com.tormelin.Folder)
					return FolderTreePath.createPathForFolder((com.tormelin.Folder) it);
				return null;
			}
			else
				return new java.lang.Integer(it.getID());
		}
		
		public virtual bool isItemKey(System.Object obj) {
			return (obj is java.lang.Integer || obj is FolderTreePath);
		}
		
		public virtual int indexInItemList(int itemID) {
			// Only saved items are found through the map, since new items are keyed by path, not
			// ID.
			if (m_useHashtable) {
				System.Object key = new java.lang.Integer(itemID);
				System.Object index = m_idToIndexMap.get(key);
				if (index == null)
					return - 1;
				else
					return ((java.lang.Integer) index).intValue();
			}
			int i = m_items.size() - 1;
			while (i >= 0 && m_items.getAt(i).getID() != itemID) {
				i--;
			}
			return i;
		}
		
		/// <summary> Do a backwards linear search to find the item.</summary>
		public virtual int indexInItemList(System.Object id) {
			if (m_useHashtable) {
				if (id is com.tormelin.ViewMember)
					id = createItemKey((com.tormelin.ViewMember) id);
				System.Object index = m_idToIndexMap.get(id);
				if (index == null)
					return - 1;
				return ((java.lang.Integer) index).intValue();
			}
			else {
				int i = m_items.size() - 1;
				if (id is com.tormelin.ViewMember) {
					com.tormelin.ViewMember vm = (com.tormelin.ViewMember) id;
					// First searches by equality; only if that fails is the search redone by key
					// from the end.
					while (i >= 0 && !vm.Equals(m_items.getAt(i))) {
						i--;
					}
					
					if (i != - 1)
						return i;
					id = createItemKey(vm);
					i = m_items.size() - 1;
				}
				
				while (i >= 0) {
					if (id.Equals(createItemKey(m_items.getAt(i))))
						break;
					i--;
				}
				
				return i;
			}
		}
        [JavaFlags(4227077),JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual  object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        [JavaFlags(4227073)]
        public override  string ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
	}
}
