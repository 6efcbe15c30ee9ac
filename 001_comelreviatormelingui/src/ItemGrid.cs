/*
 * Hosts a DevExpress grid that shows a list of view members and keeps the grid's layout in step
 * with a Filter in both directions. setItemsAndFilter, syncUIFromFilter and fixColumnWidths push
 * the filter's columns, widths, groupings and sort order into the view. User grouping, sorting,
 * column drops and layout changes flow back into the Filter through syncFilter and
 * fixColumnsInFilter, and the items pane is then told to refresh its filter chooser. The myupdate
 * flag, set while setItemsAndFilter rebuilds the view, stops that write-back from capturing a
 * half-built layout. Selection changes are gathered into m_selection, with group rows expanded
 * into their data rows, and reported through OnItemSelectionChanged; that same list is what a
 * mouse drag carries once enableDrag has been called.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.model;
using com.tormelin;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui
{

/**
 * Provides a light-weight grid control to display view members and start dragging items via mouse.
 */
public class ItemGrid : UserControl
{
    // The view types a pane shows its items in: this grid, or the item tree.
    public const int TABLE_VIEW = IViewTypeContext.LIST_VIEW;
    public const int TREE_VIEW = IViewTypeContext.TREE_VIEW;

    /**
     * Default constructor.
     */
    public ItemGrid()
        : base()
    {
        // The GridItems model is created first because the replacement view's group captions and
        // the data source binding below both read it.
        m_gridItems = new GridItems(this);
        m_handler = new ErrorHandlerImpl(this);
        InitializeComponent();
        // Layout is suspended while the designer's default view is swapped for the customised one,
        // so the grid does not lay out twice.
        this.m_grid.SuspendLayout();
        // GridViewExtension sends group captions, layout changes and row mouse enter/leave back to
        // this control.
        GridView gv = new GridViewExtension(this);
        gv.OptionsSelection.MultiSelect = true;
        gv.EndGrouping += new EventHandler(gv_EndGrouping);
        gv.EndSorting += new EventHandler(gv_EndSorting);
        gv.OptionsBehavior.Editable = false;
        gv.OptionsView.ShowHorzLines = false;
        gv.OptionsView.ShowVertLines = false;
        gv.OptionsView.ShowNewItemRow = false;
        gv.OptionsView.ShowIndicator = false;
        gv.OptionsView.ColumnAutoWidth = false;
        gv.OptionsView.ShowGroupedColumns = true;
        gv.OptionsView.ShowGroupPanel = false;
        gv.OptionsMenu.EnableColumnMenu = true;
        gv.ShowGridMenu+=new GridMenuEventHandler(doHeaderClick);
        // The focused cell takes the focused row's style, so focus looks the same across the whole
        // row.
        gv.ViewStyles["FocusedCell"] = "FocusedRow";
        gv.CustomDrawCell += new RowCellCustomDrawEventHandler(my_CustomDrawCell);
        gv.SelectionChanged += new SelectionChangedEventHandler(gv_SelectionChanged);
        gv.DragObjectDrop += new DragObjectDropEventHandler(gv_ColumnDrop);
        gv.ColumnChanged += new EventHandler(gv_ColumnChanged);
        // The default view is held until the new one is installed, and only then disposed, so the
        // grid is never left without a main view.
        DevExpress.XtraGrid.Views.Base.BaseView baseView = m_grid.MainView;
        m_grid.MainView = gv;		
        baseView.Dispose();
        // Binding happens after the new view is installed, so the columns are built by that view.
        m_grid.DataSource = m_gridItems;
        this.m_grid.ResumeLayout();
    }

    /// <summary>
    /// Creates the grid control, which fills this control. BeginInit/EndInit bracket its property
    /// setup.
    /// </summary>
    private void InitializeComponent()
    {
        this.m_grid = new DevExpress.XtraGrid.GridControl();
        ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
        this.SuspendLayout();
        this.m_grid.Dock = DockStyle.Fill;
        this.m_grid.Location = new System.Drawing.Point(0, 0);
        this.m_grid.Name = "grid";
        ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
        this.Controls.Add(this.m_grid);
        this.Size = new Size(536, 320);
        this.ResumeLayout(false);
    }

    /**
     * Enable dragging of Items from this control.
     * It is not enabled by default to prevent console apps from trying to register as a drop target.
     */
    public virtual void enableDrag()
    {
        // The handlers go on the grid's main view, so mouse coordinates arrive in that view's
        // space, which CalcHitInfo expects. Calling this twice attaches every handler twice.
        this.m_grid.MainView.MouseDown += new MouseEventHandler(mouse_Down);
        this.m_grid.MainView.MouseMove += new MouseEventHandler(mouse_Move);
        this.m_grid.MainView.MouseUp += new MouseEventHandler(mouse_Up);
    }

    /**
     * Return the table model actually used by the UI.
     * For ItemLists, this returns the ItemLookupModel.   
     */
    public virtual IViewMembers getItems()
    {
        return m_gridItems.getItems();
    }

    public virtual Filter getFilter()
    {
        return m_gridItems.getFilter();
    }

    /// <summary>
    /// Sets a one-shot flag that the next setItemsAndFilter reads and then clears. It forces the
    /// grid columns to be rebuilt even when the new filter equals the old one.
    /// </summary>
    public virtual void refreshFilterOnReconfig()
    {
        m_refreshFilter = true;
    }

    /// <summary>
    /// m_refreshFilter lives from refreshFilterOnReconfig until the next setItemsAndFilter.
    /// sameFilter only has meaning inside setItemsAndFilter and is reset to false at its end.
    /// </summary>
    private bool m_refreshFilter = false;
    private bool sameFilter = false;

    /// <summary>
    /// Replaces the items and filter inside nested updates on the grid, the model and the view, so
    /// nothing repaints partway through. Example: with an equal filter and no pending refresh,
    /// setFilter is false, so the columns are kept and only the items and the filter object are
    /// swapped.
    /// </summary>
    public virtual void setItemsAndFilter(IViewMembers items, Filter value)
    {
        this.m_grid.BeginUpdate();
        this.m_gridItems.BeginUpdate();
        this.myupdate = true;
        GridView gv = (GridView)m_grid.MainView;
        gv.BeginUpdate();
        Filter filter = getFilter();
        // The old filter is read here, before setFilter replaces it, so this comparison must stay
        // ahead of the assignment below.
        sameFilter = filter != null && filter.isEqualTo(value); 
        bool setFilter =  m_refreshFilter || ! sameFilter;
        m_gridItems.setItems(items);
        // An equal filter is taken too (it gives the same column setup), so the grid holds the
        // list's own object and edits made through getFilter reach the list and the toolbar box.
        m_gridItems.setFilter(value);
        // The data source is detached while columns may be rebuilt and the model is re-sorted. It
        // is reattached afterwards, so the grid rebinds once to the final state.
        m_grid.DataSource = null;
        if (setFilter)
            gv.PopulateColumns();
        if (setFilter)
            m_gridItems.setFilter(value);
        // The model is sorted by the filter's groupings before rebinding, so rows arrive in filter
        // order.
        m_gridItems.doSorting();
        m_grid.DataSource = m_gridItems;
        // Applies the filter's groupings and the per-column widths to the freshly bound columns.
        fixColumnWidths();
        gv.CollapseAllGroups();
        gv.EndUpdate();
        // All three flags are cleared together, so the next call starts with no pending refresh
        // and no stale comparison.
        this.myupdate = false;
        sameFilter = false;
        m_refreshFilter = false;
        // The update blocks close in the reverse order they were opened.
        this.m_gridItems.EndUpdate();
        this.m_grid.EndUpdate();
    }

