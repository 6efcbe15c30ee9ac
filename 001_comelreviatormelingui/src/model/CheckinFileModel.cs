namespace com.elrevia.tormelin.gui.model
{
	using Hashtable = com.elrevia.tormelin.gui.util.Hashtable;
	
	/// <summary>
	/// Table of change requests linked to files being checked in: column 0 shows the file name, the
	/// remaining columns show change request properties.
	/// </summary>
	public class CheckinFileModel:ITableModel
	{
		
		private const System.String EMPTY = "";
		
		private com.tormelin.Type m_crType;
		private com.tormelin.Server m_server;
		private PropertyColumn[] m_columns;
		private PropertyColumn m_fileColumn;
		private IViewMembers m_items;
		
		/// <summary>The items that are not new files </summary>
		private ViewMemberList m_validItems;
		
		private Hashtable m_linkedInfo;
		
		/// <summary>The change requests linked to the valid items </summary>
		private ViewMemberList m_linkedItems;
		
		/// <summary>A copy of m_linkedItems that doesn't get lost when sorting </summary>
		private ViewMemberList m_linkedItemsCopy;
		
		
		public CheckinFileModel()
		{
			m_items = null;
			m_validItems = null;
			m_linkedInfo = null;
			m_linkedItems = null;
			m_linkedItemsCopy = null;
		}
		
		/// <summary>This method uses the given Server to build a default checkin file model.  It places the Property's from the 
		/// ChangeRequest type into a filter.  Then calls initFromFilter to complete building the model.
		/// 
		/// </summary>
		/// <param name="server">A Server to use in building the model
		/// 
		/// </param>
		public virtual void  initFromServer(com.tormelin.Server server)
		{
			com.tormelin.ChangeRequest.Type type = server.getTypes().CHANGE_REQUEST;
			com.tormelin.Filter filter = null;
			
			// use a temporary filter, which starts out empty
			filter = new com.tormelin.Filter(type, Res.getString(ResIDs.FILTER_NAME_TEMPORARY), com.tormelin.Filter.Context.SERVER, false);
			
			// get the users preferred order
			//
			java.lang.Integer[] filterOrder = ExtraPersonalOptions.getLinkedItemListColumnOrder(type);
			
			// Column choice has three sources in priority order: the user's saved order, the first
			// server filter, then the type's primary descriptor alone.
			if (filterOrder == null)
			{
				//
				// the user does not have a preferred order for the CR columns
				//
				
				com.tormelin.Filter[] filters = type.getFilters();
				
				// if the server has filters, then the filter determines what the properties are
				if (filters.Length > 0)
				{
					com.tormelin.PropertyCollection filterProperties = filters[0].getProperties();
					com.tormelin.Property[] filterProps = (com.tormelin.Property[]) filterProperties.toArray(new com.tormelin.Property[0]);
					
					for (int i = 0; i < filterProps.Length; i++)
					{
						filter.appendColumn(filterProps[i], 50);
					}
				}
				else
				{
					// otherwise the type determines the properties
					com.tormelin.PropertyCollection properties = type.getProperties();
					com.tormelin.Property[] props = (com.tormelin.Property[]) properties.toArray(new com.tormelin.Property[0]);
					
					com.tormelin.Property prop = null;
					for (int i = 0; i < props.Length; i++)
					{
						// Only the first primary descriptor is used, so without a server filter
						// this path yields at most one change request column.
						if (props[i].isPrimaryDescriptor())
						{
							prop = props[i];
							break;
						}
					}
					// With no primary descriptor the filter has no columns and the table shows
					// only the file name column.
					if (prop != null)
					{
						filter.appendColumn(prop, 50);
					}
				}
			}
			else
			{
				//
				// the user DOES have a preferred order for the CR columns
				//
				for (int i = 0; i < filterOrder.Length; i++)
				{
					// Saved order entries are property IDs; if an ID no longer resolves, that
					// entry is skipped.
					com.tormelin.Property property = type.getProperties().find(filterOrder[i].intValue());
					if (property != null)
						filter.appendColumn(property, 50);
				}
			}
			// pass it off to the next method
			initFromFilter(filter);
		}
		
		/// <summary>This method uses the given Filter to build a checkin file model.  It determines the ChangeRequest type and the File
		/// type and builds the columns based on the filter.
		/// 
		/// </summary>
		/// <param name="filter">A Filter from which to build the model
		/// 
		/// </param>
		public virtual void  initFromFilter(com.tormelin.Filter filter)
		{
			m_crType = filter.getType();
			m_server = m_crType.getServer();
			com.tormelin.Type fileType = m_server.getTypes().FILE;
			com.tormelin.Filter.Column[] columns = filter.getColumns();
			m_columns = new PropertyColumn[columns.Length];
			m_fileColumn = new FileNameColumn(this, fileType.getProperties().find("Name"));
			for (System.Int32 i = 0; i < m_columns.Length; i++)
			{
				// Columns are re-resolved by ID against the change request type so each one refers
				// to that type's property, not the filter's copy.
				com.tormelin.Property prop = m_crType.getProperties().find(columns[i].getProperty().getID());
				m_columns[i] = new PropertyColumn(prop);
			}
			
		}
		

		public class FileNameColumn:PropertyColumn
		{
			public override System.String getDisplayValue(System.Object src)
			{
				if (src != null && src is com.tormelin.Item)
				{
					com.tormelin.Item item = (com.tormelin.Item) src;
					
					// Rows are matched to file names by position in the copy, which keeps the
					// order links were found; m_linkedItems may be reordered by sorting.
					System.Int32 index = outerInstance.m_linkedItemsCopy.positionOf(item);
					if (index >= 0)
					{
						Hashtable table = outerInstance.getLinkedInfo();
						if (table != null)
						{
							java.util.Vector vec = (java.util.Vector) table.get(new java.lang.Integer(0));
							if (vec != null)
							{
								// Index 0 of the copy maps to element 0 of the name vector,
								// because setupLinks adds to both in the same step.
								if (index < vec.size())
								{
									return (System.String) vec.elementAt(index);
								}
							}
						}
					}
				}
				// Rows with no matching file name show an empty string rather than null.
				return "";
			}
			
			public override com.elrevia.tormelin.gui.view.IconInfo getIcon(System.Object src)
			{
				return null;
			}
			public FileNameColumn(CheckinFileModel enclosingInstance, com.tormelin.Property dummy0):base(dummy0)
			{
				InitBlock(enclosingInstance);
			}
			private void  InitBlock(CheckinFileModel enclosingInstance)
			{
				this.outerInstance = enclosingInstance;
			}
			private CheckinFileModel outerInstance;
		}
		/// <summary>This method is used to set the items to be displayed.  It first calls setValidItems to get rid of new files.
		/// 
		/// </summary>
		/// <param name="items">An array of ViewMembers to display in the model
		/// 
		/// </param>
		public virtual void  setItems(IViewMembers items)
		{
			// Clearing the linked items forces the next getLinkedItems or getRowCount call to
			// rebuild the links for the new items.
			m_linkedItems = null;
			m_items = items;
			setValidItems();
		}
		
		/// <summary>this is used to keep new files from being displayed in the table.  New files have no link
		/// </summary>
		private void  setValidItems()
		{
			if (m_items != null)
			{
				m_validItems = new ViewMemberList();
				System.Int32 index;
				for (index = 0; index < m_items.size(); index++)
				{
					com.tormelin.ViewMember item = m_items.getAt(index);
					if (item is com.tormelin.File)
					{
						com.tormelin.File file = (com.tormelin.File) item;
						
						try
						{
							// New files are left out because they have no links yet; a file whose
							// status cannot be read is also dropped silently.
							if (file.getStatus().getID() != com.tormelin.File.Status.NEW.getID())
								m_validItems.add(file);
						}
						catch (java.io.IOException)
						{
						}
					}
				}
			}
		}
		
		/// <summary>This method gets the items that are currently being displayed.
		/// 
		/// </summary>
		/// <returns> The items currently being displayed
		/// 
		/// </returns>
		public virtual IViewMembers getItems()
		{
			return m_items;
		}
		
		public virtual Hashtable getLinkedInfo()
		{
			if (m_linkedInfo == null)
				setupLinks();
			return m_linkedInfo;
		}
		
		public virtual IViewMembers getLinkedItems()
		{
			if (m_linkedItems == null)
				setupLinks();
			return m_linkedItems;
		}
		
		public virtual ITableColumn[] getColumns()
		{
			// Element 0 is the file column, so column i of the table maps to m_columns[i - 1];
			// getTableColumn uses the same offset.
			ITableColumn[] allColumns = new PropertyColumn[m_columns.Length + 1];
			allColumns[0] = m_fileColumn;
			for (System.Int32 i = 1; i < allColumns.Length; i++)
				allColumns[i] = m_columns[i - 1];
			return allColumns;
		}
		
		private void  setupLinks()
		{
			// Without valid items nothing is built, so getLinkedItems returns null and the row
			// count is 0.
			if (m_validItems == null)
				return ;
			m_linkedItems = new ViewMemberList();
			m_linkedItemsCopy = new ViewMemberList();
			java.util.Vector statusList = new java.util.Vector();
			
			// Make a list, for all items, of all change requests that are linked to them
			for (int index = 0; index < m_validItems.size(); index++)
			{
				com.tormelin.ViewMember item = (com.tormelin.ViewMember) m_validItems.getAt(index);
				
				// need to get the name of the item here
				com.tormelin.Property nameProp = item.getType().getProperties().find("Name");
				System.String nameVal = (System.String) item.getStringValue(nameProp);
				
				// get the links
				com.tormelin.Link[] links = item.findLinks();
				
				System.Int32 max = links.Length;
				
				// for each link...
				for (System.Int32 lcnt = 0; lcnt < max; lcnt++)
				{
					com.tormelin.Link link = links[lcnt];
					com.tormelin.Link.Endpoint parentEnd = link.getParentEndpoint();
					com.tormelin.Link.Endpoint childEnd = link.getChildEndpoint();
					// Only links whose two ends lie in the same view are followed; cross-view
					// links are ignored.
					if (childEnd.getViewID() == parentEnd.getViewID())
					{
						// The change request may be at either end of the link; the parent end is
						// checked first and the child end only when the parent is not a change
						// request.
						if (parentEnd.getType().getName().Equals(m_crType.getName()))
						{
							// A change request linked to several files appears once, labelled with
							// the first file that linked it.
							if (m_linkedItems.find(parentEnd.getVMID()) == null)
							{
								com.tormelin.Item linkedItem = link.getView().findItem(parentEnd.getType(), parentEnd.getVMID());
								if (linkedItem != null)
								{
									m_linkedItems.add(linkedItem);
									m_linkedItemsCopy.add(linkedItem);
									// statusList is kept parallel to the linked item lists: one
									// file name per added change request, in the same order.
									statusList.addElement(nameVal);
								}
							}
						}
						else if (childEnd.getType().getName().Equals(m_crType.getName()))
						{
							if (m_linkedItems.find(childEnd.getVMID()) == null)
							{
								com.tormelin.Item linkedItem = link.getView().findItem(childEnd.getType(), childEnd.getVMID());
								if (linkedItem != null)
								{
									m_linkedItems.add(linkedItem);
									m_linkedItemsCopy.add(linkedItem);
									statusList.addElement(nameVal);
								}
							}
						}
					}
				}
			}
			
			m_linkedInfo = new Hashtable();
			// Key 0 holds the file name list that FileNameColumn reads back by row position.
			m_linkedInfo.put(new java.lang.Integer(0), statusList);
			
			// Populating loads the column properties plus Status in one pass instead of fetching
			// each value per cell.
			m_linkedItems.populate(getPropertyNames());
		}
		
		private System.String[] getPropertyNames()
		{
			System.Collections.ArrayList vector = new System.Collections.ArrayList();
			
			System.String STATUS = "Status";
			bool found = false;

            System.Int32 index;
            System.String temp;
            for (index = 0; index < m_columns.Length; index++)
            {
                temp = m_columns[index].getProperty().getName();
                if (temp.Equals(STATUS))
                {
                    found = true;
                }
                vector.Add(temp);
            }
            // Status is loaded even when it is not a column, but only if the change request type
            // has such a property.
            if ((!found) && (m_crType.getProperties().find(STATUS) != null))
            {
                vector.Add(STATUS);
            }
			
			System.String[] names = new System.String[vector.Count];
			System.Object tempObject;
			tempObject = vector.ToArray();
			System.Array.Copy((System.Array) tempObject, 0, (System.Array) names, 0, ((System.Array) tempObject).Length);
			return names;
		}
		
		/// <summary>This method returns the number of linked items, or 0 if there are none.
		/// 
		/// </summary>
		/// <returns> The number of rows
		/// 
		/// </returns>
		public virtual System.Int32 getRowCount()
		{
			IViewMembers links = getLinkedItems();
			return links==null?0:links.size();
		}
		
		/// <summary>This method returns the number of columns that have been set.
		/// 
		/// </summary>
		/// <returns> The number of coluimns specified
		/// 
		/// </returns>
		public virtual System.Int32 getColumnCount()
		{
			return m_columns.Length + 1;
		}
		
		/// <summary>This method returns the column of data represented by the columns passed in.
		/// 
		/// </summary>
		/// <param name="col">The column to return
		/// </param>
		/// <returns> The TableColumn that represents the column
		/// 
		/// </returns>
		public virtual ITableColumn getTableColumn(System.Int32 col)
		{
			// Any column index of 0 or below returns the file column.
			if (col > 0)
				return m_columns[col - 1];
			else
				return m_fileColumn;
		}
		
		/// <summary>This method returns the linked item shown in the given row.
		/// </summary>
		/// <param name="row">
		/// </param>
		/// <returns> The linked item, or null if there are no linked items
		/// </returns>
		public virtual System.Object getRowObject(System.Int32 row)
		{
			IViewMembers links = getLinkedItems();
			return links==null?null:links.getAt(row);
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="CloneNotSupportedException">Clone not supported</exception>
		/// <returns>
		/// 
		/// </returns>
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		/// <summary></summary>
		/// <returns></returns>
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
