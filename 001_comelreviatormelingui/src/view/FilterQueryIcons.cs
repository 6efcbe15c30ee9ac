/*
 * Gives the public and the private filter query icons, each from its own image file at index 0.
 */
namespace com.elrevia.tormelin.gui.view {
	public class FilterQueryIcons {
		const string FILTER_PUBLIC = "FilterPublic.gif";
		const string FILTER_PRIVATE = "FilterPrivate.gif";

		public static IconInfo getPublicIcon() => new IconInfo(FILTER_PUBLIC, 0);

		public static IconInfo getPrivateIcon() => new IconInfo(FILTER_PRIVATE, 0);

		public FilterQueryIcons() {}
	}
}
