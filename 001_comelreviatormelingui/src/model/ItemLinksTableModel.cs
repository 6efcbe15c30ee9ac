/*
 * Shows the links and traces attached to one selected item as rows of a 15-column table, with one
 * LinkWrapper per row. setItem picks the item and drops cached collections, and update rebuilds
 * the rows from the item's traces according to the view-only, enhanced-only and external-link
 * flags. Each column object forwards to columnName, getValueAt and getPropertyIcon. Those split
 * rows into resolved rows, where the opposite item is reachable, and unresolved rows, and then
 * into Trace and Link cases. Sorting reorders the row array in place, by display text or by
 * creation time, and reverses it for descending order.
 */
using System;
using System.Resources;
using com.ms.vjsharp.lang;
using com.tormelin;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.view;
using com.tormelin.exceptions;
using com.tormelin.util;
using Type = com.tormelin.Type;

namespace com.elrevia.tormelin.gui.model
{
	using ItemIcons = com.elrevia.tormelin.gui.view.ItemIcons;
	/// <summary>
	/// Row data lives in m_links, which stays null until update runs. getRowCount and getRowObject
	/// treat that null as an empty table.
	/// </summary>
	public class ItemLinksTableModel : ISortTableModel
	{
		/// <summary>
		/// Columns are built before the options are read. If loading the options throws
		/// IOException, the exception is swallowed and both flags keep their default of false.
		/// </summary>
		public ItemLinksTableModel()
		{
			setupColumns();
			
			try
			{
				TormeLinClientOptions opts = TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				// A missing option counts as "true", so external links are shown unless the stored
				// value says otherwise.
				m_includeExternalLinks = StringImpl.equals(
					opts.getOption(SHOW_EXTERNAL_LINKS_KEY, WS_OPTION_TRUE), 
					WS_OPTION_TRUE);
				// A missing option counts as "false", so items in other views are treated as
				// unresolved unless this is switched on.
				m_resolveOtherViewLinks = StringImpl.equals(
					opts.getOption(RESOLVE_OTHER_VIEW_LINKS_KEY, WS_OPTION_FALSE), 
					WS_OPTION_TRUE);
			}
			catch (java.io.IOException e)
			{
			}
		}
		
		// -----------------------------------------------------------------------
		//region TableModel
		public virtual object getRowObject(int row)
		{
			// Returns null instead of throwing when there are no rows or the row index is out of
			// range.
			if (m_links == null)
				return null;
			
			if (row < 0 || row >= m_links.Length)
				return null;
			
			return m_links[row];
		}
		
		public virtual int getColumnCount()
		{
			// Always 15 once setupColumns has run in the constructor.
			return m_cols.Length;
		}
		
		public virtual ITableColumn getTableColumn(int col)
		{
			// There is no bounds check, so an index outside 0..14 throws.
			return m_cols[col];
		}
		
		public virtual int getRowCount()
		{
			if (m_links == null)
				return 0;
			
			return m_links.Length;
		}

		/// <summary>
		/// One instance exists per column index. It holds a back-reference to the model and
		/// forwards display name, cell text and icon requests along with its fixed index.
		/// </summary>
		private class LinkColumn : AbstractTableColumn
		{
			private int m_col;

			public LinkColumn(ItemLinksTableModel enclosingInstance, int col)
			{
				InitBlock(enclosingInstance);
				m_col = col;
			}
			
			public override String getColumnDisplayName()
			{
				return my.columnName(m_col);
			}
			
			public override String getDisplayValue(Object o)
			{
				return my.getValueAt(o, m_col);
			}
			
			public override IconInfo getIcon(Object o)
			{
				return my.getPropertyIcon(o, m_col);
			}
			private void  InitBlock(ItemLinksTableModel enclosingInstance)
			{
				my = enclosingInstance;
			}
			private ItemLinksTableModel my;
		}
		
		/// <summary>
		/// Creates 15 columns whose indexes match the ITEM_LINKS_*_COLUMN_INDEX constants 0..14.
		/// Adding a column needs this count raised and new cases in columnName, the value methods
		/// and the icon methods.
		/// </summary>
		private void  setupColumns()
		{
			int i = 15;
			int j;
			m_cols = new ITableColumn[i];
			for (j = 0; j < i; j++)
				m_cols[j] = new LinkColumn(this, j);
		}

		//endregion
	
		// -----------------------------------------------------------------------
		//region LinkValue support
		
		/**
		 * Creates a canned description of the item given to it.
		 * 
		 * @param item The linked object
		 * @return A description of the item given to it.
		 */
		
		public virtual String getLinkedItemDisplayValue(ViewMember item)
		{
			// A null item yields an empty string. Otherwise the type's display name and the item's
			// primary descriptor value are passed to a resource format.
			if (item == null)
				return EMPTY_STRING;
			
			Type t = item.getType();
			Property dsc = t.getPrimaryDescriptor();
			
			return Res.formatKey(ResIDs.LINKED_ITEM_DISPLAY_VALUE, 
				new Object[] { t.getDisplayName(), item.getDisplayValue(dsc) });
		}
		
		/// <summary>
		/// Finds the child endpoint's item, but only when the child and parent endpoints share a
		/// view. In every other case, including a null link, it returns null, and callers fall back
		/// to endpoint data.
		/// </summary>
		private ViewMember getChildItemFromView(Link link)
		{
			if (link == null)
				return null;
			
			Link.Endpoint ep = link.getChildEndpoint();
			ViewMember item = null;
			
			// Endpoints in different views are not searched, so a cross-view child always comes
			// back null here.
			if (ep.getViewID() == link.getParentEndpoint().getViewID())
				item = link.getView().findItem((Item.Type) ep.getType(), ep.getVMID());
			
			return item;
		}
		
		/// <summary>
		/// A row is resolved when the item at its other end can be reached. An item in another
		/// view counts only when resolving other-view links is switched on.
		/// </summary>
		private bool isResolved(Object o)
		{
			if (!(o is LinkWrapper))
				return false;
			ViewMember other = ((LinkWrapper) o).getResolvedOpposite();
			if (other == null)
				return false;
			// With no current item, any reachable opposite counts as resolved. Example: opposite
			// in view 7, current item in view 3, flag off gives an unresolved row; with the flag
			// on, the row is resolved.
			return m_resolveOtherViewLinks || m_viewMember == null || other.getView().getID() == m_viewMember.getView().getID();
		}
		
		//endregion
	
		//-----------------------------------------------------------------------
		//region Property cell support

		public virtual IconInfo getPropertyIcon(Object o, int col)
		{
			// Any exception gives a null icon, so a failing lookup leaves the cell blank instead
			// of breaking painting.
			try
			{
				if (isResolved(o))
					return getResolvedPropertyIcon(o, col);
				return getUnresolvedPropertyIcon(o, col);
			}
			catch (System.Exception ex)
			{
				return null;
			}
			
		} 
		
