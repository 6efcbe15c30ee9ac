/*
 * Static helpers that the GUI's file actions call to add, check in, check out, open and edit
 * version-controlled files through the SDK, plus label lookups, lock-to-permission rules,
 * end-of-line and encoding defaults from client options, and upkeep of workspace status records. A
 * check-in or check-out starts from a context object that carries the user's choices, turns those
 * into SDK CheckinOptions or CheckoutOptions, runs a manager and commits it. The SDK-wide default
 * encoding, and for check-out the server's client EOL, are process-wide state. add, checkin and
 * checkout swap in the per-operation value and put the saved one back in a finally block. After
 * each write the icon folder-state cache and the history display properties are cleared. Most
 * readers of client options call reloadIfNeeded on the default options before reading any value.
 */
using System;

using DateTime_Renamed = com.tormelin.util.DateTime;

namespace com.elrevia.tormelin.gui.model.action
{
	using ChangePackage = com.tormelin.ChangePackage;
	using CheckinManager = com.tormelin.CheckinManager;
	using CheckinOptions = com.tormelin.CheckinOptions;
	using CheckoutManager = com.tormelin.CheckoutManager;
	using CheckoutOptions = com.tormelin.CheckoutOptions;
	using CommandLineUtils = com.elrevia.tormelin.gui.util.CommandLineUtils;
	using ConfigFiles = com.tormelin.ConfigFiles;
	using File = com.tormelin.File;
	using FileBasedStatusManager = com.tormelin.FileBasedStatusManager;
	using Item = com.tormelin.Item;
	using Label = com.tormelin.Label;
	using Platform = com.tormelin.util.Platform;
	using Project = com.tormelin.Project;
	using RuntimeEnvironment = com.elrevia.tormelin.gui.util.RuntimeEnvironment;
	using ItemPropertyIcons = com.elrevia.tormelin.gui.view.ItemPropertyIcons;
	using Server = com.tormelin.Server;
	using TormeLinClientOptions = com.tormelin.TormeLinClientOptions;
	using View = com.tormelin.View;
	using ViewConfiguration = com.tormelin.ViewConfiguration;
	using ViewMember = com.tormelin.ViewMember;
	using MergePreview = com.tormelin.viewcomparemerge.MergePreview;
	using ObjectList = com.elrevia.tormelin.gui.util.ObjectList;
	using Encoding = com.tormelin.util.Encoding;
	using MD5 = com.tormelin.util.MD5;
	
	/// <summary>
	/// Every member is static. The only instance types are the nested operation and context
	/// classes.
	/// </summary>
	public class FileUtils
	{
		/// <summary> The global flag that causes the dialogs to reset the comment and the CP name fields.</summary>
		public static bool g_ResetComment = false;
		/// <summary> </summary>
		public static System.String g_lastComment = null;
		/// <summary> </summary>
		public static System.String g_lastCPname = null;
		
        /// <summary>
        /// Operation tag carried by the event that firePreCheckout sends to the listener manager.
        /// Its ID is the same string that PostCheckoutOperation returns, so listeners see both
        /// phases of a checkout under one operation ID.
        /// </summary>
        public class PreCheckoutOperation : ItemsOperation
        {
            public virtual System.String getID()
            {
                return "tormelin.file.checkout";
            }
        }

        /// <summary>
        /// Operation tag carried by the event that firePostCheckout sends after an open or edit
        /// checkout. It shares its ID with PreCheckoutOperation.
        /// </summary>
        public class PostCheckoutOperation : ItemsOperation
        {
            public virtual System.String getID()
            {
                return "tormelin.file.checkout";
            }
        }

        /// <summary>
        /// getExtension returns this for a name with no period.
        /// </summary>
        private const System.String EMPTY_STRING = "";
		
		private const System.String SYSPROP_TORMELIN_FILE_ENCODING = "tormelin.file.encoding";
		
		private const System.String CURRENT = "CURRENT";
		private const System.String MISSING = "MISSING";
		private const System.String OUT_OF_DATE = "OUT_OF_DATE";
		private const System.String UNKNOWN = "UNKNOWN";
		private const System.String MERGE = "MERGE";
		private const System.String NOT_LOCKED = "NOT_LOCKED";
		/// <summary>
		/// MessageFormat pattern for the exception that checkout throws when a view configuration
		/// is not label, time, tip or promotion-state based. The configuration itself fills {0}.
		/// </summary>
		private const System.String UNKNOWN_VIEW_CONFIG_ERR = "Unknown view configuration type: {0}.";
		/// <summary>
		/// Category passed to control.warn when the configured version of a file cannot be resolved
		/// from its history.
		/// </summary>
		public const System.String VERSION_NOT_FOUND = "VERSION_NOT_FOUND";
		/// <summary>
		/// Shown to the user in validateFileName's error message. The check itself is a switch over
		/// the same nine characters.
		/// </summary>
		public const System.String ILLEGAL_WINDOWS_FILENAME_CHARS = "[\\/:*?\"<>|]";
		/// <summary>
		/// getEOLValue compares the configured EOL option against these three names after
		/// lowercasing and trimming it.
		/// </summary>
		private const System.String CRLF_STRING = "crlf";
		private const System.String CR_STRING = "cr";
		private const System.String LF_STRING = "lf";
		private const System.String CR = "\r";
		private const System.String LF = "\n";
		private const System.String CRLF = "\r\n";
		/// <summary>
		/// getDefaultEOL returns one of these names as the fallback value for the client's
		/// default-EOL option.
		/// </summary>
		private const System.String EOL_CRLF = "CRLF";
		private const System.String EOL_CR = "CR";
		private const System.String EOL_LF = "LF";
		private const System.String NEW_LINE_R = "\r";
		private const System.String NEW_LINE_N = "\n";
		private const System.String NEW_LINE_R_N = "\r\n";
		private const System.String PERSONAL_OPTIONS_TRUE = "1";
		/// <summary>
		/// Placeholder in the alternate editor's options. editLocalFile replaces it with the file's
		/// canonical path.
		/// </summary>
		private const System.String FILE_ARG = "$file";
		/// <summary>
		/// The editor used on Windows when no alternate editor is enabled in client options.
		/// </summary>
		private const System.String NOTEPAD_EXE = "notepad.exe";
		/// <summary>
		/// verifyCheckoutProcess looks for this file name in the directory that holds the TormeLin
		/// XML configuration.
		/// </summary>
		private const System.String CHECKOUT_PROCESS_FILE = "checkout.properties";
		/// <summary>
		/// 262144 bytes (256 KiB). editLocalFile asks for confirmation before it hands a larger
		/// file to the platform's default edit action.
		/// </summary>
		private const long MAX_SUPPORTED_FILE_SIZE = 262144L;
		/// <summary>
		/// Client option key that getDefaultCheckinLock reads. The four action names below are the
		/// values it compares that option against.
		/// </summary>
		public const System.String SELECTED_RADIO_BUTTON = "Workspace::CheckinLockSelectedRadioButton";
		public const System.String GRAB_NON_EXCLUSIVE_ACTION = "GrabNonExclusiveLocks";
		public const System.String GRAB_EXCLUSIVE_ACTION = "GrabExclusiveLocks";
		public const System.String LEAVE_UNCHANGED_ACTION = "LeaveLocksUnchanged";
		public const System.String UNLOCK_ACTION = "DoUnlock";
		
		/// <param name="raw">options that may contain embedded quotes
		/// </param>
		/// <returns> raw with embedded quotes escaped
		/// </returns>
		public static System.String validateOptions(System.String raw)
		{
			// A null or empty string is returned as it is.
			if (raw != null && raw.Length > 0)
			{
				System.Text.StringBuilder buf = new System.Text.StringBuilder();
				// prev starts as '.', so a quote in the first position is treated as unescaped and
				// gets a backslash.
				char prev = '.', c = '.';
				for (int j = 0; j < raw.Length; j++)
				{
					c = raw[j];
					// A quote is escaped only when the character before it in the input is not a
					// backslash. For example, a"b becomes a\"b, while a\"b passes through
					// unchanged.
					if (c == '"' && prev != '\\')
						buf.Append("\\\"");
					else
						buf.Append(c);
					// prev tracks the input character, not what was appended, so the backslash
					// this loop inserts never affects the next check.
					prev = c;
				}
				raw = buf.ToString();
			}
			return raw;
		}
		
