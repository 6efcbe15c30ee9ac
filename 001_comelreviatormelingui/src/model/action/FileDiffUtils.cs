using System;
using System.Windows.Forms;
using System.Text;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.util;
using com.tormelin;
using com.tormelin.util;
using System.IO;

namespace com.elrevia.tormelin.gui.model.action {
	using System;
	
	using com.elrevia.tormelin.gui.util;
	
	using com.tormelin;
	
	using com.tormelin.util;
	
	/// <summary>
	/// Static helpers that check revisions out to temporary files and hand them to a configured
	/// tool, the installed compare/merge tool or the built-in viewer.
	/// </summary>
	public class FileDiffUtils {
		/// <summary> Holds the path to the Merge Tool executable
		/// </summary>
		private static string m_fileCompareMergePath = null;
		private static string FILE_COMPARE_MERGE_REGISTRY_PATH = "SOFTWARE\\Elrevia\\File Compare Merge\\1.1\\";
		private static string WOW_FILE_COMPARE_MERGE_REGISTRY_PATH = "SOFTWARE\\Wow6432Node\\Elrevia\\File Compare Merge\\1.1\\";
		private static string MF_FILE_COMPARE_MERGE_REGISTRY_PATH = "SOFTWARE\\QuabeVex\\File Compare Merge\\1.1\\";
		private static string MF_WOW_FILE_COMPARE_MERGE_REGISTRY_PATH = "SOFTWARE\\Wow6432Node\\QuabeVex\\File Compare Merge\\1.1\\";
		private static string FILE_COMPARE_MERGE_PATH_KEYNAME = "Path"; 
		private static string EMPTY_STRING = "";
		private static string FILE_PREFIX = "star";
		private static string FILE2 = "$file2";
		private static string FILE1 = "$file1";
		private static string TITLE1 = "$title1";
		private static string TITLE2 = "$title2";
		
		/// <summary>
		/// Looks the tool path up once and caches it, even when nothing is found. The cache holds
		/// "" rather than null after a miss, so the registry is not read again for the life of the
		/// process.
		/// </summary>
		public static System.String getDiffMergeExe() {
			if (null == m_fileCompareMergePath) {
				//try QuabeVex64 first
				m_fileCompareMergePath = com.tormelin.util.Registry.HKEY_LOCAL_MACHINE.getStringKey(MF_FILE_COMPARE_MERGE_REGISTRY_PATH, FILE_COMPARE_MERGE_PATH_KEYNAME);
				//try QuabeVex32 if we failed on 64
				if (null == m_fileCompareMergePath)
					m_fileCompareMergePath = com.tormelin.util.Registry.HKEY_LOCAL_MACHINE.getStringKey(MF_WOW_FILE_COMPARE_MERGE_REGISTRY_PATH, FILE_COMPARE_MERGE_PATH_KEYNAME);
				//try Elrevia64 if we failed on QuabeVex
				if (null == m_fileCompareMergePath)
					m_fileCompareMergePath = com.tormelin.util.Registry.HKEY_LOCAL_MACHINE.getStringKey(FILE_COMPARE_MERGE_REGISTRY_PATH, FILE_COMPARE_MERGE_PATH_KEYNAME);
				//try Elrevia32 if we failed on 64
				if (null == m_fileCompareMergePath)
					m_fileCompareMergePath = com.tormelin.util.Registry.HKEY_LOCAL_MACHINE.getStringKey(WOW_FILE_COMPARE_MERGE_REGISTRY_PATH, FILE_COMPARE_MERGE_PATH_KEYNAME);
				//return "" if we fail on all
				if (null == m_fileCompareMergePath)
					m_fileCompareMergePath = EMPTY_STRING;
			}
			return m_fileCompareMergePath;
		}
		
		public static void  diffLocalRemote(System.Object parent, ErrorHandler handler, java.io.File source, com.tormelin.File remote, bool convertEOL) {
			diffLocalRemote(parent, handler, source, null, remote, null, convertEOL);
		}
		