		/// <summary>
		/// Unwraps a LinkWrapper to reach the underlying Trace or Link and its direction. For an
		/// unwrapped object, isSource stays true.
		/// </summary>
		private IconInfo getUnresolvedPropertyIcon(Object o, int col)
		{
			bool isSource = true;
			if (o is LinkWrapper)
			{
				LinkWrapper lw = (LinkWrapper) o;
				o = lw.getLinkObject();
				isSource = lw.isItemSourceOfLink();
			}
			// Lock icons appear only for Link rows whose child is a File in the same view. The
			// choice goes by ExclusiveLocker: -1 gives unlocked, the session user's id gives
			// my-lock, and any other value gives locked.
			if (col == ITEM_LINKS_CURRENTSTATUS_COLUMN_INDEX)
			{
				if (o is Link)
				{
					Link link = (Link) o;
					ViewMember childVm = getChildItemFromView(link);
					if (childVm != null && childVm is File)
					{
						PropertyCollection ourProperties = childVm.getType().getProperties();
						int lockerID = childVm.getIntegerValue(ourProperties.find("ExclusiveLocker"));
						
						// Is it not exclusively locked?
						if (lockerID == - 1)
							return m_unlocked;
						
						// Or is it locked by us?
						if (childVm.getServer().getSession().getUser().getID() == lockerID)
							return m_mylock;
						
						// Guess not, they must have it.
						return m_locked;
					}
				}
			}
			else if (col == ITEM_LINKS_ITEMTYPE_COLUMN_INDEX)
			{
				// If the child item can't be found in this view, the endpoint type's stock icon is
				// used. Otherwise getTypeIcon can also pick task or custom-type icons from the
				// item itself.
				if (o is Link)
				{
					Link link = (Link) o;
					Link.Endpoint ep = link.getChildEndpoint();
					if (ep != null)
					{
						Type t = ep.getType();
						ViewMember childItem = getChildItemFromView(link);
						if (childItem == null)
							return ItemIcons.getTypeIcon(t);
						return this.getTypeIcon(t.getName(), childItem);
					}
				}
				else if (o is Trace)
				{
					Trace trace = (Trace) o;
					// Trace rows take their icon from the type name of the value returned by
					// getOppositeLinkValue. A stock icon is tried first, and a null type name
					// means no icon.
					LinkValue link = LinkSupport.getOppositeLinkValue(trace, isSource);
					String slice = LinkWrapper.getTypeName(link);
					
					if (slice == null)
						return null;
						
	
					IconInfo icon = ItemIcons.getStockTypeIcon(slice);
					if (icon != null)
						return icon;
										
					// Hmm... maybe we can rustle up a type on our server.
					Server remote = trace.getServer();
					Server sl = ServerConnectionsModel.getLoggedInServer(link.getURL());
					// A custom type icon is looked up only when the server logged in for the
					// link's URL is the trace's own server. Otherwise there is no icon.
					if (remote.Equals(sl))
					{
						Type supptype = remote.getTypes().find(slice);
						if (supptype != null)
							return IconInfo.getCustomTypeIconInfo(supptype, false);
					}
					return null;
				}
			}
			else if (col == ITEM_LINKS_VIEW_COLUMN_INDEX)
			{
				// Trace rows get a direction icon: the source variant when the item is not the
				// source, and the plain external-link icon when it is.
				if (o is Trace)
					return (!isSource) ? m_externalLinkSource : m_externalLink;
			}
			
			return null;
		}
		
		/// <summary>
		/// A null name is replaced by linkItem's type name, and with no item either the result is
		/// null. "Task" in any case gives the process-task icon for process tasks and the task icon
		/// otherwise. Other names try a stock icon, then a custom icon built from linkItem's type.
		/// </summary>
		public virtual IconInfo getTypeIcon(String s, ViewMember linkItem)
		{
			if (s == null)
			{
				if (linkItem == null)
					return null;
				s = linkItem.getType().getName();
			}
			
			if (StringImpl.equalsIgnoreCase("Task", s))
			{
				// Hey, we got a task! Isn't that special?
				if (linkItem is Task)
				{
					Task task = (Task) linkItem;
					if (task.isProcessTask())
						return ItemIcons.getEnhancedProcessTaskIcon();
				}
				return ItemIcons.getTaskIcon();
			}
			IconInfo tye = ItemIcons.getStockTypeIcon(s);
			
			// Hmm... maybe it's a custom type!
			if (tye == null && linkItem != null)
				tye = IconInfo.getCustomTypeIconInfo(linkItem.getType(), false);
			return tye;
		}

		//endregion
	
		// -----------------------------------------------------------------------
		//region value support
		
		private String getValueAt(Object o, int col)
		{
			// Any exception yields an empty cell. Sorting also reads text through this method, so
			// a failing cell sorts as an empty string instead of aborting the sort.
			try
			{
				if (isResolved(o))
					return getResolvedValueAt(o, col);
				return getUnresolvedValueAt(o, col);
			}
			catch (System.Exception ex)
			{
				return EMPTY_STRING;
			}
		}
		
