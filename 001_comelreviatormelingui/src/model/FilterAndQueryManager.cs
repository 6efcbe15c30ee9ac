using System;
using com.tormelin;
using System.Collections;
using Type = com.tormelin.Type;

namespace com.elrevia.tormelin.gui.model
{	
	public class FilterAndQueryManager
	{
		public FilterAndQueryManager()
		{
			m_type = null;
			m_filters = new Filter[0];
			m_localFilters = null;
			m_queries = new Query[0];
		}
		
		/// <summary>
		/// Reloads from the server only when the type object actually changes; setting the same
		/// type again does nothing.
		/// </summary>
		public virtual void  setType(ViewMember.Type type)
		{
			if (type != m_type)
			{
				m_type = type;
				resetAll();
			}
		}

		public virtual ViewMember.Type getType()
		{
			return m_type;
		}

		/// <summary>
		/// Marks the lists as those of a compare/merge session's window; set before the type.
		/// </summary>
		public virtual void  setVCMMerge(bool isVCMMerge)
		{
			m_vcmMerge = isVCMMerge;
		}

		/// <summary>
		/// Adds the specified listener to this component
		/// </summary>
		public virtual void  addFilterAndQueryManagerListener(FilterAndQueryManagerListener l)
		{
			// A listener already registered is not added a second time, so it is notified once.
			if (!m_listeners.Contains(l))
				m_listeners.Add(l);
		}
		
		/// <summary>
		/// Removes the specified listener from this component
		/// </summary>
		public virtual void  removeFilterAndQueryManagerListener(FilterAndQueryManagerListener l)
		{
			if (m_listeners.Contains(l))
				m_listeners.Remove(l);
		}
		
		/// <summary>
		/// Notifies all registered listeners that the filters or queries changed.
		/// A failing listener does not stop the others from being notified.
		/// </summary>
		public virtual void  fireChanged()
		{
			// The count is read once before the loop, so a listener removed during notification
			// can cause an index error that the catch swallows.
			int size = m_listeners.Count ;
			for (int i = 0; i < size; i++)
			{
				try
				{
					FilterAndQueryManagerListener listener = (FilterAndQueryManagerListener) m_listeners[i];
					listener.changed(this);
				}
				catch (System.Exception)
				{
				}
			}
		}
		
		/// <summary>
		/// return the array of filters
		/// </summary>
		public virtual Filter[] getFilters()
		{
			return m_filters;
		}
		
		/// <summary>
		/// return the array of queries
		/// </summary>
		public virtual Query[] getQueries()
		{
			return m_queries;
		}

		/// <summary>
		/// Discards all unsaved edits: local default filters are rebuilt and every filter and query
		/// is replaced by a fresh copy of the server state.
		/// </summary>
		public virtual void resetAll()
		{
			if (m_type != null)
			{
				// Cleared so getFilters recreates default filters for types without server
				// support.
				m_localFilters = null;
				m_type.refreshFiltersAndQueries();
				Filter[] updatedFilters = getFilters(m_type);
				Query[] updatedQueries = m_type.getQueries();
				
				m_filters = new Filter[updatedFilters.Length];
				m_queries = new Query[updatedQueries.Length];
				
				for (int i = 0; i < updatedFilters.Length; i++)
				{
					// Copies are kept so edits stay local until saved and do not alter the type's
					// own objects.
					m_filters[i] = updatedFilters[i].copy();
				}
				for (int i = 0; i < updatedQueries.Length; i++)
				{
					m_queries[i] = updatedQueries[i].copy();
				}
				sortLists();
				fireChanged();
			}
		}

