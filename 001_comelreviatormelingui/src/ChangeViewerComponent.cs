/*
 * A panel that lists the change packages and changes for one item in a read-only grid. Two radio
 * buttons choose whether the item is viewed as the source or the target of changes. Either button,
 * or a call to setItem or refresh, makes the nested table ask its model for the change packages
 * and redraw. The table is also the change container for context-menu operations: getToolItems
 * turns the current selection into a list of view members for those operations. Group rows draw an
 * icon in the first column, and a click on that icon expands or collapses the group.
 */
using System;
using System.Windows.Forms;
using java.lang;
using DateTime = com.tormelin.util.DateTime;
using Date = java.util.Date;
using HashSet = java.util.HashSet;
using Iterator = java.util.Iterator;
using Item = com.tormelin.Item;
using ViewMember = com.tormelin.ViewMember;
using Change = com.tormelin.Change;
using ChangePackage = com.tormelin.ChangePackage;
using ViewConfiguration = com.tormelin.ViewConfiguration;
using IChangeContainer = com.elrevia.tormelin.gui.model.IChangeContainer;
using ChangesTableModel = com.elrevia.tormelin.gui.model.ChangesTableModel;
using ErrorHandler = com.elrevia.tormelin.gui.model.ErrorHandler;
using HAlign = com.elrevia.tormelin.gui.model.HAlign;
using IViewMembers = com.elrevia.tormelin.gui.model.IViewMembers;
using LinkWrapper = com.elrevia.tormelin.gui.model.LinkWrapper;
using SDKDisplayNames = com.elrevia.tormelin.gui.model.SDKDisplayNames;
using ToolItems = com.elrevia.tormelin.gui.model.ToolItems;
using UserInput = com.elrevia.tormelin.gui.model.UserInput;
using ViewMemberList = com.elrevia.tormelin.gui.model.ViewMemberList;
using ITableColumn = com.elrevia.tormelin.gui.model.ITableColumn;
using LinkItemPropertiesOp = com.elrevia.tormelin.gui.model.action.LinkItemPropertiesOp;
using LinkOperation = com.elrevia.tormelin.gui.model.action.LinkOperation;
using DefaultMenus = com.elrevia.tormelin.gui.model.action.DefaultMenus;
using IconInfo = com.elrevia.tormelin.gui.view.IconInfo;
using DefaultOperationLoggingContext = com.elrevia.tormelin.gui.model.action.DefaultOperationLoggingContext;
using DXMouseEventArgs = DevExpress.Utils.DXMouseEventArgs;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace com.elrevia.tormelin.gui;

/// <summary>Component that displays changes for a particular item.</summary>
public class ChangeViewerComponent : FormLayoutControl
{
	private System.Windows.Forms.RadioButton m_showChangesForItemAsSource;
	private System.Windows.Forms.RadioButton m_showChangesForItemAsTarget;
	private ChangeTable m_changeTable;