		/// <param name="source">
		/// </param>
		/// <returns> localized display name "File auto path [file]"
		/// </returns>
		public static System.String getNameAndDotNotationString(File source)
		{
			return Res.formatKey(ResIDs.FILE_METHOD_DIFF_LOCAL_FULL_NAME, new System.Object[] {source.getName(), source.getDotNotation()});
		}
		
		public static System.String getFullPath(File file)
		{
			// The canonical path resolves relative segments through java.io and can throw
			// IOException. check-in and checkout use this path when they call control.warn.
			return new java.io.File(file.getFullName()).getCanonicalPath();
		}
		
		public static System.String getNamePart(System.String fileName)
		{
			// Splits at the last period using an ordinal search. For example, "a.b.txt" gives
			// "a.b", and ".cfg" gives an empty string.
			int lastPeriod = fileName.LastIndexOf(".", StringComparison.Ordinal);
			if (lastPeriod == - 1)
				return fileName;
			else
				return fileName.Substring(0, lastPeriod);
		}
		
		public static System.String getExtension(System.String fileName)
		{
			// The extension keeps its leading period. For example, "a.b.txt" gives ".txt", and a
			// name with no period gives "".
			int lastPeriod = fileName.LastIndexOf(".", StringComparison.Ordinal);
			if (lastPeriod == - 1)
				return EMPTY_STRING;
			else
				return fileName.Substring(lastPeriod);
		}

        public static Label[] getRevisionLabels(View view)
		{
			// Returns every revision label of the view in SDKDisplayNames sort order, locked ones
			// included.
			return SDKDisplayNames.getSortedViewLabels(view, Label.LabelTypes.REVISION);
		}
		
		public static Label[] getBuildLabels(View view)
		{
			// Even after asking for BUILD labels, this keeps only those that report isBuildLabel
			// and are not deleted, in the same sorted order.
			Label[] labels = SDKDisplayNames.getSortedViewLabels(view, Label.LabelTypes.BUILD);
            System.Collections.Generic.List<Label> bl = new System.Collections.Generic.List<Label>();
			for (int j = 0; j < labels.Length; j++)
				if (labels[j].isBuildLabel() && !labels[j].isDeleted())
                    bl.Add(labels[j]);
            return bl.ToArray();
		}
		
		public static Label[] getNonFrozenRevisionLabels(View view)
		{
			Label[] labels = SDKDisplayNames.getSortedViewLabels(view, Label.LabelTypes.REVISION);
			// Leaves out locked (frozen) revision labels and keeps the sort order.
			ObjectList result = new ObjectList();
			for (int j = 0; j < labels.Length; j++)
				if (!labels[j].isLocked())
					result.add(labels[j]);
			// The array is sized from the filtered list, so toArray fills it exactly.
			Label[] reply = new Label[result.size()];
			result.toArray(reply);
			return reply;
		}
		
		public static Label[] getNonFrozenBuildLabels(View view)
		{
			Label[] labels = SDKDisplayNames.getSortedViewLabels(view, Label.LabelTypes.BUILD);
			ObjectList result = new ObjectList();
			for (int j = 0; j < labels.Length; j++)
				if (!labels[j].isLocked() && !labels[j].isDeleted() && labels[j].isBuildLabel())
					result.add(labels[j]);
			Label[] reply = new Label[result.size()];
			result.toArray(reply);
			return reply;
		}
		
		/// <summary> Method to create a revision label</summary>
		/// <returns> Label that corresponds to the requested name/view, will create if needed
		/// </returns>
		public static Label createRevisionLabel(System.String selectedName, View view)
		{
			// selectedName must not be null, because its Length is read. The labels are fetched
			// before that check.
			Label[] labels = getRevisionLabels(view);
			// An empty name creates nothing and returns null.
			if (selectedName.Length == 0)
			{
				return null;
			}
			
			// Names are matched with an exact, case-sensitive Equals, and the first match in sort
			// order wins. Because of this, repeated calls with the same name reuse one label.
			for (int j = 0; j < labels.Length; j++)
				if (labels[j].getName().Equals(selectedName))
					return labels[j];

			// The view is asked to create a revision label only when no existing revision label
			// has the requested name.
			return view.createRevisionLabel(selectedName, "", false);
		}

        /// <summary>
        /// Uses the same search as createRevisionLabel, but over non-deleted build labels, and it
        /// never creates one. It returns null for an empty name or when no label matches.
        /// </summary>
        public static Label findBuildLabel(System.String selectedName, View view)
		{
			Label[] labels = getBuildLabels(view);
			if (selectedName.Length == 0)
			{
				return null;
			}
			
			for (int j = 0; j < labels.Length; j++)
				if (labels[j].getName().Equals(selectedName))
					return labels[j];

			return null;
		}
		
        public static bool isUnresolvedMerge(File file)
		{
			View view = file.getView();
			// Only a file whose view is a MergePreview can be an unresolved merge. A file in any
			// other view gives false.
			if (view is MergePreview)
			{
				var itemDifference = ((MergePreview) view).getSession().getDifferencesForMergedItem(file);
				// A file with no recorded difference in the merge session counts as resolved.
				return itemDifference != null && itemDifference.isUnresolvedFileMerge();
			}
			return false;
		}
		
		public static int getDefaultCheckinLock()
		{
			var options = TormeLinClientOptions.getDefault();
			options.reloadIfNeeded();
			int checkinLock = - 1;
			// The clear-locks-on-check-in option overrides the radio-button choice and always
			// yields UNLOCKED.
			if (options.getFileClearLocksOnCheckIn())
			{
				checkinLock = ViewMember.LockType.UNLOCKED.getID();
			}
			else
			{
				// LEAVE_UNCHANGED_ACTION is passed as the fallback value, and it maps to
				// UNCHANGED.
				System.String radioButtonVal = options.getOption(SELECTED_RADIO_BUTTON, LEAVE_UNCHANGED_ACTION);
				if (LEAVE_UNCHANGED_ACTION.Equals(radioButtonVal))
				{
					checkinLock = ViewMember.LockType.UNCHANGED.getID();
				}
				else if (GRAB_NON_EXCLUSIVE_ACTION.Equals(radioButtonVal))
				{
					checkinLock = ViewMember.LockType.NON_EXCLUSIVE.getID();
				}
				else if (GRAB_EXCLUSIVE_ACTION.Equals(radioButtonVal))
				{
					checkinLock = ViewMember.LockType.EXCLUSIVE.getID();
				}
				else
				/* typically, the last radio button selected is UNLOCK */
				{
					// Any value other than the three matched above gives UNLOCKED, including
					// UNLOCK_ACTION and any unknown string.
					checkinLock = ViewMember.LockType.UNLOCKED.getID();
				}
			}
			return checkinLock;
		}

        public static Boolean getClientMarkUnlockedFilesReadOnly()
		{
			var options = TormeLinClientOptions.getDefault();
			options.reloadIfNeeded();
			return options.getFileMarkUnlockedFilesReadOnly();
		}

        public static Boolean getProjectMarkUnlockedFilesReadOnly(Project project)
		{
			try
			{
                // Reads the project's MarkUnlockedFilesReadOnly property. Any exception from the
                // lookup or read is swallowed and gives false.
                var propMarkUnlockedFilesReadOnly = project.getType().getProperties().find("MarkUnlockedFilesReadOnly");
                Object value_Renamed = project.getValue(propMarkUnlockedFilesReadOnly);
				
				// Only a boxed java.lang.Boolean counts. A null value or any other type falls
				// through to false.
				if (value_Renamed is java.lang.Boolean)
                    return ((java.lang.Boolean)value_Renamed).booleanValue();
			}
			catch (System.Exception)
			{
			}
			return false;
		}

        public static Boolean getMarkUnlockedFilesReadOnly(Project project)
		{
			// True if either the client option or the project property says so. Because of the
			// short-circuit ||, the project property is read only when the client option is false.
			bool value_Renamed = getClientMarkUnlockedFilesReadOnly() || getProjectMarkUnlockedFilesReadOnly(project);
			return value_Renamed;
		}
		
