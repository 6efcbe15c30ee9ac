/*
 * Holds the settings of one search: the query, a tip-revisions flag, the page size, lists of
 * containers and types without duplicates, and a server, project and view scope. GantryResultModel
 * reads the page size and the search string from it when it pages through results. Equals compares
 * the query, the flag, the page size and both lists in order, but not the scope fields.
 */
using System;

namespace com.elrevia.gantry.gui.model
{
	public class GantrySearchContext
	{
		// Constants section
		private static string EMPTY;
		
		// Fields
		private string m_query;
		private java.util.Vector m_containerIDs;
		private java.util.Vector m_typeIDs;
		private bool m_isTipRevOnly;
		private int m_pageSize;
		
		private string m_projName;
		private string m_viewName;

		private string m_serverGUID;
		
		// Constructors
		public GantrySearchContext()
		{
			m_query = null;
			m_isTipRevOnly = false;
			// The paging code in GantryResultModel divides by this value, so it must be positive.
			m_pageSize = 25;
			m_projName = null;
			m_viewName = null;
			m_serverGUID = null;
			m_containerIDs = new java.util.Vector();
			m_typeIDs = new java.util.Vector();
		}
		
		// Methods
		public virtual void  setSearchString(string query)
		{
			m_query = query;
		}
		
		public virtual string getSearchString()
		{
			return m_query;
		}
		
		public virtual void  setTipRevisionsOnly(bool tipsOnly)
		{
			m_isTipRevOnly = tipsOnly;
		}
		
		public virtual bool isTipRevisionsOnly()
		{
			return m_isTipRevOnly;
		}
		
		public virtual void  setPageSize(int size)
		{
			m_pageSize = size;
		}
		
		public virtual int getPageSize()
		{
			return m_pageSize;
		}
		
		public virtual void  addContainer(GantryContainerContext container)
		{
			// contains uses Equals, so a container equal to one already in the list is ignored,
			// and null is ignored too.
			if (container != null && !m_containerIDs.contains(container))
				m_containerIDs.addElement(container);
		}
		
		public virtual GantryContainerContext[] getContainers()
		{
			int arraySize = m_containerIDs.size();
			GantryContainerContext[] temp = new GantryContainerContext[arraySize];
			// copyInto fills a new array, so changes a caller makes to it do not touch the
			// context.
			m_containerIDs.copyInto(temp);
			
			return temp;
		}
		
		public virtual void  removeContainer(GantryContainerContext container)
		{
			if (container != null && m_containerIDs.contains(container))
				m_containerIDs.removeElement(container);
		}
		
		public virtual void  addType(GantryTypeContext type)
		{
			// Types follow the same rules as containers: null and duplicates are ignored.
			if (type != null && !m_typeIDs.contains(type))
				m_typeIDs.addElement(type);
		}
		
		public virtual GantryTypeContext[] getTypes()
		{
			int arraySize = m_typeIDs.size();
			GantryTypeContext[] temp = new GantryTypeContext[arraySize];
			m_typeIDs.copyInto(temp);
			
			return temp;
		}
		
		public virtual void  removeType(GantryTypeContext type)
		{
			if (type != null && m_typeIDs.contains(type))
				m_typeIDs.removeElement(type);
		}

		/// <summary>
		/// These scope values are not part of Equals.
		/// </summary>
		public virtual void setSTScope(System.String guid, System.String proj, System.String view)
		{
			m_serverGUID = guid;
			m_projName = proj;
			m_viewName = view;

		}

		public virtual System.String getSTServerGUID()
		{
			return m_serverGUID;
		}

		public virtual System.String getSTProjectName()
		{
			return m_projName;
		}

		public virtual System.String getSTViewName()
		{
			return m_viewName;
		}

		public  override bool Equals(Object b) 
		{
			if (b != null && b is GantrySearchContext)
			{
				GantrySearchContext gc = (GantrySearchContext)b;
				// Two null queries count as equal. A null query and a non-null query do not.
				if ((getSearchString()==null && gc.getSearchString()==null)||
					(getSearchString()!=null && gc.getSearchString()!=null && getSearchString().Equals(gc.getSearchString())))
				{
					if (isTipRevisionsOnly()==gc.isTipRevisionsOnly() &&
						getPageSize()==gc.getPageSize() &&
						isArrayEquals(getContainers(), gc.getContainers()) &&
						isArrayEquals(getTypes(), gc.getTypes()))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Two null arrays are equal. Otherwise the arrays must have the same length and be equal
		/// item by item.
		/// </summary>
		private bool isArrayEquals(Object[] a, Object[] b) {
			if (a==null && b==null){
				return true;
			}
			if (a!=null && b!=null && a.Length==b.Length) {
				for (int i=0;i<a.Length;i++) {
					if (!(a[i].Equals(b[i]))) {
						return false;
					}
				}
				return true;
			}
			return false;
		}

		public override String ToString() 
		{
			// Returns the query, which is null until setSearchString is called.
			return m_query;
		}
	} // End Class
}