	private System.ComponentModel.IContainer components;
	/// <summary>
	/// The layout constraints put the target button at the top right and the source button just
	/// left of it. The table fills the rest of the form with a 6-pixel side margin and a 10-pixel
	/// bottom margin. The tab order runs source, target, table.
	/// </summary>
	public ChangeViewerComponent(bool showGroups)
	{
		InitializeComponent(showGroups);
		setConstraints("showChangesForItemAsTarget.top=form.top+6, " + "showChangesForItemAsTarget.right=form.right-6, " + "showChangesForItemAsSource.top=form.top+6, " + "showChangesForItemAsSource.right=showChangesForItemAsTarget.left-6, " + "changeTable.top=showChangesForItemAsTarget.bottom+3, " + "changeTable.left=form.left+6, " + "changeTable.bottom=form.bottom-10, " + "changeTable.right=form.right-6");
		TabOrder.setTabOrder("showChangesForItemAsSource, " + "showChangesForItemAsTarget, " + "changeTable", this);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
			components.Dispose();
		base.Dispose(disposing);
	}
	/// <summary>
	/// The target button starts checked, so a new panel lists changes with the item as target. Both
	/// buttons share one handler, which re-reads the button state through the table's
	/// isSourceSelected and isTargetSelected.
	/// </summary>
	private void InitializeComponent(bool showGroups)
	{
		components = new System.ComponentModel.Container();
		m_changeTable = new ChangeTable(this);
		m_showChangesForItemAsSource = new System.Windows.Forms.RadioButton();
		m_showChangesForItemAsTarget = new System.Windows.Forms.RadioButton();
		SuspendLayout();
		m_showChangesForItemAsSource.Location = new System.Drawing.Point(460, 6);
		m_showChangesForItemAsSource.Name = "showChangesForItemAsSource";
		m_showChangesForItemAsSource.Size = new System.Drawing.Size(48, 16);
		m_showChangesForItemAsSource.TabIndex = 0;
		m_showChangesForItemAsSource.Text = Res.getActionInfo(ResIDs.CHANGE_DETAIL_ITEM_AS_SOURCE_ACTION).getText();
		m_showChangesForItemAsSource.CheckedChanged += new System.EventHandler(showChangesForItemHandler);
		m_showChangesForItemAsTarget.Location = new System.Drawing.Point(514, 6);
		m_showChangesForItemAsTarget.Name = "showChangesForItemAsTarget";
		m_showChangesForItemAsTarget.Size = new System.Drawing.Size(48, 16);
		m_showChangesForItemAsTarget.TabIndex = 1;
		m_showChangesForItemAsTarget.Text = Res.getActionInfo(ResIDs.CHANGE_DETAIL_ITEM_AS_TARGET_ACTION).getText();
		m_showChangesForItemAsTarget.Checked = true;
		m_showChangesForItemAsTarget.CheckedChanged += new System.EventHandler(showChangesForItemHandler);
		m_changeTable.Location = new System.Drawing.Point(6, 30);
		m_changeTable.Name = "changeTable";
		m_changeTable.Size = new System.Drawing.Size(400, 150);
		m_changeTable.TabIndex = 2;
		Controls.AddRange(new System.Windows.Forms.Control[] {m_showChangesForItemAsSource, m_showChangesForItemAsTarget, m_changeTable});
		Name = "ChangeViewerComponent";
		Size = new System.Drawing.Size(500, 200);
		ResumeLayout(false);
	}
	private void showChangesForItemHandler(object sender, EventArgs e)
	{
		m_changeTable.refresh();
	}
	public virtual Item getItem()
	{
		return m_changeTable.getItem();
	}
	public virtual void setItem(ViewMember item)
	{
		m_changeTable.setItem(item);
	}
	public virtual void refresh()
	{
		m_changeTable.refresh();
	}

	/// <summary>
	/// This inner class is mostly to hide all of the Table methods that are
	/// not pertanent to this implementation of Table.
	///
	/// NOTE: somewhere along the way we enlarged the context menu to include elements
	/// that don't apply to this particular component. Please take care to make sure
	/// that all of the menu ops are correctly configured for this component.
	///
	/// </summary>
	public class ChangeTable : Table, IChangeContainer
	{
		/// <summary>
		/// Cleared by startSelection, then filled by gatherSelection with only the LinkWrapper rows
		/// of the current selection.
		/// </summary>
		private com.elrevia.tormelin.gui.util.ObjectList m_selection;
		private ChangesTableModel m_model;
		private ErrorHandler m_handler;
		private Item m_item;

		/// <summary>
		/// Horizontal span of the most recently drawn group-row icon, recorded in
		/// my_CustomDrawCell. mouse_Up tests the click position against it to decide whether a
		/// click toggles a group.
		/// </summary>
		private int groupIconLeft;
		private int groupIconRight;

		private ChangeViewerComponent le;
		public ChangeTable(ChangeViewerComponent a)
		{
			le = a;
			m_selection = new com.elrevia.tormelin.gui.util.ObjectList();
			m_model = null;
			// The handler is created before the context menu is built, because the menu builder
			// and handleEnterPressed both need it.
			m_handler = new ErrorHandlerImpl(this);
			m_model = new ChangesTableModel(true);
			setModel(m_model);
			// Make the table read-only
			((GridView)m_grid.MainView).OptionsBehavior.Editable = false;
			setContextMenu();
			m_grid.MainView.MouseUp += new System.Windows.Forms.MouseEventHandler(mouse_Up);
		}

		//  PRE:  None
		//  POST:  Column sizes are saved
		public override void columnSizesChanged()
		{
			updateColumnInfo();
		}