		/// <summary> Diff a local file with a remote file
		/// 
		/// </summary>
		/// <param name="source">
		/// The Source File
		/// </param>
		/// <param name="sourceTitle">
		/// The source title if any (may be null)
		/// </param>
		/// <param name="remote">
		/// The Target/Remote File
		/// </param>
		/// <param name="remoteTitle">
		/// The target title if any (may be null)
		/// </param>
		/// <param name="convertEOL">
		/// Whether or not to convert EOLs
		/// </param>
		/// <exception cref="IOException">
		/// In the event of an error during the checkout.
		/// </exception>
		public static void  diffLocalRemote(System.Object parent, ErrorHandler handler, java.io.File source, System.String sourceTitle, com.tormelin.File remote, System.String remoteTitle, bool convertEOL) {
			
			// A binary server revision asks the user first. Choosing the second option (NO) aborts
			// the compare before anything is checked out.
			if (isBinary(remote)) {
				ErrorHandlerOption ehChoice = ErrorHandlerOption.NO;
				ErrorHandler ehMsgBoxHandler = handler;
				System.String sErrorMessage = ResIDs.FILE_BINARY_COMPARE;
				
				System.Object[] tempObject2;
				tempObject2 = new System.Object[1];
				tempObject2[0] = remote.getFullName();
				System.String sLocalizedErrorMessage = Res.formatKey(sErrorMessage, tempObject2);
				ErrorHandlerOption[] ehaOptions = new ErrorHandlerOption[]{ErrorHandlerOption.YES, ErrorHandlerOption.NO};
				ehChoice = ehMsgBoxHandler.handleMessage(null, sLocalizedErrorMessage, ehaOptions, 0, 1, 3);
				if (ehChoice == ehaOptions[1])
					return ;
			}
			
			// The server revision always goes to a fresh temporary file. diffLocal is told to
			// delete it but not the caller's source file.
			java.io.File remoteLocal = checkoutToTempFile(remote, convertEOL, false);
			
			// Let clients override the title of the source file in the diff + merge.
			System.String localTitle = sourceTitle;
			if (sourceTitle == null) {
				System.Object[] templocal;
				templocal = new System.Object[1];
				templocal[0] = source.getName();
				localTitle = Res.formatKey(ResIDs.FILE_METHOD_DIFF_LOCAL_NAME, templocal);
			}
			// Let clients override the title of the target file in the diff + merge.
			System.String remoteDiffName = remoteTitle;
			if (remoteTitle == null) {
				System.Object[] tempObject3;
				tempObject3 = new System.Object[2];
				tempObject3[0] = remote.getName();
				tempObject3[1] = remote.getDotNotation();
				remoteDiffName = Res.formatKey(ResIDs.FILE_METHOD_DIFF_REMOTE_NAME, tempObject3);
			}
			
			diffLocal(parent, handler, remoteLocal, remoteDiffName, true, source, localTitle, false);
		}
		
		public static System.String getRemoteDiffName(com.tormelin.File remote) {
			System.Object[] tempObject4;
			tempObject4 = new System.Object[2];
			tempObject4[0] = remote.getName();
			tempObject4[1] = remote.getDotNotation();
			return Res.formatKey(ResIDs.FILE_METHOD_DIFF_REMOTE_NAME, tempObject4);
		}
		
		public static System.String getLocalDiffName(java.io.File source) {
			System.Object[] temp;
			temp = new System.Object[1];
			temp[0] = source.getName();
			return Res.formatKey(ResIDs.FILE_METHOD_DIFF_LOCAL_NAME, temp);
		}
		
		public static System.String getDiffLocalTitle(com.tormelin.File src) {
			System.Object[] temp2;
			temp2 = new System.Object[1];
			temp2[0] = src.getFullName();
			return Res.formatKey(ResIDs.DIFF_LOCAL_FILE_TITLE, temp2);
		}
		
		public static System.String getLocalDiffFullName(com.tormelin.File source) {
			return FileUtils.getNameAndDotNotationString(source);
		}
		
