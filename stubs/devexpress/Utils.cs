// Stand-in for the third-party grid's utility types (DevExpress.Utils): text alignment, the
// mouse arguments that can be marked handled, and the style a custom-drawn cell paints with.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum HorzAlignment { Near, Far }

	public class DXMouseEventArgs : MouseEventArgs
	{
		private bool m_handled;

		public DXMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
			: base(button, clicks, x, y, delta)
		{
		}

		/// <summary>Set by a handler to keep the grid from acting on this mouse event itself.</summary>
		public bool Handled
		{
			get { return m_handled; }
			set { m_handled = value; }
		}

		public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
		{
			DXMouseEventArgs dx = e as DXMouseEventArgs;
			return dx != null ? dx : new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
		}
	}

	/// <summary>Font, colour and alignment of one cell while it is drawn.</summary>
	public class CellStyle
	{
		private Font m_font;
		private HorzAlignment m_align = HorzAlignment.Near;
		internal Color m_foreColor;

		internal CellStyle(Font font, Color foreColor)
		{
			m_font = font;
			m_foreColor = foreColor;
		}

		public Font Font
		{
			get { return m_font; }
			set { m_font = value; }
		}

		public HorzAlignment HAlignment
		{
			get { return m_align; }
			set { m_align = value; }
		}

		/// <summary>Draws one line of text in the bounds, vertically centred, cut with an ellipsis.</summary>
		public void DrawString(Graphics g, string text, Rectangle bounds)
		{
			TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine
				| TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix
				| (m_align == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left);
			TextRenderer.DrawText(g, text, m_font, bounds, m_foreColor, flags);
		}
	}
}
