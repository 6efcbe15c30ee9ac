/*
 * Shows the hits of a full-text search in a five-column table, one page at a time, and fetches
 * each page on a background thread. search and the four paging methods clear the current page,
 * start a Runnable on a new java.lang.Thread, and call searchFired on every listener. The runner
 * then calls the searcher with the model's m_searchIndex, writes the page, the total and the new
 * offset back into the model's fields, and finishes by calling populate on the listeners, even
 * after a failure. m_searchIndex is the offset just past the page being shown, so the paging
 * checks and the "showing" range are both worked out from it. resolveShortcut fetches a shortcut
 * over HTTP and sends Basic credentials only to the search server's own host.
 */
using System;
using com.elrevia.gantry.gui.model;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;
using com.tormelin.util;

namespace com.elrevia.gantry.gui.model
{
	// Class declaration
	public partial class GantryResultModel : ITableModel, GantryResultListener
	{
		// Constants section
		private const string EMPTY = "";
		
		// Static fields
		private static string URL_PREFIX = "http://";
		
		/// <summary>
		/// HASH and TORMELIN are the markers isTormeLinItem uses to split a result's type ID.
		/// </summary>
		private const string HASH = "#";
		private const string TORMELIN = "TormeLin";
		
		// Fields
		private ITableColumn[] m_columns;
		/// <summary>
		/// Holds the rows of the current page. It is null before the first search and while a fetch
		/// is running, and getRowCount then reports zero rows.
		/// </summary>
		private SearchResult[] m_results;
		/// <summary>
		/// Set to the server's total, or to the page length when the first page comes back short of
		/// a full page.
		/// </summary>
		private int m_totalHits;
		/// <summary>
		/// Offset one past the last row of the current page. After a first full page of 25 rows it
		/// is 25.
		/// </summary>
		private int m_searchIndex;
		/// <summary>
		/// The searcher and the context below stay null until the first search call returns, so
		/// both paging checks stay false until then.
		/// </summary>
		private FullTextSearcher m_searcher;
		private GantrySearchContext m_context;
		/// <summary>
		/// Listeners that receive searchFired when a fetch starts and populate when it ends.
		/// </summary>
		private java.util.Vector m_searchListeners;
		
		// Constructors
		public GantryResultModel()
		{
			m_results = null;
			m_totalHits = 0;
			m_searchIndex = 0;
			m_searcher = null;
			m_context = null;
			m_searchListeners = new java.util.Vector();
			
			// Builds the column objects once. getTableColumn returns these same instances.
			setupColumns();
		}
		
		// Methods
		public virtual void  search(FullTextSearcher searcher, GantrySearchContext context)
		{
			// Clearing these fields disables paging while the new search runs, and makes the
			// runner search from offset 0.
			m_results = null;
			m_totalHits = 0;
			m_searchIndex = 0;
			m_searcher = null;
			m_context = null;
			
			// The runner copies searcher and context into the model only after its search call
			// returns.
			java.lang.Runnable runner = new com.elrevia.gantry.gui.model.GantryResultModel.SearchRunner(this, searcher, context);
			new java.lang.Thread(runner).start();
			
			// Listeners are told about the fetch right away, while the thread may still be
			// running. The results arrive later through populate.
			fireSearchStarted();
			
		}
		
		public virtual bool  canSearchForward()
		{
			// Going forward needs rows beyond the current page. With a total of 60, an offset of
			// 50 gives true and an offset of 60 gives false.
			return((m_searcher != null) && (m_context != null) && (m_searchIndex < m_totalHits))?true:false;
		}
		
		public virtual bool  canSearchPrevious()
		{
			// Going back needs the current page to be past the first one. With a page size of 25,
			// an offset of 25 gives false and 50 gives true.
			return((m_searcher != null) && (m_context != null) && (m_searchIndex > m_context.getPageSize()))?true:false;
		}
		
		public virtual void  searchForward()
		{
			if (canSearchForward())
			{
				// Clearing the rows leaves the table empty until the runner stores the new page.
				m_results = null;
				java.lang.Runnable runner = new com.elrevia.gantry.gui.model.GantryResultModel.ForwardRunner(this);
				new java.lang.Thread(runner).start();
				fireSearchStarted();
			}
		}
		
