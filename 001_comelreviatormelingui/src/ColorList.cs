/*
 * Grid list that paints a colour swatch before each row's text. setColors supplies one colour per
 * row, indexed by row handle. my_CustomDrawCell paints a 16-pixel square, shifts the text 18
 * pixels right, applies the column's horizontal alignment and draws the display text cut to 500
 * characters. It then marks the event handled so the grid skips its own drawing.
 */
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
	public class ColorList : List
	{
		private Color[] m_colors;
		
		//=========================================================================
		//
		public ColorList()
		{
			m_colors = null;
		}

		//=========================================================================
		//
		public override void my_CustomDrawCell(System.Object sender, RowCellCustomDrawEventArgs e) 
		{
			GridView gridView = (GridView)sender;
			CustomDrawEventArgs given = e;
			Rectangle rectangle = given.Bounds;
			int iColumn = e.Column.AbsoluteIndex;
			int iRow    = e.RowHandle;
			
			ITableColumn tableColumn = getModel().getTableColumn(iColumn);
			Object rowObject = getModel().getRowObject(e.RowHandle);
			bool bold = tableColumn.isBold(rowObject);
			String text  = tableColumn.getDisplayValue(rowObject);
			HAlign alignment = tableColumn.getHorizontalAlignment();
			
			int x = 0;
			// Rows with no colour get no swatch and keep their text at the cell's left edge: when
			// no array is set, when the handle is negative, or when the handle is past the array's
			// end.
			if (m_colors != null && iRow >= 0 && iRow < m_colors.Length) 
			{
				SolidBrush brush = new SolidBrush(m_colors[iRow]);
				// The square starts 2 pixels above the cell bounds, and x = 18 leaves a 2-pixel
				// gap after it.
				given.Graphics.FillRectangle(brush, rectangle.Left, rectangle.Top - 2, 16, 16);
				x = 18;
			}

			// handle alignment...
			if ((object)HAlign.LEADING == (object)alignment)
			{
				given.Style.HAlignment = HorzAlignment.Near;
			}
			else if ((object)HAlign.TRAILING == (object)alignment)
			{
				given.Style.HAlignment = HorzAlignment.Far;
			}
		
			Rectangle textRectangle = new Rectangle(rectangle.X + x, rectangle.Y,
													rectangle.Width - x, rectangle.Height);
			const int MAX_TEXT_LENGTH = 500;// 500 characters in one cell is plenty.
			// Keeps very long values from being drawn in full inside one cell.
			String shortText = SDKDisplayNames.shorten(e.DisplayText, MAX_TEXT_LENGTH);
			given.Style.DrawString(given.Graphics, shortText, textRectangle);
			given.Handled = true;
		}
		
		public virtual void setColors(Color[] colors)
		{
			m_colors = colors;
		}
		
		public virtual Color[] getColors()
		{
			return m_colors;
		}
	}
}