		/// <summary>
		/// A null row is empty. itemID stays -1 unless the row is a LinkWrapper, and -1 turns off
		/// the trace-stub handling in the view column.
		/// </summary>
		private String getUnresolvedValueAt(Object o, int col)
		{
			if (o == null)
				return EMPTY_STRING;
			
			bool isSource = true;
			int itemID = - 1;
			if (o is LinkWrapper)
			{
				LinkWrapper lw = (LinkWrapper) o;
				o = lw.getLinkObject();
				isSource = lw.isItemSourceOfLink();
				itemID = lw.getItemID();
			}
			
			if (o is Trace)
			{
				Trace trace = (Trace) o;

				// lv, the value returned by getOppositeLinkValue for this direction, feeds the
				// view, type, name, details and selection-version columns below.
				LinkValue lv = LinkSupport.getOppositeLinkValue(trace, isSource);
				Server remote = trace.getServer();

				switch (col)
				{
					// Locked-by and folder-path have no value for unresolved traces. The break
					// falls through to the empty string at the end.
					case ITEM_LINKS_ITEM_LOCKED_BY_COLUMN_INDEX:
						break;
					case ITEM_LINKS_ITEM_FOLDERPATH_COLUMN_INDEX:
						break;
					case ITEM_LINKS_CREATED_BY_COLUMN_INDEX: 
						return ((LiveObject)trace).getCreatedBy().getName();

					case ITEM_LINKS_CREATED_ON_COLUMN_INDEX: 
						return SDKDisplayNames.getTimeDisplay(((LiveObject)trace).getCreatedTime());

					case ITEM_LINKS_TYPE_NAME_COLUMN_INDEX: 
						// Shows the trace's own "Type" property in its short display form.
						Property prop = ((PropertyCollection)trace.getProperties()).find("Type");
						return SDKDisplayNames.getShortDisplayValue(trace, prop);

					case ITEM_LINKS_VIEW_COLUMN_INDEX: 
						{
							// Special cases for trace stubs here
							if (itemID != -1)
							{
								LinkValue src = trace.getSource();
								LinkValue tgt = trace.getTarget();
								if (src != null && src.getVMID() == itemID)
								{
									if (tgt != null && tgt.getVMID() != itemID)
										return SDKDisplayNames.getViewName(remote, tgt.getViewID(), false);
								}
								else if (tgt != null && tgt.getVMID() == itemID)
								{
									if (src != null && src.getVMID() != itemID)
										return SDKDisplayNames.getViewName(remote, src.getViewID(), false);
								}
							}
							
							// When the item is not the source, the trace's own server name and
							// view name are formatted as a pair.
							if (!isSource)
							{
								View mview = trace.getView();
								String srvname = SDKDisplayNames.getServerName(mview);
								String viewname = SDKDisplayNames.getViewName(remote, mview.getID(), false);
								return Res.formatKey(ResIDs.LINKED_EXTERNAL_VIEW_FORMAT, new Object[] { srvname,viewname });
							}
							
							// Non-TormeLin links, and servers not logged in for the URL, give an
							// empty cell. The server description falls back to the server address
							// when none is registered.
							if (!lv.isTormeLinLink())
								return EMPTY_STRING;
							
							String url = lv.getURL();
							
							Server server = ServerConnectionsModel.getLoggedInServer(url);
							if (server == null)
								return EMPTY_STRING;
							
							ServerConnectionsModel scm = ServerConnectionsModel.getDefault();
							String serverDesc = scm.findDescriptionForServer(server);
							if (serverDesc == null)
								serverDesc = server.getAddress();
							
							// The view id is parsed from the link URL and resolved to a name on
							// that logged-in server.
							int nViewID = SDKTypeUtils.getViewID(url);
							String viewName = SDKDisplayNames.getViewName(server, nViewID, false);
							
							return Res.formatKey(ResIDs.LINKED_EXTERNAL_VIEW_FORMAT, new Object[] { serverDesc,viewName });
						}

					case ITEM_LINKS_FOLDER_COLUMN_INDEX: 
						// A folder name is available only when the row adapts a Link with a child
						// endpoint. Any other trace shows empty.
						if (o is LinkToTraceAdapter)
						{
							Link link = ((LinkToTraceAdapter) o).getLink();
							if (link != null)
							{
								Link.Endpoint ep = link.getChildEndpoint();
								if (ep != null)
									return SDKDisplayNames.getFromCatalog(ep.getFolderObjectID(), remote.getTypes().FOLDER, false);
							}
						}
						return EMPTY_STRING;

					case ITEM_LINKS_ITEMTYPE_COLUMN_INDEX: 
						// A missing type name returns null here, not the empty string.
						String tname = LinkWrapper.getTypeName(lv);
						
						if (tname == null)
							return null;
						
						// If the URL's server GUID matches the trace server's repository id, the
						// named type's display name is used. Otherwise a fixed set of built-in
						// type names, matched without regard to case, maps to the trace server's
						// built-in types, and any other name gives an empty cell.
						GUID gyd = SDKTypeUtils.getServerGUID(lv.getURL());
						
						if (remote.getRepositoryID().Equals(gyd))
						{
							Type sliceType = remote.getTypes().find(tname);
							if (sliceType != null)
								return sliceType.getDisplayName();
						}

						if (StringImpl.equalsIgnoreCase("ChangeRequest", tname))
							return remote.getTypes().CHANGE_REQUEST.getDisplayName();
						else if (StringImpl.equalsIgnoreCase("File", tname))
							return remote.getTypes().FILE.getDisplayName();
						else if (StringImpl.equalsIgnoreCase("Folder", tname))
							return remote.getTypes().FOLDER.getDisplayName();
						else if (StringImpl.equalsIgnoreCase("Requirement", tname))
							return remote.getTypes().REQUIREMENT.getDisplayName();
						else if (StringImpl.equalsIgnoreCase("Task", tname))
							return remote.getTypes().TASK.getDisplayName();
						else if (StringImpl.equalsIgnoreCase("Topic", tname))
							return remote.getTypes().TOPIC.getDisplayName();
						else if (StringImpl.equalsIgnoreCase("ChangePackage", tname))
							return remote.getTypes().CHANGE_PACKAGE.getDisplayName();
						
						return EMPTY_STRING;

					case ITEM_LINKS_NAME_COLUMN_INDEX: 
						String desc = lv.getDescription();
						
						// In certain cases, the description will be a URL, of the
						// form 'http://host:port/TormeLin?command="#SD000:1.1:-1"'
						// if the item is an HTML document.
						// Need to pull that out.
						if (lv.isTormeLinLink())
						{
							// The text is cut to what lies between the first and last double
							// quote. Example: for a"b"c, pos is 1 and lastquote is 3, so the
							// result is b. A lone quote leaves the description unchanged.
							int pos = StringImpl.indexOf(desc, '"');
							if (pos >= 0)
							{
								int lastquote = StringImpl.lastIndexOf(desc, '"');
								if (lastquote > pos)
									desc = StringImpl.substring(desc, pos + 1, lastquote);
							}
						}
						return desc;

					case ITEM_LINKS_DETAILS_COLUMN_INDEX: 
						// An adapted Link shows its child endpoint's secondary descriptor. Any
						// other trace shows the link URL.
						if (o is LinkToTraceAdapter)
						{
							Link link = ((LinkToTraceAdapter) o).getLink();
							if (link != null)
							{
								Link.Endpoint ep = link.getChildEndpoint();
								if (ep != null)
									return SDKDisplayNames.getSecondaryDescriptor(ep.getObjectID(), ep.getType(), false);
							}
						}
						return lv.getURL();

					case ITEM_LINKS_SELECTION_DOT_NOTATION_COLUMN_INDEX: 
						return LinkWrapper.getDotNotation(lv);

					case ITEM_LINKS_ITEM_DOT_NOTATION_COLUMN_INDEX: 
						{
							// This uses the direction opposite to lv, so it reads the other end.
							// Its version text appears only when that end is pinned.
							LinkValue itemValue = LinkSupport.getOppositeLinkValue(trace, (isSource)?false:true);
							if (itemValue.isPinned())
								return itemValue.getDotNotation().ToString();
							return EMPTY_STRING;
						}

					case ITEM_LINKS_COMMENT_COLUMN_INDEX: 
						return trace.getComment();

					case ITEM_LINKS_DESCRIPTION_COLUMN_INDEX: 
						return trace.getDescription();

					// A null status breaks out to an empty cell.
					case ITEM_LINKS_CURRENTSTATUS_COLUMN_INDEX: 
						Trace.Status status = trace.getStatus();
						if (status != null)
							return status.ToString();
						break;
				}
			}
			else if (o is Link)
			{
				// Link rows read from the child endpoint and the link's own server, and the folder
				// type is fetched once for the folder column.
				Link link = (Link) o;
				Link.Endpoint localEnd = link.getChildEndpoint();

				Server server = link.getServer();

				Type folderType = server.getTypes().FOLDER;
				
				switch (col)
				{
					case ITEM_LINKS_CREATED_BY_COLUMN_INDEX: 
						return link.getCreatedBy().getName();

					case ITEM_LINKS_CREATED_ON_COLUMN_INDEX: 
						return SDKDisplayNames.getTimeDisplay(link.getCreatedTime());

					case ITEM_LINKS_TYPE_NAME_COLUMN_INDEX: 
						// Trace type and description have no meaning for plain links, so they are
						// always empty.
						return EMPTY_STRING;

					case ITEM_LINKS_VIEW_COLUMN_INDEX: 
						return SDKDisplayNames.getViewName(server, localEnd.getViewID(), false);

					case ITEM_LINKS_FOLDER_COLUMN_INDEX: 
						return SDKDisplayNames.getFromCatalog(localEnd.getFolderObjectID(), folderType, false);

					case ITEM_LINKS_ITEMTYPE_COLUMN_INDEX: 
						return SDKDisplayNames.getTypeDisplayName(localEnd.getType());

					case ITEM_LINKS_NAME_COLUMN_INDEX: 
						return SDKDisplayNames.getFromCatalog(localEnd.getObjectID(), localEnd.getType(), false);

					case ITEM_LINKS_DETAILS_COLUMN_INDEX: 
						return SDKDisplayNames.getSecondaryDescriptor(localEnd.getObjectID(), localEnd.getType(), false);

					// Used to be mapped to getRootObjectID()
					case ITEM_LINKS_SELECTION_DOT_NOTATION_COLUMN_INDEX: 
						// The child end's version text appears only when it is pinned. The next
						// case does the same for the parent end.
						if (localEnd.isPinned())
							return localEnd.getDotNotation().ToString();
						return EMPTY_STRING;

					case ITEM_LINKS_ITEM_DOT_NOTATION_COLUMN_INDEX: 
						{
							Link.Endpoint ep = link.getParentEndpoint();
							if (ep.isPinned())
								return ep.getDotNotation().ToString();
							return EMPTY_STRING;
						}

					case ITEM_LINKS_COMMENT_COLUMN_INDEX: 
						return link.getComment();

					case ITEM_LINKS_DESCRIPTION_COLUMN_INDEX: 
						return EMPTY_STRING;

					case ITEM_LINKS_CURRENTSTATUS_COLUMN_INDEX: 
						// A File child shows its Status property. Another Item type shows the
						// first value of its status property when that holds an EnumeratedValue
						// array with at least one entry. Everything else is empty.
						ViewMember childVm = getChildItemFromView(link);
						if (localEnd != null && childVm is File)
						{
							File childFile = (File) childVm;
							Property statusProp = childVm.getType().getProperties().find("Status");
							return SDKDisplayNames.getShortDisplayValue(childFile, statusProp);
						}
						else if (childVm.getType() is Item.Type)
						{
							Item.Type t = (Item.Type) childVm.getType();
							if (t.getStatusProperty() != null)
							{
								Object statusValue = childVm.getValue(t.getStatusProperty());
								if (statusValue is EnumeratedValue[])
								{
									EnumeratedValue[] vals = (EnumeratedValue[]) statusValue;
									if (vals.Length > 0)
										return vals[0].ToString();
								}
							}
						}
						return EMPTY_STRING;

					case ITEM_LINKS_ITEM_LOCKED_BY_COLUMN_INDEX: 
						// Only File children report a locker; other children are empty.
						childVm = getChildItemFromView(link);
						if (localEnd != null && childVm is File)
						{
							File childFile = (File) childVm;
							Property lockerProp = childVm.getType().getProperties().find("ExclusiveLocker");
							return SDKDisplayNames.getShortDisplayValue(childFile, lockerProp);
						}
						return EMPTY_STRING;

					case ITEM_LINKS_ITEM_FOLDERPATH_COLUMN_INDEX: 
						// The folder path is built from the current item's folder tree, using the
						// link's parent folder item id.
						return folderPath(m_viewMember, link.getParentFolderItemID());
				}
			}
			return EMPTY_STRING;
		}
		
