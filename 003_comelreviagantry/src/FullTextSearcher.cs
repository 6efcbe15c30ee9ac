/*
 * Wraps a full-text search web-service client. setURL points the client at a server, and
 * validateCredentials tests a user name and password by listing repositories, keeping them only if
 * that call returns a result. search, listRepositories and listSearchableTypes translate between
 * the GUI model contexts and the service's bean types. The service client and the cached
 * credential are shared state. setURL clears both credentials, so it must come before
 * validateCredentials, and calling it again logs the user off.
 */
using System;
using com.ms.vjsharp.cor;
using java.lang;
using java.util;
using com.elrevia.gantry.wsclient.fulltext;
using System.Runtime.CompilerServices;

namespace com.elrevia.gantry
{
	public class FullTextSearcher
	{
		public FullTextSearcher()
		{
			m_service = new FullTextSearchService();
		}
		virtual public void  setURL(System.String url)
		{
			m_url = url;
			m_service.Url = (new StringBuffer()).append(URL_PREFIX).append(url).append(DEFAULT_GANTRY_LOC).ToString();
			// The credentials were validated against the previous server, so both are dropped and
			// isLoggedOn returns false until validateCredentials succeeds again.
			m_service.Credentials = null;
			m_cachedCredential = null;
		}
		virtual public System.String getBaseURL()
		{
			return (System.String) m_url;
		}
		virtual public System.String getURL()
		{
			return (System.String) m_service.Url;
		}
		virtual public System.String getHelpURL()
		{
			return (System.String) (new StringBuffer()).append(URL_PREFIX).append(m_url).append(DEFAULT_GANTRY_HELP_LOC).ToString();
		}
		virtual public bool isLoggedOn()
		{
			// Being logged on means only that the last validateCredentials call since the last
			// setURL got a non-null repository list.
			return m_cachedCredential != null;
		}
		/// <summary>Get the current username, if logged on. </summary>
		virtual public System.String getValidatedUsername()
		{
			if (isLoggedOn())
				return m_cachedCredential.UserName;
			else
				return null;
		}
		/// <summary>Get the current password, if logged on. </summary>
		virtual public System.String getValidatedPassword()
		{
			if (isLoggedOn())
				return m_cachedCredential.Password;
			else
				return null;
		}
		virtual public bool validateCredentials(System.String user, System.String pwd)
		{
			SearchResultsBean sr = null;
			try
			{
				// The credential is set on the service before the probe call so that the call
				// itself carries it. Here listRepositories serves only to test the credential.
				m_service.PreAuthenticate = true;
				System.Net.NetworkCredential credential = new System.Net.NetworkCredential(user, pwd);

				m_service.Credentials = credential;
				sr = m_service.listRepositories();

				// caching
				m_cachedCredential = credential;
			}
			finally
			{
				// This runs both when listRepositories returns null and when it throws. Either way
				// the service and the cache are reset to no credential, and any exception still
				// reaches the caller.
				if (sr == null)
				{
					m_service.Credentials = null;
					m_cachedCredential = null;
				}
			}
			return sr != null;
		}
		virtual public SearchResults search(com.elrevia.gantry.gui.model.GantrySearchContext searchContext, int startIndex)
		{
			FilterBean filter = new FilterBean();
			filter.tipsOnly = searchContext.isTipRevisionsOnly();
			
			com.elrevia.gantry.gui.model.GantryContainerContext[] containers = searchContext.getContainers();
			
			// Apply server-side filters
			if (containers != null && containers.Length > 0)
			{
				// Only containers of type 0 become server IDs. If none qualify, filter.servers
				// stays unset rather than becoming an empty array.
				Vector servers = new Vector();
				for (int i = 0; i < containers.Length; i++)
					if (containers[i].getContainerType() == 0) // Repository?
						servers.addElement(containers[i].getGantryID());
				if (servers.size() > 0)
				{
					System.String[] serverIDs = new System.String[servers.size()];
					servers.copyInto(serverIDs);
					filter.servers = serverIDs;
				}
			}
			
			com.elrevia.gantry.gui.model.GantryTypeContext[] types = searchContext.getTypes();
			// A null or empty type list leaves nativeTypes unset, so no type filter is sent.
			if (types != null && types.Length > 0)
			{
				System.String[] typeIDs = new System.String[types.Length];
				for (int i = 0; i < types.Length; i++)
					typeIDs[i] = types[i].getGantryID();
				filter.nativeTypes = typeIDs;
			}

			System.String searchString = buildSearchString(searchContext);
			// startIndex and the context's page size are passed through unchanged for paging.
			SearchResultsBean results = m_service.searchFiltered(searchString, filter, startIndex, searchContext.getPageSize());
			
			return new SearchResults(results);
		}
		private System.String buildSearchString(com.elrevia.gantry.gui.model.GantrySearchContext context)
		{
			// A null search string stays null even when a project or view name is set, so those
			// clauses are never added.
			if (context.getSearchString() == null)
				return null;
			
			StringBuffer searchString = new StringBuffer(context.getSearchString());
			// Example: search "foo" with project "P" and view "V" gives foo AND (projectName:"P")
			// AND (viewName:"V").
			if (context.getSTProjectName() != null)
				searchString.append(" AND (projectName:\"" + context.getSTProjectName() + "\")");
			if (context.getSTViewName() != null)
				searchString.append(" AND (viewName:\"" + context.getSTViewName() + "\")");
			
			return searchString.ToString();
		}
		virtual public com.elrevia.gantry.gui.model.GantryContainerContext[] listRepositories()
		{
			// Returns an empty array, never null, when the service returns null or an empty result
			// list.
			com.elrevia.gantry.gui.model.GantryContainerContext[] repositories = new com.elrevia.gantry.gui.model.GantryContainerContext[0];
			SearchResultsBean _repositories = m_service.listRepositories();
			if (_repositories != null)
			{
				SearchResultBean[] results = _repositories.results;
				if (results != null && results.Length > 0)
				{
					repositories = new com.elrevia.gantry.gui.model.GantryContainerContext[results.Length];
					// Each repository gets a null parent, properties taken from the bean's
					// name/value pairs, and type 0, the same value search checks when it builds
					// server filters.
					for (int i = 0; i < results.Length; i++)
						repositories[i] = new com.elrevia.gantry.gui.model.GantryContainerContext(null, results[i].displayName, results[i].serverId, getRepositoryIcon(results[i]), getPropertyInfo(results[i]), 0);
				}
				else
				{
					java.lang.System.@out.println("repositories length is 0");
				}
			}
			return repositories;
		}
		virtual public com.elrevia.gantry.gui.model.GantryTypeContext[] listSearchableTypes()
		{
			// As with listRepositories, an empty array is returned rather than null.
			com.elrevia.gantry.gui.model.GantryTypeContext[] types = new com.elrevia.gantry.gui.model.GantryTypeContext[0];
			NativeTypeBean[] _types = m_service.listSearchableTypes();
			if (_types != null && _types.Length > 0)
			{
				types = new com.elrevia.gantry.gui.model.GantryTypeContext[_types.Length];
				for (int i = 0; i < _types.Length; i++)
					types[i] = new com.elrevia.gantry.gui.model.GantryTypeContext(_types[i].name, _types[i].id, null);
			}
			return types;
		}
		private Hashtable getPropertyInfo(com.elrevia.gantry.wsclient.fulltext.SearchResultBean bean)
		{
			Hashtable properties = new Hashtable();
			
			if (bean != null && bean.properties != null)
			{
				SearchResultPropertyBean[] srp = bean.properties;
				// Hashtable.put replaces earlier entries, so for a duplicate property name the
				// last value wins.
				for (int i = 0; i < srp.Length; i++)
					properties.put(srp[i].name, srp[i].value);
			}
			return properties;
		}
		private System.String getRepositoryIcon(com.elrevia.gantry.wsclient.fulltext.SearchResultBean bean)
		{
			if (bean != null && bean.properties != null)
			{
				SearchResultPropertyBean[] srp = bean.properties;
				for (int i = 0; i < srp.Length; i++)
					if (srp[i].name.Equals("Icon Servlet"))
						return (System.String) (new StringBuffer()).append(URL_PREFIX).append(getBaseURL()).append(srp[i].value).ToString();
			}
			return null;
		}
		private const System.String URL_PREFIX = "http://";
	
		// Paths on the search server after "host:port"; nothing else assigns them.
		private static System.String DEFAULT_GANTRY_LOC = "/gantry/services/FullTextSearch";
		private static System.String DEFAULT_GANTRY_HELP_LOC = "/gantry/help/index.html";
	
		private System.String m_url;
		
		// One-entry LRU cache for most recent credential.
		private System.Net.NetworkCredential m_cachedCredential;
		public FullTextSearchService m_service;
	}
}
