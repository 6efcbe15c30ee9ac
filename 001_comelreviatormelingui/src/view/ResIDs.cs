/*
 * Holds the resource key names for UI text. Res inherits these fields, and its getString and
 * formatKey turn a key into localized text, returning the key string itself when no resource has
 * it. Each value is the name of an entry in the embedded resources, not the text that is shown.
 */
using System;

namespace com.elrevia.tormelin.gui.view
{
	
	public class ResIDs
	{

		public static readonly System.String BRANCH_REVISION_DISPLAY_STRING = "TREE_BRANCH_STRING";

		public static readonly System.String CHANGEPACKAGE_DIALOG_TITLE = "CP_Dialog_Existing_Title";

		public static readonly System.String COMPLETE_CP_DIALOG_TITLE = "completeCPDialogTitle";

		/// <summary>
		/// Formatted with three arguments: the basic title, the item's dot notation, and the
		/// read-only or locked prefix, in that order; the resource text must place them as {0}, {1}
		/// and {2}.
		/// </summary>
		public static readonly System.String COMPLETE_ITEM_DIALOG_TITLE = "completeItemDialogTitle";

		public static readonly System.String CR_BASIC_DIALOG_TITLE = "CR_Dialog_Title";

		public static readonly System.String CR_REVISION_DIALOG_TITLE = "CRRevisionDialogTitle";

		public static readonly System.String CUSTOM_TREE_ITEM_DISPLAY = "CUST_STRING";

		public static readonly System.String FILE_DIALOG_TITLE = "FILE_Dialog_Existing_Title";

		public static readonly System.String FILE_REVISION_DIALOG_TITLE = "FILE_Dialog_Revision_Title";

		public static readonly System.String FOLDER_DIALOG_TITLE = "folderDialogTitle";

		public static readonly System.String FOLDER_ICON_TOOLTIP_HIDDEN = "FOLDER_ICON_HIDDEN";

		public static readonly System.String FOLDER_ICON_TOOLTIP_MISSING = "folderIconTooltipMissing";

		public static readonly System.String FOLDER_ICON_TOOLTIP_NEW = "folderIconTooltipNew";

		public static readonly System.String FOLDER_ICON_TOOLTIP_PATH_OVERRIDDEN = "folderIconTooltipPathOverridden";

		public static readonly System.String FOLDER_PROPS_ITEM_NAME = "FOLDER_PROPS";

		public static readonly System.String FOLDER_RENAME_COMMENT = "FolderRenameComment";

		/// <summary>
		/// Formatted with the type's display name as {0} and the primary descriptor's display value
		/// as {1}.
		/// </summary>
		public static readonly System.String ITEM_DIALOG_TITLE = "itemDialogTitle";

		/// <summary>
		/// Takes the built reference text as its only argument, {0}.
		/// </summary>
		public static readonly System.String ITEM_REFERENCE_DELETED = "deletedItemReference";

		/// <summary>
		/// Gets the read-only text, or an empty string, as {0} and the locker's name as {1}.
		/// </summary>
		public static readonly System.String LOCKED_BY_STRING = "lockedByString";

		public static readonly System.String NEW_CHANGEPACKAGE_DIALOG_TITLE = "CP_Dialog_New_Title";
		
		public static readonly System.String NEW_CR_DIALOG_TITLE = "CRNewDialogTitle";
		
		/// <summary>
		/// Wraps an already built title, passed as {0}, for a new item that is a Folder.
		/// </summary>
		public static readonly System.String NEW_FILE_DIALOG_TITLE = "FILE_Dialog_New_Title";
		
		/// <summary>
		/// Takes only the type's display name as {0}.
		/// </summary>
		public static readonly System.String NEW_ITEM_DIALOG_TITLE = "newItemDialogTitle";
		
		public static readonly System.String NEW_REQUIREMENT_DIALOG_TITLE = "RQ_Dialog_New_Title";
		
		public static readonly System.String NEW_STORY_DIALOG_TITLE = "ST_Dialog_New_Title";
		