    /**
     * Called after the filter values are reset, such as after a reconfigure.
     * This should cause the UI to match the columns, groupings, and column widths in the current filter,
     * just as it is done when initially starting up.
     */
    public virtual void syncUIFromFilter()
    {
        // Re-applies widths and grouping from the current filter without rebuilding columns or
        // rebinding. The try/finally blocks keep every BeginUpdate paired with its EndUpdate even
        // if fixColumnWidths throws. myupdate is not set here.
        this.m_gridItems.BeginUpdate();
        try
        {
            GridView gv = (GridView)m_grid.MainView;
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
            this.m_gridItems.EndUpdate();
        }
    }

    /**
     * If the mouse entered a valid row, when a context menu is about to be shown we need to select
     * the row so that commands based on the current selection apply to the row under the mouse    
     */
    public virtual void selectRowBasedOnMouseLocation(object sender, EventArgs e)
    {
        // The row handle is recorded by GridViewExtension.OnRowMouseEnter and marked invalid on
        // leave, so this acts only while the pointer is over a row. A row that is already selected
        // leaves the selection as it is, so a multi-row selection survives a right-click on one of
        // its rows.
        if (m_rowHandleBasedOnMouseLocationIsValid)
        {
            GridView gv = (GridView)m_grid.MainView;
            if (!gv.IsRowSelected(m_rowHandleBasedOnMouseLocation))
            {
                gv.BeginSelection();
                gv.ClearSelection();
                gv.SelectRow(m_rowHandleBasedOnMouseLocation);
                gv.EndSelection();
                gv.FocusedRowHandle = m_rowHandleBasedOnMouseLocation;
            }
        }
    }
    //
    // internal workings
    //

    private void doHeaderClick(object sender, GridMenuEventArgs e)
    {
        // Only column-header menus are replaced, by the pane's own menu. Other menu types keep the
        // grid default. Without a pane, the header menu is suppressed and nothing is shown.
        if (e.MenuType.Equals(GridMenuType.Column))
        {
            e.Allow = false; // don't show default pop-up menu
            if (m_itemsPane != null)
            {
                ContextMenu cm = m_itemsPane.createColumnHeaderMenu();
                if (cm != null)
                    cm.Show(this, e.Point);
            }
        }
    }

