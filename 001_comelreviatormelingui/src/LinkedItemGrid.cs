/*
 * Presents a LinkedGridItems model in a DevExpress grid as a user control, replacing the default
 * view with a GroupTextGridView whose group row captions come from the model. Rebuilds go through
 * updateGridInternal, which detaches the data source, repopulates columns, resyncs and re-sorts
 * the model, and then reattaches it. Column widths are cached by visible index before a rebuild
 * and restored after it. Grouping and sorting are copied from the model's group-sort list onto the
 * view columns, and restrictGrouping limits further drag-grouping. Selection is kept as a snapshot
 * in m_selection, refreshed from grid events and published through OnItemSelectionChanged, while
 * row objects (item keys and group identifiers) let a caller save and later reapply selection and
 * expanded groups.
 */
namespace com.elrevia.tormelin.gui
{
	using System;
	using System.Collections;
	using java.util;
	using com.elrevia.tormelin.gui.model;
	using com.elrevia.tormelin.gui.model.action;
	using com.tormelin;
	using DevExpress.XtraGrid.Views.Grid.ViewInfo;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.Utils;
	using DevExpress.Data;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Views.Base;
	using System.Drawing;
	
	/// <summary>
	/// LinkedItemGrid makes use of DevExpress Products
	/// </summary>
	public class LinkedItemGrid:System.Windows.Forms.UserControl, com.elrevia.tormelin.gui.model.ILinkedItem
	{
		/// <summary>
		/// Model that is both the grid's data source and the holder of columns, grouping and sort
		/// info; every rebuild and row lookup goes through it.
		/// </summary>
		private LinkedGridItems m_gridItems;
		private DevExpress.XtraGrid.GridControl m_grid;
		/// <summary>
		/// Snapshot of the items selected at the last updateSelection; getSelectedItems and
		/// showProperties read this rather than the live grid.
		/// </summary>
		private ViewMemberList m_selection;
		private ErrorHandlerImpl m_handler;
		/// <summary>
		/// Maps a column's visible index (boxed Int32) to its pixel width; filled by
		/// cacheColumnWidths and read by restoreColumnWidths. Keys are positions, not columns, so a
		/// width follows the slot it was cached in.
		/// </summary>
		private java.util.Hashtable m_colWidthTable;
		/// <summary>
		/// Created in setContextMenu; setItemList enables it only while the item list is non-empty.
		/// </summary>
		private System.Windows.Forms.MenuItem m_propertiesMenuItem;
		/// <summary>
		/// Backing delegate for OnItemSelectionChanged; null while nobody is subscribed.
		/// </summary>
		private ItemSelectionChangedHandler m_selectionChangedHandler;
		private System.Windows.Forms.ContextMenu m_columnHeaderMenu;
		/// <summary>
		/// Optional; getFilter returns null and updateColumnInfo does nothing until setInfo
		/// supplies it.
		/// </summary>
		private ProcessItemInfo m_info;
		
		/// <summary>
		/// The grid shows its items through a group text view; clicks, keys and selection
		/// changes reach the handlers below, and the header and row menus are built here.
		/// </summary>
		public LinkedItemGrid()
		{
			m_gridItems = new LinkedGridItems(this);
			m_handler = new ErrorHandlerImpl(this);
			m_colWidthTable = new java.util.Hashtable();
			m_selection = new ViewMemberList();
			// Must run before the view swap below, because it creates m_grid.
			InitializeComponent();
			// Editing, the row indicator, the group panel and automatic column width are all off,
			// because column widths are managed by this class.
			GridView gv = new GroupTextGridView(this);
			gv.OptionsBehavior.Editable = false;
			gv.OptionsView.ShowIndicator = false;
			gv.OptionsView.ShowGroupPanel = false;
			gv.OptionsView.ColumnAutoWidth = false;
			// Header menu requests go to doHeaderClick; selection and focus changes both feed
			// updateSelection; Enter or a double click opens properties.
			gv.ShowGridMenu += new GridMenuEventHandler(doHeaderClick);
			gv.CustomDrawCell += new RowCellCustomDrawEventHandler(my_CustomDrawCell);
			gv.SelectionChanged += new DevExpress.XtraGrid.SelectionChangedEventHandler(gv_SelectionChanged);
			gv.FocusedRowChanged += new FocusedRowChangedEventHandler(gv_FocusChanged);
			gv.EndGrouping += new EventHandler(gv_EndGrouping);
			gv.EndSorting += new EventHandler(gv_EndSorting);
			gv.ColumnChanged += new EventHandler(gv_ColumnChanged);
			gv.DoubleClick += new EventHandler(gv_dblClick);
			gv.KeyPress += new System.Windows.Forms.KeyPressEventHandler(keyPressed);
			// The grid's initial view is replaced by the custom view and then disposed, so only
			// one view stays attached.
			DevExpress.XtraGrid.Views.Base.BaseView baseView = m_grid.MainView;
			m_grid.MainView = gv;
			baseView.Dispose();
			m_grid.DataSource = m_gridItems;
			// The header menu is built first; setContextMenu then creates m_propertiesMenuItem,
			// which setItemList needs.
			m_columnHeaderMenu = createColumnHeaderMenu();
			setContextMenu();
		}
		