		public virtual void  searchPrevious()
		{
			if (canSearchPrevious())
			{
				m_results = null;
				java.lang.Runnable runner = new com.elrevia.gantry.gui.model.GantryResultModel.PreviousRunner(this);
				new java.lang.Thread(runner).start();
				fireSearchStarted();
			}
		}
		
		/// <summary>
		/// Uses the backward check, so jumping to the start only happens when the current page is
		/// not the first.
		/// </summary>
		public virtual void  searchToBeginning()
		{
			if (canSearchPrevious())
			{
				m_results = null;
				java.lang.Runnable runner = new com.elrevia.gantry.gui.model.GantryResultModel.BeginningRunner(this);
				new java.lang.Thread(runner).start();
				fireSearchStarted();
			}
		}
		
		/// <summary>
		/// Uses the forward check, so jumping to the end only happens when more rows lie ahead.
		/// </summary>
		public virtual void  searchToEnd()
		{
			if (canSearchForward())
			{
				m_results = null;
				java.lang.Runnable runner = new com.elrevia.gantry.gui.model.GantryResultModel.EndRunner(this);
				new java.lang.Thread(runner).start();
				fireSearchStarted();
			}
		}
		
		public virtual int getTotalHits()
		{
			return m_totalHits;
		}
		
		public virtual int getShowingBeginVal()
		{
			// Returns the 1-based first row number of the range being shown. With an offset of 50
			// and 25 rows, it gives 50 - 24 = 26, so rows 26 to 50 are shown. It gives 0 when
			// there is no page.
			if (m_searchIndex > 0 && m_results != null && m_searchIndex >= m_results.Length)
			{
				if (m_results.Length > 0)
					return m_searchIndex - (m_results.Length - 1);
				else
					return m_searchIndex;
			}
			
			return 0;
		}
		
		public virtual int getShowingEndVal()
		{
			// The end of the range is the offset itself, 50 in the example above.
			return m_searchIndex;
		}
		
		public virtual string getSearchString()
		{
			if (m_context != null)
				return m_context.getSearchString();
			else
				return EMPTY;
		}
		
		public virtual SearchResult getResultAt(int row)
		{
			// Rows outside the page, or rows read while a fetch has cleared the page, give null.
			object tmp = getRowObject(row);
			if (tmp != null && tmp is SearchResult)
				return ((SearchResult) tmp);
			
			return null;
		}
		
		public virtual void  addSearchListener(SearchListener l)
		{
			m_searchListeners.addElement(l);
		}
		
		public virtual void  removeSearchListener(SearchListener l)
		{
			m_searchListeners.removeElement(l);
		}
		
		public virtual string getPropertyValue(SearchResult res, string propName)
		{
			// Returns the value of the first property whose name matches exactly, with case
			// counted. It gives null when the property is missing or when either argument is null.
			if (res != null && propName != null)
			{
				SearchResultProperty[] props = res.getProperties();
				for (int i = 0; i < props.Length; i++)
				{
					if (props[i].getName().Equals(propName))
						return props[i].getValue();
				}
			}
			return null;
		}
		
