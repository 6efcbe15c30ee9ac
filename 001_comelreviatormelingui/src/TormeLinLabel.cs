using System;
using System.Windows.Forms;
using System.Drawing;

namespace com.elrevia.tormelin.gui
{
	public partial class TormeLinLabel : Label
	{
		/// <summary>
		/// Same ellipsis painting as TormeLinButton, but the full client width is usable with no
		/// 4-pixel margin.
		/// </summary>
		private const String ELLIPSIS = "...";
		private const String EMPTY = "";		
		private String m_text;
		private String m_display;

		public TormeLinLabel()
		{
			m_text = EMPTY;
			m_display = EMPTY;
			// UserPaint routes all text drawing through OnPaint below.
			this.SetStyle(ControlStyles.UserPaint, true);
		}

		public void setLabelText(String text)
		{
			m_text = text;
			this.Invalidate();
		}

		public String getLabelText()
		{
			return m_text;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (m_text != null)
			{
				// Starting from the full text each paint means a widened label shows it uncut
				// again.
				m_display = m_text;
				Point point = new Point(0,0);
				SolidBrush sb = null;				
				Graphics graphics = null;
				SizeF rect = new SizeF(0.0f, 0.0f);
				Size textArea = new Size(0,0);

				graphics = e.Graphics;
				rect = graphics.MeasureString(m_display, this.Font);
				textArea.Width = (int) (rect.Width);
				textArea.Height = (int) (rect.Height);
				// if we are too large, scale letters out....
				if (textArea.Width > this.ClientRectangle.Width)
					recalcDisplayString(graphics);
				rect = graphics.MeasureString(m_display, this.Font);
				
				textArea.Width = (int) (rect.Width);
				textArea.Height = (int) (rect.Height);
		
				// get the point
				point = GetLocationFromContentAlignment(TextAlign, textArea);
				// paint text
				if (this.Enabled)
					sb = new SolidBrush(this.ForeColor);
				else
					sb = new SolidBrush(SystemColors.GrayText);
			
				graphics.DrawString(m_display, this.Font, sb,
					(float) point.X, (float) point.Y);
			}
		}

		private void recalcDisplayString(System.Drawing.Graphics graphics)			
		{
			// compute a story for how long the string can be
			int maximum = this.ClientRectangle.Width;
			// Tries the longest prefix first; with index reaching 1, a label too narrow even for
			// one character plus ellipsis keeps the uncut text.
			for(int index=(m_display.Length - 1); index>0; index -= 1)
			{
				// reduce from original and add ellipsis
				String shortened = m_display.Substring(0, index);
				String temp = shortened + ELLIPSIS;
				float f = graphics.MeasureString(temp, this.Font).Width;
				if (((int) (f)) <= maximum)
				{
					m_display = temp;
					break;
				}
			}
		}

		/// <summary>
		/// Where text of the given size starts when placed by the alignment inside the client
		/// area, 2 pixels in from its edges.
		/// </summary>
		private Point GetLocationFromContentAlignment(ContentAlignment align, Size textArea)
		{
			Rectangle client = this.ClientRectangle;
			int x = client.Left + 2;
			int y = client.Top + 2;
			if (align == ContentAlignment.TopCenter || align == ContentAlignment.MiddleCenter || align == ContentAlignment.BottomCenter)
				x = client.Left + (client.Width - textArea.Width) / 2;
			else if (align == ContentAlignment.TopRight || align == ContentAlignment.MiddleRight || align == ContentAlignment.BottomRight)
				x = client.Right - 2 - textArea.Width;
			if (align == ContentAlignment.MiddleLeft || align == ContentAlignment.MiddleCenter || align == ContentAlignment.MiddleRight)
				y = client.Top + (client.Height - textArea.Height) / 2;
			else if (align == ContentAlignment.BottomLeft || align == ContentAlignment.BottomCenter || align == ContentAlignment.BottomRight)
				y = client.Bottom - 2 - textArea.Height;
			return new Point(x, y);
		}
	}
}