		/// <summary>
		/// Unlike the unresolved variant, the status icon comes from the resolved opposite of any
		/// type, not only Files. The type icon uses the opposite's type name together with the item
		/// itself.
		/// </summary>
		private IconInfo getResolvedPropertyIcon(Object o, int col)
		{
			if (!(o is LinkWrapper))
				return null;
			
			bool isSource = true;
			LinkWrapper lw = (LinkWrapper) o;
			o = lw.getLinkObject();
			isSource = lw.isItemSourceOfLink();
			
			if (col == ITEM_LINKS_CURRENTSTATUS_COLUMN_INDEX)
			{
				ViewMember other = lw.getResolvedOpposite();
				if (other != null)
				{
					PropertyCollection ourProperties = other.getType().getProperties();
					// Same lock rule: -1 is unlocked, the session user's id is my-lock, and
					// anything else is locked.
					int lockerID = other.getIntegerValue(ourProperties.find("ExclusiveLocker"));
					
					// Is it not exclusively locked?
					if (lockerID == - 1)
						return m_unlocked;
					
					// Or is it locked by us?
					if (other.getServer().getSession().getUser().getID() == lockerID)
						return m_mylock;
					
					// Guess not, they must have it.
					return m_locked;
				}
			}
			else if (col == ITEM_LINKS_ITEMTYPE_COLUMN_INDEX)
			{
				String t = lw.getOppositeTypeName();
				ViewMember other = lw.getResolvedOpposite();
				
				return getTypeIcon(t, other);
			}
			else if (col == ITEM_LINKS_VIEW_COLUMN_INDEX)
			{
				if (o is Trace)
					return (!isSource) ? m_externalLinkSource : m_externalLink;
			}
			
			return null;
		}

