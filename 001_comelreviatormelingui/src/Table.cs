/*
 * An abstract WinForms control that hosts a DevExpress grid, swaps its default view for a
 * ColumnSizingGridView, and binds an ITableModel to it through a TableDataSource. Cells are drawn
 * by hand from the model's columns, with an optional icon and alignment. Grid events are turned
 * into subclass hooks for Enter, double-click, header-menu clicks and column resizing. Each
 * selection change is reported as a startSelection, zero or more gatherSelection, endSelection
 * sequence. In single-select mode the focused-row event drives that sequence, and in multi-select
 * mode the selection-changed event does. fireStructureChanged repopulates the columns while
 * keeping their widths.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views;

using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui 
{
	/// <summary>
	/// A TormeLin table.
	/// </summary>
	
	abstract public class Table : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The grid shows the model's rows through a ColumnSizingGridView; clicks, keys, the
		/// header menu, cell drawing and selection changes reach the handlers below.
		/// </summary>
		public Table()
		{
			// m_grid is created here, so this call must come before anything below reads
			// m_grid.MainView.
			InitializeComponent();
			// The view keeps this table so that the end of a column drag can call
			// columnSizesChanged.
			GridView gv = new ColumnSizingGridView(this);
			gv.OptionsBehavior.Editable = false;
			gv.OptionsView.ShowGroupPanel = false;
			// ShowGridMenu is used to catch right-clicks on column headers; see doHeaderClick.
			gv.ShowGridMenu += new GridMenuEventHandler(doHeaderClick);
			gv.CustomDrawCell += new RowCellCustomDrawEventHandler(my_CustomDrawCell);
			gv.SelectionChanged += new DevExpress.XtraGrid.SelectionChangedEventHandler(gv_SelectionChanged);
			gv.FocusedRowChanged += new FocusedRowChangedEventHandler(gv_FocusChanged);
			gv.DoubleClick += new EventHandler(doDoubleClick);
			gv.KeyPress += new KeyPressEventHandler(myKeyPressed);
			// The old default view is taken before the swap and disposed after, once the grid no
			// longer uses it.
			DevExpress.XtraGrid.Views.Base.BaseView baseView = m_grid.MainView;
			m_grid.MainView = gv;
			baseView.Dispose();
		}

		/// <summary>
		/// The three selection hooks are always called as a group: startSelection, then
		/// gatherSelection once per selected non-null row object (possibly none), then
		/// endSelection.
		/// </summary>
		public abstract void startSelection();
		public abstract void gatherSelection(object o);
		public abstract void endSelection();
		
		/// <summary>
		/// Called from ColumnSizingGridView.EndColumnSizing after the base view has finished a user
		/// resize.
		/// </summary>
		public virtual void  columnSizesChanged()
		{
		}

		
		public virtual void  setColumnHeadersVisible(bool visible)
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.OptionsView.ShowColumnHeaders = visible;
		}

        public virtual void setColumnAutoWidth(bool value)
        {
            GridView gv = (GridView)m_grid.MainView;
            gv.OptionsView.ColumnAutoWidth = value;
        }

        public virtual void setAllowSorting(bool value)
        {
            GridView gv = (GridView)m_grid.MainView;
            gv.OptionsCustomization.AllowSort = value;
        }

        private void doDoubleClick(object sender, System.EventArgs args)
        {
            handleDoubleClick();
        }

		private void  myKeyPressed(System.Object sender, System.Windows.Forms.KeyPressEventArgs args)
		{
			char c = '\u000D';
			if (args.KeyChar == c)
			{
				// The key is marked handled only when a subclass consumes it, so otherwise the
				// grid's own Enter handling still runs.
				if (handleEnterPressed())
					args.Handled = true;
			}
		}

		/// <summary>
		/// Subclasses return true to consume Enter; by default it is passed through.
		/// </summary>
		public virtual bool handleEnterPressed()
		{
			return false;
		}
		
		public virtual void  handleDoubleClick()
		{
		}
		
		public virtual void  handleHeaderClick()
		{
		}

		private void  doHeaderClick(object sender, GridMenuEventArgs e)
		{
		    // Only the column-header menu is suppressed and replaced by handleHeaderClick; other
		    // menu types still show.
		    if (e.MenuType.Equals(GridMenuType.Column))
		    {
					e.Allow = false;
					handleHeaderClick();
		    }
		}

		/// <summary>
		/// The handler goes straight onto the view and runs alongside gv_FocusChanged.
		/// </summary>
		public virtual void  addFocusedRowChanged(FocusedRowChangedEventHandler handler)
		{
			((GridView) m_grid.MainView).FocusedRowChanged += handler;
		}

		public virtual void  addSelectionChanged(DevExpress.XtraGrid.SelectionChangedEventHandler handler)
		{
			((GridView) m_grid.MainView).SelectionChanged += handler;
		}
		
		public virtual void  setMultiSelect(bool value)
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.OptionsSelection.MultiSelect = value;
		}
		
		public virtual bool getMultiSelect()
		{
			GridView gv = (GridView) m_grid.MainView;
			return gv.OptionsSelection.MultiSelect;
		}
		
		private void  InitializeComponent()
		{
			this.m_grid = new DevExpress.XtraGrid.GridControl();
			((System.ComponentModel.ISupportInitialize) (this.m_grid)).BeginInit();
			this.SuspendLayout();
			// 
			// grid
			// 
			this.m_grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_grid.Location = new System.Drawing.Point(0, 0);
			this.m_grid.Name = "grid";
			// 
			// Table
			// 
			((System.ComponentModel.ISupportInitialize) (this.m_grid)).EndInit();
			this.Controls.Add(this.m_grid);
			this.Size = new System.Drawing.Size(536, 320);
			this.ResumeLayout(false);
		}
		
		public virtual ITableModel getModel()
		{
			return m_model;
		}
		
		/// <summary>
		/// Each call wraps the model in a new TableDataSource, which caches one property descriptor
		/// per model column.
		/// </summary>
		public virtual void  setModel(ITableModel value)
		{
			m_model = value;
			m_grid.DataSource = new TableDataSource(m_model);
		}

		public virtual void  fireStructureChanged()
		{
			GridView gv = (GridView) m_grid.MainView;
			// Widths are read before PopulateColumns rebuilds the columns and restored by position
			// afterwards; BeginUpdate/EndUpdate keep the grid from repainting between steps.
			int[] widths = getColumnWidths();
			gv.BeginUpdate();
			m_grid.RefreshDataSource();
			gv.PopulateColumns();
			setColumnWidths(widths);
			gv.EndUpdate();
		}

		private int[] getColumnWidths()
		{
			GridView gv = (GridView) m_grid.MainView;
			GridColumnCollection cols = gv.Columns;
			int count = cols.Count;
			int[] sizes = new int[count];
			for (int ii = 0; ii < count; ii++)
			{
				sizes[ii] = cols[ii].VisibleWidth;
			}
			return sizes;
		}

        /// <summary>
        /// A GridView that tells its owning Table when a column resize ends.
        /// </summary>
        public class ColumnSizingGridView : GridView
		{
			public override void EndColumnSizing()
			{
				base.EndColumnSizing();
				m_table.columnSizesChanged();
			}

            public ColumnSizingGridView(Table table)
			{
				m_table = table;
			}

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] private Table m_table;

        }


		/// <summary>
		/// Only the first min(widths.Length, column count) columns are set; e.g. {0, 150} on five
		/// columns sets column 0 to 200 (non-positive widths fall back to 200), column 1 to 150,
		/// and leaves columns 2–4 alone.
		/// </summary>
		public virtual void  setColumnWidths(int[] widths)
		{
			GridView gv = (GridView) m_grid.MainView;
			GridColumnCollection cols = gv.Columns;
			int cols1 = cols.Count;
			if (widths.Length < cols1)
			{
				cols1 = widths.Length;
			}
			
			for (int ii = 0; ii < cols1; ii++)
			{
				int width = widths[ii];
				if (width <= 0)
					width = 200;
				
				GridColumn col = cols[ii];
				ColumnOptions options = col.Options;
				
				options = ItemGrid.removeOption(options, ColumnOptions.ShowInCustomizationForm);
					// disallow dragging columns out of the grid to make them invisible
				col.Options = options;
				col.Width = width;
			}
		}
		
		public virtual void  makeRowVisible(int row, bool invalidate)
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.MakeRowVisible(row, invalidate);
		}
		
		public virtual void  fireDataChanged()
		{
			// A data change gets the same full refresh and column repopulation as a structure
			// change.
			fireStructureChanged();
		}

		public virtual void my_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			GridView view = (GridView) sender;

			// ok, lets figure out where we are so we can make the correct calls to the models...
			System.Drawing.Rectangle cellBounds = e.Bounds;
			// AbsoluteIndex matches the model column index because the columns were populated from
			// the data source's descriptors in model order.
			int colIdx = e.Column.AbsoluteIndex;

			// ask the models...
			com.elrevia.tormelin.gui.model.ITableColumn col = m_model.getTableColumn( colIdx );
			// The grid's row handle is passed directly to the model as a row index.
			object row = m_model.getRowObject(e.RowHandle);
			IconInfo icon = col.getIcon( row );
			bool bold = col.isBold( row );
			System.String displayValue = col.getDisplayValue( row );
			HAlign cellAlignment = col.getHorizontalAlignment();
			
			// two cases:
			//  either we have an icon or we do not
			System.Drawing.Image img = IconCache.getIcon(icon);
			int imgOffset = 0;
			// The icon sits at the cell's top-left, raised 2 px, and the text is shifted right by
			// the icon width plus 2; e.g. a 16 px icon in a cell at X=100, width 80 gives text at
			// X=118, width 62.
			if( img != null )
			{
				// we have an icon...
				System.Drawing.Point iconPoint = new System.Drawing.Point(cellBounds.Left, cellBounds.Top - 2 );
				e.Graphics.DrawImageUnscaled(img, iconPoint);
				imgOffset = img.Width + 2;
			}

			// Alignment values are compared by reference; any value other than LEADING or TRAILING
			// leaves the style's alignment as it was.
			if( (object)com.elrevia.tormelin.gui.model.HAlign.LEADING == (object)cellAlignment )
				e.Style.HAlignment = HorzAlignment.Near;
			else if( (object)com.elrevia.tormelin.gui.model.HAlign.TRAILING == (object)cellAlignment )
				e.Style.HAlignment = HorzAlignment.Far;
		
			// draw the text...
			Rectangle textBounds = new Rectangle(cellBounds.X + imgOffset, cellBounds.Y, cellBounds.Width - imgOffset, cellBounds.Height);
			// The grid's DisplayText is drawn, passed through SDKDisplayNames.shorten, rather than
			// the model value read above.
			System.String str = SDKDisplayNames.shorten(e.DisplayText,500);
			e.Style.DrawString( e.Graphics, str, textBounds);
			// Marking the event handled stops the grid from drawing the cell again over this
			// output.
			e.Handled = true;
		}

		void gv_FocusChanged(object sender, FocusedRowChangedEventArgs e)
		{
			// In single-select mode the selection follows the focused row, so the focus change is
			// what gets reported.
			if( !getMultiSelect() )
			{
				GridView gv = (GridView) m_grid.MainView;
				startSelection();
				int[] rows = gv.GetSelectedRows();
				if( rows != null ) {
					for(int ii=0;ii<rows.Length;ii++)
						collectSelection(gv,rows[ii]);
				}
				endSelection();
			}
		}

		void gv_SelectionChanged( object sender, SelectionChangedEventArgs e )
		{
			// In multi-select mode, focus moves alone do not report a selection; only changes to
			// the selected set do.
			if( getMultiSelect() )
			{
				GridView gv = (GridView) m_grid.MainView;
				startSelection();
				int[] rows = gv.GetSelectedRows();
				if( rows != null ) {
					for(int ii=0;ii<rows.Length;ii++)
						collectSelection(gv,rows[ii]);
				}
				endSelection();
			}
		}

		public virtual object getSingleSelection()
		{
			GridView gv = (GridView) m_grid.MainView;
			if( (gv==null) || (m_model==null))
				return null;

			int[] rows = gv.GetSelectedRows();
			// Null is returned for no selection and also for more than one selected row.
			if( rows==null || rows.Length!=1 )
				return null;
			return m_model.getRowObject(rows[0]);
		}
		
		/// <summary>
		/// Row handles are turned into model objects in selection order; null means no model or no
		/// view.
		/// </summary>
		public virtual object[] getMultiSelection()
		{
			if( m_model == null )
				return null;
			
			int[] rows = getSelectedRows();
			if( rows==null )
				return null;
			object[] objs = new object[rows.Length];
			for(int ii=0;ii<objs.Length;ii++) {
				objs[ii] = m_model.getRowObject(rows[ii]);
			}
			return objs;
		}

		public virtual int getSelectedRow()
		{
			int[] rows = getSelectedRows();
			if( rows != null && rows.Length>0 )
				return rows[0];
			// -1 means nothing is selected.
			return -1;
		}

		public virtual int[] getSelectedRows()
		{
			GridView gv = (GridView) m_grid.MainView;
			if( gv == null )
				return null;
			return gv.GetSelectedRows();
		}

		private void collectSelection( GridView gv, int row )
		{
			// Non-negative handles are data rows; negative handles are group rows, whose children
			// are walked recursively, so a selected group contributes every data row beneath it,
			// however deep. Null row objects are skipped.
			if( row >= 0 )
			{
				object restaurant = m_model.getRowObject( row );
				if( restaurant != null ) {
					gatherSelection(restaurant);
				}
			}
			else {
				int n = gv.GetChildRowCount(row);
				for(int i=0;i<n;i++) {
					int n2 = gv.GetChildRowHandle(row, i);
					collectSelection( gv,n2);
				}
			}
		}

		public virtual void  selectAll()
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.SelectAll();
		}
		
		public virtual void  clearSelection()
		{
			GridView gv = (GridView) m_grid.MainView;
			// In single-select mode only a lone selected row is unselected; the focused row is not
			// moved.
			if (getMultiSelect())
				gv.ClearSelection();
			else
			{
				int[] sel = getSelectedRows();
				if (sel != null && sel.Length == 1)
					unselectRow(sel[0]);
			}
		}		
		
		// Selections of > 1 item are horribly slow unless you call selectRow in
		// between these two calls
		
		public virtual void  BeginSelection()
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.BeginSelection();
		}

		public virtual void  selectObject(System.Object o)
		{
			GridView gv = (GridView) m_grid.MainView;
			// The model is scanned linearly by reference identity; an object not found is ignored.
			int index = getRowIndex(o);
			if (index >= 0)
				selectRow(index);
		}
		
		public virtual void  selectRow(int index)
		{
			GridView gv = (GridView) m_grid.MainView;
			// In single-select mode, selecting means focusing the row, which raises
			// gv_FocusChanged and the selection hooks.
			if (index >= 0)
				if (getMultiSelect())
					gv.SelectRow(index);
				else
					gv.FocusedRowHandle = index;
		}
		
		public virtual void  unselectRow(int index)
		{
			GridView gv = (GridView) m_grid.MainView;
			if (index >= 0)
				gv.UnselectRow(index);
		}
		
		// You must call these methods to surround a bunch of selectRow() calls, which
		// will Assert otherwise on very large tables.
		public virtual void  EndSelection()
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.EndSelection();
		}
		
		private int getRowIndex(System.Object o)
		{
			int n = m_model.getRowCount();
			for (int ii = 0; ii < n; ii++)
			{
				// Matching uses reference equality, unlike TableDataSource.IndexOf, which uses
				// Equals.
				if (o == m_model.getRowObject(ii))
					return ii;
			}
			
			return -1;
		}
		
		/// <summary>
		/// These add handlers to the view alongside the table's own Click, DoubleClick and KeyPress
		/// handlers.
		/// </summary>
		public virtual void  addGridViewClickHandler(System.EventHandler ls)
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.Click += ls;
		}
		public virtual void  addGridViewDoubleClickHandler(System.EventHandler ls)
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.DoubleClick += ls;
		}
		public virtual void  addGridViewKeyPressHandler(System.Windows.Forms.KeyPressEventHandler ls)
		{
			GridView gv = (GridView) m_grid.MainView;
			gv.KeyPress += ls;
		}

		public virtual DevExpress.XtraGrid.GridControl getGridControl()
		{
			return m_grid;
		}

        public DevExpress.XtraGrid.GridControl m_grid;

		private ITableModel m_model;
    }
}