		/// <summary>
		/// Rebuilds the model's column list in on-screen order and then saves it. Visible columns
		/// go to their VisibleIndex. Hidden columns are numbered after the visible ones, in
		/// collection order. With 5 columns and 3 visible, the 2 hidden columns get indices 3 and
		/// 4.
		/// </summary>
		private void updateColumnInfo()
		{
			GridView gridView = (GridView)m_grid.MainView;
			GridColumnCollection cols = gridView.Columns;
			int count = cols.Count;
			ChangesTableModel.ChangeColumn[] oldCols = m_model.getColumns();
			ChangesTableModel.ChangeColumn[] newCols = new ChangesTableModel.ChangeColumn[count];
			float pointSize = Font.Size;
			int nextHidden = gridView.VisibleColumns.Count;
			for (int i = 0; i < count; i++)
			{
				GridColumn c = cols[i];
				int iNewIndex = c.VisibleIndex;
				if (iNewIndex < 0)
					iNewIndex = nextHidden++;
				int iOldIndex = c.AbsoluteIndex;
				ChangesTableModel.ChangeColumn t = oldCols[iOldIndex];
				// Scales the pixel width by the font size over 8. A width of 120 at 8.25 points
				// gives 120 * 8.25 / 8 = 123.75, which is stored as 123.
				int width = (int)(c.VisibleWidth * pointSize / 8f);
				t.setWidth(width);
				newCols[iNewIndex] = t;
			}
			m_model.saveColumnState(newCols);
		}

		//end updateColumnInfo()

		public override void my_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			GridView gridView = (GridView)sender;
			System.Drawing.Rectangle bounds = e.Bounds;
			int iCol = e.Column.AbsoluteIndex;
			ITableColumn col = m_model.getTableColumn(iCol);
			object o = m_model.getRowObject(e.RowHandle);
			IconInfo ii = col.getIcon(o);
			bool isBold = col.isBold(o);
			string text = col.getDisplayValue(o);
			HAlign likes = col.getHorizontalAlignment();
			if (HAlign.LEADING == likes)
				e.Style.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			else if (HAlign.TRAILING == likes)
				e.Style.HAlignment = DevExpress.Utils.HorzAlignment.Far;

			int maxWidth = -1;
			// A group row is drawn only in its first column, up to 500 pixels wide, so its label
			// can run across the empty cells beside it. Every other column of a group row is
			// marked handled and left blank.
			if (m_model.isGroup(o))
			{
				// if the object is a group,
				// and it's not the first column, just quit!
				if (iCol == 0)
					maxWidth = 500;
				else
				{
					e.Handled = true;
					return;
				}
			}
			else
				maxWidth = bounds.Width;

			System.Drawing.Image icon = IconCache.getIcon(ii);
			//If there is not enough room for the icon, set it to null
			if (maxWidth < 0)
				icon = null;
			int inc = 0;
			if (icon != null)
			{
				System.Drawing.Point iconLocation = new System.Drawing.Point(bounds.Left, bounds.Top - 2);
				e.Graphics.DrawImageUnscaled(icon, iconLocation);
				// Text starts 2 pixels past the icon. For a 16-pixel icon in a cell at X = 6, the
				// text starts at 24, and a group row records its icon span as 6 to 24.
				inc = icon.Width + 2;
				if (m_model.isGroup(o))
				{
					groupIconLeft = bounds.Left;
					groupIconRight = bounds.X + inc;
				}
			}

			// Draw the rest of the text
			System.Drawing.Rectangle textBounds = new System.Drawing.Rectangle(bounds.X + inc, bounds.Y, maxWidth - inc, bounds.Height);
			// The text drawn comes from the grid's DisplayText, passed through
			// SDKDisplayNames.shorten with a limit of 500.
			string shortText = SDKDisplayNames.shorten(e.DisplayText, 500);
			e.Style.DrawString(e.Graphics, shortText, textBounds);
			e.Handled = true;
		}

		//end my_CustomDrawCell()
		public virtual ChangesTableModel getChangeTableModel()
		{
			return m_model;
		}
		public virtual Item getItem()
		{
			return m_item;
		}
		/// <summary>
		/// Accepts only null or an Item. Any other ViewMember is ignored, and the current item and
		/// rows stay unchanged. Passing the same reference again skips the reload. Passing null
		/// clears the item and still reloads.
		/// </summary>
		public virtual void setItem(ViewMember item)
		{
			if (item != null && !(item is Item))
				return;
			if (item == m_item)
				return;
			m_item = (Item)item;
			refresh();
		}
		//end setItem
		public virtual void refresh()
		{
			ChangePackage[] changes = m_model.getCPs(this);
			setChangePackages(changes);
		}
		private void setChangePackages(ChangePackage[] cps)
		{
			m_model.setChangePackages(cps);
			fireStructureChanged();
		}
		/// <summary>
		/// Builds a new change menu, assigns it, and only then disposes the menu it replaced. On
		/// every popup, fixContextMenu recomputes which items are enabled for the selection at that
		/// moment.
		/// </summary>
		private void setContextMenu()
		{
			ContextMenu ocm = ContextMenu;
			DotNetMenuBuilder builder = new DotNetMenuBuilder(this, m_handler);
			ContextMenu cm = builder.startContextMenu();
			cm.Popup += new System.EventHandler(fixContextMenu);
			com.elrevia.tormelin.gui.model.action.DefaultMenus.buildChangeMenuDotNet(builder);
			ContextMenu = cm;
			if (ocm != null)
				ocm.Dispose();
		}
		private void fixContextMenu(object source, System.EventArgs e)
		{
			if (source is Menu)
				OpMenuItem.fixEnablement((Menu)source);
		}