		/// <summary>
		/// Only LinkWrapper rows can reach this method, because isResolved rejects everything else.
		/// The guard still returns empty for other objects.
		/// </summary>
		private String getResolvedValueAt(Object o, int col)
		{
			if (!(o is LinkWrapper))
			{
				return EMPTY_STRING;
			}
			
			bool isSource = true;
			
			LinkWrapper lw = (LinkWrapper) o;
			o = lw.getLinkObject();
			isSource = lw.isItemSourceOfLink();
			
			if (o is Trace)
			{
				Trace trace = (Trace) o;

				// here is the value from getOppositeLinkValue for this direction. It is the
				// fallback source whenever the resolved item can't supply a value.
				LinkValue here = LinkSupport.getOppositeLinkValue(trace, isSource);

				Server remote = trace.getServer();

				switch (col)
				{
					case ITEM_LINKS_CREATED_BY_COLUMN_INDEX: 
						return trace.getCreatedBy().getName();

					case ITEM_LINKS_CREATED_ON_COLUMN_INDEX: 
						return SDKDisplayNames.getTimeDisplay(trace.getCreatedTime());

					case ITEM_LINKS_TYPE_NAME_COLUMN_INDEX: 
						Property prop = ((PropertyCollection)trace.getProperties()).find("Type");
						return SDKDisplayNames.getShortDisplayValue(trace, prop);

					case ITEM_LINKS_VIEW_COLUMN_INDEX: 
						{
							// The view comes from the resolved item, and remote is switched to
							// that item's server. If there is no resolved item, the trace's own
							// view is used, but only when the item is not the source.
							View targetView = null;
							ViewMember resolved = lw.getResolvedOpposite();
							if (resolved != null)
							{
								targetView = resolved.getView();
								remote = resolved.getServer();
							}
							else if (!isSource)
								targetView = trace.getView();
							
							// When resolved is null, targetView comes from trace.getView() and the
							// trace's own server is used for the server-address test.
							if (targetView != null)
							{
								Server resolvedServer = (resolved != null) ? resolved.getServer() : remote;
								Server traceServer = trace.getServer();
								
								// are the two serversd the same? if so, we don't need to print both server name and view name
								if (resolvedServer != null && traceServer != null && StringImpl.equalsIgnoreCase(resolvedServer.getAddress(), traceServer.getAddress()))
								{
									return SDKDisplayNames.getViewName(remote, targetView.getViewID(), false);
								}
								else
								{
									String srvname = SDKDisplayNames.getServerName(targetView);
									String viewname  = ((TypedResource)targetView).getDisplayName();
									return Res.formatKey(ResIDs.LINKED_EXTERNAL_VIEW_FORMAT, new Object[] { srvname,viewname });
								}
							}
							
							return Res.getString(ResIDs.LINKED_COLUMN_VALUE_NA);
						}

					case ITEM_LINKS_FOLDER_COLUMN_INDEX: 
						// Only Items have a parent folder; for them the parent folder's name is
						// shown. Anything else shows not-available.
						ViewMember other = lw.getResolvedOpposite();
						if (other is Item)
						{
							View other_view = other.getView();
							other_view.getViewMembers(((Item) other).getServer().getTypes().FOLDER).find("");
							
							return ((Item) other).getParentFolder().getName();
						}
						
						return Res.getString(ResIDs.LINKED_COLUMN_VALUE_NA);

					case ITEM_LINKS_ITEMTYPE_COLUMN_INDEX: 
						// Uses the resolved item's type display name when possible, else the type
						// name parsed from the URL mapped to a component tab name.
						other = lw.getResolvedOpposite();
						if (other != null)
							return other.getType().getDisplayName();
						
						String tname = SDKTypeUtils.getTypeName(here.getURL());
						return SDKDisplayNames.getComponentTabName(tname);

					case ITEM_LINKS_NAME_COLUMN_INDEX: 
						other = lw.getResolvedOpposite();
						// Uses the resolved item's primary descriptor display value. Without one,
						// it applies the same quote-stripping to the link description as the
						// unresolved path.
						if (other != null)
						{
							Property p = other.getType().getPrimaryDescriptor();
							Object val = other.getValue(p);
							return p.getDisplayValue(val);
						}
						
						String desc = here.getDescription();
						
						// In certain cases, the description will be a URL, of the
						// form 'http://host:port/TormeLin?command="#SD000:1.1:-1"'
						// if the item is an HTML document.
						// Need to pull that out.
						if (here.isTormeLinLink())
						{
							int pos = StringImpl.indexOf(desc, '"');
							if (pos >= 0)
							{
								int lastquote = StringImpl.lastIndexOf(desc, '"');
								if (lastquote > pos)
									desc = StringImpl.substring(desc, pos + 1, lastquote);
							}
						}
						return desc;

					case ITEM_LINKS_DETAILS_COLUMN_INDEX: 
						// Uses the resolved item's secondary descriptor, or the not-available text
						// when there is no resolved item.
						other = lw.getResolvedOpposite();
						if (other != null)
						{
							Property prop2 = other.getType().getSecondaryDescriptor();
							Object val2 = other.getValue(prop2);
							return prop2.getDisplayValue(val2);
						}
						return Res.getString(ResIDs.LINKED_COLUMN_VALUE_NA);

					case ITEM_LINKS_SELECTION_DOT_NOTATION_COLUMN_INDEX: 
						return LinkWrapper.getDotNotation(here);

					case ITEM_LINKS_ITEM_DOT_NOTATION_COLUMN_INDEX: 
						here = LinkSupport.getOppositeLinkValue(trace, (isSource)?false:true);
						if (here.isPinned())
							return here.getDotNotation().ToString();
						return EMPTY_STRING;

					case ITEM_LINKS_COMMENT_COLUMN_INDEX: 
						return trace.getComment();

					case ITEM_LINKS_DESCRIPTION_COLUMN_INDEX: 
						return trace.getDescription();

					case ITEM_LINKS_CURRENTSTATUS_COLUMN_INDEX: 
						// Resolved Files show Status. A row whose opposite type name is exactly
						// "File" (case-sensitive) but did not resolve to a File shows
						// not-available. Other Items show the first enumerated status value, else
						// empty.
						other = lw.getResolvedOpposite();
						if (other is File)
						{
							File otherFile = (File) other;
							Property statusProp = other.getType().getProperties().find("Status");
							return SDKDisplayNames.getShortDisplayValue(otherFile, statusProp);
						}
						
						if (StringImpl.equals("File", lw.getOppositeTypeName()))
							return Res.getString(ResIDs.LINKED_COLUMN_VALUE_NA);
						
						if (other.getType() is Item.Type)
						{
							Item.Type t = (Item.Type) other.getType();
							if (t.getStatusProperty() != null)
							{
								Object statusValue = other.getValue(t.getStatusProperty());
								if (statusValue is EnumeratedValue[])
								{
									EnumeratedValue[] vals = (EnumeratedValue[]) statusValue;
									if (vals.Length > 0)
										return vals[0].ToString();
								}
							}
						}
						return EMPTY_STRING;

					case ITEM_LINKS_ITEM_LOCKED_BY_COLUMN_INDEX: 
						// Any resolved item, not only Files, reports its ExclusiveLocker property.
						other = lw.getResolvedOpposite();
						if (other != null)
						{
							Property lockerProp = other.getType().getProperties().find("ExclusiveLocker");
							return SDKDisplayNames.getShortDisplayValue(other, lockerProp);
						}
						return EMPTY_STRING;

					case ITEM_LINKS_ITEM_FOLDERPATH_COLUMN_INDEX: 
						// The path is computed from the resolved item's own parent folder id.
						// Non-items show not-available.
						other = lw.getResolvedOpposite();
						if (other is Item)
							return folderPath(other, ((Item) other).getParentFolder().getID());
						
						return Res.getString(ResIDs.LINKED_COLUMN_VALUE_NA);
				}
				
				// Any column without a case above is empty.
				return EMPTY_STRING;
			}
			else if (o is Link)
			{
				// Most columns match the unresolved Link branch. Status, locker and folder path
				// read from the resolved opposite instead of the child endpoint.
				Link link = (Link) o;
				Link.Endpoint localEnd = link.getChildEndpoint();

				Server server = link.getServer();

				Type folderType = server.getTypes().FOLDER;
				
				switch (col)
				{
					case ITEM_LINKS_CREATED_BY_COLUMN_INDEX: 
						return link.getCreatedBy().getName();

					case ITEM_LINKS_CREATED_ON_COLUMN_INDEX: 
						return SDKDisplayNames.getTimeDisplay(link.getCreatedTime());

					case ITEM_LINKS_TYPE_NAME_COLUMN_INDEX: 
						return EMPTY_STRING;

					case ITEM_LINKS_VIEW_COLUMN_INDEX: 
						return SDKDisplayNames.getViewName(server, localEnd.getViewID(), false);

					case ITEM_LINKS_FOLDER_COLUMN_INDEX: 
						return SDKDisplayNames.getFromCatalog(localEnd.getFolderObjectID(), folderType, false);

					case ITEM_LINKS_ITEMTYPE_COLUMN_INDEX: 
						return SDKDisplayNames.getTypeDisplayName(localEnd.getType());

					case ITEM_LINKS_NAME_COLUMN_INDEX: 
						return SDKDisplayNames.getFromCatalog(localEnd.getObjectID(), localEnd.getType(), false);

					case ITEM_LINKS_DETAILS_COLUMN_INDEX: 
						return SDKDisplayNames.getSecondaryDescriptor(localEnd.getObjectID(), localEnd.getType(), false);

					// Used to be mapped to getRootObjectID()
					case ITEM_LINKS_SELECTION_DOT_NOTATION_COLUMN_INDEX: 
						if (localEnd.isPinned())
							return localEnd.getDotNotation().ToString();
						return EMPTY_STRING;

					case ITEM_LINKS_ITEM_DOT_NOTATION_COLUMN_INDEX: 
						{
							Link.Endpoint ep = link.getParentEndpoint();
							if (ep.isPinned())
								return ep.getDotNotation().ToString();
							return EMPTY_STRING;
						}

					case ITEM_LINKS_COMMENT_COLUMN_INDEX: 
						return link.getComment();

					case ITEM_LINKS_DESCRIPTION_COLUMN_INDEX: 
						return EMPTY_STRING;

					case ITEM_LINKS_CURRENTSTATUS_COLUMN_INDEX: 
					{
						ViewMember otherVm = lw.getResolvedOpposite();
						
						if (otherVm is File)
						{
							File otherFile = (File) otherVm;
							Property statusProp = otherFile.getType().getProperties().find("Status");
							return SDKDisplayNames.getShortDisplayValue(otherFile, statusProp);
						}
						return EMPTY_STRING;
					}

					case ITEM_LINKS_ITEM_LOCKED_BY_COLUMN_INDEX: 
					{
						ViewMember otherVm = lw.getResolvedOpposite();
						if (otherVm != null)
						{
							Property lockerProp = otherVm.getType().getProperties().find("ExclusiveLocker");
							return SDKDisplayNames.getShortDisplayValue(otherVm, lockerProp);
						}
						return EMPTY_STRING;
					}

					case ITEM_LINKS_ITEM_FOLDERPATH_COLUMN_INDEX: 
					{
						// otherVm may be null here. folderPath then finds no folder and returns
						// the unavailable text, unless the folder id is -1, which gives an empty
						// string.
						ViewMember otherVm = lw.getResolvedOpposite();
						return folderPath(otherVm, link.getParentFolderItemID());
					}
				}
				return EMPTY_STRING;
			}
			return EMPTY_STRING;
		}
		
		/// <summary>
		/// An id of -1 means no folder and gives an empty string. The start folder is the source
		/// itself when it is a Folder, or its parent when it is an Item. From that folder's root
		/// the tree is searched for the id, and a miss or a DisembodiedException gives the
		/// unavailable text.
		/// </summary>
		private String folderPath(ViewMember source, int folderItemID)
		{
			try
			{
				if (folderItemID == - 1)
					return EMPTY_STRING;
				
				Folder modeledFolder = null;
				Folder folder = null;
				if (source is Folder)
					folder = (Folder) source;
				else if (source is Item)
					folder = ((Item) source).getParentFolder();
				
				if (folder != null)
					modeledFolder = FolderModel.findFolder(getRootFolder(folder), folderItemID);
				
				if (modeledFolder == null)
					return Res.getString(ResIDs.LINKS_COMPONENT_FOLDER_PATH_UNAVAILABLE);
				
				return modeledFolder.getFolderHierarchy();
			}
			catch (DisembodiedException ex)
			{
			}
			return Res.getString(ResIDs.LINKS_COMPONENT_FOLDER_PATH_UNAVAILABLE);
		}
		
		// get the root folder:   start going through parents until you find one with no parent, which will be the root
		private Folder getRootFolder(Folder f)
		{
			// Recursion depth equals the folder's nesting depth.
			Folder parent = f.getParentFolder();
			if (parent == null)
				return f;
			return getRootFolder(parent);
		}

