/*
 * Shows the items of one folder and type in a grid (ItemGrid) or a tree (ItemTree). The two
 * controls share the same space, and only one is visible at a time, chosen by m_viewType. Folder,
 * type, filter, scope and view type live in an ItemsManagerContext, which ItemsManager reads to
 * load items and which reconfig pushes into whichever view is showing. Selection changes from
 * either view are deferred through UIUtils.waitAndRun to SelectionChangeTask, which stores them in
 * m_selection and notifies listeners. reconfig wraps each reload in
 * SuspendSelection/ResumeSelection so the selection event is raised once for the net change. The
 * FilterChooser combo box and the FilterAndQueryManager are kept in step through m_changingFilter,
 * which is set whenever code selects a filter itself so the chooser's change handler does not
 * start a second reload.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using com.tormelin;
using com.elrevia.tormelin.gui.model;
using DevExpress.XtraGrid.Views.Grid;
using Type = com.tormelin.Type;
using View = com.tormelin.View;

namespace com.elrevia.tormelin.gui
{

public class ItemsPane 
	: System.Windows.Forms.UserControl
	, ItemContainer
	, ICollapsable
	, IViewContext
	, INewItemContext
	, ShortcutContainer
	, IFilteredItems
	, IFolderSelection
	, IScopable
	, ILinkSupport
	, ISearchable
	, IViewTypeContext
{
	/// <summary>
	/// Stops fireChanged from calling OnItemSelectionChanged handlers and records the current
	/// selection object so ResumeSelection can tell whether anything changed while suspended.
	/// Desktop listeners are not gated and still get activeItemChanged.
	/// </summary>
	private void  SuspendSelection()
	{
		m_fireSelectionChanged = false;
		m_oldSelection = m_selection;
	}
	
	private void  ResumeSelection()
	{
		m_fireSelectionChanged = true;
		IViewMembers selection = m_selection;
		// IViewMembers is an interface, so == compares references. Any SelectionChangeTask that
		// ran during the suspension replaced m_selection, and that counts as a change even if the
		// new list holds the same items.
		if (!(selection == m_oldSelection))
			fireChanged(new ItemSelectionChangedEventArgs(m_oldSelection, selection));
	}
	
	
	private void  fireChanged(ItemSelectionChangedEventArgs args)
	{
		// The handler is skipped while selection is suspended, but fireActiveItemChanged below
		// runs on every call.
		if (m_itemSelectionChanged != null && m_fireSelectionChanged)
			m_itemSelectionChanged(this, args);
		fireActiveItemChanged();
	}
	
	private FilterAndQueryManager m_faqManager = new FilterAndQueryManager();
	/// <summary>
	/// Null only until the constructor creates it, or after setItemsManagerContext(null). The key
	/// and double-click handlers check it; the getters below do not.
	/// </summary>
	private ItemsManagerContext m_context = null;
	private ItemsManager m_manager = new ItemsManager();
	/// <summary>
	/// Latest selection reported by the grid or tree through SelectionChangeTask; starts as an
	/// empty list.
	/// </summary>
	private IViewMembers m_selection = new ViewMemberList();
	
	private FindContext m_findContext = new FindContext();
	
	/// <summary>
	/// Either ItemGrid.TABLE_VIEW or ItemGrid.TREE_VIEW. It starts as table, matching the tree
	/// being hidden in InitializeComponent.
	/// </summary>
	private int m_viewType = ItemGrid.TABLE_VIEW;
	
	/// <summary>
	/// True while code selects a filter in the chooser itself, so filterSelectionChanged ignores
	/// the resulting SelectedIndexChanged.
	/// </summary>
	private bool m_changingFilter = false;
	/// <summary>
	/// One-shot flag read by setFolder to reload even when the folder is unchanged; setFolder
	/// always clears it.
	/// </summary>
	private bool m_forceRefresh = false;
	
	private ItemTree itemTree;
	private ItemGrid itemTable;
	
	private LinkSupport m_linkSupport = LinkSupport.getDefaultLinkSupport();
	
	private FilterChooser m_filterChooser = new FilterChooser();
	private ErrorHandler m_handler;
	
	/// <summary>
	/// Lowercase prefix typed so far in the grid's type-ahead search; null when no match is in
	/// progress.
	/// </summary>
	private string incrementalMatch;
	private System.ComponentModel.Container components = null;
	private ItemSelectionChangedHandler m_itemSelectionChanged = null;
	private bool m_fireSelectionChanged = true;
	private IViewMembers m_oldSelection = null;
	private java.util.Vector m_desktopListeners = new java.util.Vector();
	private java.util.Vector m_statusBarListeners = new java.util.Vector();
	/// <summary>
	/// Created only for types that have a ReadStatus property; reconfig sets it to null for the
	/// duration of a reload.
	/// </summary>
	private MarkAsReadModel m_markReadModel = null;
	private IProcessItemContext m_processItemContext = null;
	
	//-------------------------------------------------------------------------
	// Selection Change events and listeners
	//-------------------------------------------------------------------------
	public virtual event ItemSelectionChangedHandler OnItemSelectionChanged
	{
		add
		{
			// The event is backed by a plain delegate field so fireChanged can test the suspension
			// flag before invoking it.
			m_itemSelectionChanged = (ItemSelectionChangedHandler) System.Delegate.Combine(m_itemSelectionChanged, value);
		}
		
		remove
		{
			m_itemSelectionChanged = (ItemSelectionChangedHandler) System.Delegate.Remove(m_itemSelectionChanged, value);
		}
		
	}
	public ItemsPane()
	{
		m_handler = new ErrorHandlerImpl(this);
		// Creates itemTable and itemTree, so it must run before any of the handler wiring below.
		InitializeComponent();
		itemTable.enableDrag();
		itemTree.enableDragAndDrop();
		itemTable.OnItemSelectionChanged += new ItemSelectionChangedHandler(this.table_Changed);
		// Both views feed the same handler, so m_selection reflects whichever view raised the
		// change last.
		itemTree.OnItemSelectionChanged += new ItemSelectionChangedHandler(this.table_Changed);
		
		//setup filter chooser
		m_filterChooser.setFilterAndQueryManager(m_faqManager);
		m_filterChooser.resetFromModel();
		m_filterChooser.SelectedIndexChanged += new EventHandler(this.filterSelectionChanged);
		
		itemTable.addGridViewDoubleClickHandler(new EventHandler(handleTableDoubleClick));
		itemTree.DoubleClick += new EventHandler(handleDoubleClick);
		itemTable.addGridViewKeyPressHandler(new KeyPressEventHandler(this.itemsTable_KeyPressed));
		itemTable.addGridViewKeyDownHandler(new KeyEventHandler(this.itemsTable_KeyDown));
		
		m_linkSupport.addLinkSupportListener(new ItemsPane.LinkSupportHandler(this));
		
		// The context is created last; until then the key and double-click handlers, which check
		// m_context, do nothing.
		m_context = new ItemsManagerContext();
		m_manager.setContext(m_context);
	}
	
	public virtual void  addDesktopOperationListener(DesktopOperationListener l)
	{
		m_desktopListeners.addElement(l);
	}
	
	public virtual void  removeDesktopOperationListener(DesktopOperationListener l)
	{
		m_desktopListeners.removeElement(l);
	}
	
	public virtual void  addStatusBarListener(StatusBarListener l)
	{
		m_statusBarListeners.addElement(l);
	}
	
	public virtual void  removeStatusBarListener(StatusBarListener l)
	{
		m_statusBarListeners.removeElement(l);
	}
	
	public virtual void  setProcessItemContext(IProcessItemContext ctx)
	{
		m_processItemContext = ctx;
	}
	
	public virtual IProcessItemContext getProcessItemContext()
	{
		return m_processItemContext;
	}
	
	//---------------------------------------------------------------------------
	// ListenerSupport listeners has double click listener so that the
	// double click actions are sent to the listener(s)
	//---------------------------------------------------------------------------
	
	private void  handleTableDoubleClick(System.Object source, System.EventArgs e)
	{
		// Opens only when exactly one row is selected and that selection is not a group row as
		// reported by isSingleSelectionAndGroup.
		if (m_context != null)
		{
			Type type = m_context.getType();
			if (type != null)
			{
				IViewMembers itemSelection = itemTable.getSelectedItems();
				if (itemSelection.size() == 1 && !itemTable.isSingleSelectionAndGroup())
					handleDoubleClick(source, e);
			}
		}
	}
	
	private void  handleDoubleClick(System.Object source, System.EventArgs e)
	{
		if (m_context != null)
		{
			Type type = m_context.getType();
			if (type != null)
			{
				// The type is captured now, so the task opens items as the current type even if
				// the context changes before it runs.
				java.lang.Runnable doWait = new ItemsPane.OpenItemTask(this, type);
				UIUtils.waitAndRun((System.Windows.Forms.Control)this, doWait, null, false);
			}
		}
	}
	
	public virtual void  addItemTransferListener(ItemTransferListener itl)
	{
		if (itemTree != null)
			itemTree.addItemTransferListener(itl);
	}
	
	public virtual void  removeItemTransferListener(ItemTransferListener itl)
	{
		if (itemTree != null)
			itemTree.removeItemTransferListener(itl);
	}
	
	/// <summary>
	/// Keypad minus, Left, keypad plus, Right and keypad multiply map to group-expansion codes for
	/// expandSelectedGroup. The key is marked handled only if that call reports true, so otherwise
	/// the grid still receives it. Home and End move to the first or last row, with Shift extending
	/// the selection. Return opens the selection like a double-click.
	/// </summary>
	virtual public void itemsTable_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs kea)
	{
		if (m_context != null)
		{
			// Convert KeyPressed to control code
			int group = - 1;
			if (kea.KeyCode.Equals(System.Windows.Forms.Keys.Subtract))
			{
				group = ItemGrid.COLLAPSE_GROUP;
			}
			else
				if (kea.KeyCode.Equals(System.Windows.Forms.Keys.Left))
			{
				group = ItemGrid.COLLAPSE_GROUP_OR_MOVE;
			}
			else
				if (kea.KeyCode.Equals(System.Windows.Forms.Keys.Add))
			{
				group = ItemGrid.EXPAND_GROUP;
			}
			else
				if (kea.KeyCode.Equals(System.Windows.Forms.Keys.Right))
			{
				group = ItemGrid.EXPAND_GROUP_OR_MOVE;
			}
			else
				if (kea.KeyCode.Equals(System.Windows.Forms.Keys.Multiply))
			{
				group = ItemGrid.EXPAND_GROUP_AND_DESCENDANTS;
			}
			else
				if (kea.KeyCode.Equals(System.Windows.Forms.Keys.Home))
			{
				itemTable.moveHome(kea.Shift);
				kea.Handled = true;
			}
			else
				if (kea.KeyCode.Equals(System.Windows.Forms.Keys.End))
			{
				itemTable.moveEnd(kea.Shift);
				kea.Handled = true;
			}
			else
				if (kea.KeyCode.Equals(System.Windows.Forms.Keys.Return))
			{
				handleDoubleClick(null, null);
				kea.Handled = true;
			}
			if (group >= 0)
			{
				if (itemTable.expandSelectedGroup(group))
					kea.Handled = true;
			}
		}
	}
	
	/// <summary>
	/// Grid type-ahead: each typed character extends incrementalMatch, and the first item from the
	/// selected row onward whose display value starts with it becomes selected. The search runs
	/// only with exactly one row selected and ignores Tab.
	/// </summary>
	virtual public void itemsTable_KeyPressed(System.Object sender, System.Windows.Forms.KeyPressEventArgs kea)
	{
		if (m_context != null)
		{
			char keyChar = kea.KeyChar;
			DevExpress.XtraGrid.Views.Grid.GridView jTable= itemTable.getGridView();
			if (keyChar != '\t' && jTable.SelectedRowsCount == 1)
			{
				int num = jTable.SelectedRowsCount;
				// Sentinel meaning no usable row; it is checked again below before searching.
				int row =- 999999;
				if (num == 1)
				{
					row = jTable.GetSelectedRows()[0];
					//if any parent nodes are selected, jump to child
					while (row < 0 && row != -999999)
					{
						int childRow = jTable.GetChildRowHandle(row, 0);
						row = childRow;
						incrementalMatch = null;  //reset match
					}
				}
				
				
				if (row != - 999999)
				{
					String newMatch = findMatch(row, incrementalMatch, keyChar);
					// Example: incrementalMatch is "ab" and 'c' is typed. The first call looks for
					// "abc" from the selected row. If nothing matches, the second call looks for
					// just "c" from the next row, so repeated letters step through items.
					if (newMatch == null && incrementalMatch != null)
					{
						//if we didn't find a match and the previous attempt was in progress
						//then we check again from the next line using just the last char.
						newMatch = findMatch(row + 1, null, keyChar);
					}
					incrementalMatch = newMatch;
					if (newMatch != null)
						kea.Handled = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Compares lowercase display values of the property in the filter's first column, using an
	/// ordinal starts-with test. The check is IndexOf == 0. First, if the row at the given index no
	/// longer starts with prevMatch, prevMatch is dropped and only the current character is
	/// searched. The scan runs from row to the end of getAllItems with no wrap-around. It selects
	/// the first hit in the grid and returns the prefix it matched, or null. Example: the row reads
	/// "Alpha", prevMatch is "al" and 'p' is typed, so "alp" matches that same row and is returned.
	/// </summary>
	private System.String findMatch(int row, System.String prevMatch, char current)
	{
		Type type = getItemType();
		Filter.Column[] columns = getFilter().getColumns();
		int propertyId = columns[0].getProperty().getID();
		Property property = type.getProperties().find(propertyId);
		System.String itemValue;
		ViewMember item;
		IViewMembers items = getAllItems();
		// Only a non-empty prefix is rechecked; the second, fallback call passes null and skips
		// this.
		if (prevMatch != null && prevMatch.Length>0)
		{
			//preceeding chars found, test line to see if it still matches
			item = items.getAt(row);
			itemValue = SDKDisplayNames.getDisplayValue(item, property).ToLower();
			if (itemValue.IndexOf(prevMatch, StringComparison.Ordinal) != 0)
			{
				prevMatch = null;  //no match of any kind, null it out.
			}
		}
		if (row >= 0)
		{
			// The concatenation with an empty string turns the char into a one-character string
			// before lowercasing.
			System.String currentMatch = (""+current).ToLower();
			if (prevMatch != null)
			{
				currentMatch = prevMatch + currentMatch;
			}
			for (int index = row; index < items.size(); index++)
			{
				item = items.getAt(index);
				if (item != null)
				{
					itemValue = SDKDisplayNames.getDisplayValue(item, property).ToLower();
					if (itemValue.IndexOf(currentMatch, StringComparison.Ordinal) == 0)
					{
						itemTable.setSelectItem(item);
						return currentMatch;
					}
				}
			}
		}
		return null;
	}
	
	private void  filterSelectionChanged(System.Object source, System.EventArgs e)
	{
		// Selections made by code are applied by the caller itself, so only user picks reach
		// FilterSelectionTask.
		if (m_changingFilter)
			return ;
		java.lang.Runnable doWork = new ItemsPane.FilterSelectionTask(this);
		UIUtils.waitAndRun((System.Windows.Forms.Control)this, doWork);
	}
	
	public virtual LinkSupport getLinkSupport()
	{
		return m_linkSupport;
	}
	
	public virtual FilterAndQueryManager getFilterAndQueryManager()
	{
		return m_faqManager;
	}
	
	/// <summary>
	/// Attached to each popup of the pane's menus so OpMenuItem.fixEnablement gets the menu every
	/// time it opens; non-Menu sources are ignored.
	/// </summary>
	private void  fixContextMenu(System.Object source, System.EventArgs e)
	{
		if (source is Menu)
			OpMenuItem.fixEnablement((Menu) source);
	}
	
	public virtual void  setContextMenu()
	{
		// The old menu is disposed only after the new one has replaced it, so the control never
		// holds a disposed menu.
		ContextMenu oldMenu = this.ContextMenu;
		
		if (m_context == null)
		{
			ContextMenu = null;
		}
		else
		{
			DotNetMenuBuilder menu = new DotNetMenuBuilder(this, m_handler);
			ContextMenu pop = menu.startContextMenu();
			pop.Popup += new EventHandler(fixContextMenu);
			// On popup, the grid also selects the row under the mouse.
			pop.Popup += new System.EventHandler(itemTable.selectRowBasedOnMouseLocation);
			
			com.elrevia.tormelin.gui.model.action.DefaultMenus.buildItemListContextMenu(menu, this);
			ContextMenu = pop;
		}
		if (oldMenu != null)
		{
			oldMenu.Dispose();
		}
	}
	
	public virtual View[] getRelatedViews()
	{
		// Null when there is no process-item context or no view for the current folder.
		if (m_processItemContext != null && getView() != null)
			return m_processItemContext.getRelatedActiveViews(getView());
		return null;
	}
	
	public virtual void  forceRefreshOnSetFolder()
	{
		m_forceRefresh = true;
	}
	
	public virtual void  setFolder(Folder folder, IFolderTreeModel model,
		bool isFolderTreeRefreshing, bool includeNIVFolders)
	{
		try
		{
			// Folders are compared by reference. A reload happens only on a different folder
			// object or after forceRefreshOnSetFolder.
			if ((m_context.getFolder() != folder) || m_forceRefresh)
			{
				m_context.setFolder(folder);
				m_context.setFolderTreeModel(model);
				m_context.setIncludeNIVFolders(includeNIVFolders);
				
				//reset to local scope if required
				if (!isFolderTreeRefreshing && resetScopeToLocalOnFolderChange())
					m_context.setFullScope(false);
				
				reconfig(false, false, null);
				setContextMenu();
			}
		}
		finally
		{
			// Cleared in finally so the force flag is used at most once, even if reconfig throws.
			m_forceRefresh = false;
		}
	}
	
	public virtual IViewMembers getItemSelection()
	{
		return m_selection;
	}
	
	public virtual System.String getQueryName(int id)
	{
		Query[] list = new Query[0];
		if (m_context != null)
		{
			Type type = m_context.getType();
			if (type != null)
				list = type.getQueries();
		}
		// -1 means no query and returns null without searching.
		if (id == - 1)
			return null;
		// Linear search of the current type's queries by ID. Also returns null when there is no
		// context or type, since the list is then empty.
		for (int i = 0; i < list.Length; i++)
			if (id == list[i].getID())
				return list[i].getName();
		return null;
	}
	
	protected override void  Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
				components.Dispose();
			
			// break circular link
			ContextMenu m = this.ContextMenu;
			this.ContextMenu = null;
			if (m != null)
			{
				m.Dispose();
			}
			
			// dispose even FilterChooser
			this.m_filterChooser.setFilterAndQueryManager(null);
			this.m_filterChooser.Dispose();
			this.m_filterChooser = null;
		}
		base.Dispose(disposing);
	}
	
	/// <summary>
	/// Both views are docked to fill the same area. The tree starts hidden, so the grid shows
	/// first. The grid is handed the pane before layout so it can pass it on to other forms.
	/// </summary>
	private void  InitializeComponent()
	{
		itemTree = new ItemTree();
		itemTable = new ItemGrid();
		
		//give the ItemGrid Component a reference to the parent so that this can be passed in 
		//another Form or UIControl.
		this.itemTable.setItemsPane(this);
		this.SuspendLayout();
		
		// 
		// itemTree
		// 
		itemTree.Dock = System.Windows.Forms.DockStyle.Fill;
		itemTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
		itemTree.Location = new System.Drawing.Point(0, 0);
		itemTree.Name = "itemTree";
		itemTree.setSelectedItem(null);
		itemTree.Size = new System.Drawing.Size(10, 10);
		itemTree.TabIndex = 0;
		itemTree.Visible = false;
		
		// 
		// itemTable
		// 
		itemTable.Dock = System.Windows.Forms.DockStyle.Fill;
		itemTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
		itemTable.Location = new System.Drawing.Point(0, 0);
		itemTable.Name = "itemTable";
		itemTable.Size = new System.Drawing.Size(10, 10);
		itemTable.TabIndex = 0;
		
		// 
		// ItemsPane
		// 
		
		this.Controls.Add(itemTree);
		this.Controls.Add(itemTable);
		this.Name = "ItemsPane";
		this.Size = new System.Drawing.Size(10, 10);
		this.ResumeLayout(false);
	}
	
	public virtual ItemsManagerContext getItemsManagerContext()
	{
		return m_context;
	}
	
	public virtual bool canShowViewType(int viewType)
	{
		if (viewType == ItemGrid.TABLE_VIEW)
			return true;
		else
			if (viewType == ItemGrid.TREE_VIEW)
			{
				// The tree is offered only when SDKTypeUtils.isTreeType accepts the current type.
				return SDKTypeUtils.isTreeType(getType());
			}
		return false;
	}
	
	public virtual void  showViewType(int viewType)
	{
		// Does nothing unless the view is allowed and not already showing, but
		// fireActiveItemChanged below runs either way.
		if (canShowViewType(viewType) && !isShowingViewType(viewType))
		{
			m_viewType = viewType;
			m_context.setViewType(viewType);
			
			//swap the panel!
			itemTree.Visible = (m_viewType == ItemGrid.TREE_VIEW);
			itemTable.Visible = (m_viewType == ItemGrid.TABLE_VIEW);
			
			//reconfig the panel to paint the new component
			IViewMembers sels = getSelectedItems();
			ViewMember sel = null;
			if (sels != null && sels.size() > 0)
				sel = sels.getAt(0);
			reconfig(false, true, sel);
		}
		fireActiveItemChanged();
	}
	
	/// <summary>
	/// Requires both a matching m_viewType and the control's Visible flag. WinForms reports Visible
	/// as false while any parent is hidden, so in that state both checks fail and callers take
	/// their grid branch.
	/// </summary>
	public virtual bool isShowingViewType(int viewType)
	{
		if (viewType == m_viewType)
		{
			if (viewType == ItemGrid.TABLE_VIEW)
				return itemTable.Visible;
			else
				if (viewType == ItemGrid.TREE_VIEW)
				return itemTree.Visible;
		}
		return false;
	}
	
	/// <summary>
	/// Keeps its own ItemsManagerContext built from value rather than value itself. The first
	/// selected item is captured before the switch.
	/// </summary>
	public virtual void  setItemsManagerContext(ItemsManagerContext value)
	{
		int oldViewType = m_viewType;
		IViewMembers sels = getSelectedItems();
		ViewMember sel = null;
		if (sels != null && sels.size() > 0)
			sel = sels.getAt(0);
		if (value == null)
		{
			m_context = null;
		}
		else
		{
			m_context = new ItemsManagerContext(value);
			showViewType(m_context.getViewType());
		}
		// The double cast through object is needed because the two Type classes are unrelated at
		// compile time.
		m_faqManager.setType((ViewMember.Type) (object) m_context.getType());
		m_filterChooser.resetFromModel();
		//now set the FAQ manager's filter and select it in the Chooser
		try
		{
			m_changingFilter = true;
			Filter filter = m_context.getFilter();
			if (filter != null)
			{
				// The context's filter is swapped for the manager's instance with the same ID, so
				// chooser and context hold the same object.
				filter = m_faqManager.getFilter(filter.getID());
				m_filterChooser.selectFilter(filter);
				m_context.setFilter(filter);
			}
		}
		finally
		{
			m_changingFilter = false;
		}
		checkMarkReadModel(m_context.getType());
		// changedViewType is true only when showViewType actually switched views, so the old
		// selection is restored across the swap.
		reconfig(false, m_viewType != oldViewType, sel);
	}
	
	//the MarkAsReadModel snags the selection and alters the read status of files in selection.
	//it is only for CR and PR type.
	private void  checkMarkReadModel(Type type)
	{
		//assumption - only certain types have Read status property, namely Problems and Change Request
		if (type != null && type.getProperties().find("ReadStatus") != null)
		{
			// Created once and reused. If the new type lacks ReadStatus, any existing model is
			// left in place.
			if (m_markReadModel == null)
				m_markReadModel = new MarkAsReadModel();
			m_markReadModel.setItemContainer(this);
		}
	}
	
	// add the selectionChanged
	private void  table_Changed(object o, ItemSelectionChangedEventArgs e)
	{
		// The view's event is not handled inline; SelectionChangeTask updates m_selection when
		// waitAndRun runs it.
		java.lang.Runnable doWork = new ItemsPane.SelectionChangeTask(this, e);
		UIUtils.waitAndRun((System.Windows.Forms.Control)this, doWork);
	}
	
	private bool resetScopeToLocalOnFolderChange()
	{
		// Defaults to true, and any exception while reading the options leaves it true.
		bool options = true;
		try
		{
			TormeLinClientOptions ops = TormeLinClientOptions.getDefault();
			ops.reloadIfNeeded();
			//in absence of a value, we'll still allow client to change to local scope
			options = ops.getWorkspaceChangeScopeFolder();
		}
		catch (System.Exception)
		{
		}
		return options;
	}
	
	public virtual void  refreshFiltersList()
	{
		try
		{
			m_changingFilter = true;
			// The current filter is read before the manager reloads its list.
			Filter filter = m_context.getFilter();
			m_faqManager.refresh();
			m_filterChooser.resetFromModel();
			if (filter != null)
			{
				// Saved filters are re-fetched by ID so they point at the reloaded instance. An
				// unsaved new filter has no stored counterpart and is kept as is.
				if (!filter.isNew())
					filter = m_faqManager.getFilter(filter.getID());
				m_filterChooser.selectFilter(filter);
				m_context.setFilter(filter);
			}
		}
		finally
		{
			m_changingFilter = false;
		}
		refreshFilterChooser();
	}
	
	public virtual void  refresh(bool collapse, bool scrollToItem)
	{
		refreshFiltersList();
		reconfig(collapse, false, null, scrollToItem);
	}
	
	private void  reconfig(bool collapse, bool changedViewType, ViewMember oldSelection)
	{
		reconfig(collapse, changedViewType, oldSelection, true);
	}
	
	/// <summary>
	/// Reloads items from m_manager and pushes the context into whichever view is showing,
	/// preserving selection and, for the grid, expanded groups. Selection events are suspended and
	/// the mark-read model is removed for the duration. The finally block restores both even if
	/// loading throws.
	/// </summary>
	private void  reconfig(bool collapse, bool changedViewType,
		ViewMember oldSelection, bool scrollToItem)
	{
		Debug.debug("Starting ItemsPane.reconfig()");
		long start = java.lang.System.currentTimeMillis();
		this.SuspendSelection();
		MarkAsReadModel tmp = m_markReadModel;
		try
		{
			// we do not want to trigger modified status when calling setComponents() here
			m_markReadModel = null;
			m_manager.setContext(m_context);
			// The loaded list is passed only to the grid. The tree is given folder, type, scope
			// and filter and is left to populate itself.
			IViewMembers items = m_manager.getItems();
			if (isShowingViewType(ItemGrid.TREE_VIEW))
			{
				ViewMember selectedItem = itemTree.getSelectedItem();
				
				itemTree.BeginUpdate();
				try
				{
					// Tree refresh is suspended so the four setters below do not each trigger a
					// rebuild.
					itemTree.SuspendTreeRefresh();
					itemTree.setFolder(m_context.getFolder());
					itemTree.setItemType(m_context.getType());
					itemTree.setFullScope(m_context.getFullScope());
					itemTree.setFilter(m_context.getFilter());
					itemTree.ResumeTreeRefresh();
				}
				finally
				{
					itemTree.EndUpdate();
				}
				//restore selected item
				int selectedID =- 1;
				// After a view swap, the item from the other view is reselected. Otherwise the
				// tree's own previous selection is used. Lookup is by ID because the nodes may be
				// new objects; -1 finds nothing.
				if (changedViewType)
					selectedID = (oldSelection != null) ? oldSelection.getID() : - 1;
				else
					selectedID = (selectedItem != null) ? selectedItem.getID() : - 1;
				selectedItem = itemTree.findItemByID(selectedID);
				if (selectedItem != null)
					itemTree.setSelectedItem(selectedItem, scrollToItem);
			}
			else
			{
				itemTable.BeginUpdate();
				try
				{
					// Selection and expanded groups are captured before setItemsAndFilter replaces
					// the rows, then restored unless collapse was asked for.
					object selectedRowObjects = itemTable.getSelectedRowObjects();
					object expandedGroupNodes = itemTable.getExpandedGroupNodes();
					ExtraPersonalOptions.cacheShowDeletedFileStatuses();
					itemTable.setItemsAndFilter(items, m_context.getFilter());
					if (!collapse)
					{
						itemTable.selectRowObjects(selectedRowObjects);
						itemTable.expandGroupNodes(expandedGroupNodes);
					}
					if (changedViewType && (oldSelection != null))
					{
						//setSelectedItems deals with groups and rows sanely
						ViewMemberList sels = new ViewMemberList(oldSelection);
						itemTable.setSelectedItems(sels);
					}
				}
				finally
				{
					itemTable.EndUpdate();
				}
				// Make sure the current selection is showing, but only on reconfig,
				// not on refresh (even after like a save)
				if (scrollToItem)
					itemTable.scrollToFirstSelection();
			}
		}
		finally
		{
			this.ResumeSelection();
			m_markReadModel = tmp;
		}
		long end2 = java.lang.System.currentTimeMillis();
		Debug.debug("ItemsPane reconfig took " + (end2-start) + "ms");
	}
	
	public virtual IViewMembers getSelectedItems()
	{
		return getItemSelection();
	}
	
	/// <summary>
	/// In the grid, findMatch indexes this list by row handle; otherwise this returns the manager's
	/// list.
	/// </summary>
	public virtual IViewMembers getAllItems()
	{
		if (isShowingViewType(ItemGrid.TABLE_VIEW))
			return itemTable.getItems();
		else
			return m_manager.getItems();
	}
	
	public virtual void  expandAll()
	{
		if (isShowingViewType(ItemGrid.TREE_VIEW))
			itemTree.ExpandAll();
		else
			itemTable.ExpandAll();
	}
	
	public virtual void  collapseAll()
	{
		if (isShowingViewType(ItemGrid.TREE_VIEW))
			itemTree.CollapseAll();
		else
			itemTable.CollapseAll();
	}
	
	public virtual void  selectAll()
	{
		if (isShowingViewType(ItemGrid.TREE_VIEW))
			return ;
		itemTable.selectAll();
	}
	
	public virtual GroupNode[] getCurrentGrouping()
	{
		if (isShowingViewType(ItemGrid.TREE_VIEW))
			return null;
		return itemTable.getCurrentGrouping();
	}
	
	public virtual Folder getFolder()
	{
		return m_context.getFolder();
	}
	
	public virtual Type getType()
	{
		return m_context.getType();
	}
	
	public virtual void  setType(View view, Type type)
	{
		m_context.setType(type);
		m_faqManager.setType((ViewMember.Type) (object) type);
		m_filterChooser.resetFromModel();
		if (type != null)
		{
			Filter filter = m_faqManager.getValidDisplayableFilter(view);
			//need to ValidDisplayableFilter because we get called
			//on Type changes (folder etc) which could have changed
			//the list of filters
			setFilter(filter);
			m_context.setFilter(filter);
			if (canShowViewType(ItemGrid.TREE_VIEW))
			{
				m_context.setViewType(ItemGrid.TREE_VIEW);
				showViewType(ItemGrid.TREE_VIEW);
			}
			else
			{
				m_context.setViewType(ItemGrid.TABLE_VIEW);
				showViewType(ItemGrid.TABLE_VIEW);
			}
		}
		checkMarkReadModel(type);
		setContextMenu();
		fireActiveTypeChanged();
	}
	
	public virtual void  itemsAdded(IViewMembers items)
	{
		reconfig(false, false, null);
	}
	
	public virtual void  itemsRemoved(IViewMembers remove)
	{
		reconfig(false, false, null);
	}
	
	public virtual void  refreshProperties(IViewMembers items)
	{
		m_manager.refreshProperties(items);
		if (isShowingViewType(ItemGrid.TREE_VIEW))
			itemTree.updateNodeUI();
		else
		{
			// Empty BeginUpdate/EndUpdate pair on the grid after its item properties were
			// refreshed.
			itemTable.BeginUpdate();
			itemTable.EndUpdate();
		}
		this.Refresh();
	}
	
	public virtual View getView()
	{
		if (m_context.getFolder() != null)
			return ((ViewMember) m_context.getFolder()).getView();
		return null;
	}
	
	public virtual void  notifyProcessItemChanged(bool itemStateChanged)
	{
		// A state change of the process item notifies activeViewChanged only. Other changes go to
		// the status bar and activeItemChanged.
		if (itemStateChanged)
			fireActiveViewChanged();
		else
		{
			fireStatusBarProcessItemChanged();
			fireActiveItemChanged();
		}
	}
	
	public virtual bool isFullScope()
	{
		return m_context.getFullScope();
	}
	
	//these two could to through the Filter view for Col and Grouping info.
	public virtual Filter getCPFilter()
	{
		return null;
	}
	
	public virtual System.String getSelectedViewer()
	{
		return null;
	}
	
	public virtual Filter getFilter()
	{
		Filter filter = null;
		// The showing view's own filter takes precedence; the context's filter is used only when
		// the view has none.
		if (isShowingViewType(ItemGrid.TREE_VIEW))
			filter = itemTree.getFilter();
		else
			filter = itemTable.getFilter();
		if (filter == null)
			filter = m_context.getFilter();
		return filter;
	}
	
	public virtual Query getQuery()
	{
		return m_manager.getQuery();
	}
	
	public virtual void  filterChanged()
	{
		//ItemGrid and ItemTree fire these events. set in context and reconfig.
		if (isShowingViewType(ItemGrid.TREE_VIEW))
			m_context.setFilter(itemTree.getFilter());
		else
			m_context.setFilter(itemTable.getFilter());
		// Called on the grid regardless of which view raised the change.
		itemTable.refreshFilterOnReconfig();
		reconfig(false, false, null);
		//reset chooser so CPs are there.
		refreshFilterChooser();
	}
	
	public virtual void  selectItems(IViewMembers items)
	{
		// The tree holds one selected item, so only the first of items is used. Null or empty
		// leaves it unchanged. The same applies to the two methods below.
		if (isShowingViewType(ItemGrid.TREE_VIEW))
		{
			if (items != null && items.size() > 0)
				itemTree.setSelectedItem(items.getAt(0));
		}
		else
		{
			itemTable.selectItems(items);
		}
	}
	
	public virtual void  setSelectedItems(IViewMembers items)
	{
		if (isShowingViewType(ItemGrid.TREE_VIEW))
		{
			if (items != null && items.size() > 0)
				itemTree.setSelectedItem(items.getAt(0));
		}
		else
		{
			itemTable.setSelectedItems(items);
		}
	}
	
	public virtual void  addSelectedItems(IViewMembers items)
	{
		if (isShowingViewType(ItemGrid.TREE_VIEW))
		{
			if (items != null && items.size() > 0)
				itemTree.setSelectedItem(items.getAt(0));
		}
		else
		{
			itemTable.addSelectedItems(items);
		}
	}
	
	public virtual bool getAllowsMultiSelect()
	{
		bool multiSelection = true;
		// Multi-select is reported only for the grid.
		return !isShowingViewType(ItemGrid.TREE_VIEW) && multiSelection;
	}
	
	public virtual int getViewType()
	{
		return m_viewType;
	}
	
	public virtual Type getItemType()
	{
		return m_context.getType();
	}
	
	public virtual void  setFullScope(bool val)
	{
		bool prevVal = m_context.getFullScope();
		// Reloads and notifies only when the scope actually changes.
		if (val != prevVal)
		{
			m_context.setFullScope(val);
			reconfig(false, false, null);
			fireActiveItemChanged();
		}
	}
	
	public virtual FindContext getFindContext()
	{
		return m_findContext;
		
	}
	
	public virtual void  resetCurrentFilter()
	{
		// reset the current filter
		Filter currFilter = getFilter();
		m_faqManager.resetFilter(currFilter);
		
		// there is no need to refreshFilters in ItemsPane.refresh() since we have
		// already called m_faqManager.refresh() and m_faqManager.resetFilter()
		// perform the reload for us
		currFilter = m_faqManager.getFilter(currFilter.getID());
		setFilter(currFilter);
		
		// fix the filter chooser icons
		refreshFilterChooser();
	}
	
	public virtual void  setFilter(Filter filter)
	{
		try
		{
			m_changingFilter = true;
			m_filterChooser.selectFilter(filter);
			// The context takes whatever the chooser reports as selected after the call, not the
			// argument directly. The reload collapses groups.
			m_context.setFilter(m_filterChooser.getSelectedFilter());
			reconfig(true, false, null);
		}
		finally
		{
			m_changingFilter = false;
		}
	}
	
	/// <summary>
	/// Applies each filter with no query whose context is BOTH or SERVER. The loop does not stop at
	/// the first one, so with two such filters reconfig runs twice and the second stays selected.
	/// </summary>
	public virtual bool showAllItems()
	{
		bool found = false;
		try
		{
			m_changingFilter = true;
			foreach (Filter filter in m_faqManager.getFilters())
			{
				int queryID = (filter.getQuery() != null) ? filter.getQuery().getID() : - 1;
				int context = filter.getContext().getID();
				if (queryID == - 1)
					if (context == Filter.Context.BOTH.getID() || context == Filter.Context.SERVER.getID())
					{
						m_context.setFilter(filter); // we need to set the filter
						m_filterChooser.selectFilter(filter);
						reconfig(true, false, null);
						found = true;
					}
			}
			// found reports whether any qualifying filter was applied.
		}
		finally
		{
			m_changingFilter = false;
		}
		return found;
	}
	
	public virtual void  saveCurrentFilter()
	{
		// The dialog is prefilled with the current filter's name and public flag.
		// FilterNameValidator does the saving, and the chooser is refreshed after the dialog
		// closes whatever the outcome.
		Filter filter = getFilter();
		FilterNameComponent comp = new FilterNameComponent();
		ErrorHandlerImpl errors = new ErrorHandlerImpl(comp);
		comp.setName(filter.getName());
		comp.setPublic(filter.isPublic());
		OkCancelDialog feedback = new OkCancelDialog(Res.getString(ResIDs.SAVE_CURRENT_SETTINGS_TITLE));
		feedback.addCenterControl(comp);
		feedback.setInputValidator(new ItemsPane.FilterNameValidator(this, comp, errors, filter));
		feedback.ShowDialog(this);
		refreshFilterChooser();
	}
	
	public virtual FilterChooser getFilterChooser()
	{
		return m_filterChooser;
	}
	
	public virtual void  refreshFilterChooser()
	{
		// The box keeps its own rows: they are read again from the manager, showing the list's
		// filter.
		try
		{
			m_changingFilter = true;
			m_filterChooser.resetFromModel();
			m_filterChooser.selectFilter(m_context.getFilter());
		}
		finally
		{
			m_changingFilter = false;
		}
		m_filterChooser.Refresh();
	}
	
	/// <summary>
	/// Returns one Property per filter column, in column order, looked up in the filter's type by
	/// the column's property ID. The array is empty when there is no filter or no columns.
	/// </summary>
	public virtual Property[] getDisplayProperties()
	{
		Filter filter = getFilter();
		if (filter != null)
		{
			Filter.Column[] columns = filter.getColumns();
			if (columns != null)
			{
				Type type = filter.getType();
				Property[] props;
				
				props = new Property[columns.Length];
				for (int i = 0; i < columns.Length; i++)
					props[i] = type.getProperties().find(columns[i].getProperty().getID());
				
				return props;
			}
		}
		return new Property[0];
	}
	
	public virtual System.Windows.Forms.ContextMenu createColumnHeaderMenu()
	{
		// A new menu is built on every call, and the pane keeps no reference to it.
		DotNetMenuBuilder mb = new DotNetMenuBuilder(this, m_handler);
		ContextMenu pop = mb.startContextMenu();
		pop.Popup += new EventHandler(fixContextMenu);
		com.elrevia.tormelin.gui.model.action.DefaultMenus.buildItemListColumnHeaderMenu(mb, m_context.getType());
		return pop;
	}
	//we need to notify
	private void  fireActiveViewChanged()
	{
		// Listeners are called in the order they were added, by index over the Vector.
		for (int i = 0; i < m_desktopListeners.size(); i++)
		{
			DesktopOperationListener l = (DesktopOperationListener) m_desktopListeners.elementAt(i);
			l.activeViewChanged();
		}
	}
	
	private void  fireActiveTypeChanged()
	{
		for (int i = 0; i < m_desktopListeners.size(); i++)
		{
			DesktopOperationListener l = (DesktopOperationListener) m_desktopListeners.elementAt(i);
			l.activeTypeChanged();
		}
	}
	
	private void fireActiveItemChanged()
	{
		for (int i = 0; i < m_desktopListeners.size(); i++)
		{
			DesktopOperationListener l = (DesktopOperationListener) m_desktopListeners.elementAt(i);
			l.activeItemChanged();
		}
	}
	
	private void  fireStatusBarProcessItemChanged()
	{
		for (int i = 0; i < m_statusBarListeners.size(); i++)
		{
			StatusBarListener l = (StatusBarListener) m_statusBarListeners.elementAt(i);
			l.statusBarProcessItemChanged();
		}
	}
	
	/// <summary>
	/// The tree can always expand. The grid can only when the filter's first grouping is a real
	/// group.
	/// </summary>
	public virtual bool canExpandAll()
	{
		if (isShowingViewType(ItemGrid.TREE_VIEW))
			return true;
		Filter filter = getFilter();
		if (filter == null)
			return false;
		Filter.Grouping[] gs = filter.getGroupings();
		if (gs == null || gs.Length < 1)
			return false;
		return gs[0].isGroup();
	}
	
	public virtual bool canCollapseAll()
	{
		return canExpandAll();
	}
	
	public virtual bool isInitialized()
	{
		return true;
	}
	
	/// <summary>
	/// Every link event, whether start, completion or cancel, is reported to desktop listeners as
	/// an active-item change.
	/// </summary>
	public class LinkSupportHandler : LinkSupportListener
	{
		private ItemsPane m_pane;
		
		
		public virtual void  linksStarted(IViewMembers old, IViewMembers started)
		{
			m_pane.fireActiveItemChanged();
		}
		
		
		public virtual void  linksCompleted()
		{
			m_pane.fireActiveItemChanged();
		}
		
		
		public virtual void  linksCanceled()
		{
			m_pane.fireActiveItemChanged();
		}
		
		public LinkSupportHandler(ItemsPane pane)
		{
			m_pane = pane;
		}
	}
	
	public class OpenItemTask : java.lang.Runnable
	{
		private ItemsPane m_pane;
		public readonly Type m_type;
		
		public virtual void  run()
		{
			// open files, edit all other item types
			com.elrevia.tormelin.gui.model.action.Operation op = null;
			// File types are opened, and every other type is edited; the operation gets the pane
			// and its error handler.
			if (SDKTypeUtils.isFile(m_type))
				op = new com.elrevia.tormelin.gui.model.action.FileOpenOp();
			else
				op = new com.elrevia.tormelin.gui.model.action.ItemEditOp();
			op.performAction(m_pane, m_pane.m_handler, new com.elrevia.tormelin.gui.model.action.DefaultOperationLoggingContext());
		}
		
		public OpenItemTask(ItemsPane pane, Type type)
		{
			m_pane = pane;
			m_type = type;
		}
	}
	
	public class FilterSelectionTask : java.lang.Runnable
	{
		private ItemsPane m_pane;
		
		public virtual void  run()
		{
			// Reads the chooser's selection when the task runs, not when the event fired. Nothing
			// happens without a context or a selected filter.
			Filter filter = m_pane.m_filterChooser.getSelectedFilter();
			if (m_pane.m_context != null && filter != null)
			{
				m_pane.m_context.setFilter(filter);
				m_pane.reconfig(true, false, null);
			}
		}
		
		public FilterSelectionTask(ItemsPane pane)
		{
			m_pane = pane;
		}
	}
	
	public class SelectionChangeTask : java.lang.Runnable
	{
		private ItemsPane m_pane;
		public readonly ItemSelectionChangedEventArgs m_args;
		
		public virtual void  run()
		{
			// The selection is stored first so the mark-read model and listeners below see the new
			// one.
			m_pane.m_selection = m_args.getNewSelection();
			if (m_pane.m_markReadModel != null)
				m_pane.m_markReadModel.updateMarkRead();
			m_pane.fireChanged(m_args);
		}
		
		public SelectionChangeTask(ItemsPane pane, ItemSelectionChangedEventArgs args)
		{
			m_pane = pane;
			m_args = args;
		}
	}
	
	public class FilterNameValidator : InputValidator
	{
		private ItemsPane m_pane;
		public readonly Filter m_filter;
		public readonly FilterNameComponent m_nameComponent;
		public readonly ErrorHandlerImpl m_errors;
		
		/// <summary>
		/// A name that is empty after trimming shows a warning, refocuses the name field and
		/// returns false. Otherwise the filter is saved under the trimmed name. On success, the
		/// saved filter is fetched from the manager by ID and applied. The result reports whether
		/// saving succeeded.
		/// </summary>
		public virtual bool isValidInput()
		{
			if (com.ms.vjsharp.lang.StringImpl.length(com.ms.vjsharp.lang.StringImpl.trim(m_nameComponent.getName())) == 0)
			{
				m_errors.handleMessage(null, Res.getString(ResIDs.FILTER_NAME_BLANK_WARNING_MSG), null, 0, 0, 0);
				m_nameComponent.focusName();
				return false;
			}
			
			Filter persisted = m_pane.m_faqManager.saveFilterAs(null, m_filter, com.ms.vjsharp.lang.StringImpl.trim(m_nameComponent.getName()), m_nameComponent.isPublic(), m_errors);
			// The list goes on with the saved filter, as the manager lists it.
			if (persisted != null)
			{
				m_pane.refreshFilterChooser();
				m_pane.setFilter(m_pane.m_faqManager.getFilter(persisted.getID()));
			}
			return (persisted != null);
		}
		
		public FilterNameValidator(ItemsPane pane, FilterNameComponent nameComponent, ErrorHandlerImpl errors, Filter filter)
		{
			m_pane = pane;
			m_nameComponent = nameComponent;
			m_errors = errors;
			m_filter = filter;
		}
	}
}
}