		public static bool verifyCheckoutProcess()
		{
			try
			{
                java.io.File conFile = ConfigFiles.getTormeLinXML();
                // The checkout process file must sit beside the TormeLin XML config file, and a
                // directory of that name doesn't count.
                java.io.File cfgFile = new java.io.File(conFile.getParent(), CHECKOUT_PROCESS_FILE);
                return cfgFile.exists() && !cfgFile.isDirectory();
			}
			catch (java.io.IOException)
			{
			}
			// Reached only when getting the configuration file's location throws IOException.
			return false;
		}

        public static bool verifyProcessItem(Item actualProcessItem, Project project, bool linkItems, bool required, ErrorHandler handler)
		{
			// When no process item is chosen and none is required, the method passes. When one is
			// required, it warns and fails.
			if (actualProcessItem == null)
			{
				if (required)
				{
					System.String msg = Res.getString(ResIDs.FILE_METHOD_SELECT_PROCESS_ITEM_MSG);
					msg = Res.formatKey(ResIDs.FILE_METHOD_REQUIRED_BY_PROCESS_SETTINGS_WARNING_MSG, new System.Object[]{msg});
					UserInput.showWarning(handler, msg);
					return false;
				}
			}
			else
			{
				// An item that is present is checked for a valid state before the linking flag. So
				// an invalid item is reported even when linking is off.
				if (!ProcessItem.getValidProcessItemState(actualProcessItem, project, false))
				{
					UserInput.showWarning(handler, ProcessItem.getProcessItemErrorMsg());
					return false;
				}
				
				// A chosen process item is rejected when linking is disabled, because it could not
				// be linked to the checked-in files.
				if (!linkItems)
				{
					UserInput.showWarning(handler, Res.getString(ResIDs.FILE_METHOD_LINKING_REQUIRED_WARNING_MSG));
					return false;
				}
			}
			return true;
		}

        public static void fixReadOnlyForMissingOrOutOfDateFile(java.io.File filePath, int lockState)
		{
			// lockState holds a ViewMember.MyLock ID, not a LockType ID. Nothing happens when the
			// file does not exist on disk.
			if (!filePath.exists())
				return ;

            // Only an exclusive or non-exclusive lock held by the current user leaves the file
            // writable. Every other value, including IDs not listed here, makes it read-only.
            if (lockState == ViewMember.MyLock.NOT_LOCKED_BY_ME.getID())
            {
                Platform.setFileWritable(filePath, false);
            }
            else if (lockState == ViewMember.MyLock.EXCLUSIVELY_LOCKED_BY_ME.getID())
            {
                Platform.setFileWritable(filePath, true);
            }
            else if (lockState == ViewMember.MyLock.NON_EXCLUSIVELY_LOCKED_BY_ME.getID())
            {
                Platform.setFileWritable(filePath, true);
            }
            else
            {
                Platform.setFileWritable(filePath, false);
            }
		}

        public static void fixReadOnlyForCurrentFile(File file, int lockType)
		{
            java.io.File filePath = new java.io.File(file.getFullName());
			// Nothing happens if the working file is absent.
			if (!filePath.exists())
				return ;

            // lockType is a LockType ID. Unlike the missing or out-of-date variant, an ID matching
            // none of the four branches leaves the permissions untouched.
            if (lockType == ViewMember.LockType.UNLOCKED.getID())
            {
                Platform.setFileWritable(filePath, false);
            }
            else if ((lockType == ViewMember.LockType.EXCLUSIVE.getID()))
            {
                Platform.setFileWritable(filePath, true);
            }
            else if ((lockType == ViewMember.LockType.NON_EXCLUSIVE.getID()))
            {
                Platform.setFileWritable(filePath, true);
            }
            else if ((lockType == ViewMember.LockType.UNCHANGED.getID()))
            {
                // UNCHANGED means the requested lock did not change, so the file's current lock
                // decides. For example, a file already held EXCLUSIVE stays writable, while one
                // with no lock becomes read-only.
                if (file.getMyLockType().getID() == ViewMember.LockType.EXCLUSIVE.getID() || file.getMyLockType().getID() == ViewMember.LockType.NON_EXCLUSIVE.getID())
                {
                    Platform.setFileWritable(filePath, true);
                }
                else
                {
                    Platform.setFileWritable(filePath, false);
                }
            }
		}

        private static System.String getFileEncodingPreference()
        {
            // Reads the SDK-wide default encoding, which is process-global. add, checkin and
            // checkout save it here before they override it.
            return Encoding.getDefaultTormeLinEncoding().getName();
        }

        private static void setFileEncodingPreference(System.String enc)
        {
            // Writes the process-wide default. Callers restore the saved name in a finally block
            // so a per-operation encoding does not outlive the operation.
            Encoding.setDefaultTormeLinEncoding(Encoding.forName(enc));
        }

        public static bool requiresCheckinComment(Project project)
        {
            return project.isForceCheckinReasonRequired();
        } 

        public static bool checkinRequiresLock(Project project)
        {
            return project.isRequireLockForCheckin();
        }

		/// <summary> Method to add a file (version 2.0 and later)
		/// 
		/// 
		/// if the file was sucessfully checked in
		/// </summary>
		public static bool add(AddFileContext context, File file, ReasonContext reasonContext, OperationControl control)
		{
			// A null file, or one that already exists in the repository, returns false without a
			// warning. Only new files can be added.
			if (file == null)
				return false;
			if (!file.isNew())
				return false;
			
			// The description comes from the context first. If it is null, the user is prompted
			// through reasonContext with true as the second argument. A null answer means the user
			// cancelled.
			System.String description = context.getDescription();

			if (description == null)
			{
				// reason wasn't required, make sure we have one here
				description = reasonContext.getReason(file, true, "");
				if (description == null)
				{
					control.userCancled();
					return false;
				}
			}
			
			
			// The current default encoding is saved before the context's encoding, if any,
			// replaces it. A null context encoding leaves the default as it is.
			System.String mergeEncoding = getFileEncodingPreference();
			System.String encoding = context.getFileEncoding() != null ? context.getFileEncoding().getPlatformName() : null;
			try
			{
				if (encoding != null)
					setFileEncodingPreference(encoding);
				
				CheckinOptions opts = new CheckinOptions(file.getView());
				opts.setLockType(ViewMember.LockType.fromID(context.getLockStatus()));
				opts.setUpdateStatus(context.getUpdateStatus());
				// The check-in reason is taken from context.getReason() directly, separately from
				// the description resolved above.
				opts.setCheckinReason(context.getReason());
                java.io.File fileInfo = new java.io.File(file.getFullName());
                // addFile sets the name and description, commits, and clears the shared comment
                // fields and caches.
                addFile(fileInfo, file, file.getName(), description, opts);
            }
			finally
			{
				// The finally block restores the encoding even when addFile throws. In that case
				// no label is attached and no local-file handling happens.
				setFileEncodingPreference(mergeEncoding);
			}

			Label rl = context.getRevisionLabel();
			if (rl != null)
				rl.attachTo(file);

            // Deleting the working file takes precedence. The read-only marking runs only when the
            // file is kept.
            if (context.getDeleteWorkingFiles())
                file.deleteLocalFile(new java.io.File(file.getFullName()));

            else if (context.getMarkUnlockedFilesReadOnly())
                fixReadOnlyForCurrentFile(file, context.getLockStatus());
			
			return true;
		}
		
		public static void updateCheckoutProcessItem(Item processItem, int allCount, IViewMembers succeededItems, bool markProcessItemOpen, bool linkProcessItem)
		{
			if (processItem != null)
			{
				// The process item's cache is refreshed first, so the lock and state checks below
				// see current data.
				processItem.getCache().refresh();
				
				// markOpen starts true. If marking is skipped, linking still goes ahead, and only
				// a failed mark attempt blocks it.
				bool markOpen = true;
				
				// The item is marked open only when every requested item succeeded and no other
				// user holds its lock. For example, if allCount is 3 and 2 succeeded, marking is
				// skipped, but those 2 files are still linked when linkProcessItem is true.
				if (markProcessItemOpen && ((allCount) == succeededItems.size()) && (!ProcessItem.isLockedByAnotherUser(processItem)))
				{
					markOpen = ProcessItem.markProcessItemOpen(processItem);
				}
				
				if (linkProcessItem)
				{
					if (markOpen)
					{
						for (int i = 0; i < succeededItems.size(); i++)
						{
							var vm = succeededItems.getAt(i);
							// Only File members of the succeeded list are linked. Other view
							// members are skipped.
							if (vm is File)
								ProcessItem.linkProcessItem((File) vm, processItem);
						}
					}
				}
			}
		}
		
