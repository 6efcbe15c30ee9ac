/*
 * Shows the revision history of one view member in a grid table and serves as the history source
 * for menu operations. setItem loads the member into an ItemHistoryTableModel, rebuilds the
 * type-dependent context menu and reapplies the saved column layout. Column drags and resizes in
 * the grid flow back through updateColumnInfo into the model's saved column state. Selection is
 * collected into m_selection through the base table's start, gather and end callbacks, and Enter
 * or double-click runs the history edit operation.
 */
using System;
namespace com.elrevia.tormelin.gui
{
	
	
	public class HistoryComponent : Table, com.elrevia.tormelin.gui.model.IItemHistory, com.elrevia.tormelin.gui.model.IHistoryColumnsDisplay
	{
		/// <summary>
		/// Holds the current item, its history and the column layout; stored widths are scaled by
		/// font size, as described at updateColumnInfo.
		/// </summary>
		private com.elrevia.tormelin.gui.model.ItemHistoryTableModel m_model;
		/// <summary>
		/// Replaced on each startSelection and then filled by gatherSelection.
		/// </summary>
		private com.elrevia.tormelin.gui.model.ViewMemberList m_selection;
		private com.elrevia.tormelin.gui.model.ErrorHandler m_handler;
		private System.Windows.Forms.ContextMenu m_columnHeaderMenu;
		
		public HistoryComponent() : base()
		{
            m_model = new com.elrevia.tormelin.gui.model.ItemHistoryTableModel();
            m_selection = new com.elrevia.tormelin.gui.model.ViewMemberList();
            m_handler = null;
            m_columnHeaderMenu = null;
            m_handler = new ErrorHandlerImpl(this);
            this.setModel(m_model);
            DevExpress.XtraGrid.Views.Grid.GridView gv = (DevExpress.XtraGrid.Views.Grid.GridView) this.m_grid.MainView;
            // Header-click sorting is turned off in the grid.
            gv.OptionsCustomization.AllowSort = false;
            // Two revisions are picked together to compare them.
            setMultiSelect(getAllowsMultiSelect());
            // Column drops save the new layout, and grid column-header menus are replaced by
            // m_columnHeaderMenu.
            gv.DragObjectDrop += new DevExpress.XtraGrid.Views.Base.DragObjectDropEventHandler(this.gv_ColumnDrop);
            m_columnHeaderMenu = createColumnHeaderMenu();
            gv.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.doHeaderClick);
            setContextMenu();
		}
		
		public override void  columnSizesChanged()
		{
            updateColumnInfo();
		}
		
		private void  gv_ColumnDrop(System.Object sender, DevExpress.XtraGrid.Views.Base.DragObjectDropEventArgs e)
		{
            updateColumnInfo();
		}
		
		/// <summary>
		/// Rebuilds the model's column list in on-screen order. Each visible column's AbsoluteIndex
		/// picks the model column, its VisibleIndex picks the new slot, and hidden columns are left
		/// out.
		/// </summary>
		private void  updateColumnInfo()
		{
			//must be at least one column existing here for columnsMoved to be well defined
			DevExpress.XtraGrid.Views.Grid.GridView gv = (DevExpress.XtraGrid.Views.Grid.GridView) this.m_grid.MainView;
			DevExpress.XtraGrid.Columns.GridColumnCollection columns = gv.Columns;
			int numColumns = columns.Count;
			com.elrevia.tormelin.gui.model.IHistoryColumn[] old = m_model.getColumns();
			com.elrevia.tormelin.gui.model.IHistoryColumn[] newColumns = new com.elrevia.tormelin.gui.model.IHistoryColumn[gv.VisibleColumns.Count];
            float rep = Font.Size;
            for (int i = 0; i < numColumns; i++)
			{
				DevExpress.XtraGrid.Columns.GridColumn gc = columns[i];
				int newIdx = gc.VisibleIndex;
				if (newIdx < 0)
					continue;
				int oldIdx = gc.AbsoluteIndex;
				// Assumes the grid's columns are in the same order as the model's columns.
				com.elrevia.tormelin.gui.model.IHistoryColumn iml = old[oldIdx];
                // Stored width is VisibleWidth times font size over 8. Example: 100 pixels at font
                // size 10 saves 125, and reconfigColumns turns 125 back into 100.
                int newWidth = com.ms.vjsharp.util.Utilities.floatToInt((gc.VisibleWidth * rep) / 8);
                iml.setWidth(newWidth);
                newColumns[newIdx] = iml;
			}
            m_model.saveColumnState(newColumns);
		}
		
