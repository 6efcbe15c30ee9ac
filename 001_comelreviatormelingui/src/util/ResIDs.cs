using System;

namespace com.elrevia.tormelin.gui.util
{
	/// <summary> This base class holds the resource identifiers that the Res class
	/// resolves into localized strings.
	/// </summary>
	public class ResIDs
	{
		/// <summary> CALL_INTERRUPTED_WARNING_MSG
		/// </summary>
		public static readonly System.String CALL_INTERRUPTED_WARNING_MSG = "CALL_INTERRUPTED_WARNING_MSG";
		
		/// <summary> CAN_NOT_EXECUTE_EDITOR_ERROR_MSG
		/// </summary>
		public static readonly System.String CAN_NOT_EXECUTE_EDITOR_ERROR_MSG = "CAN_NOT_EXECUTE_EDITOR_ERROR_MSG";

		/// <summary> CANNOT_EXECUTE_CMD_ERROR_MSG
		/// </summary>
		public static readonly System.String CANNOT_EXECUTE_CMD_ERROR_MSG = "CANNOT_EXECUTE_CMD_ERROR_MSG";

		/// <summary> ERROR_EXECUTING_CMD_ERROR_MSG
		/// </summary>
		public static readonly System.String ERROR_EXECUTING_CMD_ERROR_MSG = "ERROR_EXECUTING_CMD_ERROR_MSG";

		/// <summary> LAUNCH_PATH_EMPTY_ERROR_MSG
		/// </summary>
		public static readonly System.String LAUNCH_PATH_EMPTY_ERROR_MSG = "LAUNCH_PATH_EMPTY_ERROR_MSG";

		/// <summary> LAUNCH_PATH_REQUIRED_INFO_MSG
		/// </summary>
		public static readonly System.String LAUNCH_PATH_REQUIRED_INFO_MSG = "LAUNCH_PATH_REQUIRED_INFO_MSG";

		/// <summary> SPECIFIED_FILE_CANNOT_BE_OPENED_ERROR_MSG
		/// </summary>
		public static readonly System.String SPECIFIED_FILE_CANNOT_BE_OPENED_ERROR_MSG = "SPECIFIED_FILE_CANNOT_BE_OPENED_ERROR_MSG";

		/// <summary> SPECIFIED_FILE_DOES_NOT_EXIST_ERROR_MSG
		/// </summary>
		public static readonly System.String SPECIFIED_FILE_DOES_NOT_EXIST_ERROR_MSG = "SPECIFIED_FILE_DOES_NOT_EXIST_ERROR_MSG";
	}
}