		//endregion
	
		//-----------------------------------------------------------------------
		//region Accessors and mutators
		
		public virtual Server getLastValidServer()
		{
			// m_lastValidView survives setItem(null), so this still returns the last real item's
			// server.
			if (m_lastValidView != null)
				return m_lastValidView.getServer();
			
			return null;
		}
		
		public virtual void setItem(ViewMember item)
		{
			// Only a different item resets state. The cached trace and enhanced-link collections
			// are dropped so the next update refetches, but m_links keeps the old rows until
			// update runs.
			if (m_viewMember != item)
			{
				m_viewMember = item;
				if (item != null)
				{
					View v = item.getView();
					m_lastValidView = v;
				}
				m_allLinksAndTraces = null;
				m_enhancedLinks = null;
			}
		}

		public virtual ViewMember getItem()
		{
			return m_viewMember;
		}
		
		/// <summary>
		/// Gets a list of descriptions for the servers which were searched for added extra links and traces.
		/// 
		/// Returns an empty array if not applicable.
		/// </summary>
		/// <returns>An array of strings containing server descriptions.</returns>
		public virtual String[] getSearchedServers()
		{
			// Empty when no servers are recorded, external links are off, or only enhanced links
			// are shown.
			int size = (m_searchedServerList != null && m_includeExternalLinks && !m_showEnhancedLinksOnly)?m_searchedServerList.Length:0;
			String[] serverList = new String[size];
			
			if (size > 0)
			{
				for (int i = 0; i < m_searchedServerList.Length; i++)
				{
					serverList[i] = m_searchedServerList[i].getServerInfo().getDescription();
				}
			}
			
			return serverList;
		}

		public virtual void update(IUpdate notify)
		{
			// A missing item, a new item or an audit type gets no rows.
			if (m_viewMember == null || m_viewMember.isNew() || SDKTypeUtils.isAudit(m_viewMember.getType()))
			{
				m_searchedServerList = null;
				m_links = new LinkWrapper[0];
			}
			else if (notify == null)
			{
				// just take the traces from this object and copy them to the table model
				if (m_showEnhancedLinksOnly)
				{
					gatherEnhancedLinks();
					m_links = m_enhancedLinks;
				}
				else
					m_links = copyTraceCollectionToLinkWrapperArray(m_viewMember.getTraces(true));
			}
			else if (m_showLinksInThisViewOnly)
			{
				if (m_viewMember is Item)
				{
					// get the traces
					TraceCollection traces = m_viewMember.getTraces(true);
					
					// check if we are allowed to see external links
					if (!m_includeExternalLinks)
						traces = removeExternalTraces(traces);

					// Get all traces bound to this item
					Trace[] iTraces = (Trace[]) traces.toArray(new Trace[0]);
				
					// Go through all these traces and see if a link is "in this particular view"
					// copy those links to a final TraceCollection
					traces = new TraceCollection();
					for (int i = 0; i < iTraces.Length; i++)
					{
						// if there are no internal links, this must be a composed link, these aren't considered to be in this view
						if (iTraces[i].getSource() != null && iTraces[i].getTarget() != null)
						{
							// ITEM MUST HAVE TWO ENDPOINTS
							// BOTH MUST BE IN THIS VIEW
							if (iTraces[i].getSource().getViewID() == iTraces[i].getTarget().getViewID() && iTraces[i].getSource().getViewID() == m_viewMember.getView().getID())
								traces.add(iTraces[i]);
						}
					}
				
					m_links = copyTraceCollectionToLinkWrapperArray(traces);
				}
				else
				{
					// copy these traces to the final LinkWrapper[]
					m_links = copyTraceCollectionToLinkWrapperArray(m_viewMember.getTraces(true));
				}
			}
			else
			{
				// specify that these items have already been gathered
				if (m_allLinksAndTraces == null)
				{
					m_allLinksAndTraces = m_viewMember.getTraces(true);
					m_allLinksAndTraces.getCache().populate();
				}

				if (m_showEnhancedLinksOnly)
				{
					// Enhanced links are gathered only when not already cached for this item.
					if (m_enhancedLinks == null)
						gatherEnhancedLinks();

					m_links = m_enhancedLinks;
				}
				else if (m_includeExternalLinks)
				{
					GUID fedTrace = m_viewMember.getServer().getAdministration().getConfiguration().getFederatedTraceServer();

					// The federated search runs only when the configured GUID is non-null and
					// differs from a default-constructed GUID, and link support is not started.
					if (fedTrace != null && !fedTrace.Equals(new GUID()))
					{
						// link is not currently started, so we're hooked up to a server with FTS enabled.
						if (LinkSupport.getDefaultLinkSupport().isLinkStarted()==false)
						{
							// go through and gather any external links whose endpoint is this item
							FederatedTraceServerSupport ftss = FederatedTraceServerSupport.getDefaultFederatedTraceServerSupport();
							Server ftsServer = ftss.getFederatedTraceServer(m_viewMember.getServer());

							// check that we're hooked up to a federated trace server
							if (ftsServer!=null)
							{
								TraceCollection traces = new TraceCollection();
								
								// gather all traces on this item
								Project[] projects = ftsServer.getProjects();
								for ( int i=0; i<projects.Length; i++ )
								{
									// get traces which reference a viemember from this repository
									if (StringImpl.indexOf(projects[i].getName(), m_viewMember.getServer().getRepositoryID().ToString()) != -1)
									{
										traces.addAll(projects[i].getDefaultView().getTraces());
									}
								}
							
								// fetch these traces for the specified ViewMember
								TraceCollection viewMemberTraces = traces.getTraces(m_viewMember);
								if (viewMemberTraces != null)
								{
									// copy traces into the main traces collection
									TraceCollection combinedTraces = new TraceCollection();
									
									for (int i=0; i < viewMemberTraces.size(); i++)
									{
										Trace extTrace = (Trace)viewMemberTraces.get(i);
										bool bFound = false;
										
										// see if there is a duplicate of this trace in the main trace collection
										// if so, use the later one, though they should be functionally equivelent
										for (int j=0; j < m_allLinksAndTraces.size(); j++)
										{
											Trace localTrace = (Trace)m_allLinksAndTraces.get(j);
											
											if (extTrace.getVMID() == localTrace.getVMID())
											{
												bFound = true;
												break;
											}
										}
										
										if (!bFound)
										{
											combinedTraces.add(extTrace);
										}
									}

									combinedTraces.addAll(m_allLinksAndTraces);
									
									m_links = copyTraceCollectionToLinkWrapperArray(combinedTraces);
								}
								else
								{
									m_links = copyTraceCollectionToLinkWrapperArray(m_allLinksAndTraces);
								}
							}
							else
							{
								m_links = copyTraceCollectionToLinkWrapperArray(m_allLinksAndTraces);
							}
						}
						else
						{
							m_links = copyTraceCollectionToLinkWrapperArray(m_allLinksAndTraces);
						}
					}
					else
					{
						m_links = copyTraceCollectionToLinkWrapperArray(m_allLinksAndTraces);
					}
				}
				else
				{
					// Filter collection here to remove items that aren't in the same repoistory as the item we started with.
					TraceCollection linksAndTracesInThisRepository = removeExternalTraces(m_allLinksAndTraces);
					
					m_links = copyTraceCollectionToLinkWrapperArray(linksAndTracesInThisRepository);
				}
			}
			
			// Rebuilt rows are re-sorted with the last chosen column and direction, so the user's
			// ordering persists across updates.
			if (m_sortedColumn != -1)
				doSort();

			// The callback fires only after m_links has been replaced.
			if (notify != null)
				notify.serverSearched();
		}

