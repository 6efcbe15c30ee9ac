#pragma warning disable 109
namespace com.elrevia.tormelin.gui.model {
	public class ProcessItem {
		public const  string PROJECT_PROCESS_SELECT_REQ = "ProcessSelectRequirement";
		public const  string PROJECT_PROCESS_SHOW_REQ_APPROVED = "ProcessShowReqApproved";
		public const  string REQ_STATUS = "Status";
		public const  string REQ_NUMBER = "RequirementNumber";
		public const  string REQ_NAME = "Name";
		public const  int REQ_STATUS_COMPLETE = 6;
		public const  int REQ_STATUS_APPROVED = 9;
		private const  string EMPTY_STRING = "";
		private const  string LF = "\n";
		private const  string SPACE = " ";
		private const  string HTML_HTML = "<html>";
		private const  string HTML_BODY = "<body>";
		private const  string HTML_BR = "<BR>";
		private const  string HTML_HTML_CLOSE = "</html>";
		private const  string HTML_BODY_CLOSE = "</body>";
		private const  string LBRACKET = "[";
		private const  string RBRACKET = "]";
		private const  string COLON = ":";
		private const  string SLASH = "/";
		private static string m_processItemErrorMessage;
		public static  bool requiresProcessRules(com.tormelin.Project project) {
			return project.isProcessItemRequired();
		}
		/// <summary>
		/// Returns the process item use message which is placed in the MPX outbox history event for change requests,
		/// tasks, and requirements when the user enables "Process Item Required" on the project.
		/// </summary>
		public static  string getProcessItemUseMsg(com.tormelin.Item item) {
			string pattern = ResIDs.PROCESS_ITEM_USE_MSG;
			object[] args = new object[1];
			args[0] = getProcessItemName(item);
			return Res.formatKey(pattern, args);
		}
		/// <summary>
		/// Sets the status of an item to a collection of open states.  This way we know that the item is the state
		/// that we requested to be open.  For change requests this also sets the responsibility to the logged in user.
		/// Returns true if the item's status has been set, false if the item has been locked by another user
		/// or its type is not enabled as a process item type.
		/// </summary>
		public static  bool markProcessItemOpen(com.tormelin.Item item) {
			// return if item is set to null
			if (item == null) {
				return false;
			}
			// The item must be a ViewMember with a view; a null item has already returned false.
			com.tormelin.Project project = ((com.tormelin.ViewMember) item).getView().getProject();
			// if the item is locked by another user, they have exclusive ownership, so clearing and re-setting the process item will result
			// in an error message, but not much else.
			if (isLockedByAnotherUser(item)) {
				// Checked before the type rules so a locked item reports the lock message rather
				// than a type error.
				m_processItemErrorMessage = Res.getString(ResIDs.PROCESS_ITEM_LOCKED_BY_USER_ERROR_MSG);
				return false;
			}
			com.tormelin.Item.Type type = (com.tormelin.Item.Type) ((com.tormelin.TypedResource) item).getType();
			bool isProcessItemTypeEnabled = project.isProcessItemTypeEnabled(type);
			// Make sure it is a valid item again, some users may have made changes...
			if (requiresProcessRules(project)) {
				if (!isProcessItemTypeEnabled) {
					string pattern = ResIDs.PROCESS_ITEM_BAD_TYPE_ERROR_MSG;
					object[] args = new object[1];
					args[0] = type.getDisplayName();
					m_processItemErrorMessage = Res.formatKey(pattern, args);
					return false;
				}
			}
			if (SDKTypeUtils.isChangeRequest(type)) {
				com.tormelin.ChangeRequest cq = (com.tormelin.ChangeRequest) item;
				if (!requiresProcessRules(project)) {
					cq.setStatus(com.tormelin.ChangeRequest.Status.IN_PROGRESS);
					cq.setResponsibility(((com.tormelin.TypedResource) item).getServer().getLoggedInUser());
				}
				else {
					// Under process rules IN_PROGRESS is preferred; OPEN is chosen only when
					// IN_PROGRESS is not an active state and OPEN is. If neither is active,
					// IN_PROGRESS is still set, so the item may fail a later
					// isPotentialProcessItem check.
					if (project.isActiveProcessItemStateEnabled(com.tormelin.ChangeRequest.Status.IN_PROGRESS) || !project.isActiveProcessItemStateEnabled(com.tormelin.ChangeRequest.Status.OPEN)) {
						cq.setStatus(com.tormelin.ChangeRequest.Status.IN_PROGRESS);
					}
					else {
						cq.setStatus(com.tormelin.ChangeRequest.Status.OPEN);
					}
					cq.setResponsibility(((com.tormelin.TypedResource) item).getServer().getLoggedInUser());
				}
			}
			else if (SDKTypeUtils.isTask(type)) {
				com.tormelin.Task task = (com.tormelin.Task) item;
				if (!requiresProcessRules(project)) {
					task.setStatus(com.tormelin.Task.Status.IN_PROGRESS);
				}
				else {
					// Same choice as for change requests: READY_TO_START only when IN_PROGRESS is
					// not active and READY_TO_START is; otherwise IN_PROGRESS.
					if (project.isActiveProcessItemStateEnabled(com.tormelin.Task.Status.IN_PROGRESS) || !project.isActiveProcessItemStateEnabled(com.tormelin.Task.Status.READY_TO_START)) {
						task.setStatus(com.tormelin.Task.Status.IN_PROGRESS);
					}
					else {
						task.setStatus(com.tormelin.Task.Status.READY_TO_START);
					}
				}
			}
			else if (SDKTypeUtils.isRequirement(type)) {
				com.tormelin.Requirement req = (com.tormelin.Requirement) item;
				if (!requiresProcessRules(project)) {
					req.setStatus(com.tormelin.Requirement.Status.APPROVED);
				}
				else {
					req.setStatus(com.tormelin.Requirement.Status.APPROVED);
				}
			}
			else if (!SDKTypeUtils.isCustomComponent(type) && !SDKTypeUtils.isRestrictedType(type)) {
				// Not a change request, task, requirement, custom component or restricted type.
				// The error message is recorded, but the item is still updated and true is
				// returned below.
				string pattern = ResIDs.PROCESS_ITEM_BAD_TYPE_ERROR_MSG;
				object[] args = new object[1];
				args[0] = type.getDisplayName();
				m_processItemErrorMessage = Res.formatKey(pattern, args);
			}
			else {
				// Custom or restricted types get the first enabled open state from getOpenStates;
				// statusProp is null when the server is disconnected.
				com.tormelin.EnumeratedProperty statusProp = getStatusProperty(type);
				com.tormelin.EnumeratedValue[] openStates = getOpenStates(type, project);
				((com.tormelin.ViewMember) item).setValue(statusProp, openStates[0]);
			}
			((com.tormelin.ViewMember) item).update();
			return true;
		}
		/// <summary>
		/// Returns an array of enumerated values for the type that match both the type and that are state and
		/// that are not disabled in the target project.
		/// </summary>
		public static  com.tormelin.EnumeratedValue[] getOpenStates(com.tormelin.Item.Type type, com.tormelin.Project project) {
			com.tormelin.EnumeratedValue[] openStates = project.getActiveProcessItemStates(type);
			java.util.Vector v = new java.util.Vector();
			for (int i = 0; i < openStates.Length; i++) {
				com.tormelin.EnumeratedValue val = openStates[i];
				if (val.isDisabled()) {
					continue;
				}
				v.add(val);
			}
			// Filters out disabled values from the project's active states while keeping their
			// order, so openStates[0] in markProcessItemOpen is the first enabled open state. If
			// every state is disabled the result is empty, and indexing [0] there throws.
			int size = (int) v.size();
			return (com.tormelin.EnumeratedValue[]) v.toArray(new com.tormelin.EnumeratedValue[size]);
		}
		/// <summary>
		/// Returns the display name for the item given in the form of
		/// "type number"
		/// Does not look up the item, and so it is used when either
		/// a process item may not be a valid process item (see Stream Tab), or
		/// it is more efficient not to do the lookup (see RSIF).
		/// </summary>
		public static  string getProcessItemName(com.tormelin.Item item) {
			if (item == null) {
				return "";
			}
			com.tormelin.Item.Type itemType = (com.tormelin.Item.Type) ((com.tormelin.TypedResource) item).getType();
			return new java.lang.StringBuffer(((com.tormelin.Type) itemType).getDisplayName()).append(" ").append(((com.tormelin.ViewMember) item).getDisplayValue(((com.tormelin.Type) itemType).getPrimaryDescriptor())).ToString();
		}
		/// <summary>
		/// Takes the process item and returns the secondary descriptor abbreviated to fit within 70 chars, this is
		/// the standard length of most tooltips within tormelin clients
		/// </summary>
		public static  string getProcessToolTip(com.tormelin.Item item) {
			return SDKDisplayNames.shorten(getProcessItemValue(item), 70);
		}
		/// <summary>
		/// This method returns the full length of the item description with word wrap every 72 chars, similar
		/// but different function when compared to getFullDescriptionAsHTMLNoWrap() in UpdateUtilities.java
		/// </summary>
		public static  string getFullProcessToolTip(com.tormelin.Item item, bool asHTML) {
			string processItemValue = getProcessItemValue(item);
			// Values of 72 characters or fewer are returned as is, without HTML wrapping even when
			// asHTML is true.
			if (processItemValue.Length > 72) {
				java.lang.StringBuffer buf = new java.lang.StringBuffer(processItemValue.Length);
				if (asHTML) {
					buf.append(new java.lang.StringBuffer(HTML_HTML).append(HTML_BODY).ToString());
				}
				// Text with line feeds keeps its own breaks: unchanged for plain text, each line
				// joined with <BR> for HTML. The StringTokenizer drops empty lines, so blank lines
				// collapse.
				if (processItemValue.IndexOf(LF) >= 0) {
					if (!asHTML) return processItemValue;
					java.util.StringTokenizer st = new java.util.StringTokenizer(processItemValue, LF);
					string token;
					bool firstToken = true;
					while (st.hasMoreTokens()) {
						token = st.nextToken();
						if (!firstToken) {
							buf.append(HTML_BR);
						}
						else {
							firstToken = false;
						}
						buf.append(token);
					}
				}
				else {
					// Word wrap at 72 columns: count is the current line width including
					// separating spaces. For example, with count 68 a 4-character word gives 72,
					// which is not below 72, so it starts a new line and count becomes 4.
					java.util.StringTokenizer st = new java.util.StringTokenizer(processItemValue);
					int count = 0;
					string token;
					bool firstToken = true;
					while (st.hasMoreTokens()) {
						token = st.nextToken();
						if (firstToken) {
							buf.append(token);
							count += token.Length;
							firstToken = false;
						}
						else if ((count + token.Length) >= 72) {
							buf.append(!asHTML ? LF : HTML_BR);
							buf.append(token);
							count = token.Length;
						}
						else {
							buf.append(SPACE);
							buf.append(token);
							count += token.Length + 1;
						}
					}
				}
				if (asHTML) {
					buf.append(new java.lang.StringBuffer(HTML_BODY_CLOSE).append(HTML_HTML_CLOSE).ToString());
				}
				return buf.ToString();
			}
			return processItemValue;
		}
		/// <summary>
		/// Returns the full description value for the item, usually Name but can be Summary...
		/// </summary>
		public static  string getProcessItemValue(com.tormelin.Item item) {
			if (item == null) {
				return "";
			}
			com.tormelin.Item.Type itemType = (com.tormelin.Item.Type) ((com.tormelin.TypedResource) item).getType();
			com.tormelin.Property property = ((com.tormelin.Type) itemType).getSecondaryDescriptor();
			if (property == null) {
				return "";
			}
			return ((com.tormelin.ViewMember) item).getDisplayValue(property);
		}
		/// <summary>
		/// Given an Item, return the String to use as a Row when we're storing
		/// the item in a combobox or list.
		/// </summary>
		/// <param name="item">The item to get row text for.</param>
		/// <param name="view">The current view - this is the view in which we will search for the item, so if the item has
		/// a different view, we'll make sure it's displayed.  If you already know the correct view, use getProcessItemName</param>
		public static  string getProcessItemDisplay(com.tormelin.Item item, com.tormelin.View view) {
			if (item == null) {
				return "";
			}
			string descript = "";
			// The prefix is added only when a view is given and the item lives in a different
			// view; a null view never adds it.
			if (view != null && !view.isEqualTo(((com.tormelin.ViewMember) item).getView())) {
				com.tormelin.View itemView = ((com.tormelin.ViewMember) item).getView();
				string itemViewName = itemView.getName();
				com.tormelin.View current = itemView.getParentView();
				// Builds the view path from the root down, e.g. views Root > Dev > Fix give
				// "Root:Dev:Fix", shown as "[Project/Root:Dev:Fix]: ".
				while (current != null) {
					itemViewName = new java.lang.StringBuffer(current.getName()).append(COLON).append(itemViewName).ToString();
					current = current.getParentView();
				}
				descript = new java.lang.StringBuffer(descript).append(LBRACKET).append(((com.tormelin.ViewMember) item).getView().getProject().getName()).append(SLASH).append(itemViewName).append(RBRACKET).append(COLON).append(SPACE).ToString();
			}
			string itemDescript = getProcessItemName(item);
			string figs = getProcessItemValue(item);
			// Format is "Type Number - Description", with the description shortened to 60
			// characters.
			return new java.lang.StringBuffer().append(descript).append(itemDescript).append(" - ").append(SDKDisplayNames.shorten(figs, 60)).ToString();
		}
		/// <summary>
		/// Returns whether or not the type is one that can be used as a process item
		/// with respect to the Project process item rules..
		/// </summary>
		public static  bool isProcessItemType(com.tormelin.Project project, com.tormelin.Type type) {
			if (!(type is com.tormelin.Item.Type)) {
				return false;
			}
			com.tormelin.Item.Type itemType = (com.tormelin.Item.Type) type;
			if (!isPotentialProcessItemType(type)) {
				return false;
			}
			// With no project or no required process item, any potential process item type is
			// accepted.
			if (project == null || !project.isProcessItemRequired()) {
				return true;
			}
			// The message is set before the check, so it holds a stale bad-type text even when
			// this returns true; read it only after a false result.
			string pattern = ResIDs.PROCESS_ITEM_BAD_TYPE_ERROR_MSG;
			object[] args = new object[1];
			args[0] = SDKDisplayNames.getTypeDisplayName(type);
			m_processItemErrorMessage = Res.formatKey(pattern, args);
			return project.isProcessItemTypeEnabled(itemType);
		}
		/// <summary>
		/// Given an ItemType, returns the EnumeratedProrperty that contains display names 
		/// for the state field for the item, or null if the ItemType doesn't contain a state field.
		/// </summary>
		public static  com.tormelin.EnumeratedProperty getStatusProperty(com.tormelin.Type type) {
			// Requires a non-null type; a null type throws here. Returns null when disconnected,
			// which callers treat as "no state field".
			com.tormelin.Server server = type.getServer();
			if (!server.isConnected()) {
				return null;
			}
			com.tormelin.SupportedFeatures features = server.getSupportedFeatures();
			if (!(type is com.tormelin.Item.Type)) {
				return null;
			}
			com.tormelin.Item.Type itemType = (com.tormelin.Item.Type) type;
			return itemType.getStatusProperty();
		}
		/// <summary>
		/// Given an item type, returns the first closed state of its status property,
		/// or null if there is none or the server is not connected.
		/// </summary>
		public static  com.tormelin.EnumeratedValue getCloseState(com.tormelin.Item.Type type) {
			com.tormelin.Server server = ((com.tormelin.Type) type).getServer();
			if (!server.isConnected()) {
				return null;
			}
			com.tormelin.SupportedFeatures features = server.getSupportedFeatures();
			com.tormelin.EnumeratedProperty stateProp = type.getStatusProperty();
			// Assumes the type has a status property; a type without one throws here. Callers call
			// getStatusProperty first.
			com.tormelin.EnumeratedValue[] states = stateProp.getAllValues();
			for (int i = 0; i < states.Length; i++) {
				if (states[i].isClosedState()) {
					return states[i];
				}
			}
			return null;
		}
		/// <summary>
		/// Tests whether the process item is a valid type with respect to the Project process item rules...<br/>
		/// Returns false if the item is new.
		/// Returns true if the type is a legal type and project is null or not using the process item rules.
		/// Returns true if the item is a legal type, the status is set to an open state and the project is using the process item rules.
		/// Returns false if the project rules are being used and the item is not a legal type or does not have an open status.
		/// </summary>
		public static  bool isPotentialProcessItem(com.tormelin.Project project, com.tormelin.Item item) {
			// New (unsaved) items are rejected before any type lookups.
			if (((com.tormelin.TypedResource) item).isNew()) {
				return false;
			}
			com.tormelin.Item.Type itemType = (com.tormelin.Item.Type) ((com.tormelin.TypedResource) item).getType();
			if (!isPotentialProcessItemType(itemType)) {
				return false;
			}
			com.tormelin.EnumeratedProperty stateProperty = getStatusProperty(itemType);
			if (project == null || !project.isProcessItemRequired()) {
				return true;
			}
			// Each check below overwrites the shared error message before it can fail, so after a
			// false return the message describes the check that failed.
			string pattern0 = ResIDs.PROCESS_ITEM_BAD_TYPE_ERROR_MSG;
			object[] args0 = new object[1];
			args0[0] = SDKDisplayNames.getTypeDisplayName(itemType);
			m_processItemErrorMessage = Res.formatKey(pattern0, args0);
			if (!project.isProcessItemTypeEnabled(itemType)) {
				return false;
			}
			// Only the first state value is judged; an item with no state value is rejected.
			com.tormelin.EnumeratedValue[] stateValues = ((com.tormelin.TypedResource) item).getEnumeratedValues(stateProperty);
			if (stateValues.Length == 0) {
				return false;
			}
			com.tormelin.EnumeratedValue stateValue = stateValues[0];
			string pattern = ResIDs.PROCESS_ITEM_BAD_STATUS_ERROR_MSG;
			object[] args = new object[2];
			args[0] = ((com.tormelin.Type) itemType).getDisplayName();
			args[1] = stateValue.getDisplayName();
			m_processItemErrorMessage = Res.formatKey(pattern, args);
			// Under process rules the item's current state must be an active process item state,
			// so an item not yet marked open fails here.
			if (!project.isActiveProcessItemStateEnabled(stateValues[0])) {
				return false;
			}
			return true;
		}
		/// <summary>
		/// Tests whether the process item is a valid type regardless of the Project process item rules.
		/// Returns true if the type is a legal type for use as a process item.
		/// Returns false if the new item is not a legal type.
		/// </summary>
		public static  bool isPotentialProcessItemType(com.tormelin.Type type) {
			if (type == null) {
				return false;
			}
			// Also sets the message as a side effect on every call, so callers such as
			// isProcessItemType and isPotentialProcessItem overwrite it afterwards.
			string pattern0 = ResIDs.PROCESS_ITEM_BAD_TYPE_ERROR_MSG;
			object[] args0 = new object[1];
			args0[0] = SDKDisplayNames.getTypeDisplayName(type);
			m_processItemErrorMessage = Res.formatKey(pattern0, args0);
			if (SDKTypeUtils.isRestrictedType(type)) {
				return false;
			}
			com.tormelin.EnumeratedProperty stateProperty = getStatusProperty(type);
			if (stateProperty == null) {
				return false;
			}
			// A type qualifies only if its status has an enabled closed state, so the item can
			// later be closed.
			com.tormelin.EnumeratedValue toClosedTrace = getCloseState((com.tormelin.Item.Type) type);
			if (toClosedTrace == null) {
				return false;
			}
			if (toClosedTrace.isDisabled()) {
				return false;
			}
			return true;
		}
		public static  bool getValidProcessItemStateNoDiscard(com.tormelin.Item item, com.tormelin.Project project) {
			return getProcessItemState(item, project, false, false);
		}
		/// <summary>
		/// Deprecated - use getValidProcessItemState(item, project, checkLockState).
		/// </summary>
		public static  bool getValidProcessItemState(com.tormelin.Item item, com.tormelin.Project project) {
			return getValidProcessItemState(item, project, false);
		}
		/// <summary>
		/// Returns true if setting the item as a pocess item would result in a valid process item state with respect to the project, false otherwise.
		/// If checkLockState is true, will also check if the item is "locked" or is currently checked out by anyone, and will then return false.
		///
		/// You may check the process item error message and display it in a dialog as it will be "localized"
		/// thanks to the built in localization.
		/// </summary>
		public static  bool getValidProcessItemState(com.tormelin.Item vm, com.tormelin.Project project, bool checkLockState) {
			return getProcessItemState(vm, project, checkLockState, true);
		}
		public static  bool getProcessItemStateWithoutDiscarding(com.tormelin.Item item, com.tormelin.Project project, bool checkLockState) {
			return getProcessItemState(item, project, checkLockState, false);
		}
		/// <summary>
		/// determines if the item is a valid process item - for use primarily with the activity stream / commits.
		/// </summary>
		public static  bool getProcessItemState(com.tormelin.Item item, com.tormelin.Project project, bool checkLockState, bool discard) {
			if (item == null) {
				m_processItemErrorMessage = Res.getString(ResIDs.NO_PROCESS_ITEM_SELECTED_ERROR_MSG);
				return false;
			}
			// Make sure it is a valid item again, some developers may have made changes...
			if (discard) {
				// In mpx the cache might be out of sync, so refresh it first.
				if (((com.tormelin.TypedResource) item).getServer().isMPXEnabled()) {
					((com.tormelin.ViewMember) item).getCache().refresh();
				}
			}
			// Validation runs after the refresh, so the check uses the item's current values.
			if (!isPotentialProcessItem(project, item)) {
				return false;
			}
			if (checkLockState) {
				if (isLockedByAnotherUser(item)) {
					m_processItemErrorMessage = Res.getString(ResIDs.PROCESS_ITEM_LOCKED_BY_USER_ERROR_MSG);
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Returns whether the item is checked out by another user (mostly for change requests).
		/// </summary>
		public static  bool isLockedByAnotherUser(com.tormelin.Item item) {
			// Lock owners are only checked at server revision level 81 or higher; below that,
			// items never count as locked.
			if (((com.tormelin.TypedResource) item).getServer().getRevisionLevel() >= 81) {
				// don't allow locked items - not made for entering into stream.  "EX" for exclusive is for smart branching.
				com.tormelin.User user = ((com.tormelin.ViewMember) item).getLocker();
				// An item locked by the logged-in user does not count as locked.
				if (user != null && !user.Equals(((com.tormelin.TypedResource) item).getServer().getLoggedInUser())) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Returns the Process Item Error message.
		/// </summary>
		public static  string getProcessItemErrorMsg() {
			// Shared static state: the last message written by any check, possibly for another
			// item or thread. It is null until a check has failed or set it.
			return m_processItemErrorMessage;
		}
		/// <summary>
		/// Sets the process item for the view to the item given.
		/// </summary>
		public static  void  setProcessItem(com.tormelin.Item item, com.tormelin.View view) {
			com.tormelin.Project project = view.getProject();
			// Make sure it is a valid item again, some developers may have made changes...
			if (!getValidProcessItemState(item, project)) {
				throw new BasicClientException(getProcessItemErrorMsg());
			}
			try {
				com.tormelin.TormeLinClientOptions options = com.tormelin.TormeLinClientOptions.getDefault();
				options.setProcessItem(item, view);
				// Options are saved right away so the choice persists; an IOException is wrapped
				// in NestedException.
				options.save();
			}
			catch (java.io.IOException ex) {
				throw new NestedException("Unable to setProcessItem", ex);
			}
		}
		/// <summary>
		/// Returns whether the item passed is the current process item for the view.
		/// If there is no process item, it returns false.
		/// </summary>
		public static  bool isCurrentProcessItem(com.tormelin.Item item, com.tormelin.View view) {
			com.tormelin.Item processItem = getProcessItem(view);
			if (processItem == null) {
				return false;
			}
			// Compares item IDs only, not views or types. item must not be null when a process
			// item exists.
			return processItem.getItemID() == item.getItemID();
		}
		/// <summary>
		/// Clears the process item associated with the view, if any.
		/// </summary>
		public static  void  clearProcessItem(com.tormelin.View view) {
			try {
				com.tormelin.TormeLinClientOptions options = com.tormelin.TormeLinClientOptions.getDefault();
				options.setProcessItem((com.tormelin.Item) null, view);
				options.save();
			}
			catch (java.io.IOException ex) {
				throw new NestedException("Unable to clearProcessItem", ex);
			}
		}
		public static  void  clearProcessItemIfNotValid(com.tormelin.View view) {
			try {
				com.tormelin.Project project = view.getProject();
				com.tormelin.Item item = getProcessItem(view);
				// Nothing is stored, so there is nothing to clear.
				if (item == null) {
					return;
				}
				// Uses the same checks as getValidProcessItemState minus the MPX refresh; a valid
				// item is left stored.
				if (isPotentialProcessItem(project, item)) {
					return;
				}
				com.tormelin.TormeLinClientOptions options = com.tormelin.TormeLinClientOptions.getDefault();
				options.setProcessItem((com.tormelin.Item) null, view);
				options.save();
			}
			catch (java.io.IOException ex) {
				throw new NestedException("Unable to clearProcessItem", ex);
			}
			return;
		}
		/// <summary>
		/// Returns the process item id for the view if it has one, -1 otherwise.
		/// </summary>
		public static  int getProcessItemID(com.tormelin.View view) {
			com.tormelin.Item item = getProcessItem(view);
			// -1 marks "no process item", since it is not a valid item ID.
			int id = -1;
			if (item != null) {
				id = item.getItemID();
			}
			return id;
		}
		/// <summary>
		/// Returns the item type for the process item for the view if it has one, -1 otherwise.
		/// </summary>
		public static  int getProcessClassID(com.tormelin.View view) {
			com.tormelin.Item item = getProcessItem(view);
			int id = -1;
			if (item != null) {
				id = ((com.tormelin.TypedResource) item).getType().getClassID();
			}
			return id;
		}
		/// <summary>
		/// Returns the process item for the view passed if it has one, null otherwise.
		/// </summary>
		public static  com.tormelin.Item getProcessItem(com.tormelin.View view) {
			try {
				com.tormelin.TormeLinClientOptions client = com.tormelin.TormeLinClientOptions.getDefault();
				// Reloads the stored options first so changes saved by another client instance are
				// seen.
				client.reloadIfNeeded();
				com.tormelin.Item item = client.getProcessItem(view);
				// also clear the process item if it is no longer valid for the project...
				if (item != null && !getValidProcessItemState(item, view.getProject())) {
					clearProcessItem(view);
					item = null;
				}
				return item;
			}
			catch (java.io.IOException ex) {
				throw new NestedException("Unable to get active process item", ex);
			}
			catch (com.tormelin.exceptions.TypeNotFoundException) {
			}
			return null;
		}
		/// <summary>
		/// Connects the trace between the source item and the active process item
		/// if one exists.
		/// </summary>
		public static  void  linkProcessItem(com.tormelin.Item source, com.tormelin.Item processItem) {
			// Creates a PROCESS_ITEM trace from source to processItem; both must be ViewMembers.
			// Nothing here checks that processItem is null or is still the active item.
			LinkSupport.getDefaultLinkSupport().createTrace(com.tormelin.Trace.TraceType.PROCESS_ITEM, (com.tormelin.ViewMember) source, (com.tormelin.ViewMember) processItem);
		}
		public ProcessItem() {
		}
	}
}