    /// <summary>
    /// Draws the cell by hand: an optional icon at the left, then the text shifted past it, in bold
    /// for unread items. Example: a 16-pixel-wide icon moves the text 18 pixels right and makes it
    /// 18 pixels narrower. Any exception is swallowed before e.Handled is set, so the grid then
    /// draws the cell itself.
    /// </summary>
    private void my_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
        try
        {
            GridView gv = (GridView)sender;
            Rectangle bounds = e.Bounds;

            int column = e.Column.AbsoluteIndex;

            // do the icons first
            Property prop = getProperty(column);
            // The row handle is used directly as a position in the item list, which ties data-row
            // handles to list order. A non-Item member yields a null item, and ItemIcons gets that
            // null.
            ViewMember member = m_gridItems.getItems().getAt(e.RowHandle);
            Item item = (member is Item) ? (Item)member : null;
            Image image = ItemIcons.getItemIcon(item, prop);
            
            int size = 0;
            if (image != null)
            {
                // The icon is drawn unscaled at its own size, 2 pixels above the cell's top edge.
                Point imageLocation = new Point(bounds.Left, bounds.Top - 2);
                e.Graphics.DrawImageUnscaled(image, imageLocation);
                size = image.Width + 2;
            }
            
            Rectangle textRect = new Rectangle(bounds.X + size, bounds.Y, bounds.Width - size, bounds.Height);
            
            // paint bold if unread
            Font savedFont = null;
            // Bold needs two things: the item's type defines a ReadStatus property, and the item
            // reports itself unread.
            if (item != null
                && item.getType().getProperties().find("ReadStatus") != null
                && item.isUnread())
            {
                savedFont = e.Style.Font;
                e.Style.Font = new Font(savedFont, FontStyle.Bold);
            }

            // and the text
            string sText = SDKDisplayNames.shorten(e.DisplayText, 500);
            e.Style.DrawString(e.Graphics, sText, textRect);
            // The shared Style font is put back after drawing, so later cells are not drawn bold.
            if (savedFont != null)
                e.Style.Font = savedFont;

            // indicate that it's been drawn
            e.Handled = true;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Maps a column's AbsoluteIndex to its Property through the model.
    /// </summary>
    private Property getProperty(int column)
    {
        return m_gridItems.getProperty(column);
    }

    /*
     * Ensures that the column widhts are correct after 
     * a filter change or when the control is first created.
     */
    private void fixColumnWidths()
    {
        // Applies the filter's grouping and sort to the view first, then gives each visible column
        // the width of the filter column at the same visible position. Hidden columns
        // (VisibleIndex -1) keep their width. Example: the column at visible index 2 gets filter
        // column 2's pixel width, or 80 if the filter has fewer columns.
        if (this.m_grid.MainView is GridView)
        {
            GridView gridView = (GridView)m_grid.MainView;
            if (gridView != null)
            {
                setViewGrouping(gridView);
                GridColumnCollection cols = gridView.Columns;
                foreach (GridColumn col in cols)
                {
                    ColumnOptions myops = col.Options;
                    // AllowFocus is cleared on every column, so no single cell takes focus. This
                    // matches the non-editable, row-based view.
                    myops = removeOption(myops, ColumnOptions.AllowFocus);
                    col.Options = myops;
                    int viewIndex = col.VisibleIndex;
                    if (viewIndex >= 0)
                    {
                        int width = getColumnWidth(viewIndex);
                        col.Width = width;
                    }
                }
            }
        }
    }

    /**
     * Ensures that the filter matches the current UI columns and column widths
     */
    private void fixColumnsInFilter()
    {
        // The reverse of fixColumnWidths: rebuilds the filter's column list from the visible grid
        // columns, ordered by VisibleIndex and sized by VisibleWidth. It does nothing while
        // myupdate is set or when no filter exists.
        if (!this.myupdate && this.m_grid.MainView is GridView)
        {
            GridView gridView = (GridView)m_grid.MainView;
            Filter newFilter = getFilter();
            if (gridView != null && newFilter != null)
            {
                Filter.Column[] filterCols = newFilter.getColumns();
                GridColumnCollection gridCols = gridView.Columns;
                Filter.Column[] cols = new Filter.Column[gridCols.Count];
                if (cols.Length != filterCols.Length)
                {
                    // Columns in filter == those in Filter Designer, which might not agree with number in view
                    return;
                }
                // cols is indexed by visible position, so visible columns fill its front in
                // display order. Example: 5 grid columns with 3 visible fill cols[0..2], and the
                // array is then cut to those 3.
                int visCount = 0;
                foreach (GridColumn col in gridCols)
                {
                    int viewIndex = col.VisibleIndex;
                    if (viewIndex >= 0)
                    {
                        Property prop = this.m_gridItems.getProperty(col.AbsoluteIndex);
                        cols[viewIndex] = new Filter.Column(prop, col.VisibleWidth);
                        visCount++;
                    }
                }
                if (visCount < cols.Length)
                {
                    Filter.Column[] visCols = new Filter.Column[visCount];
                    Array.Copy(cols, visCols, visCount);
                    cols = visCols;
                }
                // The filter is written, and the chooser refreshed, only when IDs or widths
                // actually differ. This matters because LayoutChanged calls this after every
                // layout pass.
                if (!sameInfo(filterCols, cols))
                {
                    newFilter.setColumns(cols);
                    m_itemsPane.refreshFilterChooser();
                }
            }
        }
    }

    /// <summary>
    /// Two column arrays match when both are null, or when they have the same length and, position
    /// by position, the same property ID and pixel width. Example: [A 80, B 120] and [A 80, B 100]
    /// differ at index 1.
    /// </summary>
    private bool sameInfo(Filter.Column[] a, Filter.Column[] b)
    {
        if (a == null && b == null)
            return true;
        if (a == null || b == null)
            return false;
        if (a.Length != b.Length)
            return false;
        int cnt = a.Length;
        for (int i = 0; i < cnt; i++)
        {
            if (a[i].getProperty().getID() != b[i].getProperty().getID())
                return false;
            if (a[i].getPixelWidth() != b[i].getPixelWidth())
                return false;
        }
        return true;
    }

    /// <summary>
    /// Looks up the filter column's pixel width for a visible column position. It falls back to 80
    /// when there is no filter or the position is past the filter's columns.
    /// </summary>
    private int getColumnWidth(int index)
    {
        int defaultWidth = 80;
        Filter filter = getFilter();
        if (filter != null)
        {
            Filter.Column[] cols = filter.getColumns();
            if (index >= 0 && index < cols.Length)
                return cols[index].getPixelWidth();
        }
        return defaultWidth;
    }

    /// <summary>
    /// Pushes the filter's groupings into the view. Each grouping at position i becomes SortIndex i
    /// with its direction, and grouping entries also get GroupIndex i. Example: [A group ascending,
    /// B sort descending] gives A GroupIndex 0 and SortIndex 0, and B SortIndex 1 descending.
    /// BeginSort/EndSort apply all of it as one change.
    /// </summary>
    private void setViewGrouping(GridView gv)
    {
        Filter filter = getFilter();
        if (filter == null)
            return;
        GridColumnCollection gvColumnCollection = gv.Columns;
        Filter.Column[] colsArray = filter.getColumns();
        Filter.Grouping[] filterGroupings = filter.getGroupings();
        gv.BeginSort();

        gv.ClearGrouping();
        gv.ClearSorting();

        int gvcoll_len = gvColumnCollection.Count;
        int groupcount = 0;
        for (int i = 0; i < filterGroupings.Length; i++)
        {
            Filter.Grouping grouping = filterGroupings[i];
            // Entries whose property maps to no grid column (-1) or past the column count are
            // skipped, but their position i is still used for later entries.
            int colsInd = getColumnIndex(grouping.getProperty().getID(), colsArray, filterGroupings);
            if (colsInd >= 0 && colsInd < gvcoll_len)
            {
                GridColumn gvcol = gvColumnCollection[colsInd];
                // if this is a grouped column
                if (grouping.isGroup())
                {
                    gvcol.GroupIndex = i;
                    groupcount++;
                }
                gvcol.SortIndex = i;
                gvcol.SortOrder = grouping.isAscending() ? 
                    DevExpress.Data.ColumnSortOrder.Ascending : 
                    DevExpress.Data.ColumnSortOrder.Descending;

            }
        }
        // Grouping and sort permissions are recalculated from the new GroupIndex values before the
        // sort is closed.
        restrictGrouping(gv);
        gv.EndSort();
    }

    /// <summary>
    /// Hides any column whose visible position is at or past the filter's column count. It then
    /// allows header grouping and click-sorting only on columns whose GroupIndex is below 4.
    /// Example: with 3 filter columns, a column shown at VisibleIndex 3 is set to -1 and hidden.
    /// </summary>
    private void restrictGrouping(GridView gv)
    {
        Filter filter = getFilter();
        if (filter == null)
            return;
        GridColumnCollection gvColumnCollection = gv.Columns;
        Filter.Column[] colsArray = filter.getColumns();
        int gvcoll_len = gvColumnCollection.Count;
        int groupcount = 0;
        foreach (GridColumn gvcol in gvColumnCollection)
        {
            if (gvcol.GroupIndex >= 0)
                groupcount++;
            if (gvcol.VisibleIndex >= colsArray.Length)
                gvcol.VisibleIndex = -1;
        }
        foreach (GridColumn gvcol in gvColumnCollection)
        {
            if (gvcol.GroupIndex >= 4)
            {
                ColumnOptions myops = gvcol.Options;
                myops = removeOption(myops, ColumnOptions.AllowGroup);
                myops = removeOption(myops, ColumnOptions.AllowPress); // sort
                gvcol.Options = myops;
            }
            else
            {
                ColumnOptions myops = gvcol.Options;
                myops = addOption(myops, ColumnOptions.AllowGroup);
                myops = addOption(myops, ColumnOptions.AllowPress); // sort
                gvcol.Options = myops;
            }
        }
    }

    /// <summary>
    /// Rebuilds the filter's groupings from the view. Grouped columns come first in GroupIndex
    /// order, marked as groups, then columns that are sorted but not grouped follow in SortIndex
    /// order. The list is capped at 4 entries. By-date, by-text and case flags are carried over
    /// from the old groupings with the same property, and the pane's filter chooser is refreshed at
    /// the end.
    /// </summary>
    private void setFilterGroupingFromView(GridView gv)
    {
        Filter filter = getFilter();
        if (filter == null)
            return;
        GridColumnCollection gvColumnCollection = gv.Columns;
        Filter.Column[] colsArray = filter.getColumns();
        Filter.Grouping[] origGroupingArray = filter.getGroupings();
        int gvcoll_len = gvColumnCollection.Count;
        int groupcount = 0;
        int sortcount = 0;
        int gsilist_len = 0;
        // A column that is both grouped and sorted is counted once in gsilist_len. Example: A
        // grouped and sorted plus B sorted gives groupcount 1, sortcount 2 and gsilist_len 2.
        foreach (GridColumn col in gvColumnCollection)
        {
            bool countIt = false;
            if (col.GroupIndex >= 0)
            {
                groupcount++;
                countIt = true;
            }
            if (col.SortIndex >= 0)
            {
                sortcount++;
                countIt = true;
            }
            if (countIt)
                gsilist_len++;
        }
        if (gsilist_len > 4)
            gsilist_len = 4;
        Filter.Grouping[] filterGroupingArray = new Filter.Grouping[gsilist_len];
        // Columns are placed by their GroupIndex and SortIndex, which assumes the view numbers
        // these without gaps, from 0 up to the counts found above.
        GridColumn[] groupColumnArray = new GridColumn[groupcount];
        GridColumn[] sortColumnArray = new GridColumn[sortcount];
        foreach (GridColumn gvcol in gvColumnCollection)
        {
            int gi = gvcol.GroupIndex;
            int si = gvcol.SortIndex;
            if (gi >= 0)
                groupColumnArray[gi] = gvcol;
            if (si >= 0)
                sortColumnArray[si] = gvcol;
        }
        for (int i = 0; i < groupcount; i++) // match order from user clicking
        {
            // process only groups, then sorts
            if (i >= 4)
                break;
            GridColumn gvcol = groupColumnArray[i];
            int gvinx = gvcol.AbsoluteIndex;
            // A grouped column's AbsoluteIndex is used to index the filter columns when it is one
            // of them. Otherwise the property is taken from the original non-filter groupings.
            if (gvinx < colsArray.Length)
            {
                Filter.Column fcol = colsArray[gvinx];
                filterGroupingArray[i] = new Filter.Grouping(fcol.getProperty(), true);
            }
            else
            {
                // Grid columns past the filter's columns follow getColumnIndex's numbering: one
                // per original grouping whose property is not among the filter columns. Example:
                // with 3 filter columns, AbsoluteIndex 4 gives offset 1, which picks the second
                // such grouping.
                int offset = gvinx - colsArray.Length;
                int count = 0;
                for (int j = 0; j < origGroupingArray.Length; j++)
                {
                    Filter.Grouping gsi = origGroupingArray[j];
                    if (!GridItems.showing(gsi.getProperty().getID(), colsArray))
                    {
                        if (offset == count)
                        {
                            filterGroupingArray[i] = new Filter.Grouping(gsi.getProperty(), true);
                            break;
                        }
                        count++;
                    }
                }
            }
            // A grouped column counts as ascending unless the view sorts it descending.
            filterGroupingArray[i].setAscending(gvcol.SortOrder != DevExpress.Data.ColumnSortOrder.Descending);
        }
        // Sorted-only entries are written right after the grouped ones. Example: with one group,
        // the first sort-only column lands in slot 1.
        int gsindex = groupcount;
        for (int i = 0; i < sortcount; i++)
        {
            if (i >= 4)
                break;
            GridColumn gvcol = sortColumnArray[i];
            // don't do groups here
            if (gvcol.GroupIndex >= 0)
                continue;
            int absindex = gvcol.AbsoluteIndex;
            if (absindex < colsArray.Length)
            {
                // sorted on filter column
                Filter.Column fcol = colsArray[absindex];
                filterGroupingArray[gsindex] = new Filter.Grouping(fcol.getProperty(), false);
                filterGroupingArray[gsindex].setAscending(gvcol.SortOrder != DevExpress.Data.ColumnSortOrder.Descending);
                gsindex++;
            }
            else
            {
                // grouped on non-filter column
                int offset = absindex - colsArray.Length;
                int count = 0;
                for (int j = 0; j < origGroupingArray.Length; j++)
                {
                    Filter.Grouping gsi = origGroupingArray[j];
                    if (!GridItems.showing(gsi.getProperty().getID(), colsArray))
                    {
                        if (offset == count)
                        {
                            filterGroupingArray[gsindex] = new Filter.Grouping(gsi.getProperty(), false);
                            filterGroupingArray[gsindex].setAscending(gvcol.SortOrder != DevExpress.Data.ColumnSortOrder.Descending);
                            gsindex++;
                            break;
                        }
                        count++;
                    }
                }
            }
        }
        // The new Grouping objects are built only from a property and the group flag. So the date,
        // text and case options are copied from the original grouping whose property ID matches,
        // and a property with no match keeps the constructor's settings.
        Filter.Grouping[] origGrouping = filter.getGroupings();
        for (int i = 0; i < filterGroupingArray.Length; i++)
        {
            Filter.Grouping gsi = filterGroupingArray[i];
            for (int j = 0; j < origGrouping.Length; j++)
            {
                Filter.Grouping orig = origGrouping[j];
                if (gsi.getProperty().getID() == orig.getProperty().getID())
                {
                    gsi.setByDateOnly(orig.isByDateOnly());
                    gsi.setByTextValue(orig.isByTextValue());
                    gsi.setCaseSensitive(orig.isCaseSensitive());
                }
            }
        }
        // The old groupings are cleared before the new array is set, so nothing from the previous
        // list remains.
        filter.clearAllGroupings();
        filter.setGroupings(filterGroupingArray);
        m_itemsPane.refreshFilterChooser();

    }

    /// <summary>
    /// Returns the grid column index for a property. Filter columns come first, in order. After
    /// them comes one slot per grouping whose property is not among the filter columns, and -1
    /// means no match. Example: columns [A, B] with groupings [C, A, D] give A 0, B 1, C 2 and D 3;
    /// A is not counted again because it is shown.
    /// </summary>
    private int getColumnIndex(int propID, Filter.Column[] cols, Filter.Grouping[] gsilist)
    {
        int gridcol = 0;
        for (int i = 0; i < cols.Length; i++)
        {
            Filter.Column fcol = cols[i];
            if (propID == fcol.getProperty().getID())
                return gridcol;
            gridcol++;
        }
        for (int i = 0; i < gsilist.Length; i++)
        {
            Filter.Grouping gsi = gsilist[i];
            if (gsi.getProperty().getID() == propID)
                return gridcol;
            if (GridItems.showing(gsi.getProperty().getID(), cols))
                continue;
            gridcol++;
        }
        return -1;
    }

    /// <summary>
    /// Grouping and sorting changes made by the user both reach the filter through syncFilter.
    /// </summary>
    private void gv_EndGrouping(object sender, EventArgs e)
    {
        syncFilter();
    }

    private void gv_EndSorting(object sender, EventArgs e)
    {
        syncFilter();
    }

    /// <summary>
    /// Skipped while myupdate is set. Otherwise the order matters: the filter is first rewritten
    /// from the view, then the header permissions are recalculated from the new group indexes, then
    /// the model is re-sorted to the filter.
    /// </summary>
    private void syncFilter()
    {
        if (!this.myupdate)
        {
            GridView gv = (GridView)m_grid.MainView;
            setFilterGroupingFromView(gv);
            restrictGrouping(gv);
            m_gridItems.doSorting();
        }
    }

    private void gv_ColumnChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Dragging a column header to reorder or hide it writes the new column layout back into the
    /// filter.
    /// </summary>
    private void gv_ColumnDrop(object sender, DevExpress.XtraGrid.Views.Base.DragObjectDropEventArgs e)
    {
        fixColumnsInFilter();
    }

    /// <summary>
    /// Builds a new selection from the selected row handles. Handles are sorted first, so group
    /// rows, which have negative handles, come before data rows. A selected group contributes all
    /// of its data rows through collectSelection. The new list replaces m_selection, and the event
    /// carries both the old and new lists.
    /// </summary>
    private void gv_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        GridView gv = (GridView)m_grid.MainView;
        ViewMemberList selItems = new ViewMemberList();
        IViewMembers oldSelection = m_selection;
        int[] selRowsInt = gv.GetSelectedRows();
        if (selRowsInt != null)
        {
            QuickSort.sortInts(selRowsInt);
            for (int i = 0; i < selRowsInt.Length; i++)
                collectSelection(gv, selItems, selRowsInt[i]);
        }
        m_selection = selItems;
        fireChanged(new ItemSelectionChangedEventArgs(oldSelection, selItems));
    }