		private TraceCollection removeExternalTraces(TraceCollection linksAndTracesInThisView)
		{
			// Builds a new collection and leaves the input unchanged. A trace survives only if
			// both its source and its target report isInternalLink.
			TraceCollection linksAndTracesInThisRepository = new TraceCollection();

			for (int i= 0; i < linksAndTracesInThisView.size(); ++i)
			{
				Trace trace = (Trace) linksAndTracesInThisView.get(i);

				if (trace.getSource().isInternalLink() && trace.getTarget().isInternalLink())
					linksAndTracesInThisRepository.add(trace);
			}

			return linksAndTracesInThisRepository;
		}
		
		/// <summary>
		/// Wraps each trace with the item's id and a flag telling whether the item is the source.
		/// An empty collection gives an empty array.
		/// </summary>
		private LinkWrapper[] copyTraceCollectionToLinkWrapperArray(TraceCollection traceCollection)
		{
			if (traceCollection.size() == 0) return new LinkWrapper[0];

			java.util.Vector vec = new java.util.Vector();

			for (int i= 0; i < traceCollection.size(); ++i)
			{
				Trace trace = (Trace) traceCollection.get(i);
				LinkValue target = trace.getTarget();
				LinkValue source = trace.getSource();
				// When both ends are external, the first end whose server is connected is
				// resolved. The source end's flag is true when the resolved VMID equals the
				// item's, and the target end's flag is the inverse. If neither server is
				// connected, the trace is left out.
				if (!target.isInternalLink() && !source.isInternalLink())
				{
					if (ServerConnectionsModel.isServerConnected(source.getExternalID()))
					{
						Item item = (Item)((TypedResource) m_viewMember).getServer().getApplication().resolve(source.getExternalID());
						vec.add(new LinkWrapper(m_viewMember.getID(), trace, ((m_viewMember.getVMID() == item.getVMID())?true:false)));
					}
					else if (ServerConnectionsModel.isServerConnected(target.getExternalID()))
					{
						Item item = (Item)((TypedResource) m_viewMember).getServer().getApplication().resolve(target.getExternalID());
						vec.add(new LinkWrapper(m_viewMember.getID(), trace, ((m_viewMember.getVMID() == item.getVMID())?false:true)));
					}
				}
				else if (source != null)
					vec.add(new LinkWrapper(m_viewMember.getID(), trace, ((m_viewMember.getVMID() == source.getVMID())?true:false)));
			}

			return (LinkWrapper[]) vec.toArray(new LinkWrapper[0]);
		}

		//endregion

		// -----------------------------------------------------------------------
		//region Sorting

		private String columnName(int col)
		{
			// Maps each column index to its resource-string header. An unknown index gives an
			// empty header.
			switch (col)
			{
			case ITEM_LINKS_CREATED_BY_COLUMN_INDEX:
				return Res.getString(ResIDs.LINKS_COMPONENT_CREATED_BY_COLUMN_NAME);
			case ITEM_LINKS_CREATED_ON_COLUMN_INDEX:
				return Res.getString(ResIDs.LINKS_COMPONENT_CREATED_ON_COLUMN_NAME);
			case ITEM_LINKS_TYPE_NAME_COLUMN_INDEX:
				return Res.getString(ResIDs.LINKS_TRACE_TYPE_COLUMN_NAME);
			case ITEM_LINKS_VIEW_COLUMN_INDEX:
				return Res.getString(ResIDs.LINKS_COMPONENT_VIEW_COLUMN_NAME);
			case ITEM_LINKS_FOLDER_COLUMN_INDEX:
				return Res.getString(ResIDs.LINKS_COMPONENT_FOLDER_COLUMN_NAME);
			case ITEM_LINKS_ITEMTYPE_COLUMN_INDEX:
				return Res.getString(ResIDs.LINKS_COMPONENT_ITEM_TYPE_COLUMN_NAME);
			case ITEM_LINKS_NAME_COLUMN_INDEX:
				return Res.getString(ResIDs.LINKS_COMPONENT_ITEM_COLUMN_NAME);
			case ITEM_LINKS_DETAILS_COLUMN_INDEX:
				return Res.getString(ResIDs.LINKS_COMPONENT_ITEM_DETAILS_COLUMN_NAME);
			case ITEM_LINKS_SELECTION_DOT_NOTATION_COLUMN_INDEX:
				return Res.getString(ResIDs.LINKS_COMPONENT_ITEM_VERSION_COLUMN_NAME);
			case ITEM_LINKS_ITEM_DOT_NOTATION_COLUMN_INDEX:
				return Res.getString(ResIDs.LINKS_COMPONENT_SELECTION_VERSION_COLUMN_NAME);
			case ITEM_LINKS_COMMENT_COLUMN_INDEX:
				return Res.getString(ResIDs.LINKS_COMPONENT_COMMENT_COLUMN_NAME);
			case ITEM_LINKS_DESCRIPTION_COLUMN_INDEX:
				return Res.getString(ResIDs.LINKS_COMPONENT_DESCRIPTION_COLUMN_NAME);
			case ITEM_LINKS_CURRENTSTATUS_COLUMN_INDEX:
				return Res.getString(ResIDs.CURRENT_STATUS_COLUMN_NAME);
			case ITEM_LINKS_ITEM_LOCKED_BY_COLUMN_INDEX:
				return Res.getString(ResIDs.LINKS_COMPONENT_LOCKED_BY_COLUMN_NAME);
			case ITEM_LINKS_ITEM_FOLDERPATH_COLUMN_INDEX:
				return Res.getString(ResIDs.LINKS_COMPONENT_FOLDER_PATH_COLUMN_NAME);
			}
			return EMPTY_STRING;
		}

		public virtual void refresh()
		{
			// Clearing the field first makes setItem treat the same item as a change, which drops
			// the caches. update must still be called to rebuild the rows.
			ViewMember tmp = m_viewMember;
			m_viewMember = null;
			setItem(tmp);
		}

		public virtual void sort(int column, bool ascending)
		{
			m_sortedColumn = column;
			m_ascending = ascending;
			doSort();
		}

		/// <summary>
		/// A new column starts ascending, and clicking the same column again flips the direction.
		/// </summary>
		public virtual void sort(int column)
		{
			if (column != m_sortedColumn)
			{
				m_sortedColumn = column;
				m_ascending = true;
			}
			else
				m_ascending = !m_ascending;
			doSort();
		}

		private void  doSort()
		{
			// The created-on column is ordered by comparing creation times with QuickSort. Every
			// other column sorts the cell text from getValueAt through L10N.sort.
			if (m_links != null)
			{
				if (!isTimeColumn(m_sortedColumn))
				{
					StringView v = new AnonymousClassStringView(this);
					L10N.sort(m_links, v);
				}
				else
				{
					SortCompare sc = new AnonymousClassSortCompare(this);
					QuickSort.sortArray(m_links, sc);
				}
				
				// Descending order is the ascending result reversed into a new array. Example: for
				// [a,b,c], i=0 takes index 3-1=2, giving [c,b,a].
				if (!m_ascending)
				{
					LinkWrapper[] newOrder = new LinkWrapper[m_links.Length];
					for (int i = 0; i < m_links.Length; i++)
					{
						int pos = i + 1;
						newOrder[i] = m_links[m_links.Length - (pos)];
					}
					m_links = newOrder;
				}
			}
		}

	    /// <summary>
	    /// Supplies the sort text of a row for whichever column is currently sorted.
	    /// </summary>
	    public class AnonymousClassStringView : StringView
	    {
		    public AnonymousClassStringView(ItemLinksTableModel enclosingInstance) 
		    {
			    InitBlock(enclosingInstance);
		    }
		    public virtual System.String getText(System.Object a)
		    {
			    return my.getValueAt(a, my.m_sortedColumn);
		    }

		    void InitBlock(ItemLinksTableModel enclosingInstance)
		    {
			    this.my = enclosingInstance;
		    }
		    ItemLinksTableModel my;
	    }
		