		/// <summary> Method to check in a file (version 2.0)
		/// 
		/// 
		/// if the file was sucessfully checked in
		/// </summary>
		public static bool checkin(CheckinContext context, File file, ReasonContext reasonContext, OperationControl control)
		{
			if (file == null)
				return false;
			// Only files that already exist in the repository can be checked in. New files go
			// through add.
			if (file.isNew())
				return false;
			
			System.String reason = context.getReason();
			
			// A null reason in the context means none was required up front. One is still
			// requested here, with false as the second argument, and null means the user
			// cancelled.
			if (reason == null)
			{
				// reason wasn't required, make sure we have one here
				reason = reasonContext.getReason(file, false, "");
				if (reason == null)
				{
					control.userCancled();
					return false;
				}
			}
			
			// When the project requires a lock for check-in, a file locked by another user is
			// refused before any status checks.
			if (checkinRequiresLock(file.getView().getProject()) && ItemLockingModel.isLockedByAnotherUser(file))
			{
				control.warn(NOT_LOCKED, getFullPath(file), Res.getString(ResIDs.FILE_METHOD_EXCLUSIVE_LOCK_REQUIRED_WARNING_MSG));
				return false;
			}
			
			bool force = context.getForceCheckin();
			var current = file.getStatus().getID();
			// A missing working file is refused even when force is set.
			if (current == File.Status.MISSING.getID())
			{
				control.warn(MISSING, getFullPath(file), Res.getString(ResIDs.FILE_METHOD_FILE_NOT_PRESENT_WARNING_MSG));
				return false;
			}
			else if (!force)
			{
				// A file that is already current has nothing to check in, but a requested lock
				// change is still applied with putLock before the warning. For example, checking
				// in a current file with EXCLUSIVE chosen takes the lock and returns false.
				if (current == File.Status.CURRENT.getID())
				{
                    if (context.getLockStatus() != ViewMember.LockType.UNCHANGED.getID())
                    {
                        file.putLock(ViewMember.LockType.fromID(context.getLockStatus()), false);
                        if (context.getMarkUnlockedFilesReadOnly())
                            fixReadOnlyForCurrentFile(file, context.getLockStatus());
                    }
					control.warn(CURRENT, getFullPath(file), Res.getString(ResIDs.FILE_METHOD_FILE_ALREADY_CURRENT_WARNING_MSG));
					return false;
				}
				else if (current == File.Status.OUT_OF_DATE.getID())
				{
					control.warn(OUT_OF_DATE, getFullPath(file), Res.getString(ResIDs.FILE_METHOD_FILE_OUT_OF_DATE_WARNING_MSG));
					return false;
				}
				else if (current == File.Status.UNKNOWN.getID())
				{
					control.warn(UNKNOWN, getFullPath(file), Res.getString(ResIDs.FILE_METHOD_UNKNOWN_STATUS_WARNING_MSG));
					return false;
				}
				else if (current == File.Status.MERGE.getID())
				{
					System.String newMessage = Res.getString(ResIDs.FILE_METHOD_MERGE_ON_CHECKIN_WARNING_MSG);
					control.warn(MERGE, getFullPath(file), newMessage);
					return false;
				}
			}
			
			// The encoding is handled the same way as in add: saved, overridden when the context
			// has one, and restored in the finally block.
			System.String mergeEncoding = getFileEncodingPreference();
			System.String encoding = context.getFileEncoding() != null ? context.getFileEncoding().getPlatformName() : null;
			try
			{
				if (encoding != null)
					setFileEncodingPreference(encoding);
				
				var checkinOptions = new CheckinOptions(file.getView());
				checkinOptions.setCheckinReason(reason);
				checkinOptions.setLockType(ViewMember.LockType.fromID(context.getLockStatus()));
				checkinOptions.setForceCheckin(context.getForceCheckin());
				checkinOptions.setEOLFormat(context.getEOLFormat());
				checkinOptions.setUpdateStatus(context.getUpdateStatus());
                var fileInfo = new java.io.File(file.getFullName());
                checkinFile(fileInfo, file, checkinOptions);
			}
			finally
			{
				setFileEncodingPreference(mergeEncoding);
			}
			
			// Deleting the working file takes precedence over marking it read-only.
			if (context.getDeleteWorkingFiles())
				file.deleteLocalFile(new java.io.File(file.getFullName()));
            
            else if (context.getMarkUnlockedFilesReadOnly())
                fixReadOnlyForCurrentFile(file, context.getLockStatus());

			Label rl = context.getRevisionLabel();
			
			if (rl != null)
			{
				// With move enabled, the label is moved to this revision. Otherwise it is attached
				// only if no attached label already has the same ID, so an existing attachment is
				// never duplicated.
				if (context.getMoveLabelIfAssigned())
					rl.moveItem(file);
				else
				{
					Label[] labels = file.getAttachedLabels();
					bool found = false;
					for (int j = 0; j < labels.Length; j++)
					{
						if (labels[j].getID() == rl.getID())
						{
							found = true;
							break;
						}
					}
					if (!found)
						rl.attachTo(file);
				}
			}
			
			return true;
		}
		
		/// <summary> Method to check out a file (version 2.0 and later)
		/// 
		/// 
		/// if the file was sucessfully checked out
		/// </summary>
		public static bool checkout(CheckoutContext context, File file, OperationControl control, ErrorHandler h)
		{
			// Checks out the version chosen by the context's view configuration, not forcibly this
			// exact object.
			return checkout(context, file, control, h, false);
		}
		
		public static bool checkout(CheckoutContext context, File file, OperationControl control, ErrorHandler h, bool thisVersion)
		{
			// With no original file, the overload below treats the file itself as the original.
			return checkout(context, file, (File) null, control, h, thisVersion);
		}

