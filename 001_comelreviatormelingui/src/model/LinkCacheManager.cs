using System;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model
{
	
	/// <summary>
	/// A singleton class that manages the LinkCache objects for various views
	/// </summary>
	public class LinkCacheManager
	{
		
		/// <summary>
		/// Maps a view key to a table of the item types already loaded into that view's cache.
		/// </summary>
		private static System.Collections.Hashtable m_viewToTypeHashSet = new System.Collections.Hashtable();
		/// <summary>
		/// One LinkCache per view, shared by all item types of that view.
		/// </summary>
		private static System.Collections.Hashtable m_viewToCache = new System.Collections.Hashtable();
		
		[com.ms.vjsharp.cor.JavaFlags(42)]
		private class ViewKey
		{
			private com.tormelin.View m_view;
			public ViewKey(com.tormelin.View view)
			{
				m_view = view;
			}
			public override bool Equals(System.Object a)
			{
				if (a != null && a is ViewKey)
				{
					com.tormelin.View val = ((ViewKey) a).getView();
					return val == m_view;
				}
				return false;
			}
			public override int GetHashCode()
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(m_view);
			}
			public virtual com.tormelin.View getView()
			{
				return m_view;
			}
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[com.ms.vjsharp.cor.JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
		
		private LinkCacheManager()
		{
		}
		
		/// <summary>
		/// completely wipes the cache and all child links for a given view.
		/// </summary>
		/// <param name="view">the view for which all cached items are to be cleared
		/// </param>
		public static void  clearCache(com.tormelin.View view)
		{
			// Only the type table is removed; the old LinkCache stays in m_viewToCache until the
			// next getCache replaces it with a new one.
			m_viewToTypeHashSet.Remove(new ViewKey(view));
		}
		
		/// <summary>
		/// returns a LinkCache for the view/type of the item given
		/// </summary>
		/// <param name="item">item for which to find cached links
		/// </param>
		/// <returns> LinkCache containing all links applicable to the View/item type provided
		/// </returns>
		public static com.tormelin.LinkCache getCache(com.tormelin.Item item)
		{
			// The item must be both a ViewMember and a TypedResource, or the cast throws.
			return getCache(((com.tormelin.ViewMember) item).getView(), ((com.tormelin.TypedResource) item).getType());
		}
		
		/// <summary>
		/// returns a LinkCache for the view and item type given
		/// </summary>
		/// <param name="view">view for which to find cached links
		/// </param>
		/// <param name="type">item type for which to find cached links
		/// </param>
		/// <returns> LinkCache containing all links applicable to the View/item type provided
		/// </returns>
        public static com.tormelin.LinkCache getCache(com.tormelin.View view, com.tormelin.Type type)
        {
            ViewKey key = new ViewKey(view);
            System.Collections.Hashtable typesForView = (System.Collections.Hashtable)m_viewToTypeHashSet[key];
            com.tormelin.LinkCache cache;
            // First use of a view: a new cache is created and populated for this type before it is
            // returned.
            if (typesForView == null)
            {
                typesForView = new System.Collections.Hashtable();
                m_viewToTypeHashSet[key] = typesForView;
                cache = new com.tormelin.LinkCache();
                m_viewToCache[key] = cache;
                cache.populate(view, (com.tormelin.Item.Type)type);
                typesForView[type] = type;
            }
            else
            {
                cache = (com.tormelin.LinkCache)m_viewToCache[key];
            }
            // If the view is known but this type is new, the shared cache is populated again for
            // the type, and each type is loaded once.
            if (typesForView[type] == null)
            {
                cache.populate(view, (com.tormelin.Item.Type)type);
                typesForView[type] = type;
            }
            return cache;
        }
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