	    public class AnonymousClassSortCompare : SortCompare
	    {
		    public AnonymousClassSortCompare(ItemLinksTableModel enclosingInstance) 
		    {
			    InitBlock(enclosingInstance);
		    }
		    public virtual int compare(System.Object a, System.Object b)
		    {
			    // Rows that aren't wrappers or lack a creation time compare as equal (0) to any
			    // other row.
			    if (a is LinkWrapper && b is LinkWrapper)
			    {
				    LinkWrapper lw1 = (LinkWrapper)a;
				    LinkWrapper lw2 = (LinkWrapper)b;
				    com.tormelin.util.DateTime dt1 = lw1.getCreatedTime();
				    com.tormelin.util.DateTime dt2 = lw2.getCreatedTime();
				    if (dt1 != null && dt2 != null)
				    {
					    return dt1.compareTo(dt2);
				    }
			    }
			    return 0;
		    }

		    void InitBlock(ItemLinksTableModel enclosingInstance)
		    {
			    this.my = enclosingInstance;
		    }
		    ItemLinksTableModel my;
	    }

		public virtual int getSortDirection(int column)
		{
			// Returns 1 for ascending and -1 for descending on the sorted column, and 0 for every
			// other column.
			if (column == m_sortedColumn)
				return (!m_ascending)?- 1:1;
			return 0;
		}

		private bool isTimeColumn(int column)
		{
			// Only created-on is ordered by time; all other columns sort as text.
			return (column == ITEM_LINKS_CREATED_ON_COLUMN_INDEX);
		}

		//endregion

		// -----------------------------------------------------------------------
		//region Settings

		
		public virtual void showEnhancedLinksOnly(bool value)
		{
			// Takes effect on the next update. The cached enhanced links are reused if present.
			m_showEnhancedLinksOnly = value;
		}
		
		public virtual void setIncludeExternalLinks(bool value)
		{
			// Takes effect on the next update. saveSettings persists this value, while the
			// constructor reads it from the options.
			m_includeExternalLinks = value;
		}
		
		public virtual bool getIncludeExternalLinks()
		{
			return m_includeExternalLinks;
		}
		
		/// <summary>
		/// Option keys shared by the constructor and saveSettings.
		/// </summary>
		const String SHOW_EXTERNAL_LINKS_KEY = "show_external_links";
		const String RESOLVE_OTHER_VIEW_LINKS_KEY = "resolve_other_view_links";
		
		public virtual void saveSettings()
		{
			// Reloads the options before writing so other stored values are kept. Only the
			// external-links flag is written, and an IOException is swallowed.
			try
			{
				TormeLinClientOptions opts = TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				opts.setOption(
					SHOW_EXTERNAL_LINKS_KEY,
					(m_includeExternalLinks == false)?WS_OPTION_FALSE:WS_OPTION_TRUE
				);
				opts.save();
			}
			catch (java.io.IOException e)
			{
			}
		}
		
		private void gatherEnhancedLinks()
		{
			// Starts empty so non-items and a null item end up with no enhanced rows.
			m_enhancedLinks = new LinkWrapper[0];
			
			if (m_viewMember != null && m_viewMember is Item)
			{
				View[] views = m_viewMember.getView().getProject().getAccessibleViews();
				
				ObjectList list = new ObjectList();
				// Gathers traces shared across every view the project makes accessible. The source
				// flag compares root object ids, not VMIDs.
				TraceCollection traces = ((Item) m_viewMember).getSharedTraces(views);
				
				Trace[] tracesArray = (Trace[]) traces.toArray(new Trace[0]);
				
				for (int i = 0; i < tracesArray.Length; i++)
					list.add(new LinkWrapper(m_viewMember.getID(), tracesArray[i], ((tracesArray[i].getSource().getRootObjectID() == m_viewMember.getRootObjectID())?true:false)));
				
				m_enhancedLinks = new LinkWrapper[list.size()];
				list.toArray(m_enhancedLinks);
			}
		}
		
		//endregion
		public virtual void  showLinksInThisViewOnly(bool @bool)
		{
			// Defaults to true and takes effect on the next update that is given a non-null
			// notify.
			m_showLinksInThisViewOnly = @bool;
		}
		
		/// <summary>
		/// Indexes must stay contiguous from 0 to 14 to match the 15 columns created in
		/// setupColumns.
		/// </summary>
		private const int ITEM_LINKS_CREATED_BY_COLUMN_INDEX = 0;
		private const int ITEM_LINKS_CREATED_ON_COLUMN_INDEX = 1;
		private const int ITEM_LINKS_TYPE_NAME_COLUMN_INDEX = 2;
		private const int ITEM_LINKS_VIEW_COLUMN_INDEX = 3;
		private const int ITEM_LINKS_FOLDER_COLUMN_INDEX = 4;
		private const int ITEM_LINKS_ITEMTYPE_COLUMN_INDEX = 5;
		private const int ITEM_LINKS_NAME_COLUMN_INDEX = 6;
		private const int ITEM_LINKS_DETAILS_COLUMN_INDEX = 7;
		private const int ITEM_LINKS_SELECTION_DOT_NOTATION_COLUMN_INDEX = 8;
		private const int ITEM_LINKS_ITEM_DOT_NOTATION_COLUMN_INDEX = 9;
		private const int ITEM_LINKS_COMMENT_COLUMN_INDEX = 10;
		private const int ITEM_LINKS_DESCRIPTION_COLUMN_INDEX = 11;
		private const int ITEM_LINKS_CURRENTSTATUS_COLUMN_INDEX = 12;
		private const int ITEM_LINKS_ITEM_LOCKED_BY_COLUMN_INDEX = 13;
		private const int ITEM_LINKS_ITEM_FOLDERPATH_COLUMN_INDEX = 14;
		
		const String EMPTY_STRING = "";
		const String MYLOCK_ICON_FILE = "MyLock.gif";
		const String UNLOCKED_ICON_FILE = "Unlocked.gif";
		const String LOCKED_ICON_FILE = "Locked.gif";
		const String EXTERNAL_LINK_ICON_FILE = "externalLink.gif";
		const String EXTERNAL_LINK_SOURCE_ICON_FILE = "externalLinkSource.gif";
		/// <summary>
		/// Icons are created once per model and reused for every cell that needs them.
		/// </summary>
		IconInfo m_mylock = new IconInfo(MYLOCK_ICON_FILE, 0);
		IconInfo m_unlocked = new IconInfo(UNLOCKED_ICON_FILE, 0);
		IconInfo m_locked = new IconInfo(LOCKED_ICON_FILE, 0);
		IconInfo m_externalLink = new IconInfo(EXTERNAL_LINK_ICON_FILE, 0);
		IconInfo m_externalLinkSource = new IconInfo(EXTERNAL_LINK_SOURCE_ICON_FILE, 0);
		/// <summary>
		/// The current item, the displayed rows, and the two per-item caches that setItem clears.
		/// </summary>
		ViewMember m_viewMember = null;
		LinkWrapper[] m_links = null;
		LinkWrapper[] m_enhancedLinks = null;
		TraceCollection m_allLinksAndTraces = null;
		ITableColumn[] m_cols = null;
		private static readonly String WS_OPTION_FALSE = "false";
		private static readonly String WS_OPTION_TRUE = "true";
		/// <summary>
		/// Read by getSearchedServers; update sets it to null when the item has no rows.
		/// </summary>
		Server[] m_searchedServerList = null;
		/// <summary>
		/// Defaults: view-only filtering on, enhanced-only off.
		/// </summary>
		bool m_showLinksInThisViewOnly = true;
		bool m_showEnhancedLinksOnly = false;
		bool m_includeExternalLinks;
		bool m_resolveOtherViewLinks;
		View m_lastValidView = null;
		/// <summary>
		/// -1 means no column is sorted, so update skips re-sorting.
		/// </summary>
		int m_sortedColumn = - 1;
		bool m_ascending;
		
		/// <summary>
		/// Callback that update invokes after rebuilding rows, only when a non-null notifier is
		/// passed.
		/// </summary>
		public interface IUpdate
		{
			void  serverSearched();
		}
	}
}
