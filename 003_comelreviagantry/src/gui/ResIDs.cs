/*
 * Lists, as static readonly strings, the keys the GUI passes to Res for its texts; Res derives
 * from this class, so the keys are also reachable through it. An _ACTION key passed to
 * Res.getActionInfo, as the results pane does with its showing label, also brings in a tooltip
 * stored under the key plus "_tooltip".
 */
using System;

namespace com.elrevia.gantry.gui
{
	public class ResIDs
	{
		/// <summary>
		/// None of these fields has an initializer, so each reads as null, and Res.getString
		/// answers a null key with an empty string.
		/// </summary>
		public static readonly System.String GANTRY_APP_NAME;
		public static readonly System.String GANTRY_AUTHENTICATOR_PWD_LBL_ACTION;
		public static readonly System.String GANTRY_AUTHENTICATOR_USER_LBL_ACTION;
		public static readonly System.String GANTRY_OPTIONS_PANE_USER_LBL_ACTION;
		public static readonly System.String GANTRY_OPTIONS_PANE_SERVER_LBL_ACTION;
		public static readonly System.String GANTRY_SEARCH_PANE_CONTEXT_LBL_ACTION;
		public static readonly System.String GANTRY_SEARCH_PANE_ALL_CONTAINERS_BTN_ACTION;
		public static readonly System.String GANTRY_SEARCH_PANE_SEL_CONTAINERS_BTN_ACTION;
		public static readonly System.String GANTRY_SEARCH_PANE_TIP_REV_CHK_ACTION;
		public static readonly System.String GANTRY_SEARCH_PANE_ALL_TYPES_BTN_ACTION;
		public static readonly System.String GANTRY_SEARCH_PANE_SEL_TYPES_BTN_ACTION;
		public static readonly System.String GANTRY_SEARCH_PANE_SEARCH_BTN_ACTION;
		public static readonly System.String GANTRY_RESULTS_PANE_SHOWING_LBL_ACTION;
		public static readonly System.String GANTRY_SEARCH_PANE_PROJECT_NODE_FORMAT;
		public static readonly System.String GANTRY_SEARCH_PANE_VIEW_NODE_FORMAT;
		public static readonly System.String GANTRY_SEARCH_PANE_NO_CONTAINERS_MSG;
		public static readonly System.String GANTRY_SEARCH_PANE_NO_TYPES_MSG;
		public static readonly System.String GANTRY_SEARCH_PANE_PAGE_RESULTS_DISPLAY;
		public static readonly System.String GANTRY_AUTHENTICATOR_BAD_USER_NAME_MSG;
		public static readonly System.String GANTRY_AUTHENTICATOR_SET_CREDENTIALS_CHK_ACTION;
	}
}