        public static bool checkout(CheckoutContext context, File file, File origFile, OperationControl control, ErrorHandler h, bool thisVersion)
		{
			if (file == null)
				return false;

			if (file.isNew())
				return false;
			
			// The control's error handler is preferred. The passed handler h is used only when
			// there is no control or the control returns null.
			ErrorHandler handler = null;
            if (control != null)
                handler = control.getErrorHandler();
			if (handler == null)
				handler = h;
			
			
			java.io.File fileInfo = null;
			// Where the file is written: the working path by default, or the context's alternate
			// location.
			bool useAlternateLocation = context.getAlternateLocation() != null;
			bool retainDirStructure = context.getRetainDirStructureOnCheckOut();
			if (useAlternateLocation)
			{
				if (retainDirStructure)
				{
					// To keep the folder structure, the view's root folder name is stripped from
					// the start of the parent hierarchy. For example, if the hierarchy is
					// "Root/src" and the root is "Root", the alternate location "C:/out" gives
					// "C:/out/src" with the file name appended.
					System.String parentFolderHierarchy = file.getParentFolderHierarchy();
					System.String rootPath = file.getView().getRootFolder().getName();
					System.Text.StringBuilder phBuf = new System.Text.StringBuilder(parentFolderHierarchy);
					if (phBuf.ToString().IndexOf(rootPath, StringComparison.Ordinal) == 0)
						phBuf.Remove(0, rootPath.Length);
                    fileInfo = new java.io.File(context.getAlternateLocation().getPath() + phBuf.ToString(), file.getName());
				}
				else
					fileInfo = new java.io.File(context.getAlternateLocation(), file.getName());
			}
			else
				fileInfo = new java.io.File(file.getFullName());
			
			var vc = context.getViewConfiguration();
			bool forceCheckout = context.isForceCheckout();
			int lockState = context.getLockStatus();
			bool useTimestamp = context.getTimeStampNow();
			bool hasEol = context.getEOL() != null;
			bool digest = context.getUpdateStatus();

            File vcFile = null;

            // The server's client EOL is saved here and put back in the finally block, because
            // setting it affects the whole client context.
            Platform.EOL clientEOL = file.getServer().getClientContext().getEOL();
			System.String mergeEncoding = getFileEncodingPreference();
			System.String encoding = context.getFileEncoding() != null ? context.getFileEncoding().getPlatformName() : null;
			try
			{
				// setup client context
				if (hasEol)
					file.getServer().getClientContext().setEOL(Platform.EOL.fromEOL(context.getEOL()));
				
				if (encoding != null)
					setFileEncodingPreference(encoding);
				
				// get the desired file based on vc
				if (vc != null && !thisVersion)
				{
					// origFile becomes the tip object so that, later on, a version resolved from
					// history can be told apart from it.
					origFile = file;
					
					if (vc.isLabelBased())
						vcFile = (File) file.getFromHistory(vc.getLabel());
					else if (vc.isTimeBased())
						vcFile = (File) file.getFromHistory(vc.getTime());
					else if (vc.isTip())
                        vcFile = file;
                    else if (vc.isPromotionStateBased())
                    {
                        // For a promotion-state configuration, the matching state's label picks
                        // the version. A label ID of -1 means the tip. If no state matches, vcFile
                        // stays null and the version-not-found warning follows.
                        var pStates = file.getView().getPromotionModel().getPromotionStates();
                        for (int i = 0; i < pStates.Length; i++)
                        {
                            if (pStates[i].getID() == vc.getPromotionState().getID())
                            {
                                if (pStates[i].getLabel().getID() == -1)
                                {
                                    vcFile = file;
                                }
                                else
                                {
                                    vcFile = (File) file.getFromHistory(pStates[i].getLabel());
                                }

                                break;
                            }
                        }
                    }
					else
					{
						throw new java.lang.RuntimeException(java.text.MessageFormat.format(UNKNOWN_VIEW_CONFIG_ERR, new System.Object[] {vc}));
					}
					
					// A label or time with no matching history also lands here. The warning is
					// raised and the method returns false.
					if (vcFile == null)
					{
						control.warn(VERSION_NOT_FOUND, getFullPath(file), Res.getString(ResIDs.FILE_METHOD_FILE_VERSION_NOT_FOUND_WARNING_MSG));
						return false;
					}
				}
                else
                {
                    vcFile = file;      // file->vcFile
                    if (origFile == null)
                        origFile = file;
                }

				// Status-driven handling applies only to a non-forced checkout into the working
				// location. Forced checkouts and alternate locations always write the file.
				if (!forceCheckout && !useAlternateLocation)
				{
					int st = vcFile.getStatus().getID();
					
					bool checkedout = false;
					// A historical version reads as MODIFIED against the working file. When it has
					// the same path and the tip is current or out of date, it is treated as out of
					// date, and the checkout is forced so the older content replaces the working
					// file.
					if (st == File.Status.MODIFIED.getID() && vcFile != origFile && vcFile.isFromHistory() && vcFile.getFullName().Equals(origFile.getFullName()))
					{
						// we are fetching a specific version of a given file
						// so get the current status of that file
						int ost = origFile.getStatus().getID();
						if (ost == File.Status.CURRENT.getID() || ost == File.Status.OUT_OF_DATE.getID())
						{
							// we need to check out to make our new info take
							st = File.Status.OUT_OF_DATE.getID();
							checkedout = true;
						}
					}
					
					// A missing or out-of-date file is written directly, with the context's lock,
					// timestamp, EOL and update-status choices, and the read-only helper then
					// adjusts the written file.
					if (st == File.Status.MISSING.getID() || st == File.Status.OUT_OF_DATE.getID())
					{
						CheckoutOptions opts = new CheckoutOptions(vcFile.getView());
						opts.setLockType(ViewMember.LockType.fromID(lockState));
						opts.setTimeStampNow(useTimestamp);
						opts.setEOLFormat(hasEol?File.EOLFormat.PLATFORM:null);
						opts.setUpdateStatus(digest);

                        if (checkedout)
                            opts.setForceCheckout(true);

                        CheckoutManager mgr = vcFile.getView().createCheckoutManager(opts);
						mgr.checkoutTo(vcFile, fileInfo);
						mgr.commit();
                        // The icon and history caches are cleared after writing so that displays
                        // re-read the new state.
                        ItemPropertyIcons.folderStates.clear();
                        SDKDisplayNames.clearHistoryClientProperties();
						// mark the file read-only if so desired
						if (context.getMarkUnlockedFilesReadOnly())
							fixReadOnlyForMissingOrOutOfDateFile(fileInfo, lockState);
					}
                    else if (st == File.Status.CURRENT.getID())
                    {
                        // just change the lock status if required
                        if (lockState != ViewMember.LockType.UNCHANGED.getID())
                        {
                            // For a current file, nothing is written. Only a lock change other
                            // than UNCHANGED is applied, followed by the optional read-only fix.
                            bool includeLock = false;
                            vcFile.putLock(ViewMember.LockType.fromID(lockState), includeLock);
                            if (context.getMarkUnlockedFilesReadOnly())
                                fixReadOnlyForCurrentFile(vcFile, lockState);
                        }
                    }
                    else if (st == File.Status.MODIFIED.getID())
                    {
                        // ask the user whether the modified local file should be overwritten
                        System.String newMessage = Res.formatKey(ResIDs.FILE_METHOD_FILE_HAS_CHANGED_WARNING_MSG, new System.Object[] {fileInfo.getCanonicalPath()});
                        Object rv = UserInput.yesNoCancelWarn(handler, newMessage);
                        // Yes overwrites the modified working file with a forced checkout. No
                        // returns false without reporting a cancel. Any other answer reports a
                        // cancel through the control.
                        if (ErrorHandlerOption.YES.Equals(rv))
                        {
                            var opts = new CheckoutOptions(vcFile.getView());
                            opts.setLockType(ViewMember.LockType.fromID(lockState));
                            opts.setTimeStampNow(useTimestamp);
                            opts.setEOLFormat(hasEol?File.EOLFormat.PLATFORM:null);
                            opts.setUpdateStatus(digest);
                            opts.setMarkUnlockedFilesReadOnly(context.getMarkUnlockedFilesReadOnly());

                            opts.setForceCheckout(true);
                            var mgr = vcFile.getView().createCheckoutManager();
                            mgr.setOptions(opts);
                            mgr.checkoutTo(vcFile, fileInfo);
                            mgr.commit();
                            ItemPropertyIcons.folderStates.clear();
                            SDKDisplayNames.clearHistoryClientProperties();
                        }
                        else if (ErrorHandlerOption.NO.Equals(rv))
                            return false;
                        else
                        {
                            control.userCancled();
                            return false;
                        }
                    }
					else if (st == File.Status.UNKNOWN.getID() || st == File.Status.MERGE.getID())
					{
						// ask the user if the local file should be overwritten by merging 
						String newMessage = Res.formatKey(ResIDs.FILE_METHOD_FILE_MUST_MERGE_WARNING_MSG, new System.Object[] {fileInfo.getCanonicalPath()});
						System.Object rv = UserInput.yesNoCancelWarn(handler, newMessage);
						if (ErrorHandlerOption.YES.Equals(rv))
						{
							// Yes hands the file off to MergeUtils and returns its result
							// directly, so the revision-label update below is skipped on this
							// path.
							return MergeUtils.doCheckoutMerge(context, file, vcFile, handler, control);
						}
						else if (ErrorHandlerOption.NO.Equals(rv))
						{
							return false;
						}
						else
						{
							control.userCancled();
							return false;
						}
					}
					else if (st == File.Status.NEW.getID())
					{
						// ignore
						return false;
					}
				}
				else
				{
					// forced checkout or alternate location
					var opts = new CheckoutOptions(vcFile.getView());
					// The forced or alternate-location path sets the same options as above and
					// passes read-only marking through the options instead of the helper.
					opts.setLockType(ViewMember.LockType.fromID(lockState));
					opts.setTimeStampNow(useTimestamp);
					opts.setEOLFormat(hasEol?File.EOLFormat.PLATFORM:null);
					opts.setUpdateStatus(digest);
					opts.setMarkUnlockedFilesReadOnly(context.getMarkUnlockedFilesReadOnly());
					var mgr = vcFile.getView().createCheckoutManager();
					mgr.setOptions(opts);
					mgr.checkoutTo(vcFile, fileInfo);
					mgr.commit();
                    ItemPropertyIcons.folderStates.clear();

				}
				
				// update the revision label if needed				
				if (context is CheckoutProcessContext)
				{
					var cpc = (CheckoutProcessContext) context;
					Label rl = cpc.getRevisionLabel();
					
					if (rl != null)
					{
						if (cpc.getMoveLabelIfAssigned())
							rl.moveItem(file);
						else
						{
							Label[] labels = file.getAttachedLabels();
							bool found = false;
							for (int j = 0; j < labels.Length; j++)
							{
								if (labels[j].getID() == rl.getID())
								{
									found = true;
									break;
								}
							}
							if (!found)
								rl.attachTo(file);
						}
					}
				}
				
				// Also reached for statuses none of the branches handle, so those count as
				// success.
				return true;
			}
			finally
			{
				// Runs on every exit path, including early returns and exceptions, so the client
				// EOL and the default encoding are always restored.
				if (hasEol)
					file.getServer().getClientContext().setEOL(clientEOL);
				setFileEncodingPreference(mergeEncoding);
			}
		}
		
