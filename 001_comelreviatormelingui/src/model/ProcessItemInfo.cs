/*
 * Presents process items of one type as table rows, in one of three lists: items linked by traces
 * to a given set of view members, items assigned to the session user, or items permitted under a
 * root folder. initFromType or initFromFilter must run before any column method, because they
 * build the column array that those methods read. The three lists are built lazily on first access
 * and cached. setItems and setFolder drop every cache so that the next access rebuilds it. The
 * nested file column shows, for each linked row, the name of the member whose trace produced it.
 */
using System;
using System.Runtime.CompilerServices;
using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.view;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;

namespace com.elrevia.tormelin.gui.model
{
	[JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableModel;")]
	public class ProcessItemInfo : ITableModel
	{
		private const string EMPTY = "";

		private const string REQ_RESPONSIBLE_IDS = "ResponsibleIDs";

		private const string REQ_STATUS = "Status";

		private com.tormelin.Type m_type;

		private com.tormelin.Filter m_filter;

		/// <summary>
		/// Holds one entry under key Integer 0: a vector of member names whose positions match
		/// m_linkedItemsCopy.
		/// </summary>
		private Hashtable m_linkedInfo;

		private ViewMemberList m_linkedItems;

		/// <summary>
		/// Holds the same items in the same order as m_linkedItems. It is read by the file column
		/// for index lookups, while m_linkedItems is the list that gets populated with properties.
		/// </summary>
		private ViewMemberList m_linkedItemsCopy;

		private ViewMemberList m_permittedItems;

		private ViewMemberList m_assignedItems;

		private PropertyColumn m_fileColumn;

		private PropertyColumn[] m_columns;

		private bool m_islinked;

		private com.tormelin.Server m_server;

		private IViewMembers m_items;

		private bool m_assigned;

		/// <summary>
		/// Defaults to true in the constructor. When true, a folder item is permitted only if
		/// ProcessItem.getValidProcessItemStateNoDiscard accepts it for m_project.
		/// </summary>
		private bool m_restrictStatus;

		private com.tormelin.Folder m_rootFolder;

		private bool m_recurse;

		private com.tormelin.Project m_project;

		/// <summary>
		/// Does not clear the cache, so a permitted list that is already built keeps its old
		/// contents until setItems or setFolder clears it.
		/// </summary>
		public virtual void restrictStatus(bool restrictStatus)
		{
			m_restrictStatus = restrictStatus;
		}

		public virtual bool isRestrictStatus()
		{
			return m_restrictStatus;
		}

		/// <summary>
		/// Leaves m_columns null, so getColumns, getColumnCount and getTableColumn fail until
		/// initFromType or initFromFilter has run.
		/// </summary>
		public ProcessItemInfo(com.tormelin.Project project)
		{
			m_linkedItems = null;
			m_linkedItemsCopy = null;
			m_permittedItems = null;
			m_assignedItems = null;
			m_fileColumn = null;
			m_islinked = false;
			m_items = null;
			m_assigned = false;
			m_restrictStatus = true;
			m_rootFolder = null;
			m_recurse = false;
			m_project = project;
		}

		/// <summary>
		/// Builds a temporary server-context filter with every column at width 50. It takes the
		/// column order from the saved personal order if there is one, otherwise from the type's
		/// first filter, otherwise it uses only the primary descriptor property.
		/// </summary>
		public virtual void initFromType(com.tormelin.Type type)
		{
			com.tormelin.Filter filter = null;
			filter = new com.tormelin.Filter((com.tormelin.ViewMember.Type)type, Res.getString(ResIDs.FILTER_NAME_TEMPORARY), 
				com.tormelin.Filter.Context.SERVER, false);
			java.lang.Integer[] linkedItemListColumnOrder = ExtraPersonalOptions.getLinkedItemListColumnOrder(type);
			if (linkedItemListColumnOrder == null)
			{
				com.tormelin.Filter[] filters = type.getFilters();
				if (filters.Length > 0)
				{
					com.tormelin.Filter.Column[] columns = filters[0].getColumns();
					foreach (com.tormelin.Filter.Column column in columns)
					{
						filter.appendColumn(column.getProperty(), 50);
					}
				}
				else
				{
					// If no property is a primary descriptor, the filter has no columns and the
					// table shows no property columns.
					com.tormelin.Property[] array = (com.tormelin.Property[])type.getProperties().toArray(new com.tormelin.Property[0]);
					com.tormelin.Property primaryDescriptor = null;
					for (int j = 0; j < array.Length; j++)
					{
						if (array[j].isPrimaryDescriptor())
						{
							primaryDescriptor = array[j];
							break;
						}
					}
					if (primaryDescriptor != null)
					{
						filter.appendColumn(primaryDescriptor, 50);
					}
				}
			}
			else
			{
				for (int k = 0; k < linkedItemListColumnOrder.Length; k++)
				{
					// Saved ids that no longer resolve are skipped; for example, a saved order [3,
					// 7] where id 7 is gone yields only property 3.
					com.tormelin.Property property = type.getProperties().find(linkedItemListColumnOrder[k].intValue());
					if (property != null)
						filter.appendColumn(property, 50);
				}
			}
			initFromFilter(filter);
		}

		/// <summary>
		/// Also replaces the server and the file column, but does not clear the cached lists, which
		/// were populated with the previous column set.
		/// </summary>
		public virtual void initFromFilter(com.tormelin.Filter filter)
		{
			m_filter = filter;
			m_type = filter.getType();
			m_server = m_type.getServer();
			com.tormelin.Type type = m_server.getTypes().FILE;
			m_fileColumn = new ProcessItemInfo.LinkedFileColumn(this, type.getProperties().find("Name"));
			com.tormelin.Filter.Column[] columns = filter.getColumns();
			int num = columns.Length;
			m_columns = new PropertyColumn[num];
			for (int i = 0; i < columns.Length; i++)
			{
				// Looks each column up by id among m_type's own properties rather than reusing the
				// filter's property object.
				com.tormelin.Property property = m_type.getProperties().find(columns[i].getProperty().getID());
				m_columns[i] = new PropertyColumn(property);
			}
		}

		/// <summary>
		/// These members are the starting points for finding linked items.
		/// </summary>
		public virtual void setItems(IViewMembers items)
		{
			m_items = items;
			clearCache();
		}

		public virtual IViewMembers getItems()
		{
			return m_items;
		}

		public virtual bool isLinked()
		{
			return m_islinked;
		}

		public virtual void setLinked(bool linked)
		{
			m_islinked = linked;
		}

		public virtual com.tormelin.Type getProcessItemType()
		{
			return m_type;
		}

		public virtual com.tormelin.Filter getFilter()
		{
			return m_filter;
		}

		/// <summary>
		/// Shows everything in the view by recursing from its root folder.
		/// </summary>
		public virtual void setView(com.tormelin.View view)
		{
			setFolder(view.getRootFolder(), recurse: true);
		}

		public virtual void setFolder(com.tormelin.Folder root, bool recurse)
		{
			m_rootFolder = root;
			m_recurse = recurse;
			clearCache();
		}

		/// <summary>
		/// In linked mode the file column is prepended; for example, 3 property columns give 4,
		/// with the file column at index 0. Otherwise the internal array itself is returned.
		/// </summary>
		public virtual ITableColumn[] getColumns()
		{
			if (!m_islinked)
			{
				return m_columns;
			}
			int num = m_columns.Length + 1;
			PropertyColumn[] array = new PropertyColumn[num];
			array[0] = m_fileColumn;
			for (int i = 1; i < array.Length; i++)
			{
				array[i] = m_columns[i - 1];
			}
			return array;
		}

		/// <summary>
		/// When the model is not linked or has no items, setupLinks returns without building
		/// anything, so this returns null and retries on every call.
		/// </summary>
		public virtual Hashtable getLinkedInfo()
		{
			if (m_linkedInfo == null)
			{
				setupLinks();
			}
			return m_linkedInfo;
		}

		public virtual ViewMemberList getLinkedItems()
		{
			if (m_linkedItems == null)
			{
				setupLinks();
			}
			return m_linkedItems;
		}

		public virtual ViewMemberList getPermittedItems()
		{
			if (m_permittedItems == null)
			{
				setupPermittedItems();
			}
			return m_permittedItems;
		}

		public virtual ViewMemberList getAssignedItems()
		{
			if (m_assignedItems == null)
			{
				setupAssignedItems();
			}
			return m_assignedItems;
		}

		/// <summary>
		/// Only the lazily built lists are dropped; the columns and the filter stay as they are.
		/// </summary>
		private void clearCache()
		{
			m_linkedItems = null;
			m_linkedItemsCopy = null;
			m_linkedInfo = null;
			m_assignedItems = null;
			m_permittedItems = null;
		}

		/// <summary>
		/// For each saved member it walks the traces returned by getTraces(true) and takes the far
		/// end of each one. It keeps only ends in the member's own view whose type name matches
		/// m_type, and resolves each to an item of that view.
		/// </summary>
		private void setupLinks()
		{
			if (!m_islinked || m_items == null)
			{
				return;
			}
			m_linkedItems = new ViewMemberList();
			m_linkedItemsCopy = new ViewMemberList();
			m_linkedInfo = new Hashtable();
			java.util.Vector vector = new java.util.Vector();
			for (int i = 0; i < m_items.size(); i++)
			{
				com.tormelin.ViewMember viewMember = m_items.getAt(i);
				// The name is read before the isNew check, but it is used only when an item is
				// added.
				string stringValue = viewMember.getStringValue(viewMember.getType().getProperties().find("Name"));
				if (viewMember.isNew())
				{
					continue;
				}
				com.tormelin.TraceCollection traces = viewMember.getTraces(true);
				com.tormelin.View view = viewMember.getView();
				for (int j = 0; j < traces.size(); j++)
				{
					com.tormelin.Trace trace = (com.tormelin.Trace)traces.get(j);
					com.tormelin.LinkValue linkValue = trace.getSource();
					// A trace may list this member as either its source or its target, so when the
					// source is the member itself the target is the far end.
					if (linkValue.getVMID() == viewMember.getVMID())
					{
						linkValue = trace.getTarget();
					}
					string uRL = linkValue.getURL();
					int viewID = SDKTypeUtils.getViewID(uRL);
					if (view.getID() == viewID)
					{
						string typeName = SDKTypeUtils.getTypeName(uRL);
						if (StringImpl.equals(typeName, m_type.getName()))
						{
							com.tormelin.Item item = view.findItem((com.tormelin.Item.Type)m_type, linkValue.getVMID());
							if (item != null && !isDuplicate(item.getID()))
							{
								// The two lists and the name vector grow together, so index i in
								// the copy matches entry i in the vector. An item already linked
								// is added only once, and the first entry's file name is shown.
								m_linkedItems.add(item);
								m_linkedItemsCopy.add(item);
								vector.addElement(stringValue);
							}
						}
					}
				}
			}
			// A single key holds the whole name vector; the file column reads it back under the
			// same key.
			m_linkedInfo.put(new java.lang.Integer(0), vector);
			// Only m_linkedItems is populated; the copy is used just for equality lookups.
			m_linkedItems.populate(getProperties());
		}

		/// <summary>
		/// Compares by item ID with a linear scan, so building n links costs up to n squared
		/// comparisons.
		/// </summary>
		private bool isDuplicate(int itemID)
		{
			for (int i = 0; i < m_linkedItems.size(); i++)
			{
				com.tormelin.ViewMember viewMember = m_linkedItems.getAt(i);
				if (itemID == viewMember.getID())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The list is created empty before the root check, so with no root folder it stays empty
		/// rather than null and is not rebuilt until the cache is cleared.
		/// </summary>
		private void setupPermittedItems()
		{
			m_permittedItems = new ViewMemberList();
			if (m_rootFolder != null)
			{
				int refreshRecurse = ((!m_recurse) ? 0 : (-1));
				// The refresh fetches the display properties plus ModifiedTime, and WorkRecCount
				// for tasks, and it runs only when the folder reports that a refresh is needed.
				com.tormelin.PropertyCollection propertyCollection = new com.tormelin.PropertyCollection(getProperties());
				propertyCollection.add(m_type.getProperties().find("ModifiedTime"));
				if (m_type is com.tormelin.Task.Type)
				{
					propertyCollection.add(m_type.getProperties().find("WorkRecCount"));
				}
				if (m_rootFolder.isRefreshItemsRequired((com.tormelin.Item.Type)m_type, propertyCollection, refreshRecurse))
				{
					m_rootFolder.refreshItems((com.tormelin.Item.Type)m_type, propertyCollection, refreshRecurse);
				}
				getPermittedFolderItems(m_rootFolder, m_recurse);
			}
		}

		/// <summary>
		/// Works depth first: a folder's own items are appended before those of its subfolders. A
		/// new folder is skipped together with everything below it.
		/// </summary>
		private void getPermittedFolderItems(com.tormelin.Folder rt, bool recurse)
		{
			if (rt.isNew())
			{
				return;
			}
			com.tormelin.ViewMemberCollection items = rt.getItems((com.tormelin.Item.Type)m_type);
			com.tormelin.Item[] array = (com.tormelin.Item[])items.toArray(new com.tormelin.Item[0]);
			for (int i = 0; i < array.Length; i++)
			{
				if (!m_restrictStatus || ProcessItem.getValidProcessItemStateNoDiscard(array[i], m_project))
				{
					m_permittedItems.add(array[i]);
				}
			}
			if (!recurse)
			{
				return;
			}
			com.tormelin.Folder[] subFolders = rt.getSubFolders();
			for (int j = 0; j < subFolders.Length; j++)
			{
				getPermittedFolderItems(subFolders[j], recurse);
			}
		}

		/// <summary>
		/// Filters the permitted list, building it first if needed, so the status restriction and
		/// folder scope apply here too.
		/// </summary>
		private void setupAssignedItems()
		{
			m_assignedItems = new ViewMemberList();
			if (m_permittedItems == null)
			{
				setupPermittedItems();
			}
			if (m_type is com.tormelin.Item.Type)
			{
				com.tormelin.Item.Type type = (com.tormelin.Item.Type)m_type;
				// Loads the assignable property for every permitted item in one pass before
				// isAssignedToMe reads it item by item.
				m_permittedItems.getCache().populate(new com.tormelin.PropertyCollection(type.getAssignableProperty()));
			}
			for (int i = 0; i < m_permittedItems.size(); i++)
			{
				com.tormelin.ViewMember item = m_permittedItems.getAt(i);
				if (isAssignedToMe(item))
				{
					m_assignedItems.add(item);
				}
			}
		}

		/// <summary>
		/// Compares the session user's ID with the item's assignable property. For types that have
		/// no such property, only custom components and restricted types are checked, by membership
		/// in NotificationIDs; for example, user 12 with NotificationIDs [5, 12] is assigned.
		/// </summary>
		private bool isAssignedToMe(com.tormelin.ViewMember item)
		{
			com.tormelin.Type type = item.getType();
			if (!(type is com.tormelin.Item.Type))
			{
				return false;
			}
			com.tormelin.Item.Type type2 = (com.tormelin.Item.Type)type;
			int id = m_server.getSession().getUser().getID();
			com.tormelin.Property assignableProperty = type2.getAssignableProperty();
			// When the assignable property exists, NotificationIDs is never consulted, even if the
			// ID does not match.
			if (assignableProperty != null)
			{
				int integerValue = item.getIntegerValue(assignableProperty);
				return id == integerValue;
			}
			if (SDKTypeUtils.isCustomComponent(type) || SDKTypeUtils.isRestrictedType(type))
			{
				int[] integerArrayValue = item.getIntegerArrayValue(type.getProperties().find("NotificationIDs"));
				for (int i = 0; i < integerArrayValue.Length; i++)
				{
					if (id == integerArrayValue[i])
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the column properties in column order, then the type's status property if it is
		/// not already a column, then ReadStatus if the type defines it. For example, change
		/// request columns [Name, Status] give [Name, Status, ReadStatus].
		/// </summary>
		private com.tormelin.Property[] getProperties()
		{
			java.util.Vector vector = new java.util.Vector();
			string text = "";
			if (m_type is com.tormelin.ChangeRequest.Type)
			{
				text = "Status";
			}
			else if (m_type is com.tormelin.Task.Type)
			{
				text = "StTaskStatus";
			}
			else if (m_type is com.tormelin.Requirement.Type)
			{
				text = "Status";
			}
			bool flag = false;
			for (int i = 0; i < m_columns.Length; i++)
			{
				com.tormelin.Property property = m_columns[i].getProperty();
				// The loop does not stop on a match, so every column property is still added.
				if (StringImpl.equals(property.getName(), text))
				{
					flag = true;
				}
				vector.addElement(property);
			}
			if (!flag && m_type.getProperties().find(text) != null)
			{
				vector.addElement(m_type.getProperties().find(text));
			}
			if (m_type.getProperties().find("ReadStatus") != null)
			{
				vector.addElement(m_type.getProperties().find("ReadStatus"));
			}
			int num = vector.size();
			com.tormelin.Property[] array = new com.tormelin.Property[num];
			vector.copyInto(array);
			return array;
		}

		public virtual void setAssigned(bool assigned)
		{
			m_assigned = assigned;
		}

		public virtual bool isAssigned()
		{
			return m_assigned;
		}

		/// <summary>
		/// Linked mode takes precedence over assigned mode, and the permitted list is the fallback.
		/// </summary>
		private ViewMemberList currentList()
		{
			if (m_islinked)
			{
				return getLinkedItems();
			}
			if (m_assigned)
			{
				return getAssignedItems();
			}
			return getPermittedItems();
		}

		/// <summary>
		/// Returns -1 when the item is missing or either argument is null. Each entry is cast to
		/// Item before the Equals comparison.
		/// </summary>
		private int itemIndex(com.tormelin.ViewMember item, ViewMemberList col)
		{
			if (item != null && col != null)
			{
				for (int i = 0; i < col.size(); i++)
				{
					com.tormelin.Item item2 = (com.tormelin.Item)col.getAt(i);
					if (item.Equals(item2))
					{
						return i;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns 0 in linked mode when the links could not be built, because getLinkedItems then
		/// returns null.
		/// </summary>
		public virtual int getRowCount()
		{
			ViewMemberList viewMemberList = currentList();
			if (viewMemberList == null)
			{
				return 0;
			}
			return viewMemberList.size();
		}

		public virtual int getColumnCount()
		{
			int num = m_columns.Length;
			if (m_islinked)
			{
				return num + 1;
			}
			return num;
		}

		/// <summary>
		/// In linked mode, column 0 is the file column and column n maps to m_columns[n - 1].
		/// </summary>
		public virtual ITableColumn getTableColumn(int col)
		{
			if (!m_islinked)
			{
				return m_columns[col];
			}
			if (col > 0)
			{
				return m_columns[col - 1];
			}
			return m_fileColumn;
		}

		/// <summary>
		/// Returns null for a row out of range instead of throwing.
		/// </summary>
		public virtual object getRowObject(int row)
		{
			ViewMemberList viewMemberList = currentList();
			if (viewMemberList != null && row >= 0 && row < viewMemberList.size())
			{
				return viewMemberList.getAt(row);
			}
			return null;
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227077)]
		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			// The shallow copy shares the original's lists, columns and caches.
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}

		[JavaFlags(32)]
		[Inner]
		public class LinkedFileColumn : PropertyColumn
		{
			[JavaFlags(32770)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			private ProcessItemInfo m_owner;

			/// <summary>
			/// For example, an item at index 2 of the copy list shows the third name in the vector.
			/// It returns an empty string when the model is not linked, when the item is not found,
			/// or when the links are not built, since a null copy list gives index -1.
			/// </summary>
			public override string getDisplayValue(object src)
			{
				if (src != null && src is com.tormelin.Item)
				{
					if (m_owner.m_islinked)
					{
						com.tormelin.ViewMember item = (com.tormelin.ViewMember)src;
						int num = m_owner.itemIndex(item, m_owner.m_linkedItemsCopy);
						if (num >= 0)
						{
							Hashtable linkedInfo = m_owner.getLinkedInfo();
							if (linkedInfo != null)
							{
								java.util.Vector vector = (java.util.Vector)linkedInfo.get(new java.lang.Integer(0));
								if (vector != null && num < vector.size())
								{
									return (string)vector.elementAt(num);
								}
							}
						}
					}
				}
				return "";
			}

			/// <summary>
			/// This column never shows an icon.
			/// </summary>
			public override IconInfo getIcon(object src)
			{
				return null;
			}

			public LinkedFileColumn(ProcessItemInfo owner, com.tormelin.Property property)
				: base(property)
			{
				m_owner = owner;
			}
		}
	}
}