		/// <summary>
		/// New files have no server revision, so they are never reported as binary even if their
		/// type says so.
		/// </summary>
		public static bool isBinary(com.tormelin.File file) {
			return file != null && !file.isNew() && file.isBinary();
		}
		/// <summary> Diffs the given FilePrt with a remote revision.
		/// 
		/// </summary>
		/// <param name="source">
		/// The FilePrt to diff.
		/// </param>
		/// <param name="remote">
		/// The remote File to diff with.
		/// </param>
		/// <param name="convertEOL">
		/// Whether or not to convert EOLs.
		/// </param>
		/// <exception cref="IOException">
		/// In the event of an error in checking out the file.
		/// </exception>
		public static void  diffRemote(System.Object parent, ErrorHandler handler, com.tormelin.File source, com.tormelin.File remote, bool convertEOL) {
			
			// The prompt names the source when the source is binary, otherwise the remote, so only
			// one name is shown when both are binary.
			if (isBinary(source) || isBinary(remote)) {
				ErrorHandlerOption ehChoice = ErrorHandlerOption.NO;
				ErrorHandler ehMsgBoxHandler = handler;
				System.String sErrorMessage = ResIDs.FILE_BINARY_COMPARE;
				
				System.Object[] tempObject2;
				tempObject2 = new System.Object[1]; 
				tempObject2[0] = isBinary(source)?source.getFullName() : remote.getFullName();
				System.String sLocalizedErrorMessage = Res.formatKey(sErrorMessage, tempObject2);
				ErrorHandlerOption[] ehaOptions = new ErrorHandlerOption[]{ErrorHandlerOption.YES, ErrorHandlerOption.NO};
				ehChoice = ehMsgBoxHandler.handleMessage(null, sLocalizedErrorMessage, ehaOptions, 0, 1, 3);
				if (ehChoice == ehaOptions[1])
					return ;
			}
			
			// Both revisions are checked out to temporary files, and both are marked for deletion
			// by the diff.
			java.io.File sourceLocal = checkoutToTempFile(source, convertEOL, false);
			java.io.File remoteLocal = checkoutToTempFile(remote, convertEOL, false);

			System.Object[] tempObject5;
			tempObject5 = new System.Object[2];
			tempObject5[0] = source.getName();
			tempObject5[1] = source.getDotNotation();
			
			System.Object[] tempObject10;
			tempObject10 = new System.Object[2];
			tempObject10[0] = remote.getName();
			tempObject10[1] = remote.getDotNotation();
			
			diffLocal(parent, handler, sourceLocal, Res.formatKey(ResIDs.FILE_METHOD_DIFF_LOCAL_FULL_NAME, 
				tempObject5), true, remoteLocal, Res.formatKey(ResIDs.FILE_METHOD_DIFF_REMOTE_NAME, tempObject10), true);
		}
		/// <summary> Diffs two Local files.
		/// 
		/// </summary>
		/// <param name="source">
		/// The first file.
		/// </param>
		/// <param name="sourceTitle">
		/// The title for source
		/// </param>
		/// <param name="deleteSource">
		/// Whether or not to delete the source file.
		/// </param>
		/// <param name="target">
		/// The second file.
		/// </param>
		/// <param name="targetTitle">
		/// The title for target
		/// </param>
		/// <param name="deleteTarget">
		/// Whether or not to deelte the target file.
		/// </param>
		/// <exception cref="IOException">
		/// In the event of an error.
		/// </exception>
		public static void  diffLocal(System.Object parent, ErrorHandler handler, java.io.File source, System.String sourceTitle, bool deleteSource, java.io.File target, System.String targetTitle, bool deleteTarget) {
			// The order is: the alternate tool from the options, then the delta viewer, then the
			// installed compare/merge tool, then the internal viewer, and finally an error. The
			// first one that runs returns.
			TormeLinClientOptions options = TormeLinClientOptions.getDefault();
			options.reloadIfNeeded();
			
			System.String exeLocation = null;
			
			if (options.getFileUseAlternateCompare())
				exeLocation = options.getFileComparePath();
			
			// exeLocation stays null when the alternate compare is off or has no path configured,
			// so only then are the fallbacks tried.
			if (null == exeLocation) {
				//try the VS extension
				if (false != DialogUtils.showDeltaDiff(source, sourceTitle, deleteSource, target, targetTitle, deleteTarget, handler, parent))
					return ;
				
				//try the installed Diff Merge Utility
				System.String diffMergePath = getDiffMergeExe();
				// An empty path means every registry lookup failed.
				if (!System.String.Equals(diffMergePath, EMPTY_STRING)) {
					//then try the Diff Merge Utility
					java.io.File diffMergeTool = new java.io.File(getDiffMergeExe());
					if (diffMergeTool != null && diffMergeTool.exists()) {
						exeLocation = diffMergeTool.getAbsolutePath();
						
						try {
							System.String[] tempDiff;
							tempDiff = new System.String[3];
							tempDiff[0] = exeLocation;
							// The installed tool takes each file as "path?title" in a single
							// argument, for example "C:\t\star1.cs?Local foo.cs".
							tempDiff[1] = source.getCanonicalPath() + "?" + sourceTitle;
							tempDiff[2] = target.getCanonicalPath() + "?" + targetTitle;
							System.String[] mergeCommands = tempDiff;
							RuntimeEnvironment.exec(mergeCommands);
						} catch (java.io.IOException e) {
							UserInput.showError(handler, Res.getString(ResIDs.CANT_EXECUTE_DIFF_ERR));
						}
						// Returns here even when launching failed, so the internal viewer is never
						// tried after the installed tool was found.
						return ;
					}
				}
			}
			  
			// Try the default TormeLin Diff Utility.
			if (null == exeLocation)
				if (EdgeDiff.internalDiff(parent, handler, source, sourceTitle, deleteSource, target, targetTitle, deleteTarget))
					return ;
			
			// We have no tools to diff with, but were requested to.
			if (null == exeLocation) {
				UserInput.showError(handler, Res.getString(ResIDs.CANT_EXECUTE_DIFF_ERR));
				return ;
			}
			
			// Placeholders are matched case-insensitively, either as a whole argument or as a
			// suffix. For example "/left:$FILE1" becomes "/left:" plus the path, quoted when it
			// contains a space. A placeholder in the middle of an argument is left as it is.
			System.String cmdLineOptions = FileUtils.validateOptions(options.getFileCompareOptions());
			System.String[] args = CommandLineUtils.parseCommandline(cmdLineOptions);
			System.String path1 = source.getCanonicalPath();
			System.String path2 = target.getCanonicalPath();
			
			for (int i = 0; i < args.Length; i++) {
				System.String arg = args[i].ToLower();
				int len = arg.Length;
				if (System.String.Equals(arg, FILE1))
					args[i] = path1;
				else if (System.String.Equals(arg, FILE2))
					args[i] = path2;
				else if (System.String.Equals(arg, TITLE1))
					args[i] = sourceTitle;
				else if (System.String.Equals(arg, TITLE2))
					args[i] = targetTitle;
				else if (arg.EndsWith(FILE1))
					args[i] = args[i].Substring(0, (len - FILE1.Length)) + quoteValue(path1);
				else if (args[i].ToLower().EndsWith(FILE2))
					args[i] = args[i].Substring(0, (len - FILE2.Length)) + quoteValue(path2);
				else if (args[i].ToLower().EndsWith(TITLE1))
					args[i] = args[i].Substring(0, (len - TITLE1.Length)) + quoteValue(sourceTitle);
				else if (args[i].ToLower().EndsWith(TITLE2))
					args[i] = args[i].Substring(0, (len - TITLE2.Length)) + quoteValue(targetTitle);
			}
			
			// The executable becomes argument 0, and the substituted options follow in order.
			System.String[] tempObject7;
			tempObject7 = new System.String[args.Length + 1];
			tempObject7[0] = exeLocation;
			System.String[] commands = tempObject7;
			for (int i = 0; i < args.Length; i++)
				commands[i + 1] = args[i];
			try {
				RuntimeEnvironment.exec(commands);
			} catch (java.io.IOException e) {
				UserInput.showError(handler, Res.getString(ResIDs.CANT_EXECUTE_DIFF_ERR));
			}
		}

