/*
 * Maps item types to icons. It offers fixed getters for system tray and stock item icons, plus a
 * lookup by type name. getTypeIcon tries the stock names first through getStockTypeIcon, and only
 * then asks IconInfo for a custom type icon, which IconInfo caches. All icon fields are static, so
 * every caller shares the same instances.
 */
using System;

namespace com.elrevia.tormelin.gui.view {
	public class ItemIcons {
		const string SYSTRAY_ICONS = "systrayicons.gif";
		const string ENHANCED_PROCESS_TASK_ICON = "Enhanced_Process_Task.gif";
		const string FOLDER_ICONS = "FolderStatusImages.gif";
		const string TASK_TREE_ICONS = "TaskTree.gif";
		const string TOPIC_TREE_ICONS = "TopicTree.gif";
		const string REQ_TREE_ICONS = "RequirementTree.gif";
		const string FILE_ICON = "file.gif";
		const string STORY_ICON = "story.gif";
		const string SPRINT_ICON = "sprint.gif";
		const string UNKNOWN_TYPE_ICON = "TormeLin.gif";
		static IconInfo m_CRSysTrayIcon;
		static IconInfo m_TopicSysTrayIcon;
		static IconInfo m_TaskSysTrayIcon;
		static IconInfo m_ReqSysTrayIcon;
		static IconInfo m_EnhancedProcessTaskIcon;
		static IconInfo m_folderIcon;
		static IconInfo m_fileIcon;
		static IconInfo m_crIcon;
		static IconInfo m_taskIcon;
		static IconInfo m_topicIcon;
		static IconInfo m_reqIcon;
		static IconInfo m_storyIcon;
		static IconInfo m_sprintIcon;
		/// <summary>
		/// m_changePackageIcon has no getter of its own. It is reached only through
		/// getStockTypeIcon with the name "ChangePackage".
		/// </summary>
		static IconInfo m_changePackageIcon;
		public static IconInfo getCRSysTrayIcon() => m_CRSysTrayIcon;

		public static IconInfo getTopicSysTrayIcon() => m_TopicSysTrayIcon;

		public static IconInfo getTaskSysTrayIcon() => m_TaskSysTrayIcon;

		public static IconInfo getReqSysTrayIcon() => m_ReqSysTrayIcon;

		public static IconInfo getEnhancedProcessTaskIcon() => m_EnhancedProcessTaskIcon;

		public static IconInfo getFolderIcon() => m_folderIcon;

		public static IconInfo getFileIcon() => m_fileIcon;

		public static IconInfo getCRIcon() => m_crIcon;

		public static IconInfo getTaskIcon() => m_taskIcon;

		public static IconInfo getTopicIcon() => m_topicIcon;

		public static IconInfo getRequirementIcon() => m_reqIcon;

		public static IconInfo getStoryIcon() => m_storyIcon;

		public static IconInfo getSprintIcon() => m_sprintIcon;

	/// <summary>
	/// Names match ordinally while ignoring case, so "folder" and "FOLDER" both return the folder
	/// icon. A null or unknown name matches no branch and returns null.
	/// </summary>
	public static IconInfo getStockTypeIcon(string s)
	{
		if (String.Equals("Folder", s, StringComparison.OrdinalIgnoreCase)) return m_folderIcon;

		if (String.Equals("File", s, StringComparison.OrdinalIgnoreCase)) return m_fileIcon;

		if (String.Equals("ChangeRequest", s, StringComparison.OrdinalIgnoreCase)) return m_crIcon;

		if (String.Equals("Task", s, StringComparison.OrdinalIgnoreCase)) return m_taskIcon;

		if (String.Equals("Topic", s, StringComparison.OrdinalIgnoreCase)) return m_topicIcon;

		if (String.Equals("Requirement", s, StringComparison.OrdinalIgnoreCase)) return m_reqIcon;

		if (String.Equals("ChangePackage", s, StringComparison.OrdinalIgnoreCase)) return m_changePackageIcon;

		if (String.Equals("Story", s, StringComparison.OrdinalIgnoreCase)) return m_storyIcon;

		if (String.Equals("Sprint", s, StringComparison.OrdinalIgnoreCase)) return m_sprintIcon;

		return null;
	}

	/// <summary>
	/// Any null from the stock lookup sends the type on to IconInfo.getCustomTypeIconInfo. That
	/// call always asks for the read-state icon, so this path never returns an unread custom icon.
	/// </summary>
	public static IconInfo getTypeIcon(com.tormelin.Type type)
	{
		IconInfo ii = getStockTypeIcon(type.getName());
		if (ii == null)
		{
			ii = IconInfo.getCustomTypeIconInfo(type, false);
		}
		return ii;
	}

		public ItemIcons() {}
	}
}