    /**
     * Expand all the groups in the underlying grid view.   
     */
    public virtual void ExpandAll()
    {
        GridView gv = (GridView)m_grid.MainView;
        gv.ExpandAllGroups();
    }

    /**
     * Collapse all the groups in the underlying grid view.   
     */
    public virtual void CollapseAll()
    {
        GridView gv = (GridView)m_grid.MainView;
        gv.CollapseAllGroups();
    }

    /**
     * The current selection or <code>null</code> in none.
     */
    public virtual IViewMembers getSelectedItems()
    {
        // Returns the list built at the last selection change. Before any change, this is the
        // empty list created with the field.
        return m_selection;
    }

    /**
     * Select All items.
     */
    public virtual void selectAll()
    {
        GridView gv = (GridView)m_grid.MainView;
        gv.SelectAll();
    }
    
    /**
     * Make this grid show the given item(s) in the current grouping/filtering.  
     */
    public virtual void selectItem(ViewMember item)
    {
        // Adds the item's row to the current selection without clearing it, and expands the groups
        // around it. An item that is not in the model changes nothing.
        GridView gv = (GridView)m_grid.MainView;
        gv.BeginSelection();
        int row = m_gridItems.IndexOf(item);
        if (row >= 0)
        {
            gv.SelectRow(row);
			expandToRow(gv, row);
        }
        gv.EndSelection();
    }
    