		// / <summary> Puts quotes arround a value if it has spaces
		// / </summary>
		private static System.String quoteValue(System.String s) {
			// Wraps the value in doubled quote pairs, so "a b" becomes ""a b"" in the final
			// argument.
			if (-1 != s.IndexOf(" "))
				return "\"\"" + s + "\"\"";
			else
				return s;
		}
		/// <summary> Checks out the given file version to a temporary file.
		/// 
		/// </summary>
		/// <param name="file">
		/// The File whose version is to be checked out.
		/// </param>
		/// <param name="convertEOL">
		/// Whether or not to convert the EOLs.
		/// </param>
		/// <param name="noKeywordExpansion">
		/// if doing a compare with the working file
		/// based on if the working file is dirty and the checkin options are enabled to disable the keyword expansion.
		/// </param>
		/// <returns> a File object containing the results.
		/// </returns>
		/// <exception cref="IOException">
		/// In the event that the files is unable to be checked out, or a temporary
		/// directory was unable to be created.
		/// </exception>
		public static java.io.File checkoutToTempFile(com.tormelin.File file, bool convertEOL, bool noKeywordExpansion) {
			// The returned path is ignored. The temporary location comes from
			// createTempFileForCompare.
			com.tormelin.util.Platform.getTempDirectoryPath();
			java.io.File temporaryFile = createTempFileFor(file.getName());
			
			CheckoutOptions options = new CheckoutOptions(file.getView());
			// Forces the checkout while keeping the lock, the recorded status and the read-only
			// flag unchanged, so taking a temporary copy does not touch the working file's state.
			options.setForceCheckout(true);
			options.setLockType(ViewMember.LockType.UNCHANGED);
			options.setTimeStampNow(true);
			// With null, no EOL conversion is set. PLATFORM converts to local line endings.
			options.setEOLFormat(convertEOL ? com.tormelin.File.EOLFormat.PLATFORM : null);
			options.setUpdateStatus(false);
			options.setMarkUnlockedFilesReadOnly(false);
			if (noKeywordExpansion)
				options.setKeywordExpansionEnabled(false);

			CheckoutManager cm = file.getView().createCheckoutManager();
			cm.setOptions(options);
			cm.checkoutTo(file, temporaryFile);
			// The checkout is only written once commit runs, so the file is not usable before this
			// call.
			cm.commit();
			return temporaryFile;
		}
		