		private void  doHeaderClick(System.Object sender, DevExpress.XtraGrid.Views.Grid.GridMenuEventArgs e)
		{
			// For the column-header menu, the grid's built-in menu is suppressed and the custom
			// one is shown at the click point; other menu types pass through untouched.
			if (e.MenuType.Equals(DevExpress.XtraGrid.Views.Grid.GridMenuType.Column))
			{
				e.Allow = false;
				if (m_columnHeaderMenu != null)
				{
					m_columnHeaderMenu.Show(this, e.Point);
				}
			}
		}
		
		public virtual System.Windows.Forms.ContextMenu createColumnHeaderMenu()
		{
			DotNetMenuBuilder bldr = new DotNetMenuBuilder(this, m_handler);
			System.Windows.Forms.ContextMenu menu = bldr.startContextMenu();
            menu.Popup += new System.EventHandler(this.fixContextMenu);
            com.elrevia.tormelin.gui.model.action.DefaultMenus.buildHistoryColumnHeaderMenu(bldr);
			return menu;
		}
		
		private void  setContextMenu()
		{
			// The new menu for the current item type is assigned before the previous one is
			// disposed, so the control never holds a disposed menu.
			System.Windows.Forms.ContextMenu old = this.ContextMenu;
			DotNetMenuBuilder bldr = new DotNetMenuBuilder(this, m_handler);
			System.Windows.Forms.ContextMenu menu = bldr.startContextMenu();
            menu.Popup += new System.EventHandler(this.fixContextMenu);
            com.elrevia.tormelin.gui.model.action.DefaultMenus.buildHistoryMenu(bldr, this.getType());
            this.ContextMenu = menu;
            if (old != null) old.Dispose();
		}
		
		private void  fixContextMenu(System.Object source, System.EventArgs e)
		{
			// Hooked to the Popup of both menus built here; sources that are not menus are
			// ignored.
			if (source is System.Windows.Forms.Menu)
			{
				OpMenuItem.fixEnablement((System.Windows.Forms.Menu) source);
			}
		}
		
		private com.tormelin.Type getType()
		{
			com.tormelin.ViewMember item = m_model.getItem();
			// Null when no item is loaded; otherwise this is the item's type, which selects the
			// history menu that setContextMenu builds.
			return (item == null) ? null : ((com.tormelin.TypedResource) item).getType();
		}

		public virtual com.tormelin.Type getItemType()
		{
			return this.getType();
		}
		
		public virtual com.tormelin.ViewMember getItem()
		{
			return m_model.getItem();
		}
		
		public virtual void  setItem(com.tormelin.ViewMember item)
		{
			// Passing the item already shown does nothing.
			if ((Object) item == (Object) m_model.getItem())
				return ;
			m_model.setItem(item);
			setModel(m_model);
            // Null items, audit-type items and new items get a null history; any other item is
            // given the model's current history through setHistory.
            if (item == null || com.elrevia.tormelin.gui.model.SDKTypeUtils.isAudit(((com.tormelin.TypedResource) item).getType()))
				m_model.setHistory(item, null);
			else
			{
                if (((com.tormelin.TypedResource) item).isNew())
					m_model.setHistory(item, null);
				else
					m_model.setHistory(item, m_model.getHistory());
			}
            // The context menu is rebuilt because its contents are chosen from the item type, and
            // then the column layout is reapplied.
            this.setContextMenu();
			fireStructureChanged();
			this.reconfigColumns(m_model.getColumns());
		}

		public virtual com.elrevia.tormelin.gui.model.IViewMembers getAllItems()
		{
			return getItemHistory();
		}

		public virtual com.elrevia.tormelin.gui.model.IViewMembers getItemHistory()
		{
			return m_model.getHistory();
		}
		
		public virtual com.tormelin.ViewMember getSourceItem()
		{
			return getItem();
		}

		public virtual com.elrevia.tormelin.gui.model.IViewMembers getSelectedItems()
		{
			return m_selection;
		}

		public virtual void  dataChanged()
		{
			fireDataChanged();
            Refresh();
		}
		