		/// <summary>
		/// resets the local cache of (queries and filters) to reflect
		/// both what is on the server as well as the user's queries/filters
		/// that have not yet been saved.  This method does NOT retrieve new
		/// filters/queries and, so, should only be called when neither
		/// list changes on the server side.
		/// </summary>
		public virtual void refresh()
		{
			refresh(null, null);
		}
		/// <summary>
		/// resets the local cache of (queries and filters) to reflect
		/// both what is on the server as well as the user's queries/filters
		/// that have not yet been saved.  This method does NOT retrieve new
		/// filters/queries and, so, should only be called when neither
		/// list changes on the server side.
		/// This also causes the specified filter and query to be
		/// reset to their defaults.
		/// </summary>
		public virtual void refresh(Filter resetFilter, Query resetQuery)
		{
			if (m_type != null)
			{
				m_type.refreshFiltersAndQueries();
				Filter[] serverFilters = getFilters(m_type);
				Query[] serverQueries = m_type.getQueries();

				// Unsaved edits survive this merge, unlike in resetAll.
				Filter[] filters = refreshFilters(serverFilters, m_filters, resetFilter);
				Query[] queries = refreshQuery(serverQueries, m_queries, resetQuery);

				m_filters = filters;
				m_queries = queries;

				sortLists();
				fireChanged();
			}
		}

		/// <summary>
		/// Gets filters for the given component type. If the component type does not support
		/// views a matching Filter object is created which is not known to the server. 
		/// </summary>
		/// <param name="componentType"></param>
		/// <returns></returns>
		private Filter[] getFilters(Type componentType) 
		{
			// A compare/merge session's lists offer the client's merge filters besides the server's.
			if (m_vcmMerge)
			{
				if (m_localFilters == null)
					m_localFilters = SDKTypeUtils.createDefaultFilters(componentType, true);
				ArrayList filters = new ArrayList(m_localFilters);
				if (SDKTypeUtils.supportsFiltersAndQueries(componentType))
					filters.AddRange(componentType.getFilters());
				return (Filter[]) filters.ToArray(typeof(Filter));
			}
			// For types without server filters the defaults are created once and then reused until
			// resetAll clears them, so their identity stays stable across refreshes.
			if (SDKTypeUtils.supportsFiltersAndQueries(componentType))
				return componentType.getFilters();
			if (m_localFilters == null)
				m_localFilters = SDKTypeUtils.createDefaultFilters(componentType, false);
			return m_localFilters;
		}

		/// <summary>
		/// Reset the specified filter to its server-side state.
		/// </summary>
		/// <param name="filter">the filter to reset</param>
		public virtual void resetFilter(Filter filter)
		{
			refresh(filter, null);
		}
		
		/// <summary>
		/// Reset the specified query to its server-side state.
		/// </summary>
		/// <param name="query">the query to reset</param>
		public virtual void resetQuery(Query query)
		{
			refresh(null, query);
		}
		
