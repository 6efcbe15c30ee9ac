/*
 * Turns SDK objects into the localized strings the GUI shows: properties, items, files, views,
 * labels, filters, queries and time values, with text taken from Res and ResIDs. Most value
 * display goes through getDisplayValue, which picks a special case by property or value type and
 * otherwise uses the property's own getDisplayValue. It catches exceptions and returns an empty
 * string rather than throwing. Catalog helpers resolve object IDs to primary or secondary
 * descriptors, refreshing the catalog on request or when the ID is missing. Shared static state
 * includes date formatters built in the static constructor, a lazily read UTC option and a
 * one-item cache of client-calculated history values.
 */
using System;
using System.Collections;

namespace com.elrevia.tormelin.gui.model
{
	
	using Catalog = com.tormelin.Catalog;
	using Server = com.tormelin.Server;
	using Type = com.tormelin.Type;
	using View = com.tormelin.View;
	using ViewConfiguration = com.tormelin.ViewConfiguration;
	using TimeSpanProperty = com.tormelin.TimeSpanProperty;
	using Trace = com.tormelin.Trace;
	using Filter = com.tormelin.Filter;
	using Query = com.tormelin.Query;
	using TypedResource = com.tormelin.TypedResource;
	using ViewMember = com.tormelin.ViewMember;
	using ChangePackage = com.tormelin.ChangePackage;
	using ChangeSession = com.tormelin.ChangeSession;
	using ChangeRequest = com.tormelin.ChangeRequest;
	using File = com.tormelin.File;
	using FileBasedStatusManager = com.tormelin.FileBasedStatusManager;
	using Item = com.tormelin.Item;
	using Label = com.tormelin.Label;
	using LinkValue = com.tormelin.LinkValue;
	using MD5 = com.tormelin.util.MD5;
	using ObjectProperty = com.tormelin.ObjectProperty;
	using PromotionState = com.tormelin.PromotionState;
	using QueryNode = com.tormelin.QueryNode;
	using QueryPart = com.tormelin.QueryPart;
	using Project = com.tormelin.Project;
	using Requirement = com.tormelin.Requirement;
	using TormeLinClientOptions = com.tormelin.TormeLinClientOptions;
	using Task = com.tormelin.Task;
	using Topic = com.tormelin.Topic;
	using User = com.tormelin.User;
	using Group = com.tormelin.Group;
	using IntegerProperty = com.tormelin.IntegerProperty;
	using BooleanProperty = com.tormelin.BooleanProperty;
	using ActionInfo = com.elrevia.tormelin.gui.model.action.ActionInfo;
	using ObjectMap = com.elrevia.tormelin.gui.util.ObjectMap;
	using ObjectList = com.elrevia.tormelin.gui.util.ObjectList;
	using ObjectIterator = com.elrevia.tormelin.gui.util.ObjectIterator;
	using RuntimeEnvironment = com.elrevia.tormelin.gui.util.RuntimeEnvironment;
	using DateTime = com.tormelin.util.DateTime;
	using DateTimeProperty = com.tormelin.DateTimeProperty;
	using DotNotation = com.tormelin.util.DotNotation;
	using FileUtils = com.tormelin.util.FileUtils;
	using SortCompare = com.tormelin.util.SortCompare;
	using LongIntegerProperty = com.tormelin.LongIntegerProperty;
	using Property = com.tormelin.Property;
	using U_L10N = com.elrevia.tormelin.gui.model.L10N;

	
	public partial class SDKDisplayNames
	{
		private const  System.String UNKNOWN_PROP_TYPE = "Unexpected property type: {0}";

		private const  System.String DEFAULT_PROFILE_NAME = "Default";


		/// <summary>
		/// MessageFormat pattern filled by getViewTitle with server name, project name, view name,
		/// canonical view path and profile name, in that order. getShortViewTitle later finds the
		/// path as the text between the last parentheses, so that placeholder must stay inside
		/// them.
		/// </summary>
		private const  System.String VIEW_COMPONENT_TITLE = "{0}:{1}-{2} ({3}) <{4}>";
		/// <summary>
		/// Filled by getDisplayValueForHistory: {0} is the formatted date and {1} the relative age
		/// from getTimeSince, shown in parentheses after it.
		/// </summary>
		private const  System.String HISTORY_DATE = "{0} ({1})";
		private const  System.String EMPTY_STRING = "";
		private const  System.String ELLIPSES = "...";
		/// <summary>
		/// These three are compared exactly, not by prefix, in getEOLDisplay.
		/// </summary>
		private const  System.String CR       = "\r";
		private const  System.String LF       = "\n";
		private const  System.String CRLF     = "\r\n";
		private const  System.String PERIOD   = ".";
		/// <summary>
		/// Appended after PERIOD by the shortcut name builders, so every default shortcut name ends
		/// in ".stx".
		/// </summary>
		private const  System.String SHORTCUT_FILE_EXT = "stx";
		private const  System.String UNDERSCORE = "_";
		private const  System.String HYPHEN = "-";
		private const  System.String COMMA = ",";
		private const  System.String EMPTY_SPACE = " ";
		private const  System.String OPEN_PAREN = "(";
		private const  System.String CLOSE_PAREN = ")";
		private const  System.String OPEN_BRACKET = "[";
		private const  System.String CLOSE_BRACKET = "]";
		/// <summary>
		/// appendHex indexes this string with each 4-bit half of a byte, so it must keep exactly
		/// sixteen characters in 0 to F order.
		/// </summary>
		private const  System.String HEX_VALUES = "0123456789ABCDEF";
		/// <summary>
		/// Serves as both the default and the "off" value of the label sort option:
		/// getSortByLabelNameOption treats any other stored string as on.
		/// </summary>
		private const  System.String DEFAULT_OPTION_VALUE_0 = "0";

		/// <summary> the timespan format to use
		/// 
		/// </summary>
		private const  System.String TIMESPAN_FORMAT = "[[d+, ]h+, ]m+[, s.0:2+]";

		/// <summary>
		/// Selectors for whatLabels in getSortedViewLabels: 0 keeps view labels, 1 keeps revision
		/// labels, and 2 or any other value keeps every label.
		/// </summary>
		public const  int VIEW_LABELS_ONLY = 0;
		public const  int REVISION_LABELS_ONLY = 1;
		public const  int ALL_LABELS = 2;
		/// <summary>
		/// Stays null until getDisplayValueForHistory first shows a date, then holds the client
		/// option read at that moment.
		/// </summary>
		private static java.lang.Boolean WORKSPACE_HISTORY_UTC;
		/// <summary>
		/// The static constructor assigns these synthetic negative status codes.
		/// getNewStatusIntegerValue returns one of them in place of an enumerated status code, and
		/// getNewStatusDisplayString maps each back to resource text. Any other code is treated as
		/// an ordinary enum code.
		/// </summary>
		public static int FILE_STATUS_MODIFIED_AND_DELETED_REMOTELY;
		public static int FILE_STATUS_DELETED_REMOTELY;
		public static int FILE_STATUS_DELETED_LOCALLY;
		public static int FILE_STATUS_IGNORE;
		/// <summary>
		/// One hour in the OLE day units that toOATime returns (1/24 of a day), allowed as an
		/// offset in sameStatusTimes.
		/// </summary>
		private const double ONE_HOUR = 1.0 / 24.0;
		/// <summary>
		/// A hundredth of a second in OLE day units (0.01 / 86400), the tolerance sameStatusTimes
		/// uses for "same time".
		/// </summary>
		private const double HUNDRETH_SECOND = 1.1574074074074073E-07;
		/// <summary>
		/// These three markers are compared against entries of checkEmptyStringTable in
		/// displayEmptyString, to decide whether a file property applies to new files, existing
		/// files or both.
		/// </summary>
		private static System.Object FILE_NEW_PROP = (System.Object)com.tormelin.File.Type.NEW_FILE;
		private static System.Object FILE_EXISTS_PROP = (System.Object)com.tormelin.File.Type.EXISTING_FILE;
		private static System.Object FILE_NEW_OR_EXISTS_PROP = (System.Object)com.tormelin.File.Type.NEW_OR_EXISTING_FILE;

		/// <summary>
		/// Maps property names to one of the file markers above. A property with no entry counts as
		/// inapplicable to new files in displayEmptyString.
		/// </summary>
		private static ObjectMap checkEmptyStringTable = U_L10N.SYNCH_PROPERTIES;

		/// <summary>
		/// Key of the item whose client-calculated values sit in clntPrprtys; -1 means no item is
		/// cached.
		/// </summary>
		private static int itmKy = - 1;
		/// <summary>
		/// Values for the current itmKy, keyed by a number built from property ID and revision.
		/// Replaced whenever a different item is shown.
		/// </summary>
		private static java.util.Hashtable clntPrprtys = new java.util.Hashtable();

		private const  System.String ONE_SPACE_STRING = " ";

		/// <summary>
		/// LOCAL_FORMAT and SHORT_DATE_FORMAT are shared instances, so the formatting methods use
		/// each under a lock on the formatter itself.
		/// </summary>
		private static com.tormelin.util.DateTimeFormat LOCAL_FORMAT;
		private static com.tormelin.util.DateTimeFormat SHORT_DATE_FORMAT;
		private static java.text.DateFormat UTC_FORMAT;
		private static java.text.DateFormat FILE_UTC_FORMAT;
		private const System.String GMT_TIMEZONE = "GMT";
		/// <summary>
		/// Java millisecond value of OLE time zero. The java.util.Date overloads treat a date with
		/// exactly this value as no date.
		/// </summary>
		private static long OLEDATE_ZERO;
		private const System.String UTC_PATTERN = "yyyy'-'MM'-'dd' 'HH':'mm':'ss'Z'";
		/// <summary>
		/// Same fields as UTC_PATTERN, but with a 'T' between date and time and hyphens in place of
		/// colons in the time part.
		/// </summary>
		private const System.String FILE_UTC_PATTERN = "yyyy'-'MM'-'dd'T'HH'-'mm'-'ss'Z'";

		/// <summary>
		/// Unit sizes in seconds. getTimeSpan uses them as divisors, and getUnitFormat uses them as
		/// switch keys. MONTHS is a twelfth of the 365-day YEARS (31536000 / 12 = 2628000).
		/// </summary>
		private const int SECS = 1;
		private const int MINS = 60;
		private const int HOURS = 3600;
		private const int DAYS = 86400;
		private const int WEEKS = 604800;
		private const int MONTHS = 2628000;
		private const int YEARS = 31536000;

		/// <summary>
		/// A null property gives an empty string. The filter string builders rely on this when a
		/// column's property is not found on the type.
		/// </summary>
		public static System.String getPropertyDisplayName(Property p)
		{
			if (p == null)
				return EMPTY_STRING;
			return p.getDisplayName();
		}

		/// <summary>  Thread-safe utility method that gets an Item name, mainly for when we only have its ID </summary>
		public static System.String getViewName(Server s, int objID, bool refresh)
		{
			// -1 is the "no object" ID used throughout this class; it gives an empty name without
			// touching the catalog.
			if (objID == - 1)
				return EMPTY_STRING;
			
			// The lookup resolves through the view type's catalog and returns the view's primary
			// descriptor text.
			Type t = s.getTypes().VIEW;
			return getFromCatalog(objID, t, refresh);
		}


		/// <summary> Get the display value for a custom (or text value that does not wrap or loses tabs</summary>
		public static System.String getDisplayValue(TypedResource item, Property prop)
		{
			// Any exception from the SDK during the whole lookup is swallowed and yields an empty
			// string.
			try
			{
				// displayEmptyString flags file properties that have no meaningful value for this
				// file's state, such as a working-file property when the working file is missing.
				// Those display as empty.
				if (!displayEmptyString(item, prop))
				{
					// For a non-custom item whose parent folder has no WorkingFolder value yet,
					// this fills that property for the view's folders in one populate call before
					// the item's value is read.
					Property workingFolderProp = item.getServer().getTypes().FOLDER.getProperties().find("WorkingFolder");
					if (item is Item && !SDKTypeUtils.isCustomComponent(item.getType()) && ((Item) item).getParentFolder() != null && ! ((Item) item).getParentFolder().hasValue(workingFolderProp))
					{
						((Item) item).getView().getViewMembers(item.getServer().getTypes().FOLDER).getCache().populate(new com.tormelin.PropertyCollection(workingFolderProp));
					}
					// The value is read once, and the branches below choose a display by property
					// kind. Anything not handled falls through to prop.getDisplayValue.
					System.Object value = item.getValue(prop);
					if (prop is TimeSpanProperty)
						return getTimeSpanDisplay((TimeSpanProperty) prop, value);
					else if (prop is File.Type.StatusProperty)
					{
						// A status value comes as an EnumeratedValue array and only its first
						// element is used. getNewStatusIntegerValue may replace its code with a
						// synthetic workspace status.
						com.tormelin.EnumeratedValue ev = ((com.tormelin.EnumeratedValue[]) value)[0];
						return getNewStatusDisplayString(getNewStatusIntegerValue((File) item, ev), ev);
					}
					else if (! item.isNew() && SDKTypeUtils.isFile(item.getType()) && prop.getName().Equals("EOL") && ((File) item).isBinary())
						return Res.getString(ResIDs.FILE_EOL_CHAR_UNDEFINED);
					else if (prop is com.tormelin.ChangePackage.Type.ProcessItemProperty)
					{
						// Process items show the display name plus a quoted text. A change request
						// uses its synopsis, a requirement or task its name, and a change package
						// shows only its display name. An internal link shows its description. An
						// external link or any other value falls through to the property's
						// display.
						if (value is ChangeRequest)
							return ((ChangeRequest) value).getDisplayName() + " \"" + ((ChangeRequest) value).getSynopsis() + '\"';
						else if (value is Requirement)
							return ((Requirement) value).getDisplayName() + " \"" + ((Requirement) value).getName() + '\"';
						else if (value is Task)
							return ((Task) value).getDisplayName() + " \"" + ((Task) value).getName() + '\"';
						else if (value is ChangePackage)
							return ((ChangePackage) value).getDisplayName();
						else if (value is LinkValue)
						{
							LinkValue lv = (LinkValue) value;
							if (lv.isInternalLink())
								return lv.getDescription();
						}
					}
					
					// Default path: the property formats its own value.
					return prop.getDisplayValue(value);
				}
			}
			catch (System.Exception)
			{
				// errors here are should not break the UI, so we return ""
			}
			
			// Reached both when the property should display empty and after a caught exception.
			return EMPTY_STRING;
		}

