using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
	
	/// <summary>
	/// This static class is in charge of creating and maintaining a static cache of views to TraceCollections.
	/// <p/>
	/// It also allows the caller to clear the cache for a given view.
	/// </summary>
	public class TraceCacheManager
	{
		private TraceCacheManager()
		{
			// Should not be instantiated.
		}
		/// <summary>
		/// Clears the cache whose key is submitted.
		/// </summary>
		/// <param name="view">The key associated with the cache to be cleared.
		/// </param>
		public static void  clearCache(com.tormelin.View view)
		{
			// Removal matches on the same View instance only. A different View object for the same
			// server view leaves its entry in place.
			m_viewToTraceCollection.remove(new ViewKey(view));
		}
		/// <summary>
		/// Gets the TraceCollection for the item's View.
		/// </summary>
		/// 
		public static TraceCollection getCollection(ViewMember item)
		{
			return getTraceCollection(item.getView());
		}
		
		/// <summary>
		/// Gets the TraceCollection associated with this view from the cache.
		/// In the case of a cache miss, the method retrieves the results from a round-trip to the server,
		/// and adds the cache
		/// </summary>
		public static TraceCollection getTraceCollection(com.tormelin.View view)
		{
			ViewKey key = new ViewKey(view);
			
			// The lookup matches by View instance through ViewKey, not by view id.
			TraceCollection results = (TraceCollection) m_viewToTraceCollection.get(key);
			if (results == null)
			{
				results = view.getTraces();
				// The collection is stored before populate runs. If populate throws, the
				// unpopulated collection stays cached until clearCache.
				m_viewToTraceCollection.put(key, results);
				// Fills the collection's own cache, so later callers that get it from here read
				// already-loaded traces.
				results.getCache().populate();
			}
			return results;
		}
		
        /// <summary>
        /// This class allows us to map the ViewCache to a view object.
        /// The reason for doing this is so that we can easily clear the cache
        /// </summary>
        private class ViewKey
        {
            public ViewKey(com.tormelin.View view)
            {
                this.m_view = view;
            }

			public override bool Equals(System.Object o)
			{
				if (o != null && o is ViewKey)
				{
					com.tormelin.View otherView = ((ViewKey)o).getView(); 
					// Reference comparison, so two ViewKeys are equal only when they wrap the very
					// same View object.
					return otherView == this.m_view;
                }
				return false;
			}

			public override int GetHashCode()
			{
				// Uses an identity hash to stay consistent with the reference comparison in
				// Equals. Any GetHashCode override on View is ignored here.
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(m_view);
			}

            public virtual com.tormelin.View getView()
            {
                return m_view;
            }

            private com.tormelin.View m_view;
        }

        /// <summary>
        /// Maintains a cache of views to TraceCollections so that TraceCollection do not need to be requested from the
        /// server as often.
        /// The cache allows populating.
        /// </summary>
        private static java.util.HashMap m_viewToTraceCollection = new java.util.HashMap(); 
	}
}