		/// <summary>
		/// Save the state of the specified filter.  If the filter is dirty, then
		/// save will update the filter on the server.
		/// </summary>
		/// <param name="filter">the filter to save</param>
		/// <returns>true if the save succeeds</returns>
		public virtual bool save(Filter filter)
		{
			// Nothing is sent for a clean filter or a type without server support; both return
			// false without a refresh.
			if (filter.isDirty() && SDKTypeUtils.supportsFiltersAndQueries(filter.getType()))
			{
				filter.update();
				// After a successful update the lists are rebuilt so the saved filter shows its
				// server state.
				refresh();
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Find the filter associated with id.
		/// </summary>
		/// <param name="id">the id of the filter to find</param>
		/// <returns>the filter associated with id or null if a filter was not found</returns>
		public virtual Filter getFilter(int id)
		{
			return findFilter(id, m_filters);
		}

		public virtual Filter getValidDisplayableFilter(View viewContext)
		{
			if (m_type != null)
			{
				// Refreshes first so the search sees current server filters while keeping unsaved
				// edits.
				refresh();
				java.lang.Integer mostRecentFilterID = null;
				if ((viewContext != null) && (m_type != null))
					mostRecentFilterID = ExtraPersonalOptions.getLastFilterID(viewContext, m_type, false);

				if (mostRecentFilterID != null)
				{
					int filterID = mostRecentFilterID.intValue();
					for (int i = 0; i < m_filters.Length; i++)
					{
						Filter f = m_filters[i];
						if (f.getID() == filterID)
						{
							// A filter is valid if it has no query or its query still exists.
							Query query = f.getQuery();
							// A filter pointing to a deleted query is skipped, even if it was the
							// last one used.
							if ((query == null) || (m_type.hasQuery(query.getID())))
							{
								return f;
							}
						}
					}
				}
			
				// Otherwise use the first filter that is valid
				for (int i = 0; i < m_filters.Length; i++)
				{
					Filter f = m_filters[i];
					Query query = f.getQuery();
					if ((query == null) || (m_type.hasQuery(query.getID())))
						return f;
				}

				// use the default filter
				return SDKTypeUtils.createDefaultFilter(m_type, false);
			}
			return null;
		}
		
		/// <summary>
		/// create a new filter.
		/// </summary>
		/// <param name="name">the name of the new filter</param>
		/// <param name="isPublic">specifies whether the filter is private or public (belongs to the user or the project)</param>
		/// <returns>the newly created filter
		/// </returns>
		public virtual Filter createFilter(String name, bool isPublic, ErrorHandler h)
		{
			if (m_type != null)
			{
				// Names are compared ignoring case, and a public and a private filter may share a
				// name.
				if (findFilter(name, isPublic, m_filters) != null)
				{
					if (h != null) h.handleMessage(null, Res.getString(ResIDs.FILTER_EXISTS_WARNING_MESSAGE), null, 0, 0, 0);
					return null;
				}
				// The new filter is not added to m_filters; a later refresh picks it up.
				Filter f = new Filter(m_type, name, Filter.Context.BOTH, isPublic);
				// Only update the filter on the server if the SDK supports filters and queries.
				// Otherwise, the filter will not exist on the server (and will be local only).
				if (SDKTypeUtils.supportsFiltersAndQueries(m_type))
					f.update();
				return f;
			}
			return null;
		}

		/// <summary>
		/// If copy differs from the current filter, or the isPublic field differs,
		/// or the context differs, then the user will be prompted to determine
		/// whether or not the attributes of the current filter should be
		/// updated.  If current is not null, then the computed filter will be
		/// saved to the server and the queries/filters will be refreshed.
		/// <br>If the copy does not differ, then the current filter and
		/// queries and filters list will not be refreshed. The
		/// intent behind this decision is that ensuing method calls, such
		/// as viewModel.setFilter() and viewModel.setQuery() will be made
		/// and it will be determined whether other panels need data events.
		/// Refreshing filters and queries will cause the Filter & Query to
		/// be sent multiple times to other components.
		/// <br>If current is null and copy is not null, then the copy
		/// will be saved.
		/// </summary>
		/// <param name="current">the actual filter (and the one cloned to generate the copy filter)</param>
		/// <param name="copy">the "copy" filter</param>
		/// <param name="isPublic">is the filter private or public</param>
		/// <param name="h">for notifying the user</param>
		/// <param name="prompt">should ask if user wants to save after comparing is the filters are not equal</param>
		/// <returns>the filter that reflects the server's state or the current filter if
		/// no save operation was performed
		/// </returns>
		public virtual Filter updateFilter(Filter current, Filter copy, bool isPublic, ErrorHandler h, bool prompt)
		{
			if (m_type != null)
			{
				bool ftFilter = (m_type is File.Type);
				if (current != null && copy != null)
				{
					// The && binds tighter than ||, so a context difference counts only for file
					// types.
					if (!copy.isEqualTo(current)
						|| current.isPublic() != isPublic
						|| current.getContext() != copy.getContext() && ftFilter)
					{
						bool doOperation = true;
						if (prompt)
						{
							ErrorHandlerOption[] options = new ErrorHandlerOption[] {ErrorHandlerOption.YES, ErrorHandlerOption.NO};
							ErrorHandlerOption selection = h.handleMessage(null, Res.formatKey(ResIDs.SAVE_FILTER_CONFIRM_MESSAGE, new Object[] {current.getName()}), options, 0, 1, 3);
							if (selection != ErrorHandlerOption.YES)
								doOperation = false;
						}
						
						if (doOperation)
						{
							// A public filter may not be turned private; the user is warned and
							// nothing is saved.
							if (current.isPublic() && !isPublic)
							{
								h.handleMessage(null, Res.getString(ResIDs.PRIVATIZE_FILTER_WARNING_MESSAGE), null, 0, 0, 0);
								return null;
							}
							// A public filter may only point to an existing public query, checked
							// for both the current and the new query.
							if (current.isPublic() && current.getQuery() != null)
							{
								if (!m_type.hasQuery(current.getQuery().getID()))
								{
									h.handleMessage(null, Res.getString(ResIDs.UNKNOWN_QUERY_WARNING_MESSAGE), null, 0, 0, 0);
									return null;
								}
								Query query = m_type.getQuery(current.getQuery().getID());
								if (!query.isPublic())
								{
									h.handleMessage(null, Res.getString(ResIDs.PRIVATE_QUERY_SAVE_WARNING_MESSAGE), null, 0, 0, 0);
									return null;
								}
							}
							if ((current.isPublic() || isPublic) && copy.getQuery() != null)
							{
								if (!m_type.hasQuery(copy.getQuery().getID()))
								{
									h.handleMessage(null, Res.getString(ResIDs.UNKNOWN_QUERY_WARNING_MESSAGE), null, 0, 0, 0);
									return null;
								}
								Query query = m_type.getQuery(copy.getQuery().getID());
								if (!query.isPublic())
								{
									h.handleMessage(null, Res.getString(ResIDs.PRIVATE_QUERY_SAVE_WARNING_MESSAGE), null, 0, 0, 0);
									return null;
								}
							}
							// A snapshot taken before the changes, used to restore the filter if
							// any step throws.
							Filter cache = current.copy();
							try
							{
								current.setColumns(copy.getColumns());
								current.setGroupings(copy.getGroupings());
								current.setQuery(copy.getQuery());
								if (ftFilter)
									current.setContext(copy.getContext());
								if (isPublic)
									current.makePublic();
								// If save returns false, for example when nothing is dirty,
								// control falls through to return current unchanged.
								if (save(current))
									return current;
							}
							catch (System.Exception x)
							{
								java.lang.Throwable th = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(x);
								h.handleError(null, null, th, null, null, 0, 0, 1);
								// Restores columns, groupings, query and context so the local
								// filter matches its state before the failed save.
								current.setColumns(cache.getColumns());
								current.setGroupings(cache.getGroupings());
								current.setQuery(cache.getQuery());
								if (ftFilter)
									current.setContext(cache.getContext());
								return null;
							}
						}
					}
				}
				else if (copy != null)
				{
					// With no current filter, the copy is saved on its own; a failed save returns
					// current, which is null.
					if (save(copy))
						return copy;
				}
			}
			return current;
		}

		/// <summary>
		/// Save the filter as the name/publicflag and store the filter into the list.
		/// </summary>
		/// <param name="current">the current filter (if refreshes are necessary  this is what should be refreshed)</param>
		/// <param name="copy">the filter configuration</param>
		/// <param name="name">the name for the new filter (may be the same as the copy)</param>
		/// <param name="isPublic">the name's category</param>
		/// <param name="h">the error handler</param>
		/// <returns>the filter that got saved</returns>
		public virtual Filter saveFilterAs(Filter current, Filter copy, String name, bool isPublic, ErrorHandler h)
		{
			if (m_type != null && copy != null)
			{
				// A new filter is created only when the name or public flag changes; otherwise the
				// existing one is updated.
				if (((name != null) && !name.Equals(copy.getName())) || isPublic != copy.isPublic())
				{
					if ((name != null) && !(name.Equals(copy.getName())))
					{
						// A rename conflicts only with a filter of the same name, ignoring case,
						// in the target public or private group.
						if ((findFilter(name, isPublic, m_filters) != null))
						{
							h.handleMessage(null, Res.getString(ResIDs.FILTER_EXISTS_WARNING_MESSAGE), null, 0, 0, 0);
							return null;
						}
					}
					else if (copy.isPublic() && !isPublic)
					{
						h.handleMessage(null, Res.getString(ResIDs.PRIVATIZE_FILTER_WARNING_MESSAGE), null, 0, 0, 0);
						return null;
					}
					// Non-file types always use the server context; only file types keep the
					// copy's context.
					Filter.Context context = Filter.Context.SERVER;
					if (m_type is File.Type)
						context = copy.getContext();
					String fname = copy.getName();
					if (name != null)
						fname = name;
					Filter newFilter = new Filter(m_type, fname, context, isPublic);
					// prompt is false because the user already chose Save As.
					return updateFilter(newFilter, copy, isPublic, h, false);
				}
				return updateFilter(current, copy, isPublic, h, false);
			}
			return null;
		}
		
		/// <summary>
		/// Delete the associated filter.
		/// </summary>
		/// <param name="filter">the filter to delete</param>
		/// <param name="h">for notifying the user</param>
		public virtual void deleteFilter(Filter filter, ErrorHandler h)
		{
			ErrorHandlerOption[] options = new ErrorHandlerOption[] {ErrorHandlerOption.YES, ErrorHandlerOption.NO};
			// No is the default choice, so dismissing the dialog does not delete the filter.
			ErrorHandlerOption selection = h.handleMessage(null, Res.formatKey(ResIDs.DELETE_FILTER_CONFIRM_MESSAGE, new Object[] {filter.getName()}), options, 1, 1, 0);
			if (selection == ErrorHandlerOption.YES)
			{
				try
				{
					// The lists are not refreshed here; the deleted filter stays in m_filters
					// until a later refresh or reset.
					filter.delete();
				}
				catch (System.Exception x)
				{
					java.lang.Throwable th = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(x);
					h.handleError(null, null, th, null, null, 0, 0, 1);
				}
			}
		}

		/// <summary>
		/// Given a query name, will delete it from the server if not in
		/// use by a filter.  The delete is instantaneous and not requiring
		/// an 'Ok/Save'.
		/// </summary>
		/// <param name="info">the query to delete</param>
		/// <param name="handler"></param>
		/// <returns>true if deleted; false when user cancels or a filter is using the query</returns>
		public virtual bool deleteQuery(Query info, ErrorHandler handler)
		{
			if (UserInput.okCancelWarn(handler, Res.formatKey(ResIDs.DELETE_QUERY_WARNING_MSG, new Object[] {info.getName()})))
			{
				// A query used by any known filter, including unsaved local ones, cannot be
				// deleted.
				for (int i = 0; i < m_filters.Length; i++)
				{
					Filter filter = m_filters[i];
					if (filter.getQuery() != null && filter.getQuery().getID() == info.getID())
					{
						UserInput.showWarning(handler, Res.getString(ResIDs.CANT_DELETE_QUERY_WARNING_MSG));
						return false;
					}
				}
				try
				{
					info.delete();
				}
				catch (System.Exception x)
				{
					java.lang.Throwable th = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(x);
					UserInput.showError(handler, th);
					return false;
				}
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Find the query that maps to the specified id.
		/// </summary>
		/// <param name="id">the id of the query to get</param>
		/// <returns>the query</returns>
		public virtual Query getQuery(int id)
		{
			return findQuery(id, m_queries);
		}

		private void sortLists()
		{
			// Both lists are ordered by name through L10N.sort after every reload or merge.
			L10N.sort(m_filters, new FilterAndQueryManager.FilterNameView());
			L10N.sort(m_queries, new FilterAndQueryManager.QueryNameView());
		}
		
		/// <summary>
		/// determines the appropriate filters to add from the
		/// list of filters on the server and the filters known by
		/// the view component.
		/// </summary>
		private Filter[] refreshFilters(Filter[] newlist, Filter[] oldlist, Filter reset)
		{
			ArrayList temp = new ArrayList();
			
			for (int i = 0; i < newlist.Length; i++)
			{
				Filter newElement = newlist[i];
				// Matching is by ID, so a renamed filter still lines up with its local copy.
				Filter currentElem = findFilter(newElement.getID(), oldlist);
				
				if (currentElem == null) //this is a new Element
				{
					temp.Add(newElement.copy());
				}
				else if (reset != null && currentElem.getID() == reset.getID())
				{
					temp.Add(newElement.copy());
				}
				else if (currentElem.isDirty())
				{
					// The dirty local object itself is kept, not a copy, so existing references
					// keep seeing the edits.
					temp.Add(currentElem);
				}
				else
				{
					temp.Add(newElement.copy());
				}
			}
			
			for (int i = 0; i < oldlist.Length; i++)
			{
				Filter oldElement = oldlist[i];
				
				// Dirty filters missing from the server, such as unsaved new ones, are kept; clean
				// ones that vanished are dropped.
				if (oldElement.isDirty())
				{
					if (findFilter(oldElement.getID(), newlist) == null)
					{
						temp.Add(oldElement);
					}
				}
			}
			
			int length = temp.Count;
			Filter[] newFilters = new Filter[length];
			for (int i = 0; i < length; i++)
			{
				newFilters[i] = (Filter) temp[i];
			}
			return newFilters;
		}
		
		/// <summary>
		/// determines the appropriate Query to add from the
		/// list of Query on the server and the queries known by
		/// the view component.
		/// </summary>
		private Query[] refreshQuery(Query[] newlist, Query[] oldlist, Query reset)
		{
			ArrayList temp = new ArrayList();
			
			for (int i = 0; i < newlist.Length; i++)
			{
				Query newElement = newlist[i];
				Query currentElem = findQuery(newElement.getID(), oldlist);
				
				if (currentElem == null) //this is a new Element
				{
					temp.Add(newElement.copy());
				}
				else if (reset != null && reset.getID() == currentElem.getID())
				{
					temp.Add(newElement.copy());
				}
				else if (currentElem.isDirty())
				{
					temp.Add(currentElem);
				}
				else
				{
					temp.Add(newElement.copy());
				}
			}
			
			for (int i = 0; i < oldlist.Length; i++)
			{
				Query oldElement = oldlist[i];
				
				if (oldElement.isDirty())
				{
					if (findQuery(oldElement.getID(), newlist) == null)
					{
						temp.Add(oldElement);
					}
				}
			}
			
			int length = temp.Count;
			Query[] newQueries = new Query[length];
			for (int i = 0; i < length; i++)
			{
				newQueries[i] = (Query) temp[i];
			}
			return newQueries;
		}
		
		/// <summary>
		/// Case-insensitive name match limited to filters with the same public flag; returns the
		/// first match or null.
		/// </summary>
		private Filter findFilter(String name, bool isPublic, Filter[] list)
		{
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i].getName().ToLower().Equals(name.ToLower()) && list[i].isPublic() == isPublic)
					return list[i];
			}
			return null;
		}
		
		private Filter findFilter(int id, Filter[] list)
		{
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i].getID() == id)
					return list[i];
			}
			return null;
		}
		
		private Query findQuery(int id, Query[] list)
		{
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i].getID() == id)
					return list[i];
			}
			return null;
		}
		
		private ViewMember.Type m_type;
		private Filter[] m_filters;
		private Filter[] m_localFilters;
		private bool m_vcmMerge;
		private Query[] m_queries;
		private ArrayList m_listeners = new ArrayList();
		
		public  class FilterNameView : StringView
		{
			public virtual String getText(Object o)
			{
				return ((Filter) o).getName();
			}
		}
		
		public  class QueryNameView : StringView
		{
			public virtual String getText(Object o)
			{
				return ((Query) o).getName();
			}
		}
	}
}