		public static System.String getClientAutoEOL()
		{
			var options = TormeLinClientOptions.getDefault();
			options.reloadIfNeeded();
			
			// null means EOL conversion is off. Otherwise the configured name is turned into the
			// actual characters.
			if (options.getFilePerformEOLConversion())
			{
				// When the option is absent, the platform's own EOL name is used. For example, a
				// setting of " LF " becomes "\n", and an unrecognized name becomes "\r\n".
				return getEOLValue(options.getOption("File Component::Default EOL", getDefaultEOL()).Trim());
			}
			else
			{
				return null;
			}
		}
		
		// only for default tormelin property settings
		private static System.String getDefaultEOL()
		{
			// Maps the platform's line separator to an option name. Any separator other than the
			// three known ones falls back to "CRLF".
			System.String eol = Platform.getEOL();
			if (eol.Equals("\r"))
				return EOL_CR;
			if (eol.Equals("\r\n"))
				return EOL_CRLF;
			if (eol.Equals("\n"))
				return EOL_LF;
			else
				return EOL_CRLF;
		}
		
		private static System.String getEOLValue(System.String name)
		{
			// The match ignores case and surrounding spaces, and any other name yields CRLF.
			System.String lowerCaseName = name.ToLower().Trim();
			if (lowerCaseName.Equals(CRLF_STRING))
				return CRLF;
			if (lowerCaseName.Equals(CR_STRING))
				return CR;
			if (lowerCaseName.Equals(LF_STRING))
				return LF;
			else
				return CRLF;
		}
		
		public static System.Boolean eolOptionsApplicable(IViewMembers items)
		{
            bool applicable = true;
			// When CAEUpdateStatusOp reports it is available, the method returns false before any
			// item is examined.
			if (CAEUpdateStatusOp.isAvailable()) return false;
			bool allNewOrBinary = true;
			bool allEOLSetToNone = true;
			// Only File members count. New or binary files are skipped, and the loop stops at the
			// first text file whose EOL format is null or CLIENT_DEFINED.
			for (int i = 0; i < items.size(); i++)
			{
				var vm = items.getAt(i);
				
				if (vm is File)
				{
					File f = (File) vm;
                    if (!f.isNew() && !f.isBinary())
                    {
                        allNewOrBinary = false;
                        if (f.getEOLFormat() == null || f.getEOLFormat().Equals(File.EOLFormat.CLIENT_DEFINED))
                        {
                            allEOLSetToNone = false;
                            break;
                        }
                    }
				}
			}
			return allNewOrBinary ^ applicable && allEOLSetToNone ^ applicable;
		}
		
		public static System.Boolean getClientTimestampNow()
		{
            bool ts_option = true;
			var options = TormeLinClientOptions.getDefault();
			options.reloadIfNeeded();
            return options.getFileUseModifiedTimeStamp() ^ ts_option;
		}
		
		public static System.String getDefaultMergeEncoding()
		{
			// DefaultCheckoutContext.getDefaultMergeEncoding delegates here, so default contexts
			// report no merge encoding.
			return null;
		}
		
		/// <summary> get the client's check-out default value from client options</summary>
		/// <returns> the get-default lock value
		/// </returns>
		/// <throws>  java.io.IOException if cannot read client options </throws>
		public static int getDefaultCheckoutLock()
		{
			var options = TormeLinClientOptions.getDefault();
			options.reloadIfNeeded();
			// There are only two outcomes: EXCLUSIVE when the client option says to lock on
			// check-out, and UNCHANGED otherwise.
			return (options.getFileLockFilesExclusivelyOnCheckOut() == false)?ViewMember.LockType.UNCHANGED.getID():ViewMember.LockType.EXCLUSIVE.getID();
		}

        public static string verifyProcessItemMessage(Item actualProcessItem, Project project, bool linkItems, bool required)
        {

            // Runs the same checks as verifyProcessItem but returns text instead of showing it.
            // With no item, the plain select message is returned even when the item is not
            // required, and null is returned only when all checks pass.
            if (actualProcessItem == null)
            {
                var msg = Res.getString(ResIDs.FILE_METHOD_SELECT_PROCESS_ITEM_MSG);
                if (required)
                {
                    msg = Res.formatKey(ResIDs.FILE_METHOD_REQUIRED_BY_PROCESS_SETTINGS_WARNING_MSG, new System.Object[] { msg });
                }
                return msg;
            }
            else if (!ProcessItem.getValidProcessItemState(actualProcessItem, project, false))
            {
                return ProcessItem.getProcessItemErrorMsg();
            }
            else if (!linkItems)
            {
                return Res.getString(ResIDs.FILE_METHOD_LINKING_REQUIRED_WARNING_MSG);
            }
            return null;
        }
		
		/// <param name="file">
        /// </param>
        /// <param name="handler">
        /// </param>
        public static void openFile(File file, ErrorHandler handler)
        {
            // Opens the file with the platform's launcher, after offering to fetch it first if it
            // is missing or out of date.
            handleOpenEdit(file, handler, true, null);
        }

        public static void editFile(File file, ErrorHandler handler)
        {
            // Like openFile, but opens the file in the configured editor instead.
            handleOpenEdit(file, handler, false, null);
        }

        public static void setCheckoutEOLChars(CheckoutOptions opts, System.String eol)
        {
            // A null eol, or one that File.EOLFormat.fromEOL does not recognize, leaves the
            // options unchanged.
            if (eol != null)
            {
                File.EOLFormat format = File.EOLFormat.fromEOL(eol);
                if (format != null)
                    opts.setEOLFormat(format);
            }
        }

        private static void firePreCheckout(File f)
        {
            OperationListenerManager h = OperationListenerManager.getManager();
            // Listeners receive a one-item list that holds only this file. The pre hook runs
            // before the pre sub-hook.
            ViewMemberList l = new ViewMemberList();
            l.add(f);
            PreItemsOpEvent e = new PreItemsOpEvent(f, l, new PreCheckoutOperation());
            h.preHookItems(e);
            h.preSubHookItems(e);
        }

        private static void firePostCheckout(File f)
        {
            OperationListenerManager h = OperationListenerManager.getManager();
            ViewMemberList i = new ViewMemberList();
            // The file goes in the first list. The same empty list j is passed for both of the
            // remaining list arguments, and the sub-hook runs before the main hook.
            ViewMemberList j = new ViewMemberList();
            i.add(f);
            PostItemsOpEvent e = new PostItemsOpEvent(f, i, j, j, new PostCheckoutOperation());
            h.postSubHookItems(e);
            h.postHookItems(e);
        }

