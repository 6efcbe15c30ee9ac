/*
 * Returns IconInfo values that all name CP_ViewerIcons.png and differ only by a fixed index from 0
 * to 6, one getter per index, all going through getIconAt.
 */
#pragma warning disable 108

using com.elrevia.tormelin.gui.util;

namespace com.elrevia.tormelin.gui.view
{
public class ChangePackageIcons
{
	private const string CHANGE_PACKAGE_DETAILS_ICONS_FILE = "CP_ViewerIcons.png";

    /// <summary>
    /// Builds a new IconInfo on every call, so callers never share an instance.
    /// </summary>
    private static IconInfo getIconAt(int index)
    {
		return new IconInfo(CHANGE_PACKAGE_DETAILS_ICONS_FILE, index);
    }

    public static IconInfo getDetailIcon()
    {
        return getIconAt(0);
	}
	
	
	public static IconInfo getHistoryIcon()
	{
        return getIconAt(1);
	}
	
	
	public static IconInfo getLabelIcon()
	{
        return getIconAt(2);
    }
	
	
	public static IconInfo getLinkIcon()
	{
        return getIconAt(3);
    }
	
	
	public static IconInfo getChangesIcon()
	{
        return getIconAt(4);
    }
	
	
	public static IconInfo getChangedItemsIcon()
	{
        return getIconAt(5);
    }
	
	
	
	public static IconInfo getReplaysIcon()
	{
        return getIconAt(6);
    }
}
}
