/*
 * Returns IconInfo descriptors for tree node images, each naming an image strip file and the index
 * of the image within it; the strips cover servers, projects and views, folders, and change
 * package replay states.
 */
using System;

namespace com.elrevia.tormelin.gui.view
{
	
	/// Contains all of the Icons used in the trees of the TormeLin GUI
	///
public class TreeIcons
{
		// server tree
		private const String SERVER_PROJECT_VIEW_ICONS = "ServerProjectView.gif";
		
		private const String FOLDER_ICONS = "FolderImages.gif";

		private const String CP_REPLAY_ICONS = "CP_ReplayIcons.png";
/**
 * Get the server icon
 *
 * @return IconInfo
 */
public static IconInfo getServerIcon()
{
	return new IconInfo(SERVER_PROJECT_VIEW_ICONS, 0);
}

public static IconInfo getProjectIcon()
{
	// Indexes within the server strip are not consecutive: server is 0, project 2, view 5 and
	// blocked view 8.
	return new IconInfo(SERVER_PROJECT_VIEW_ICONS, 2);
}

public static IconInfo getViewIcon()
{
	return new IconInfo(SERVER_PROJECT_VIEW_ICONS, 5);
}

public static IconInfo getBlockedViewIcon()
{
	return new IconInfo(SERVER_PROJECT_VIEW_ICONS, 8);
}

public static IconInfo getFolderIcon()
{
	// Folder and new folder use indexes 0 and 2 of the folder strip.
	return new IconInfo(FOLDER_ICONS, 0);
}

public static IconInfo getNewFolderIcon()
{
	return new IconInfo(FOLDER_ICONS, 2);
}

public static IconInfo getChangePackageCommittedIcon()
{
	// The replay strip is indexed 0 to 7 in this order: committed, active, compared, new, current,
	// target, source, related.
	return new IconInfo(CP_REPLAY_ICONS, 0);
}

public static IconInfo getChangePackageActiveIcon()
{
	return new IconInfo(CP_REPLAY_ICONS, 1);
}

public static IconInfo getChangePackageComparedIcon()
{
	return new IconInfo(CP_REPLAY_ICONS, 2);
}

public static IconInfo getChangePackageNewIcon()
{
	return new IconInfo(CP_REPLAY_ICONS, 3);
}

public static IconInfo getChangePackageCurrentIcon()
{
	return new IconInfo(CP_REPLAY_ICONS, 4);
}

public static IconInfo getChangePackageTargetIcon()
{
	return new IconInfo(CP_REPLAY_ICONS, 5);
}

public static IconInfo getChangePackageSourceIcon()
{
	return new IconInfo(CP_REPLAY_ICONS, 6);
}

public static IconInfo getChangePackageRelatedIcon()
{
	return new IconInfo(CP_REPLAY_ICONS, 7);
}
}
}