		/// <summary>
		/// Synthetic codes from getNewStatusIntegerValue map to their resource strings. Any other
		/// code shows ev's own display name, so ev must be non-null in that case.
		/// </summary>
		public static System.String getNewStatusDisplayString(int code, com.tormelin.EnumeratedValue ev)
		{
			if (code == FILE_STATUS_MODIFIED_AND_DELETED_REMOTELY)
				return Res.getString(ResIDs.FILE_STATUS_MODIFIED_AND_DELETED_REMOTELY);
			else if (code == FILE_STATUS_DELETED_REMOTELY)
				return Res.getString(ResIDs.FILE_STATUS_DELETED_REMOTELY);
			else if (code == FILE_STATUS_DELETED_LOCALLY)
				return Res.getString(ResIDs.FILE_STATUS_DELETED_LOCALLY);
			else if (code == FILE_STATUS_IGNORE)
				return Res.getString(ResIDs.FILE_STATUS_IGNORE);
			else
				return ev.getDisplayName();
		}

		/// <summary>
		/// Returns ev's code unless a workspace-specific status applies. An ignore-list entry
		/// always wins. Otherwise a Missing or New file in a tip view, with the deleted-status
		/// option on and a stored sync record, gets one of the deleted codes instead.
		/// </summary>
		public static int getNewStatusIntegerValue(File file, com.tormelin.EnumeratedValue ev)
		{
			try
			{
				// Matching is by the file's full name against the ignore list's set, as an exact
				// string lookup.
				java.util.HashSet listObjectRoot = XMLIgnoreListManager.getDefault().getIgnoredFiles();
				if (listObjectRoot.contains(file.getFullName()))
					return FILE_STATUS_IGNORE;

				com.tormelin.View view = file.getView();
				// Only Missing and New statuses can turn into deleted statuses; every other status
				// keeps its code.
				if ((ev.Equals(com.tormelin.File.Status.MISSING)) || (ev.Equals(com.tormelin.File.Status.NEW)))
				{
					// Both the personal option and a tip configuration are required; historical
					// views always show the plain status.
					if (ExtraPersonalOptions.getShowDeletedFileStatuses() && view.getConfiguration().isTip())
					{
						FileBasedStatusManager statusManager = view.getFileStatusManager();
						bool caseSensitiveFileNames = file.getParentFolder().getCaseSensitiveFileNames();
						System.String fileName = file.getFullName();
						java.io.File fileInfo = new java.io.File(fileName);
						// A null record means the file was never synced in this workspace, so the
						// plain code is kept.
						com.tormelin.File.WorkspaceSync statusInfo = statusManager.getStatusInformation(fileInfo, caseSensitiveFileNames);
						if (statusInfo != null)
						{
							// A New file with a sync record is reported as deleted remotely,
							// modified or not. A Missing file with one is reported as deleted
							// locally.
							if (file.isNew())
							{
								// Modification is decided in stages: size first, then modified
								// time, then MD5 only if the client option asks for it.
								bool deletedModified = false;
								com.tormelin.File.Digest digest = statusInfo.getFileDigest();
								long localFileSize = file.getWorkingFileSize();
								long digestFileSize = digest.getFileSize();
								if (localFileSize != digestFileSize)
									deletedModified = true;
								else // File size matches, check modified time (MD5)
								{
									// Both times are converted to OLE days so sameStatusTimes can
									// compare them with its day-based tolerances.
									com.tormelin.util.DateTime workingFileModifiedTimeST = file.getWorkingFileModifiedTime();
									double localFileModifiedTime = workingFileModifiedTimeST.toOATime();
									double digestModifiedTime = digest.getFileTime().toOATime();
									if (!sameStatusTimes(localFileModifiedTime, digestModifiedTime))
									{
                                        // With MD5 checking off, a time mismatch alone counts as a
                                        // modification.
                                        if (!TormeLinClientOptions.getDefault().getFileUseMD5ToCalculateStatus())
										    deletedModified = true;
									    else
										{
										    // Hashes the working file on disk and compares it with
										    // the MD5 stored in the sync record; an IOException
										    // here ends in the catch below.
										    MD5 localFileMD5 = new MD5();
										    localFileMD5.computeFileMD5(fileInfo);
										    MD5 digestMD5 = digest.getFileMD5();
										    if (!localFileMD5.Equals(digestMD5))
											    deletedModified = true;
										    else
										    {
												// After computing an MD5, update the digest so the new time is displayed.
												if (statusInfo is com.tormelin.File.SyncRecord)
												{
													// The working file's time is written into the record
													// and saved through the status manager under the
													// same file and case-sensitivity key it was read
													// with.
													com.tormelin.File.SyncRecord syncStatus = (com.tormelin.File.SyncRecord)statusInfo;
													syncStatus.setFileTime(workingFileModifiedTimeST);
													statusManager.setStatusInformation(statusInfo, fileInfo, caseSensitiveFileNames);
												}
												else if (statusInfo is com.tormelin.File.WebCacheWorkSpaceSync)
												{
													com.tormelin.File.WebCacheWorkSpaceSync syncStatus = (com.tormelin.File.WebCacheWorkSpaceSync) statusInfo;
													syncStatus.setFileTime(workingFileModifiedTimeST);
													statusManager.setStatusInformation(statusInfo, fileInfo, caseSensitiveFileNames);												
												}
												else
													deletedModified = true;
										    }
									    }
									}
								}
								// Reached after all checks: a modified file gives the combined
								// code, an unchanged one the plain deleted remotely code.
								if (deletedModified)
									return FILE_STATUS_MODIFIED_AND_DELETED_REMOTELY;
								return FILE_STATUS_DELETED_REMOTELY;
							}
							return FILE_STATUS_DELETED_LOCALLY;
						}
					}
				}
			}
			catch (java.io.IOException)
			{
				// Only IOException is caught here; other exceptions propagate to the caller, where
				// getDisplayValue turns them into an empty string.
				; // do nothing, default value is OK in this case
			}
			return ev.getCode();
		}

		/// <summary>
		/// Times match if they differ by under a hundredth of a second, or by one hour within that
		/// tolerance. For example 100.0 and 100.0416667 differ by about 0.0416667 days, which fails
		/// the first test. Subtracting ONE_HOUR leaves almost 0, so they count as the same.
		/// </summary>
		private static bool sameStatusTimes(double aTime1, double aTime2)
		{
			double diff = System.Math.Abs(aTime1 - aTime2);
			if (diff < HUNDRETH_SECOND)
				return true;
			//If they were one hour off, ignore, because adding or subtracting dates might have caused some unexpected results.
			diff = System.Math.Abs(System.Math.Abs(aTime1 - aTime2) - ONE_HOUR);
			if (diff < HUNDRETH_SECOND)
				return true;
			return false;
		}

    	/// <summary> Get the display value for a custom (or text value that does not wrap or loses tabs</summary>
		public static System.String getDisplayValue(TypedResource item, System.String propName)
		{
			// An unknown name is not checked here; whatever find returns is passed on, and any
			// resulting exception ends as an empty string.
			try
			{
				Property prop = item.getType().getProperties().find(propName);
				return getDisplayValue(item, prop);
			}
			catch (System.Exception)
			{
				// errors here are should not break the UI, so we return ""
			}
			
			return EMPTY_STRING;
		}
		/// <summary>
		/// Caps the display at 500 characters and flattens tabs and line breaks to spaces, so the
		/// text fits a single-line cell.
		/// </summary>
		public static System.String getShortDisplayValue(ViewMember item, Property prop)
		{
			System.String s = getDisplayValue(item, prop);
			return shorten(s, 500);
		}
		
		/// <summary>
		/// Same 500-character cap, applied to the history form of the value, which may carry a
		/// relative-age suffix.
		/// </summary>
		public static System.String getShortDisplayValueForHistory(ViewMember item, Property prop)
		{
			System.String s = getDisplayValueForHistory(item, prop);
			return shorten(s, 500);
		}

		/// <summary>
		/// Copies at most max characters, turning tab, CR and LF into spaces, and appends "..."
		/// only when text was cut. For example "a\tbcdef" with max 4 gives "a bc...". The capacity
		/// max + 3 leaves room for the ellipsis. A null source throws.
		/// </summary>
		public static System.String shorten(System.String source, int max)
		{
			int cnt = source.Length;
			int length2 = (max <= cnt)?max:cnt;
			System.Text.StringBuilder sda = new System.Text.StringBuilder((max <= cnt)?max + 3:cnt);
			
			for (int i = 0; i < length2; i++)
			{
				char ch = source[i];
				if ((ch == '\t') || (ch == '\r') || (ch == '\n'))
					sda.Append(' ');
				else
					sda.Append(ch);
			}
			if (length2 < cnt)
				sda.Append(ELLIPSES);
			return sda.ToString();
		}

		/// <summary>
		/// Only files can display empty. A new file is empty for a property with no table entry or
		/// an existing-file entry. An existing file is empty for a property whose entry is not
		/// new-file-only and whose working file is unavailable. Every other case returns false.
		/// </summary>
		private static bool displayEmptyString(TypedResource resource, Property prop)
		{
			if (resource is File)
			{
				Object fileProp = (Object) checkEmptyStringTable.get(prop.getName());
				File f = (File) resource;
				if (f.isNew())
				{
					return fileProp == null || ( fileProp == FILE_EXISTS_PROP);
				}
				else if (fileProp != null && (fileProp != FILE_NEW_PROP))
				{
					return ! f.isWorkingFileAvailable();
				}
			}
			return false;
		}

        /// <summary> Get the code display value for an enum property</summary>
		public static System.String getEnumDisplayName(com.tormelin.EnumeratedProperty p, int code)
		{
			// Thin pass-through, kept so enum text for query combo items comes from one place in
			// this class.
			return p.getEnumDisplayName(code);
		}

		public static System.String getTypeDisplayName(Type type)
		{
			// Trace types get a fixed resource name instead of the type's own display name.
			if (type is Trace.Type)
			{
				// Special handling for the Trace type's display name
				return Res.getString(ResIDs.EXTERNAL_LINK_TYPE_NAME);
			}
			else
				return type.getDisplayName();
		}

		// Special handling for the Process Task type.
		public static System.String getProcessTaskTypeDisplayName()
		{
			return Res.getString(ResIDs.PROCESS_TASK_TYPE_DISPLAY_NAME);
		}

