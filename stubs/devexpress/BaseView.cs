// Stand-in for the third-party grid's view base (DevExpress.XtraGrid.Views.Base): the view a grid
// control shows its data through, its mouse events, and the event arguments of its views.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
	public class BaseView : Component
	{
		public event MouseEventHandler MouseDown;
		public event MouseEventHandler MouseMove;
		public event MouseEventHandler MouseUp;

		internal void raiseMouseDown(DXMouseEventArgs e)
		{
			if (MouseDown != null)
				MouseDown(this, e);
		}

		internal void raiseMouseMove(DXMouseEventArgs e)
		{
			if (MouseMove != null)
				MouseMove(this, e);
		}

		internal void raiseMouseUp(DXMouseEventArgs e)
		{
			if (MouseUp != null)
				MouseUp(this, e);
		}
	}

	public class FocusedRowChangedEventArgs : EventArgs
	{
	}

	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

	/// <summary>Raised after the person has dropped a column header dragged to another place.</summary>
	public class DragObjectDropEventArgs : EventArgs
	{
	}

	public delegate void DragObjectDropEventHandler(object sender, DragObjectDropEventArgs e);

	public class CustomDrawEventArgs : EventArgs
	{
		private readonly Graphics m_graphics;
		private readonly Rectangle m_bounds;
		private readonly CellStyle m_style;
		private bool m_handled;

		internal CustomDrawEventArgs(Graphics graphics, Rectangle bounds, CellStyle style)
		{
			m_graphics = graphics;
			m_bounds = bounds;
			m_style = style;
		}

		public Graphics Graphics { get { return m_graphics; } }
		public Rectangle Bounds { get { return m_bounds; } }
		public CellStyle Style { get { return m_style; } }

		/// <summary>Set when the handler has drawn the cell, so the grid draws no text of its own.</summary>
		public bool Handled
		{
			get { return m_handled; }
			set { m_handled = value; }
		}
	}

	public class RowCellCustomDrawEventArgs : CustomDrawEventArgs
	{
		private readonly GridColumn m_column;
		private readonly int m_rowHandle;
		private readonly string m_displayText;

		internal RowCellCustomDrawEventArgs(Graphics graphics, Rectangle bounds, CellStyle style, GridColumn column, int rowHandle, string displayText)
			: base(graphics, bounds, style)
		{
			m_column = column;
			m_rowHandle = rowHandle;
			m_displayText = displayText;
		}

		public GridColumn Column { get { return m_column; } }
		public int RowHandle { get { return m_rowHandle; } }
		public string DisplayText { get { return m_displayText; } }
	}

	public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
}