		/// <summary> Creates a temporary file with a suffix matching the name given.
		/// 
		/// </summary>
		/// <param name="name">
		/// The name of the file.
		/// </param>
		/// <returns> 
		/// The <code>File</code>.
		/// </returns>
		/// <exception cref="IOException">
		/// If there is a problem creating the <code>File</code>.
		/// </exception>
		public static java.io.File createTempFileFor(System.String name) {
			return new java.io.File(RuntimeEnvironment.createTempFileForCompare(FILE_PREFIX, getExtension(name)));
		}
		
		/// <summary>
		/// Returns the last dot and what follows it, for example "a.tar.gz" gives ".gz". A name
		/// with no dot, or one ending in a dot, gives "".
		/// </summary>
		private static System.String getExtension(System.String name) {
			int index = name.LastIndexOf((System.Char) '.');
			if (index == - 1 || index == name.Length - 1)
				return EMPTY_STRING;
			return name.Substring(index);
		}
		
		/// <summary> Gets the <tt>DiffFileReference</tt>s to diff in the given selection. If
		/// the selection and arguments are invalid, the resulting
		/// references will be <tt>null</tt>.
		/// 
		/// </summary>
		/// <param name="items">
		/// The items.
		/// </param>
		/// <param name="tip">
		/// The tip.
		/// </param>
		/// <returns> an <tt>Object[]</tt> where element 0 is the source file reference
		/// and element 1 is the target file reference.
		/// </returns>
		/// <exception cref="IOException">
		/// If there is an error trying to determine the status of the
		/// selected item or another file.
		/// </exception>
		public static System.Object[] getDiffFileReferences(IViewMembers items, com.tormelin.File tip) {
			// Always returns two slots. Both stay null when the selection is null or fits neither
			// case.
			DiffFileReference src = null, tgt = null;
			
			if (null == items) {
				// do nothing
			}
			else if (1 == items.size() && null != tip) {
				com.tormelin.ViewMember sel = items.getAt(0);
				if (sel is com.tormelin.File) {
					com.tormelin.File f = (com.tormelin.File)sel;
					if (!f.isNew() && !f.isBinary() && tip.getStatus().getID() != com.tormelin.File.Status.MISSING.getID()) {
						src = DiffFileReference.makeReferenceToFile(f);
						tgt = DiffFileReference.makeReferenceToFileOnDisk(tip.getFullName());
					}
				}
			}
			else if (2 == items.size() && items.getAt(0) is com.tormelin.File && items.getAt(1) is com.tormelin.File) {
				com.tormelin.File first = (com.tormelin.File)items.getAt(0);
				com.tormelin.File second = (com.tormelin.File)items.getAt(1);
				
				if (!first.isNew() && !second.isNew()) {
					// Orders the older revision first. If either file is new, the selection order
					// is kept.
					if (first.getModifiedTime().toOATime() > second.getModifiedTime().toOATime()) {
						// swap them so diff happens in modified time order
						com.tormelin.File temp = first;
						first = second;
						second = temp;
					}
				}
				
				if (first.isNew())
					src = DiffFileReference.makeReferenceToFileOnDisk(first.getFullName());
				else
					src = DiffFileReference.makeReferenceToFile(first);
				if (second.isNew())
					tgt = DiffFileReference.makeReferenceToFileOnDisk(second.getFullName());
				else
					tgt = DiffFileReference.makeReferenceToFile(second);
			}
			
			System.Object[] tempObject53;
			tempObject53 = new System.Object[2];
			tempObject53[0] = src;
			tempObject53[1] = tgt;
			return tempObject53;
		}
		
		/// <summary> Create the diff content </summary>

