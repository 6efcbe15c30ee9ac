/*
 * Declares the resource key fields, grouped by name prefix such as GANTRY_FRAME_, GANTRY_PROPS_,
 * GANTRY_RESULTS_PANE_ and GANTRY_SEARCH_MODEL_. Res extends this class, so code can reach the
 * keys through either class name. PropertyViewerModel reads its two column headers through two of
 * them.
 */
namespace com.elrevia.gantry.gui.model {
    /// <summary>
    /// Keys are plain strings handed to Res.getString, Res.formatKey or Res.getActionInfo.
    /// formatKey treats the looked-up text as a MessageFormat pattern, and getActionInfo also reads
    /// the key with _tooltip appended.
    /// </summary>
    public class ResIDs {
        /// <summary>
        /// Every key is static readonly, so callers can read a key but cannot replace it at run
        /// time.
        /// </summary>
        public static readonly string GANTRY_FRAME_BACK_BTN_ACTION;
        public static readonly string GANTRY_FRAME_BAD_HOST_ERROR_MSG;
        public static readonly string GANTRY_FRAME_BAD_LOCATION_ERROR_MSG;
        public static readonly string GANTRY_FRAME_CLOSE_BTN_ACTION;
        public static readonly string GANTRY_FRAME_DESCRIPTION_COLUMN;
        public static readonly string GANTRY_FRAME_DISPLAY_NAME_COLUMN;
        public static readonly string GANTRY_FRAME_EDIT_BTN_ACTION;
        public static readonly string GANTRY_FRAME_EMPTY_QUERY_ERROR_MSG;
        public static readonly string GANTRY_FRAME_EXIT_MENU_ACTION;
        public static readonly string GANTRY_FRAME_FILE_MENU_ACTION;
        public static readonly string GANTRY_FRAME_FILTER_TITLE;
        public static readonly string GANTRY_FRAME_HITS_LBL_ACTION;
        public static readonly string GANTRY_FRAME_LESS_BTN_ACTION;
        public static readonly string GANTRY_FRAME_LOGON_ERROR_MSG;
        public static readonly string GANTRY_FRAME_LOGON_PASSWORD_LBL_ACTION;
        public static readonly string GANTRY_FRAME_LOGON_PROPS_BUTTON_ACTION;
        public static readonly string GANTRY_FRAME_LOGON_TITLE;
        public static readonly string GANTRY_FRAME_LOGON_USER_LBL_ACTION;
        public static readonly string GANTRY_FRAME_MORE_BTN_ACTION;
        public static readonly string GANTRY_FRAME_NEXT_BTN_ACTION;
        public static readonly string GANTRY_FRAME_OPEN_BTN_ACTION;
        public static readonly string GANTRY_FRAME_OPTS_MENU_ACTION;
        public static readonly string GANTRY_FRAME_PAGE_SIZE_LABEL_ACTION;
        public static readonly string GANTRY_FRAME_PROPERTIES_LOCATION_LABEL_ACTION;
        public static readonly string GANTRY_FRAME_PROPERTIES_SECURE_CHECK_ACTION;
        public static readonly string GANTRY_FRAME_PROPERTIES_SERVER_LABEL_ACTION;
        public static readonly string GANTRY_FRAME_PROPERTIES_TITLE;
        public static readonly string GANTRY_FRAME_QUERY_LBL_ACTION;
        public static readonly string GANTRY_FRAME_REPOSITORY_LABEL_ACTION;
        public static readonly string GANTRY_FRAME_RESULTS_LBL_ACTION;
        public static readonly string GANTRY_FRAME_SCORE_COLUMN;
        public static readonly string GANTRY_FRAME_SEARCH_BTN_ACTION;
        public static readonly string GANTRY_FRAME_SHORTCUT_ERROR_MSG;
        public static readonly string GANTRY_FRAME_SHOWING_LBL_ACTION;
        public static readonly string GANTRY_FRAME_TITLE;
        public static readonly string GANTRY_FRAME_TOGGLE_FILTER_CHECK_ACTION;
        public static readonly string GANTRY_FRAME_TOGGLE_TIPS_CHECK_ACTION;
        public static readonly string GANTRY_FRAME_TYPE_COLUMN;
        public static readonly string GANTRY_FRAME_TYPE_LABEL_ACTION;
        public static readonly string GANTRY_PLUGIN_DISPLAY_NAME_ACTION;
        public static readonly string GANTRY_PLUGIN_OPTIONS_DISPLAY_NAME_ACTION;
        /// <summary>
        /// Header keys for the two PropertyViewerModel columns, read whenever getColumnDisplayName
        /// is called.
        /// </summary>
        public static readonly string GANTRY_PROPERTY_VIEWER_MODEL_NAME_COLUMN;
        public static readonly string GANTRY_PROPERTY_VIEWER_MODEL_VALUE_COLUMN;
        public static readonly string GANTRY_PROPS_CLOSE_ACTION;
        public static readonly string GANTRY_PROPS_NAME_COLUMN;
        public static readonly string GANTRY_PROPS_VALUE_COLUMN;
        public static readonly string GANTRY_RESULTS_PANE_DESCRIPTION_COLUMN;
        public static readonly string GANTRY_RESULTS_PANE_DISPLAY_COLUMN;
        public static readonly string GANTRY_RESULTS_PANE_SCORE_COLUMN;
        public static readonly string GANTRY_SEARCH_MODEL_ATTRIBUTE_NOT_DEFINED_ERROR_MSG;
        public static readonly string GANTRY_SEARCH_MODEL_LOG_ON_TITLE;
        public static readonly string GANTRY_SEARCH_MODEL_NO_SERVER_ERROR_MSG;
        public static readonly string GANTRY_SEARCH_MODEL_TAG_NOT_DEFINED_ERROR_MSG;
        public static readonly string GANTRY_SEARCH_MODEL_VERSION_NOT_SUPPORTED_ERROR_MSG;
        /// <summary>
        /// Public and empty so that Res, whose own constructor is private, can derive from this
        /// class.
        /// </summary>
        public ResIDs() {
        }
    }
}
