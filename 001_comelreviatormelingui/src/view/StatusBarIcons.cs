/*
 * Builds IconInfo descriptors for status bar images, either as an index into the shared
 * StatusBar.gif strip or as a per-country flag file.
 */
using System;

namespace com.elrevia.tormelin.gui.view
{
public class StatusBarIcons
{

		private const String STATUS_BAR_ICONS = "StatusBar.gif";

		private const String FLAG_PREFIX = "flag-";

		private const String ICON_SUFFIX = ".gif";

		public static IconInfo getProcessStatusBarIcon()
		{
			return new IconInfo(STATUS_BAR_ICONS, 0);
		}

		public static IconInfo getMPXEnabledStatusBarIcon()
		{
			return new IconInfo(STATUS_BAR_ICONS, 1);
		}

		public static IconInfo getMPXDisabledStatusBarIcon()
		{
			return new IconInfo(STATUS_BAR_ICONS, 2);
		}

		public static IconInfo getDefaultLocaleStatusBarIcon()
		{
			return getLocaleStatusBarIcon(java.util.Locale.getDefault());
		}

		public static IconInfo getLocaleStatusBarIcon(java.util.Locale locale)
		{
			// The country code is lowercased, so a locale with country DE maps to flag-de.gif.
			String locale_icon = FLAG_PREFIX + locale.getCountry().ToLower() + ICON_SUFFIX;
			return new IconInfo(locale_icon);
		}

}
}
