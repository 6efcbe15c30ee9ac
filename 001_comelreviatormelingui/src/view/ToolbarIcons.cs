using System;

namespace com.elrevia.tormelin.gui.view
{
	
	/// Contains all of the toolbar icons used in the TormeLin GUI
	///
	public class ToolbarIcons
	{

		// project toolbar
		private const String PROJECT_TOOLBAR_ICONS = "ProjectToolBar.gif";
		
		/// <summary>
		/// Lock and unlock take indexes 8 and 9 from this file, so their strip must hold at least
		/// ten images.
		/// </summary>
		private const String FILE_TOOLBAR_ICONS = "FileToolBar.gif";

		// item toolbar
		private const String ITEM_TOOLBAR_ICONS = "TaskToolBar.gif";

		/// <summary>
		/// Indexes 0 to 9 are used, one per VCM navigation or perspective action.
		/// </summary>
		private const String VCM_TOOLBAR_ICONS = "VCMToolBar.gif";

		/// <summary>
		/// This is a PNG, unlike most strips here.
		/// </summary>
		private const String PERSPECTIVE_TOOLBAR_ICONS = "PerspectiveToolBar.png";
		
		// item icons - can be used anywhere
		private const String PROCESS_ITEM_ICON = "ProcessItem.gif";
		/// <summary>
		/// A separate file, not a strip index, is used for the rollover state.
		/// </summary>
		private const String PROCESS_ITEM_ROLLOVER_ICON = "ProcessItem_rollover.gif";

		private const String VERTICAL_LAYOUT_ICON = "VerticalLayout.png";
		
