using System.Drawing;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
	/**
	 * ToolbarSeparator models a vertical line used to section off specific
	 * functional areas of the View.
	 */
	public class ToolbarSeparator : Label, SizableComponent
	{

		public ToolbarSeparator() : base()
		{
			BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		}

		/**
		 * Returns the separator's preferred size, as tall as a typical button.
		 * @return the size
		 */
		public virtual Size getPreferredSize()
		{
			// With a Fixed3D border, a label 2 pixels wide draws as one sunken vertical line.
			return new Size ( 2, 20 );
		}
	}
}
