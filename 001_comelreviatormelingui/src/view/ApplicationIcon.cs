/*
 * Supplies IconInfo values for the application icon, a view icon and the splash image, chosen by
 * file name. The application icon and the splash first look for icon.gif or splash.gif in the
 * install folder that RuntimeEnvironment.getAppDirectory reports, and fall back to the built-in
 * names only when that file is absent. The lookup runs again on each call, since nothing is
 * cached.
 */
#pragma warning disable 108

using System;
using com.elrevia.tormelin.gui.util;

namespace com.elrevia.tormelin.gui.view
{
			
public class ApplicationIcon
{
	private const string TORMELIN_ICON_FILE_16 = "TormeLin.gif";
	private const string TORMELIN_ICON_FILE_32 = "TormeLin32.gif";
	private const string VIEW_ICON_FILE = "ServerProjectView.gif";
	
	private const string SPLASH_PREFIX = "star_splash";
	private const string SPLASH_EXT = ".gif";
	private const string UNDERSCORE = "_";
	private const string BRANDED_SPLASH = "splash.gif";
	private const string BRANDED_ICON = "icon.gif";
	
	
	public static IconInfo getIcon()
	{
		return getIcon32();
	}
	
	public static IconInfo getIcon16()
	{
		// A branded icon.gif wins for both sizes, so the 16 and 32 variants then return the same
		// file.
		IconInfo rv = getBrandedIcon();
		if (rv != null)
			return rv;
		
		return new IconInfo(TORMELIN_ICON_FILE_16);
	}
	
	public static IconInfo getIcon32()
	{
		IconInfo rv = getBrandedIcon();
		if (rv != null)
			return rv;
		
		return new IconInfo(TORMELIN_ICON_FILE_32);
	}
	
	public static IconInfo getMDIIcon()
	{
		return new IconInfo(VIEW_ICON_FILE, 5);
	}
	
	public static IconInfo getSplashImage()
	{
		IconInfo rv = getBrandedSplashImage();
		if (rv != null)
			return rv;
		
		return new IconInfo(SPLASH_PREFIX + SPLASH_EXT);
	}
	
	public static IconInfo getLocalizedSplashImage()
	{
		IconInfo rv = getBrandedSplashImage();
		if (rv != null)
			return rv;
		
		java.util.Locale ci = java.util.Locale.getDefault();
		// The default locale's language code is lowercased and inserted, so "de" gives
		// "star_splash_de.gif".
		return new IconInfo(SPLASH_PREFIX + UNDERSCORE + ci.getLanguage().ToLower() + SPLASH_EXT);
	}
	
	private static IconInfo getBrandedSplashImage()
	{
		string root = com.elrevia.tormelin.gui.util.RuntimeEnvironment.getAppDirectory();
		System.IO.FileInfo f = new System.IO.FileInfo(System.IO.Path.Combine(root, BRANDED_SPLASH));
		// The branded images are passed by full path, unlike the bare names used for the built-in
		// images.
		if (f != null && System.IO.File.Exists(f.FullName))
			return new IconInfo(f.FullName, false, true);
		return null;
	}
	
	private static IconInfo getBrandedIcon()
	{
		string root = com.elrevia.tormelin.gui.util.RuntimeEnvironment.getAppDirectory();
        System.IO.FileInfo f = new System.IO.FileInfo(System.IO.Path.Combine(root, BRANDED_ICON));
		if (f != null && System.IO.File.Exists(f.FullName))
			return new IconInfo(f.FullName, false, true);
		return null;
	}
}
}