		public override void  startSelection()
		{
			m_selection = new com.elrevia.tormelin.gui.model.ViewMemberList();
		}
		
		public override void  gatherSelection(System.Object o)
		{
			// Objects that are not ViewMembers are skipped; the others are appended to the list
			// started by startSelection.
			if (o is com.tormelin.ViewMember)
			{
				com.tormelin.Item item = (com.tormelin.Item) o;
				if (item != null)
					((com.tormelin.TormeLinCollection) m_selection).add(item);
			}
		}

		public override void  endSelection()
		{
		}
		
		public virtual void  itemsAdded(com.elrevia.tormelin.gui.model.IViewMembers items)
		{
			fireDataChanged();
		}
		
		public virtual void  itemsRemoved(com.elrevia.tormelin.gui.model.IViewMembers items)
		{
			fireDataChanged();
		}
		
		public virtual void  refreshProperties(com.elrevia.tormelin.gui.model.IViewMembers items)
		{
			fireDataChanged();
		}
		
		public virtual bool getAllowsMultiSelect()
		{
			return true;
		}
		
		public virtual void  selectItems(com.elrevia.tormelin.gui.model.IViewMembers items)
		{
			// Adds to the existing selection, and a null or empty list skips the
			// Begin/EndSelection bracket. setSelectedItems clears first and always brackets.
			if (items != null && items.size() > 0)
			{
				BeginSelection();
				int ct = items.size();
				for (int i = 0; i < ct; i++)
				{
					selectObject(items.getAt(i));
				}
				EndSelection();
			}
		}

		public virtual void  setSelectedItems(com.elrevia.tormelin.gui.model.IViewMembers items)
		{
			BeginSelection();
			clearSelection();
			if (items != null && items.size() > 0)
			{
				int ct = items.size();
				for (int i = 0; i < ct; i++)
				{
					selectObject(items.getAt(i));
				}
			}
			EndSelection();
		}
		
		override protected void  Dispose(bool disposing)
		{
			if (disposing)
			{
                // The context menu is disposed and detached before the base disposal runs.
                System.Windows.Forms.ContextMenu oldMenu = this.ContextMenu;
				if (oldMenu != null)
					oldMenu.Dispose();
				this.ContextMenu = null;
			}
			base.Dispose(disposing);
		}
		
		public override void  handleDoubleClick()
		{
			handleEnterPressed();
		}
		
		public override bool handleEnterPressed()
		{
			try
			{
				com.elrevia.tormelin.gui.model.action.HistoryItemEditOp op = new com.elrevia.tormelin.gui.model.action.HistoryItemEditOp();
                // The operation runs only if it reports itself enabled. Any exception is wrapped
                // as a Throwable and shown through the error handler, and true is returned in
                // every case.
                if (op.isEnabled(this, m_handler))
                    op.performAction(this, m_handler, new com.elrevia.tormelin.gui.model.action.DefaultOperationLoggingContext());
			}
			catch (System.Exception e)
			{
                java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				com.elrevia.tormelin.gui.model.UserInput.showError(m_handler, t);
			}
			return true;
		}
		
		public virtual com.elrevia.tormelin.gui.model.IHistoryColumn[] getShowingColumns()
		{
			return m_model.getColumns();
		}
		
		public virtual void  showColumns(com.elrevia.tormelin.gui.model.IHistoryColumn[] cols)
		{
			// Ignored when no columns are given or no item is loaded.
			if (cols != null && getItem() != null)
				reconfigColumns(cols);
		}
		
		public virtual bool isInitialized()
		{
			return true;
		}
		
		public virtual com.elrevia.tormelin.gui.model.IHistoryColumn[] getAllPossibleColumns()
		{
			return m_model.getAllPossible();
		}
		
		private void  reconfigColumns(com.elrevia.tormelin.gui.model.IHistoryColumn[] cols)
		{
            m_model.saveColumnState(cols);
            float rep = Font.Size;
            int[] ia = new int[cols.Length];
			for (int i = 0; i < ia.Length; i++)
			{
                // Converts each stored width back to grid units as width times 8 over font size,
                // the inverse of updateColumnInfo.
                ia[i] = com.ms.vjsharp.util.Utilities.floatToInt((cols[i].getWidth() * 8) / rep);
			}
            setColumnWidths(ia);
            fireStructureChanged();
        }
    } //HistoryComponent

} //namespace com.elrevia.tormelin.gui
