using System;
namespace com.elrevia.tormelin.gui.model
{
	using Catalog = com.tormelin.Catalog;
	using com.tormelin;
	using Audit = com.tormelin.Audit;
	using Filter = com.tormelin.Filter;
	using Item = com.tormelin.Item;
	using ObjectProperty = com.tormelin.ObjectProperty;
	using Property = com.tormelin.Property;
	using PropertyCollection = com.tormelin.PropertyCollection;
	using Query = com.tormelin.Query;
	using Server = com.tormelin.Server;
	using Type = com.tormelin.Type;
	using View = com.tormelin.View;
	using ViewMember = com.tormelin.ViewMember;
	using ViewMemberCollection = com.tormelin.ViewMemberCollection;
	using com.elrevia.tormelin.gui.util;
	using com.tormelin.util;
	
	public partial class ItemsManager
	{
		private static System.String FILE_TYPE = "Status";
		private ItemsManagerContext m_context;
		private ViewMemberList m_items;

		public ItemsManager()
		{
			m_context = null;
			m_items = new ViewMemberList();
		}
		
		public virtual IViewMembers getItems()
		{
			return m_items;
		}
		
		/// <summary>
		/// Drops entries of the current list that appear in the given collection. Items already on
		/// the server match by ID, and new local files match by full path name. An empty collection
		/// returns at once.
		/// </summary>
		public virtual void  removeItems(IViewMembers remove)
		{
			if (remove.size() == 0)
				return ;
			
			// Walks backwards so that removeAt(i) does not shift the indexes still to be visited.
			for (int i = m_items.size() - 1; i >= 0; --i)
			{
				ViewMember item = m_items.getAt(i);
				if (!item.isNew())
				{
					if (remove.find(item.getID()) != null)
						m_items.removeAt(i);
				}
				else if (item is File)
				{
					File file = (File) item;
					
					// see if we are in the remove list via filename
					for (int ii = 0; ii < remove.size(); ii++)
					{
						ViewMember rm = null;
						if (((rm = remove.getAt(ii)) is File) && ((File) rm).getFullName().Equals(file.getFullName()))
						{
							// if file is really on the disk, leave it in the
							// local items list
							System.IO.FileInfo f = new System.IO.FileInfo(file.getFullName());
							// A new file that still exists on disk stays in the list even when
							// asked to remove it, because it is still an untracked local file.
							if (!f.Exists)
								m_items.removeAt(i);
							// Only the first name match matters, so stop scanning the remove list.
							break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Rebuilds the item list from the context. A null context, or one without a folder or
		/// type, leaves an empty list. A copy of the context is kept so that later calls to
		/// getQuery and refreshProperties see the settings in force when the list was built.
		/// </summary>
		public virtual void  setContext(ItemsManagerContext context)
		{
			if (context == null || context.getFolder() == null || context.getType() == null)
			{
				m_items = new ViewMemberList();
			}
			else
			{
				// extract context data
				Folder folder = context.getFolder();
				IFolderTreeModel model = context.getFolderTreeModel();
				
				// is this folder part of a full recursive scope; this requires the
				// all items to be refreshed, since doing a refreshItems(type, props,
				// 0) will only refresh the top folder folder...
				bool fullScope = context.getFullScope();
				bool includeNIVFolders = context.getIncludeNIVFolders();
				
				
				// get query from filter and grab the items, then start the
				// gathering of server items
				Query query = null;
				Type type = context.getType();
				Filter filter = context.getFilter();
				
				Property[] extraProperties = context.getExtraProperties();
				
				query = getQuery(type, filter);
				Filter.Grouping[] groupings = (filter != null) ? filter.getGroupings() : null;
				bool tree = (context.getViewType() == 1);
				Property[] props = getPopulateProps(filter, query, type, extraProperties, tree);
				
				// Calling refreshItems() will cause an items window refresh up on
				// the server which can be long. We only do this when
				// necessary.  If the context is setting this then we don't because
				// it is done elsewhere.
				bool skipRefreshItems = context.getSkipRefreshItems();
				if (skipRefreshItems)
				{
					// The skip flag applies to one call only. It is reset on the caller's context
					// before use, so the next setContext refreshes again.
					context.setSkipRefreshItems(false);
				}
				// New folders have nothing on the server to refresh, and folder lists come from
				// the tree model instead of refreshItems.
				if (folder != null && !folder.isNew() && !SDKTypeUtils.isFolder(type) && !skipRefreshItems)
				{
					// A depth of -1 refreshes the whole subtree for a full scope, and 0 refreshes
					// only this folder.
					folder.refreshItems((Item.Type) type, new PropertyCollection(props), (fullScope) ? - 1 : 0);
				}
				
				ViewMemberList items = new ViewMemberList();
				
				// gather the view member items
				gather(folder, model, fullScope, includeNIVFolders, type, filter, query, items, props);
				
				// charge catalog for owned objects, by type
				chargeCatalog(items, props, type);
				
				// remember for the next time around
				m_items = items;
			}
			// The copy does not carry extra properties or the skip flag. See the copy constructor.
			m_context = (context != null) ? new ItemsManagerContext(context) : null;
		}
		
		public virtual Query getQuery()
		{
			ItemsManagerContext context = m_context;
			if (context != null)
				return getQuery(context.getType(), context.getFilter());
			
			return null;
		}
		
		/// <summary>
		/// Matches the filter's query by ID against the type's query list. It returns null when
		/// there is no filter, no type, or no match. A filter without a query uses -1 as the ID,
		/// which matches nothing.
		/// </summary>
		private static Query getQuery(Type type, Filter filter)
		{
			Query query = null;
			if (filter != null && type != null)
			{
				int queryID = (filter.getQuery() != null) ? filter.getQuery().getID() : - 1;
				Query[] qs = type.getQueries();
				if (qs != null)
				{
					for (int i = 0; i < qs.Length; i++)
					{
						if (qs[i].getID() == queryID)
						{
							query = qs[i];
							break;
						}
					}
				}
			}
			return query;
		}
		
		/// <summary>
		/// Adds the items of folder f, and of its subfolders when recurse is set, to result.
		/// Invisible folders are skipped along with their whole subtree, since the recursion below
		/// never runs for them.
		/// </summary>
		private static void  gather(Folder f, IFolderTreeModel model, bool recurse, bool includeNIVFolders, Type type, Filter filter, Query query, ViewMemberList result, Property[] props)
		{
			if (!f.getUserVisible())
				return ;
			
			// obtain server items
			Item[] items = null;
			if (type is com.tormelin.Folder.Type)
				items = model.getChildren(f, includeNIVFolders);
			else
				items = getFolderItems(f, type);
			
			// add server items to gather
			PropertyCollection populatedProps = new PropertyCollection(props);
			for (int i = 0; i < items.Length; i++)
			{
				Item item = items[i];
				// A LOCAL-only filter suppresses every server item. Only untracked local files are
				// added then.
				if (showServer(filter))
				{
					// Need to ask item if these props are populated because passing in
					// props doesn't force item to check for
					if (((ViewMember) item).getCache().isPopulated(populatedProps))
					{
						// A null query accepts every item whose properties are populated.
						if (query == null || query.evaluate(null, (ViewMember) item))
							result.add(item);
					}
				}
			}

			// add local if not new or includeNIVFolders (e.g. stand-alone StudioSCC)
			if (showLocal(filter) && type is com.tormelin.File.Type)
				if (!f.isNew() || includeNIVFolders)
					addLocalFiles(f, result, query);
			
			// recurse into child folders...
			if (recurse)
			{
				Folder[] children = model.getChildren(f, includeNIVFolders);
				for (int i = 0; i < children.Length; i++)
				{
					gather(children[i], model, recurse, includeNIVFolders, type, filter, query, result, props);
				}
			}
		}
		
		/// <summary>
		/// Adds files that are on disk in the folder's working path but not on the server, as new
		/// unsaved File items. A path that cannot be made into a DirectoryInfo adds nothing.
		/// </summary>
		private static void  addLocalFiles(Folder folder, ViewMemberList result, Query query)
		{
			System.IO.DirectoryInfo folderFile = null;
			try
			{
				folderFile = new System.IO.DirectoryInfo(folder.getPath());
			}
			catch (System.Exception)
			{
				return ;
			}
			
			Item.Type fileType = (Item.Type) folder.getServer().getTypes().find("File");
			if (folderFile.Exists)
			{
				// obtain our file array...
				Hashtable nameMap = new Hashtable(50);
				Item[] files = getFolderItems(folder, folder.getServer().getTypes().FILE);
				for (int i = 0; i < files.Length; i++)
				{
					System.String name = files[i].getStringValue(((TypedResource) files[i]).getType().getProperties().find("Name"));
					System.IO.FileInfo file = new System.IO.FileInfo(System.IO.Path.Combine(folderFile.FullName, name));
					if (file.Exists)
					{
						try
						{
							// The on-disk spelling of the name is used for the lookup table, so
							// later comparisons with cached names use the same case as the disk
							// listing. If the listing finds nothing, the server name is kept.
							System.IO.FileInfo[] canonicalFiles = folderFile.GetFiles(file.Name);
							System.IO.FileInfo canonicalFile = (canonicalFiles.Length > 0) ? canonicalFiles[0] : file;
							name = canonicalFile.Name;
							// Holds only server files that currently exist on disk. Server files
							// missing locally cannot suppress anything anyway.
							nameMap.put(name, name);
						}
						catch (System.IO.IOException)
						{
						}
					}
				}
				
				// read cached file names
				System.String[] cachedNames = LocalFileCache.getCachedLocalFileNames(new java.io.File(folderFile.FullName));
				
				// Use the fast attributes stuff in the com.tormelin.util.Platform
				// package now, which is available in native and Java implementations.
				System.Collections.ArrayList localFilesNotOnServer = new System.Collections.ArrayList();
				// Attributes are loaded for all names in one batch call rather than one file at a
				// time.
				FileAccess.Attributes[] atts = new FileAccess.Attributes[cachedNames.Length];
				System.String fullPathPrefix = folderFile.FullName + Platform.getFilePathDelimiter();
				for (int i = 0; i < cachedNames.Length; i++)
				{
					atts[i] = new FileAccess.Attributes();
					atts[i].fileName = fullPathPrefix + cachedNames[i];
				}
				Platform.loadFileAttributes(atts);
				for (int i = 0; i < cachedNames.Length; i++)
				{
					System.String name = cachedNames[i];
					
					// remove directories
					if (atts[i].isDirectory)
						continue;
					
					// remove explicitly excluded files
					if (folder.isExcluded(name))
						continue;
					
					// remove files already on server
					if (nameMap.get(name) != null)
						continue;
					
					localFilesNotOnServer.Add(name);
				}
				
				// remaining filenames are now local files
				System.Collections.IEnumerator names = localFilesNotOnServer.GetEnumerator();
				while (names.MoveNext())
				{
					System.String name = names.Current.ToString();
					// Each untracked name becomes an unsaved File created in this folder, so
					// isNew() is true. removeItems relies on this to match these files by path.
					File file = (File) fileType.createItem(folder);
					file.setName(name);
					if (query == null || query.evaluate(null, (ViewMember) file))
					{
						result.add(file);
					}
				}
			}
		}
		
		private static bool showLocal(Filter filter)
		{
			return (filter == null || filter.getContext() == Filter.Context.LOCAL || filter.getContext() == Filter.Context.BOTH);
		}
		
		private static bool showServer(Filter filter)
		{
			return (filter == null || filter.getContext() != Filter.Context.LOCAL);
		}
		
		// Returns a Property[] of populate props based on the view, type,
		// extraProperties, tree and Filter.
		public static Property[] getPopulateProps(Filter filter, Query query, Type type, Property[] extraProperties, bool tree)
		{
			// get view member and its props
			Hashtable table = new Hashtable();
			
			// if tree view these are required to build the item tree...
			if (tree)
			{
				// add ID/parent/created user sorted props for groupings
				cacheProp(table, type, "ID");
				// Tree mode needs ID, parent ID and creation data so that ItemTreeModel can link
				// and sort nodes.
				cacheProp(table, type, type.getPrimaryDescriptor().getName());
				cacheProp(table, type, SDKTypeUtils.getParentIDProperyName(type));
				cacheProp(table, type, "CreatedUserID");
				cacheProp(table, type, "CreatedTime");
				
				if (SDKTypeUtils.isTopic(type))
				{
					cacheProp(table, type, "ID");
					cacheProp(table, type, "Title");
				}
				else if (SDKTypeUtils.isTask(type))
				{
					cacheProp(table, type, "StTaskName");
					cacheProp(table, type, "StTaskOrigin");
					cacheProp(table, type, "StTaskResponsibility");
				}
				else if (SDKTypeUtils.isRequirement(type))
				{
					cacheProp(table, type, "Name");
				}
			}
			
			// add read status required for unread class
			if (type.getProperties().find("ReadStatus") != null)
				cacheProp(table, type, "ReadStatus");
			
			// required for file display(s)
			if (type is com.tormelin.File.Type)
			{
				cacheProp(table, type, "Charset");
				cacheProp(table, type, "RootObjectID");
				cacheProp(table, type, "ContentVersion");
				cacheProp(table, type, "ID");
				cacheProp(table, type, "RevisionNumber");
				cacheProp(table, type, "DotNotation");
				cacheProp(table, type, "Name");
				cacheProp(table, type, FILE_TYPE);
				cacheProp(table, type, "MD5");
				cacheProp(table, type, "ExclusiveLocker");
				cacheProp(table, type, "NonExclusiveLockers");
				cacheProp(table, type, "Executable");
				cacheProp(table, type, "ModifiedTime");
				cacheProp(table, type, "EOL"); // Fix DR: TPRD-3807-0-QK2
			}
			
			// if we have one get the column properties from it
			if (query != null)
			{
				PropertyCollection queryProps = query.getProperties();
				System.Collections.ICollection temp = (System.Collections.ICollection) queryProps.toArray(new Property[0]);
				foreach (Property queryProp in new System.Collections.ArrayList(temp))
				{
					// Adds the properties the query evaluates, so that gather's isPopulated check
					// can pass and evaluate() can run on cached data.
					table.put(queryProp.getName(), queryProp);
				}
			}
			
			// add columns
			if (filter != null)
			{
				Filter.Column[] columns = filter.getColumns();
				if (columns != null)
				{
					for (int i = 0; i < columns.Length; i++)
					{
						// Columns and groupings are looked up by property ID on this type. A
						// column whose property is not on the type gives a null p here.
						Property p = type.getProperties().find(columns[i].getProperty().getID());
						if (p != null)
							table.put(p.getName(), p);
					}
				}
				
				// add groupings
				Filter.Grouping[] groupings = filter.getGroupings();
				if (groupings != null)
				{
					for (int i = 0; i < groupings.Length; i++)
					{
						Property p = type.getProperties().find(groupings[i].getProperty().getID());
						if (p != null)
							table.put(p.getName(), p);
					}
				}
			}
			
			// add extra properties
			if (extraProperties != null)
			{
				for (int i = 0; i < extraProperties.Length; i++)
				{
					Property p = extraProperties[i];
					table.put(p.getName(), p);
				}
			}
			
			// return all props
			Property[] temp2 = new Property[table.size()];
			java.util.Enumeration e = table.elements();
			int ii = 0;
			while (e.hasMoreElements())
				temp2[ii++] = ((Property) (System.Object) e.nextElement());
			return (Property[]) Property.resolveAllDependencies(new PropertyCollection(temp2)).toArray(new Property[0]);
		}
		
		// cache a property by name
		private static void  cacheProp(Hashtable table, Type type, System.String pname)
		{
			Property prop = type.getProperties().find(pname);
			// The name must exist on the type, because a null result fails on prop.getName().
			table.put(prop.getName(), prop);
		}
		
		// Performs catalog commands taking from given items by their props given
		// type.
		public static void  chargeCatalog(IViewMembers viewMembers, Property[] props, Type type)
		{
			bool isMPXEnabled = type.getServer().isMPXEnabled();
			
			// Map<Catalog, Set<Integer>>
			System.Collections.Hashtable map = new System.Collections.Hashtable();
			System.Collections.ArrayList itemsToRemove = new System.Collections.ArrayList();
			
			// Charge catalog
			// This is the fast way to charge the catalog cache with all of the
			// corresponding ids.
			Property[] allProps = (Property[]) Property.resolveAllDependencies(new PropertyCollection(props)).toArray(new Property[0]);
			
			// Browse current properties in presentation and try to find any Property
			// related to an Object type.
			// Collect ids to put into catalog
			foreach (Property prop in allProps)
			{
				// Object properties are skipped when MPX is enabled, and no catalog refresh is
				// made in that case.
				if (prop is ObjectProperty && !isMPXEnabled)
				{
					// Handles all Object like properties like "ID" "Parent" "Owner"
					updateObjectPropertyItemsInCatalogCache(viewMembers, map, prop);
				}
				else if (SDKTypeUtils.isAudit(type))
				{
					// It's an AuditRecord we handle Audit like properties like "Item"
					// "Item 2" & "Item 3"
					System.String auditProperty = prop.getName();
					updateAuditPropertyItemsInCatalog(viewMembers, map, itemsToRemove, auditProperty, isMPXEnabled);
				}
			}
			
			// Removes the items collected for removal while handling audit
			// properties.
			removeItemsFromViewMembers(viewMembers, itemsToRemove);
			
			// One refreshIDs call is made per catalog instead of one per item.
			if (!isMPXEnabled)
			{
				// minimize the calls to the server
				refreshCatalogs(map);
			}
		}
		
		private static void  updateObjectPropertyItemsInCatalogCache(IViewMembers items, System.Collections.Hashtable map, Property p)
		{
			int len = items.size();
			
			ObjectProperty op = (ObjectProperty) p;
			for (int i = 0; i < len; i++)
			{
				ViewMember item = items.getAt(i);
				cacheCatalogID(map, item, op.getTypeOfValue(), p.getName());
			}
		}
		
		// This method initially created because Audit Records items do not like
		// they reflect the current state of the system like:
		// And Item is not necessarily the same type as item
		// The "ObjectID" property contains the id mapping to actual item catalog
		// The "ClassType" property figures out the actual class type for
		// catalog
		// sorting
		// From TormeLin SDK Developer Guide: ObjectID2 - This is the catalog based
		// id
		// of the "Item 2" class type. ClassType2 - A string that indicates the
		// type
		// of the Item 2 (BugRecord, Task, etc.).
		// From TormeLin SDK Developer Guide: ObjectID - This is the catalog based
		// id
		// of the "Item" class type. ClassType - A string that indicates the type
		// of
		// the Item (BugRecord, Task, etc.).
		private static void  updateAuditPropertyItemsInCatalog(IViewMembers items, System.Collections.Hashtable map, System.Collections.ArrayList itemsToRemove, System.String propertyName, bool mpxEnabled)
		{
			int len = items.size();
			for (int i = 0; i < len; i++)
			{
				ViewMember item = items.getAt(i);
				updateAuditPropertyItemInCatalog(item, map, itemsToRemove, mpxEnabled, propertyName);
			}
		}

		/// <summary>
		/// Queues the catalog ID of the item an audit record's "Item", "Item 2" or "Item 3"
		/// property refers to. Records about items of restricted types are collected for removal,
		/// and nothing is queued when MPX is enabled.
		/// </summary>
		private static void  updateAuditPropertyItemInCatalog(ViewMember item, System.Collections.Hashtable map, System.Collections.ArrayList itemsToRemove, bool mpxEnabled, System.String propertyName)
		{
			System.String objectIdPropertyName = getAuditObjectIdPropertyName(propertyName);
			if (objectIdPropertyName.Length == 0 || !(item is Audit))
				return ;
			System.String className = getAuditItemClassName((Audit) item, propertyName);
			if (SDKTypeUtils.isRestrictedType(className))
			{
				if (!itemsToRemove.Contains(item))
					itemsToRemove.Add(item);
				return ;
			}
			if (!mpxEnabled)
				collectCacheInfo(map, item, className, objectIdPropertyName);
		}

		private static System.String getAuditItemClassName(Audit item, System.String propertyName)
		{
			System.String className = "";
			if ("Item".Equals(propertyName))
				className = item.getItemClass1Name();
			else if ("Item 2".Equals(propertyName))
				className = item.getItemClass2Name();
			else if ("Item 3".Equals(propertyName))
				className = item.getItemClass3Name();
			return className;
		}

		private static System.String getAuditObjectIdPropertyName(System.String propertyName)
		{
			System.String objectIdPropertyName = "";
			if ("Item".Equals(propertyName))
				objectIdPropertyName = "ObjectID";
			else if ("Item 2".Equals(propertyName))
				objectIdPropertyName = "ObjectID2";
			else if ("Item 3".Equals(propertyName))
				objectIdPropertyName = "ObjectID3";
			return objectIdPropertyName;
		}

		// For each catalog in the map we refresh the catalog for the set of
		// catalog ids
		// Map<Catalog, Set<Integer>>
		private static void  refreshCatalogs(System.Collections.Hashtable map)
		{
			System.Collections.IEnumerator it = map.Keys.GetEnumerator();
			while (it.MoveNext())
			{
				Catalog catalog = (Catalog) it.Current;
				// Each value is the ID set built by cacheCatalogID for that catalog.
				System.Collections.Generic.ISet<System.Int32> idSet = (System.Collections.Generic.ISet<System.Int32>) map[catalog];
				int[] ids = new int[idSet.Count];
				System.Collections.Generic.IEnumerator<System.Int32> i = idSet.GetEnumerator();
				for (int j = 0; i.MoveNext(); j++)
				{
					ids[j] = i.Current;
				}
				catalog.refreshIDs(ids);
			}
		}

		/// <summary>
		/// Resolves the audit's referenced class name to a server type. Unknown names add nothing.
		/// </summary>
		private static void  collectCacheInfo(System.Collections.IDictionary map, ViewMember audit, System.String classTypeName, System.String objProp)
		{
			Type itemType = ((TypedResource) audit).getServer().getTypes().find(classTypeName);
			if (itemType == null)
				return ;
			cacheCatalogID(map, audit, itemType, objProp);
		}

		private static void  removeItemsFromViewMembers(IViewMembers items, System.Collections.ArrayList itemsToRemove)
		{
			// Removal happens only when the collection is a ViewMemberList. Other IViewMembers are
			// left unchanged.
			if (items is ViewMemberList)
			{
				ViewMemberList list = (ViewMemberList) items;
				for (int i = 0; i < itemsToRemove.Count; i++)
				{
					list.remove(itemsToRemove[i]);
				}
			}
		}
		
		// put given item in catalog cache via property value
		private static void  cacheCatalogID(System.Collections.IDictionary map, ViewMember item, Type type, System.String valProp)
		{
			// An ID of -1, or any failure to read the property, means there is no reference to
			// cache.
			if (type == null)
				return ;
			
			// Cache ID by getting the property and its value...
			int id = - 1;
			try
			{
				id = item.getIntegerValue(((TypedResource) item).getType().getProperties().find(valProp));
			}
			catch (System.Exception)
			{
				id = - 1;
			}
			
			// no id ?
			if (id == - 1)
				return ;
			
			if (type != null)
			{
				Catalog catalog = type.getCatalog();
				System.Collections.Generic.ISet<System.Int32> ids = (System.Collections.Generic.ISet<System.Int32>) map[catalog];
				if (ids == null)
				{
					ids = new System.Collections.Generic.HashSet<System.Int32>();
					// A HashSet keeps duplicate IDs across items from being fetched twice.
					map[catalog] = ids;
				}
				ids.Add(id);
			}
		}
		
		// Re-gathers items by using already memeber items and their props.
		public virtual void  refreshProperties(IViewMembers items)
		{
			if (items == null || items.size() == 0)
				return ;
			
			// force a populate
			IViewMembers valid = items.getValid(false);
			int size = valid.size();
			for (int i = size - 1; i >= 0; --i)
			{
				ViewMember item = valid.getAt(i);
				item.getCache().discard();
			}
			
			if (valid.size() > 0)
			{
				Property[] props = getPopulateProps(m_context);
				valid.populate(props);
			}
		}
		
		public static Property[] getPopulateProps(ItemsManagerContext context)
		{
			Type type = context.getType();
			Filter filter = context.getFilter();
			Property[] extraProperties = context.getExtraProperties();
			Query query = getQuery(context.getType(), filter);
			bool tree = (context.getViewType() == 1);
			return getPopulateProps(filter, query, type, extraProperties, tree);
		}
		
		// Obtains item's value by the given folder and type. If folder is new will
		// return Size = 0 array of items..
		public static Item[] getFolderItems(Folder f, Type type)
		{
			if (f.isNew())
				return new Item[0];

			ViewMemberCollection temp = f.getItems((Item.Type) type);
			return (Item[]) temp.toArray(new Item[temp.size()]);
		}
	}
}
