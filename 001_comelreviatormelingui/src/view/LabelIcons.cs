using System;

namespace com.elrevia.tormelin.gui.view
{
	
	/// Contains all of the icons for the label checkmark image list
	///
	public class LabelIcons
	{
		private const String LABELIMAGES_ICON_FILE = "LabelImages.gif";
		
		private const String MPXCHK_ICON_FILE = "mpxchk.gif";

		/// Get the frozen label icon
		///
		public static IconInfo getLabelFrozenIcon()
		{
			// Index 0 selects one image within the label strip file.
			return new IconInfo(LabelIcons.LABELIMAGES_ICON_FILE, 0);
		}
		
		// Get the unfrozen label icon
		public static IconInfo getLabelUnfrozenIcon()
		{
			// Unfrozen uses a different file from frozen, at index 2, so the two icons do not
			// share a strip.
			return new IconInfo(LabelIcons.MPXCHK_ICON_FILE, 2);
		}	
	}
}