		private const String SEARCH_ICON = "SearchIcon.gif";
/**
 * Get the Project new icon
 *
 * @return IconInfo
 */
public static IconInfo getProjectNewIcon()
{
	return new IconInfo(PROJECT_TOOLBAR_ICONS, 0);
}

/**
 * Get the Project open icon
 *
 * @return IconInfo
 */
public static IconInfo getProjectOpenIcon()
{
	return new IconInfo(PROJECT_TOOLBAR_ICONS, 1);
}

/**
 * Get the Project save shortcut icon
 *
 * @return IconInfo
 */
public static IconInfo getProjectSaveShortcutIcon()
{
	return new IconInfo(PROJECT_TOOLBAR_ICONS, 2);
}

/**
 * Get the open search icon
 *
 * @return IconInfo
 */
public static IconInfo getOpenSearchIcon()
{
	return new IconInfo(SEARCH_ICON);
}

/**
 * Get the item properties icon
 *
 * @return IconInfo
 */
public static IconInfo getItemPropertiesIcon()
{
	// Indexes used from this strip are 0 to 8 and 10 to 12; 9 is not used by these methods.
	return new IconInfo(ITEM_TOOLBAR_ICONS, 0);
}

/**
 * Get the item compare properties icon
 *
 * @return IconInfo
 */
public static IconInfo getItemComparePropertiesIcon()
{
	return new IconInfo(ITEM_TOOLBAR_ICONS, 1);
}

/**
 * Get the item new icon
 *
 * @return IconInfo
 */
public static IconInfo getItemNewIcon()
{
	// Index 2 sits between compare and new, and belongs to getTaskAddWorkIcon.
	return new IconInfo(ITEM_TOOLBAR_ICONS, 3);
}

/**
 * Get the item send mail icon
 *
 * @return IconInfo
 */
public static IconInfo getItemSendMailIcon()
{
	return new IconInfo(ITEM_TOOLBAR_ICONS, 4);
}

/**
 * Get the File Lock icon
 *
 * @return IconInfo
 */
public static IconInfo getItemLockIcon()
{
	// These lock icons come from the file strip even though the methods are named for items.
	return new IconInfo(FILE_TOOLBAR_ICONS, 8);
}

/**
 * Get the File Unlock icon
 *
 * @return IconInfo
 */
public static IconInfo getItemUnlockIcon()
{
	return new IconInfo(FILE_TOOLBAR_ICONS, 9);
}

/**
 * Get the Task all descendants icon
 *
 * @return IconInfo
 */
public static IconInfo getItemAllDescendantsIcon()
{
	return new IconInfo(ITEM_TOOLBAR_ICONS, 5);
}

/**
 * Get the item list view icon
 *
 * @return IconInfo
 */
public static IconInfo getItemListViewIcon()
{
	return new IconInfo(ITEM_TOOLBAR_ICONS, 6);
}

/**
 * Get the item tree view icon
 *
 * @return IconInfo
 */
public static IconInfo getItemTreeViewIcon()
{
	return new IconInfo(ITEM_TOOLBAR_ICONS, 7);
}

/**
 * Get the item link icon
 *
 * @return IconInfo
 */
public static IconInfo getItemLinkIcon()
{
	return new IconInfo(ITEM_TOOLBAR_ICONS, 8);
}

/**
 * Get the item details view icon
 *
 * @return IconInfo
 */
 public static IconInfo getDetailsViewIcon()
{
  return new IconInfo(ITEM_TOOLBAR_ICONS, 10);
}


/**
 * Get the item embedded editors view icon
 *
 * @return IconInfo
 */
public static IconInfo getEmbeddedEditorsViewIcon()
{
  return new IconInfo(ITEM_TOOLBAR_ICONS, 11);
}


/**
 * Get the use dialog or embedded editor icon
 *
 * @return IconInfo
 */
public static IconInfo getUseDialogOrEmbeddedEditorItem()
{
  return new IconInfo(ITEM_TOOLBAR_ICONS, 12);
}

/**
 * Get the process item icon
 *
 * @return IconInfo
 */
public static IconInfo getItemProcessItemIcon()
{
	return new IconInfo(PROCESS_ITEM_ICON);
}

/**
 * Get the process item rollover icon
 *
 * @return IconInfo
 */
public static IconInfo getItemProcessItemRolloverIcon()
{
	return new IconInfo(PROCESS_ITEM_ROLLOVER_ICON);
}

/**
 * Get the task add work icon
 *
 * @return IconInfo
 */
public static IconInfo getTaskAddWorkIcon()
{
	return new IconInfo(ITEM_TOOLBAR_ICONS, 2);
}

/**
 * Get the file diff icon
 *
 * @return IconInfo
 */
public static IconInfo getFileDiffIcon()
{
	// File strip indexes start at 2 here; 0 and 1 are not used by these methods.
	return new IconInfo(FILE_TOOLBAR_ICONS, 2);		
}

/**
 * Get the file add icon
 *
 * @return IconInfo
 */
public static IconInfo getFileAddIcon()
{
	return new IconInfo(FILE_TOOLBAR_ICONS, 3);
}

/**
 * Get the file checkin icon
 *
 * @return IconInfo
 */
public static IconInfo getFileCheckinIcon()
{
	return new IconInfo(FILE_TOOLBAR_ICONS, 4);
}

/**
 * Get the file checkin unlock icon
 *
 * @return IconInfo
 */
public static IconInfo getFileCheckinUnlockIcon()
{
	return new IconInfo(FILE_TOOLBAR_ICONS, 5);
}

/**
 * Get the file checkout icon
 *
 * @return IconInfo
 */
public static IconInfo getFileCheckoutIcon()
{
	return new IconInfo(FILE_TOOLBAR_ICONS, 6);
}

/**
 * Get the file checkout lock icon
 *
 * @return IconInfo
 */
public static IconInfo getFileCheckoutLockIcon()
{
	return new IconInfo(FILE_TOOLBAR_ICONS, 7);
}

/// <summary>
/// These methods are in pairs of previous and next, over consecutive indexes.
/// </summary>
public static IconInfo getVCMPreviousUnresolved()
{
	return new IconInfo( VCM_TOOLBAR_ICONS, 0 );
}

public static IconInfo getVCMNextUnresolved()
{
	return new IconInfo( VCM_TOOLBAR_ICONS, 1 );
}

public static IconInfo getVCMPreviousLocked()
{
	return new IconInfo( VCM_TOOLBAR_ICONS, 2 );
}

public static IconInfo getVCMNextLocked()
{
	return new IconInfo( VCM_TOOLBAR_ICONS, 3 );
}

public static IconInfo getVCMCommitChanges()
{
	return new IconInfo( VCM_TOOLBAR_ICONS, 4 );
}

public static IconInfo getVCMComparePerspective()
{
	return new IconInfo( VCM_TOOLBAR_ICONS, 5);
}

public static IconInfo getVCMMergePerspective()
{
	return new IconInfo( VCM_TOOLBAR_ICONS, 6);
}

public static IconInfo getVCMTestPerspective()
{
	return new IconInfo( VCM_TOOLBAR_ICONS, 7);
}

public static IconInfo getVCMPreviousChanged()
{
	return new IconInfo( VCM_TOOLBAR_ICONS, 8);
}

public static IconInfo getVCMNextChanged()
{
	return new IconInfo( VCM_TOOLBAR_ICONS, 9);
}

/**
 * Get the content perspective icon
 *
 * @return IconInfo
 */
public static IconInfo getContentPerspectiveIcon()
{
  return new IconInfo(PERSPECTIVE_TOOLBAR_ICONS, 0);
}

/**
 * Get the change perspective icon
 *
 * @return IconInfo
 */
public static IconInfo getChangePerspectiveIcon()
{
  return new IconInfo(PERSPECTIVE_TOOLBAR_ICONS, 1);
}

/**
 * Get the start vcm icon
 *
 * @return IconInfo
 */
public static IconInfo getStartVCMIcon()
{
  return new IconInfo(PERSPECTIVE_TOOLBAR_ICONS, 2);
}

public static IconInfo getVerticalLayout()
{
  // Unlike the other single-file icons here, this one passes an explicit index of 0.
  return new IconInfo(VERTICAL_LAYOUT_ICON, 0);
}

}
}
