/*
 * Wraps a service response into a hit count plus an array of SearchResult objects, each built from
 * one result bean.
 */
using System;
using com.ms.vjsharp.cor;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.lang;
using com.elrevia.gantry.wsclient.fulltext;

namespace com.elrevia.gantry
{
	public class SearchResults : Object
	{
		virtual public int getTotalHits()
		{
			return m_totalHits;
		}
		virtual public SearchResult[] getResults()
		{
			return (SearchResult[]) m_results;
		}
		/// <summary>
		/// totalHits is copied from the response, not counted from the array, so it need not equal
		/// getResults().Length. A null or empty result array leaves a zero-length array, never
		/// null.
		/// </summary>
		public SearchResults(com.elrevia.gantry.wsclient.fulltext.SearchResultsBean results)
		{
			m_totalHits = 0;
			m_results = new SearchResult[0];
			
			m_totalHits = results.totalHits;
			SearchResultBean[] beans = results.results;
			if (beans != null && beans.Length > 0)
			{
				m_results = new SearchResult[beans.Length];
				for (int i = 0; i < beans.Length; i++)
					m_results[i] = new SearchResult(beans[i]);
			}
		}
		private int m_totalHits;
		private SearchResult[] m_results;
	}
}
