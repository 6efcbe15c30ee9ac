/*
 * Holds the settings that ItemsManager.setContext reads to gather items: folder, item type,
 * filter, view type, scope flags, folder tree model, per-type extra properties and a one-shot
 * skip-refresh flag. ItemsManager keeps its own copy made with the copy constructor.
 */
using System;
namespace com.elrevia.tormelin.gui.model
{
	using Property = com.tormelin.Property;
	using View = com.tormelin.View;
	using com.elrevia.tormelin.gui.util;
	using com.tormelin;
	
	public class ItemsManagerContext
	{
		private bool m_fullScope;
		private bool m_includeNIVFolders;
		private com.tormelin.Folder m_folder;
		private com.tormelin.Filter m_filter;
		private int m_viewType;
		private com.tormelin.Type m_type;
		private IFolderTreeModel m_folderModel;
		/// <summary>
		/// Keyed by type name, so extra properties set for one type are not returned once a
		/// different type is set.
		/// </summary>
		private System.Collections.Hashtable m_extraProperties;
		/// <summary>
		/// ItemsManager.setContext resets this to false on the context it is given after reading
		/// it, so setting it skips only the next server refresh.
		/// </summary>
		private bool m_skipRefreshItems;

		public ItemsManagerContext()
		{
			m_fullScope = false;
			m_includeNIVFolders = false;
			m_folder = null;
			m_filter = null;
			m_viewType = 0;
			m_type = null;
			m_folderModel = null;
			m_extraProperties = new System.Collections.Hashtable();
			m_skipRefreshItems = false;
		}
		
		/// <summary>
		/// Copies every setting except the extra properties and the skip flag, so a copy returns
		/// null from getExtraProperties until they are set on it again.
		/// </summary>
		public ItemsManagerContext(ItemsManagerContext source)
		{
			m_fullScope = false;
			m_includeNIVFolders = false;
			m_folder = null;
			m_filter = null;
			m_viewType = 0;
			m_type = null;
			m_folderModel = null;
			m_extraProperties = new System.Collections.Hashtable();
			m_skipRefreshItems = false;
			m_fullScope = source.m_fullScope;
			m_folder = source.m_folder;
			m_filter = source.m_filter;
			m_viewType = source.m_viewType;
			m_type = source.m_type;
			m_includeNIVFolders = source.m_includeNIVFolders;
			m_folderModel = source.m_folderModel;
		}
		
		public virtual bool getSkipRefreshItems()
		{
			return m_skipRefreshItems;
		}
		
		public virtual void  setSkipRefreshItems(bool skipRefreshItems)
		{
			this.m_skipRefreshItems = skipRefreshItems;
		}
		
		public virtual bool getFullScope()
		{
			return m_fullScope;
		}
		
		public virtual void  setFullScope(bool value)
		{
			m_fullScope = value;
		}
		
		public virtual Property[] getExtraProperties()
		{
			// Needs a type to be set first; with no type the name lookup fails, and a type with
			// nothing stored gives null.
			System.String type = m_type.getName();
			return (Property[]) m_extraProperties[type];
		}
		
		public virtual void  setExtraProperties(Property[] properties)
		{
			System.String type = m_type.getName();
			m_extraProperties[type] = properties;
		}
		
		public virtual bool getIncludeNIVFolders()
		{
			return m_includeNIVFolders;
		}
		
		public virtual void  setIncludeNIVFolders(bool value)
		{
			m_includeNIVFolders = value;
		}
		
		/// <summary>
		/// ItemsManager treats the value 1 as a tree view and then also loads the ID, parent and
		/// creation properties used to build the item tree.
		/// </summary>
		public virtual int getViewType()
		{
			return m_viewType;
		}
		
		public virtual void  setViewType(int value)
		{
			m_viewType = value;
		}
		
		public virtual com.tormelin.Type getType()
		{
			return m_type;
		}
		
		public virtual void  setType(com.tormelin.Type type)
		{
			m_type = type;
		}
		
		public virtual View getView()
		{
			return (m_folder != null) ? ((com.tormelin.ViewMember) m_folder).getView() : null;
		}
		
		public virtual Folder getFolder()
		{
			return m_folder;
		}
		
		public virtual void  setFolder(Folder folder)
		{
			m_folder = folder;
		}
		
		public virtual void  setFolderTreeModel(IFolderTreeModel model)
		{
			m_folderModel = model;
		}
		
		public virtual IFolderTreeModel getFolderTreeModel()
		{
			return m_folderModel;
		}
		
		public virtual Filter getFilter()
		{
			return m_filter;
		}
		
		public virtual void  setFilter(Filter filter)
		{
			m_filter = filter;
		}
	}
}