    /**
     * Make this grid show the given item(s) in the current grouping/filtering.  
     */
    public virtual void setSelectItem(ViewMember item)
    {
        // Makes the item the single selected and focused row. When that is already the case, the
        // view is left untouched. An item not in the model clears the selection and sets focus to
        // -1. Short-circuit evaluation means GetSelectedRows()[0] is only read when exactly one
        // row is selected.
        GridView gv = getGridView();
        int row = m_gridItems.IndexOf(item);
        if (gv.SelectedRowsCount != 1 || gv.GetSelectedRows()[0] != row
             || gv.FocusedRowHandle != row)
        {
            gv.BeginSelection();
            gv.ClearSelection();
            if (row >= 0)
			{
                gv.SelectRow(row);
				expandToRow(gv, row);
			}
            gv.EndSelection();
			gv.FocusedRowHandle = row;
        }
    }

    /**
     * Make this grid show the given item(s) in the current grouping/filtering.  
     */
    public virtual void selectItems(IViewMembers items)
    {
        // Adds the rows of every item found in the model to the selection, and expands each row's
        // enclosing groups. Items that are not found are skipped.
        GridView gv = (GridView)m_grid.MainView;
        gv.BeginSelection();
        int count = items.size();
        for (int i = 0; i < count; i++)
        {
            int row = m_gridItems.IndexOf(items.getAt(i));
            if (row >= 0)
			{
                gv.SelectRow(row);
			    expandToRow(gv, row);
			}
        }
        gv.EndSelection();
    }

    /**
     * Make this grid show the given item(s) in the current grouping/filtering.  
     */
    public virtual void setSelectedItems(IViewMembers items)
    {
        // Replaces the selection with the rows of the given items. Focus goes to the first item in
        // the given order that was found, not to the smallest row. If none was found, focus is set
        // to -1.
        GridView gv = (GridView)m_grid.MainView;
        gv.BeginSelection();
        gv.ClearSelection();
        int count = items.size();
        int focusrow = -1;
        for (int i = 0; i < count; i++)
        {
            int row = m_gridItems.IndexOf(items.getAt(i));
            if (row >= 0)
            {
                gv.SelectRow(row);
			    expandToRow(gv, row);
                if (focusrow == -1)
                    focusrow = row;
            }
        }
        gv.EndSelection();
        gv.FocusedRowHandle = focusrow;
    }

    /**
     * Adds to the currently selected items the given items.  
     */
    public virtual void addSelectedItems(IViewMembers items)
    {
        // Like setSelectedItems but keeps the existing selection. Focus still moves to the first
        // found item, or to -1 if none of the items is in the model.
        GridView gv = (GridView)m_grid.MainView;
        gv.BeginSelection();
        int count = items.size();
        int focusrow = -1;
        for (int i = 0; i < count; i++)
        {
            int row = m_gridItems.IndexOf(items.getAt(i));
            if (row >= 0)
            {
                gv.SelectRow(row);
			    expandToRow(gv, row);
                if (focusrow == -1)
                    focusrow = row;
            }
        }
        gv.EndSelection();
        gv.FocusedRowHandle = focusrow;
    }

    /**
     * Scroll the selected rows in to view.  
     */ 
    public virtual void scrollToFirstSelection()
    {
        // Picks one selected row to focus, which makes the grid scroll to it. The smallest handle
        // is chosen when smallest plus largest is negative, otherwise the largest. Examples: {-3,
        // 5} sums to 2 and picks 5; {-5, 2} sums to -3 and picks -5; {1, 4} picks 4.
        GridView gv = (GridView)m_grid.MainView;
        int[] rs = gv.GetSelectedRows();
        if (rs != null && rs.Length > 0)
        {
            int min = smallest(rs);
            int max = largest(rs);
            int scrollRow = 0;
            if (min + max < 0)
                scrollRow = min;
            else
                scrollRow = max;
            gv.FocusedRowHandle = scrollRow;
        }
    }

    /**
     * Compute the largest integer in the given array.   
     */
    private int largest(int[] rows)
    {
        // Returns 0 for a null or empty array, otherwise the maximum.
        int i = 0;
        if (rows != null && rows.Length > 0)
        {
            i = rows[0];
            for (int ndx = 1; ndx < rows.Length; ndx++)
                if (rows[ndx] > i)
                    i = rows[ndx];
        }
        return i;
    }

    /**
     * Compute the smallest integer in the given array.   
     */ 
    private int smallest(int[] rows)
    {
        // Returns 0 for a null or empty array, otherwise the minimum.
        int i = 0;
        if (rows != null && rows.Length > 0)
        {
            i = rows[0];
            for (int ndx = 1; ndx < rows.Length; ndx++)
                if (rows[ndx] < i)
                    i = rows[ndx];
        }
        return i;
    }

    /**
     * Collects the expanded group identifiers into an ArrayList
     */
    public virtual object getExpandedGroupNodes()
    {
        // Walks the group tree in display order with a counter that drops by one before each node,
        // so nodes are paired with handles -1, -2, -3 in pre-order. Example: [G1 [G1a], G2] pairs
        // G1 with -1, G1a with -2 and G2 with -3. The one-element array lets the recursive calls
        // share that counter.
        GridView gv = (GridView)m_grid.MainView;
        GroupNode[] nodes = getCurrentGrouping();
        //
        java.util.ArrayList list = new java.util.ArrayList();        
        //
        int[] count = new int[1];
        count[0] = 0;
        //
        this.collectExpanded(list, gv, nodes, count);
        return list;
    }