		public static readonly System.String NEW_TASK_DIALOG_TITLE = "TK_Dialog_New_Title";
		
		public static readonly System.String NEW_TOPIC_DIALOG_TITLE = "TOPIC_Dialog_New_Title";
		
		public static readonly System.String NONREADONLY_REQUIREMENT_DIALOG_TITLE = "RQS_Dialog_Existing_Title";
		
		public static readonly System.String NOT_ASSIGNED_STORY_ITEM_DISPLAY = "NOT_ASSIGNED_ST_STRING";

		public static readonly System.String NOT_ASSIGNED_TASK_ITEM_DISPLAY = "NOT_ASSIGNED_TK_STRING";

		/// <summary>
		/// Read with getString and shown as-is for AND, OR and NOT query nodes.
		/// </summary>
		public static readonly System.String QUERY_BOOLEAN_AND = "QUERY_BOOLEAN_AND";
		
		public static readonly System.String QUERY_BOOLEAN_NOT = "QUERY_BOOLEAN_NOT";
		
		public static readonly System.String QUERY_BOOLEAN_OR = "QUERY_BOOLEAN_OR";

		/// <summary>
		/// Plain text with no arguments, used as the leading part of a title when the item is not
		/// editable.
		/// </summary>
		public static readonly System.String READ_ONLY_STRING = "readOnlyString";

		public static readonly System.String REQUIREMENT_DIALOG_TITLE = "RQS_Dialog_Title";

		public static readonly System.String REQUIREMENT_TREE_ITEM_DISPLAY = "RQS_STRING";

		public static readonly System.String REVISION_LABEL_DISPLAY_STRING = "LABEL_UP_TO_DATE_STRING";

		public static readonly System.String REVISION_LABEL_NAME_DISPLAY_STRING = "LABEL_UP_TO_DATE_ITEM_STRING";

		public static readonly System.String STORY_DIALOG_TITLE = "ST_Dialog_Title";

		public static readonly System.String STORY_ITEM_DISPLAY = "ST_STRING";

		public static readonly System.String TASK_BASIC_DIALOG_TITLE = "TK_Dialog_Title";

		public static readonly System.String TASK_DIALOG_TITLE = "TASK_Dialog_Title";

		public static readonly System.String TASK_ITEM_DISPLAY = "TK_STRING";

		public static readonly System.String TOPIC_NUMBER_DIALOG_TITLE = "TOPIC_Dialog_Number_Title";

		public static readonly System.String TOPIC_REVISION_DIALOG_TITLE = "TOPIC_Dialog_Revision_Title";

		public static readonly System.String TOPIC_TREE_ITEM_DISPLAY = "TOPIC_STRING";

		public static readonly System.String VIEW_LABEL_NAME_DISPLAY_STRING = "LABEL_UP_TO_DATE_VIEW_STRING";

		/// <summary>
		/// Tooltips of the folder status icons, in the order of the icon strip.
		/// </summary>
		public static readonly System.String FolderStatus_New;
		public static readonly System.String FolderStatus_NewMissing;
		public static readonly System.String FolderStatus_Different;
		public static readonly System.String FolderStatus_OpenFileMismatch;
		public static readonly System.String FolderStatus_OpenFileMissing;
		public static readonly System.String FolderStatus_MyLocked;
		public static readonly System.String FolderStatus_MyNotUserVisible;
		public static readonly System.String FolderStatus_MyDifferent;
		public static readonly System.String FolderStatus_MyOpenFileMismatch;
		public static readonly System.String FolderStatus_LockedByOther;
		public static readonly System.String FolderStatus_LockedByOtherNotUserVisisble;
		public static readonly System.String FolderStatus_LockedByOtherDifferent;
		public static readonly System.String FolderStatus_LockedByOtherOpenFileMismatch;
		
		/// <summary>
		/// Public so that Res, which derives from this class, can call it when constructing its own
		/// instance.
		/// </summary>
		public ResIDs()
		{
		}
	}
}