		/// <summary>
		/// Known built-in type names match case-insensitively to fixed tab names. Other names use
		/// the display name of the matching type on the active view's server. With no desktop, no
		/// active view or no such type, the raw name is returned.
		/// </summary>
		public static System.String getComponentTabName(System.String typeName)
		{
			if ("File".Equals(typeName, StringComparison.OrdinalIgnoreCase))
				return Res.getString(ResIDs.FILE_TAB_NAME);
			else if ("ChangeRequest".Equals(typeName, StringComparison.OrdinalIgnoreCase))
				return Res.getString(ResIDs.CHANGE_REQUEST_TAB_NAME);
			else if ("Topic".Equals(typeName, StringComparison.OrdinalIgnoreCase))
				return Res.getString(ResIDs.TOPIC_TAB_NAME);
			else if ("Task".Equals(typeName, StringComparison.OrdinalIgnoreCase))
				return Res.getString(ResIDs.TASK_TAB_NAME);
			else if ("Requirement".Equals(typeName, StringComparison.OrdinalIgnoreCase))
				return Res.getString(ResIDs.REQUIREMENT_TAB_NAME);
			else if ("Audit".Equals(typeName, StringComparison.OrdinalIgnoreCase))
				return Res.getString(ResIDs.AUDIT_TAB_NAME);
			else if ("Folder".Equals(typeName, StringComparison.OrdinalIgnoreCase))
				return Res.getString(ResIDs.FOLDER_TAB_NAME);
			else if ("Sprint".Equals(typeName, StringComparison.OrdinalIgnoreCase))
				return Res.getString(ResIDs.SPRINT_TAB_NAME);
			else if ("Story".Equals(typeName, StringComparison.OrdinalIgnoreCase))
				return Res.getString(ResIDs.STORY_TAB_NAME);
			else if ("Test".Equals(typeName, StringComparison.OrdinalIgnoreCase))
				return Res.getString(ResIDs.TEST_TAB_NAME);
			else if ("TestRun".Equals(typeName, StringComparison.OrdinalIgnoreCase))
				return Res.getString(ResIDs.TEST_RUN_TAB_NAME);
			else if ("Concept".Equals(typeName, StringComparison.OrdinalIgnoreCase))
				return Res.getString(ResIDs.CONCEPT_TAB_NAME);
			else if ("Plan".Equals(typeName, StringComparison.OrdinalIgnoreCase))
				return Res.getString(ResIDs.PLAN_TAB_NAME);
			else if ("Whiteboard".Equals(typeName, StringComparison.OrdinalIgnoreCase))
				return Res.getString(ResIDs.WHITE_BOARD_TAB_NAME);

			TormeLinDesktop desktop = TormeLinDesktopContext.getDesktop();

			if (desktop != null)
			{
				com.tormelin.View view = desktop.getActiveView();

				if (view != null)
				{
					Server server = view.getServer();
					com.tormelin.TypeCollection tc = server.getTypes();
					com.tormelin.Type componentType = (Type)tc.find(typeName);

					if (componentType != null)
					{
						return componentType.getDisplayName();
					}
				}
			}

			return typeName;
		}

		public static String getComponentTabNameFromType(Type type)
		{
			return type.getDisplayName();
		}

		/// <summary>
		/// Unlike getComponentTabName, names here match case-sensitively. A null type gives an
		/// ActionInfo with empty strings, and an unlisted type uses its display name with an empty
		/// second part.
		/// </summary>
		public static ActionInfo getComponentMenuInfo(Type type)
		{
			System.String typeName = (type != null) ? type.getName() : null;
			if (typeName == null)
				return new ActionInfo("", "");
			if (typeName.Equals("File"))
				return Res.getActionInfo(ResIDs.TYPE_MENU_FILE);
			else if (typeName.Equals("ChangeRequest"))
				return Res.getActionInfo(ResIDs.TYPE_MENU_CHANGEREQUEST);
			else if (typeName.Equals("Topic"))
				return Res.getActionInfo(ResIDs.TYPE_MENU_TOPIC);
			else if (typeName.Equals("Task"))
				return Res.getActionInfo(ResIDs.TYPE_MENU_TASK);
			else if (typeName.Equals("Requirement"))
				return Res.getActionInfo(ResIDs.TYPE_MENU_REQUIREMENT);
			else if (typeName.Equals("Audit"))
				return Res.getActionInfo(ResIDs.TYPE_MENU_AUDIT);
			else if (typeName.Equals("Folder"))
				return Res.getActionInfo(ResIDs.TYPE_MENU_FOLDER);
			else
				return new ActionInfo(type.getDisplayName(), "");
		}

		/// <summary>
		/// Any exception, including one from a null property, gives an empty string.
		/// </summary>
		public static System.String getObjectDisplay(System.Object val, Property prop)
		{
			try
			{
				return prop.getDisplayValue(val);
			}
			catch (System.Exception)
			{
				// errors here are should not break the UI, so we return ""
				return EMPTY_STRING;
			}
		}

		/// <summary>
		/// The catalog is refreshed only when refresh is true. If no property has that ID, the raw
		/// value's ToString is used; that branch is outside any try, so a null value there throws
		/// to the caller.
		/// </summary>
		public static System.String getPropertyFromCatalog(Server s, int objID, int propertyID, Type t, bool refresh)
		{
			if (objID == - 1)
				return EMPTY_STRING;
			
			Catalog catalog = t.getCatalog();
			if (refresh)
				catalog.refreshIDs(new int[]{objID});
			
			Property property = t.getProperties().find(propertyID);
			
			System.Object val = catalog.get(objID, property);
			
			if (property == null)
				return val.ToString();
			else
				return getObjectDisplay(val, property);
		}

        // Clears the cached client-calculated property values used for history display.
        public static void clearHistoryClientProperties()
        {
            // Starting a new table and key forces the next history lookup to read values again
            // from the SDK.
            itmKy = -1;
            clntPrprtys = new java.util.Hashtable();
        }

		/// <summary> Given the id of an item and a property, return the display value
		/// for that property for this item for VIEW compares and HISTORY views.</summary>
		public static System.String getDisplayValueForHistory(ViewMember item, Property prop)
		{
			try
			{
				Server s = item.getServer();
				// Identifies the item across repositories by mixing the repository ID hash with
				// the item ID times 37. For example a hash of 10 and ID 5 give 195. Any change of
				// key discards every cached value.
				int itmKey = s.getRepositoryID().GetHashCode() + 37 * item.getID();
				if (itmKey != itmKy)
				{
					itmKy = itmKey;
					clntPrprtys = new java.util.Hashtable();
				}
				System.Object val = null;
				DotNotation dn = item.getDotNotation();
				// A revision is identified by its dot notation hash when present, else by revision
				// number.
				int intRevNum = dn == null ? item.getRevisionNumber() : dn.GetHashCode();
				// Combines property and revision into one key. For example property 12 at revision
				// 3 gives 12 + 611953 * 3 = 1835883. The int arithmetic wraps silently on
				// overflow.
				java.lang.Integer propKey = new java.lang.Integer(prop.getID() + 611953 * intRevNum);
				// Only client-calculated file properties use the cache. A cached null is
				// indistinguishable from a miss, so such values are read again each time.
				if (s.getTypes().FILE.Equals(item.getType()) && prop != null && prop.isClientCalculated())
				{
					val = clntPrprtys.get(propKey);
				}
				if (val == null)
				{
					val = item.getValue(prop);
				}
				if (s.getTypes().FILE.Equals(item.getType()) && prop != null && prop.isClientCalculated())
				{
					clntPrprtys.put(propKey, val);
				}
				if (val is DateTime)
				{
					DateTime date = (DateTime) val;
					// OLE time zero marks an unset date and displays as empty.
					if (date.toOATime() == 0)
						return EMPTY_STRING;
					
					// The option is read once; later changes to it are not picked up by this
					// method. A failed reload keeps the current option values.
					if (WORKSPACE_HISTORY_UTC == null)
					{
						TormeLinClientOptions clientOptions = TormeLinClientOptions.getDefault();
						try
						{
							clientOptions.reloadIfNeeded();
						}
						catch (java.io.IOException)
						{
							// ignored; the current option values are used
						}
						WORKSPACE_HISTORY_UTC = new java.lang.Boolean(clientOptions.getWorkspaceHistoryUTC());
					}
					
					System.String display = null;
					// UTC display uses the GMT formatter set up in the static constructor;
					// otherwise the property formats the date in its usual way.
					if (WORKSPACE_HISTORY_UTC.booleanValue())
						display = UTC_FORMAT.format(date.toJavaDate());
					else
						display = getObjectDisplay(val, prop);
					
					// The relative age always follows, whichever date format was chosen.
					System.Object[] args = new System.Object[]{display, getTimeSince(date)};
					return java.text.MessageFormat.format(HISTORY_DATE, (System.Object[]) args);
				}
				else
					return getObjectDisplay(val, prop);
			}
			catch (System.Exception)
			{
				// errors here are should not break the UI, so we return ""
				return EMPTY_STRING;
			}
		}

		public static System.String getItemPrimaryDescriptor(ViewMember item)
		{
			// A type with no primary descriptor gives the bad item text instead of throwing.
			Property primaryDescriptorProp = item.getType().getPrimaryDescriptor();
			if (primaryDescriptorProp == null)
			{
				return Res.getString(ResIDs.ITEM_PROP_BAD_ITEM_DISPLAY);
			}
			return getDisplayValue(item, primaryDescriptorProp);
		}

		/// <summary>
		/// The item's type display name together with its primary descriptor, as items are named
		/// in messages.
		/// </summary>
		public static System.String getItemPrimaryDisplay(ViewMember item)
		{
			// Uses the same fallback as getItemPrimaryDescriptor, then combines the type display
			// name and the descriptor through a resource pattern.
			Property primaryDescriptorProp = item.getType().getPrimaryDescriptor();
			if (primaryDescriptorProp == null)
			{
				return Res.getString(ResIDs.ITEM_PROP_BAD_ITEM_DISPLAY);
			}
			return Res.formatKey(ResIDs.ITEM_PROP_ITEM_PRIMARY_DISPLAY, new System.Object[]{item.getType().getDisplayName(), getDisplayValue(item, primaryDescriptorProp)});
		}