    // recursive helper for getExpandedGroupNodes
    private void collectExpanded(java.util.ArrayList list, GridView gv, GroupNode[] nodes, int[] count)
    {
        // Children are visited even when their parent is collapsed, so the counter stays aligned
        // with the handle numbering.
        if (nodes != null)
        {
            for (int i = 0; i < nodes.Length; i++) // collect in same order as group display
            {
                count[0]--;
                {
                    if (gv.GetRowExpanded(count[0]))
                    {
                        GroupNode node = nodes[i];
                        list.add(node.getObjectIdentifier());
                    }
                }
                collectExpanded(list, gv, nodes[i].getChildren(), count);
            }
        }
    }

    /**
     * Test whether or not exactly one group is selected   
     */
    public virtual bool isSingleSelectionAndGroup()
    {
        // True only when exactly one row is selected and the view reports it as a group row.
        GridView gridView = (GridView) m_grid.MainView;
        int[] rows = gridView.GetSelectedRows();
        bool isGroupAndSingleSelect = rows.Length == 1 && gridView.IsGroupRow(rows[0]);
        return isGroupAndSingleSelect;
    }

    /// <summary>
    /// Expands every group above the row, walking up through parent handles until a parent is not a
    /// group row. A group row passed in is expanded itself as well.
    /// </summary>
    private void expandToRow(GridView gv, int rowHandle)
    {
        if (gv.IsGroupRow(rowHandle))
        {
            gv.SetRowExpanded(rowHandle, true);
            int grpParent = gv.GetParentRowHandle(rowHandle);
            if (gv.IsGroupRow(grpParent))
                expandToRow(gv, grpParent);
        }
        else
        {
            int parHandle = gv.GetParentRowHandle(rowHandle);
            if (gv.IsGroupRow(parHandle))
            {
                gv.SetRowExpanded(parHandle, true);
                expandToRow(gv, parHandle);
            }
        }
    }

    /// <summary>
    /// Non-negative handles are data rows, and their ViewMember is added. Negative handles are
    /// groups, and their children are visited recursively, so nested groups add their data rows in
    /// display order.
    /// </summary>
    private void collectSelection(GridView gv, ViewMemberList sel, int row)
    {
        if (row >= 0)
        {
            // not a group row
            object o = m_gridItems.GetRow(row);
            if (o is ViewMember)
            {
                ViewMember vm = (ViewMember)o;
                if (vm != null)
                    sel.add(vm);
            }
        }
        else
        {
            int numChild = gv.GetChildRowCount(row);
            for (int i = 0; i < numChild; i++)
            {
                int chRow = gv.GetChildRowHandle(row, i);
                collectSelection(gv, sel, chRow);
            }
        }
    }
    /// <summary>
    /// Combines the option flags with bitwise OR on their integer values and converts the result
    /// back to the enum type. Example: 0b0101 with 0b0010 gives 0b0111.
    /// </summary>
    static public ColumnOptions addOption(ColumnOptions a, ColumnOptions b)
    {
        int ac = Convert.ToInt32(a);
        int bc = Convert.ToInt32(b);
        int comb = ac | bc;
        return (ColumnOptions)Enum.ToObject(a.GetType(), comb);
    }

    /// <summary>
    /// bc ^ -1 equals the bitwise complement of bc, so the AND clears exactly b's flags. Example:
    /// 0b0111 minus 0b0010 gives 0b0101.
    /// </summary>
    static public ColumnOptions removeOption(ColumnOptions a, ColumnOptions b)
    {
        int ac = Convert.ToInt32(a);
        int bc = Convert.ToInt32(b);
        int comb = ac & (bc^-1);
        return (ColumnOptions)Enum.ToObject(a.GetType(), comb);
    }

    public virtual GroupNode[] getCurrentGrouping()
    {
        return this.m_gridItems.getCurrentGrouping();
    }

    /// <summary>
    /// Restores a selection from the list that getSelectedRowObjects produced. The selection is
    /// cleared first. Item keys are found through the lookup model's temporary hashtable, sized to
    /// the list. Object[] entries are group identifiers and are selected only when they map to a
    /// negative, group handle. Null, non-list or empty input leaves the selection cleared, and the
    /// finally block still ends the selection and disables the hashtable on those early returns.
    /// </summary>
    public virtual void selectRowObjects(object info)
    {
        GridView gv = (GridView)m_grid.MainView;
        try
        {
            gv.BeginSelection();
            gv.ClearSelection();
            if (info == null)
                return;
            if (!(info is java.util.ArrayList))
                return;
            java.util.ArrayList restoreList = (java.util.ArrayList)info;
            if (restoreList.size() <= 0)
                return;
            m_gridItems.getTableLookupModel().buildHashtable(restoreList.size());
            for (int i = 0; i < restoreList.size(); i++)
            {
                object obj = restoreList.get(i);
                if (m_gridItems.getTableLookupModel().isItemKey(obj))
                {
                    int index = m_gridItems.getTableLookupModel().indexInItemList(obj);
                    if (index >= 0)
                    {
                        gv.SelectRow(index);
					    expandToRow(gv, index);
                    }
                }
                else if (obj is Object[])
                {
                    int rowHandle = m_gridItems.getRowHandleForGroupNode((Object[])obj);
                    if (rowHandle < 0)
                        gv.SelectRow(rowHandle);
                }
            }
        }
        finally
        {
            m_gridItems.getTableLookupModel().disableHashtable();
            gv.EndSelection();
        }
    }
    
        
    /// <summary>
    /// Re-expands the groups recorded by getExpandedGroupNodes. Only Object[] entries that map to a
    /// negative, group handle are used, and each such group is expanded along with its ancestors.
    /// Anything else in the list is ignored.
    /// </summary>
    public virtual void expandGroupNodes(object info)
    {
        if (info == null)
            return;
        if (!(info is java.util.ArrayList))
            return;
        GridView gv = (GridView)m_grid.MainView;
        java.util.ArrayList expandList = (java.util.ArrayList)info;
        if (expandList.size() <= 0)
            return;
        for (int i = 0; i < expandList.size(); i++)
        {
            object obj = expandList.get(i);
            if (obj is Object[])
            {
                int rowHandle = m_gridItems.getRowHandleForGroupNode((Object[])obj);
                if (rowHandle < 0)
	   			    expandToRow(gv, rowHandle);
            }
        }    
    }