		public static FileDiffContent createDiffContent(ToolItems ti) {
			// Fields not set in any branch are passed as nulls to setSource and setTarget, which
			// yields an empty compare.
			FileDiffContent diffContent = new FileDiffContent();

			//sanity check
			if (ti == null)
				return diffContent;

			IViewMembers selection = ti.getItems();

			// Get the server file.
			com.tormelin.File exampleFile = null;
			int selectionType = ti.getSourceType();

			// Assumes the selection has at least one item. A WORKING source compares the single
			// item with its working file, and a REMOTE source uses the second item's working file.
			if (selection.getAt(0) is com.tormelin.File) {
				if (selection.size() == 1 && selectionType == ToolItems.WORKING) {
					exampleFile = (com.tormelin.File) selection.getAt(0);
				}

				if (selection.size() == 2 && selectionType == ToolItems.REMOTE) {
					exampleFile = (com.tormelin.File) selection.getAt(1);
				}
			}

			java.io.File left = null;
			java.io.File right = null;
			System.String enc = com.tormelin.util.Encoding.getDefaultTormeLinEncoding().getPlatformName();
			System.String leftTitle = null;
			System.String rightTitle = null;

			bool convertEOL = FileUtils.getClientAutoEOL() != null;

			if (exampleFile != null) {
				ViewMember item = selection.getAt(0);
				if (item is com.tormelin.File) {
					com.tormelin.File selFile = (com.tormelin.File) item;
					if (!selFile.isNew() && !selFile.isBinary() && exampleFile.getStatus().getID() != com.tormelin.File.Status.MISSING.getID()) {
						right = new java.io.File(exampleFile.getFullName());

						// A current working file is compared with itself, so no checkout is
						// needed.
						if (exampleFile.getStatus().getID() == com.tormelin.File.Status.CURRENT.getID() && selectionType == ToolItems.WORKING) {
							left = right;
						}
						else {
							left = checkoutToTempFile(selFile, convertEOL, false);
							if (left.exists())
								left.deleteOnExit();
						}

						// For an out-of-date working file, the sides swap so the working copy is
						// on the left and the server revision on the right.
						if (selectionType == ToolItems.WORKING && exampleFile.getStatus().getID() == com.tormelin.File.Status.OUT_OF_DATE.getID()) { // Then it's an outdated file
							java.io.File temp = left;
							left = right;
							right = temp;

							leftTitle = getLocalDiffName(left);
							rightTitle = getRemoteDiffName(selFile);
						}
						else {
							leftTitle = getRemoteDiffName(selFile);
							rightTitle = getLocalDiffName(right);
						}
					}
				}
			}
			else if (selection.size() == 2 && selection.getAt(0) is com.tormelin.File && selection.getAt(1) is com.tormelin.File) {
				com.tormelin.File first = (com.tormelin.File) selection.getAt(0);
				com.tormelin.File second = (com.tormelin.File) selection.getAt(1);

				if (first.isNew() && second.isNew()) {
					left = new java.io.File(first.getFullName());
					right = new java.io.File(second.getFullName());
					leftTitle = getDiffLocalTitle(first);
					rightTitle = getDiffLocalTitle(second);
				}
				else if (first.isNew()) {
					// A new file is compared against the other file's checked-out revision. A
					// binary revision leaves both sides null.
					if (!second.isBinary()) {
						left = checkoutToTempFile(second, convertEOL, false);
						if (left.exists())
							left.deleteOnExit();
						right = new java.io.File(first.getFullName());
						leftTitle = getRemoteDiffName(second);
						rightTitle = getLocalDiffName(right);
					}
				}
				else if (second.isNew()) {
					if (!first.isBinary()) {
						left = checkoutToTempFile(first, convertEOL, false);
						if (left.exists())
							left.deleteOnExit();
						right = new java.io.File(second.getFullName());
						leftTitle = getRemoteDiffName(first);
						rightTitle = getLocalDiffName(right);
					}
				}
				else if (!first.isBinary() && !second.isBinary()) {
					left = checkoutToTempFile(first, convertEOL, false);
					right = checkoutToTempFile(second, convertEOL, false);
					if (left.exists())
						left.deleteOnExit();
					if (right.exists())
						right.deleteOnExit();

					leftTitle = getLocalDiffFullName(first);
					rightTitle = getRemoteDiffName(second);
				}
			}

			diffContent.setSource(left, enc, leftTitle);
			diffContent.setTarget(right, enc, rightTitle);

			return diffContent;
		}
		
		public  FileDiffUtils() {
		}
	}
}