		//  POST: We provide the first selected change as the return value
		public virtual Change getFirstSelectedChange()
		{
			return getChangeTableModel().getChangeAtRow(getSelectedRow());
		}

		//  POST: We provide the first selected change package as the return value
		public virtual ChangePackage getFirstSelectedChangePackage()
		{
			return getChangeTableModel().getChangePackageAtRow(getSelectedRow());
		}

		//  POST: All of the selected changes are returned
		public virtual Change[] getSelectedChanges()
		{
			Change[] changes = new Change[1];
			changes[0] = getChangeTableModel().getChangeAtRow(getSelectedRow());
			return changes;
		}
		//end getSelectedChanges

		//  POST: All of the selected change packages are returned
		public virtual ChangePackage[] getSelectedChangePackages()
		{
			ChangePackage[] changes = new ChangePackage[1];
			changes[0] = getChangeTableModel().getChangePackageAtRow(getSelectedRow());
			return changes;
		}
		//end getSelectedChangePackages()
		private ViewMember findItemInCreatedView(ViewMember changedRev, DateTime time)
		{
			ViewMember[] item1 = new ViewMember[1];
			ViewConfiguration viewConfig = ViewConfiguration.createFrom(time);
			com.tormelin.View tempC = new com.tormelin.View(changedRev.getView(), viewConfig);
			item1[0] = tempC.findViewMember((ViewMember.Type)((com.tormelin.TypedResource)changedRev).getType(), changedRev.getID());
			return item1[0];
		}

		public virtual ToolItems getToolItemsEx()
		{
			return getToolItems();
		}
		//  Return null if no selection or the information about the context
		//  menu item
		public virtual ToolItems getToolItems()
		{
			ToolItems TIs = null;
			Change change = getFirstSelectedChange();
			if (change != null)
			{
				Item previousItem = null;
				Item movedItem = !isSourceSelected() ? change.getTargetItem() : change.getSourceItem();
				if (movedItem == null)
					return null;
				if (((ViewMember)movedItem).isDeleted())
				{
					DateTime atTime = (change.getCreatedTime()).subtract(com.tormelin.util.TimeSpan.fromSeconds(1));
					ViewMember itemI = findItemInCreatedView(movedItem, atTime);
					TIs = new ToolItems(new ViewMemberList(itemI), 3);
				}
				else
				{
					//Item is a disembodied ghost! Relocate the current version
					if (((ViewMember)movedItem).isDisembodied())
					{
						DateTime atTime = (change.getCreatedTime()).add(com.tormelin.util.TimeSpan.fromSeconds(1));
						ViewMember itemI = findItemInCreatedView(movedItem, atTime);
						if (!(itemI is Item))
							return new ToolItems();
						movedItem = (Item)itemI;
					}
					DateTime movedDate = ((com.tormelin.TrackedObject)movedItem).getModifiedTime();
					Item[] movedHistory = (Item[])(object[])((com.tormelin.TormeLinCollection)((ViewMember)movedItem).getHistory()).toArray(new Item[0]);
					// Scans the history for the first entry whose modified time is at or before
					// the moved item's time, then takes the entry after it as the previous
					// revision. With history times [t3, t2, t1] and the moved item at t3, the
					// match is index 0 and the previous revision is the t2 entry. If the match is
					// the last entry, there is no previous revision.
					int i = 0;
					for (; i < movedHistory.Length; i++)
					{
						DateTime idate = ((com.tormelin.TrackedObject)movedHistory[i]).getModifiedTime();
						if (movedDate.compareTo(idate) >= 0)
						{
							if ((++i) < movedHistory.Length)
								previousItem = movedHistory[i];
							break;
						}
					}
					// With a previous revision, the list holds that revision followed by the moved
					// item, with code 1. Otherwise the list holds only the moved item, with code
					// 2.
					if (previousItem != null)
					{
						ViewMemberList temp1 = new ViewMemberList(previousItem);
						((com.tormelin.TormeLinCollection)temp1).add(movedItem);
						TIs = new ToolItems(temp1, 1);
					}
					else
						TIs = new ToolItems(new ViewMemberList((ViewMember)movedItem), 2);
				}
			} // end if change!=null
			else
			{
				ChangePackage cp = getFirstSelectedChangePackage();
				if (cp != null)
					TIs = new ToolItems(new ViewMemberList(cp), 0);
			}
			return TIs;
		}