		/// <summary>
		/// The first secondary descriptor is taken as is, even if empty. Each later non-empty one
		/// is joined on through the SECONDARY_DESCRIPTOR_BUILDER pattern. For values "A", "" and
		/// "C" the result is builder("A", "C"). A type with no secondary descriptors gives an empty
		/// string.
		/// </summary>
		public static System.String getSecondaryDescriptor(int objID, Type t, bool refresh)
		{
			if (objID == - 1)
				return EMPTY_STRING;

			Catalog catalog = t.getCatalog();
			if (refresh)
				catalog.refreshIDs(new int[]{objID});

			Property[] secondaryDescriptors = getSecondaryDescriptors(t);
			System.String retVal = EMPTY_STRING;

			for (int i = 0; i < secondaryDescriptors.Length; i++)
			{
				System.Object currentValue = catalog.get(objID, secondaryDescriptors[i]);
				System.String currentString = getObjectDisplay(currentValue, secondaryDescriptors[i]);
				if (i == 0)
				{
					retVal = currentString;
					continue;
				}

				if (currentString.Length > 0)
				{
					System.Object[] args = new System.Object[]{retVal, currentString};
					retVal = Res.formatKey(ResIDs.SECONDARY_DESCRIPTOR_BUILDER, args);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Secondary descriptors are the catalog's descriptor properties that are not the primary
		/// one, kept in catalog order.
		/// </summary>
		private static Property[] getSecondaryDescriptors(Type t)
		{
			Catalog catalog = t.getCatalog();

			Property[] properties = (Property[]) catalog.getProperties().toArray(new Property[0]);

			// remove the PrimaryDescriptor prop from the list
			ObjectList result = new ObjectList();
			for (int i = 0; i < properties.Length; i++)
			{
				Property cur = properties[i];
				if (!cur.isPrimaryDescriptor() && cur.isDescriptor())
				{
					result.add(cur);
				}
			}
			Property[] secondaryDescriptors = new Property[result.size()];
			result.toArray(secondaryDescriptors);
			return secondaryDescriptors;
		}

		/// <summary>
		/// The server argument plays no part in the lookup, which goes through the type's catalog.
		/// </summary>
		public static System.String getFromCatalog(Server s, int objID, Type t, bool refresh)
		{
			if (objID == - 1)
				return EMPTY_STRING;

			return getFromCatalog(objID, t, refresh);
		}

		public static System.String getFromCatalog(int objID, Type t, bool refresh)
		{
			return getFromCatalog(t.getCatalog(), objID, t, refresh);
		}

		/// <summary>
		/// The NEXT_BUILD label has a fixed resource name. An ID the catalog does not hold forces a
		/// refresh of just that ID before the primary descriptor is read.
		/// </summary>
		public static System.String getFromCatalog(Catalog cat, int objID, Type t, bool refresh)
		{
			if (objID == - 1)
				return EMPTY_STRING;

			if ((t is Label.Type) && objID == Label.NEXT_BUILD.getID())
			{
				return Res.getString(ResIDs.ITEM_PROP_NEXT_BUILD);
			}
			
			if (!cat.hasID(objID))
			{
				refresh = true;
			}
			
			if (refresh)
				cat.refreshIDs(new int[]{objID});
			
			System.Object val = cat.getPrimaryDescriptor(objID);
			
			// With no primary descriptor property on the type, the raw catalog value's ToString is
			// shown.
			Property prop = getPrimaryDescriptor(t);
			if (prop == null)
				return val.ToString();
			else
				return getObjectDisplay(val, prop);
		}
		
		/// <summary>
		/// Returns the first property flagged as primary descriptor in the type's order, or null if
		/// none is flagged.
		/// </summary>
		public static Property getPrimaryDescriptor(Type t)
		{
			Property[] properties = (Property[]) t.getProperties().toArray(new Property[0]);
			
			for (int i = 0; i < properties.Length; i ++)
				if (properties[i].isPrimaryDescriptor())
					return properties[i];
			
			return null;
		}
		
		/// <summary>
		/// -1 gives an empty string and the logged-in user sentinel gives the "me" text. Otherwise
		/// the cached user list is searched, then refreshed and searched once more. An ID still not
		/// found gives a formatted message containing the ID.
		/// </summary>
		public static System.String getUserName(Server server, int id)
		{
			if (id == - 1)
				return EMPTY_STRING;
			
			if (id == com.tormelin.User.LOGGED_IN_USER.getID())
				return Res.getString(ResIDs.ME_VALUE);
			
			User user = null;
			User[] users = server.getUsers();
			for (int i = 0; i < users.Length; i ++)
			{
				if (users[i].getID() == id)
				{
					user = users[i];
					break;
				}
			}
			if (user == null)
			{
				server.refreshUsers();
				users = server.getUsers();
				for (int i = 0; i < users.Length; i ++)
				{
					if (users[i].getID() == id)
					{
						user = users[i];
						break;
					}
				}
			}
			if (user == null)
			{
				System.Object[] o = new System.Object[]{new java.lang.Integer(id)};
				return Res.formatKey(ResIDs.ITEM_PROP_BAD_USERID, o);
			}
			
			return user.getName();
		}

		public static System.String getUTCDisplay(java.util.Date d)
		{
			return UTC_FORMAT.format(d);
		}
		
		public static System.String getFileUTCDisplay(java.util.Date d)
		{
			return FILE_UTC_FORMAT.format(d);
		}

		// possible to increase performance of date time handling by not
		// returning a pre-formatted string representation
		// instead, return a DateTime object
		public static System.String getTimeDisplay(com.tormelin.util.DateTime d)
		{
			// A null date or OLE time zero shows as a single space rather than an empty string.
			if (d == null || d.toOATime() == 0)
				return ONE_SPACE_STRING;

			// The shared formatter is used under a lock. Any formatting exception is written to
			// standard error and a single space is returned.
			lock (LOCAL_FORMAT)
			{
				try
				{
					return LOCAL_FORMAT.format(d);
				}
				catch (System.Exception e)
				{
					System.Console.Error.WriteLine(e);
					return ONE_SPACE_STRING;
				}
			}
		}
		
		/// <summary>
		/// Age in whole seconds (milliseconds / 1000, truncated). A future date gives a negative
		/// value, which getTimeSpan formats by magnitude with the sign kept.
		/// </summary>
		public static System.String getTimeSince(com.tormelin.util.DateTime date)
		{
			java.util.Date now = new java.util.Date();
			long d1 = now.getTime();    // now
			long d2 = date.toJavaMsec();        // then
			return getTimeSpan((d1 - d2) / 1000);
		}

		/// <summary> compute timespan display for view with RELATIVE relation</summary>
		public static void  timeSpan(long seconds, int primaryUnits, int secondaryUnits, System.Int64[] result, System.String[] display)
		{
			int sign = (seconds >= 0)?1:- 1;
			long secs = seconds * sign;
			
			if (seconds == 0)
			{
				result[0] = 1;
				result[1] = 0;
				display[0] = formatUnit(1, SECS);
				display[1] = EMPTY_STRING;
				return;
			}
			
			long primaryAmt = secs / primaryUnits;
			long secondaryAmt = (secs - primaryAmt * primaryUnits) / secondaryUnits;
			
			result[0] = primaryAmt * sign;
			result[1] = secondaryAmt * sign;

			display[0] = formatUnit(result[0], primaryUnits);
			display[1] = formatUnit(result[1], secondaryUnits);
		}
		
		/// <summary>
		/// The value is boxed as a Java Long for MessageFormat; the unit's resource pattern decides
		/// wording and plural forms.
		/// </summary>
		public static System.String formatUnit(long value, int units)
		{
			System.String format = getUnitFormat(units);
			System.Object[] args = new System.Object[]{new java.lang.Long(value)};
			return java.text.MessageFormat.format(format, (System.Object[]) args);
		}
		
		/// <summary>
		/// units must be one of the unit constants; any other value throws a RuntimeException.
		/// </summary>
		public static System.String getUnitFormat(int units)
		{
			switch (units)
			{
				
				case SECS: 
					return Res.getString(ResIDs.TIME_SPAN_SECONDS);
				
				case MINS: 
					return Res.getString(ResIDs.TIME_SPAN_MINUTES);
				
				case HOURS: 
					return Res.getString(ResIDs.TIME_SPAN_HOURS);

				case DAYS: 
					return Res.getString(ResIDs.TIME_SPAN_DAYS);
				
				case WEEKS: 
					return Res.getString(ResIDs.TIME_SPAN_WEEKS);
				
				case MONTHS: 
					return Res.getString(ResIDs.TIME_SPAN_MONTHS);
				
				case YEARS: 
					return Res.getString(ResIDs.TIME_SPAN_YEARS);
				
				default: 
					throw new java.lang.RuntimeException("invalid timespan units: " + units);
				
			}
		}

		/// <summary>
		/// The primary unit is the largest one not exceeding the absolute delta, and the secondary
		/// unit is the next smaller one. For example 90000 seconds is at least DAYS but under
		/// WEEKS, giving 1 day and 1 hour. 3600 gives 1 hour and 0 minutes. Under a minute both
		/// units are seconds, so the remainder is always 0.
		/// </summary>
		public static System.String getTimeSpan(long delta)
		{
			long deltaSecs = delta;
			if (deltaSecs < 0)
				deltaSecs *= - 1;
			
			System.Int64[] spanValues = new long[2];
			System.String[] spanDisplays = new System.String[2];
			
			if (deltaSecs < MINS)
				timeSpan(delta, SECS, SECS, spanValues, spanDisplays);
			else if (deltaSecs < HOURS)
				timeSpan(delta, MINS, SECS, spanValues, spanDisplays);
			else if (deltaSecs < DAYS)
				timeSpan(delta, HOURS, MINS, spanValues, spanDisplays);
			else if (deltaSecs < WEEKS)
				timeSpan(delta, DAYS, HOURS, spanValues, spanDisplays);
			else if (deltaSecs < MONTHS)
				timeSpan(delta, WEEKS, DAYS, spanValues, spanDisplays);
			else if (deltaSecs < YEARS)
				timeSpan(delta, MONTHS, WEEKS, spanValues, spanDisplays);
			else
				timeSpan(delta, YEARS, MONTHS, spanValues, spanDisplays);
			
			
			System.String simpleFormat = Res.getString(ResIDs.TIME_SPAN_SIMPLE);
			System.String compoundFormat = Res.getString(ResIDs.TIME_SPAN_COMPOUND);
			
			System.String format = compoundFormat;
			// A zero secondary amount uses the simple pattern, so "1 hour, 0 minutes" never
			// appears.
			if (spanValues[1] == 0)
				format = simpleFormat;
			
			System.Object[] args = new System.Object[]{spanDisplays[0], spanDisplays[1]};
			return java.text.MessageFormat.format(format, (System.Object[]) args);
		}
		
		public static System.String getTimeDisplay(java.util.Date d)
		{
			// A date at exactly OLE time zero counts as no date; any other value is converted
			// through its millisecond time.
			if (d == null || d.getTime() == OLEDATE_ZERO)
				return ONE_SPACE_STRING;
			
			return getTimeDisplay(new DateTime(d.getTime()));
		}
		
		public static System.String getShortDateDisplay(com.tormelin.util.DateTime d)
		{
			// Any OLE value of 2 days or less counts as no date here, not only zero.
			if (d == null || d.toOATime() <= 2)
				return ONE_SPACE_STRING;

			lock (SHORT_DATE_FORMAT)
			{
				return SHORT_DATE_FORMAT.format(d);
			}
		}
		
		/// <summary>
		/// Same rule as the DateTime overload, applied after converting the date to a DateTime.
		/// </summary>
		public static System.String getShortDateDisplay(com.tormelin.util.Date d)
		{
			if (d == null || d.toDateTime().toOATime() <= 2)
				return ONE_SPACE_STRING;
			
			lock (SHORT_DATE_FORMAT)
			{
				return SHORT_DATE_FORMAT.format(d.toDateTime());
			}
		}

		public static System.String getShortDateDisplay(java.util.Date d)
		{
			// OLE time zero counts as no date; other values go through the DateTime overload and
			// its 2-day rule.
			if (d == null || d.getTime() == OLEDATE_ZERO)
				return ONE_SPACE_STRING;
			
			return getShortDateDisplay(new DateTime(d.getTime()));
		}

		public static HAlign getHorizontalAlignment(Property prop)
		{
			// Integer and long properties align trailing; every other kind aligns leading.
			if (prop is IntegerProperty || prop is LongIntegerProperty)
				return HAlign.TRAILING;

			return HAlign.LEADING;
		}
		
		public static System.String getCRName()
		{
			return Res.getString(ResIDs.EOL_CR_NAME);
		}
		
		public static System.String getLFName()
		{
			return Res.getString(ResIDs.EOL_LF_NAME);
		}
		
		public static System.String getCRLFName()
		{
			return Res.getString(ResIDs.EOL_CRLF_NAME);
		}
		
		/// <summary>
		/// Null gives an empty string. CR, LF and CRLF get their names, and any other string also
		/// gets the CRLF name.
		/// </summary>
		public static System.String getEOLDisplay(System.String eol)
		{
			if (eol == null)
				return EMPTY_STRING;
			
			if (eol.Equals(CR))
				return getCRName();
			else if (eol.Equals(LF))
				return getLFName();
			else if (eol.Equals(CRLF))
				return getCRLFName();
			else
				return getCRLFName();
		}
		
		public static System.String getLoggedInUserName(Server server)
		{
			User user = server.getLoggedInUser();
			if (user == null)
				return EMPTY_STRING;
			
			return user.getName();
		}
		
		public static System.String getSDKBuildString()
		{
			return com.tormelin.BuildNumber.getBuildString();
		}
		
		/// <summary>
		/// Resolves the view path with the server's path delimiter and canonicalizes it. An
		/// IOException falls back to the stored path unchanged.
		/// </summary>
		public static System.String getViewCanonicalPath(com.tormelin.View view)
		{
			System.String path = view.getPath();
			try
			{
				System.String filePathDelim = view.getServer().getClientContext().getFilePathDelimiter();
				return new java.io.File(FileUtils.fullyResolvedPath(path, filePathDelim)).getCanonicalPath();
			}
			catch (java.io.IOException)
			{
			}
			return path;
		}
		
		/// <summary>
		/// Merge previews get their own title. Other views fill VIEW_COMPONENT_TITLE with a fixed
		/// Default profile name, and a null view gives an empty string.
		/// </summary>
		public static System.String getViewTitle(com.tormelin.View view)
		{
			if (view is com.tormelin.viewcomparemerge.MergePreview)
				return getMergeViewTitle((com.tormelin.viewcomparemerge.MergePreview)view);
			
			if (view != null)
			{
				System.Object[] args = new System.Object[]{getServerName(view), view.getProject().getName(), view.getName(), getViewCanonicalPath(view), DEFAULT_PROFILE_NAME};
				return java.text.MessageFormat.format(VIEW_COMPONENT_TITLE, (System.Object[]) args);
			}
			return EMPTY_STRING;
		}
		
		public static System.String getServerName(com.tormelin.View view)
		{
			// A saved connection description is preferred; the server address is used only when no
			// description exists.
			Server server = view.getServer();
			ServerConnectionsModel connections = ServerConnectionsModel.getDefault();
			System.String result = connections.findDescriptionForServer(server);
			
			if (result == null)
				result = server.getAddress();
			
			return result;
		}
		
		/// <summary>
		/// Tip configurations give an empty string. Time-based ones show the time in parentheses.
		/// Label and promotion state ones refresh that ID in the catalog first, then show its name
		/// through a resource pattern. Any other configuration gives an empty string.
		/// </summary>
		public static System.String getViewConfigText(com.tormelin.View view)
		{
			ViewConfiguration vc = view.getConfiguration();
			if (vc.isTip())
				return EMPTY_STRING;
			
			if (vc.isTimeBased())
			{
				return OPEN_PAREN + getTimeDisplay(vc.getTime()) + CLOSE_PAREN;
			}
			
			if (vc.isLabelBased())
			{
				int id = vc.getLabel().getID();
				Type t = view.getServer().getTypes().LABEL;
				Catalog catalog = t.getCatalog();
				catalog.refreshIDs(new int[]{id});
				System.String label = getFromCatalog(id, t, false);
				
				System.Object[] args = new System.Object[]{label};
				return OPEN_PAREN + Res.formatKey(ResIDs.LABEL, args) + CLOSE_PAREN;
			}
			
			if (vc.isPromotionStateBased())
			{
				int id = vc.getPromotionState().getID();
				
				Type t = view.getServer().getTypes().PROMOTION_STATE;
				Catalog catalog = t.getCatalog();
				catalog.refreshIDs(new int[]{id});
				System.String ps = getFromCatalog(id, t, false);
				
				System.Object[] args = new System.Object[]{ps};
				return OPEN_PAREN + Res.formatKey(ResIDs.PROMO, args) + CLOSE_PAREN;
			}
			return EMPTY_STRING;
		}
		
		/// <summary>
		/// session is cast to ChangeSession, so every merge preview session must be one. A change
		/// package locked by another user replaces the read-only text with a locked-by text that
		/// includes it.
		/// </summary>
		private static System.String getMergeViewTitle(com.tormelin.viewcomparemerge.MergePreview view)
		{
			com.tormelin.viewcomparemerge.Session session = view.getSession();
			
			com.tormelin.View sourceView = session.getSourceView();
			com.tormelin.View targetView = session.getTargetView();
			
			System.String readOnly = (session.isReadOnly())?Res.getString(ResIDs.READ_ONLY_STRING):EMPTY_STRING;
			ChangePackage cp = ((ChangeSession) session).getChangePackage();
			if (cp != null)
			{
				if (ItemLockingModel.isLockedByAnotherUser(cp))
				{
					System.String lockerName = ((ViewMember) cp).getLocker().getName();
					System.Object[] args = new System.Object[]{readOnly, lockerName};
					readOnly = Res.formatKey(ResIDs.LOCKED_BY_STRING, args);
				}
			}
			
			System.String title;
			com.tormelin.viewcomparemerge.MergeType mergeType = session.getMergeType();
			// Promote and rebase titles show only the source's configuration text. Other merge
			// types also get the target's configuration text, both separately and appended to the
			// target name.
			if (mergeType.Equals(com.tormelin.viewcomparemerge.MergeType.PROMOTE) || mergeType.Equals(com.tormelin.viewcomparemerge.MergeType.REBASE))
			{
				System.String vcText = (sourceView.getConfiguration().isTip())?EMPTY_STRING:EMPTY_SPACE + getViewConfigText(sourceView);
				System.Object[] args = new System.Object[]{getServerName(view), view.getProject().getName(), targetView.getName(), session.getMergeType().getName(), sourceView.getName(), vcText, readOnly};
				title = Res.formatKey(ResIDs.VCM_MDI_REBASE_TITLE, args);
			}
			else
			{
				System.String sourceName = sourceView.getName();
				if (!session.getSourceView().getConfiguration().isTip())
					sourceName += (EMPTY_SPACE + getViewConfigText(sourceView));
				
				System.String targetName = targetView.getName();
				System.String targetVC = EMPTY_STRING;
				if (!targetView.getConfiguration().isTip())
				{
					targetVC = EMPTY_SPACE + getViewConfigText(targetView);
					targetName += targetVC;
				}
				
				System.Object[] args = new System.Object[]{getServerName(view), view.getProject().getName(), targetView.getName(), targetVC, session.getMergeType().getName(), sourceName, targetName, readOnly};
				title = Res.formatKey(ResIDs.VCM_MDI_TITLE, args);
			}
			
			// A dirty session is marked with a leading "* ".
			if (session.isDirty())
				title = '*' + EMPTY_SPACE + title;
			return title;
		}

		/// <summary>
		/// Given a <code>View</code> view, return a <code>String</code> that has
		/// likely whitespace trimmed off the beginning of it
		/// </summary>
		public static System.String getShortViewTitle(com.tormelin.View view)
		{
			if (view is com.tormelin.viewcomparemerge.MergePreview)
				return getMergeViewTitle((com.tormelin.viewcomparemerge.MergePreview)view);
		
			// trim down the string
			int maxLen = 50;
			int maxProjLen = 10;
			int maxViewLen = 30;
			int maxFolderLen = 10;
			
			System.String elipsis = ELLIPSES;
			System.String openParen = OPEN_PAREN;
			System.String closeParen = CLOSE_PAREN;
			
			System.String title = getViewTitle(view);
			System.Text.StringBuilder shortenedTitle = new System.Text.StringBuilder();
			shortenedTitle.Append(title);
			
			// The path is taken as the text between the last '(' and the last ')' of the title,
			// which VIEW_COMPONENT_TITLE places around the canonical view path.
			if (title.Length > maxLen)
			{
				// don't trim the project or view path
				System.String projectPath = title.Substring(title.LastIndexOf(openParen, StringComparison.Ordinal) + 1, (title.LastIndexOf(closeParen, StringComparison.Ordinal)) - (title.LastIndexOf(openParen, StringComparison.Ordinal) + 1));
				System.Text.StringBuilder shortPath = new System.Text.StringBuilder();
				
				// handle a special case where the path starts with a platform specific root
				// or S: drive root
				System.String[] roots = RuntimeEnvironment.listRoots();
				if (roots != null && roots.Length > 0)
				{
					// go through the list of known roots to see if the path is there
					int rootIndex = - 1;
					for (int k = 0; k < roots.Length; k++)
					{
						System.String currentRoot = roots[k];
						if (projectPath.StartsWith(currentRoot, StringComparison.Ordinal))
						{
							rootIndex = k;
							break;
						}
					}
					
					
					// remove anything after the root if it's too deep
					if (rootIndex >= 0)
					{
						System.String rootString = roots[rootIndex];
						// A path is shortened only if it is longer than the root plus 20
						// characters; with a three-character root the limit is 23.
						int maxCharsInSecondLevel = maxFolderLen * 2 + rootString.Length;
						
						if (projectPath.Length > maxCharsInSecondLevel)
						{
							// this is a project path with some characters after the root, cut off the end
							
							System.String rest = projectPath.Substring(projectPath.IndexOf(rootString, StringComparison.Ordinal) + rootString.Length);
							
							shortPath.Append(rootString);
							
							
							if (rest.Length > 0)
							{
								// make a string out of all the tokens after the root
								java.util.StringTokenizer st = new java.util.StringTokenizer(rest, java.io.File.separator);
								
								// What follows the root is split on the platform file separator
								// into folder tokens.
								int numTokens = st.countTokens();
								System.String [] tokenList = new System.String[numTokens];
								int tokenIndex = 0;
								for (; st.hasMoreTokens(); tokenIndex++)
									tokenList[tokenIndex] = st.nextToken();
								
								if (tokenList.Length > 0)
								{
									// A single token longer than 20 characters keeps its first 20
									// and gets "..."; a shorter one is kept whole.
									if (tokenList.Length == 1)
									{
										// if there is only one, then it's a really deep folder
										// shorten it up
										System.String folderToken = tokenList[0];
										if (folderToken.Length > maxFolderLen * 2)
										{
											shortPath.Append(folderToken.Substring(0, ((maxFolderLen * 2) - 0)));
											shortPath.Append(elipsis);
										}
										else
											shortPath.Append(folderToken);
										
									}
									else if (tokenList.Length > 1)
									{
										// With several tokens, the first is kept with a separator
										// when it is at most 10 characters. The loop then scans
										// from the last token back for a non-first token of at
										// most 10 characters. When found, it may add "..." and a
										// separator; if none is found, "..." is appended.
										int lastAddedIndex = - 1;
										
										if (tokenList[0].Length <= maxFolderLen)
										{
											shortPath.Append(tokenList[0]);
											shortPath.Append(java.io.File.separator);
											lastAddedIndex = 0;
										}
										
										
										bool elipsisAdded = false;
										for (int j = tokenList.Length - 1; j >= 0; j += - 1)
										{
											// folder name is less than max
											if (j != 0 && tokenList[j].Length <= maxFolderLen)
											{
												if (j > lastAddedIndex + 1)
													shortPath.Append(elipsis);
												if (j < tokenList.Length - 1)
													shortPath.Append(java.io.File.separator);
												
												elipsisAdded = true;
												break;
											}
										}
										
										if (elipsisAdded == false)
											shortPath.Append(elipsis);
									}
								}
							}
							
							// The shortened path replaces the first occurrence of the full path in
							// the title.
							int offset = shortenedTitle.ToString().IndexOf(projectPath, StringComparison.Ordinal);
							
							System.Text.StringBuilder sb = new System.Text.StringBuilder();
							sb.Append(shortenedTitle.ToString().Substring(0, (offset) - (0)));
							sb.Append(shortPath.ToString());
							sb.Append(shortenedTitle.ToString().Substring(offset + projectPath.Length));
							shortenedTitle = sb;
						}
					}
				}
				
				
				// Only if the title is still too long are the project and view names cut. Each is
				// replaced at its first occurrence in the title.
				if (shortenedTitle.Length > maxLen)
				{
					// add ... to project name
					System.String projectName = view.getProject().getName();
					int projLength = projectName.Length;
					if (projLength > maxProjLen)
					{
						System.String projectShort = projectName.Substring(0, (maxProjLen) - (0)) + elipsis;
						
						int projIndex = shortenedTitle.ToString().IndexOf(projectName, StringComparison.Ordinal);
						if (projIndex >= 0)
						{
							System.Text.StringBuilder sb = new System.Text.StringBuilder();
							sb.Append(shortenedTitle.ToString().Substring(0, (projIndex) - (0)));
							sb.Append((System.Object) projectShort);
							sb.Append(shortenedTitle.ToString().Substring(projIndex + projLength));
							shortenedTitle = sb;
						}
					}
					
					
					// add ... to view name
					System.String viewName = view.getName();
					int viewLength = viewName.Length;
					if (viewLength > maxViewLen)
					{
						System.String viewShort = viewName.Substring(0, (maxViewLen) - (0)) + elipsis;
						
						int viewIndex = shortenedTitle.ToString().IndexOf(viewName, StringComparison.Ordinal);
						if (viewIndex >= 0)
						{
							System.Text.StringBuilder sb = new System.Text.StringBuilder();
							sb.Append(shortenedTitle.ToString().Substring(0, (viewIndex) - (0)));
							sb.Append(viewShort);
							sb.Append(shortenedTitle.ToString().Substring(viewIndex + viewLength));
							shortenedTitle = sb;
						}
					}
				}
			}
			
			return shortenedTitle.ToString();
		}
		
		/// <summary>
		/// Given a <code>View</code> view, return a <code>String</code> that
		/// contains the default name of a shortcut file. This should be used
		/// when saving the view as a shortcut
		/// </summary>
		public static System.String getDefaultShortcutFileName(com.tormelin.View view)
		{
			// Gives "<project>-<view>.stx".
			return view.getProject().getName() + HYPHEN + view.getName() + PERIOD + SHORTCUT_FILE_EXT;
		}

		/// <summary>
		/// Several selected items give a plural, type-specific resource name. One item gives the
		/// file name for files, otherwise "&lt;type&gt; _&lt;descriptor&gt;.stx". No selection
		/// gives "&lt;type&gt;.stx".
		/// </summary>
		public static System.String getDefaultShortcutFileName(ShortcutContainer container)
		{
			IViewMembers members = container.getSelectedItems();
			Type type = container.getType();
			
			System.String name = EMPTY_STRING;
			if (members != null && (members.size() > 0))
			{
				
				if (members.size() > 1)
					if (type is File.Type)
						name = Res.getString(ResIDs.SAVE_SHORTCUT_FILES_NAME) + PERIOD + SHORTCUT_FILE_EXT;
					else if (type is ChangeRequest.Type)
						name = Res.getString(ResIDs.SAVE_SHORTCUT_CHANGE_REQUESTS_NAME) + PERIOD + SHORTCUT_FILE_EXT;
					else if (type is Task.Type)
						name = Res.getString(ResIDs.SAVE_SHORTCUT_TASKS_NAME) + PERIOD + SHORTCUT_FILE_EXT;
					else if (type is Topic.Type)
						name = Res.getString(ResIDs.SAVE_SHORTCUT_TOPICS_NAME) + PERIOD + SHORTCUT_FILE_EXT;
					else if (type is Requirement.Type)
						name = Res.getString(ResIDs.SAVE_SHORTCUT_REQUIREMENTS_NAME) + PERIOD + SHORTCUT_FILE_EXT;
					else
						name = Res.formatKey(ResIDs.SAVE_SHORTCUT_DEFAULT_NAME, new System.Object[]{type.getDisplayName()}) + PERIOD + SHORTCUT_FILE_EXT;
				else
				{
					ViewMember curItem = members.getAt(0);
					if (type is File.Type)
						name = ((File) curItem).getName() + PERIOD + SHORTCUT_FILE_EXT;
					else
						name = getTypeDisplayName(type) + EMPTY_SPACE + UNDERSCORE + getItemPrimaryDescriptor(curItem) + PERIOD + SHORTCUT_FILE_EXT;
				}
			}
			else
				name = getTypeDisplayName(type) + PERIOD + SHORTCUT_FILE_EXT;
			
			return name;
		}
		
		public static System.String getAccessRightsTitle(System.Object sdkObject)
		{
			// Checks run in this order and the first matching type wins. An object of none of
			// these types gives an empty string.
			if (sdkObject is Server)
			{
				Server server = (Server) sdkObject;
				ServerConnectionsModel connections = ServerConnectionsModel.getDefault();
				System.String description = connections.findDescriptionForServer(server);
				
				if (description == null)
					description = server.getAddress();
				
				System.Object[] args = new System.Object[]{description};
				return Res.formatKey(ResIDs.SERVER_ADMIN_ACCESS_RIGHTS_TITLE, args);
			}
			else if (sdkObject is Project)
			{
				System.Object[] args = new System.Object[]{((Project) sdkObject).getName()};
				return Res.formatKey(ResIDs.PROJECT_ACCESS_RIGHTS_TITLE, args);
			}
			else if (sdkObject is com.tormelin.View)
			{
				System.Object[] args = new System.Object[]{((com.tormelin.View) sdkObject).getName()};
				return Res.formatKey(ResIDs.VIEW_ACCESS_RIGHTS_TITLE, args);
			}
			else if (sdkObject is PromotionState)
			{
				System.Object[] args = new System.Object[]{((PromotionState) sdkObject).getName()};
				return Res.formatKey(ResIDs.PROMOTION_STATE_ACCESS_RIGHTS_DIALOG_TITLE, args);
			}
			else if (sdkObject is Item)
			{
				Item item = (Item) sdkObject;
				System.Object[] args = new System.Object[]{getTypeDisplayName(((TypedResource) item).getType()), getItemPrimaryDescriptor(item)};
				return Res.formatKey(ResIDs.ITEM_ACCESS_RIGHTS_TITLE, args);
			}
			else if (sdkObject is Type)
			{
				System.Object[] args = new System.Object[]{getTypeDisplayName((Type) sdkObject)};
				return Res.formatKey(ResIDs.COMPONENT_ACCESS_RIGHTS_TITLE, args);
			}
			else if (sdkObject is Filter)
			{
				System.Object[] args = new System.Object[]{((Filter) sdkObject).getName()};
				return Res.formatKey(ResIDs.FILTER_ACCESS_RIGHTS_DIALOG_TITLE, args);
			}
			else if (sdkObject is Query)
			{
				System.Object[] args = new System.Object[]{((Query) sdkObject).getName()};
				return Res.formatKey(ResIDs.QUERY_ACCESS_RIGHTS_DIALOG_TITLE, args);
			}
			
			return EMPTY_STRING;
		}
		
		/// <summary>
		/// Keeps the properties isCompareProperty accepts, sorted by display name with the
		/// localized sort.
		/// </summary>
		public static Property[] getCompareProperties(Type type)
		{
			ObjectList list = new ObjectList();
			Property[] props = (Property[]) type.getProperties().toArray(new Property[0]);
			
			for (int i = 0; i < props.Length; i ++)
				if (isCompareProperty(props[i]))
					list.add(props[i]);
			
			Property[] result = new Property[list.size()];
			list.toArray(result);
            L10N.sort(result, new PropertyDisplayNameView());
			return result;
		}

		/// <summary>
		/// Supplies the text the localized sort compares: a property's display name.
		/// </summary>
		public class PropertyDisplayNameView : StringView
		{
			public PropertyDisplayNameView()
			{
			}
			public virtual System.String getText(System.Object o)
			{
				return ((Property) o).getDisplayName();
			}
		}


		/// <summary>
		/// User-modifiable properties always qualify. Otherwise Comment, an AttachmentNames
		/// property on its own type, MD5 on files and WorkRecCount on tasks are added. Everything
		/// else is left out.
		/// </summary>
		private static bool isCompareProperty(Property prop)
		{
			if (prop.isUserModifiable())
				return true;
			
			Type propType = prop.getType();
			
			// always add the comment property
			if (prop.getName().Equals("Comment"))
				return true;
			
			// add attachments property if it exists in the type
			if (prop.getName().Equals("AttachmentNames"))
				if (propType.getProperties().find("AttachmentNames") != null)
					return true;
			
			if ((propType is File.Type))
			{
				// MD5 is not user modifiable, but we want it to appear
				if (prop.getName().Equals("MD5"))
					return true;
			}
			else if ((propType is Task.Type))
			{
				// WorkRecCount is not user modifiable, but we want it to appear
				if (prop.getName().Equals("WorkRecCount"))
					return true;
			}
			return false;
		}

		/// <summary> Generates an HTML table that compares the given properties of the given items
		/// 
		/// </summary>
		public static System.String generateCompareHTML(IViewMembers list, int max, Property[] props)
		{
			// figure out how much we need to display
			int numColumns = System.Math.Min(list.size(), System.Math.Max(1, max));
			
			// cut off any of the items we don't need to display
			IViewMembers trimmed = list;
			
			if (list.size() > numColumns)
			{
				ViewMemberList valid = new ViewMemberList();
				for (int i = 0; i < numColumns; i++)
					valid.addValid(list.getAt(i));
				
				trimmed = valid;
			}
			
			// make sure the properties are populated
			trimmed.populate(props);
			
			// generate html table from data passed in
			System.Text.StringBuilder html = new System.Text.StringBuilder();
			html.Append("<html><body><table width=100% cellspacing=5 cellpadding=0>\n");
			
			// print header
			html.Append("<tr><th align=left bgcolor=#D4D0C8 border=1 frame=box>");
			html.Append(Res.getString(ResIDs.DETAILS_COMPONENT_PROPERTY_COLUMN));
			html.Append("</th>");

			for (int i = 0; i < numColumns; i++)
			{
				html.Append("<th align=left bgcolor=#D4D0C8 border=1 frame=box>");
				html.Append((compareItemName(list.getAt(i)) + "</th>"));
			}
			html.Append("</tr>");

			for (int i = 0; i < props.Length; i ++)
			{
				// Disabled properties get no row.
				if (props[i].isDisabled())
					continue;

				html.Append("<tr>");

				// A row is bold when any shown value differs from the first item's value. The
				// bolding then covers every cell, the property name included.
				bool same = true;
				ObjectList columns = new ObjectList(numColumns + 1);
				
				columns.add(getPropertyDisplayName(props[i]));
				if (numColumns > 0)
				{
					// Item values are HTML-escaped; the property display name in the first cell is
					// not.
					System.String first = getDisplayValue(list.getAt(0), props[i]);
					columns.add(escape(first));
					
					for (int j = 1; j < numColumns; j++)
					{
						System.String display = getDisplayValue(list.getAt(j), props[i]);
						if (same)
							same = first.Equals(display);
						columns.add(escape(display));
					}
				}
				
				ObjectIterator iter = columns.iterator();
				while (iter.hasNext())
				{
					System.String display = ((System.String) iter.next());
					html.Append("<td valign=top align=left>");
					if (same)
						html.Append(display);
					else
					{
						html.Append("<b>");
						html.Append(display);
						html.Append("</b>");
					}
					html.Append("</td>");
				}
				html.Append("</tr>\n");
			}
			
			html.Append("</table></body></html>\n");
			return html.ToString();
		}
		
		/// <summary>
		/// Replaces &lt;, &gt; and &amp; with entities and LF with &lt;br&gt;. A CR is dropped and
		/// only sets a flag, so a CR-LF pair gives a single &lt;br&gt;.
		/// </summary>
		private static System.String escape(System.String rawText)
		{
			System.Text.StringBuilder escText = new System.Text.StringBuilder((rawText.Length));
			int len = rawText.Length;
			bool carriageReturnFound = false;
			for (int i = 0; i < len; i ++)
			{
				char c = rawText[i];
				switch (c)
				{
					
					case '\r': 
						carriageReturnFound = true;
						continue;
										
					case '\n': 
						escText.Append("<br>");
						carriageReturnFound = false;
						continue;
										
					case '>': 
						escText.Append("&gt;");
						continue;
										
					case '<': 
						escText.Append("&lt;");
						continue;
										
					case '&': 
						escText.Append("&amp;");
						continue;
										
					default: 
						if (carriageReturnFound)
							escText.Append("<br>");

						escText.Append(c);
						continue;
					
				}
			}
			return escText.ToString();
		}
		
		/// <summary>
		/// A locally changed item shows the local-item text instead of its name. Otherwise its
		/// primary display and DotNotation value are combined through a resource pattern.
		/// </summary>
		private static System.String compareItemName(ViewMember item)
		{
			if (item.isDirty())
				return Res.getString(ResIDs.ITEM_IS_LOCAL);
			
			System.String dotNotation = ((TypedResource) item).getStringValue(((TypedResource) item).getType().getProperties().find("DotNotation"));

			System.Object[] propArr = new System.Object[] {getItemPrimaryDisplay(item), dotNotation};

			return Res.formatKey(ResIDs.PROPERTY_COMPARE_ITEM_NAME, propArr);
		}

		/// <summary> Get a comma-delimited string of the columns of the filter</summary>
		public static System.String getFilterColumnString(Filter filter)
		{
			System.String str = EMPTY_STRING;
			
			if (filter != null)
			{
				Type type = filter.getType();
				Filter.Column[] columns = filter.getColumns();
				
				for (int i = 0; i < columns.Length; i++)
				{
					Filter.Column col = columns[i];
					int propKey = col.getProperty().getID();
					Property prop = type.getProperties().find(propKey);
					str += getPropertyDisplayName(prop);
					if (i < columns.Length - 1)
						str += (COMMA + EMPTY_SPACE);
				}
			}
			return str;
		}
		
		/// <summary> Get a comma-delimited string of the sort/group of the filter</summary>
		public static System.String getFilterGroupSortString(Filter filter)
		{
			System.String str = EMPTY_STRING;
			
			if (filter != null)
			{
				Type type = filter.getType();
				Filter.Grouping[] groups = filter.getGroupings();
				for (int i = 0; i < groups.Length; i++)
				{
					Filter.Grouping group = groups[i];
					int propKey = group.getProperty().getID();
					Property prop = type.getProperties().find(propKey);
					str += getPropertyDisplayName(prop);
					if (group.isAscending())
						str += (EMPTY_SPACE + OPEN_PAREN + Res.getString(ResIDs.GROUP_SORT_UP_TEXT));
					else
						str += (EMPTY_SPACE + OPEN_PAREN + Res.getString(ResIDs.GROUP_SORT_DOWN_TEXT));
					if (group.isGroup())
						str += (COMMA + EMPTY_SPACE + Res.getString(ResIDs.GROUP_SORT_GROUP_TEXT) + CLOSE_PAREN);
					else
						str += CLOSE_PAREN;
					if (i < groups.Length - 1)
						str += (COMMA + EMPTY_SPACE);
				}
				if (str.Equals(EMPTY_STRING))
					str = Res.getString(ResIDs.OPTION_OFF);
			}
			return str;
		}

		/// <summary> Given a filter, get the context string to display</summary>
		public static System.String getFilterContextString(Filter filter)
		{
			// Local and both contexts have their own labels. Server and any unrecognized context
			// share the in-view label.
			if (filter != null)
			{
				int context = filter.getContext().getID();
				if (context == Filter.Context.LOCAL.getID())
					return Res.getString(ResIDs.ITEMS_NOT_IN_VIEW_CONTEXT_LABEL);
				else if (context == Filter.Context.BOTH.getID())
					return Res.getString(ResIDs.ALL_ITEMS_CONTEXT_LABEL);
				else if (context == Filter.Context.SERVER.getID())
					return Res.getString(ResIDs.ITEMS_IN_VIEW_CONTEXT_LABEL);
				else
					return Res.getString(ResIDs.ITEMS_IN_VIEW_CONTEXT_LABEL);
			}
			return EMPTY_STRING;
		}

        ///<summary>
        ///Returns string representation of a time span
        ///</summary>
        ///<param name="p">: TimeSpanProperty from which to extract value</param>
        ///<param name="v">: Value of the TimeSpanProperty</param>
        ///<returns>string representation of a time span</returns>
		public static String getTimeSpanDisplay(TimeSpanProperty p, System.Object v)
		{
			p.setDisplayFormat(TIMESPAN_FORMAT);
			return p.getDisplayValue(v);
		}

        ///<summary>
        ///Decides if the relation is a time duration relation
        ///</summary>
        ///<param name="relation">: int representing relation id</param>
        ///<returns>true or false</returns>
		public static bool isTimeDuration(int relation)
		{
			// These four relations take a count of days or weeks rather than a value of the
			// property's own type.
			return ((relation == QueryPart.Relation.DATE_WITHIN_LAST_WEEKS.getID() || relation == QueryPart.Relation.DATE_WITHIN_LAST_DAYS.getID() || relation == QueryPart.Relation.DATE_OLDER_THAN_WEEKS.getID() || relation == QueryPart.Relation.DATE_OLDER_THAN_DAYS.getID()));
		}

		/// <summary>
		/// The text depends on relation and property kind: date properties are checked before
		/// date-time ones. The ignore flag only matters for text equality and the contains,
		/// starts-with and ends-with relations. An unknown relation ID is shown inside a formatted
		/// message.
		/// </summary>
		private static System.String getQueryPartRelationName(Property prop, int relation, bool ignore)
		{
			if (relation == QueryPart.Relation.LESS_THAN.getID())
			{
				if (prop is com.tormelin.DateProperty)
					return Res.getString(ResIDs.ITEM_PROP_BEFORE_DATE);
				else if (prop is DateTimeProperty)
					return Res.getString(ResIDs.ITEM_PROP_BEFORE);
				return Res.getString(ResIDs.ITEM_PROP_LESS_THAN);
			}
			else if (relation == QueryPart.Relation.LESS_THAN_OR_EQUAL_TO.getID())
			{
				if (prop is com.tormelin.DateProperty)
					
					return Res.getString(ResIDs.ITEM_PROP_ON_OR_BEFORE_DATE);
				else if (prop is DateTimeProperty)
					
					return Res.getString(ResIDs.ITEM_PROP_ON_OR_BEFORE);
				return Res.getString(ResIDs.ITEM_PROP_SAME_OR_LESS);
			}
			else if (relation == QueryPart.Relation.EQUAL_TO.getID())
			{
				if (prop is com.tormelin.DateProperty)
					
					return Res.getString(ResIDs.ITEM_PROP_ON_DATE);
				else if (prop is DateTimeProperty)
					
					return Res.getString(ResIDs.ITEM_PROP_ON);
				else if (prop is com.tormelin.TextProperty)
				{
					if (ignore)
						return Res.getString(ResIDs.ITEM_PROP_EQUALS_WITH_IGNORE_CASE);
					return Res.getString(ResIDs.ITEM_PROP_EQUALS);
				}
				return Res.getString(ResIDs.ITEM_PROP_EQUALS);
			}
			else if (relation == QueryPart.Relation.GREATER_THAN_OR_EQUAL_TO.getID())
			{
				if (prop is com.tormelin.DateProperty)
					
					return Res.getString(ResIDs.ITEM_PROP_ON_OR_AFTER_DATE);
				else if (prop is DateTimeProperty)
					
					return Res.getString(ResIDs.ITEM_PROP_ON_OR_AFTER);
				return Res.getString(ResIDs.ITEM_PROP_SAME_OR_GREATER);
			}
			else if (relation == QueryPart.Relation.GREATER_THAN.getID())
			{
				if (prop is com.tormelin.DateProperty)
					
					return Res.getString(ResIDs.ITEM_PROP_AFTER_DATE);
				else if (prop is DateTimeProperty)
					
					return Res.getString(ResIDs.ITEM_PROP_AFTER);
				return Res.getString(ResIDs.ITEM_PROP_GREATER_THAN);
			}
			else if (relation == QueryPart.Relation.NOT_EQUAL_TO.getID())
			{
				if ((prop is DateTimeProperty) || (prop is com.tormelin.DateProperty))
					return Res.getString(ResIDs.ITEM_PROP_NOT_ON);
				else if ((prop is com.tormelin.TextProperty) || (prop is com.tormelin.ObjectProperty))
					return Res.getString(ResIDs.ITEM_PROP_IS_NOT);
				return Res.getString(ResIDs.ITEM_PROP_NOT_EQUAL);
			}
			else if (relation == QueryPart.Relation.DATE_WITHIN_LAST_DAYS.getID())
			{
				return Res.getString(ResIDs.ITEM_PROP_LAST_DAYS);
			}
			else if (relation == QueryPart.Relation.DATE_WITHIN_LAST_WEEKS.getID())
			{
				return Res.getString(ResIDs.ITEM_PROP_LAST_WEEKS);
			}
			else if (relation == QueryPart.Relation.DATE_OLDER_THAN_DAYS.getID())
			{
				return Res.getString(ResIDs.ITEM_PROP_OLDER_THAN_DAYS);
			}
			else if (relation == QueryPart.Relation.DATE_OLDER_THAN_WEEKS.getID())
			{
				return Res.getString(ResIDs.ITEM_PROP_OLDER_THAN_WEEKS);
			}
			else if (relation == QueryPart.Relation.STRING_CONTAINS_TEXT.getID())
			{
				if (ignore)
					
					return Res.getString(ResIDs.ITEM_PROP_CONTAINS_IGNORE_CASE);
				return Res.getString(ResIDs.ITEM_PROP_CONTAINS_MATCH_CASE);
			}
			else if (relation == QueryPart.Relation.STRING_STARTS_WITH_TEXT.getID())
			{
				if (ignore)
					return Res.getString(ResIDs.ITEM_PROP_STARTS_WITH_IGNORE_CASE);
				return Res.getString(ResIDs.ITEM_PROP_STARTS_WITH_MATCH_CASE);
			}
			else if (relation == QueryPart.Relation.STRING_ENDS_WITH_TEXT.getID())
			{
				if (ignore)
					
					return Res.getString(ResIDs.ITEM_PROP_ENDS_WITH_IGNORE_CASE);
				return Res.getString(ResIDs.ITEM_PROP_ENDS_WITH_MATCH_CASE);
			}
			else if (relation == QueryPart.Relation.CONTAINS.getID())
			{
				return Res.getString(ResIDs.ITEM_PROP_CONTAINS);
			}
			else if (relation == QueryPart.Relation.CONTAINS_KEY.getID())
			{
				return Res.getString(ResIDs.ITEM_PROP_CONTAINS_KEY);
			}
			else if (relation == QueryPart.Relation.CONTAINS_VALUE.getID())
			{
				return Res.getString(ResIDs.ITEM_PROP_CONTAINS_VALUE);
			}
			else if (relation == QueryPart.Relation.KEY_CONTAINS_VALUE.getID())
			{
				return Res.getString(ResIDs.ITEM_PROP_KEY_CONTAINS_VALUE);
			}
			else
			{
				System.Object[] args = new System.Object[]{new java.lang.Integer(relation)};
				return Res.formatKey(ResIDs.ITEM_PROP_UNKNOWN_RELATION, args);
			}
		}
		
		private static void  appendHex(sbyte val, System.Text.StringBuilder buff)
		{
			int x = val & 0xff;
			int first = x / 16;
			int second = x & 0xf;
			
			buff.Append(HEX_VALUES[first]);
			buff.Append(HEX_VALUES[second]);
		}
		
		/// <summary>
		/// Returns the first malformed node found depth-first, or null if all are well formed. NOT
		/// needs exactly one child. The root needs at least one, and other nodes need at least two.
		/// For example a nested OR with one part is returned, while a root AND with one part
		/// passes.
		/// </summary>
		public static QueryNode badQueryNode(QueryNode node, bool isRoot)
		{
			QueryNode[] childNodes = node.getQueryNodes();
			int numChildren = node.getQueryParts().Length + childNodes.Length;
			// NOT is a unary operator
			if (node.getOperator() == QueryNode.Operator.NOT)
			{
				// A well-formed NOT has exactly one criterion
				if (numChildren != 1)
					return node;
			}
			else
			{
				// root must have > 0 criteria
				if (isRoot && numChildren < 1)
					return node;
				// non-root must have > 1 criteria
				else if (!isRoot && numChildren < 2)
					return node;
			}
			
			// check subnodes
			for (int i = 0; i < childNodes.Length; i ++)
			{
				QueryNode node2 = badQueryNode(childNodes[i], false);
				if (node2 != null)
					return node2;
			}
			
			return null; // good node, no issues
		}
		
		
		/// <summary>
		/// A user friendly description of one query condition: the property, the relation and the
		/// value.
		/// </summary>
		public static System.String getQueryPartDisplay(Type type, QueryPart part)
		{
			// The type's own property with the same ID is preferred, so its display name and kind
			// are used. The part's property is used only when the type lacks it.
			Property prop = type.getProperties().find(part.getProperty().getID());
			if (prop == null)
				prop = part.getProperty();
			System.Object[] args = new System.Object[]{getPropertyDisplayName(prop), getQueryPartRelationName(prop, part.getRelation().getID(), part.isCaseIgnored()), getQueryValueDisplay(prop, part)};
			return Res.formatKey(ResIDs.ITEM_PROP_GET_QUERY_DISPLAY, args);
		}

		/// <summary>
		/// The value of a query condition as the property displays it. For the duration
		/// relations the value is a count of days or weeks and is shown as it is.
		/// </summary>
		public static System.String getQueryValueDisplay(Property prop, QueryPart part)
		{
			System.Object value = part.getValue();
			if (value == null)
				return EMPTY_STRING;
			// Duration values are plain counts, so the property's formatter, which expects its own
			// value type, is skipped.
			if (isTimeDuration(part.getRelation().getID()))
				return value.ToString();
			return getObjectDisplay(value, prop);
		}

		/// <summary>
		/// Get a user friendly description of the query node
		/// </summary>
		public static System.String humanReadableQuery(Type type, QueryNode node)
		{
			// Operators other than AND, OR and NOT get an empty connector.
			System.String nodeOp = EMPTY_STRING;
			if (node.getOperator() == QueryNode.Operator.AND)
				nodeOp = Res.getString(ResIDs.ITEM_PROP_AND_OPERATOR);
			else if (node.getOperator() == QueryNode.Operator.OR)
				nodeOp = Res.getString(ResIDs.ITEM_PROP_OR_OPERATOR);
			else if (node.getOperator() == QueryNode.Operator.NOT)
				nodeOp = Res.getString(ResIDs.ITEM_PROP_NOT_OPERATOR);
			
			
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			
			QueryPart[] parts = node.getQueryParts();
			QueryNode[] childNodes = node.getQueryNodes();
			
			// A NOT with anything other than one child prints "()" after the operator. A single
			// child node is wrapped in parentheses without inner spaces.
			if (node.getOperator() == QueryNode.Operator.NOT)
			{
				result.Append(nodeOp + ' ');
				
				if (parts.Length + childNodes.Length != 1)
					result.Append("()"); // bogus node (not could not have been created this way via the GUI)
				else if (parts.Length == 1)
					result.Append(getQueryPartDisplay(type, parts[0]));
				else if (childNodes.Length == 1)
				{
					result.Append("("); // strange node
					result.Append(humanReadableQuery(type, childNodes[0]));
					result.Append(")");
				}
			}
			else
			{
				// add all the parts
				for (int i = 0; i < parts.Length; i ++)
				{
					if (i != 0)
						result.Append(" " + nodeOp + " ");
					result.Append(getQueryPartDisplay(type, parts[i]));
				}
				
				// add all the child nodes
				if (childNodes.Length > 0)
				{
					// if there are any parts, separate the nodes with a connector
					if (parts.Length > 0)
						result.Append(" " + nodeOp + " ");
					
					for (int i = 0; i < childNodes.Length; i ++)
					{
						if (i != 0)
							result.Append(" " + nodeOp + " ");
						result.Append("( ");
						result.Append(humanReadableQuery(type, childNodes[i]));
						result.Append(" )");
					}
				}
			}
			
			return result.ToString();
		}
		
		/// <summary>
		/// Only label, view, user and group types have fixed value lists; null tells the caller
		/// there is no list.
		/// </summary>
		private static ListItem[] getPossibleQueryValues(com.tormelin.View view, Type type)
		{
			if (type is Label.Type)
				return getValuesForLabels(view);
		
			if (type is View.Type)
				return getValuesForViews(view);
			else if (type is User.Type)
				return getValuesForUsers(view);
			else if (type is Group.Type)
				return getValuesForGroups(view);
			return null;
		}

		public static ListItem createNoUser()
		{
			// -1 is the "no value" ID, matching the -1 checks in the name lookups above.
			return new ListItem(Res.getString(ResIDs.NO_VALUE_SELECTED), - 1);
		}

		public static ListItem createMeUser()
		{
			return new ListItem(Res.getString(ResIDs.ME_VALUE), User.LOGGED_IN_USER.getID());
		}

		/// <summary>
		/// The list starts with "no value" and "me", then the server's cached users in server
		/// order.
		/// </summary>
		private static ListItem[] getValuesForUsers(com.tormelin.View view)
		{
			Server server = view.getServer();
			User[] users = server.getUsers();
			ObjectList list = new ObjectList();
			list.add(new ListItem(Res.getString(ResIDs.NO_VALUE_SELECTED), - 1));
			list.add(new ListItem(Res.getString(ResIDs.ME_VALUE), User.LOGGED_IN_USER.getID()));
			for (int i = 0; i < users.Length; i ++)
				list.add(new ListItem(users[i].getName(), users[i].getID()));
			
			ListItem[] result = new ListItem[list.size()];
			list.toArray(result);
			
			return result;
		}
		
		private static ListItem[] getValuesForGroups(com.tormelin.View view)
		{
			Server server = view.getServer();
			Group[] groups = server.getGroups();
			ObjectList list = new ObjectList();
			list.add(new ListItem(Res.getString(ResIDs.NO_VALUE_SELECTED), - 1));
			for (int i = 0; i < groups.Length; i ++)
				list.add(new ListItem(groups[i].getName(), groups[i].getID()));
			
			
			ListItem[] result = new ListItem[list.size()];
			list.toArray(result);
			
			return result;
		}
		
		/// <summary>
		/// Starts from every label of the view, sorted by the label sort option. Only non-deleted
		/// build labels are kept, with "no value" first and the next build entry last.
		/// </summary>
		private static ListItem[] getValuesForLabels(com.tormelin.View view)
		{
			Label[] labels = getSortedViewLabels(view, view.getProject().getID(), view.getID(), ALL_LABELS);
			ObjectList list = new ObjectList();
			list.add(new ListItem(Res.getString(ResIDs.NO_VALUE_SELECTED), - 1));
			for (int i = 0; i < labels.Length; i++)
			{
				Label label = labels[i];
                if (!label.isDeleted() && label.isBuildLabel())
                {
                    String labelName = label.getName();
                    list.add(new ListItem(labelName, label.getID()));
                }

			}
			list.add(new ListItem(Res.getString(ResIDs.NEXT_BUILD), Label.NEXT_BUILD.getID()));
			
			ListItem[] result = new ListItem[list.size()];
			list.toArray(result);
			
			return result;
		}
		
		private static ListItem[] getValuesForViews(com.tormelin.View view)
		{
			// Views are refreshed from the project and sorted by name before the list is built.
			com.tormelin.View[] views = SDKTypedResourceUtils.getRefreshedViews(view.getProject());
			L10N.sort(views, new ViewNameView());

			ObjectList list = new ObjectList();
			list.add(new ListItem(Res.getString(ResIDs.NO_VALUE_SELECTED), - 1));

			// remove the dummy root view
			for (int i = 0; i < views.Length; i++)
			{
				com.tormelin.View tempView = views[i];

				// Cannot use ViewUtils.isDummyRootView(cv) because we only have a SDK ID at this point
				if (tempView.getID() != - 1)
					list.add(new ListItem(tempView.getName(), tempView.getID()));
			}
			
			ListItem[] result = new ListItem[list.size()];
			list.toArray(result);
			
			return result;
		}

		/// <summary>
		/// Supplies the text the localized sort compares: a view's name.
		/// </summary>
		public class ViewNameView : StringView
		{
			public ViewNameView()
			{
			}
			public virtual System.String getText(System.Object o)
			{
				return ((com.tormelin.View) o).getName();
			}
		}
		
		/// <summary>
		/// Object-array properties use the type of their members, object properties the type of
		/// their value. Enumerated properties list every value with its code. Anything else gives
		/// null, meaning no fixed list.
		/// </summary>
		public static ListItem[] getPossibleQueryValues(com.tormelin.View view, Property prop)
		{
			if (prop is com.tormelin.ObjectArrayProperty)
			{
				return getPossibleQueryValues(view, ((com.tormelin.ObjectArrayProperty) prop).getTypeOfMembers());
			}
			else if (prop is ObjectProperty)
				return getPossibleQueryValues(view, ((ObjectProperty) prop).getTypeOfValue());
			else if (prop is com.tormelin.EnumeratedProperty)
			{
				com.tormelin.EnumeratedValue[] enumValues = ((com.tormelin.EnumeratedProperty) prop).getAllValues();
				ListItem[] result = new ListItem[enumValues.Length];
				
				for (int i = 0; i < enumValues.Length; i++)
					result[i] = new ListItem(getEnumDisplayName((com.tormelin.EnumeratedProperty) prop, enumValues[i].getCode()), enumValues[i].getCode());
				
				return result;
			}
			
			return null;
		}

		public static bool areQueryValuesComboBased(Property prop)
		{
			return (prop is ObjectProperty || prop is com.tormelin.EnumeratedProperty);
		}

		/// <summary>
		/// Boolean properties offer only equality. Other properties offer each relation they
		/// support, in the order of QueryPart.Relation.ALL.
		/// </summary>
		public static QueryOp[] getQueryOperators(Property prop)
		{
			System.Collections.ArrayList relationCodes = new System.Collections.ArrayList();
			
			if (prop is BooleanProperty) // make it more efficient
				relationCodes.Add(QueryPart.Relation.EQUAL_TO);
			else
			{
				for (int i = 0; i < QueryPart.Relation.ALL.Length; i++)
				{
					QueryPart.Relation op = QueryPart.Relation.ALL[i];
					if (prop.isQueryRelationSupported(op))
						relationCodes.Add(op);
				}
			}
			
			// make all the ops
			
			ArrayList ops = new ArrayList();
			for (int i = 0; i < relationCodes.Count; i ++)
			{
				QueryPart.Relation rel = (QueryPart.Relation) relationCodes[i];
				ops.Add(queryOp(prop, rel.getID(), false));
				// Text properties get a second, case-ignoring operator right after each of these
				// five relations.
				if (prop is com.tormelin.TextProperty && ((Object) rel == QueryPart.Relation.EQUAL_TO || (Object) rel == QueryPart.Relation.STRING_CONTAINS_TEXT || (Object) rel == QueryPart.Relation.STRING_STARTS_WITH_TEXT || (Object) rel == QueryPart.Relation.STRING_ENDS_WITH_TEXT || (Object) rel == QueryPart.Relation.CONTAINS_VALUE))
					ops.Add(queryOp(prop, rel.getID(), true));
			}
			
			return (QueryOp[]) ops.ToArray(typeof (QueryOp));
		}
		
		private static QueryOp queryOp(Property prop, int code, bool ignoreFlag)
		{
			return new QueryOp(getQueryPartRelationName(prop, code, ignoreFlag), code, ignoreFlag);
		}
		
		private static QueryOp queryOp(Property prop, int code)
		{
			return new QueryOp(getQueryPartRelationName(prop, code, false), code);
		}

		/// <summary> Changes every line termination, CR-LF, CR or LF, to CR-LF. Null gives an
		/// empty string.</summary>
		public static System.String getCRLFString(System.String text)
		{
			if (text == null)
				return EMPTY_STRING;
			// Order matters: CR-LF is first collapsed to LF so it is not doubled. For example
			// "a\rb\nc\r\n" becomes "a\r\nb\r\nc\r\n".
			return text.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", "\r\n");
		}

		/// <summary> Given any type of line termination, change them all to CRLF and compare
		/// them to see if they are equal. This is needed to make sure that
		/// all the different line sep types are the same.</summary>
		public static bool isCRLFEqual(System.String a, System.String b)
		{
			// Null compares as an empty string, so null equals "".
			return (getCRLFString(a).Equals(getCRLFString(b)));
		}
		
		/// <summary> Returns true if the given string has at least one CR-LF sequence and at
		/// least one CR or LF which doesn't belong to a CR-LF sequence
		/// </summary>
		public static bool containsMixedEOL(System.String text)
		{
			if (text == null)
				return false;
			
			bool singleRC = false;
			bool twoCharSeq = false;
			
			char c;
			// next holds the previous character, and after a lone break it is not updated. An LF
			// counts as single unless a CR came before it, and a CR counts as single unless an LF
			// follows it, including a CR at the end. For example "a\r\nb\n" is mixed.
			char next = 'a';
			for (int i = 0; i < text.Length; i++)
			{
				c = text[i];
				if (c == '\n')
				{
					if (next != '\r')
					{
						singleRC = true;
						continue;
					}
				}
				else if (c == '\r')
				{
					if (i < text.Length - 1)
					{
						char after = text[i + 1];
						if (after != '\n')
						{
							singleRC = true;
							continue;
						}
						twoCharSeq = true;
					}
					else
						singleRC = true;
				}
				next = c;
			}
			return (singleRC == true && twoCharSeq == true);
		}

		/// <summary> Sort a collection of labels, with the latest label at the top.
		/// Handle a null collection without throwing an error
		/// </summary>
		public static Label[] getSortedViewLabels(View v, int projID, int viewID, int whatLabels)
		{
		    // The project and view are looked up by ID on the server of v, and their labels are
		    // fetched through v.
		    Project p = v.getServer().findProject(projID);
		    View foundView = p.findView(viewID);

		    Label[] labels = v.fetchAllLabels(foundView);
		    return getSortedViewLabels(labels, whatLabels);
		}

		/// <summary>
		/// Sort a collection of labels, with the latest label at the top.
		/// Handle a null collection without throwing an error
		/// </summary>
		public static Label[] getSortedViewLabels(View v, int whatLabels)
		{
			Label[] labels;

			// A disconnected server gives an empty array without fetching.
			if (!v.getServer().isConnected())
                return new Label[0];

			labels = v.fetchAllLabels();
			return getSortedViewLabels(labels, whatLabels);
		}


		public static bool getSortByLabelNameOption()
		{
			bool b = false;
			try
			{
				TormeLinClientOptions options = TormeLinClientOptions.getDefault();
				options.reloadIfNeeded();

				// Any stored value other than "0" means sort by name. Errors while reloading or
				// reading leave false.
				System.String s = options.getOption("Workspace::Sort Labels By Name", DEFAULT_OPTION_VALUE_0);
				b = !s.Equals(DEFAULT_OPTION_VALUE_0);
			}
			catch (System.Exception)
			{
				; // absorb errors to prevent dialogs from popping up when user tries to
					// change a combo box display in workspace or history.
					// we have a default value already, so no troubles
			}
			
			return b;
		}
		
		
		/// <summary>
		/// Revision or view labels are copied into a new array. For ALL_LABELS or any other value,
		/// the array passed in is the one sorted and returned.
		/// </summary>
		private static Label[] getSortedViewLabels(Label[] labels, int whatLabels)
		{
			bool sortByLabelName = getSortByLabelNameOption();
			Label[] revisionLabels;
			if (whatLabels == REVISION_LABELS_ONLY)
			{
				ObjectList lbls = new ObjectList();
				
				for (int i = 0; i < labels.Length; i ++)
					if (labels[i].isRevisionLabel())
						lbls.add(labels[i]);
				
				revisionLabels = new Label[lbls.size()];
				lbls.toArray(revisionLabels);
			}
			else if (whatLabels == VIEW_LABELS_ONLY)
			{
				ObjectList lbls = new ObjectList();
				
				for (int i = 0; i < labels.Length; i ++)
					if (labels[i].isViewLabel())
						lbls.add(labels[i]);
				
				revisionLabels = new Label[lbls.size()];
				lbls.toArray(revisionLabels);
			}
			else
				revisionLabels = labels;
			
			// Sorting is by localized name or by creation time, newest first.
			if (sortByLabelName == true)
				L10N.sort(revisionLabels, new LabelNameView());
			else
			{
				// sort them by label creation time
				SortCompare compareLabelCreationTime = new LabelCreationTimeCompare();
				
				com.tormelin.util.QuickSort.sortArray(revisionLabels, compareLabelCreationTime);
			}
			
			
			return revisionLabels;
		}

		/// <summary>
		/// Supplies the text the localized sort compares: a label's name.
		/// </summary>
		public class LabelNameView : StringView
		{
			public LabelNameView()
			{
			}
			public virtual System.String getText(System.Object o)
			{
				return ((Label) o).getName();
			}
		}

		/// <summary>
		/// Orders newer labels first by comparing the second time to the first. Equal times put the
		/// higher ID first. Any pair that is not two labels compares as equal.
		/// </summary>
		public class LabelCreationTimeCompare : SortCompare
		{
			public virtual int compare(System.Object a, System.Object b)
			{
				if ((a is Label) && (b is Label))
				{
					Label la = (Label) a;
					Label lb = (Label) b;
					DateTime t0 = la.getTime();
					DateTime t1 = lb.getTime();
					int result = t1.compareTo(t0);
					if (result == 0)
						result = lb.getID() - la.getID();
					return result;
				}
				return 0;
			}
		}
		static SDKDisplayNames()
		{
			{
				// These values must stay distinct from real enumerated status codes, since
				// getNewStatusDisplayString checks them before falling back to the enum.
				FILE_STATUS_MODIFIED_AND_DELETED_REMOTELY = -2;
				FILE_STATUS_DELETED_REMOTELY = -3;
				FILE_STATUS_DELETED_LOCALLY = -4;
				FILE_STATUS_IGNORE = -5;
				// Times show in the local zone; the UTC patterns are written in GMT. OLE time zero
				// (1899-12-30) stands for "no date" in Java milliseconds.
				LOCAL_FORMAT = new com.tormelin.util.DateTimeFormat();
				// Both formatters must be non-null before the display methods run, because those
				// methods lock on them.
				SHORT_DATE_FORMAT = new com.tormelin.util.DateTimeFormat();
				UTC_FORMAT = new java.text.SimpleDateFormat(UTC_PATTERN);
				UTC_FORMAT.setTimeZone(new java.util.SimpleTimeZone(0, GMT_TIMEZONE));
				FILE_UTC_FORMAT = new java.text.SimpleDateFormat(FILE_UTC_PATTERN);
				FILE_UTC_FORMAT.setTimeZone(new java.util.SimpleTimeZone(0, GMT_TIMEZONE));
				OLEDATE_ZERO = new com.tormelin.util.DateTime(0.0).toJavaMsec();
			}
		}
	}
}
