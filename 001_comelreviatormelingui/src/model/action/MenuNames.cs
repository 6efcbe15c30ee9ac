#region Using directives


#endregion

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>*
	/// A set of static methods that are used to get at common <code>ActionInfo</code> objects
	/// used as menu items in the product
	/// </summary>
	public class MenuNames
	{
		/// <summary>
		/// Performs No actions.
		/// </summary>
		private MenuNames()
		{
		}

		/// <summary>*
		/// Retrieves the revision history open content menu item.
		/// </summary>
		public static ActionInfo getHistoryOpenContent()
		{
			// Every getter here is a thin lookup: it returns whatever Res holds for the ResIDs
			// key, so all text and mnemonic settings come from the resource tables.
			return Res.getActionInfo(ResIDs.HISTORY_COMPONENT_OPEN_REVISION_CONTENT_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the revision history process item select menu item.
		/// </summary>
		public static ActionInfo getHistoryProcessItemRevision()
		{
			// The name says ProcessItemRevision, but the key it reads is the process item select
			// action.
			return Res.getActionInfo(ResIDs.HISTORY_COMPONENT_PROCESS_ITEM_SELECT_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the revision history change package select menu item.
		/// </summary>
		public static ActionInfo getHistoryChangePackageRevision()
		{
			// The name says ChangePackageRevision, but the key it reads is the change package
			// select action.
			return Res.getActionInfo(ResIDs.HISTORY_COMPONENT_CHANGE_PACKAGE_SELECT_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the revision history rollback revision menu item.
		/// </summary>
		public static ActionInfo getHistoryRollbackRevision()
		{
			return Res.getActionInfo(ResIDs.HISTORY_COMPONENT_ROLLBACK_REVISION_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the revision history view revision content menu item.
		/// </summary>
		public static ActionInfo getHistoryViewContent()
		{
			return Res.getActionInfo(ResIDs.HISTORY_COMPONENT_VIEW_REVISION_CONTENT_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the revision history check out menu item.
		/// </summary>
		public static ActionInfo getHistoryCheckout()
		{
			return Res.getActionInfo(ResIDs.HISTORY_COMPONENT_CHECK_OUT_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the label expand all menu item.
		/// </summary>
		public static ActionInfo getLabelTreeExpandAll()
		{
			return Res.getActionInfo(ResIDs.ITEM_LABEL_TREE_EXPAND_ALL_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the label collapse all menu item.
		/// </summary>
		public static ActionInfo getLabelTreeCollapseAll()
		{
			return Res.getActionInfo(ResIDs.ITEM_LABEL_TREE_COLLAPSE_ALL_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the HyperLink Checkout menu item.
		/// </summary>
		public static ActionInfo getFileCheckout()
		{
			// Hyperlink file actions read FILE_ACTION keys. The history variant at
			// getHistoryCheckout reads a separate key, so each can be worded on its own.
			return Res.getActionInfo(ResIDs.FILE_ACTION_CHECK_OUT_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the HyperLink CheckIn menu item.
		/// </summary>
		public static ActionInfo getFileCheckin()
		{
			return Res.getActionInfo(ResIDs.FILE_ACTION_CHECK_IN_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the HyperLink Open menu item.
		/// </summary>
		public static ActionInfo getFileOpen()
		{
			return Res.getActionInfo(ResIDs.FILE_ACTION_OPEN_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the HyperLink Edit menu item.
		/// </summary>
		public static ActionInfo getFileEdit()
		{
			return Res.getActionInfo(ResIDs.FILE_ACTION_EDIT_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the HyperLink Add menu item.
		/// </summary>
		public static ActionInfo getFileAdd()
		{
			return Res.getActionInfo(ResIDs.FILE_ACTION_ADD_FILES_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the HyperLink Update Status menu item.
		/// </summary>
		public static ActionInfo getFileUpdateStatus()
		{
			return Res.getActionInfo(ResIDs.FILE_ACTION_UPDATE_STATUS_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the HyperLink Lock menu item.
		/// </summary>
		public static ActionInfo getItemLock()
		{
			// A single key serves both lock and unlock, so one menu entry stands for both states.
			return Res.getActionInfo(ResIDs.FILE_ACTION_LOCK_UNLOCK_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the expand all menu item.
		/// </summary>
		public static ActionInfo getExpandAll()
		{
			// This reads the ITEM_ACTIONS key, which is not the key behind getLabelTreeExpandAll.
			// The two expand entries can carry different text.
			return Res.getActionInfo(ResIDs.ITEM_ACTIONS_EXPAND_ALL_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the collapse all menu item.
		/// </summary>
		public static ActionInfo getCollapseAll()
		{
			return Res.getActionInfo(ResIDs.ITEM_ACTIONS_COLLAPSE_ALL_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the HyperLink menu item.
		/// </summary>
		public static ActionInfo getItemFlag()
		{
			// The flag, remove-flag and read-state getters share a vague summary, so the ResIDs
			// key they return is the only clue to which entry each one gives.
			return Res.getActionInfo(ResIDs.ITEM_ACTIONS_FLAG_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the HyperLink menu item.
		/// </summary>
		public static ActionInfo getItemRemoveFlag()
		{
			return Res.getActionInfo(ResIDs.ITEM_ACTIONS_REMOVE_FLAG_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the HyperLink menu item.
		/// </summary>
		public static ActionInfo getItemMarkRead()
		{
			return Res.getActionInfo(ResIDs.ITEM_ACTIONS_MARK_AS_READ_MENU_ACTION);
		}

		/// <summary>*
		/// Retrieves the HyperLink menu item.
		/// </summary>
		public static ActionInfo getItemMarkUnRead()
		{
			return Res.getActionInfo(ResIDs.ITEM_ACTIONS_MARK_AS_UNREAD_MENU_ACTION);
		}
	}
}
