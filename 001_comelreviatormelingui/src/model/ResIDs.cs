/*
 * Declares a flat set of shared, read-only string fields that other code reads by static
 * reference, such as ResIDs.CANCEL, without creating an instance. All of the class's data lives in
 * these static readonly fields, so an instance holds nothing of its own, and two instances differ
 * only by identity. No method reads or writes any of the fields, and the fields do not depend on
 * one another, so nothing requires them to be used in a particular order. The class also overrides
 * ToString and declares a public MemberwiseClone, and both route through the ObjectImpl helper
 * before or instead of the standard Object behaviour.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
namespace com.elrevia.tormelin.gui.model
{
    /// <summary>
    /// Non-static, non-sealed class with a public constructor, so it can be instantiated and
    /// subclassed even though every field it declares is static.
    /// </summary>
    public class ResIDs
    {
        /// <summary>
        /// Parameterless constructor that only chains to the Object constructor. Because every
        /// field is static, building an instance neither sets nor changes any field, and reading a
        /// field never needs an instance.
        /// </summary>
        public ResIDs():
                base()
        {
        }
        /// <summary>
        /// Each field from here on is static readonly: it belongs to the type, and C# allows it to
        /// be assigned only in a field initializer or in a static constructor of ResIDs. Other
        /// classes can read it, but assigning it elsewhere fails to compile. Unlike a const, a
        /// static readonly field is read at run time rather than copied into callers, so callers
        /// see whatever value the type holds when they run.
        /// </summary>
        public static readonly string ACCESS_RIGHTS_DELETED;

        public static readonly string ACCESS_RIGHTS_DLG_DENIED_ONLY_CONFIRM_MSG;

        /// <summary>
        /// Fields sharing the ACCESS_RIGHTS_MODEL_ prefix differ only by their suffix, for example
        /// _PERMISSION_ACTION against _GROUP_NAME or _DISPLAY_NAME. Each one is an independent
        /// member, so renaming or removing one affects only the code that names that exact field.
        /// </summary>
        public static readonly string ACCESS_RIGHTS_MODEL_ADD_FILE_TO_FOLDER_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_ADJUST_REVISION_LABELS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_ADJUST_VIEW_LABELS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_ADMIN_USER_ACCOUNTS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_ADMINISTER_COMPONENT_RIGHTS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_ADMINISTER_SERVER_REMOTELY_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_BREAK_EXCLUSIVE_LOCK_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CHANGE_BEHAVIOR_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CHANGE_FOLDER_BEHAVIOR_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CHANGE_ITEM_SECURITY_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CHANGE_OBJECT_SECURITY_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CHANGE_SECURITY_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CHANGE_SERVER_SECURITY_SETTINGS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CHANGE_USER_OPERATION_TIME_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CHECK_IN_FILE_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CHECK_OUT_FILE_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CHILD_FOLDERS_DISPLAY_NAME;

        public static readonly string ACCESS_RIGHTS_MODEL_COMPONENT_DISPLAY_NAME;

        public static readonly string ACCESS_RIGHTS_MODEL_COMPONENT_OPERATIONS_GROUP_NAME;

        public static readonly string ACCESS_RIGHTS_MODEL_CREATE_CP_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CREATE_FOLDERS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CREATE_IN_FOLDER_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CREATE_LINKS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CREATE_NEW_USERS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CREATE_PROJECTS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CREATE_PUBLIC_FILTER_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CREATE_PUBLIC_PROJECT_FILTERS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CREATE_PUBLIC_PROJECT_QUERIES_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CREATE_PUBLIC_QUERIES_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CREATE_REVISION_LABELS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CREATE_TRACE_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CREATE_VIEW_LABELS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CREATE_VIEWS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_CUSTOMIZATIONS_GROUP_NAME;

        public static readonly string ACCESS_RIGHTS_MODEL_DEFINE_PROMOTION_MODEL_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_DELETE_FROM_PARENT_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_DELETE_FROM_VIEW_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_DELETE_LINKS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_DELETE_OBJECT_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_DELETE_REVISION_LABELS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_DELETE_VIEW_LABELS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_DETACH_FROM_REVISION_LABELS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_DETACH_VIEW_LABELS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_FILE_SPECIFIC_RIGHTS_GROUP;

        public static readonly string ACCESS_RIGHTS_MODEL_FILTER_DISPLAY_NAME;

        public static readonly string ACCESS_RIGHTS_MODEL_FILTER_OPERATIONS_GROUP;

        public static readonly string ACCESS_RIGHTS_MODEL_GENERIC_CP_RIGHTS_GROUP;

        public static readonly string ACCESS_RIGHTS_MODEL_GENERIC_ITEM_CONTAINER_GROUP;

        public static readonly string ACCESS_RIGHTS_MODEL_GENERIC_ITEM_RIGHTS_GROUP;

        public static readonly string ACCESS_RIGHTS_MODEL_GENERIC_OBJECT_CONTAINER_GROUP_NAME;

        public static readonly string ACCESS_RIGHTS_MODEL_GENERIC_OBJECT_GROUP_NAME;

        public static readonly string ACCESS_RIGHTS_MODEL_GENERIC_TRACE_RIGHTS_GROUP;

        public static readonly string ACCESS_RIGHTS_MODEL_LABEL_RIGHTS_GROUP;

        public static readonly string ACCESS_RIGHTS_MODEL_LINK_RIGHTS_GROUP;

        public static readonly string ACCESS_RIGHTS_MODEL_MODIFY_DATABASE_SCHEMA_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_MODIFY_LABEL_ASSIGNMENT_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_MODIFY_LINKS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_MODIFY_OBJECT_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_MODIFY_REVISION_LABELS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_MODIFY_SYSTEM_CONFIG_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_MODIFY_SYSTEM_POLICY_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_MODIFY_VIEW_LABELS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_MOVE_FOLDER_OUT_OF_FOLDER_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_MOVE_OUT_OF_FOLDER_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_OVERRIDE_DEFAULT_TYPES_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_PERFORM_MAINTENANCE_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_PROJECT_OPERATIONS_GROUP_NAME;

        public static readonly string ACCESS_RIGHTS_MODEL_PROMOTION_STATE_GROUP_NAME;

        public static readonly string ACCESS_RIGHTS_MODEL_QUERY_DISPLAY_NAME;

        public static readonly string ACCESS_RIGHTS_MODEL_REPLICATION_SUPPORT_GROUP_NAME;

        public static readonly string ACCESS_RIGHTS_MODEL_SEE_CP_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_SEE_HISTORY_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_SEE_ITEM_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_SEE_LINKS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_SEE_OBJECT_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_SEE_TRACE_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_SERVER_DISPLAY_NAME;

        public static readonly string ACCESS_RIGHTS_MODEL_SERVER_OPERATIONS_GROUP_NAME;

        public static readonly string ACCESS_RIGHTS_MODEL_SET_EXCLUSIVE_LOCKS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_SHARE_FOLDER_OUT_OF_FOLDER_PERMISSION_ACTION;

        /// <summary>
        /// SHARE_MOVE_FOLDER_OUT_OF_FOLDER and SHARE_FOLDER_OUT_OF_FOLDER, like the MOVE_ and
        /// SHARE_ pairs around them, are separate fields with separate values. A reference to one
        /// never reads another, even where the names overlap.
        /// </summary>
        public static readonly string ACCESS_RIGHTS_MODEL_SHARE_MOVE_FOLDER_OUT_OF_FOLDER_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_SHARE_MOVE_OUT_OF_FOLDER_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_SHARE_OUT_OF_FOLDER_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_STARDISK_OPERATIONS_GROUP_NAME;

        public static readonly string ACCESS_RIGHTS_MODEL_THIS_FOLDER_DISPLAY_NAME;

        public static readonly string ACCESS_RIGHTS_MODEL_VIEW_SECURITY_LOG_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_VIEW_SERVER_LOG_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_VIEW_SPECIFIC_GROUP_NAME;

        public static readonly string ACCESS_RIGHTS_MODEL_VIEW_STATISTICS_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_VIEW_SYSTEM_CONFIGURATION_PERMISSION_ACTION;

        public static readonly string ACCESS_RIGHTS_MODEL_VIEW_SYSTEM_POLICY_PERMISSION_ACTION;

        /// <summary>
        /// The ACL_ fields that follow are separate members from the ACCESS_RIGHTS_ fields above.
        /// Nothing links the two groups except the naming, so changing a value in one group leaves
        /// the other as it is.
        /// </summary>
        public static readonly string ACL_ACCESS_COLUMN_NAME;

        public static readonly string ACL_DENIED_VALUE;

        public static readonly string ACL_GRANTED_VALUE;

        public static readonly string ACL_NAME_COLUMN_NAME;

        public static readonly string ACLMODEL_UNKNOWN_ID;

        public static readonly string ALL_ITEMS_CONTEXT_LABEL;

        public static readonly string ALT_EDITOR_TABLE_PATH_COL_NAME;

        public static readonly string ALT_EDITOR_TABLE_TYPE_COL_NAME;

        public static readonly string APE_MISSING_INI_EXCEPTION;

        public static readonly string APE_MISSING_SDK_EXCEPTION;

        public static readonly string AUDIT_TAB_NAME;

        public static readonly string BOOLEAN_ENUM_ERROR_MSG;

        public static readonly string CANCEL;

        public static readonly string CANNOT_MOVE_SHARE_FILES_WARNING_MSG;

        public static readonly string CANNOT_MOVE_SHARE_TASK_WARNING_MSG;

        public static readonly string CANT_DELETE_QUERY_WARNING_MSG;

        public static readonly string CHANGE_REQUEST_TAB_NAME;

        public static readonly string CHANGE_SERVER_PASSWORD_TITLE;

        public static readonly string CHANGE_VIEWER_ACTION_COLUMN_NAME;

        public static readonly string CHANGE_VIEWER_CHANGE_TYPE_COLUMN_NAME;

        public static readonly string CHANGE_VIEWER_ENABLED_COLUMN_NAME;

        public static readonly string CHANGE_VIEWER_NO_COLUMN_VALUE;

        public static readonly string CHANGE_VIEWER_SOURCE_DESCRIPTION_COLUMN_NAME;

        public static readonly string CHANGE_VIEWER_SOURCE_FOLDER_PATH_COLUMN_NAME;

        public static readonly string CHANGE_VIEWER_SOURCE_REVISION_COLUMN_NAME;

        public static readonly string CHANGE_VIEWER_TARGET_DESCRIPTION_COLUMN_NAME;

        /// <summary>
        /// This identifier is spelled with two underscores before COLUMN_NAME, unlike the
        /// neighbouring CHANGE_VIEWER_ fields. Any reference must use that exact spelling or it
        /// will not compile.
        /// </summary>
        public static readonly string CHANGE_VIEWER_TARGET_FOLDER_PATH__COLUMN_NAME;

        public static readonly string CHANGE_VIEWER_TARGET_ITEM_COMMENT_COLUMN_NAME;

        public static readonly string CHANGE_VIEWER_TARGET_REVISION_COLUMN_NAME;

        public static readonly string CHANGE_VIEWER_YES_COLUMN_VALUE;

        public static readonly string CHART_MODEL_STATUS;

        public static readonly string CHECKIN_CONTEXT_TEMPORARY_FILTER;

        public static readonly string COMMENT_COLUMN_NAME;

        public static readonly string COMPONENT_ACCESS_RIGHTS_TITLE;

        public static readonly string CONCEPT_TAB_NAME;

        public static readonly string CONSTRAINT_TYPE_COLUMN_NAME;

        public static readonly string CREATE_EXTERNAL_LINK_FORMAT;

        public static readonly string CREATE_FOLDER_CONFIRM_MSG;

        public static readonly string CREATE_LINK_FORMAT;

        public static readonly string CURRENT_PROMOTION_STATE;

        public static readonly string CURRENT_STATUS_COLUMN_NAME;

        public static readonly string DATE_COLUMN_NAME;

        public static readonly string DEFAULT_LOCALE;

        public static readonly string DEFAULT_SELECTION_ERROR_MSG;

        public static readonly string DEFAULT_TRANSLATION_COLUMN;

        public static readonly string DELETE_CHILD_REQUIREMENTS_MSG;

        public static readonly string DELETE_CHILDREN_MSG;

        public static readonly string DELETE_FILE_FAILED_MSG;

        public static readonly string DELETE_FILTER_CONFIRM_MESSAGE;

        public static readonly string DELETE_ITEM_DISPLAY_NAME_FORMAT;

        public static readonly string DELETE_ITEM_FORMAT_MESSAGE;

        public static readonly string DELETE_ITEM_TEXT_BOX_FORMAT_MESSAGE;

        public static readonly string DELETE_LOCAL_FILE_FORMAT_MESSAGE;

        public static readonly string DELETE_LOCAL_FOLDER_FORMAT_MESSAGE;

        public static readonly string DELETE_MODIFIED_FILE_FORMAT_MESSAGE;

        public static readonly string DELETE_QUERY_WARNING_MSG;

        public static readonly string DELETE_RESPONSES_MSG;

        public static readonly string DELETE_SUBTASKS_MSG;

        public static readonly string DELETE_WORKING_FILES_MENU_ACTION;

        public static readonly string DELETE_WORKING_FOLDERS_MENU_ACTION;

        public static readonly string DESCRIPTION_BLANK_ERROR_MSG;

        public static readonly string DETAILS_COMPONENT_PROPERTY_COLUMN;

        public static readonly string DETAILS_COMPONENT_VALUE_COLUMN;

        public static readonly string DISABLED_ENUM_DISPLAY;

        public static readonly string DUPLICATE_CODE_ERROR_MSG;

        public static readonly string DUPLICATE_NAME_ERROR_MSG;

        public static readonly string EMAIL_ITEMS_CHANGE_REQUEST_DISPLAY;

        public static readonly string EMAIL_ITEMS_EMBEDDED_INFO_DATA;

        public static readonly string EMAIL_ITEMS_EMBEDDED_INFO_SEPARATOR;

        public static readonly string EMAIL_ITEMS_FILE_DISPLAY;

        public static readonly string EMAIL_ITEMS_FULL_BODY;

        public static readonly string EMAIL_ITEMS_ITEM_DISPLAY;

        public static readonly string EMAIL_ITEMS_SEPARATOR;

        public static readonly string EMAIL_ITEMS_SUBJECT_PLURAL;

        public static readonly string EMAIL_ITEMS_SUBJECT_SINGULAR;

        public static readonly string EMAIL_ITEMS_SUBJECT_SUFFIX;

        public static readonly string EMAIL_ITEMS_TASK_DISPLAY;

        public static readonly string EMAIL_ITEMS_TOPIC_DISPLAY;

        public static readonly string EMAIL_ITEMS_WRITE_INFO;

        public static readonly string EMPTY_TRANSLATION_TEXT_ERR;

        public static readonly string ENUM_CODE_COLUMN_NAME;

        public static readonly string EOL_CR_NAME;

        public static readonly string EOL_CRLF_NAME;

        public static readonly string EOL_LF_NAME;

        public static readonly string ERROR_HANDLER_FILE_NOT_FOUND;

        public static readonly string ERROR_HANDLER_INTERNAL_ERROR;

        public static readonly string ERROR_HANDLER_INTERNAL_SERVER_ERROR;

        public static readonly string ERROR_HANDLER_IO_ERROR;

        public static readonly string ERROR_HANDLER_NETWORK_PROBLEM;

        public static readonly string ERROR_HANDLER_NO_ROUTE_TO_HOST;

        public static readonly string ERROR_HANDLER_UNABLE_TO_CONNECT;

        public static readonly string ERROR_HANDLER_UNKNOWN_HOST;

        public static readonly string EXPORT_DIALOG_DELIMITER_WARNING_MSG;

        public static readonly string EXTERNAL_LINK_TYPE_NAME;

        public static readonly string FEDERATED_SERVER_ENTRY_MISSING;

        public static readonly string FEDERATED_SERVER_FILE_READ_FAILED;

        public static readonly string FEDERATED_SERVER_LOGON_FAILED;

        public static readonly string FIELD_AND_DISPLAY_BLANK_ERROR_MSG;

        public static readonly string FIELD_EXISTS_ERROR_MSG;

        public static readonly string FILE_EOL_CHAR_UNDEFINED;

        public static readonly string FILE_STATUS_DELETED_LOCALLY;

        public static readonly string FILE_STATUS_DELETED_REMOTELY;

        public static readonly string FILE_STATUS_IGNORE;

        public static readonly string FILE_STATUS_MODIFIED_AND_DELETED_REMOTELY;

        public static readonly string FILE_TAB_NAME;

        public static readonly string FILTER_ACCESS_RIGHTS_DIALOG_TITLE;

        public static readonly string FILTER_EXISTS_WARNING_MESSAGE;

        public static readonly string FILTER_NAME_TEMPORARY;

        public static readonly string FOLDER_TAB_NAME;

        public static readonly string FOLDER_TREE_DUPLICATE_FOLDER_FOUND_ERROR_MSG;

        public static readonly string FOLDER_TREE_ITEM_LOWER_CASE;

        public static readonly string FOLDER_TREE_ITEMS_LOWER_CASE;

        public static readonly string FOLDER_TREE_MOVE_FILE_DIRECTORY_ERROR_MSG;

        public static readonly string FOLDER_TREE_MOVE_FOLDER_CONFIRM_MSG;

        public static readonly string FOLDER_TREE_MOVE_FOLDERS_CONFIRM_MSG;

        public static readonly string FOLDER_TREE_MOVE_ITEM_CONFIRM_MSG;

        public static readonly string FOLDER_TREE_MOVE_OVERWRITE_FILE_CONFIRM_MSG;

        public static readonly string FOLDER_TREE_SHARE_FOLDER_CONFIRM_MSG;

        public static readonly string FOLDER_TREE_SHARE_FOLDERS_CONFIRM_MSG;

        public static readonly string FOLDER_TREE_SHARE_ITEM_CONFIRM_MSG;

        public static readonly string FOLDER_TREE_SMART_SHARE_ITEMS_CONFIRM_MSG;

        public static readonly string FOLDER_TREE_SOURCE_FILE_MISSING_ERROR_MSG;

        public static readonly string FOLDER_TREE_SOURCE_FOLDER_MISSING_ERROR_MSG;

        public static readonly string FOREIGN_PASSWORD_REQUIRED;

        public static readonly string GROUP_HIERARCHY_FORMAT;

        public static readonly string GROUP_NAME_FORMAT;

        public static readonly string GROUP_PROPERTY_EDITOR_VALUE_DISPLAY;

        public static readonly string GROUP_SORT_DOWN_TEXT;

        public static readonly string GROUP_SORT_GROUP_TEXT;

        public static readonly string GROUP_SORT_UP_TEXT;

        public static readonly string HISTORY_TABLE_COLUMN_AUTHOR;

        public static readonly string HISTORY_TABLE_COLUMN_BRANCHREV;

        public static readonly string HISTORY_TABLE_COLUMN_COMMENT;

        public static readonly string HISTORY_TABLE_COLUMN_TIME;

        public static readonly string HOST_BLANK_ERROR_MSG;

        public static readonly string HOURS_COLUMN_NAME;

        public static readonly string IGNORE_ALL;

        public static readonly string INT_ENUM_CODE_RANGE_ERROR_MSG;

        public static readonly string INTEGER_CUSTOM_PROP_LENGTH_RANGE_ERROR_MSG;

        public static readonly string INTEGER_ERROR_MSG;

        public static readonly string INTEGER_MINUTES_RANGE_WARNING_MSG;

        public static readonly string INVALID_FILE_PATH_ERROR_MSG;

        public static readonly string INVALID_SERVER_PARAMETERS_WARNING_MSG;

        public static readonly string ITEM_ACCESS_RIGHTS_TITLE;

        public static readonly string ITEM_EDITOR_COMMENT_NOT_SAVED_WARNING_MSG;

        public static readonly string ITEM_EXCLUSIVE_LOCK_ERROR_MSG;

        public static readonly string ITEM_IS_LOCAL;

        public static readonly string ITEM_NOT_ROOT_TREE_WARNING_MSG;

        public static readonly string ITEM_PROP_AFTER;

        public static readonly string ITEM_PROP_AFTER_DATE;

        public static readonly string ITEM_PROP_AND_OPERATOR;

        public static readonly string ITEM_PROP_BAD_ITEM_DISPLAY;

        public static readonly string ITEM_PROP_BAD_USERID;

        public static readonly string ITEM_PROP_BEFORE;

        public static readonly string ITEM_PROP_BEFORE_DATE;

        public static readonly string ITEM_PROP_CONTAINS;

        public static readonly string ITEM_PROP_CONTAINS_IGNORE_CASE;

        public static readonly string ITEM_PROP_CONTAINS_KEY;

        public static readonly string ITEM_PROP_CONTAINS_MATCH_CASE;

        public static readonly string ITEM_PROP_CONTAINS_VALUE;

        public static readonly string ITEM_PROP_ENDS_WITH_IGNORE_CASE;

        public static readonly string ITEM_PROP_ENDS_WITH_MATCH_CASE;

        public static readonly string ITEM_PROP_EQUALS;

        public static readonly string ITEM_PROP_EQUALS_WITH_IGNORE_CASE;

        public static readonly string ITEM_PROP_GET_QUERY_DISPLAY;

        public static readonly string ITEM_PROP_GREATER_THAN;

        public static readonly string ITEM_PROP_IS_NOT;

        public static readonly string ITEM_PROP_ITEM_NAME_PRIMARY_DISPLAY;

        public static readonly string ITEM_PROP_ITEM_PRIMARY_DISPLAY;

        public static readonly string ITEM_PROP_KEY_CONTAINS_VALUE;

        public static readonly string ITEM_PROP_LAST_DAYS;

        public static readonly string ITEM_PROP_LAST_WEEKS;

        public static readonly string ITEM_PROP_LESS_THAN;

        public static readonly string ITEM_PROP_NEXT_BUILD;

        public static readonly string ITEM_PROP_NOT_EQUAL;

        public static readonly string ITEM_PROP_NOT_ON;

        public static readonly string ITEM_PROP_NOT_OPERATOR;

        public static readonly string ITEM_PROP_OLDER_THAN_DAYS;

        public static readonly string ITEM_PROP_OLDER_THAN_WEEKS;

        public static readonly string ITEM_PROP_ON;

        public static readonly string ITEM_PROP_ON_DATE;

        public static readonly string ITEM_PROP_ON_OR_AFTER;

        public static readonly string ITEM_PROP_ON_OR_AFTER_DATE;

        public static readonly string ITEM_PROP_ON_OR_BEFORE;

        public static readonly string ITEM_PROP_ON_OR_BEFORE_DATE;

        public static readonly string ITEM_PROP_OR_OPERATOR;

        public static readonly string ITEM_PROP_SAME_OR_GREATER;

        public static readonly string ITEM_PROP_SAME_OR_LESS;

        public static readonly string ITEM_PROP_STARTS_WITH_IGNORE_CASE;

        public static readonly string ITEM_PROP_STARTS_WITH_MATCH_CASE;

        public static readonly string ITEM_PROP_UNKNOWN_RELATION;

        public static readonly string ITEM_TREE_ITEM_LOWER_CASE;

        public static readonly string ITEM_TREE_MOVE_ITEM_CONFIRM_MSG;

        public static readonly string ITEM_TREE_SHARE_ITEM_CONFIRM_MSG;

        public static readonly string ITEMS_IN_VIEW_CONTEXT_LABEL;

        public static readonly string ITEMS_NOT_IN_VIEW_CONTEXT_LABEL;

        public static readonly string LABEL;

        public static readonly string LABEL_EDITOR_BAD_LABEL_ID;

        public static readonly string LABEL_ID_DISPLAY_STRING;

        public static readonly string LABEL_TABLE_CREATED_BY_COLUMN;

        public static readonly string LABEL_TABLE_CREATED_ON_COLUMN;

        public static readonly string LABEL_TABLE_DESCRIPTION_COLUMN;

        public static readonly string LABEL_TABLE_NAME_COLUMN;

        public static readonly string LABEL_TABLE_TIME_COLUMN;

        public static readonly string LABEL_TABLE_TYPE_COLUMN;

        public static readonly string LAG_TIME_COLUMN_NAME;

        public static readonly string LINK_EXISTS_WARNING_MSG_FORMAT;

        public static readonly string LINK_PROPERTIES_FLOATING_VALUE;

        public static readonly string LINK_TO_SAME_ITEM_WARNING_MSG;

        public static readonly string LINKED_COLUMN_VALUE_NA;

        public static readonly string LINKED_EXTERNAL_VIEW_FORMAT;

        public static readonly string LINKED_ITEM_DISPLAY_VALUE;

        public static readonly string LINKS_COMPONENT_COMMENT_COLUMN_NAME;

        public static readonly string LINKS_COMPONENT_CREATED_BY_COLUMN_NAME;

        public static readonly string LINKS_COMPONENT_CREATED_ON_COLUMN_NAME;

        public static readonly string LINKS_COMPONENT_DESCRIPTION_COLUMN_NAME;

        public static readonly string LINKS_COMPONENT_FILE_STATUS_COLUMN_NAME;

        public static readonly string LINKS_COMPONENT_FOLDER_COLUMN_NAME;

        public static readonly string LINKS_COMPONENT_FOLDER_PATH_COLUMN_NAME;

        public static readonly string LINKS_COMPONENT_FOLDER_PATH_UNAVAILABLE;

        public static readonly string LINKS_COMPONENT_ITEM_COLUMN_NAME;

        public static readonly string LINKS_COMPONENT_ITEM_DETAILS_COLUMN_NAME;

        public static readonly string LINKS_COMPONENT_ITEM_TYPE_COLUMN_NAME;

        public static readonly string LINKS_COMPONENT_ITEM_VERSION_COLUMN_NAME;

        public static readonly string LINKS_COMPONENT_LOCKED_BY_COLUMN_NAME;

        public static readonly string LINKS_COMPONENT_SELECTION_VERSION_COLUMN_NAME;

        public static readonly string LINKS_COMPONENT_VIEW_COLUMN_NAME;

        public static readonly string LINKS_TRACE_TYPE_COLUMN_NAME;

        public static readonly string LOCALE_DISPLAY;

        public static readonly string LOCKED_BY_STRING;

        public static readonly string LONG_INTEGER_ERROR_MSG;

        public static readonly string MAP_PROPERTY_KEY_COLUMN;

        public static readonly string MAP_PROPERTY_VALUE_COLUMN;

        public static readonly string ME_VALUE;

        public static readonly string MOVED_FILE_COMMENT;

        public static readonly string MOVED_FOLDER_COMMENT;

        public static readonly string MULTI_CONFIRM_DIALOG_NO_TO_ALL_BUTTON_ACTION;

        public static readonly string MULTI_CONFIRM_DIALOG_YES_TO_ALL_BUTTON_ACTION;

        public static readonly string MUST_CHANGE_PASSWORD_WARNING_MSG;

        public static readonly string NAME_COLUMN_NAME;

        public static readonly string NEXT_BUILD;

        public static readonly string NO_PROCESS_ITEM_SELECTED_ERROR_MSG;

        public static readonly string NO_TYPECODE_SELECTED_ERROR_MSG;

        public static readonly string NO_VALUE_SELECTED;

        public static readonly string NOTIFICATION_FRAME_ITEM_COLUMN_NAME;

        public static readonly string NOTIFICATION_FRAME_LOCATION_COLUMN_NAME;

        public static readonly string NOTIFICATION_FRAME_NEW_CHANGE_REQUESTS;

        public static readonly string NOTIFICATION_FRAME_NEW_ITEMS;

        public static readonly string NOTIFICATION_FRAME_NEW_REQUIREMENTS;

        public static readonly string NOTIFICATION_FRAME_NEW_TASKS;

        public static readonly string NOTIFICATION_FRAME_NEW_TOPICS;

        public static readonly string NOTIFICATION_FRAME_PROJECT_COLUMN_NAME;

        public static readonly string NOTIFICATION_FRAME_SERVER_COLUMN_NAME;

        public static readonly string NOTIFICATION_FRAME_VIEW_COLUMN_NAME;

        /// <summary>
        /// NO_ALL and YES_ALL are two independent fields, and so are the MULTI_CONFIRM_DIALOG_ and
        /// OPTION_DIALOG_ fields. Reading one of them never yields the value of another.
        /// </summary>
        public static readonly string NO_ALL;

        public static readonly string NUMBER_ERROR_MSG;

        public static readonly string OK;

        public static readonly string OPTION_DIALOG_NO_OPTION;

        public static readonly string OPTION_DIALOG_YES_OPTION;

        public static readonly string OPTION_OFF;

        public static readonly string PASSWORD_HAS_EXPIRED_WARNING_MSG;

        public static readonly string PASSWORD_MIN_LENGTH_REQUIRED_WARNING_MSG;

        public static readonly string PASSWORD_SAME_WARNING_MSG;

        public static readonly string PASSWORD_WILL_EXPIRE_WARNING_MSG;

        public static readonly string PIN_TO_CURRENT_TIME_MSG;

        public static readonly string PIN_TO_CURRENT_TIME_MSG_W_REQUIRED_FOR_REVERSE;

        public static readonly string PIN_TO_SOURCE_ITEM_CONFIG_TIME_MSG;

        public static readonly string PIN_TO_SOURCE_ITEM_CONFIG_TIME_MSG_W_REQUIRED_FOR_REVERSE;

        public static readonly string PLAN_TAB_NAME;

        public static readonly string PLANNED_FINISH_TIME_WARNING_MSG;

        public static readonly string PORT_BLANK_ERROR_MSG;

        public static readonly string PORT_RANGE_ERROR_MSG;

        public static readonly string POSITIVE_INT_ERROR_MSG;

        public static readonly string POSSIBLE_VALUES_ERROR_MSG;

        public static readonly string PRIVATE_QUERY_SAVE_WARNING_MESSAGE;

        public static readonly string PRIVATIZE_FILTER_WARNING_MESSAGE;

        public static readonly string PROCESS_ITEM_BAD_STATUS_ERROR_MSG;

        public static readonly string PROCESS_ITEM_BAD_TYPE_ERROR_MSG;

        public static readonly string PROCESS_ITEM_CHANGE_REQUEST_NAME;

        public static readonly string PROCESS_ITEM_LOCKED_BY_USER_ERROR_MSG;

        public static readonly string PROCESS_ITEM_NON_USE_MSG;

        public static readonly string PROCESS_ITEM_NON_USE_MSG_DUE_TO_DIFFERENT_VIEWS;

        public static readonly string PROCESS_ITEM_REQUIREMENT_NAME;

        public static readonly string PROCESS_ITEM_TASK_NAME;

        public static readonly string PROCESS_ITEM_USE_MSG;

        public static readonly string PROCESS_LINKS_TITLE;

        public static readonly string PROCESS_RULES_TABLE_CLOSE_STATE_COL_NAME;

        public static readonly string PROCESS_RULES_TABLE_MUST_HAVE_ONE_TYPE_ERROR_MSG;

        public static readonly string PROCESS_RULES_TABLE_RESTRICTED_STATES_COL_NAME;

        public static readonly string PROCESS_RULES_TABLE_STATUS_PROPERTY_COL_NAME;

        public static readonly string PROCESS_RULES_TABLE_TYPE_COL_NAME;

        public static readonly string PROCESS_TASK_TYPE_DISPLAY_NAME;

        public static readonly string PROJECT_ACCESS_RIGHTS_TITLE;

        public static readonly string PROJECT_UNIQUE_ID_COLUMN_NAME;

        public static readonly string PROMO;

        public static readonly string PROMOTION_LABEL_ERROR_MSG;

        public static readonly string PROMOTION_NAME_REQUIRED_ERROR_MSG;

        public static readonly string PROMOTION_NAME_USED_ERROR_MSG;

        public static readonly string PROMOTION_STATE_ACCESS_RIGHTS_DIALOG_TITLE;

        public static readonly string PROPERTY_COMPARE_BAD_ITEM_NAME;

        public static readonly string PROPERTY_COMPARE_ITEM_NAME;

        public static readonly string QUERY_ACCESS_RIGHTS_DIALOG_TITLE;

        public static readonly string QUERY_PART_MAP_KEY_VALUE;

        public static readonly string READ_ONLY_STRING;

        public static readonly string RECENT_PROJECTS_ATTRIBUTE_UNDEFINED_ERROR_MSG;

        public static readonly string RECENT_PROJECTS_BAD_ATTRIBUTE_VALUE_ERROR_MSG;

        public static readonly string RECENT_PROJECTS_TAG_UNDEFINED_ERROR_MSG;

        public static readonly string RECENT_PROJECTS_VERSION_UNSUPPORTED_ERROR_MSG;

        public static readonly string RECONNECT_BTN;

        public static readonly string REMAINING_HOURS_COLUMN_NAME;

        public static readonly string REPORT_EXISTS_CONFIRM_MSG;

        public static readonly string REPORT_FILE_NOT_FOUND_EX;

        public static readonly string REPORT_GROUP_INFO_STRING;

        public static readonly string REPORT_INVALID_KEYWORD_FOUND_EX;

        public static readonly string REPORT_KEY_PAIR_NOT_FOUND_EX;

        public static readonly string REPORT_NO_TEMPLATE_FILES_FOUND_EX;

        public static readonly string REPORT_NON_GROUP_TEMPLATES_MISSING_EX;

        public static readonly string REPORT_WRITE_GROUP_INFO_STRING;

        public static readonly string REQUIRED_ENCRYPTION_IS_HIGHER_INFO_MSG;

        public static readonly string REQUIRED_PROPERTY_FORMAT;

        public static readonly string REQUIREMENT_TAB_NAME;

        public static readonly string REVERSE_SHARE_REQUIRES_PIN_ERROR_MSG;

        public static readonly string REVISION;

        public static readonly string REVISION_COLUMN_HEADING;

        public static readonly string ROOT_FOLDER_CANNOT_BE_MOVED_WARNING_MSG;

        public static readonly string SAVE_FILTER_CONFIRM_MESSAGE;

        public static readonly string SAVE_SHORTCUT_CHANGE_REQUESTS_NAME;

        public static readonly string SAVE_SHORTCUT_DEFAULT_NAME;

        public static readonly string SAVE_SHORTCUT_FILES_NAME;

        public static readonly string SAVE_SHORTCUT_REQUIREMENTS_NAME;

        public static readonly string SAVE_SHORTCUT_TASKS_NAME;

        public static readonly string SAVE_SHORTCUT_TOPICS_NAME;

        public static readonly string SCOPED_REVISION_COLUMN_HEADING;

        public static readonly string SDK_VERSION_2005_R2;

        public static readonly string SDK_VERSION_2006;

        public static readonly string SECONDARY_DESCRIPTOR_BUILDER;

        public static readonly string SERVER_ADMIN_ACCESS_RIGHTS_TITLE;

        public static readonly string SERVER_ALREADY_EXISTS_WARNING_MSG;

        public static readonly string SERVER_NOT_CONNECTED_ERROR_MSG;

        public static readonly string SERVER_PROP_ERROR_FORMAT;

        public static readonly string SERVER_UNABLE_TO_CONNECT_ERROR_MSG;

        public static readonly string SERVER_UTIL_MPX_MULTICAST_NOT_SUPPORTED_INFO_MSG;

        public static readonly string SERVER_UTIL_MPX_NOT_STARTED_INFO_MSG;

        public static readonly string SERVER_UTIL_NUM_DAYS;

        public static readonly string SERVER_UTIL_TODAY;

        public static readonly string SERVER_UTIL_TOOLTIP_ACTIVE_USER_COUNT;

        public static readonly string SERVER_UTIL_TOOLTIP_DEFAULT_USER_MSG;

        public static readonly string SERVER_UTIL_TOOLTIP_DEFAULT_USER_SYMBOL;

        public static readonly string SERVER_UTIL_TOOLTIP_SERVER_DISPLAY;

        public static readonly string SERVER_UTIL_TOOLTIP_USER_DISPLAY;

        public static readonly string SHORTCUT_ATTRIBUTE_NOT_FOUND_ERROR_MSG;

        public static readonly string SHORTCUT_BAD_PORT_VALUE_ERROR_MSG;

        public static readonly string SHORTCUT_BAD_PROTOCOL_VALUE_ERROR_MSG;

        public static readonly string SHORTCUT_CANNOT_FIND_TYPE_ERROR_MSG;

        public static readonly string SHORTCUT_CREATE_CANNOT_SAVE_ERROR_MSG;

        public static readonly string SHORTCUT_FILTER_NOT_FOUND_ERROR_MSG;

        public static readonly string SHORTCUT_FOLDER_NOT_FOUND_ERROR_MSG;

        public static readonly string SHORTCUT_INVALID_VIEW_CONFIGURATION_LABEL_ID_ERROR_MSG;

        public static readonly string SHORTCUT_INVALID_VIEW_CONFIGURATION_PROMOTION_STATE_ID_ERROR_MSG;

        public static readonly string SHORTCUT_INVALID_VIEW_CONFIGURATION_TIME_ERROR_MSG;

        public static readonly string SHORTCUT_ITEM_NOT_FOUND_ERROR_MSG;

        public static readonly string SHORTCUT_PARSE_BAD_FILE_ERROR_MSG;

        public static readonly string SHORTCUT_PARSE_VCM_BAD_FILE_ERROR_MSG;

        public static readonly string SHORTCUT_PROJECT_NOT_FOUND_ERROR_MSG;

        public static readonly string SHORTCUT_PROJECT_SUBNODES_DEFINED_ERROR_MSG;

        public static readonly string SHORTCUT_TAG_MUST_BE_DEFINED_ERROR_MSG;

        public static readonly string SHORTCUT_TAGS_MUST_BE_DEFINED_ERROR_MSG;

        public static readonly string SHORTCUT_VERSION_NOT_SUPPORTED_ERROR_MSG;

        public static readonly string SHORTCUT_VIEW_NOT_FOUND_ERROR_MSG;

        public static readonly string SHORTCUT_VIEWCOMPARE_SHORTCUT_NOT_SUPPORTED_ERROR_MSG;

        public static readonly string SPRINT_DISPLAY_NAME;

        public static readonly string SPRINT_TAB_NAME;

        public static readonly string STATE_COLUMN_NAME;

        public static readonly string STATUS_BAR_AUTO;

        public static readonly string STATUS_BAR_INSTANT;

        public static readonly string STATUS_BAR_MANUAL;

        public static readonly string STATUS_BAR_RO_VIEW_AS_OF_DATE;

        public static readonly string STATUS_BAR_RO_VIEW_AS_OF_LABEL;

        public static readonly string STATUS_BAR_RO_VIEW_AS_OF_PROMOTION_STATE;

        public static readonly string STATUS_BAR_RO_VIEW_CURRENT;

        public static readonly string STATUS_BAR_SERVER_ERROR;

        public static readonly string STATUS_BAR_SERVER_RELEASE_DISPLAY;

        public static readonly string STATUS_BAR_VIEW_CURRENT;

        public static readonly string STORY_DISPLAY_NAME;

        public static readonly string STORY_ESTIMATED_POINTS_JUST_NUMBER;

        public static readonly string STORY_TAB_NAME;

        public static readonly string TASK_ID_COLUMN_NAME;

        public static readonly string TASK_PERCENT_COMPLETE_WARNING_MESSAGE;

        public static readonly string TASK_PROP_DURATION_WARNING_MSG;

        public static readonly string TASK_TAB_NAME;

        /// <summary>
        /// TCP_IP_ONLY_SUPPORTED_WARNING_MSG and TCPIP_ONLY_SUPPORTED_WARNING_MSG on the next field
        /// are distinct members, differing only by an underscore. Code that names one reads only
        /// that one, so editing the value of one leaves the other unchanged.
        /// </summary>
        public static readonly string TCP_IP_ONLY_SUPPORTED_WARNING_MSG;

        public static readonly string TCPIP_ONLY_SUPPORTED_WARNING_MSG;

        public static readonly string TEMPORARY_FILTER_NAME;

        public static readonly string TEMPORARY_FOLDER_FILTER_NAME;

        public static readonly string TEST_RUN_TAB_NAME;

        public static readonly string TEST_TAB_NAME;

        public static readonly string TIME_SPAN_COMPOUND;

        public static readonly string TIME_SPAN_DAYS;

        public static readonly string TIME_SPAN_HOURS;

        public static readonly string TIME_SPAN_MINUTES;

        public static readonly string TIME_SPAN_MONTHS;

        public static readonly string TIME_SPAN_SECONDS;

        public static readonly string TIME_SPAN_SIMPLE;

        public static readonly string TIME_SPAN_WEEKS;

        public static readonly string TIME_SPAN_YEARS;

        public static readonly string TIMESPAN_ERROR_MSG;

        public static readonly string TOPIC_TAB_NAME;

        public static readonly string TRANSLATION_COLUMN;

        public static readonly string TYPE_MENU_AUDIT;

        public static readonly string TYPE_MENU_CHANGEREQUEST;

        public static readonly string TYPE_MENU_FILE;

        public static readonly string TYPE_MENU_FOLDER;

        public static readonly string TYPE_MENU_REQUIREMENT;

        public static readonly string TYPE_MENU_TASK;

        public static readonly string TYPE_MENU_TOPIC;

        public static readonly string UNABLE_TO_READ_FILE_ATTRIBUTES;

        public static readonly string UNKNOWN_QUERY_WARNING_MESSAGE;

        public static readonly string USER_COLUMN_NAME;

        public static readonly string USER_PROPERTY_EDITOR_VALUE_DISPLAY;

        public static readonly string VALUE_EMPTY_ERROR_MSG;

        public static readonly string VCM_FILTER_MERGE_PROPERTIES;

        public static readonly string VCM_FILTER_MERGE_STATUS_ACTION;

        public static readonly string VCM_FILTER_MERGE_STATUS_CRS;

        public static readonly string VCM_FILTER_MERGE_STATUS_FILES;

        public static readonly string VCM_FILTER_MERGE_STATUS_ITEMS;

        public static readonly string VCM_MDI_REBASE_TITLE;

        public static readonly string VCM_MDI_TITLE;

        public static readonly string VIEW;

        public static readonly string VIEW_ACCESS_RIGHTS_TITLE;

        public static readonly string VIEW_DUPLICATES_CHANGE_REQUEST_SHARE;

        public static readonly string VIEW_LABEL_COLUMN_NAME;

        public static readonly string VIEW_NAME_COLUMN_HEADING;

        public static readonly string WHITE_BOARD_TAB_NAME;

        public static readonly string YES_ALL;

        /// <summary>
        /// Declares a public virtual method with the same signature as Object's protected
        /// MemberwiseClone. It hides the inherited member rather than overriding it, which makes
        /// cloning callable from outside the class. The attributes carry a flags value and a
        /// thrown-exception list naming CloneNotSupportedException for the ObjectImpl runtime.
        /// </summary>
        [JavaFlags(4227077)]
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual System.Object MemberwiseClone()
        {
            // ObjectImpl.clone runs before the base copy, so if it raises an exception, the method
            // ends before any copy of the object is made.
            ObjectImpl.clone(this);
            // Object.MemberwiseClone returns a shallow copy of the same runtime type. Since ResIDs
            // declares only static fields, the copy shares every field with the original, and no
            // per-instance data from this class is duplicated.
            return base.MemberwiseClone();
        }
        /// <summary>
        /// Overrides Object.ToString, so any code that formats a ResIDs instance, including string
        /// concatenation, gets its text from this method.
        /// </summary>
        [JavaFlags(4227073)]
        public override System.String ToString()
        {
            // Passes only the instance to ObjectImpl.jloToString, so the result comes from that
            // helper and none of the static string fields feed into it.
            return ObjectImpl.jloToString(this);
        }
    }

}