		/// <summary>
		/// The type ID must contain "#" followed by "TormeLin" and one of the listed type names, as
		/// in "x#TormeLinTask". A trailing "#" with nothing after it does not match.
		/// </summary>
		public virtual bool isTormeLinItem(SearchResult res)
		{
			String[] tormeLinTypes =
				{
					"File", "ChangeRequest", "Requirement", "Task", "Topic"
				};
			
			
			String typeID = res.getTypeID();
			// Only the first '#' counts. For "a#b#TormeLinTask" the rest is "b#TormeLinTask",
			// which does not match.
			int hashIndex = typeID.IndexOf(HASH, StringComparison.Ordinal);
			
			if ((hashIndex >= 0) && (hashIndex < (typeID.Length - 1)))
			{
				String docAttrName = typeID.Substring(hashIndex + 1);
				
				if (docAttrName.StartsWith(TORMELIN, StringComparison.Ordinal))
				{
					// The remainder must equal a listed name exactly, so "TormeLinTasks" or
					// "TormeLintask" gives false.
					String itemType = docAttrName.Substring(TORMELIN.Length); // get type name after "TormeLin"
					for (int i = 0; i < tormeLinTypes.Length; i++)
					{
						if (tormeLinTypes[i].Equals(itemType))
							return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns null when res is null, when the result has no shortcut URL property, or when any
		/// step throws. In the last case the exception is written to standard error.
		/// </summary>
		public virtual ShortcutContainer resolveShortcut(SearchResult res, com.elrevia.tormelin.gui.model.ShortcutContext ctx)
		{
			if (res != null) 
			{
				String shortcutURL = getShortcutURL(res);
				if (shortcutURL != null)
				{
					try
					{
                        java.net.URL shortcutUrl =
                                new java.net.URL(shortcutURL);
                        // This first connection is only used to read the WWW-Authenticate
                        // challenge. Reading a header connects it, and request properties can no
                        // longer be set after that.
                        java.net.URLConnection conn =
                                shortcutUrl.openConnection();
						
                        String authenticate = conn.getHeaderField("WWW-Authenticate");
                        // A fresh, unconnected connection is opened here so the Authorization
                        // header can still be added before the body is read.
                        conn = shortcutUrl.openConnection();
                        // Credentials are added only when the server asks for Basic authentication
                        // and the URL's protocol, host and port match the search server's base
                        // URL.
                        if (authenticate != null && authenticate.StartsWith("Basic", StringComparison.Ordinal) &&
                            isSearchServerURL(shortcutUrl))
                        {
                            String s =
                                m_searcher.getValidatedUsername() + ":" +
                                m_searcher.getValidatedPassword();
                            // Builds an HTTP Basic credential: the bytes of "user:password",
                            // Base64-encoded.
                            String base64String= Base64.encode(com.ms.vjsharp.lang.StringImpl.getBytes(s));
                            conn.setRequestProperty("Authorization", "Basic " + base64String);
                        }
                        // The response body is passed to Shortcut.openShortcut together with the
                        // caller's context.
                        java.io.InputStream input = conn.getInputStream();
						return Shortcut.openShortcut(input, ctx);
					}
					catch (Exception t)
					{
						Console.Error.WriteLine(t);
					}
				}
			}

			return null;
		}
		
		/// <summary>
		/// Compares protocol and host without regard to case, and port exactly. java.net.URL gives
		/// -1 when no port is written, so "host" and "host:80" do not match. A base URL that fails
		/// to parse, or any other exception, gives false.
		/// </summary>
		private bool isSearchServerURL(java.net.URL url)
		{
			try
			{
				java.net.URL baseUrl = new java.net.URL(decode(URL_PREFIX + m_searcher.getBaseURL()));
				return string.Equals(baseUrl.getProtocol(), url.getProtocol(), StringComparison.OrdinalIgnoreCase) &&
					string.Equals(baseUrl.getHost(), url.getHost(), StringComparison.OrdinalIgnoreCase) &&
					baseUrl.getPort() == url.getPort();
			}
			catch (Exception)
			{
				return false;
			}
		}
		
		private Object resolveTormeLinURL(SearchResult res)
		{
			if( res != null )
			{
				String stURL = getTormeLinURL(res);
				if (stURL != null)
				{
				}
				
			}
			return null;
		}
		
		private string getShortcutURL(SearchResult res)
		{
			if (res != null)
			{
				SearchResultProperty[] props = res.getProperties();
				
				for (int i = 0; i < props.Length; i++)
				{
					if (props[i].getName().Equals("TormeLin Shortcut Servlet URL"))
					{
						String baseURL = URL_PREFIX + m_searcher.getBaseURL();
						if (baseURL != null)
							return decode(baseURL + props[i].getValue());
						else
							return decode(props[i].getValue());
					}
				}
			}
			
			return null;
		}
		
		private string getTormeLinURL(SearchResult res)
		{
			return getPropertyValue(res, "TormeLin URL"); //NOI18N
		}
		
		/// <summary>
		/// Notifies the listeners in the order they were added.
		/// </summary>
		private void  fireSearchStarted()
		{
			for (int i = 0; i < m_searchListeners.size(); i++)
			{
				SearchListener l = (SearchListener)m_searchListeners.elementAt(i);
				l.searchFired();
			}
		}
		
		/// <summary>
		/// Runners call this from their background threads, so each listener's populate runs on
		/// that thread and not on the caller's.
		/// </summary>
		private void  fireSearchChanged()
		{
			for (int i = 0; i < m_searchListeners.size(); i++)
			{
				SearchListener l = (SearchListener)m_searchListeners.elementAt(i);
				l.populate();
			}
		}
		
		public virtual int getRowCount()
		{
			if (m_results != null)
				return m_results.Length;
			else
				return 0;
		}
		
		public virtual int getColumnCount()
		{
			return 5;
		}
		
		public virtual ITableColumn getTableColumn(int col)
		{
			// col must be from 0 to 4, matching the array built in setupColumns.
			return m_columns[col];
		}
		
		public virtual object getRowObject(int row)
		{
			if (m_results != null && row >= 0 && row < m_results.Length)
				return m_results[row];
			else
				return null;
		}
		
		// Private methods
		private void  setupColumns()
		{
			// The array length comes from getColumnCount, so adding a column means changing that
			// count as well as the assignments below.
			int n = getColumnCount();
			m_columns = new ITableColumn[n];
			
			m_columns[0] = new com.elrevia.gantry.gui.model.GantryResultModel.DisplayNameColumn(this);
			m_columns[1] = new com.elrevia.gantry.gui.model.GantryResultModel.DescriptionColumn(this);
			m_columns[2] = new com.elrevia.gantry.gui.model.GantryResultModel.ProjectColumn(this);
			m_columns[3] = new com.elrevia.gantry.gui.model.GantryResultModel.ViewColumn(this);
			m_columns[4] = new com.elrevia.gantry.gui.model.GantryResultModel.ScoreColumn(this);
		}
		
		// Class declaration
		public class SearchRunner : java.lang.Runnable
		{
			private GantryResultModel model;
			
			public readonly GantrySearchContext context;
			
			public readonly FullTextSearcher searcher;
			
			public virtual void  run()
			{
				SearchResults res;
				int pageSize;
				try
				{
					// Searches from model.m_searchIndex, which search() has just reset to 0.
					res = searcher.search(context, model.m_searchIndex);
					model.m_searcher = searcher;
					model.m_context = context;
					model.m_results = res.getResults();
					
					pageSize = context.getPageSize();
					
					// A short first page means there are no more rows. The total is set to the
					// page length, and the offset moves only by the rows received: with a page
					// size of 25 and 10 rows, both the total and the offset become 10. A full page
					// takes the server's total and moves the offset to 25.
					if (model.m_results.Length < pageSize)
					{
						pageSize = model.m_results.Length;
						
						model.m_totalHits = pageSize;
					}
					else
						model.m_totalHits = res.getTotalHits();
					
					model.m_searchIndex += pageSize;
				}
				catch (System.Web.Services.Protocols.SoapException)
				{
				}
				catch (System.Exception)
				{
				}
				finally
				{
					// Runs on success and on failure. After a failed search, searcher and context
					// stay null, so paging stays disabled while the view refreshes.
					model.fireSearchChanged();
				}
			}
			
			public SearchRunner(GantryResultModel enclosing_instance_ref, FullTextSearcher search_ref, GantrySearchContext context_ref)
			{
				model = enclosing_instance_ref;
				searcher = search_ref;
				context = context_ref;
			}
		}
		
		// Class declaration
		public class ForwardRunner : java.lang.Runnable
		{
			private GantryResultModel model;
			
			public virtual void  run()
			{
				SearchResults res;
				int pageSize;
				
				// The saved offset is put back if the fetch throws, so the offset does not move
				// past a page that never arrived.
				int savedIndex = model.m_searchIndex;
				try
				{
				res = model.m_searcher.search(model.m_context, model.m_searchIndex);
				
				model.m_results = res.getResults();
				
				pageSize = model.m_context.getPageSize();
				
				// A short last page moves the offset only by the rows received. With a total of
				// 60, an offset of 50 and 10 rows, the offset becomes 60.
				if (model.m_results.Length < pageSize)
					pageSize = model.m_results.Length;
				model.m_searchIndex += pageSize;
				}
				catch (System.Exception)
				{
					model.m_searchIndex = savedIndex;
				}
				finally
				{
					model.fireSearchChanged();
				}
			}
			public ForwardRunner(GantryResultModel enclosing_instance_ref)
			{
				model = enclosing_instance_ref;
			}
		} // End Class		
		
		// Class declaration
		public class PreviousRunner : java.lang.Runnable
		{
			private GantryResultModel model;
			
			public virtual void  run()
			{
				SearchResults res;
				int pageSize;
				int remainder;
				
				int savedIndex = model.m_searchIndex;
				try
				{
				pageSize = model.m_context.getPageSize();
				// The offset sits past the current page, so the code steps back to the start of
				// the previous page. With a page size of 25 and offset 75, it fetches from 25 and
				// ends at 50. After a short last page at offset 60, the remainder is 10, so 60 -
				// 35 = 25, and it likewise ends at 50.
				remainder = model.m_searchIndex % pageSize;
				if (remainder == 0)
					model.m_searchIndex -= pageSize * 2; // go back 2 pages.
				else
					model.m_searchIndex -= pageSize + remainder; // go back a page plus the remainder.
				
				res = model.m_searcher.search(model.m_context, model.m_searchIndex);
				
				model.m_results = res.getResults();
				// The previous page is counted as full, so the offset moves by a whole page.
				model.m_searchIndex += pageSize;
				}
				catch (System.Exception)
				{
					model.m_searchIndex = savedIndex;
				}
				finally
				{
					model.fireSearchChanged();
				}
			}
			public PreviousRunner(GantryResultModel enclosing_instance_ref)
			{
				model = enclosing_instance_ref;
			}
		} // End Class		
		
		// Class declaration
		public class BeginningRunner : java.lang.Runnable
		{
			private GantryResultModel model;
			
			public virtual void  run()
			{
				SearchResults res;
				int pageSize;
				
				int savedIndex = model.m_searchIndex;
				try
				{
				pageSize = model.m_context.getPageSize();
				// Always fetches from 0 and then sets the offset to one page size, however many
				// rows come back.
				model.m_searchIndex = 0;
				
				res = model.m_searcher.search(model.m_context, model.m_searchIndex);
				
				
				model.m_results = res.getResults();
				model.m_searchIndex += pageSize;
				}
				catch (System.Exception)
				{
					model.m_searchIndex = savedIndex;
				}
				finally
				{
					model.fireSearchChanged();
				}
			}
			public BeginningRunner(GantryResultModel enclosing_instance_ref)
			{
				model = enclosing_instance_ref;
			}
		} // End Class		
		
		// Class declaration
		public class EndRunner : java.lang.Runnable
		{
			private GantryResultModel model;
			
			public virtual void  run()
			{
				SearchResults res;
				int pageSize;
				int remainder;
				int count;
				
				int savedIndex = model.m_searchIndex;
				try
				{
				pageSize = model.m_context.getPageSize();
				// The last page starts at the highest multiple of the page size below the total.
				// With a total of 60 and page size 25, it starts at 50 and ends at 60. With a
				// total of 50, it starts at 25 and ends at 50.
				remainder = model.m_totalHits % pageSize;
				
				if (remainder == 0)
					model.m_searchIndex = model.m_totalHits - pageSize;
				else
					model.m_searchIndex = model.m_totalHits - remainder;
				
				res = model.m_searcher.search(model.m_context, model.m_searchIndex);
				
				model.m_results = res.getResults();
				count = pageSize;
				
				// Limits the offset to the rows actually received.
				if (model.m_results.Length < count)
					count = model.m_results.Length;
				
				model.m_searchIndex += count;
				}
				catch (System.Exception)
				{
					model.m_searchIndex = savedIndex;
				}
				finally
				{
					model.fireSearchChanged();
				}
			}
			public EndRunner(GantryResultModel enclosing_instance_ref)
			{
				model = enclosing_instance_ref;
			}
		} // End Class		
		
		// Class declaration
		public class DisplayNameColumn : ITableColumn
		{
			private GantryResultModel model;
			
			public virtual string getDisplayValue(System.Object rowObject)
			{
				// A null row or a non-SearchResult row shows as an empty string. The other columns
				// handle such rows the same way.
				if (rowObject != null && rowObject is SearchResult)
					return ((SearchResult) rowObject).getDisplayName();
				else
					return EMPTY;
			}
			
			public virtual string getColumnDisplayName()
			{
				return Res.getString(ResIDs.GANTRY_RESULTS_PANE_DISPLAY_COLUMN);
			}
			
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			
			public virtual IconInfo getIcon(object rowObject)
			{
				return null;
			}
			
			public virtual bool isBold(object rowObject)
			{
				return false;
			}
			public DisplayNameColumn(GantryResultModel enclosing_instance_ref)
			{
				model = enclosing_instance_ref;
			}
		} // End Class		
		
		// Class declaration
		public class DescriptionColumn : ITableColumn
		{
			private GantryResultModel model;
			
			public virtual string getDisplayValue(System.Object rowObject)
			{
				if (rowObject != null && rowObject is SearchResult)
					return ((SearchResult) rowObject).getDescription();
				else
					return EMPTY;
			}
			
			public virtual string getColumnDisplayName()
			{
				return Res.getString(ResIDs.GANTRY_RESULTS_PANE_DESCRIPTION_COLUMN);
			}
			
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			
			public virtual IconInfo getIcon(object rowObject)
			{
				return null;
			}
			
			public virtual bool isBold(object rowObject)
			{
				return false;
			}
			public DescriptionColumn(GantryResultModel enclosing_instance_ref)
			{
				model = enclosing_instance_ref;
			}
		} // End Class		
		
		// Class declaration
		public class ProjectColumn : ITableColumn
		{
			private GantryResultModel model;
			
			public virtual string getDisplayValue(System.Object rowObject)
			{
				// Reads the result's "Project Name" property. If the property is missing this
				// gives null, not the empty string.
				if (rowObject != null && rowObject is SearchResult)
					return model.getPropertyValue((SearchResult) rowObject, "Project Name");
				else
					return EMPTY;
			}
			
			public virtual string getColumnDisplayName()
			{
				return "Project";
			}
			
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			
			public virtual IconInfo getIcon(object rowObject)
			{
				return null;
			}
			
			public virtual bool isBold(object rowObject)
			{
				return false;
			}
			public ProjectColumn(GantryResultModel enclosing_instance_ref)
			{
				model = enclosing_instance_ref;
			}
		} // End Class		
		
		// Class declaration
		public class ViewColumn : ITableColumn
		{
			private GantryResultModel model;
			
			public virtual string getDisplayValue(System.Object rowObject)
			{
				// Reads the "View Name" property, with the same null result when it is missing.
				if (rowObject != null && rowObject is SearchResult)
					return model.getPropertyValue((SearchResult) rowObject, "View Name");
				else
					return EMPTY;
			}
			
			public virtual string getColumnDisplayName()
			{
				return "View";
			}
			
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			
			public virtual IconInfo getIcon(object rowObject)
			{
				return null;
			}
			
			public virtual bool isBold(object rowObject)
			{
				return false;
			}

			public ViewColumn(GantryResultModel enclosing_instance_ref)
			{
				model = enclosing_instance_ref;
			}
		} // End Class		
		
		// Class declaration
		public class ScoreColumn : ITableColumn
		{
			private GantryResultModel model;
			
			public virtual string getDisplayValue(System.Object rowObject)
			{
				// The score is formatted by GantryUtils.formatScore.
				if (rowObject != null && rowObject is SearchResult)
					return GantryUtils.formatScore(((SearchResult) rowObject).getScore());
				else
					return EMPTY;
			}
			
			public virtual string getColumnDisplayName()
			{
				return Res.getString(ResIDs.GANTRY_RESULTS_PANE_SCORE_COLUMN);
			}
			
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			
			public virtual IconInfo getIcon(object rowObject)
			{
				return null;
			}
			
			public virtual bool isBold(object rowObject)
			{
				return false;
			}
			public ScoreColumn(GantryResultModel enclosing_instance_ref)
			{
				model = enclosing_instance_ref;
			}
		} // End Class		
	}
}