		/// <summary>
		/// True only when the source button exists and is checked.
		/// </summary>
		public virtual bool isSourceSelected()
		{
			int temp;
			if (le.m_showChangesForItemAsSource == null || !le.m_showChangesForItemAsSource.Checked)
				temp = 0;
			else
				temp = 1;
			return temp != 0;
		}
		public virtual bool isProcessItemSelected()
		{
			return false;
		}
		/// <summary>
		/// True unless the target button exists and is unchecked, so it is also true before the
		/// buttons are created.
		/// </summary>
		public virtual bool isTargetSelected()
		{
			int temp;
			if (le.m_showChangesForItemAsTarget != null && !le.m_showChangesForItemAsTarget.Checked)
				temp = 0;
			else
				temp = 1;
			return temp != 0;
		}


		//------------------------------------------------------------------------
		//
		//  SELECTION METHODS
		//
		//------------------------------------------------------------------------
		public override void startSelection()
		{
			m_selection.clear();
		}
		public override void gatherSelection(object o)
		{
			if (o is LinkWrapper)
				m_selection.add(o);
		}
		public override void endSelection()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The menu is detached from the control before it is disposed, so the control
				// never keeps a reference to a disposed menu.
				ContextMenu menu = ContextMenu;
				ContextMenu = null;
				if (menu != null)
					menu.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// A double click does the same as pressing Enter.
		/// </summary>
		public override void handleDoubleClick()
		{
			handleEnterPressed();
		}
		/// <summary>
		/// Runs the link item properties operation when it is enabled for this container. Any
		/// exception is wrapped as a Java Throwable and shown through the error handler. The method
		/// reports Enter as handled on every path.
		/// </summary>
		public override bool handleEnterPressed()
		{
			try
			{
				LinkItemPropertiesOp op = new LinkItemPropertiesOp();
				if (op.isEnabled(this, m_handler))
					op.performAction(this, m_handler, new DefaultOperationLoggingContext());
			}
			catch (System.Exception t)
			{
				java.lang.Throwable t2 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(t);
				com.elrevia.tormelin.gui.model.UserInput.showError(m_handler, t2);
			}
			return true;
		}
		private void gv_EndSorting(object sender, System.EventArgs ea)
		{
			GridView gridView = (GridView)m_grid.MainView;
			GridColumnCollection cols = gridView.Columns;
			int minRank = -1;
			int minCol = -1;
			int count = 0;
			bool sortDir = true;
			System.Collections.IEnumerator el = cols.GetEnumerator();
			while (el.MoveNext())
			{
				GridColumn gc = (GridColumn)el.Current;
				if (gc.SortIndex >= 0 && gc.SortIndex > minRank)
				{
					minCol = count;
					sortDir = gc.SortOrder.Equals(DevExpress.Data.ColumnSortOrder.Ascending);
				}
			}
			if (minCol != -1)
				m_model.sort(minCol, sortDir);
		}
		/// <summary>
		/// Toggles the group in the model and fires a structure change so the grid picks up the
		/// added or removed rows.
		/// </summary>
		private void toggleGroup(object group, int row)
		{
			m_model.expandCollapse(group);
			fireStructureChanged();
		}
		private void mouse_Down(object obj, System.Windows.Forms.MouseEventArgs args)
		{}
		/// <summary>
		/// A click counts as a group toggle only when the hit row is a group and X lies strictly
		/// inside the last recorded icon span. The data source is then refreshed between
		/// BeginUpdate and EndUpdate so the grid repaints once. Every mouse-up is marked handled,
		/// whether or not it toggled a group.
		/// </summary>
		private void mouse_Up(object obj, System.Windows.Forms.MouseEventArgs args)
		{
			GridHitInfo hitInfo = ((GridView)m_grid.MainView).CalcHitInfo(new System.Drawing.Point(args.X, args.Y));
			int row = hitInfo.RowHandle;
			object o = m_model.getRowObject(row);
			int clickPosition = args.X;
			if (m_model.isGroup(o) && clickPosition > groupIconLeft && clickPosition < groupIconRight)
			{
				m_model.expandCollapse(o);
				GridView gridView = (GridView)m_grid.MainView;
				gridView.BeginUpdate();
				m_grid.RefreshDataSource();
				gridView.EndUpdate();
			}
			DXMouseEventArgs me = DXMouseEventArgs.GetMouseArgs(args);
			me.Handled = true;
		}
		private void mouse_Move(object obj, System.Windows.Forms.MouseEventArgs args)
		{
		}
	} //end class ChangeTable

}
//end class ChangeViewerComponent
