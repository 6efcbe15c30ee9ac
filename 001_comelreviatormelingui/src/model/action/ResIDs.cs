/*
 * Gathers a flat set of public static read-only string fields, each reached directly as
 * ResIDs.NAME by other code; apart from these the type holds only an empty public constructor. No
 * field has an initializer and the class declares no static constructor, so under C# rules every
 * field reads null. The fields never refer to one another, so their order carries no meaning and
 * nothing has to be called before reading them. Because they are readonly fields rather than
 * const, each read goes to this class at run time instead of being fixed into callers when they
 * compile.
 */
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Declared as an ordinary, non-static class, yet every member except the constructor is
	/// static, so an instance carries no data of its own. Each field exists once per application
	/// domain, so every form and every thread that reads a given field sees the same value at the
	/// same time, and nothing here lets two readers see different values.
	/// </summary>
	public class ResIDs
	{
		/// <summary>
		/// Every field below follows this pattern. Public lets any code that references the
		/// assembly read it. Static means it is reached through the type name rather than an
		/// instance. Readonly means only a field initializer or a static constructor of this class
		/// may assign it, and an assignment written anywhere else is a compile error.
		/// </summary>
		public static readonly string ABOUT_BOX_TITLE;
		/// <summary>
		/// Read by this exact identifier, spelling included. Renaming this or any other field
		/// changes the public surface of the class: source that uses the old name stops compiling,
		/// and an assembly built earlier against it fails with MissingFieldException once code that
		/// reads the field runs.
		/// </summary>
		public static readonly string ACTIVE_PROCESS_ITEM_LOCKKED_WARNING;
		/// <summary>
		/// As a readonly field rather than a const, its value is never copied into calling code at
		/// compile time, so callers see whatever the field holds when they run. In exchange, it
		/// cannot appear as a switch case label, an attribute argument or a default parameter
		/// value, all of which need compile-time constants.
		/// </summary>
		public static readonly string ADD_FILE_OPERATION_NAME;
		public static readonly string ADD_FILE_SKIPPED_MESSAGE;
		public static readonly string ALL_DESCENDANTS_TOGGLE_BUTTON_ACTION;
		public static readonly string ATTACH_A_LABEL_TITLE;
		public static readonly string ATTACH_A_NEW_REVISION_LABEL_TITLE;
		public static readonly string BAD_PROCESS_ITEM_TYPE_ERROR_MSG;
		public static readonly string BEHAVIOR_BRANCH_UNCHANGED_TEXT;
		public static readonly string BEHAVIOR_CONFIG_UNCHANGED_TEXT;
		public static readonly string BEHAVIOR_OF_FOLDER_NOT_UPDATED_WARNING_MSG;
		public static readonly string BEHAVIOR_OPERATION_NAME;
		/// <summary>
		/// If a caller passes this field to string.Format as the format argument, a null value
		/// makes that call throw ArgumentNullException instead of returning text. A field used as a
		/// format therefore needs its value in place before formatting runs, whereas a field that
		/// is only joined into other text with + does not fail on null.
		/// </summary>
		public static readonly string BEHAVIOR_UNCHANGED_FORMAT;
		public static readonly string BRANCH_BEHAVIOR_NOT_CHANGED_WARNING_MSG;
		/// <summary>
		/// CA_CHECKOUT_SUBTITLE, CHECKOUT_SUBTITLE and TORMELIN_CHECKOUT_SUBTITLE are three
		/// independent fields. Giving one of them a value leaves the other two as they were, and
		/// nothing in this class maps one name onto another or falls back from one to another.
		/// </summary>
		public static readonly string CA_CHECKOUT_SUBTITLE;
		public static readonly string CACHE_AGENT_FAILED;
		public static readonly string CAE_CHECK_ALL_REVISIONS_ACTION;
		public static readonly string CAE_CHECK_REVISION_ON_DISK_ACTION;
		public static readonly string CAE_UPDATE_STATUS_ACTION;
		/// <summary>
		/// This and the next four fields use the prefix CAEUPDATE_ with no separator, while
		/// CAE_UPDATE_STATUS_ACTION above has one. Code that finds fields by their name text, for
		/// example through Type.GetField, matches case-sensitively on the exact characters by
		/// default, so a lookup built from one prefix never returns a field spelled with the other.
		/// </summary>
		public static readonly string CAEUPDATE_STATUS_CHECKING_FILE_HISTORY_TITLE;
		public static readonly string CAEUPDATE_STATUS_END_DELIMITER_LABEL_ACTION;
		public static readonly string CAEUPDATE_STATUS_FULL_HISTORY_CHECKBOX_ACTION;
		public static readonly string CAEUPDATE_STATUS_OPERATION_NAME;
		public static readonly string CAEUPDATE_STATUS_SKIPPED_MSG;
		public static readonly string CAEUPDATE_STATUS_START_DELIMITER_LABEL_ACTION;
		public static readonly string CANNOT_SET_UNSAVED_ITEM_AS_PROCESS_ITEM_ERROR_MSG;
		public static readonly string CANT_EXECUTE_DIFF_ERR;
		public static readonly string CHANGE_COMPARE_CONTENT_ACTION;
		public static readonly string CHANGE_COMPARE_PROPERTIES_ACTION;
		public static readonly string CHANGE_INCLUDE_ACTION;
		public static readonly string CHANGE_ITEM_PROPERTIES_ACTION;
		public static readonly string CHANGE_PACKAGE_MENU_ACTION;
		public static readonly string CHANGE_PROPERTIES_ACTION;
		public static readonly string CHANGE_SELECT_ACTION;
		public static readonly string CHANGE_SHOW_CHANGED_CONTENT_ACTION;
		public static readonly string CHANGEPACKAGE_PROPERTIES_TITLE;
		public static readonly string CHANGEPACKAGE_SAVE_DELETE_FILE_MSG;
		public static readonly string CHANGESESSION_PROPERTIES_TITLE;
		/// <summary>
		/// CHECK_IN_OPERATION_NAME, CHECKOUT_OPERATION_NAME and the other fields ending in
		/// OPERATION_NAME are all plain strings, so the compiler cannot tell one from another by
		/// type. Passing the wrong field where a specific one is expected compiles cleanly, and the
		/// mix-up shows only in the resulting text.
		/// </summary>
		public static readonly string CHECK_IN_OPERATION_NAME;
		public static readonly string CHECKOUT_ALL_DESCENDANTS_CONFIRM;
		public static readonly string CHECKOUT_ALL_DESCENDANTS_TITLE;
		public static readonly string CHECKOUT_ALTERNATE_LOCATION_INVALID_ERROR_MSG;
		public static readonly string CHECKOUT_ALTERNATE_PATH_IS_EMPTY_ERROR_MSG;
		public static readonly string CHECKOUT_FILESTATUS_UNRESOLVED_MERGE;
		public static readonly string CHECKOUT_MISSING_FILE_QUESTION;
		public static readonly string CHECKOUT_OPERATION_NAME;
		public static readonly string CHECKOUT_OUTOFDATE_FILE_QUESTION;
		public static readonly string CHECKOUT_SKIPPED_MESSAGE;
		/// <summary>
		/// The six CHECKOUT_STATS_ fields from here on share only a name prefix. The class defines
		/// no array, list or other grouping over them, so each one is read and valued on its own,
		/// and adding a seventh changes nothing about the existing six.
		/// </summary>
		public static readonly string CHECKOUT_STATS_ALL_FOOTER;
		public static readonly string CHECKOUT_STATS_CACHE_HEADER;
		public static readonly string CHECKOUT_STATS_DIALOG_TITLE;
		/// <summary>
		/// CHECKOUT_STATS_FORMAT is another name ending in FORMAT, so the string.Format rule
		/// applies here too. In addition, a non-null value whose placeholders ask for more
		/// arguments than a caller supplies makes string.Format throw FormatException.
		/// </summary>
		public static readonly string CHECKOUT_STATS_FORMAT;
		public static readonly string CHECKOUT_STATS_HEADERS;
		public static readonly string CHECKOUT_STATS_SDK_HEADER;
		public static readonly string CHECKOUT_SUBTITLE;
		public static readonly string COMPONENT_ACCESS_RIGHTS_MENU_ACTION;
		public static readonly string CONFIGURATION_BEHAVIOR_NOT_CHANGED_CONFIRM_MSG;
		public static readonly string CONFIGURATION_TITLE_BORDER;
		public static readonly string CONNECTION_PROPERTIES_DIALOG_TITLE;
		/// <summary>
		/// A null field behaves differently depending on how it is used. Joining it with + or
		/// string interpolation treats null as empty text. Calling a member on it, such as Length,
		/// Split or Replace, throws NullReferenceException, so the way a caller uses a field
		/// decides whether a null value surfaces as an error.
		/// </summary>
		public static readonly string CONVERT_ARCHIVE_ERROR_MSG;
		public static readonly string CONVERT_ARCHIVE_SKIPPED_MESSAGE;
		public static readonly string CONVERT_BUTTON_ACTION;
		public static readonly string CONVERT_TO_NATIVE_IN_PROGRESS;
		public static readonly string CONVERT_TO_NATIVE_WARNING;
		public static readonly string COPY_URL_ACTION;
		public static readonly string CORRELATION_CHART_TITLE;
		public static readonly string COULD_NOT_FIND_ITEM_ERROR_MSG;
		public static readonly string CP_IS_LOCKED_PROMPT_RO;
		public static readonly string CPREPLAY_SELECT_IN_VIEW_ACTION;
		public static readonly string CPREPLAY_TO_VIEW_ACTION;
		public static readonly string CR_INFO_STREAM_ACTION;
		public static readonly string CREATE_COMPLETE_LINK_TOGGLE_BUTTON_ACTION;
		public static readonly string CREATE_WORKING_FOLDERS_OPERATION_NAME;
		public static readonly string CUSTOMIZE_PROP_DIALOG_TITLE;
		public static readonly string DEFAULT_VIEW_CANNOT_BE_DELETED_WARNING_MSG;
		public static readonly string DELETE_ITEM_CONFIRM_ITEM_DELETED_MSG;
		/// <summary>
		/// DELETE_ITEM_CONFIRMATION_MSG and DELETE_ITEM_CONFIRM_ITEM_DELETED_MSG above are distinct
		/// fields, but strings compare by content with == and Equals. If both held the same text, a
		/// caller comparing values could not tell which field produced it. Equal compile-time
		/// literals are also interned to one shared object, so comparing references gives no extra
		/// distinction.
		/// </summary>
		public static readonly string DELETE_ITEM_CONFIRMATION_MSG;
		public static readonly string DELETE_LINK_MENU_ACTION;
		public static readonly string DELETE_OPERATION_NAME;
		public static readonly string DELETE_SELECTED_LINK_CONFIRM_MSG;
		public static readonly string DELETED_FILE_COMMENT;
		public static readonly string DETACH_A_LABEL_TITLE;
		public static readonly string DETAILS_DISPLAY_TOGGLE_BUTTON_ACTION;
		public static readonly string DIFF_CANNOT_FIND_FILE_WARNING_MSG;
		public static readonly string DIFF_LOCAL_FILE_TITLE;
		public static readonly string DISTRIBUTION_CHART_TITLE;
		public static readonly string DOWNLOAD_UPDATE_PROGRESS_SUBTITLE;
		public static readonly string DOWNLOAD_UPDATE_PROGRESS_TITLE;
		public static readonly string DOWNLOAD_UPDATE_QUESTION;
		public static readonly string EDIT_COLORS_BUTTON_ACTION;
		public static readonly string EDIT_COMMENT_TITLE;
		public static readonly string EDIT_TITLES_BUTTON_ACTION;
		/// <summary>
		/// Because the field is readonly and string is immutable, once a value is in place neither
		/// the reference nor its characters can change through this field. Code that wants
		/// different text has to read another field or build a new string.
		/// </summary>
		public static readonly string EMBEDDED_EDITOR_APPLY_ACTION;
		public static readonly string EMBEDDED_EDITOR_CANCEL_ACTION;
		public static readonly string EMBEDDED_EDITOR_CLOSE_ALL_ACTION;
		public static readonly string EMBEDDED_EDITOR_COMPARE_PROPERTIES_ACTION;
		public static readonly string EMBEDDED_EDITOR_DISPLAY_TOGGLE_BUTTON_ACTION;
		public static readonly string EMBEDDED_EDITOR_OK_ACTION;
		public static readonly string EMBEDDED_EDITOR_RESET_ACTION;
		public static readonly string EMPTY_MENU_ACTION;
		public static readonly string ERROR_NO_CHANGE_PACKAGE_TO_SELECT_INFO_MSG;
		public static readonly string ERROR_NO_PROCESS_ITEM_TO_SELECT_INFO_MSG;
		public static readonly string FETCHING_TRACES;
		public static readonly string FILE_ACTION_ADD_FILES_MENU_ACTION;
		public static readonly string FILE_ACTION_ADD_FILES_TOOLBAR_ACTION;
		/// <summary>
		/// FILE_ACTION_CHECK_IN_MENU_ACTION and the toolbar fields below,
		/// FILE_ACTION_CHECKIN_TOOLBAR_ACTION and FILE_ACTION_CHECKIN_UNLOCK_TOOLBAR_ACTION, spell
		/// the verb in two ways. A text search for one spelling misses uses of the other, so a
		/// change that should cover both the menu and the toolbar forms has to search for both.
		/// </summary>
		public static readonly string FILE_ACTION_CHECK_IN_MENU_ACTION;
		public static readonly string FILE_ACTION_CHECK_OUT_ALL_MENU_ACTION;
		public static readonly string FILE_ACTION_CHECK_OUT_MENU_ACTION;
		public static readonly string FILE_ACTION_CHECKIN_TOOLBAR_ACTION;
		public static readonly string FILE_ACTION_CHECKIN_UNLOCK_TOOLBAR_ACTION;
		public static readonly string FILE_ACTION_CHECKOUT_LOCK_TOOLBAR_ACTION;
		public static readonly string FILE_ACTION_CHECKOUT_TOOLBAR_ACTION;
		public static readonly string FILE_ACTION_COMPARE_CONTENTS_MENU_ACTION;
		public static readonly string FILE_ACTION_COMPARE_CONTENTS_TOOLBAR_ACTION;
		public static readonly string FILE_ACTION_CONVERT_ARCHIVE_MENU_ACTION;
		public static readonly string FILE_ACTION_EDIT_MENU_ACTION;
		public static readonly string FILE_ACTION_IGNORE_MENU_ACTION;
		public static readonly string FILE_ACTION_LOCK_UNLOCK_MENU_ACTION;
		public static readonly string FILE_ACTION_MODIFY_NAME;
		public static readonly string FILE_ACTION_OPEN_MENU_ACTION;
		public static readonly string FILE_ACTION_UPDATE_STATUS_MENU_ACTION;
		public static readonly string FILE_BINARY_COMPARE;
		/// <summary>
		/// The class declares 514 such fields, each a single reference slot in the type's static
		/// storage. A null field points at no string object, so until values are assigned the
		/// fields cost only their slots.
		/// </summary>
		public static readonly string FILE_CANNOT_EDIT_TOO_LARGE_WARNING_MSG;
		public static readonly string FILE_HAS_CHANGED_CONTINUE_CHECKOUT_CONFIRM_MSG;
		public static readonly string FILE_IGNORE_OPERATION_NAME;
		public static readonly string FILE_ILLEGAL_CHARS_ERROR_MSG;
		public static readonly string FILE_MAKE_CURRENT_MENU_ACTION;
		/// <summary>
		/// FILE_METHOD_DIFF_LOCAL_FULL_NAME and FILE_METHOD_DIFF_LOCAL_NAME on the next line differ
		/// only by the word FULL. This class derives neither from the other, so neither value is
		/// ever computed from the other.
		/// </summary>
		public static readonly string FILE_METHOD_DIFF_LOCAL_FULL_NAME;
		public static readonly string FILE_METHOD_DIFF_LOCAL_NAME;
		public static readonly string FILE_METHOD_DIFF_REMOTE_NAME;
		public static readonly string FILE_METHOD_EXCLUSIVE_LOCK_REQUIRED_WARNING_MSG;
		public static readonly string FILE_METHOD_FILE_ALREADY_CURRENT_WARNING_MSG;
		public static readonly string FILE_METHOD_FILE_HAS_CHANGED_WARNING_MSG;
		public static readonly string FILE_METHOD_FILE_MUST_MERGE_WARNING_MSG;
		public static readonly string FILE_METHOD_FILE_NOT_PRESENT_WARNING_MSG;
		public static readonly string FILE_METHOD_FILE_OUT_OF_DATE_WARNING_MSG;
		public static readonly string FILE_METHOD_FILE_VERSION_NOT_FOUND_WARNING_MSG;
		public static readonly string FILE_METHOD_FILES_ARE_IDENTICAL_CONFIRM_MSG;
		public static readonly string FILE_METHOD_LINKING_REQUIRED_WARNING_MSG;
		public static readonly string FILE_METHOD_MERGE_CONFLICTS_FOUND_WARNING_MSG;
		public static readonly string FILE_METHOD_MERGE_FROM_TITLE;
		public static readonly string FILE_METHOD_MERGE_NEITHER_CHANGED;
		public static readonly string FILE_METHOD_MERGE_NO_CONFLICTS_FOUND_WARNING_MSG;
		public static readonly string FILE_METHOD_MERGE_ON_CHECKIN_WARNING_MSG;
		public static readonly string FILE_METHOD_MERGE_RESULTS_LABEL_ACTION;
		public static readonly string FILE_METHOD_MERGE_SOURCE_CHANGED;
		public static readonly string FILE_METHOD_MERGE_SOURCE_TARGET_CHANGED;
		public static readonly string FILE_METHOD_MERGE_UTILITY_EXITED_WARNING_MSG;
		public static readonly string FILE_METHOD_MERGED_RESULTS_TITLE;
		public static readonly string FILE_METHOD_RENAMED_FILE_COMMENT;
		public static readonly string FILE_METHOD_REQUIRED_BY_PROCESS_SETTINGS_WARNING_MSG;
		public static readonly string FILE_METHOD_REUSE_MERGED_RESULTS;
		public static readonly string FILE_METHOD_SAVE_MERGED_FILE_CONFIRM_MSG;
		public static readonly string FILE_METHOD_SELECT_PROCESS_ITEM_MSG;
		public static readonly string FILE_METHOD_SOURCE_CONTENTS_CHECKBOX_ACTION;
		public static readonly string FILE_METHOD_SOURCE_LABEL_ACTION;
		public static readonly string FILE_METHOD_STATUS_LABEL_ACTION;
		public static readonly string FILE_METHOD_TARGET_CHANGED;
		public static readonly string FILE_METHOD_TARGET_CONTENTS_LABEL_ACTION;
		public static readonly string FILE_METHOD_TARGET_LABEL_ACTION;
		public static readonly string FILE_METHOD_UNKNOWN_STATUS_WARNING_MSG;
		public static readonly string FIND_DIALOG_FIND_BUTTON_ACTION;
		/// <summary>
		/// These are fields, not properties, so mechanisms that work only through properties, such
		/// as PropertyGrid display or Windows Forms data binding, neither list nor bind them. Code
		/// has to read each one by its name.
		/// </summary>
		public static readonly string FIND_DIALOG_TITLE;
		public static readonly string FIND_ITEM_DISPLAY_NAME;
		public static readonly string FIND_OPERATION_NAME;
		public static readonly string FLOAT_LINK_MENU_ACTION;
		public static readonly string FOLDER_BEHAVIOR_TITLE;
		public static readonly string FOLDER_CONFIGURATION_FLOATING_WARNING_MSG;
		public static readonly string FOLDER_LABELS_DIALOG_TITLE;
		public static readonly string FOLDER_REFERENCES_DIALOG_TITLE;
		public static readonly string FOLDER_TREE_ACCESS_RIGHTS_MENU_ACTION;
		public static readonly string FOLDER_TREE_ADD_TO_VIEW_MENU_ACTION;
		public static readonly string FOLDER_TREE_ADVANCED_MENU_ACTION;
		public static readonly string FOLDER_TREE_BEHAVIOR_MENU_ACTION;
		public static readonly string FOLDER_TREE_CANCEL_LINK_MENU_ACTION;
		public static readonly string FOLDER_TREE_COMPLETE_LINK_MENU_ACTION;
		public static readonly string FOLDER_TREE_CREATE_LINK_MENU_ACTION;
		public static readonly string FOLDER_TREE_CREATE_WORKING_FOLDERS_MENU_ACTION;
		public static readonly string FOLDER_TREE_DELETE_LOCAL_MENU_ACTION;
		public static readonly string FOLDER_TREE_DELETE_MENU_ACTION;
		public static readonly string FOLDER_TREE_FOLDER_MENU_ACTION;
		public static readonly string FOLDER_TREE_LABELS_MENU_ACTION;
		public static readonly string FOLDER_TREE_LINKS_MENU_ACTION;
		public static readonly string FOLDER_TREE_LOCK_UNLOCK_MENU_ACTION;
		public static readonly string FOLDER_TREE_NEW_MENU_ACTION;
		public static readonly string FOLDER_TREE_OPEN_LOCAL_MENU_ACTION;
		public static readonly string FOLDER_TREE_PROPERTIES_MENU_ACTION;
		public static readonly string FOLDER_TREE_REFERENCES_MENU_ACTION;
		public static readonly string FOLDER_TREE_SHOW_NIV_FOLDERS_MENU_ACTION;
		public static readonly string FOREIGN_PASSWORD_REQUIRED;
		public static readonly string FTS_ADMIN_LOGIN_FAILURE;
		public static readonly string FTS_INVALID_CONFIG_FTS_SERVER_DO_NOT_MATCH;
		public static readonly string FTS_INVALID_CONFIG_SINGLE_FTS_SERVER;
		public static readonly string HELP_ABOUT_ACTION;
		public static readonly string HELP_DIRECTORY_NOT_FOUND_ERROR_MSG;
		public static readonly string HELP_DOWNLOAD_UPDATE_ACTION;
		public static readonly string HELP_FILE_NOT_FOUND_ERROR_MSG;
		/// <summary>
		/// HELP_MENU, like PROJECT_MENU, TOOLS_MENU, VIEW_MENU and WINDOW_MENU further down, ends
		/// in MENU with no ACTION suffix, while many others end in MENU_ACTION. The suffix is only
		/// part of the identifier, and the class attaches no behaviour to it.
		/// </summary>
		public static readonly string HELP_MENU;
		public static readonly string HELP_TOPICS_ACTION;
		public static readonly string HISTORY_CHECK_OUT_TITLE;
		public static readonly string HISTORY_COMPONENT_CHANGE_PACKAGE_SELECT_MENU_ACTION;
		public static readonly string HISTORY_COMPONENT_CHECK_OUT_MENU_ACTION;
		public static readonly string HISTORY_COMPONENT_CHECK_OUT_TO_MENU_ACTION;
		public static readonly string HISTORY_COMPONENT_COMPARE_CONTENTS_MENU_ACTION;
		public static readonly string HISTORY_COMPONENT_COMPARE_PROPERTIES_MENU_ACTION;
		public static readonly string HISTORY_COMPONENT_EDIT_COMMENT_MENU_ACTION;
		public static readonly string HISTORY_COMPONENT_OPEN_REVISION_CONTENT_MENU_ACTION;
		public static readonly string HISTORY_COMPONENT_PROCESS_ITEM_SELECT_MENU_ACTION;
		public static readonly string HISTORY_COMPONENT_PROPERTIES_MENU_ACTION;
		public static readonly string HISTORY_COMPONENT_REFERENCES_MENU_ACTION;
		public static readonly string HISTORY_COMPONENT_ROLLBACK_REVISION_MENU_ACTION;
		public static readonly string HISTORY_COMPONENT_VIEW_REVISION_CONTENT_MENU_ACTION;
		public static readonly string INFO_STREAM_CREATE_TRACE_MSG;
		public static readonly string ITEM_ACTIONS_ADD_WORK_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_ADD_WORK_TOOLBAR_ACTION;
		public static readonly string ITEM_ACTIONS_ADVANCED_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_ATTACH_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_BEHAVIOR_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_BULK_UPDATE_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_BY_LABEL_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_BY_QUERY_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_CANCEL_LINK_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_CHARTS_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_CLEAR_ACTIVE_PROCESS_ITEM_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_COLLAPSE_ALL_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_COMPARE_PROPERTIES_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_COMPARE_PROPERTIES_TOOLBAR_ACTION;
		public static readonly string ITEM_ACTIONS_COMPLETE_LINK_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_CORRELATION_CHART_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_CREATE_LINK_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_CUSTOMIZE_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_DELETE_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_DETACH_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_DISTRIBUTION_CHART_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_EXPAND_ALL_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_EXPORT_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_FILTERS_MENU_ACTION;
		/// <summary>
		/// ITEM_ACTIONS_FIND_MENU and ITEM_ACTIONS_FIND_MENU_ACTION on the next line differ only by
		/// suffix. Both are strings, so choosing the shorter one where the longer was meant
		/// compiles without any warning, and the mix-up appears only in the resulting text.
		/// </summary>
		public static readonly string ITEM_ACTIONS_FIND_MENU;
		public static readonly string ITEM_ACTIONS_FIND_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_FIND_NEXT_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_FIND_PREVIOUS_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_FLAG_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_ITEM_ACCESS_RIGHTS_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_ITEM_LOCKED_ERROR_MSG;
		public static readonly string ITEM_ACTIONS_LABELS_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_LINKED_FILES_ADD_SELECTION_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_LINKED_FILES_CHECKIN_ALL_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_LINKED_FILES_CHECKOUT_ALL_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_LINKED_FILES_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_LINKED_FILES_SELECT_ALL_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_LINKS_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_LOCK_TOOLBAR_ACTION;
		public static readonly string ITEM_ACTIONS_MARK_AS_READ_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_MARK_AS_UNREAD_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_MARK_THREAD_AS_READ_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_MARK_THREAD_AS_UNREAD_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_NEW_CHILD_ITEM_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_NEW_CHILD_REQUIREMENT_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_NEW_LABEL_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_NEW_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_NEW_SUBTASK_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_NEW_TOOLBAR_ACTION;
		public static readonly string ITEM_ACTIONS_OPEN_PARENT_FOLDER_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_PROPERTIES_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_PROPERTIES_TOOLBAR_ACTION;
		public static readonly string ITEM_ACTIONS_REMOVE_FLAG_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_REPORTS_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_RESPOND_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_RESTARTVCM_TOOLBAR_ACTION;
		public static readonly string ITEM_ACTIONS_ROLLBACK_TOOLBAR_ACTION;
		public static readonly string ITEM_ACTIONS_SAVE_SHORTCUT_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_SELECT_ALL_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_SELECT_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_SEND_TO_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_SEND_VIA_MAIL_TOOLBAR_ACTION;
		public static readonly string ITEM_ACTIONS_SET_ACTIVE_PROCESS_ITEM_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_SET_ACTIVE_PROCESS_ITEM_TOOLBAR_ACTION;
		public static readonly string ITEM_ACTIONS_SIMPLE_CHART_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_STARTVCM_RO_TOOLBAR_ACTION;
		public static readonly string ITEM_ACTIONS_STARTVCM_TOOLBAR_ACTION;
		public static readonly string ITEM_ACTIONS_TIME_SERIES_CHART_MENU_ACTION;
		public static readonly string ITEM_ACTIONS_UNLOCK_TOOLBAR_ACTION;
		public static readonly string ITEM_ACTIONS_VCM_COMMIT_CHANGES_ACTION;
		public static readonly string ITEM_ACTIONS_VCM_COMPARE_PERSPECTIVE_ACTION;
		public static readonly string ITEM_ACTIONS_VCM_MERGE_PERSPECTIVE_ACTION;
		public static readonly string ITEM_ACTIONS_VCM_NEXT_CHANGED_ACTION;
		public static readonly string ITEM_ACTIONS_VCM_NEXT_LOCKED_ACTION;
		public static readonly string ITEM_ACTIONS_VCM_NEXT_UNRESOLVED_ACTION;
		public static readonly string ITEM_ACTIONS_VCM_PREVIOUS_CHANGED_ACTION;
		public static readonly string ITEM_ACTIONS_VCM_PREVIOUS_LOCKED_ACTION;
		public static readonly string ITEM_ACTIONS_VCM_PREVIOUS_UNRESOLVED_ACTION;
		public static readonly string ITEM_ACTIONS_VCM_SAVE_SESSION_ACTION;
		public static readonly string ITEM_ACTIONS_VCM_TEST_PERSPECTIVE_ACTION;
		public static readonly string ITEM_BEHAVIOR_TITLE;
		public static readonly string ITEM_CANNOT_BE_FOUND;
		public static readonly string ITEM_CHART_OP_CHART_NAME;
		public static readonly string ITEM_LABEL_TREE_ATTACH_MENU_ACTION;
		public static readonly string ITEM_LABEL_TREE_CHECKOUT_ACTION;
		public static readonly string ITEM_LABEL_TREE_CHECKOUT_TO_ACTION;
		public static readonly string ITEM_LABEL_TREE_COLLAPSE_ALL_MENU_ACTION;
		public static readonly string ITEM_LABEL_TREE_COMPARE_CONTENTS_MENU_ACTION;
		public static readonly string ITEM_LABEL_TREE_DETACH_MENU_ACTION;
		public static readonly string ITEM_LABEL_TREE_EDIT_COMMENT_MENU_ACTION;
		public static readonly string ITEM_LABEL_TREE_EXPAND_ALL_MENU_ACTION;
		public static readonly string ITEM_LABEL_TREE_OPEN_REVISION_CONTENT_MENU_ACTION;
		public static readonly string ITEM_LABEL_TREE_PROPERTIES_MENU_ACTION;
		public static readonly string ITEM_LABEL_TREE_REFERENCES_MENU_ACTION;
		public static readonly string ITEM_LABEL_TREE_VIEW_REVISION_CONTENT_MENU_ACTION;
		public static readonly string ITEM_LIST_COMPONENT_ALL_DESCENDANTS_CHECKBOX_MENU_ACTION;
		public static readonly string ITEM_LIST_COMPONENT_FILTERS_MENU_ACTION;
		public static readonly string ITEM_LIST_COMPONENT_QUERIES_MENU_ACTION;
		public static readonly string ITEM_LIST_COMPONENT_RESET_CURRENT_SETTINGS_MENU_ACTION;
		public static readonly string ITEM_LIST_COMPONENT_SAVE_CURRENT_SETTINGS_MENU_ACTION;
		public static readonly string ITEM_LIST_COMPONENT_SHOW_EMBEDDED_EDITOR_CHECKBOX_MENU_ACTION;
		public static readonly string ITEM_LIST_COMPONENT_SHOW_FIELDS_MENU_ACTION;
		public static readonly string ITEM_LIST_COMPONENT_SORT_AND_GROUP_MENU_ACTION;
		public static readonly string ITEM_LIST_COMPONENT_USE_EMBEDDED_EDITOR_CHECKBOX_MENU_ACTION;
		/// <summary>
		/// ITEM_MOVE_CONFIRM_MSG and ITEM_MOVE_MENU_ACTION form a pair by name only, as do
		/// ITEM_SHARE_CONFIRM_MSG and ITEM_SHARE_MENU_ACTION below. The class does not tie one
		/// member of a pair to the other, so a value set for the confirm field says nothing about
		/// the menu field.
		/// </summary>
		public static readonly string ITEM_MOVE_CONFIRM_MSG;
		public static readonly string ITEM_MOVE_MENU_ACTION;
		public static readonly string ITEM_PROPERTIES_MENU_ACTION;
		public static readonly string ITEM_SELECT_PARENT_FOLDER_MENU_ACTION;
		public static readonly string ITEM_SELECTION_MISSING_WARNING_MSG;
		public static readonly string ITEM_SHARE_CONFIRM_MSG;
		public static readonly string ITEM_SHARE_MENU_ACTION;
		public static readonly string LABEL_READ_ONLY_TITLE;
		public static readonly string LAYOUT_VERTICAL_ACTION;
		public static readonly string LINK_FILE_ATTACH_LABEL_MENU_ACTION;
		public static readonly string LINK_FILE_CHECK_IN_MENU_ACTION;
		public static readonly string LINK_FILE_CHECK_OUT_MENU_ACTION;
		public static readonly string LINK_FILE_DETACH_LABEL_MENU_ACTION;
		public static readonly string LINK_FILE_DIFF_LOCAL_MENU_ACTION;
		public static readonly string LINK_FILE_DIFF_MENU_ACTION;
		public static readonly string LINK_PROPERTIES_MENU_ACTION;
		public static readonly string LINK_SELECT_ITEM_MENU_ACTION;
		public static readonly string LINK_VCM_MENU_ACTION;
		public static readonly string LINK_VIEW_SELECTED_LINKS_ITEM_MENU_ACTION;
		public static readonly string LINKED_FILE_MENU;
		public static readonly string LIST_DISPLAY_TOGGLE_BUTTON_ACTION;
		public static readonly string LOCK_SKIPPED_MESSAGE;
		public static readonly string LOG_OFF_SERVER_CONFIRM_MSG;
		/// <summary>
		/// MAKE_CURRENT_OPERATION has no tie to FILE_MAKE_CURRENT_MENU_ACTION earlier, despite the
		/// shared words. Like UPDATE_STATUS_OPERATION further down, it ends in OPERATION rather
		/// than OPERATION_NAME, unlike ADD_FILE_OPERATION_NAME and its kind, so a search on the
		/// longer suffix skips both.
		/// </summary>
		public static readonly string MAKE_CURRENT_OPERATION;
		public static readonly string MERGE_ACTIONS_DISABLED_MSG;
		public static readonly string MERGE_ENCODING_REVISION_LABEL;
		public static readonly string MERGE_ENCODING_SELECT_TITLE;
		public static readonly string MOVE_ITEM_OPERATION_NAME;
		public static readonly string NEW_PROJECT_ACTION;
		public static readonly string NO_ACCESS_RIGHTS_ERROR_MSG;
		public static readonly string NO_LINKED_FILES_FROM_VIEW_WARNING;
		public static readonly string OPEN_AGILE_ACTION;
		public static readonly string OPEN_DELETED_URL;
		public static readonly string OPEN_EDIT_CANNOT_EXECUTE_EDITOR_ERROR_MSG;
		public static readonly string OPEN_INSTALLER_LOCATION_QUESTION;
		public static readonly string OPEN_LOCATION_ERROR;
		public static readonly string OPEN_MOVED_URL;
		public static readonly string OPEN_PROJECT_ACTION;
		public static readonly string OPEN_URL_ACTION;
		public static readonly string OPEN_URL_TITLE;
		public static readonly string OPENING_PROJECT;
		public static readonly string OPENING_SERVER_CONNECTION;
		public static readonly string OPENING_SESSION_FOR_LOCKS;
		public static readonly string OPERATION_CANCELED_INFO_MSG;
		public static readonly string PIN_LINK_MENU_ACTION;
		public static readonly string PROBLEM_RESOLVING_DELETED_URL;
		public static readonly string PROBLEM_RESOLVING_URL;
		public static readonly string PROCESS_ITEM_CURRENT_VIEW;
		public static readonly string PROJECT_ACCESS_RIGHTS_ACTION;
		public static readonly string PROJECT_CLOSE_ACTION;
		public static readonly string PROJECT_CONNECTION_PROPERTIES_MENU_ACTION;
		public static readonly string PROJECT_DELETE_ACTION;
		public static readonly string PROJECT_EXIT_ACTION;
		/// <summary>
		/// PROJECT_ITEM_NAME and PROJECT_ITEM_NAME_TITLE_CASE are separate fields, not one value
		/// plus a casing transform. Nothing here derives the second from the first, so each gets
		/// its value independently, and the two can differ in wording as well as case.
		/// </summary>
		public static readonly string PROJECT_ITEM_NAME;
		public static readonly string PROJECT_ITEM_NAME_TITLE_CASE;
		public static readonly string PROJECT_LOG_OFF_ACTION;
		public static readonly string PROJECT_MENU;
		public static readonly string PROJECT_NEW_ACTION;
		public static readonly string PROJECT_OPEN_ACTION;
		public static readonly string PROJECT_OPEN_SHORTCUT_ACTION;
		public static readonly string PROJECT_PROPERTIES_ACTION;
		public static readonly string PROJECT_PROPERTIES_TITLE;
		public static readonly string PROJECT_RECENT_PROJECT_MENU;
		public static readonly string PROJECT_SAVE_SHORTCUT_AS_ACTION;
		public static readonly string PROMOTION_DIALOG_TITLE;
		public static readonly string QUERIES_DIALOG_TITLE;
		public static readonly string REFERENCES_EDIT_ITEM_ACTION;
		public static readonly string REFERENCES_SELECT_ITEM_ACTION;
		public static readonly string REFERENCES_TITLE;
		public static readonly string REMOVE_RECENT_PROJECT;
		public static readonly string RESET_FILTER_CONFIRM_MSG;
		public static readonly string REVERSE_MERGE_SUCCEEDED;
		public static readonly string REVERSE_MERGE_UNSUCCESSFUL;
		public static readonly string ROOT_FOLDER_CANT_BE_DELETED_ERROR_MSG;
		public static readonly string RUN_INSTALLER_ERROR;
		public static readonly string RUN_INSTALLER_QUESTION;
		public static readonly string SAVE_ACTION;
		public static readonly string SAVE_CHART_AS_BUTTON_ACTION;
		public static readonly string SAVE_NO_DIFFERENCES;
		public static readonly string SEARCH_CURRENT_SERVER_TEXT;
		public static readonly string SEARCH_STRING_NOT_FOUND_MESSAGE;
		public static readonly string SELECT_A_VIEW_CONFIGURATION_TITLE;
		public static readonly string SELECTED_LINKS_NOT_FILES_FROM_VIEW_WARNING;
		public static readonly string SEND_MAIL_DIALOG_TITLE;
		public static readonly string SET_MY_LOCK_STATUS_OPERATION_NAME;
		public static readonly string SHARE_ITEM_OPERATION_NAME;
		public static readonly string SHORTCUT_PARSE_BAD_FILE_ERROR_MSG;
		public static readonly string SHOW_FIELDS_DIALOG_TITLE;
		public static readonly string SHOW_HORIZONTAL_LINES_BUTTON_ACTION;
		public static readonly string SHOW_LEGEND_BUTTON_ACTION;
		public static readonly string SHOW_VERTICAL_LINES_BUTTON_ACTION;
		public static readonly string SIMPLE_CHART_TITLE;
		public static readonly string SKIP_A_REVISION;
		/// <summary>
		/// Declaration order is not strictly alphabetical here, as the TORMELIN_ fields precede
		/// TABLE_ and TIME_. Static field initializers run in textual order, so order could matter
		/// only if one initializer read another field. With no initializers at all, position
		/// changes no value, and a new field can go anywhere.
		/// </summary>
		public static readonly string TORMELIN_CHECKOUT_SUBTITLE;
		public static readonly string TORMELIN_LOG_MENU_ACTION;
		public static readonly string TORMELIN_LOG_VIEWER_TITLE;
		public static readonly string TABLE_VIEW_BUTTON_ACTION;
		public static readonly string TIME_SERIES_CHART_TITLE;
		public static readonly string TITLE_MY_ACCOUNT;
		public static readonly string TO_SOURCE_AND_TARGET_ITEMS_AT_TIP_MENU_ACTION;
		public static readonly string TO_SOURCE_AND_TARGET_ITEMS_MENU_ACTION;
		public static readonly string TO_SOURCE_ITEM_AT_TIP_MENU_ACTION;
		public static readonly string TO_SOURCE_ITEM_MENU_ACTION;
		public static readonly string TO_TARGET_ITEMS_AT_TIP_MENU_ACTION;
		public static readonly string TO_TARGET_ITEMS_MENU_ACTION;
		public static readonly string TOGGLE_3D_VIEW_BUTTON_ACTION;
		public static readonly string TOOLS_CONVERT_TO_NATIVE_ACTION;
		public static readonly string TOOLS_MENU;
		public static readonly string TOOLS_MY_ACCOUNT_ACTION;
		public static readonly string TOOLS_PERSONAL_OPTIONS_ACTION;
		public static readonly string TOOLS_SERVER_ADMIN_ACTION;
		public static readonly string TRACE_COPY_ACTION;
		public static readonly string TRACE_PASTE_ACTION;
		public static readonly string TREE_DISPLAY_TOGGLE_BUTTON_ACTION;
		public static readonly string UNLICENSED_SERVER;
		public static readonly string UPDATE_STATUS_OPERATION;
		public static readonly string UPDATE_STATUS_SKIPPED_MSG;
		public static readonly string USE_DIALOG_OR_EMBEDDED_EDITOR_TOGGLE_BUTTON_ACTION;
		/// <summary>
		/// The VCM_ fields from here through VCM_UNRESOLVED_CHANGES are independent of the
		/// ITEM_ACTIONS_VCM_ fields declared earlier. For instance, VCM_ITEM_NEXT_CHANGED and
		/// ITEM_ACTIONS_VCM_NEXT_CHANGED_ACTION share words but have no link in this class, and
		/// either can be read without the other.
		/// </summary>
		public static readonly string VCM_CLOSE_CANCELLED;
		public static readonly string VCM_CLOSE_SAVE_CHANGES_MSG;
		public static readonly string VCM_DELETE_SESSION_CP_MSG;
		public static readonly string VCM_DELETE_SESSION_FILE_MSG;
		public static readonly string VCM_DELETE_SESSION_MSG;
		public static readonly string VCM_DELETE_VIEW_AND_SESSION;
		public static readonly string VCM_ITEM_COMPARE_NO_DIFF;
		public static readonly string VCM_ITEM_COMPARE_PROPERTIES;
		public static readonly string VCM_ITEM_MENU;
		public static readonly string VCM_ITEM_MERGE_CONTENT;
		public static readonly string VCM_ITEM_NEXT_CHANGED;
		public static readonly string VCM_ITEM_NEXT_LOCKED;
		public static readonly string VCM_ITEM_NEXT_UNRESOLVED;
		public static readonly string VCM_ITEM_PREVIOUS_CHANGED;
		public static readonly string VCM_ITEM_PREVIOUS_LOCKED;
		public static readonly string VCM_ITEM_PREVIOUS_UNRESOLVED;
		public static readonly string VCM_ITEM_PROPERTIES;
		public static readonly string VCM_ITEM_SKIP_REVISION_CONTENT;
		public static readonly string VCM_MERGE_ACTION_SKIPPED_MESSAGE;
		public static readonly string VCM_REMOVING_LOCKS_MSG;
		public static readonly string VCM_RETAIN_LOCKS_MSG;
		public static readonly string VCM_ROLLBACK_COMMIT_TITLE;
		/// <summary>
		/// VCM_SAVE, VCM_SESSION_SAVE, VCM_SESSION_SAVE_AS and ITEM_ACTIONS_VCM_SAVE_SESSION_ACTION
		/// are four separate identifiers. Code that must update every save-related field has to
		/// name each one, since the class offers no way to enumerate them other than reflection
		/// over its public static fields.
		/// </summary>
		public static readonly string VCM_SAVE;
		public static readonly string VCM_SESSION_CLOSE;
		public static readonly string VCM_SESSION_COMMIT;
		public static readonly string VCM_SESSION_COMMIT_CHANGES;
		public static readonly string VCM_SESSION_COMPARE;
		public static readonly string VCM_SESSION_CP_COPY_URL;
		public static readonly string VCM_SESSION_CP_SELECT;
		public static readonly string VCM_SESSION_DELETE;
		public static readonly string VCM_SESSION_DETAILED_DIFFERENCES;
		public static readonly string VCM_SESSION_DIFFERENCES;
		public static readonly string VCM_SESSION_EXPORT;
		public static readonly string VCM_SESSION_MENU;
		public static readonly string VCM_SESSION_MERGE;
		public static readonly string VCM_SESSION_PROPERTIES;
		public static readonly string VCM_SESSION_REPORTS;
		public static readonly string VCM_SESSION_RESTART;
		public static readonly string VCM_SESSION_SAVE;
		public static readonly string VCM_SESSION_SAVE_AS;
		public static readonly string VCM_SESSION_SUMMARY;
		public static readonly string VCM_SESSION_TEST;
		public static readonly string VCM_SESSION_UPDATE;
		public static readonly string VCM_SESSION_WORKING_FOLDER;
		public static readonly string VCM_SESSION_WORKING_FOLDER_TITLE;
		public static readonly string VCM_SET_MERGE_ACTION;
		public static readonly string VCM_UNRESOLVED_CHANGES;
		/// <summary>
		/// VERSION_NOT_FOUND_MSG stands apart from FILE_METHOD_FILE_VERSION_NOT_FOUND_WARNING_MSG
		/// declared earlier. The two names overlap in wording but are separate fields, so reading
		/// one never yields the other's value.
		/// </summary>
		public static readonly string VERSION_NOT_FOUND_MSG;
		public static readonly string VIEW_ACCESS_RIGHTS_ACTION;
		public static readonly string VIEW_CANNOT_BE_DELETED_HAS_CHILD_VIEWS_WARNING_MSG;
		public static readonly string VIEW_COMPARE_MERGE_ACTION;
		public static readonly string VIEW_COMPARE_MERGE_ACTIVE_PI_ACTION;
		public static readonly string VIEW_COMPARE_MERGE_ITEMS_ACTION;
		public static readonly string VIEW_DELETE_ACTION;
		/// <summary>
		/// nameof(ResIDs.VIEW_ITEM_NAME) gives the identifier text VIEW_ITEM_NAME at compile time,
		/// whatever the field holds, so a caller that needs a name-based key can get one without
		/// reflection. VIEW_ITEM_NAME_TITLE_CASE on the next line is a separate field with its own
		/// value.
		/// </summary>
		public static readonly string VIEW_ITEM_NAME;
		public static readonly string VIEW_ITEM_NAME_TITLE_CASE;
		public static readonly string VIEW_LABELS_ACTION;
		public static readonly string VIEW_LABELS_DIALOG_TITLE;
		public static readonly string VIEW_MANAGER_ACTION;
		public static readonly string VIEW_MENU;
		public static readonly string VIEW_NEW_ACTION;
		public static readonly string VIEW_PROMOTION_ACTION;
		public static readonly string VIEW_PROPERTIES_ACTION;
		public static readonly string VIEW_PROPERTIES_TITLE;
		public static readonly string VIEW_SELECT_CONFIGURATION_ACTION;
		public static readonly string VIEW_SELECT_VIEW_ACTION;
		public static readonly string VISUAL_MERGE_TITLE;
		public static readonly string WINDOW_ARRANGE_ICONS_ACTION;
		public static readonly string WINDOW_CASCADE_ACTION;
		public static readonly string WINDOW_COMPONENT_REFRESH_ACTION;
		public static readonly string WINDOW_COMPONENT_REFRESH_COLLAPSE_ACTION;
		public static readonly string WINDOW_FOREIGN_REFRESH_ACTION;
		public static readonly string WINDOW_MENU;
		public static readonly string WINDOW_MENU_DISPLAY_ADVANCED_ACTION;
		public static readonly string WINDOW_REFRESH_ACTION;
		public static readonly string WINDOW_TILE_HORIZONTALLY_ACTION;
		public static readonly string WINDOW_TILE_VERTICALLY_ACTION;
		public static readonly string WORKING_FOLDER_EXISTS_ERROR_MSG;
		/// <summary>
		/// The last field declared. The class has no static constructor and no field initializer,
		/// so its type initialization runs no code of its own, and first access to this or any
		/// other field here cannot raise a TypeInitializationException from this class.
		/// </summary>
		public static readonly string WORKING_FOLDER_TOO_LONG_ERROR_MSG;

		/// <summary>
		/// Empty public constructor. It touches none of the static fields, so creating an instance
		/// neither sets nor changes any value. A serializer that writes instance members, such as
		/// XmlSerializer, finds nothing to write for the object.
		/// </summary>
		public ResIDs()
		{
		}
	}
}
