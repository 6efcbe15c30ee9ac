// Part of the stand-in for the third-party grid control: the DataGridView the grid's view is drawn
// on. It owns no rows itself; it asks the view for them and hands mouse and keyboard input back.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
	internal class GridTable : DataGridView
	{
		private readonly GridControl m_owner;
		internal bool m_syncing;
		private bool m_keying, m_pressed, m_columnDragged;
		private int m_dragColumn = -1, m_dragX;
		private DataGridViewHitTestType m_downType = DataGridViewHitTestType.None;
		private int m_downRow = -1;

		internal GridTable(GridControl owner)
		{
			m_owner = owner;
			VirtualMode = true;
			ReadOnly = true;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			AllowUserToResizeRows = false;
			AllowUserToOrderColumns = false;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			MultiSelect = false;
			EditMode = DataGridViewEditMode.EditProgrammatically;
			CellBorderStyle = DataGridViewCellBorderStyle.None;
			BorderStyle = BorderStyle.None;
			BackgroundColor = SystemColors.Window;
			RowHeadersWidth = 24;
			RowTemplate.Height = 20;
			StandardTab = true;
			ShowCellToolTips = false;
			DoubleBuffered = true;
			// the grid's own font, not the one of the form around it
			Font = Control.DefaultFont;
		}

		private GridView view
		{
			get { return m_owner.MainView as GridView; }
		}

		private DXMouseEventArgs args(MouseEventArgs e)
		{
			return new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
		}

		protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
		{
			if (view != null)
				view.paintCell(this, e);
			if (!e.Handled)
				base.OnCellPainting(e);
		}

		protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
		{
			base.OnRowPostPaint(e);
			if (view != null)
				view.paintRow(this, e);
		}

		// Presses on rows are the view's: it selects and focuses as the view's options say, so the
		// table's own row selection is not used. Presses elsewhere (headers, edges) stay the table's.
		protected override void OnMouseDown(MouseEventArgs e)
		{
			HitTestInfo hit = HitTest(e.X, e.Y);
			m_downType = hit.Type;
			m_downRow = hit.RowIndex;
			GridView v = view;
			DXMouseEventArgs dx = args(e);
			if (v != null)
				v.raiseMouseDown(dx);
			if (hit.RowIndex >= 0 && (hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader))
			{
				Focus();
				if (v != null && !dx.Handled)
					v.rowMouseDown(this, e, hit.RowIndex);
				return;
			}
			// a press inside a column header (not on its edges, which resize) may start a column drag
			m_pressed = true;
			m_columnDragged = false;
			m_dragColumn = -1;
			if (hit.Type == DataGridViewHitTestType.ColumnHeader && e.Button == MouseButtons.Left && hit.ColumnIndex >= 0)
			{
				Rectangle header = GetColumnDisplayRectangle(hit.ColumnIndex, false);
				if (e.X > header.Left + 5 && e.X < header.Right - 5)
				{
					m_dragColumn = hit.ColumnIndex;
					m_dragX = e.X;
				}
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// a header released away from where it was pressed is dropped at the column there
			DevExpress.XtraGrid.Columns.GridColumn moved = null;
			int target = -1;
			if (m_dragColumn >= 0 && m_columnDragged)
			{
				moved = (DevExpress.XtraGrid.Columns.GridColumn)Columns[m_dragColumn].Tag;
				HitTestInfo to = HitTest(e.X, Math.Max(1, ColumnHeadersHeight / 2));
				target = to.ColumnIndex >= 0 ? Columns[to.ColumnIndex].DisplayIndex : e.X < m_dragX ? 0 : Columns.Count - 1;
			}
			m_dragColumn = -1;
			base.OnMouseUp(e);
			GridView v = view;
			if (v == null)
				return;
			DXMouseEventArgs dx = args(e);
			v.raiseMouseUp(dx);
			if (!dx.Handled)
				v.rowMouseUp();
			if (moved != null)
				v.userMovedColumn(moved, target);
			v.userLayoutDone();
			m_pressed = false;
			if (e.Button == MouseButtons.Right && HitTest(e.X, e.Y).Type == DataGridViewHitTestType.ColumnHeader)
				v.headerMenu(e.Location);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (m_dragColumn >= 0 && Math.Abs(e.X - m_dragX) > SystemInformation.DragSize.Width)
				m_columnDragged = true;
			base.OnMouseMove(e);
			GridView v = view;
			if (v == null)
				return;
			HitTestInfo hit = HitTest(e.X, e.Y);
			v.hotRow(hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader ? hit.RowIndex : -1);
			v.raiseMouseMove(args(e));
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (view != null)
				view.hotRow(-1);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (view != null)
				view.raiseClick();
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (view != null && m_downType != DataGridViewHitTestType.ColumnHeader)
				view.rowDoubleClick(m_downType == DataGridViewHitTestType.Cell || m_downType == DataGridViewHitTestType.RowHeader ? m_downRow : -1);
		}

		protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
		{
			base.OnColumnHeaderMouseClick(e);
			if (view != null && e.Button == MouseButtons.Left && e.ColumnIndex >= 0 && !m_columnDragged)
				view.userSort((DevExpress.XtraGrid.Columns.GridColumn)Columns[e.ColumnIndex].Tag, Control.ModifierKeys);
		}

		protected override void OnCurrentCellChanged(EventArgs e)
		{
			base.OnCurrentCellChanged(e);
			if (m_keying && !m_syncing && view != null && CurrentCell != null)
				view.currentRowChanged(CurrentCell.RowIndex);
		}

		protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
		{
			base.OnColumnWidthChanged(e);
			if (m_pressed && !m_syncing && view != null)
				view.userResized(e.Column);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (view != null)
				view.syncCurrentCell();
		}

		// A right click on a column header is the view's (ShowGridMenu); the context menu of the
		// controls around the grid is not shown there.
		protected override void WndProc(ref Message m)
		{
			const int WM_CONTEXTMENU = 0x007B;
			if (m.Msg == WM_CONTEXTMENU)
			{
				Point p = PointToClient(Cursor.Position);
				if (HitTest(p.X, p.Y).Type == DataGridViewHitTestType.ColumnHeader)
					return;
			}
			base.WndProc(ref m);
		}

		// Enter reaches the view's key handlers instead of moving to the next row.
		protected override bool IsInputKey(Keys keyData)
		{
			return (keyData & Keys.KeyCode) == Keys.Enter || base.IsInputKey(keyData);
		}

		// Only keys move the focused row through the table's current cell; the table's own moves
		// of it (when it is shown or filled) are not the person's.
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if ((keyData & Keys.KeyCode) == Keys.Enter)
				return false;
			m_keying = true;
			try
			{
				return base.ProcessDialogKey(keyData);
			}
			finally
			{
				m_keying = false;
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (view != null)
				view.raiseKeyDown(e);
			if (e.Handled || e.KeyCode == Keys.Enter)
				return;
			m_keying = true;
			try
			{
				base.OnKeyDown(e);
			}
			finally
			{
				m_keying = false;
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (view != null)
				view.raiseKeyPress(e);
			if (!e.Handled)
				base.OnKeyPress(e);
		}
	}
}
