/*
 * Chooses the icon, and for folders the tooltip, shown beside an item's property value.
 * getItemIcon is the entry point. It first asks getVCMIconPos for a merge-status position, which
 * only applies to items in the VCMMerge perspective. It then sends file and folder properties to
 * their own builders, and turns other values into an integer code for getItemEnumIcon, which picks
 * an image strip by property name and item type. Each result is an IconInfo naming an image and a
 * position in it, or null when no icon applies. Folder icons come from getFolderIconIndex, which
 * reads and updates the shared folderStates map, so its answer for a path depends on earlier
 * calls.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormelin;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui.view {
	public class ItemPropertyIcons {
		public ItemPropertyIcons() {
		}

		private const string FLAG_ICON = "Flag.gif";

		private const string CR_ICONS = "CR.gif";

		private const string TASK_ICONS = "Task.gif";

		private const string TOPIC_ICONS = "Topic.gif";

		private const string REQ_ICONS = "Requirement.gif";

		private const string MYLOCK_ICON = "MyLock.gif";

		private const string UNLOCKED_ICON = "Unlocked.gif";

		private const string LOCKED_ICON = "Locked.gif";

		private const string FOLDER_STATUS_ICONS = "FolderStatusImages2.gif";

		/// <summary>
		/// The value 12 is also passed as a position in CR.gif and in the folder status strip, so
		/// changing it moves those icons as well.
		/// </summary>
		public const int VCM_ICON_WIDTH = 12;

		/// <summary>
		/// Positions 0 to 4 index the strip named by VCMICON_NAME; getVCMIconPos returns -1 when
		/// none of them applies.
		/// </summary>
		private const int VCMICONPOS_UNRESOLVED = 0;		// this is the first item in merge_status.gif

		private const int VCMICONPOS_RESOLVED = 1;		// this is the 2nd item in merge_status.gif

		private const int VCMICONPOS_UNCHANGED = 2;		// this is the 3rd item in merge_status.gif

		private const int VCMICONPOS_EXCLUDED = 3;		// this is the 4th item in merge_status.gif

		private const int VCMICONPOS_CHANGED = 4;		// this is the 5th item in merge_status.gif

		private const string VCMICON_NAME = "VCM_merge_status.gif";

		/// <summary>
		/// Both names are matched case-insensitively and are also used for change request and topic
		/// properties, not only requirements.
		/// </summary>
		private const string REQ_STATUS  = "Status";

		private const string REQ_PRIORITY  = "Priority";

		/// <summary>
		/// Compared against the integer code in getRequirementIcon; priorities below use their own
		/// codes starting at 1.
		/// </summary>
		private const int REQ_STATUS_SUBMITTED = 0;

		private const int REQ_STATUS_PENDING = 1;

		private const int REQ_STATUS_ACCEPTED = 2;

		private const int REQ_STATUS_DRAFT = 3;

		private const int REQ_STATUS_DEFERRED = 4;

		private const int REQ_STATUS_REVIEW = 5;

		private const int REQ_STATUS_COMPLETE = 6;

		private const int REQ_STATUS_READY_FOR_CCB = 7;

		private const int REQ_STATUS_REJECTED = 8;

		private const int REQ_STATUS_APPROVED = 9;

		private const int REQ_PRIORITY_ESSENTIAL = 1;

		private const int REQ_PRIORITY_USEFUL = 2;

		private const int REQ_PRIORITY_DESIRABLE = 3;

		/// <summary>
		/// Holds the last seen status of each folder, keyed by folder path.
		/// </summary>
		public static java.util.HashMap folderStates = new java.util.HashMap();

		/// <summary>
		/// Indexed by getFolderIconIndex, so its 16 entries cover indices 0 to 15 and the same
		/// index selects the image in FOLDER_STATUS_ICONS; a null entry (0, 3 and 6) means no
		/// tooltip, and an index of 16 or more would fall outside the array.
		/// </summary>
		private static string[] folderIconToolTips = new string[] { null, ResIDs.FolderStatus_New, ResIDs.FolderStatus_NewMissing, null, ResIDs.FolderStatus_Different, ResIDs.FolderStatus_OpenFileMismatch, null, ResIDs.FolderStatus_OpenFileMissing, ResIDs.FolderStatus_MyLocked, ResIDs.FolderStatus_MyNotUserVisible, ResIDs.FolderStatus_MyDifferent, ResIDs.FolderStatus_MyOpenFileMismatch, ResIDs.FolderStatus_LockedByOther, ResIDs.FolderStatus_LockedByOtherNotUserVisisble, ResIDs.FolderStatus_LockedByOtherDifferent, ResIDs.FolderStatus_LockedByOtherOpenFileMismatch };

		/// <summary>
		/// Returns null for a null item or property, and otherwise tries the merge icon, then file
		/// and folder icons, then enumerated-value icons, in that order.
		/// </summary>
		public static IconInfo getItemIcon(ViewMember item, Property prop) {
			if (null == item) {
				return null;
			}
			if (null == prop) {
				return null;
			}
			// A non-negative position can only come from an Item in the VCMMerge perspective, and
			// it wins over every other kind of icon.
			int vcmIconPos = getVCMIconPos(item, prop);
			if (vcmIconPos >= 0) {
				return new IconInfo(VCMICON_NAME, vcmIconPos);
			}
			// Plain properties of items only get icons for files and folders; a file seen in the
			// VCMMerge perspective, or any other type, ends at null.
			if ((item) is Item && !((prop) is EnumeratedProperty)) {
				if (SDKTypeUtils.isFile(prop.getType())) {
					if (!StringImpl.equals("VCMMerge", DialogUtils.getViewPerspective(item))) {
						return getFileIcon((Item)item, prop);
					}
				} else if (SDKTypeUtils.isFolder(prop.getType())) {
					return getFolderIcon((Item)item, prop);
				}
				return null;
			}
			if (null == item.getValue(prop))
				return null;
			// hasIcon rejects every file property except Name.
			if (hasIcon(prop)) {
				object enumValue = item.getValue(prop);
				// The code comes from the first element of an EnumeratedValue array, a single
				// EnumeratedValue, or an Integer; an empty array or any other type leaves -1,
				// which for ExclusiveLocker yields the unlocked icon.
				int intValue = -1;
				if (enumValue is EnumeratedValue[] && ((EnumeratedValue[])enumValue).Length > 0)
					intValue = ((EnumeratedValue[])enumValue)[0].getCode();
				else if (enumValue is EnumeratedValue)
					intValue = ((EnumeratedValue)enumValue).getCode();
				else if (enumValue is java.lang.Integer)
					intValue = ((java.lang.Integer)enumValue).intValue();
				return getItemEnumIcon(prop, intValue);
			}
			return null;
		}

		/// <summary>
		/// Only the Name property of a file type qualifies, while every property of any other type
		/// passes here and getItemEnumIcon makes the final choice.
		/// </summary>
		public static bool hasIcon(Property prop) {
			Type type = prop.getType();
			if (SDKTypeUtils.isFile(type)) {
				string name = prop.getName();
				if (StringImpl.equalsIgnoreCase(name, "Name"))
					return true;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Status 1 maps to position 2, 3 to 0, 2 to 1 and 4 to 4; any other code, for example 0,
		/// falls back to position 3.
		/// </summary>
		private static int getVCMPosFromMergeStatus(int status) {
			int posn = VCMICONPOS_EXCLUDED;
			switch (status) {
			case 1:
				posn = VCMICONPOS_UNCHANGED;
				break;
			case 3:
				posn = VCMICONPOS_UNRESOLVED;
				break;
			case 2:
				posn = VCMICONPOS_RESOLVED;
				break;
			case 4:
				posn = VCMICONPOS_CHANGED;
				break;
			}
			return posn;
		}

		/// <summary>
		/// Returns null unless the item's view is a MergePreview that has a session.
		/// </summary>
		private static com.tormelin.viewcomparemerge.ItemDifference getItemDifference(Item item) {
			View view = (item).getView();
			if ((view) is com.tormelin.viewcomparemerge.MergePreview) {
				com.tormelin.viewcomparemerge.Session s = ((com.tormelin.viewcomparemerge.MergePreview)view).getSession();
				if (null != s)
					return s.getDifferencesForMergedItem(item);
			}

			return null;
		}

		/// <summary>
		/// Returns -1 unless the member is an Item in the VCMMerge perspective. The VCMMergeStatus
		/// property is mapped straight from its integer value. Other properties need an
		/// ItemDifference from the merge session.
		/// </summary>
		private static int getVCMIconPos(ViewMember vm, Property prop) {
			int ret = -1;
			com.tormelin.viewcomparemerge.ItemDifference diff;
			if ((vm) is Item && StringImpl.equals("VCMMerge", DialogUtils.getViewPerspective(vm))) {
				Item item = (Item)vm;
				if (StringImpl.equals("VCMMergeStatus", prop.getName())) {
					// A null value leaves -1, so no merge icon is shown for an item without a
					// status.
					java.lang.Integer ordVal = (java.lang.Integer)vm.getValue(prop);
					if (null != ordVal)
						ret = getVCMPosFromMergeStatus(ordVal.intValue());
				} else if (null != (diff = getItemDifference(item))) {
					bool readOnly = isReadOnlySession(item);
					if (StringImpl.equals("VCMMergeAction", prop.getName())) {
						// A read-only session always shows the changed position in the action
						// column, whatever the resolution state.
						if (readOnly)
							ret = VCMICONPOS_CHANGED;
						else {
							int tmpVal;
							if (diff.isUnresolved())
								tmpVal = VCMICONPOS_UNRESOLVED;
							else
								tmpVal = VCMICONPOS_RESOLVED;
							ret = tmpVal;
						}
					} else if (diff.isPropertyMergeFor(prop) && !readOnly) {
						int tmpVal;
						if (diff.isUnresolvedPropertyMergeFor(prop))
							tmpVal = VCMICONPOS_UNRESOLVED;
						else
							tmpVal = VCMICONPOS_RESOLVED;
						ret = tmpVal;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// False for a null item, for a view that is not a MergePreview, or for a preview without a
		/// session.
		/// </summary>
		private static bool isReadOnlySession(Item item) {
			if (null != item) {
				View view = (item).getView();
				if ((view) is com.tormelin.viewcomparemerge.MergePreview) {
					com.tormelin.viewcomparemerge.Session s = ((com.tormelin.viewcomparemerge.MergePreview)view).getSession();
					if (null != s)
						return s.isReadOnly();
				}
			}
			return false;
		}

		/// <summary>
		/// True only when the merge position is unresolved (0) or resolved (1), so changed,
		/// unchanged and excluded marks get no tooltip.
		/// </summary>
		public static bool isDisplayVCMTooltip(Item item, Property prop) {
			int vcmIconPos = getVCMIconPos(item, prop);
			return (vcmIconPos == VCMICONPOS_UNRESOLVED || vcmIconPos == VCMICONPOS_RESOLVED);
		}

		/// <summary>
		/// Also callable with a bare code. VCMMergeStatus and Bookmark names match
		/// case-sensitively, while ExclusiveLocker matches in any case. Properties matching none of
		/// these are dispatched on the property's type.
		/// </summary>
		public static IconInfo getItemEnumIcon(Property prop, int enumValue) {
			if (null == prop) {
				return null;
			}
			if (StringImpl.equals("VCMMergeStatus", prop.getName())) {
				int posn = getVCMPosFromMergeStatus(enumValue);
				return new IconInfo(VCMICON_NAME, posn);
			}

			string propName = prop.getName();
			if (StringImpl.equalsIgnoreCase(propName, "ExclusiveLocker")) {
				int lockerId = enumValue;
				// A locker of -1 means no lock; otherwise the code is treated as a user ID.
				if (lockerId == -1)
					return new IconInfo(UNLOCKED_ICON, 0);
				Server s = prop.getType().getServer();
				// The current user is taken from the session of the server that owns the
				// property's type; equal IDs give the own-lock icon.
				if (s.getSession().getUser().getID() == lockerId)
					return new IconInfo(MYLOCK_ICON, 0);
				return new IconInfo(LOCKED_ICON, 0);
			} else if (StringImpl.equals(propName, "Bookmark")) {
				int flagState = enumValue;
				// Only a flag state of 1 shows the flag; every other value gives no icon.
				if (flagState == 1)
					return new IconInfo(FLAG_ICON, 0);

				return null;
			}
			Type type = prop.getType();
			// The type checks run in this order, and the first match decides which strip is used.
			if (SDKTypeUtils.isChangeRequest(type))
				return getCRIcon(prop, enumValue);
			else if (SDKTypeUtils.isTask(type))
				return getTaskIcon(prop, enumValue);
			else if (SDKTypeUtils.isTopic(type))
				return getTopicIcon(prop, enumValue);
			else if (SDKTypeUtils.isRequirement(type))
				return getRequirementIcon(prop, enumValue);
			return null;
		}

		/// <summary>
		/// Each value is compared in turn with the enum IDs, and the first equal ID wins. DEFERRED,
		/// VERIFIED_DEFERRED and CLOSED_DEFERRED all give position 11. A value that matches none,
		/// or a property other than Status, Type or Severity, yields null.
		/// </summary>
		private static IconInfo getCRIcon(Property prop, int value) {
			string name = prop.getName();
			if (StringImpl.equalsIgnoreCase(name, REQ_STATUS)) {
				if (value == ChangeRequest.Status.NEW.getID())
					return new IconInfo(CR_ICONS, VCM_ICON_WIDTH);
				if (value == ChangeRequest.Status.OPEN.getID())
					return new IconInfo(CR_ICONS, 13);
				if (value == ChangeRequest.Status.IN_PROGRESS.getID())
					return new IconInfo(CR_ICONS, 14);
				if (value == ChangeRequest.Status.CANNOT_REPRODUCE.getID())
					return new IconInfo(CR_ICONS, 23);
				if (value == ChangeRequest.Status.AS_DESIGNED.getID())
					return new IconInfo(CR_ICONS, 22);
				if (value == ChangeRequest.Status.FIXED.getID())
					return new IconInfo(CR_ICONS, 3);
				if (value == ChangeRequest.Status.DOCUMENTED.getID())
					return new IconInfo(CR_ICONS, 2);
				if (value == ChangeRequest.Status.IS_DUPLICATE.getID())
					return new IconInfo(CR_ICONS, 4);
				if (value == ChangeRequest.Status.DEFERRED.getID())
					return new IconInfo(CR_ICONS, 11);
				if (value == ChangeRequest.Status.VERIFIED_CANNOT_REPRODUCE.getID())
					return new IconInfo(CR_ICONS, 6);
				if (value == ChangeRequest.Status.VERIFIED_AS_DESIGNED.getID())
					return new IconInfo(CR_ICONS, 5);
				if (value == ChangeRequest.Status.VERIFIED_FIXED.getID())
					return new IconInfo(CR_ICONS, 24);
				if (value == ChangeRequest.Status.VERIFIED_DOCUMENTED.getID())
					return new IconInfo(CR_ICONS, 7);
				if (value == ChangeRequest.Status.VERIFIED_IS_DUPLICATE.getID())
					return new IconInfo(CR_ICONS, 8);
				if (value == ChangeRequest.Status.VERIFIED_DEFERRED.getID())
					return new IconInfo(CR_ICONS, 11);
				if (value == ChangeRequest.Status.CLOSED_CANNOT_REPRODUCE.getID())
					return new IconInfo(CR_ICONS, 1);
				if (value == ChangeRequest.Status.CLOSED_AS_DESIGNED.getID())
					return new IconInfo(CR_ICONS, 0);
				if (value == ChangeRequest.Status.CLOSED_FIXED.getID())
					return new IconInfo(CR_ICONS, 19);
				if (value == ChangeRequest.Status.CLOSED_DOCUMENTED.getID())
					return new IconInfo(CR_ICONS, 18);
				if (value == ChangeRequest.Status.CLOSED_IS_DUPLICATE.getID())
					return new IconInfo(CR_ICONS, 20);
				if (value == ChangeRequest.Status.CLOSED_DEFERRED.getID())
					return new IconInfo(CR_ICONS, 11);
			} else if (StringImpl.equalsIgnoreCase(name, "Type")) {
				if (value == ChangeRequest.ChangeRequestType.DEFECT.getID())
					return new IconInfo(CR_ICONS, 9);
				if (value == ChangeRequest.ChangeRequestType.SUGGESTION.getID())
					return new IconInfo(CR_ICONS, 10);
			} else if (StringImpl.equalsIgnoreCase(name, "Severity")) {
				if (value == ChangeRequest.Severity.LOW.getID())
					return new IconInfo(CR_ICONS, 16);
				if (value == ChangeRequest.Severity.MEDIUM.getID())
					return new IconInfo(CR_ICONS, 17);
				if (value == ChangeRequest.Severity.HIGH.getID())
					return new IconInfo(CR_ICONS, 15);
			}
			return null;
		}

		/// <summary>
		/// Origin values map to positions 0 and 1, status values to 2 through 7; anything else
		/// yields null.
		/// </summary>
		private static IconInfo getTaskIcon(Property prop, int value) {
			string name = prop.getName();
			if (StringImpl.equalsIgnoreCase(name, "StTaskOrigin")) {
				if (value == Task.Origin.TORMELIN.getID())
					return new IconInfo(TASK_ICONS, 0);
				if (value == Task.Origin.MSPROJECT.getID())
					return new IconInfo(TASK_ICONS, 1);
			} else if (StringImpl.equalsIgnoreCase(name, "StTaskStatus")) {
				if (value == Task.Status.PENDING.getID())
					return new IconInfo(TASK_ICONS, 2);
				if (value == Task.Status.READY_TO_START.getID())
					return new IconInfo(TASK_ICONS, 3);
				if (value == Task.Status.IN_PROGRESS.getID())
					return new IconInfo(TASK_ICONS, 4);
				if (value == Task.Status.FINISHED.getID())
					return new IconInfo(TASK_ICONS, 5);
				if (value == Task.Status.CLOSED.getID())
					return new IconInfo(TASK_ICONS, 6);
				if (value == Task.Status.HOLD.getID())
					return new IconInfo(TASK_ICONS, 7);
			}
			return null;
		}

		private static IconInfo getTopicIcon(Property prop, int value) {
			// Non-enumerated topic properties never get an icon.
			if (!((prop) is EnumeratedProperty))
				return null;
			string name = prop.getName();
			if (StringImpl.equalsIgnoreCase(name, REQ_STATUS)) {
				if (value == Topic.Status.ACTIVE.getID())
					return new IconInfo(TOPIC_ICONS, 0);
				if (value == Topic.Status.INACTIVE.getID())
					return new IconInfo(TOPIC_ICONS, 1);
			} else if (StringImpl.equalsIgnoreCase(name, REQ_PRIORITY)) {
				if (value == Topic.Priority.LOW.getID())
					return new IconInfo(TOPIC_ICONS, 2);
				if (value == Topic.Priority.NORMAL.getID())
					return new IconInfo(TOPIC_ICONS, 3);
				if (value == Topic.Priority.HIGH.getID())
					return new IconInfo(TOPIC_ICONS, 4);
			}
			return null;
		}

		/// <summary>
		/// Only Name gets an icon, built from the file's full name and extension instead of a strip
		/// position.
		/// </summary>
		private static IconInfo getFileIcon(Item item, Property prop) {
			string name = prop.getName();
			if (StringImpl.equalsIgnoreCase(name, "Name")) {
				string fullName = ((com.tormelin.File)item).getFullName();
				string extension = ((com.tormelin.File)item).getExtension();
				return new IconInfo(fullName, extension);
			}
			return null;
		}

		/// <summary>
		/// Status never produces an icon; priorities 1, 2 and 3 map to positions 2, 3 and 4, and
		/// any other code gives null.
		/// </summary>
		private static IconInfo getRequirementIcon(Property prop, int value) {
			string name = prop.getName();
			if (StringImpl.equalsIgnoreCase(name, REQ_STATUS)) {
				switch (value) {
				case REQ_STATUS_SUBMITTED:
				case REQ_STATUS_PENDING:
				case REQ_STATUS_DRAFT:
				case REQ_STATUS_REVIEW:
				case REQ_STATUS_COMPLETE:
				case REQ_STATUS_READY_FOR_CCB:
				case REQ_STATUS_APPROVED:
					// No icon.
					return null;
				case REQ_STATUS_ACCEPTED:
				case REQ_STATUS_DEFERRED:
				case REQ_STATUS_REJECTED:
					return null;
				default:
					return null;
				}
			} else if (StringImpl.equalsIgnoreCase(name, REQ_PRIORITY)) {
				switch (value) {
				case REQ_PRIORITY_ESSENTIAL:
					return new IconInfo(REQ_ICONS, 2);
				case REQ_PRIORITY_USEFUL:
					return new IconInfo(REQ_ICONS, 3);
				case REQ_PRIORITY_DESIRABLE:
					return new IconInfo(REQ_ICONS, 4);
				default:
					return null;
				}
			}
			return null;
		}

		/// <summary>
		/// Only the Name column of a folder shows its status icon.
		/// </summary>
		private static IconInfo getFolderIcon(Item item, Property prop) {
			string name = prop.getName();
			if (StringImpl.equalsIgnoreCase(name, "Name"))
				return getFolderStatusIcon((Folder)item);
			return null;
		}

		/// <summary>
		/// Works out the position in the folder status strip, which also indexes
		/// folderIconToolTips.
		/// </summary>
		private static int getFolderIconIndex(Folder folder) {
			// A disconnected server gives position 0 before any lock or cache lookup.
			if (!folder.getServer().isConnected())
				return 0;
			int itemState = 0;
			// Folders that are not effectively user visible use 13 when another user holds the
			// lock, 9 for the user's own lock, and 4 otherwise.
			if (!folder.getEffectiveUserVisible()) {
				if (ItemLockingModel.isLockedByAnotherUser(folder))
					itemState = 13;
				else if (itemState == 0 && ItemLockingModel.isMyLock(folder))
					itemState = 9;
				else
					itemState = 4;
			} else {
				string path = folder.getPath();
				string alternate = folder.getAlternatePathFragment();
				// A non-empty alternate path fragment drops the cached state, so the path-fragment
				// rules below decide instead.
				if (null != alternate && StringImpl.length(alternate) > 0)
					folderStates.remove(path);
				// The cached status ID from the previous call is read before the current status
				// overwrites it. An ID of 0 becomes 12 when another user holds the lock, or 8 for
				// the user's own lock.
				if (folderStates.containsKey(path)) {
					itemState = ((com.tormelin.Folder.Status) folderStates.get(path)).getID();
					if (itemState == 0 && ItemLockingModel.isLockedByAnotherUser(folder))
						itemState = 12;
					else if (itemState == 0 && ItemLockingModel.isMyLock(folder))
						itemState = 8;
				}
				com.tormelin.Folder.Status status = folder.getStatus();
				// New folders are not cached, so their next call starts without a previous state.
				if (!folder.isNew())
					folderStates.put(path, status);
				int statusVal = status.getID();
				// The current status is compared with the File.Status IDs; NEW gives 1 and MISSING
				// gives 2, and otherwise the cached value or 0 stays.
				if (statusVal == com.tormelin.File.Status.NEW.getID())
					itemState = 1;
				else if (statusVal == com.tormelin.File.Status.MISSING.getID())
					itemState = 2;
				// pathMatch is set when the alternate fragment differs from the default one,
				// compared with or without case depending on the folder.
				if (itemState != 1) {
					bool pathMatch = false;
					alternate = folder.getAlternatePathFragment();
					if (null != alternate) {
						string defFragment = folder.getDefaultPathFragment();
						if (folder.getCaseSensitiveFileNames())
							pathMatch = !(StringImpl.equals(defFragment, alternate));
						else
							pathMatch = !(StringImpl.equalsIgnoreCase(defFragment, alternate));
					}
					// When pathMatch is set, a missing folder becomes 7 and an ID of 0 becomes 15
					// or 11 by lock owner. Any other state, such as a cached 8, becomes 5.
					if (pathMatch) {
						if (itemState == 2)
							itemState = 7;
						else if (itemState == 0 && ItemLockingModel.isLockedByAnotherUser(folder))
							itemState = 15;
						else if (itemState == 0 && ItemLockingModel.isMyLock(folder))
							itemState = 11;
						else
							itemState = 5;
					}
				}
			}
			return itemState;
		}

		/// <summary>
		/// Uses the same index as getFolderStatusIcon and resolves the resource key through
		/// Res.getString.
		/// </summary>
		public static string getFolderIconToolTip(Folder folder) {
			string s =  folderIconToolTips[getFolderIconIndex(folder)];
			if (null == s)
				return null;
			return Res.getString(s);
		}

		public static IconInfo getFolderStatusIcon(Folder folder) {
			// Retrieve the current folder icon state for the specified folder.
			int itemState = getFolderIconIndex(folder);
			return new IconInfo(FOLDER_STATUS_ICONS, itemState);
		}

		/// <summary>
		/// Lock state alone picks the position: 16 when another user holds the lock, 12 for the
		/// user's own lock, 6 when the folder is unlocked.
		/// </summary>
		public static IconInfo getHasChildrenOverridenIconInfo(Folder folder) {
			if (ItemLockingModel.isLockedByAnotherUser(folder)) {
				return new IconInfo(FOLDER_STATUS_ICONS, 16);
			} else if (ItemLockingModel.isMyLock(folder)) {
				return new IconInfo(FOLDER_STATUS_ICONS, VCM_ICON_WIDTH);
			} else {
				return new IconInfo(FOLDER_STATUS_ICONS, 6);
			}
		}
	}
}
