/*
 * Hands out icons for property states, all drawn from one image file and told apart only by index
 * 0 to 3.
 */
namespace com.elrevia.tormelin.gui.view {
	public class CustomPropertyIcons {
		const string PROPERTY_ICONS_FILE = "PropertyIcons.gif";

		/// <summary>
		/// Each call builds a new IconInfo, so callers get equal content but never the same
		/// instance.
		/// </summary>
		public static IconInfo getUserPropertyEnabledIcon() => new IconInfo(PROPERTY_ICONS_FILE, 0);

		public static IconInfo getUserPropertyDisabledIcon() => new IconInfo(PROPERTY_ICONS_FILE, 1);

		public static IconInfo getModifiablePropertyIcon() => new IconInfo(PROPERTY_ICONS_FILE, 2);

		public static IconInfo getRestrictedPropertyIcon() => new IconInfo(PROPERTY_ICONS_FILE, 3);

		public CustomPropertyIcons() {}
	}
}