		private static void handleOpenEdit(File file, ErrorHandler handler, bool open, object parent)
		{
			Server server = file.getServer();
			// With no server or a disconnected one, nothing happens, not even opening the local
			// file.
			if (server == null || !server.isConnected())
				return;
			
            java.io.File fileInfo = new java.io.File(file.getFullName());
			bool useTimestamp = getClientTimestampNow();
			bool useEol = getClientAutoEOL() != null;
            bool protectsLocalFile = getMarkUnlockedFilesReadOnly(file.getView().getProject());
			// A missing file can only be opened after it is fetched. Any answer other than yes
			// returns without opening anything.
			if (file.getStatus().getID() == File.Status.MISSING.getID())
			{
				// see if we want to proceed
				System.String newMessage = Res.formatKey(ResIDs.CHECKOUT_MISSING_FILE_QUESTION, new System.Object[]{fileInfo.getCanonicalPath()});
				if (ErrorHandlerOption.YES.Equals(UserInput.yesNoCancel(handler, newMessage, 3)))
				{
                    FileUtils.firePreCheckout(file);
					CheckoutOptions opts = new CheckoutOptions(file.getView());
                    // Open and edit fetch the file without changing its lock, using client
                    // defaults for the timestamp, EOL, status update and read-only marking.
                    opts.setLockType(ViewMember.LockType.UNCHANGED);
                    opts.setTimeStampNow(useTimestamp);
                    if (useEol)
                        opts.setEOLFormat(File.EOLFormat.PLATFORM);
                    else
                        opts.setEOLFormat(null);
                    System.String eol = getClientAutoEOL();
                    // The client's EOL characters are applied after the PLATFORM format is set, so
                    // a recognized value replaces it.
                    FileUtils.setCheckoutEOLChars(opts, eol);
					opts.setUpdateStatus(true);
					opts.setMarkUnlockedFilesReadOnly(protectsLocalFile);
					CheckoutManager cm = file.getView().createCheckoutManager();
					cm.setOptions(opts);
					cm.checkout(file);
					cm.commit();
                    ItemPropertyIcons.folderStates.clear();
                    SDKDisplayNames.clearHistoryClientProperties();
                    FileUtils.firePostCheckout(file);
				}
				else
					return;
			}
			else if (file.getStatus().getID() == File.Status.OUT_OF_DATE.getID())
			{
				System.String newMessage = Res.formatKey(ResIDs.CHECKOUT_OUTOFDATE_FILE_QUESTION, new System.Object[]{fileInfo.getCanonicalPath()});
				// For an out-of-date file, yes fetches the latest version and no opens the stale
				// local copy. Any other answer returns without opening.
				System.Object rv = UserInput.yesNoCancel(handler, newMessage, 3);
				if (ErrorHandlerOption.YES.Equals(rv))
				{
					// keep current lock
                    FileUtils.firePreCheckout(file);
					CheckoutOptions opts = new CheckoutOptions(file.getView());
					opts.setLockType(ViewMember.LockType.UNCHANGED);
                    opts.setTimeStampNow(useTimestamp);
                    if (useEol)
                            opts.setEOLFormat(File.EOLFormat.PLATFORM);
                            else
                                opts.setEOLFormat(null);
					opts.setUpdateStatus(true);
					opts.setMarkUnlockedFilesReadOnly(protectsLocalFile);
					CheckoutManager cm = file.getView().createCheckoutManager();
					cm.setOptions(opts);
					cm.checkout(file);
					cm.commit();
                    ItemPropertyIcons.folderStates.clear();
                    FileUtils.firePostCheckout(file);
				}
				else if (ErrorHandlerOption.NO.Equals(rv))
				{//no op
				}
				else
					return ;
			}
			
			// open launches the file through the runtime environment. Edit goes through
			// editLocalFile, and an IOException from starting the editor is shown as an error.
			if (open)
				RuntimeEnvironment.launchFile(fileInfo, handler, parent);
            else
            {
                try
                {
                    editLocalFile(fileInfo, parent, handler);
                }
                catch (java.io.IOException)
                {
                    UserInput.showError(handler, Res.getString(ResIDs.OPEN_EDIT_CANNOT_EXECUTE_EDITOR_ERROR_MSG));
                }
            }
		}
		
        /// <summary>Returns the default checkout context for the given project based on client settings</summary>
        /// <returns> the CheckoutContext to use
        /// </returns>
        public static CheckoutContext createDefaultCheckoutContext(Project project)
        {
            // Collects the client's defaults, plus the project's read-only setting, into a context
            // for the overload below.
            int defaultLock = getDefaultCheckoutLock();
            System.String eol = getClientAutoEOL();
            bool ts = getClientTimestampNow();
            bool markReadOnly = getMarkUnlockedFilesReadOnly(project);
            return createDefaultCheckoutContext(defaultLock, ts, eol, markReadOnly);
        }

        /// <summary>Returns the default checkout context by integrating defaults and client options</summary>
        /// <returns> the CheckoutContext to use
        /// </returns>
        public static CheckoutContext createDefaultCheckoutContext(int defLock, bool tsn, System.String eol, bool markRO)
        {
            return new DefaultCheckoutContext(defLock, tsn, eol, markRO);
        }
        /// <summary>
        /// A checkout context whose only variable parts are the four constructor values. Everything
        /// else is fixed: tip configuration, not forced, no alternate location, status update on,
        /// no file encoding, and no retained directory structure.
        /// </summary>
        public class DefaultCheckoutContext : CheckoutContext
        {
            public readonly int lockType;
            public readonly System.String eol;
            public readonly bool markReadOnly;
            public readonly bool useNow;
            public virtual bool isForceCheckout()
            {
                return false;
            }
            public virtual ViewConfiguration getViewConfiguration()
            {
                // Because of the tip configuration, checkout resolves the version to the file
                // itself.
                return ViewConfiguration.createTip();
            }
            public virtual int getLockStatus()
            {
                return lockType;
            }
            public virtual java.io.File getAlternateLocation()
            {
                return null;
            }
            public virtual bool getUpdateStatus()
            {
                return true;
            }
            public virtual bool getTimeStampNow()
            {
                return useNow;
            }
            public virtual System.String getEOL()
            {
                return eol;
            }
            public virtual bool getMarkUnlockedFilesReadOnly()
            {
                return markReadOnly;
            }
            public virtual System.String getDefaultMergeEncoding()
            {
                return FileUtils.getDefaultMergeEncoding();
            }
            public virtual bool getPromptForMergeEncoding()
            {
                return true;
            }
            public virtual Encoding getFileEncoding()
            {
                return null;
            }
            public virtual bool showStatistics()
            {
                return false;
            }
            public virtual bool getRetainDirStructureOnCheckOut()
            {
                return false;
            }
            public DefaultCheckoutContext(int defLock, bool tsn, System.String eolChars, bool markRO)
            {
                lockType = defLock;
                useNow = tsn;
                eol = eolChars;
                markReadOnly = markRO;
            }
        }

		public static void editLocalFile(java.io.File file, ErrorHandler handler)
		{
			editLocalFile(file, null, handler);
		}
		
        public static void editLocalFile(java.io.File file, System.Object parent, ErrorHandler handler)
		{
			var options = TormeLinClientOptions.getDefault();
			options.reloadIfNeeded();
			
			System.String editor = null;
			System.String args = null;
			// An enabled alternate editor takes priority, and its options are run through
			// validateOptions to escape quotes. Otherwise Notepad is used on Windows, and on other
			// platforms no editor is set.
			if (options.getFileUseAlternateEditor())
			{
				editor = options.getFileEditorPath();
				args = validateOptions(options.getFileEditorOptions());
			}
			else if (Platform.isWin32())
				editor = NOTEPAD_EXE;
			
			if (editor == null)
			{
				// The size check applies only to the platform's default edit action. When the user
				// declines the warning for a file over 262144 bytes, nothing opens.
				if (file.length() > MAX_SUPPORTED_FILE_SIZE && !UserInput.yesNoMessage(handler, Res.getString(ResIDs.FILE_CANNOT_EDIT_TOO_LARGE_WARNING_MSG), 3))
					return ;
				
				RuntimeEnvironment.defaultFileEdit(file, parent);
				return ;
			}
			
			// Builds an argument vector: first the editor, then each parsed option, with $file
			// replaced by the file's canonical path.
			ObjectList result = new ObjectList();
			bool includeFile = false;
            System.String fullName = file.getCanonicalPath();
			result.add(editor);
			
			if (args != null)
			{
				System.String[] arglist = CommandLineUtils.parseCommandline(args);
				for (int j = 0; j < arglist.Length; j++)
				{
					// A token equal to $file becomes the path. A token containing it after its
					// first character is substituted in place. For example, "-f=$file" becomes
					// "-f=" followed by the path.
					if (arglist[j].Equals(FILE_ARG))
					{
						result.add(fullName);
						includeFile = true;
					}
					else if (arglist[j].IndexOf(FILE_ARG, StringComparison.Ordinal) > 0)
					{
						System.String arg = CommandLineUtils.substitute(arglist[j], FILE_ARG, fullName);
						result.add(arg);
						includeFile = true;
					}
					else
						result.add(arglist[j]);
				}
			}
			// add the file name last if it isn't in the options
			if (!includeFile)
				result.add(fullName);
			
			System.String[] cmdArray = new System.String[result.size()];
			result.toArray(cmdArray);
			RuntimeEnvironment.exec(cmdArray);
		}
		
