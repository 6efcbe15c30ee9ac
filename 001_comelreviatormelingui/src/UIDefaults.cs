using System.Drawing;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// Settings every dialog of the client shares.
	/// </summary>
	public class UIDefaults
	{
		private UIDefaults()
		{
		}

		/// <summary>
		/// A dialog stays off the task bar and can be neither minimized nor maximized.
		/// </summary>
		public static void configureAsDialog(Form form)
		{
			form.ShowInTaskbar = false;
			form.MinimizeBox = false;
			form.MaximizeBox = false;
		}

		/// <summary>
		/// The application icon, or null when its image is not in the resources.
		/// </summary>
		public static Icon getDefaultTormeLinIcon()
		{
			Image image = IconCache.getIcon(ApplicationIcon.getIcon());
			if (image == null)
				return null;
			return Icon.FromHandle(new Bitmap(image).GetHicon());
		}
	}
}