    /// <summary>
    /// Acts only when exactly one row is selected. Operations up to EXPAND_GROUP_OR_MOVE expand and
    /// the others collapse. A group row in the opposite state is toggled and the method returns
    /// true. Otherwise the OR_MOVE operations move focus and selection: collapse moves to the
    /// parent when the row is not top level, and expand moves to the first child. Example:
    /// COLLAPSE_GROUP_OR_MOVE on a level-1 data row selects its parent group.
    /// </summary>
    public virtual bool expandSelectedGroup(int operation)
    {
        GridView gv = getGridView();
        int numsel = gv.SelectedRowsCount;
        int row = -1;
        if (numsel == 1)
        {
            row = gv.GetSelectedRows()[0];
            if (operation == EXPAND_GROUP_AND_DESCENDANTS)
                return expandDescendants(row);
            bool expand = (operation <= EXPAND_GROUP_OR_MOVE) ? true : false;
            if (gv.IsGroupRow(row) && gv.GetRowExpanded(row) != expand)
            {
                gv.SetRowExpanded(row, expand);
                return true;
            }
            // offRow keeps this value for the plain EXPAND_GROUP and COLLAPSE_GROUP operations and
            // for top-level rows, and the IsValidRowHandle check below is relied on to refuse it.
            int offRow = -999999; // sentinel
            if (operation == COLLAPSE_GROUP_OR_MOVE)
            {
                int level = gv.GetRowLevel(row);
                if (level > 0)
                    offRow = gv.GetParentRowHandle(row);
            }
            else if (operation == EXPAND_GROUP_OR_MOVE)
            {
                offRow = gv.GetChildRowHandle(row, 0);
            }
            if (gv.IsValidRowHandle(offRow))
            {
                gv.FocusedRowHandle = offRow;
                selectRows(offRow, offRow);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Expands a group, then steps through the following handles, -1 at a time, while they sit
    /// deeper than the group, recursing into each. Example: group -1 at level 0 with subgroups -2
    /// and -3 at level 1, followed by -4 at level 0, visits -2 and -3 and stops at -4. Returns true
    /// if any group was collapsed before. Data rows (non-negative handles) return false.
    /// </summary>
    private bool expandDescendants(int group)
    {
        GridView gv = getGridView();
        bool change = false;
        if (group < 0)
        {
            int gLevel = gv.GetRowLevel(group);
            if (!gv.GetRowExpanded(group))
            {
                gv.SetRowExpanded(group, true);
                change = true;
            }
            for (group--; gv.IsValidRowHandle(group) && gv.GetRowLevel(group) > gLevel; group--)
            {
                change |= expandDescendants(group);
            }
        }
        return change;
    }

    /// <summary>
    /// Replaces the selection with a single row or with the range between two handles. try/finally
    /// keeps BeginSelection and EndSelection paired.
    /// </summary>
    private void selectRows(int first, int last)
    {
        GridView gv = getGridView();
        try
        {
            gv.BeginSelection();
            gv.ClearSelection();
            if (last != first)
                gv.SelectRange(first, last);
            else
                gv.SelectRow(first);
        }
        finally
        {
            gv.EndSelection();
        }
    }

    /// <summary>
    /// Focuses the first row. With select, the selection runs from there back to the previously
    /// focused row; otherwise only the first row is selected.
    /// </summary>
    public virtual void moveHome(bool select)
    {
        GridView gv = getGridView();
        int orig = gv.FocusedRowHandle;
        gv.MoveFirst();
        int last = gv.FocusedRowHandle;
        selectRows(last, select ? orig : last);
    }

    /// <summary>
    /// Targets the last item's handle, taken as item count minus one. It then climbs its ancestors,
    /// and each collapsed one replaces the target, so the outermost collapsed group wins. Example:
    /// the last row at level 2, with an expanded parent and a collapsed grandparent, focuses the
    /// grandparent. With select, the range reaches back to the original focus.
    /// </summary>
    public virtual void moveEnd(bool select)
    {
        GridView gv = getGridView();
        int orig = gv.FocusedRowHandle;
        int filtlast = getItems().size() - 1;
        if (gv.IsValidRowHandle(filtlast))
        {
            int lastRowLevel = gv.GetRowLevel(filtlast);
            int test = filtlast;
            while (lastRowLevel > 0)
            {
                test = gv.GetParentRowHandle(test);
                if (!gv.GetRowExpanded(test))
                    filtlast = test;
                lastRowLevel--;
            }
            {
                gv.FocusedRowHandle = filtlast;
                selectRows(select ? orig : filtlast, filtlast);
            }
        }
    }

    /**
     * Get an array of view member identifiers for rows in the items list representing model.
     * If no items are in the model, a zero length list is returned.
     * If there is no selection, null is returned.
     * The array holds the object identifiers, uniquely identifying an item or group node in the tree model.
     */
    public virtual object getSelectedRowObjects()
    {
        // Builds the key list that selectRowObjects reads back. Handles are sorted, so group
        // identifiers come before item keys. Only Item rows get a key; other view members are
        // skipped.
        java.util.ArrayList keylist = new java.util.ArrayList();
        GridView gv = (GridView)m_grid.MainView;
        if (gv == null)
            return null;
        int[] rowsInSel = gv.GetSelectedRows();
        if (rowsInSel == null)
            return null; // not a zero size array, since null means list not created
        QuickSort.sortInts(rowsInSel);
        int rowsCount = rowsInSel.Length;
        for (int i = 0; i < rowsCount; i++)
        {
            int row = rowsInSel[i];
            if (row >= 0) // non-group row
            {
                object o = m_gridItems.GetRow(row);
                if (o != null && o is Item)
                {
                    Item vm = (Item)o;
                    if (vm != null)
                        keylist.add(m_gridItems.getTableLookupModel().createItemKey(vm));
                }
            }
            else // group row
            {
                GroupNode gnode = m_gridItems.getGroupNodeFromRowHandle(row);
                if (gnode != null)
                    keylist.add(gnode.getObjectIdentifier());
            }
        }  
        return keylist;
    }      

    //------------------------------
	//              Drag & Drop     
	//------------------------------ 

    public virtual void mouse_Down(object obj, MouseEventArgs args)
    {
       
        // A plain click on a focused group row that is not selected selects it. InvertRowSelection
        // toggles, and the row is known to be unselected. Ctrl alone skips this; any other
        // modifier combination does not. Errors here are only written to standard error, so the
        // drag setup below still runs.
        try
        {
            GridView gridView = (GridView) m_grid.MainView;
			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = ((GridView)(m_grid.MainView)).CalcHitInfo(new System.Drawing.Point(args.X, args.Y));
            int rowHandle = hitInfo.RowHandle;

            if ( hitInfo.InRow && (rowHandle < 0) && (rowHandle == gridView.FocusedRowHandle)
				 && (! Control.ModifierKeys.Equals(Keys.Control))	&& (! gridView.IsRowSelected(rowHandle)))
				gridView.InvertRowSelection(rowHandle);
        }
        catch (Exception exc)
        {
            Console.Error.WriteLine(exc);
        }

        if (!args.Button.Equals(MouseButtons.Left))
            return;

        m_mouseDown = true;
        Size dragSize = SystemInformation.DragSize;
        // The drag rectangle is centred on the press point with the system drag size. Example: a
        // 4x4 drag size and a press at (100, 50) give the rectangle (98, 48, 4, 4).
        m_dragRect = new Rectangle(new Point(args.X - dragSize.Width / 2, args.Y - dragSize.Height / 2), dragSize);
    }

    public virtual void mouse_Up(object obj, MouseEventArgs args)
    {
        // Clearing the rectangle on release stops a later move from starting a drag.
        m_mouseDown = false;
        m_dragRect = Rectangle.Empty;
    }

    public virtual void mouse_Move(object obj, MouseEventArgs args)
    {
        GridHitInfo hitInfo = ((GridView)(m_grid.MainView)).CalcHitInfo(new System.Drawing.Point(args.X, args.Y));

        // A drag starts only after a press inside a row cell, once the pointer leaves the
        // rectangle, and only when a selection exists. It carries the whole selection, not just
        // the row under the pointer.
        if (hitInfo.InRowCell && !m_dragRect.Equals(Rectangle.Empty)
            && !m_dragRect.Contains(args.X, args.Y)
            && m_selection != null)
        {
            TransferableObject obj2 = DragAndDropSupport.getDragItems(m_selection, m_handler);
            if (obj2 != null)
            {
                // DoDragDrop blocks until the drop ends. A Move result refreshes the pane, so
                // items moved away disappear from it.
                DragDropEffects drfx = this.DoDragDrop(new TransferableDataObject(obj2), DragDropEffects.Copy | DragDropEffects.Move);
                if (drfx.Equals(DragDropEffects.Move))
                    m_itemsPane.refresh(false, true);
            }
            // The rectangle is cleared so that one press starts at most one drag.
            m_dragRect = Rectangle.Empty;
        }
    }

    public virtual void drag_Enter(object obj, DragEventArgs args)
    {
        // Reports no effect, so nothing can be dropped onto this grid.
        args.Effect = DragDropEffects.None;
    }

    public virtual void drag_Over(object obj, DragEventArgs args)
    {
        args.Effect = DragDropEffects.None;
    }

    public virtual void drag_Drop(object obj, DragEventArgs args)
    {
        // A drop also cancels any drag still pending from a press.
        args.Effect = DragDropEffects.None;
        m_dragRect = Rectangle.Empty;
    }
    
    /// <summary>
    /// The handler is added to the current main view, the GridViewExtension set in the constructor.
    /// </summary>
    public virtual void addGridViewDoubleClickHandler(EventHandler @event)
    {
        GridView gv = (GridView)m_grid.MainView;
        gv.DoubleClick += @event;
    }

    public virtual void addGridViewKeyPressHandler(KeyPressEventHandler @event)
    {
        getGridView().KeyPress += @event;
    }

    public virtual void addGridViewKeyDownHandler(KeyEventHandler @event)
    {
        getGridView().KeyDown += @event;
    }

    /// <summary>
    /// The cast holds because the constructor installs a GridView subclass as the main view.
    /// </summary>
    public virtual GridView getGridView()
    {
        return (GridView)m_grid.MainView;
    }

    /// <summary>
    /// Forwards to the grid control. Each call needs a matching EndUpdate.
    /// </summary>
    public virtual void BeginUpdate()
    {
        m_grid.BeginUpdate();
    }

    public virtual void EndUpdate()
    {
        m_grid.EndUpdate();
    }

    /// <summary>
    /// The pane supplies the header menu and is told to refresh its filter chooser after layout
    /// write-back and to refresh its items after a move drag.
    /// </summary>
    public virtual void setItemsPane(ItemsPane pane)
    {
        m_itemsPane = pane;
    }
    //
    // data members
    //

    #pragma warning disable 414
    private bool myupdate = false;
    #pragma warning restore 414
    #pragma warning disable 169
    /// <summary>
    /// The model that is the grid's data source. It holds the items, the filter and the grouping
    /// tree, and it is read by GridViewExtension for group captions.
    /// </summary>
    private GridItems m_gridItems;
    #pragma warning restore 169
    /** 
     * The actual grid building block 
     */
    private GridControl m_grid = null;

    /**
     * The current selection
     */
    private ViewMemberList m_selection = new ViewMemberList();

    private ItemsPane m_itemsPane = null;
    /// <summary>
    /// Passed to DragAndDropSupport when the drag data is built.
    /// </summary>
    private ErrorHandlerImpl m_handler;

    private bool m_mouseDown = false;
    private bool m_isDragging = false;
    /// <summary>
    /// Rectangle.Empty means no drag is pending. mouse_Down sets it, and mouse_Up, a started drag
    /// or a drop clear it.
    /// </summary>
    private Rectangle m_dragRect = Rectangle.Empty;
    /// <summary>
    /// The handle the pointer last entered, and whether the pointer is still over it. Both are kept
    /// up to date by GridViewExtension's mouse enter/leave overrides.
    /// </summary>
    private int m_rowHandleBasedOnMouseLocation;
    private bool m_rowHandleBasedOnMouseLocationIsValid = false;

    /// <summary>
    /// Operation codes for expandSelectedGroup. Their order matters, because every value up to
    /// EXPAND_GROUP_OR_MOVE means expand.
    /// </summary>
    public static int EXPAND_GROUP = 0;
    public static int EXPAND_GROUP_OR_MOVE = 1;
    public static int EXPAND_GROUP_AND_DESCENDANTS = 2;
    public static int COLLAPSE_GROUP = 3;
    public static int COLLAPSE_GROUP_OR_MOVE = 4;

    /// <summary>
    /// Backing delegate for OnItemSelectionChanged. It is null until the first handler is added.
    /// </summary>
    private ItemSelectionChangedHandler lo = null;

    /// <summary>
    /// Raised only when a handler is attached.
    /// </summary>
    private void fireChanged(ItemSelectionChangedEventArgs args)
    {
        if (lo != null)
            lo(this, args);
    }

    public virtual event ItemSelectionChangedHandler OnItemSelectionChanged
    {
        add 
        {
            lo += value; 
        }
        remove 
        {
            lo -= value; 
        }
    }

    /// <summary>
    /// GridView subclass that takes its group captions from the model, writes column layout back to
    /// the filter after every layout change, and tracks the row under the pointer for the
    /// context-menu selection.
    /// </summary>
    private class GridViewExtension : GridView
    {
        private ItemGrid pl;

        public override string GetRowGroupDisplayText(int rowHandle)
        {
            return pl.m_gridItems.getGroupRowText(rowHandle);
        }

        /// <summary>
        /// LayoutChanged also fires during setItemsAndFilter, where fixColumnsInFilter returns at
        /// once because myupdate is set.
        /// </summary>
        public override void LayoutChanged()
        {
            base.LayoutChanged();
            // if fired from sorting, the grouping will have been fixed already
            // if fired by column width adjust, need to do it here
            pl.fixColumnsInFilter();
        }

        public override void OnRowMouseEnter(int rowHandle)
        {
            // The handle is stored before the base call, so handlers it raises already see the
            // current row.
            pl.m_rowHandleBasedOnMouseLocation = rowHandle;
            pl.m_rowHandleBasedOnMouseLocationIsValid = true;
            base.OnRowMouseEnter(rowHandle);
        }

        public override void OnRowMouseLeave(int rowHandle)
        {
            pl.m_rowHandleBasedOnMouseLocationIsValid = false;
            base.OnRowMouseLeave(rowHandle);
        }

        public GridViewExtension(ItemGrid a)
        {
            pl = a;
        }
    }

}
}