		/// <summary> Recursively deletes a directory</summary>
		/// <returns> true if the directory, and all of its children
		/// were sucessfully deleted; false otherwise
		/// </returns>
        public static bool deleteDirectory(java.io.File dir)
		{
			// A path that is not a directory returns false without deleting anything.
			if (dir.isDirectory())
				return doDelete(dir);
			else
                return false;
		}
		
		private static bool doDelete(java.io.File dir)
		{
            if (dir.exists())
            {
                if (dir.isDirectory())
                {
                    // must clear icon cache to release files
                    ItemPropertyIcons.folderStates.clear();
                    SDKDisplayNames.clearHistoryClientProperties();

                    // Children are deleted first, and a failure does not stop the others. The
                    // directory itself is removed only when every child was deleted. A path that
                    // does not exist counts as a failure.
                    java.io.File[] children = dir.listFiles();
                    bool allDeleted = true;
                    for (int i = 0; i < children.Length; i++)
                    {
                        if (!doDelete(children[i]))
                            allDeleted = false;
                    }
                    if (allDeleted)
                        allDeleted = dir.delete();
                    return allDeleted;
                }
                return dir.delete();
            }
            return false;
		}
		
		/// <returns> A comment to describe a file that is renamed
		/// </returns>
		public static System.String getFileRenamedComment()
		{
			return Res.getString(ResIDs.FILE_METHOD_RENAMED_FILE_COMMENT);
		}
		
		/// <returns> A comment to describe a folder that is renamed
		/// </returns>
		public static System.String getFolderRenamedComment()
		{
            return "Folder renamed";
		}
		
        /// <summary>
        /// Saves the file's changed properties. When its name changed, the working file is renamed
        /// to match, and its status record moves with it; a working file already under the new
        /// name is left alone.
        /// </summary>
        public static void doFileUpdate(File file, System.String oldName)
        {
            file.update();
            ItemPropertyIcons.folderStates.clear();
            // The working file is renamed only when the name really changed, the old file exists
            // and the new name is free. The status record moves only if renameTo succeeds.
            if (oldName != null && !oldName.Equals(file.getName()))
            {
                java.io.File newPath = new java.io.File(file.getFullName());
                // The old path is built in the same parent directory as the new full name, so only
                // a rename within the folder is followed.
                java.io.File oldPath = new java.io.File(newPath.getParentFile(), oldName);
                if (oldPath.exists() && !newPath.exists() && oldPath.renameTo(newPath))
                    moveStatusRecord(file, oldPath);
            }
        }

        /// <summary>Moves the status record of a passed file from the old location to the new location</summary>
        /// <param name="file">
        /// </param>
        /// <param name="oldPath">
        /// </param>
        public static void moveStatusRecord(File file, java.io.File oldPath)
		{
			try
			{
                java.io.File newPath = new java.io.File(file.getFullName());
				FileBasedStatusManager mgr = file.getView().getFileStatusManager();
				Server server = file.getServer();
				// Status entries are keyed by path, and the client context decides whether those
				// paths compare case-sensitively.
				bool caseSensitive = server.getClientContext().getCaseSensitiveFileNames();
				
				// move the entry for syncrecord
				File.WorkspaceSync sync = mgr.getStatusInformation(oldPath, caseSensitive);
				mgr.setStatusInformation(sync, newPath, caseSensitive);
				mgr.deleteStatusInformation(oldPath, caseSensitive);
			}
			catch (java.io.IOException)
			{
			}
		}

        /// <summary>Makes the given file look as if it's state was last known to be current or modified.</summary>
        /// <param name="file">
        /// </param>
        public static void makeFileCurrentOrModified(File file)
		{
			try
			{
                java.io.File newPath = new java.io.File(file.getFullName());
				View view = file.getView();
				FileBasedStatusManager mgr = view.getFileStatusManager();
				Server server = file.getServer();
				bool caseSensitive = server.getClientContext().getCaseSensitiveFileNames();
				
				// use the existing digest of the local file
				File.WorkspaceSync sync = mgr.getStatusInformation(newPath, caseSensitive);
				File.Digest digest = sync.getFileDigest();
				
				MD5 md5 = digest.getFileMD5();
                long fileSize = digest.getFileSize();
                DateTime_Renamed fileTimeStamp = digest.getFileTime();
								
				// write to the status record manually
				var syncRecord = new File.SyncRecord(server.getRepositoryID());
				syncRecord.initFromFile(file);
				syncRecord.setFileSize(fileSize);
				syncRecord.setFileMD5(md5);
                syncRecord.setFileTime(fileTimeStamp);
				
				mgr.setStatusInformation(syncRecord, newPath, caseSensitive);
			}
			catch (java.io.IOException)
			{
			}
		}


		/// <summary> Validates a file name against the characters that are illegal on Windows.
		/// </summary>
		/// <param name="file_name">       name of file
		/// </param>
		/// <exception cref="java.io.IOException">             thrown if invalid Path</exception>
		public static void validateFileName(System.String file_name)
		{
            // Checks only on Windows. On other platforms any name is accepted.
            if (Platform.isWin32())
            {
                for (int j = 0; j < file_name.Length; j++)
                {
                    switch (file_name[j])
                    {
                        case '\\':
                        case '/':
                        case ':':
                        case '*':
                        case '?':
                        case '"':
                        case '<':
                        case '>':
                        case '|':
                            // The first illegal character throws IOException, with the name and
                            // the character set in the message. For example, "a:b.txt" is rejected
                            // at the colon.
                            throw new java.io.IOException(Res.formatKey(ResIDs.FILE_ILLEGAL_CHARS_ERROR_MSG, new System.Object[]{file_name, ILLEGAL_WINDOWS_FILENAME_CHARS}));
                    }
                }
            }
		}
		
		/// <summary> Use the TormeLin SDK Platform class for our last modified time on Windows,
		/// falling back to the local file's own timestamp.
		/// </summary>
		/// <param name="file">     a local file
		/// </param>
		/// <returns>               the last modified timestamp of file
		/// </returns>
		public static long getLastModifiedTime(java.io.File file)
		{
            if (Platform.isWin32())
            {
                try
                {
                    // On Windows the SDK's Platform reading is used. An IOException falls back to
                    // java.io's lastModified value.
                    return Platform.getLastModified(file.getPath());
                }
                catch (java.io.IOException)
                {

                }
            }
            return file.lastModified();
		}

        // PRIVATE

        private static void addFile(java.io.File localFile, File stFile, System.String name, System.String description, CheckinOptions options)
        {
            // The name and description are set on the SDK file before the check-in manager runs,
            // so the commit carries them.
            stFile.setName(name);
            stFile.setDescription(description);

            CheckinManager mgr = stFile.getView().createCheckinManager(options);
            mgr.checkinFrom(stFile, localFile);
            mgr.commit();
            // After the commit, a change package still in the NEW state is removed.
            ChangePackage cpkg = mgr.getChangePackage();
            if (cpkg != null)
            { 
                if (ChangePackage.State.NEW.Equals(cpkg.getState()))
                {
                    cpkg.remove();
                }
            }
            // Clears the shared last-comment and change-package-name fields, then the icon and
            // history caches.
            g_lastComment = null;
            g_lastCPname = null;
            ItemPropertyIcons.folderStates.clear();
            SDKDisplayNames.clearHistoryClientProperties();
        }

        private static void checkinFile(java.io.File localFile, File stFile, CheckinOptions options)
        {

            // Runs the same sequence as addFile, but leaves the name and description of the
            // existing file unchanged.
            CheckinManager mgr = stFile.getView().createCheckinManager(options);
            mgr.checkinFrom(stFile, localFile);
            mgr.commit();
            ChangePackage cpkg = mgr.getChangePackage();
            if (cpkg != null)
            {
                // A change package left in the NEW state after the commit is removed, as it is in
                // addFile.
                if (ChangePackage.State.NEW.Equals(cpkg.getState()))
                {
                    cpkg.remove();
                }
            }
            // The shared dialog fields and display caches are reset here, the same as after an
            // add.
            g_lastComment = null;
            g_lastCPname = null;
            ItemPropertyIcons.folderStates.clear();
            SDKDisplayNames.clearHistoryClientProperties();
        }
    }
}