		/// <summary>
		/// Raises the selection event only when a handler is attached.
		/// </summary>
		private void  fireChanged(ItemSelectionChangedEventArgs args)
		{
			if (m_selectionChangedHandler != null)
				m_selectionChangedHandler(this, args);
		}
		
		/// <summary>
		/// Explicit accessors combine into and remove from the backing delegate, so several
		/// subscribers can share it.
		/// </summary>
		public virtual event ItemSelectionChangedHandler OnItemSelectionChanged
		{
			add
			{
				m_selectionChangedHandler = (ItemSelectionChangedHandler) System.Delegate.Combine(m_selectionChangedHandler, value);
			}
			remove
			{
				m_selectionChangedHandler = (ItemSelectionChangedHandler) System.Delegate.Remove(m_selectionChangedHandler, value);
			}
			
		}
		/// <summary>
		/// Adds a handler alongside gv_dblClick; because it is attached later, it runs after
		/// properties have been shown.
		/// </summary>
		virtual public void  addGridViewDoubleClickHandler(System.EventHandler @event)
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.DoubleClick += @event;
		}
		/// <summary>
		/// Suspends grid repainting; callers must pair each call with EndUpdate.
		/// </summary>
		virtual public void  BeginUpdate()
		{
			m_grid.BeginUpdate();
		}
		virtual public void  EndUpdate()
		{
			m_grid.EndUpdate();
		}
		/// <summary>
		/// Creates m_grid docked to fill the control, inside BeginInit/EndInit and a suspended
		/// layout, and gives the control a default size of 536 by 320.
		/// </summary>
		private void  InitializeComponent()
		{
			LinkedItemGrid control = this;
			this.m_grid = new DevExpress.XtraGrid.GridControl();
			((System.ComponentModel.ISupportInitialize) this.m_grid).BeginInit();
			control.SuspendLayout();
			//
			// grid
			//
			this.m_grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_grid.Location = new System.Drawing.Point(0, 0);
			this.m_grid.Name = "grid";
			((System.ComponentModel.ISupportInitialize) this.m_grid).EndInit();
			//
			// LinkedItemGrid
			//
			control.Controls.Add(this.m_grid);
			control.Size = new System.Drawing.Size(536, 320);
			control.ResumeLayout(false);
		}
		/// <summary>
		/// Builds the control's own context menu with a single properties entry whose text comes
		/// from the resource table.
		/// </summary>
		private void  setContextMenu()
		{
			System.Windows.Forms.ContextMenu popup = new System.Windows.Forms.ContextMenu();
			m_propertiesMenuItem = new System.Windows.Forms.MenuItem();
			m_propertiesMenuItem.Text = Res.getActionInfo(ResIDs.LINKED_ITEM_LIST_COMPONENT_PROPERTIES_ACTION).getText();
			m_propertiesMenuItem.Click += new System.EventHandler(this.popupClick);
			popup.MenuItems.Add(m_propertiesMenuItem);
			this.ContextMenu = popup;
		}
		private void  popupClick(System.Object sender, System.EventArgs e)
		{
			showProperties();
		}
		/// <summary>
		/// Returns all of the model's items, not the selection.
		/// </summary>
		virtual public IViewMembers getItems()
		{
			return m_gridItems.getItems();
		}
		virtual public void  setColumnInfo(ITableColumn[] columns)
		{
			// create new column map
			m_gridItems.setColumnInfo(columns);
		}
		virtual public ITableColumn[] getColumnInfo()
		{
			return m_gridItems.getColumnInfo();
		}
		/// <summary>
		/// Widths are cached either way. With keepGrouping false, the model's sort and group info
		/// is cleared before the rebuild, so the grid comes back unsorted and ungrouped.
		/// </summary>
		virtual public void  sort(bool keepGrouping)
		{
			cacheColumnWidths();
			if (!keepGrouping)
				clearSorting();
			updateGridInternal();
		}
		virtual public void  clearSorting()
		{
			m_gridItems.clearSortInfo();
		}
		virtual public void  setLinkedValues(java.util.Hashtable table)
		{
			m_gridItems.setLinkedValues(table);
		}
		virtual public void  setMultiSelect(bool value)
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.OptionsSelection.MultiSelect = value;
		}
		virtual public bool getMultiSelect()
		{
			GridView gv = (GridView) m_grid.MainView;
			return gv.OptionsSelection.MultiSelect;
		}
		/// <summary>
		/// Brackets the model update so the grid sees one change, and enables the properties entry
		/// only when items.size() is above zero.
		/// </summary>
		virtual public void  setItemList(IViewMembers items)
		{
			m_gridItems.BeginUpdate();
			m_gridItems.setItems(items);
			m_propertiesMenuItem.Enabled = items.size() > 0;
			m_gridItems.EndUpdate();
		}
		/// <summary>
		/// Full refresh: cache widths, rebuild, then recompute the selection snapshot from the
		/// rebuilt rows without raising the selection event.
		/// </summary>
		virtual public void  updateGrid()
		{
			cacheColumnWidths();
			updateGridInternal();
			updateSelection(false);
		}
		/// <summary>
		/// Nested BeginUpdate calls on the model, the control and the view hold off repainting
		/// until the matching EndUpdate calls at the end.
		/// </summary>
		private void  updateGridInternal()
		{
			m_gridItems.BeginUpdate();
			m_grid.BeginUpdate();
			GridView gv = (GridView) m_grid.MainView;
			gv.BeginUpdate();
			// The data source is detached while columns are repopulated and the model is resynced
			// and re-sorted. It is then reattached, so the grid reads the new state in one pass.
			m_grid.DataSource = null;
			gv.PopulateColumns();
			m_gridItems.resyncColumnsAndSorting();
			m_gridItems.doSorting();	// src has changed, need to re-sort
			m_gridItems.EndUpdate();
			m_grid.DataSource = m_gridItems;
			
			// Groups start collapsed after each rebuild. Widths are restored after reattaching,
			// once the columns exist again.
			gv.CollapseAllGroups();
			restoreColumnWidths();
			gv.EndUpdate();
			m_grid.EndUpdate();
		}
		/// <summary>
		/// Opens a non-modal editor on the cached selection, starting at index 0; nothing happens
		/// when the selection is empty.
		/// </summary>
		virtual public void  showProperties()
		{
			IViewMembers items = getSelectedItems();
			if (items.size() > 0)
			{
				bool modal = false;
				ItemEditorManager.editItems(this, items, 0, modal);
			}
		}
		/// <summary>
		/// Seeds the dialog with the model's properties and its current group-sort list. The edited
		/// list is written back and the grid rebuilt only when OK is chosen.
		/// </summary>
		virtual public void  showSortDialog()
		{
			LinkedGroupSortInfo[] info = m_gridItems.getGroupSortInfo();
			Property[] props = m_gridItems.getProperties();
			
			LinkedSortAndGroupComponent comp = new LinkedSortAndGroupComponent();
			comp.initFromProperties(props);
			comp.setSelectedInfo((Filter.Grouping[]) info);
			OkCancelDialog dlg = new OkCancelDialog(Res.getString(ResIDs.SORT_AND_GROUP_DIALOG_TITLE));
			dlg.addCenterControl(comp);
			dlg.ShowDialog(this);
			if (dlg.getIsOK())
			{
				m_gridItems.setGroupSortInfo((LinkedGroupSortInfo[]) comp.getSelectedInfo());
				updateGrid();
			}
		}
		
		/// <summary>
		/// Resets every visible column to the width from getColumnWidth while updates are
		/// suspended; the nested finally blocks make each EndUpdate run even if setting widths
		/// throws.
		/// </summary>
		virtual public void  syncUIFromFilter()
		{
			m_gridItems.BeginUpdate();
			
			try
			{
				GridView gv = (GridView) m_grid.MainView;
				gv.BeginUpdate();

				try
				{
					fixColumnWidths();
				}
				finally
				{
					gv.EndUpdate();
				}
			}
			finally
			{
				m_gridItems.EndUpdate();
			}
		}
		
		/// <summary>
		/// For a column header menu, the built-in menu is suppressed and the control's own header
		/// menu is shown at the click point; other menu types keep their default behavior.
		/// </summary>
		private void  doHeaderClick(System.Object sender, DevExpress.XtraGrid.Views.Grid.GridMenuEventArgs e)
		{
			if (e.MenuType.Equals(DevExpress.XtraGrid.Views.Grid.GridMenuType.Column))
			{
				e.Allow = false;
				if (m_columnHeaderMenu != null)
					m_columnHeaderMenu.Show(this, new System.Drawing.Point(e.Point.X, e.Point.Y));
			}
		}
		
		/// <summary>
		/// Menu contents come from DefaultMenus, and item enablement is refreshed each time the
		/// menu pops up.
		/// </summary>
		private System.Windows.Forms.ContextMenu createColumnHeaderMenu()
		{
			DotNetMenuBuilder builder = new DotNetMenuBuilder(this, m_handler);
			System.Windows.Forms.ContextMenu popup = builder.startContextMenu();
			popup.Popup += new EventHandler(fixContextMenu);
			DefaultMenus.buildLinkedItemListColumnHeaderMenu(builder);
			return popup;
		}
		
		/// <summary>
		/// Only sources that are a Menu are handled; any other source is ignored.
		/// </summary>
		private void  fixContextMenu(System.Object source, System.EventArgs e)
		{
			if (source is System.Windows.Forms.Menu)
				OpMenuItem.fixEnablement((System.Windows.Forms.Menu)source);
		}

        private void gv_dblClick(Object sender, EventArgs e)
        {
            showProperties();
        }
        /// <summary>
        /// Character 13 is Enter; it opens properties and marks the key handled so the grid does
        /// not process it further.
        /// </summary>
        private void keyPressed(Object sender, System.Windows.Forms.KeyPressEventArgs args)
        {
            char ch = args.KeyChar;
            char rc = (char)13;
            if (ch == rc)
            {
                showProperties();
                args.Handled = true;
            }
        }
		
		/// <summary>
		/// Draws an item's icon at the left of the cell and the shortened text to its right.
		/// Example: a 16 pixel wide icon makes start 18, so the text begins 18 pixels in and its
		/// rectangle is 18 pixels narrower. Any exception is swallowed before e.Handled is set,
		/// which leaves the grid to draw that cell itself.
		/// </summary>
		private void  my_CustomDrawCell(System.Object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			try
			{
				GridView view = (GridView) sender;
				System.Drawing.Rectangle rect = e.Bounds;

				int col = e.Column.AbsoluteIndex;
				Property p = getProperty(col);
				ViewMember viewMember = m_gridItems.getItems().getAt(e.RowHandle);
				// Icons are looked up only for Item rows, by item and column property; other
				// members get plain text.
				System.Drawing.Image image = ((viewMember is Item)?ItemIcons.getItemIcon((Item) viewMember, p):null);
				
				int start = 0;
				if (image != null)
				{
					// The icon is drawn at its natural size, two pixels above the top of the cell.
					System.Drawing.Point pt = new System.Drawing.Point(rect.Left, rect.Top-2);
					e.Graphics.DrawImageUnscaled(image, pt);
					start = image.Width+2;
				}
				
				System.Drawing.Rectangle newRect = new System.Drawing.Rectangle(rect.X + start, rect.Y, rect.Width - start, rect.Height);
				// Display text is passed through SDKDisplayNames.shorten with a limit of 500.
				string str = SDKDisplayNames.shorten(e.DisplayText, 500);
				
				e.Style.DrawString(e.Graphics, str, newRect);
				e.Handled = true;
			}
			catch (System.Exception)
			{
			}
		}
		
		private Property getProperty(int column)
		{
			return m_gridItems.getProperty(column);
		}
		
		/// <summary>
		/// Applies the model's grouping first so that visible indexes match the current layout,
		/// then records each shown column's width. Columns with VisibleIndex -1 are skipped, and
		/// the old table is cleared so stale positions do not survive.
		/// </summary>
		private void  cacheColumnWidths()
		{
			// if the grid exists and has a grid view,
			// get its columns and cache each one's width
			// based on its visible index
			if (m_grid.MainView is GridView)
			{
				GridView v = (GridView) m_grid.MainView;
				if (v != null)
				{
					m_colWidthTable.clear();
					setViewGrouping(v);
					GridColumnCollection columns = v.Columns;
					System.Collections.IEnumerator it = columns.GetEnumerator();
					while (it.MoveNext())
					{
						GridColumn col = (GridColumn) it.Current;
						
						// make sure the autosize option isnt set, or the
						// minimum width will be used when we set our width
						ColumnOptions opt = col.Options;
						opt = removeOption(opt, ColumnOptions.CanAutoSize); // (fix for DNA 5194)
						col.Options = opt;
						
						int index = col.VisibleIndex;
						if (index >= 0)
							m_colWidthTable.put(((System.Int32) index), ((System.Int32) col.Width));
					}
				}
			}
		}
		
		/// <summary>
		/// Mirrors cacheColumnWidths: it reapplies grouping, then gives each shown column the width
		/// cached for its visible index, and leaves a column unchanged when nothing was cached for
		/// that position. Example: if position 2 was cached at 120, whatever column now sits at
		/// position 2 gets 120.
		/// </summary>
		private void  restoreColumnWidths()
		{
			// if the grid exists and has a grid view,
			// get its columns and restore each one's width
			// based on its visible index
			if (m_grid.MainView is GridView)
			{
				GridView v = (GridView) m_grid.MainView;
				if (v != null)
				{
					setViewGrouping(v);
					GridColumnCollection columns = v.Columns;
					System.Collections.IEnumerator it = columns.GetEnumerator();
					while (it.MoveNext())
					{
						GridColumn col = (GridColumn) it.Current;
						
						// make sure the autosize option isnt set, or the
						// minimum width will be used when we set our width
						ColumnOptions opt = col.Options;
						opt = removeOption(opt, ColumnOptions.CanAutoSize); // (fix for DNA 5194)
						col.Options = opt;
						
						int index = col.VisibleIndex;
						if (index >= 0)
						{
							System.Object o = m_colWidthTable.get(((System.Int32) index));
							if (o != null)
								col.Width = (System.Int32) o;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Walks the columns in the same way as restoreColumnWidths, but takes widths from
		/// getColumnWidth instead of the cache.
		/// </summary>
		private void  fixColumnWidths()
		{
			// if the grid exists and has a grid view,
			// get its columns and set each one's
			// width based on what the model says
			if (m_grid.MainView is GridView)
			{
				GridView v = (GridView) m_grid.MainView;
				if (v != null)
				{
					setViewGrouping(v);
					GridColumnCollection columns = v.Columns;
					System.Collections.IEnumerator it = columns.GetEnumerator();
					while (it.MoveNext())
					{
						GridColumn col = (GridColumn) it.Current;
						
						// make sure the autosize option isnt set, or the
						// minimum width will be used when we set our width
						ColumnOptions opt = col.Options;
						opt = removeOption(opt, ColumnOptions.CanAutoSize); // (fix for DNA 5194)
						col.Options = opt;
						
						int index = col.VisibleIndex;
						if (index >= 0)
						{
							int width = getColumnWidth(index);
							col.Width = width;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Returns 80 for every index.
		/// </summary>
		private int getColumnWidth(int index)
		{
			return 80;
		}
		
		/// <summary>
		/// Clears the view's grouping and sorting and rebuilds them from the model's group-sort
		/// list inside one BeginSort/EndSort. Entry i becomes SortIndex i on its column and, for a
		/// group entry, GroupIndex i as well; entries whose column index falls outside the view's
		/// columns are skipped.
		/// </summary>
		private void  setViewGrouping(GridView gv)
		{
			GridColumnCollection gridColumns = gv.Columns;
			ITableColumn[] cols = m_gridItems.getColumnInfo();
			LinkedGroupSortInfo[] gsilist = m_gridItems.getGroupSortInfo();

			gv.BeginSort();
			gv.ClearGrouping();
			gv.ClearSorting();
			
			int colCount = gridColumns.Count;
			int groupCount = 0;
			for (int i = 0; i < gsilist.Length; i++)
			{
				Filter.Grouping gsi = gsilist[i];
				
				// The column position is resolved through getColumnIndex, which also covers
				// grouped or sorted properties that are not among the shown columns.
				int index = getColumnIndex(gsi.getProperty().getID(), cols, gsilist);
				if (index >= 0 && index < colCount)
				{
					GridColumn gridColumn = gridColumns[index];
					// set either group or sort index
					if (gsi.isGroup())
					{
						gridColumn.GroupIndex = i;
						groupCount++;
					}
					gridColumn.SortIndex = i;
					gridColumn.SortOrder = (!gsi.isAscending()) ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
				}
			}
			
			// restrictGrouping runs inside the sort bracket, so its option changes apply together
			// with the new grouping.
			restrictGrouping(gv);
			gv.EndSort();
		}
		
		/// <summary>
		/// Hides any column whose visible index is at or past the number of model columns. Columns
		/// may then be drag-grouped and moved only while their GroupIndex is below 4; a column at
		/// group level 4 or deeper loses both options.
		/// </summary>
		private void  restrictGrouping(GridView gv)
		{
			GridColumnCollection gridColumns = gv.Columns;
			ITableColumn[] cols = m_gridItems.getColumnInfo();

			int colCount = gridColumns.Count;
			int groupCount = 0;
			System.Collections.IEnumerator it = gridColumns.GetEnumerator();
			while (it.MoveNext())
			{
				GridColumn col = (GridColumn) it.Current;
				if (col.GroupIndex >= 0)
					groupCount++;
				
				// fix up visible index
				int vi = col.VisibleIndex;
				if (vi >= cols.Length)
				{
					col.VisibleIndex = - 1;
				}
			}
			
			// Makes a second pass over the same enumerator after Reset.
			it.Reset();
			while (it.MoveNext())
			{
				GridColumn col = (GridColumn) it.Current;
				if (col.GroupIndex >= 4)
				{
					ColumnOptions opt = col.Options;
					opt = removeOption(opt, ColumnOptions.CanGrouped);
					opt = removeOption(opt, ColumnOptions.CanMoved); // disable drag-group if maxxed out grouping
					col.Options = opt;
				}
				else
				{
					ColumnOptions opt = col.Options;
					opt = addOption(opt, ColumnOptions.CanGrouped);
					opt = addOption(opt, ColumnOptions.CanMoved);
					col.Options = opt;
				}
			}
		}
		
		/// <summary>
		/// Returns the column's position among the shown columns when a PropertyColumn there has
		/// this property ID. Otherwise positions continue after cols, counting only group-sort
		/// entries for which LinkedGridItems.showing is false. Example: with 3 shown columns and
		/// entries A (showing), B and C, A is skipped, B takes 3 and C returns 4; the result is -1
		/// when nothing matches.
		/// </summary>
		private int getColumnIndex(int propID, ITableColumn[] cols, Filter.Grouping[] gsilist)
		{
			int index = 0;
			for (int i = 0; i < cols.Length; i++)
			{
				ITableColumn col = cols[i];
				if (col is PropertyColumn)
				{
					Property prop = ((PropertyColumn) col).getProperty();
					if (prop != null && propID == prop.getID())
						return index;  // index in current cols
				}
				// Every column advances the position, including columns that are not
				// PropertyColumn, so the positions match cols exactly.
				index++;
			}
			// now search gsilist for index of grouped/sorted columns
			for (int j = 0; j < gsilist.Length; j++)
			{
				Filter.Grouping gsi = gsilist[j];

				if (gsi.getProperty().getID() == propID)
					return index;
				else if (LinkedGridItems.showing(gsi.getProperty().getID(), cols))
				{
					continue;
				}
				index++;
			}

			return - 1; // not found!
		}
		
		/// <summary>
		/// After the user regroups in the grid, widths are cached, the drag-group limits are
		/// reapplied, the model is re-sorted and widths are restored, so sizes are kept by position
		/// across the regroup.
		/// </summary>
		private void  gv_EndGrouping(System.Object sender, System.EventArgs e)
		{
			cacheColumnWidths();
			GridView gv = (GridView) m_grid.MainView;
			restrictGrouping(gv);
			m_gridItems.doSorting();
			restoreColumnWidths();
		}
		
		/// <summary>
		/// After a sort change, the drag-group limits are reapplied and the model is re-sorted;
		/// widths are left alone.
		/// </summary>
		private void  gv_EndSorting(System.Object sender, System.EventArgs e)
		{
			GridView gv = (GridView) m_grid.MainView;
			restrictGrouping(gv);
			m_gridItems.doSorting();
		}
		
		private void  gv_ColumnChanged(System.Object sender, System.EventArgs e)
		{
			int nothing = 47;
		}
		
		/// <summary>
		/// Builds a fresh list from the grid's selected rows in ascending handle order, with group
		/// rows contributing their Item descendants. It replaces m_selection with that list and,
		/// when asked, raises the event with the previous and new lists.
		/// </summary>
		virtual public void  updateSelection(bool fireSelectionChanged)
		{
			GridView gv = (GridView) m_grid.MainView;
			ViewMemberList vmli = new ViewMemberList();
			com.elrevia.tormelin.gui.model.IViewMembers oldSelection = m_selection;

			int[] rows = gv.GetSelectedRows();
			if (rows != null)
			{
				// Ascending order puts the negative group handles first, so items reached through
				// a selected group are collected before directly selected rows.
				com.quavavio.util.QuickSort.sortInts(rows);
				for (int i = 0; i < rows.Length; i++)
					collectSelection(gv, vmli, rows[i]);
			}
			m_selection = vmli;
			
			if (fireSelectionChanged)
				fireChanged(new ItemSelectionChangedEventArgs(oldSelection, vmli));
		}
		
		/// <summary>
		/// In multi-select mode, selection events drive the snapshot; gv_FocusChanged covers
		/// single-select mode, so exactly one of the two handlers refreshes it.
		/// </summary>
		private void  gv_SelectionChanged(System.Object sender, DevExpress.XtraGrid.SelectionChangedEventArgs e)
		{
			if (getMultiSelect())
				updateSelection(true);
		}
		private void  gv_FocusChanged(System.Object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			if (!getMultiSelect())
				updateSelection(true);
		}

		virtual public void  ExpandAll()
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.ExpandAllGroups();
		}
		virtual public void  CollapseAll()
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.CollapseAllGroups();
		}
		/// <summary>
		/// Returns the cached list object itself.
		/// </summary>
		virtual public IViewMembers getSelectedItems()
		{
			return m_selection;
		}
		virtual public void  selectAll()
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.SelectAll();
		}
		/// <summary>
		/// Adds the item's row to the selection without clearing it and expands the groups above
		/// it; nothing happens when the item is not found.
		/// </summary>
		virtual public void  selectItem(Item item)
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.BeginSelection();
			int row = m_gridItems.IndexOf(item);
			if (row >= 0)
			{
				gv.SelectRow(row);
				expandToRow(gv, row);
			}
			gv.EndSelection();
		}
		/// <summary>
		/// Does what selectItem does for each member; members that IndexOf does not find (below
		/// zero) are skipped.
		/// </summary>
		virtual public void  selectItems(IViewMembers items)
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.BeginSelection();
			int sz = items.size();
			for (int i = 0; i < sz; i++)
			{
				com.tormelin.ViewMember vm = items.getAt(i);
				int row = m_gridItems.IndexOf(vm);
				if (row >= 0)
				{
					gv.SelectRow(row);
					expandToRow(gv, row);
				}
			}
			gv.EndSelection();
		}
		/// <summary>
		/// Replaces the selection, then focuses the first member that was found; when none is
		/// found, the focused handle is set to -1.
		/// </summary>
		virtual public void  setSelectedItems(IViewMembers items)
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.BeginSelection();
			gv.ClearSelection();
			int sz = items.size();
			int row;
			int focused = - 1;
			for (int i = 0; i < sz; i++)
			{
				com.tormelin.ViewMember vm = items.getAt(i);
				row = m_gridItems.IndexOf(vm);
				if (row >= 0)
				{
					gv.SelectRow(row);
					expandToRow(gv, row);
					if (focused == -1)
						focused = row;
				}
			}
			gv.EndSelection();
			gv.FocusedRowHandle = focused;
		}
		
		/// <summary>
		/// Works like setSelectedItems but keeps the existing selection; focus still moves to the
		/// first member found, or to -1.
		/// </summary>
		virtual public void  addSelectedItems(IViewMembers items)
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.BeginSelection();
			int sz = items.size();
			int row;
			int focused = - 1;
			for (int i = 0; i < sz; i++)
			{
				com.tormelin.ViewMember vm = items.getAt(i);
				row = m_gridItems.IndexOf(vm);
				if (row >= 0)
				{
					gv.SelectRow(row);
					expandToRow(gv, row);
					if (focused == -1)
						focused = row;
				}
			}
			gv.EndSelection();
			gv.FocusedRowHandle = focused;
		}
		
		/// <summary>
		/// Focuses one selected handle: the smallest when smallest plus largest is negative,
		/// otherwise the largest. Example: handles {-3, 1} sum to -2 and focus -3; handles {2, 5}
		/// sum to 7 and focus 5.
		/// </summary>
		virtual public void  scrollToFirstSelection()
		{
			GridView gv = (GridView) m_grid.MainView;
			int[] rows = gv.GetSelectedRows();
			if (rows != null && rows.Length > 0)
			{
				int sm = smallest(rows);
				int lg = largest(rows);
				int row = 0;
				if ((sm + lg) < 0)
					row = sm;
				else
					row = lg;
				gv.FocusedRowHandle = row;
			}
		}
		
		/// <summary>
		/// Returns 0 for a null or empty array and otherwise the maximum; smallest mirrors it with
		/// the minimum.
		/// </summary>
		private int largest(int[] rows)
		{
			int largest = 0;
			if (rows != null && rows.Length > 0)
			{
				largest = rows[0];
				for (int i = 1; i < rows.Length; i++)
					if (rows[i] > largest)
						largest = rows[i];
			}
			return largest;
		}
		private int smallest(int[] rows)
		{
			int smallest = 0;
			if (rows != null && rows.Length > 0)
			{
				smallest = rows[0];
				for (int i = 1; i < rows.Length; i++)
					if (rows[i] < smallest)
						smallest = rows[i];
			}
			return smallest;
		}
		/// <summary>
		/// Returns an ArrayList of object identifiers for the expanded nodes in the model's current
		/// grouping. count is a one-element array so that the recursion can share a running group
		/// handle.
		/// </summary>
		virtual public System.Object getExpandedGroupNodes()
		{
			GridView gv = (GridView) m_grid.MainView;
			GroupNode[] gn = getCurrentGrouping();
			java.util.ArrayList expanded = new java.util.ArrayList();
			int[] count = new int[1];
			count[0] = 0;
			collectExpanded(expanded, gv, gn, count);
			return expanded;
		}
		/// <summary>
		/// Walks the nodes depth first and decrements the shared counter before each check, so
		/// nodes are matched to group handles -1, -2, -3 and so on in visit order. Example: a root
		/// with two children maps the root to -1, the first child to -2 and the second child to -3.
		/// </summary>
		private void  collectExpanded(java.util.ArrayList list, GridView gv, GroupNode[] nodes, int[] count)
		{
			if (nodes != null)
			{
				for (int i = 0; i < nodes.Length; i++)
				{
					count[0] = count[0] - 1;
					if (gv.GetRowExpanded(count[0]))
					{
						GroupNode gn = nodes[i];
						System.String s = gn.getText();
						list.add(gn.getObjectIdentifier());
					}
					
					collectExpanded(list, gv, nodes[i].getChildren(), count);
				}
			}
		}
		/// <summary>
		/// A group row is expanded directly. For a data row, its parent group is expanded and then
		/// that group's parents in turn; a parent handle that is not a group row ends the climb.
		/// </summary>
		private void  expandToRow(GridView gv, int rowHandle)
		{
			if (gv.IsGroupRow(rowHandle))
				gv.SetRowExpanded(rowHandle, true);
			else
			{
				int parent = gv.GetParentRowHandle(rowHandle);
				if (gv.IsGroupRow(parent))
				{
					gv.SetRowExpanded(parent, true);
					expandToRow(gv, parent);
				}
			}
		}
		/// <summary>
		/// Non-negative handles are data rows and add their row object when it is an Item. Negative
		/// handles are group rows whose children are visited recursively, so nested groups yield
		/// all of their items.
		/// </summary>
		private void  collectSelection(GridView gv, com.elrevia.tormelin.gui.model.ViewMemberList sel, int row)
		{
			if (row >= 0)
			{
				System.Object o_Renamed = m_gridItems.GetRow(row);
				if (o_Renamed is Item)
				{
					Item it = (Item) o_Renamed;
					if (it != null)
						sel.add(it);
				}
			}
			else
			{
				int children = gv.GetChildRowCount(row);
				for (int i = 0; i < children; i++)
				{
					int id = gv.GetChildRowHandle(row, i);
					collectSelection(gv, sel, id);        //recurse
				}
			}
		}
		/// <summary>
		/// Combines the flag values with a bitwise OR and converts the result back to the enum type
		/// of a.
		/// </summary>
		static public ColumnOptions addOption(ColumnOptions a, ColumnOptions b)
		{
			int aI = System.Convert.ToInt32(a);
			int bI = System.Convert.ToInt32(b);
			
			int newOption = aI | bI;
			return (ColumnOptions) System.Enum.ToObject(a.GetType(), newOption);
		}
		/// <summary>
		/// Clears b's bits from a, since b ^ -1 is the bitwise complement of b. Example: a = 0b0111
		/// and b = 0b0010 give 0b0101.
		/// </summary>
		static public ColumnOptions removeOption(ColumnOptions a, ColumnOptions b)
		{
			int aI = System.Convert.ToInt32(a);
			int bI = System.Convert.ToInt32(b);
			
			int newOption = aI & (bI ^ -1);
			return (ColumnOptions) System.Enum.ToObject(a.GetType(), newOption);
		}
		virtual public GroupNode[] getCurrentGrouping()
		{
			return m_gridItems.getCurrentGrouping();
		}
		/// <summary>
		/// Reapplies a list produced by getSelectedRowObjects. The selection is cleared first, and
		/// a null, non-ArrayList or empty argument leaves it empty. Item keys are resolved through
		/// the lookup model's temporary hashtable, which is built for the list size here and
		/// released in the finally block, even on an early return.
		/// </summary>
		virtual public void  selectRowObjects(System.Object info)
		{
			GridView gv = (GridView) m_grid.MainView;
			try
			{
				gv.BeginSelection();
				gv.ClearSelection();
				
				if (info == null)
					return ;
				
				if (!(info is java.util.ArrayList))
					return ;

				java.util.ArrayList al = (java.util.ArrayList) info;
				if (al.size() <= 0)
					return ;

				int row;
				m_gridItems.getTableLookupModel().buildHashtable(al.size());
				
				for (int ii = 0; ii < al.size(); ii++)
				{
					System.Object alIndex = al.get(ii);
					if (m_gridItems.getTableLookupModel().isItemKey(alIndex))
					{
						row = m_gridItems.getTableLookupModel().indexInItemList(alIndex);
						if (row >= 0)
						{
							gv.SelectRow(row);
							expandToRow(gv, row);
						}
					}
					else if (alIndex is System.Object[])
					{
						// Object[] entries are group identifiers; a handle is selected only when
						// it is negative, which marks a group row.
						int handle = m_gridItems.getRowHandleForGroupNode(((System.Object[])alIndex));
						if (handle < 0)
							gv.SelectRow(handle);
					}
				} // end for each row object
			}
			finally
			{
				m_gridItems.getTableLookupModel().disableHashtable();
				gv.EndSelection();
			}
		}
		
		/// <summary>
		/// For each Object[] entry whose handle is negative, expands that group along with its
		/// parents; other entries and non-list arguments are ignored.
		/// </summary>
		virtual public void  expandGroupNodes(System.Object info)
		{
			if (info == null)
				return ;
			
			if (!(info is java.util.ArrayList))
				return ;
			
			GridView gv = (GridView) m_grid.MainView;
			
			java.util.ArrayList al = (java.util.ArrayList) info;
			if (al.size() <= 0)
				return ;
			
			for (int ii = 0; ii < al.size(); ii++)
			{
				if (al.get(ii) is System.Object[])
				{
					int handle = m_gridItems.getRowHandleForGroupNode(((System.Object[]) al.get(ii)));
					if (handle < 0)
						expandToRow(gv, handle);
				}
			} // end for each row object
		}
		
		/// <summary>
		/// Returns the selected rows in ascending handle order: Item rows become item keys from the
		/// lookup model and group rows become object identifiers, which is the format
		/// selectRowObjects reads back. Returns null when there is no view or no selected rows
		/// array.
		/// </summary>
		virtual public System.Object getSelectedRowObjects()
		{
			java.util.ArrayList rowObjects = new java.util.ArrayList();
			GridView gv = (GridView) m_grid.MainView;
			if (gv == null)
				return null;
			int[] rows = gv.GetSelectedRows();
			if (rows == null)
				return null;
			
			com.quavavio.util.QuickSort.sortInts(rows);
			int rl = rows.Length;
			for (int ii = 0; ii < rl; ii++)
			{
				int row = rows[ii];
				if (row >= 0)
				{
					System.Object o_Renamed = m_gridItems.GetRow(row);
					if (o_Renamed != null && o_Renamed is Item)
					{
						Item it = (Item) o_Renamed;
						rowObjects.add(m_gridItems.getTableLookupModel().createItemKey(it));
					}
				}
				else
				{
					GroupNode gn = m_gridItems.getGroupNodeFromRowHandle(row);
					if (gn != null)
						rowObjects.add(gn.getObjectIdentifier());
				}
			} // end for each row
			
			return rowObjects;
		}
		virtual public void  setInfo(com.elrevia.tormelin.gui.model.ProcessItemInfo info)
		{
			m_info = info;
		}
		
		virtual public Filter getFilter()
		{
			if (m_info != null)
			{
				return m_info.getFilter();
			}
			return null ;
		}

		/// <summary>
		/// Does nothing without m_info. Otherwise it loads the filter into m_info, saves the
		/// filter's column property IDs in order as personal options for the filter type, installs
		/// the columns m_info then reports and rebuilds the grid.
		/// </summary>
		virtual public void  updateColumnInfo(Filter filter)
		{
			if (m_info == null)
				return ;
			
			m_info.initFromFilter(filter);
			
			// save visible column order to personal options
			Filter.Column[] columns = filter.getColumns();
			java.lang.Integer[] propIDs = new java.lang.Integer[columns.Length];
			for (int i = 0; i < columns.Length; i++)
				propIDs[i] = new java.lang.Integer(columns[i].getProperty().getID());
			
			ExtraPersonalOptions.saveLinkedItemListColumnOrder(filter.getType(), propIDs);
			
			com.elrevia.tormelin.gui.model.ITableColumn[] newCols = m_info.getColumns();
			m_gridItems.setColumnInfo(newCols);
			
			updateGrid();
		}

		/// <summary> A special GridView that properly displays group row text</summary>
		public class GroupTextGridView:GridView
		{
			/// <summary>
			/// The owner whose model supplies the group captions.
			/// </summary>
			private LinkedItemGrid m_owner;
			
			/// <summary>
			/// Gets the display text associated with the specified group row.
			/// 
			/// </summary>
			/// <param name="rowHandle">The handle of the group row to retrieve the display text for.
			/// 
			/// </param>
			/// <returns> A String object that contains the display text of the specified group row.
			/// 
			/// </returns>
			public override System.String GetRowGroupDisplayText(int rowHandle)
			{
				// Group row captions come from the owner's model, looked up by row handle, in
				// place of the view's default text.
				System.String groupDisplayText = m_owner.m_gridItems.getGroupRowText(rowHandle);
				return groupDisplayText;
			}
			public GroupTextGridView(LinkedItemGrid owner)
			{
				m_owner = owner;
			}
		}
	}
}
