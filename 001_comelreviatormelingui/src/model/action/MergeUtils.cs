#region Using directives

using System;
using System.IO;
using System.Text;
using Clipboard = System.Windows.Forms.Clipboard;
using System.Runtime.InteropServices;

#endregion

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>*
	/// Static helper methods to perform merge/append from the diff viewer
	/// </summary>
	public partial class MergeUtils
	{
		/// <summary>
		/// These are java.text.MessageFormat patterns. {0} is the local full name and {1} is a
		/// revision in dot notation.
		/// </summary>
		public const System.String LOCAL_MF = "{0} (local)";
		public const System.String BRANCH_MF = "{0}, Branch Revision: {1}";
		public const System.String RESULT_MF = "Merged results (derived from {0}, Branch Revision: {1})";
		private const System.String EMPTY_STRING = "";
		private const System.String FILE_PREFIX = "star";
		private const System.String PERSONAL_OPTIONS_TRUE = "1";
		private const System.String BRANCHTIP = "$branchtip";
		private const System.String BASEFILE = "$basefile";
		private const System.String USERTIP = "$usertip";
		private const System.String BRANCH_TITLE = "$branchtitle";
		private const System.String BASE_TITLE = "$basetitle";
		private const System.String USER_TITLE = "$usertitle";
		private const System.String RESULTFILE = "$resultfile";
		private const System.String RESULT_TITLE = "$resulttitle";

		/// <summary>
		/// This merges the revision being checked out into the working file, over the revision the
		/// working file came from (its merge version) as the base. It writes the result over the
		/// local file only when the merge reports success. Temp files are removed on every path,
		/// including exceptions.
		/// </summary>
		public static bool doCheckoutMerge(CheckoutContext context, com.tormelin.File original, com.tormelin.File revisionToCheckout, ErrorHandler handler, System.Object parent)
		{
			java.util.Vector localIOFiles = new java.util.Vector();
			// A null EOL in the context means the platform EOL is used for the local file.
			bool eolSpecified = context.getEOL() != null;
			try
			{
				com.tormelin.File branchTip = revisionToCheckout.getMergeVersion();
				// With no merge version, the last element of the revision history (the first
				// revision) is used as the base. An empty history would throw here.
				if (branchTip == null)
				{
					com.tormelin.Item[] historyArray = (com.tormelin.Item[]) revisionToCheckout.getHistory().toArray(new com.tormelin.Item[0]);
					branchTip = (com.tormelin.File) historyArray[historyArray.Length-1];
				}
				
				java.io.File localFile				 = new java.io.File(original.getFullName());
				java.io.File branchTipFile			 = FileDiffUtils.checkoutToTempFile(branchTip, eolSpecified, false);
				// Each temp file is recorded as soon as it is created, so the finally block
				// deletes it even if a later step throws.
				localIOFiles.addElement((System.Object) branchTipFile);
				java.io.File baseFile				 = FileDiffUtils.checkoutToTempFile(revisionToCheckout, eolSpecified, false);
				localIOFiles.addElement((System.Object) baseFile);
				java.io.File resultFile				 = createTempFileFor(localFile.getName());
				localIOFiles.addElement((System.Object) resultFile);
				java.io.File outputFile				 = createTempFileFor(original.getName());
				localIOFiles.addElement((System.Object) outputFile);
				
				bool keywordExpansion = original.getUsesKeywords();
				
				String localFileEOL = !eolSpecified?
					com.tormelin.util.Platform.getEOL():
					context.getEOL();
				
				System.String localFullName = original.getFullName();
				System.String localName = original.getName();
				System.String localTitleMsg = java.text.MessageFormat.format(MergeUtils.LOCAL_MF, new System.Object[]{localFullName});
				// This title pairs the local name with the checkout revision, while
				// branchResultTitleMsg pairs it with the base (merge version). With revisions 1.4
				// and 1.7, the two titles differ only in the revision shown.
				System.String branchTipTitleMsg = java.text.MessageFormat.format(MergeUtils.BRANCH_MF, new System.Object[]{localFullName, revisionToCheckout.getDotNotation()});
				System.String branchTipRevisionLabel = revisionToCheckout.getDotNotation().ToString();
				System.String branchResultTitleMsg = java.text.MessageFormat.format(MergeUtils.BRANCH_MF, new System.Object[]{localFullName, branchTip.getDotNotation()});
				System.String branchTipResultRevisionLabel = branchTip.getDotNotation().ToString();
				System.String mergeResultTitleMsg = java.text.MessageFormat.format(MergeUtils.RESULT_MF, new System.Object[]{localFullName, branchTip.getDotNotation()});
				bool success = merge(localName, localFile, localTitleMsg, baseFile, branchTipTitleMsg, branchTipRevisionLabel, branchTipFile, branchResultTitleMsg, branchTipResultRevisionLabel, outputFile, mergeResultTitleMsg, localFileEOL, context.getDefaultMergeEncoding(), context.getPromptForMergeEncoding(), handler, parent);
				if (success)
				{
					// Both branches run the same copy, so keyword expansion does not change what
					// gets written back.
					if (keywordExpansion)
						copy(outputFile, (java.io.File) localFile);
					else
						copy(outputFile, (java.io.File) localFile);
					// Status is refreshed before any lock change, and only after the merged output
					// has replaced the local file.
					original.updateStatusAfterMerge();
					// A lock status equal to UNCHANGED leaves the lock and the read-only flag as
					// they are.
					if (context.getLockStatus() != com.tormelin.ViewMember.LockType.UNCHANGED.getID())
					{
						original.putLock(com.tormelin.ViewMember.LockType.fromID(context.getLockStatus()), false);
						if (context.getMarkUnlockedFilesReadOnly())
							FileUtils.fixReadOnlyForCurrentFile(original, context.getLockStatus());
					}
				}
				
				return success;
			}
			finally
			{
				// Deletion failures are ignored inside deleteTempFiles, so cleanup never hides the
				// merge result or the exception.
				deleteTempFiles(localIOFiles);
			}
		}
		
		/// <summary>
		/// A detected encoding wins over the one passed in, unless it is US-ASCII or cannot be
		/// found. In those cases the passed encoding is kept.
		/// </summary>
		private static System.String checkForBOM(java.io.File file, System.String encoding)
		{
			com.tormelin.util.Encoding chckEncoding = com.tormelin.util.FileUtils.getEncoding(file);
			if (chckEncoding != null && chckEncoding != com.tormelin.util.Encoding.US_ASCII)
				return chckEncoding.getRegisteredName();
			else
				return encoding;
		}
		
		/// <summary>
		/// Merges the user's tip and the branch tip over their common base into resultFile, and
		/// tells whether that result is to be used. The external merge tool set in the client
		/// options runs when there is one; otherwise the built-in merge does, reading each file in
		/// its own encoding (a byte order mark wins over the merge encoding). When asked to, the
		/// user picks the encodings first; Cancel there merges nothing.
		/// </summary>
		private static bool merge(System.String name, java.io.File userTip, System.String userTipTitle, java.io.File branchTip, System.String branchTipTitle, System.String branchTipRevision, java.io.File baseFile, System.String baseFileTitle, System.String baseRevision, java.io.File resultFile, System.String resultTitle, System.String eol, System.String encoding, bool promptForEncoding, ErrorHandler handler, System.Object parent)
		{
			com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
			opts.reloadIfNeeded();
			if (opts.getFileUseAlternateMerge())
				return runAltMergeTool(opts.getFileMergePath(), opts.getFileMergeOptions(), branchTip, branchTipTitle, userTip, userTipTitle, baseFile, baseFileTitle, resultFile, resultTitle, handler);

			System.String[] encodings = new System.String[]{checkForBOM(userTip, encoding), checkForBOM(baseFile, encoding), checkForBOM(branchTip, encoding)};
			if (promptForEncoding)
			{
				System.String[] labels = new System.String[]{name, Res.formatKey(ResIDs.MERGE_ENCODING_REVISION_LABEL, new System.Object[]{baseRevision}), Res.formatKey(ResIDs.MERGE_ENCODING_REVISION_LABEL, new System.Object[]{branchTipRevision})};
				System.Windows.Forms.TableLayoutPanel panel = new System.Windows.Forms.TableLayoutPanel();
				panel.ColumnCount = 2;
				panel.AutoSize = true;
				EncodingChooser[] choosers = new EncodingChooser[encodings.Length];
				for (int i = 0; i < encodings.Length; i++)
				{
					System.Windows.Forms.Label label = new System.Windows.Forms.Label();
					label.Text = labels[i];
					label.AutoSize = true;
					label.Anchor = System.Windows.Forms.AnchorStyles.Left;
					choosers[i] = new EncodingChooser();
					choosers[i].Width = 200;
					if (encodings[i] != null)
						choosers[i].setSelectedEncoding(com.tormelin.util.Encoding.forName(encodings[i]));
					panel.Controls.Add(label, 0, i);
					panel.Controls.Add(choosers[i], 1, i);
				}
				panel.Size = panel.PreferredSize;
				if (!DialogUtils.showOKCancel(panel, parent, Res.getString(ResIDs.MERGE_ENCODING_SELECT_TITLE)))
					return false;
				for (int i = 0; i < encodings.Length; i++)
					encodings[i] = choosers[i].getSelectedEncoding().getRegisteredName();
			}
			// The result is written in the encoding of the user's own file.
			return internalMerge(userTip, userTipTitle, encodings[0], branchTip, branchTipTitle, encodings[2], baseFile, baseFileTitle, encodings[1], resultFile, encodings[0], eol, handler, parent);
		}

		/// <summary>
		/// Runs the external merge tool, its options' placeholder tokens ($branchtip, $usertip,
		/// $basefile, $resultfile and the titles) replaced, and waits for it. Its result is used
		/// only when it wrote a non-empty result file and the user confirms it.
		/// </summary>
		private static bool runAltMergeTool(System.String mergePath, System.String mergeOptions, java.io.File branchTip, System.String branchTipTitle, java.io.File userTip, System.String userTipTitle, java.io.File baseFile, System.String baseFileTitle, java.io.File resultFile, System.String resultTitle, ErrorHandler handler)
		{
			System.String[] optionsArr = com.elrevia.tormelin.gui.util.CommandLineUtils.parseCommandline(FileUtils.validateOptions(mergeOptions));
			System.String[] args = new System.String[optionsArr.Length + 1];
			args[0] = mergePath;
			for (int i = 0; i < optionsArr.Length; i++)
			{
				System.String token = optionsArr[i].ToLower();
				if (token == BRANCHTIP)
					token = branchTip.getCanonicalPath();
				else if (token == USERTIP)
					token = userTip.getCanonicalPath();
				else if (token == BASEFILE)
					token = baseFile.getCanonicalPath();
				else if (token == RESULTFILE)
					token = resultFile.getCanonicalPath();
				else if (token == RESULT_TITLE)
					token = resultTitle;
				else if (token == BASE_TITLE)
					token = baseFileTitle;
				else if (token == USER_TITLE)
					token = userTipTitle;
				else if (token == BRANCH_TITLE)
					token = branchTipTitle;
				else
					token = optionsArr[i];
				args[i + 1] = token;
			}
			int resVal = com.elrevia.tormelin.gui.util.RuntimeEnvironment.syncExec(args);
			if (resultFile.exists() && resultFile.length() != 0)
			{
				System.String msg = Res.formatKey(ResIDs.FILE_METHOD_MERGE_UTILITY_EXITED_WARNING_MSG, new System.Object[]{mergePath, new java.lang.Integer(resVal)});
				System.String title = Res.formatKey(ResIDs.FILE_METHOD_MERGE_FROM_TITLE, new System.Object[]{mergePath});
				return UserInput.yesNoWarn(handler, msg, title);
			}
			return false;
		}

		private static bool mergeForConflicts(java.io.File userTip, System.String userTipTitle, System.String localEncoding, java.io.File branchTip, System.String branchTipTitle, System.String tipEncoding, java.io.File baseFile, System.String baseFileTitle, System.String baseEncoding, java.io.File resultFile, System.String outputEncoding, System.String eol, ErrorHandler handler, System.Object parent)
		{
			try
			{
				com.tormelin.diff.TormeLinMerge merge = new com.tormelin.diff.TormeLinMerge();
				merge.setEOL(com.tormelin.File.EOLFormat.fromEOL(eol));
				// Here merge() returns true when conflicts are found. This method returns false
				// when there are conflicts and true when the merge is clean.
				if (merge.merge(new com.tormelin.diff.TormeLinMerge.FileDetails(userTip, com.tormelin.util.Encoding.forName(localEncoding)), new com.tormelin.diff.TormeLinMerge.FileDetails(baseFile, com.tormelin.util.Encoding.forName(baseEncoding)), new com.tormelin.diff.TormeLinMerge.FileDetails(branchTip, com.tormelin.util.Encoding.forName(tipEncoding)), new com.tormelin.diff.TormeLinMerge.FileDetails(resultFile, com.tormelin.util.Encoding.forName(outputEncoding))))
					return false;
				return true;
			}
			catch (com.tormelin.diff.DiffException e)
			{
				UserInput.showError(handler, e);
				return false;
			}
		}
		
		internal static bool internalMerge(java.io.File userTip, System.String userTipTitle, System.String localEncoding, java.io.File branchTip, System.String branchTipTitle, System.String tipEncoding, java.io.File baseFile, System.String baseFileTitle, System.String baseEncoding, java.io.File resultFile, System.String outputEncoding, System.String eol, ErrorHandler handler, System.Object parent)
		{
			try
			{
				com.tormelin.diff.TormeLinMerge merge = new com.tormelin.diff.TormeLinMerge();
				merge.setEOL(com.tormelin.File.EOLFormat.fromEOL(eol));
				// conflictStatus is true when conflicts were found. It decides both the message
				// and whether the viewer is shown.
				bool conflictStatus = merge.merge(new com.tormelin.diff.TormeLinMerge.FileDetails(userTip, com.tormelin.util.Encoding.forName(localEncoding)), new com.tormelin.diff.TormeLinMerge.FileDetails(baseFile, com.tormelin.util.Encoding.forName(baseEncoding)), new com.tormelin.diff.TormeLinMerge.FileDetails(branchTip, com.tormelin.util.Encoding.forName(tipEncoding)), new com.tormelin.diff.TormeLinMerge.FileDetails(resultFile, com.tormelin.util.Encoding.forName(outputEncoding)));
				com.tormelin.TormeLinClientOptions clientOpts = com.tormelin.TormeLinClientOptions.getDefault();
				clientOpts.reloadIfNeeded();
				bool displayDialog = clientOpts.getFilePopupVisMergeAlways();
				
				// The result viewer opens either when conflicts exist or when the client option
				// asks for it on every merge.
				if (displayDialog || conflictStatus)
				{
					System.String msg = !conflictStatus?Res.getString(ResIDs.FILE_METHOD_MERGE_NO_CONFLICTS_FOUND_WARNING_MSG):Res.getString(ResIDs.FILE_METHOD_MERGE_CONFLICTS_FOUND_WARNING_MSG);
					if (conflictStatus)
						UserInput.showInformation(handler, msg);
					else
						UserInput.showWarning(handler, msg);
					
					FileViewerComponent mergeDisplay = new FileViewerComponent();
					mergeDisplay.setFile(resultFile, com.elrevia.tormelin.gui.util.EncodingSupport.getLocalEncoding());
					
					DialogUtils.showOKCancel(mergeDisplay, parent, EMPTY_STRING);
					
					// An empty or missing result is never offered for saving. Otherwise the user's
					// yes or no becomes the return value.
					if (resultFile.exists() && resultFile.length() > 0)
						return UserInput.yesNoWarn(handler, Res.getString(ResIDs.FILE_METHOD_SAVE_MERGED_FILE_CONFIRM_MSG), Res.getString(ResIDs.VISUAL_MERGE_TITLE));
					else
						return false;
				}
				return true;
			}
			catch (com.tormelin.diff.DiffException e)
			{
				UserInput.showError(handler, e);
				return false;
			}
		}
		
		private static System.String quoteValue(System.String s)
		{
			// Only values containing a space get wrapped, with two double quotes on each side.
			if (- 1 != s.IndexOf(' '))
			{
				return "\"\"" + s + "\"\"";
			}
			return s;
		}
		
		/// <summary> Performs a binary merge if there is no other merge method left to try.
		/// This method displays a dialog with each side of the merge(local file to the
		/// right) and a DEFAULT of using the user's tip.
		/// </summary>
		/// <param name="userTip">         user's tip file (user has local file already)
		/// </param>
		/// <param name="userTipTitle">    user's tip label
		/// </param>
		/// <param name="branchTip">       branch tip file
		/// </param>
		/// <param name="branchTipTitle">  branch tip label
		/// </param>
		/// <param name="baseFile">        base file
		/// </param>
		/// <param name="baseFileTitle">   base file label --- this application does not use this label
		/// don't have a good way to indicate the difference within the visual elements of the screen.
		/// </param>
		/// <param name="resultFile">      the file to write the results to if the user accepts the merge
		/// </param>
		/// <param name="handler">         if there are problems encountered during the merge, they
		/// will be presented to the user via a dialog or command line message.
		/// </param>
		/// <returns> true if the user successfully completed the merge, accepted the resulting file,
		/// and wrote it out to disk.
		/// </returns>
		/// <exception cref="IOException">     if any back end problems arise, an IOException gets thrown.
		/// </exception>
		private static bool binaryMerge(java.io.File userTip, System.String userTipTitle, java.io.File branchTip, System.String branchTipTitle, java.io.File baseFile, System.String baseFileTitle, java.io.File resultFile, ErrorHandler handler, System.Object parent)
		{
			bool branchHasChanges = true;
			bool userHasChanges = true;
			// A side counts as unchanged only when its length matches the base and cmp returns -1.
			// Files of different length are always treated as changed.
			if (userTip.length() == baseFile.length() && com.tormelin.util.FileUtils.cmp((java.io.File) userTip, (java.io.File) baseFile) == -1)
				userHasChanges = false;
			if (branchTip.length() == baseFile.length() && com.tormelin.util.FileUtils.cmp((java.io.File) branchTip, (java.io.File) baseFile) == -1)
				branchHasChanges = false;
			
			BinaryMergeComponent mergeDisplay = new BinaryMergeComponent();
			mergeDisplay.setChangedInfo(branchHasChanges, userHasChanges);
			mergeDisplay.setSourceFileTitle(branchTipTitle);
			mergeDisplay.setTargetFileTitle(userTipTitle);
			// If return value is OK then copy the chosen side to the result file,
			// otherwise the file isn't changed.
			if (DialogUtils.showOKCancel(mergeDisplay, parent, Res.getString(ResIDs.FILE_METHOD_MERGED_RESULTS_TITLE)))
			{
				// When the user does not choose the source, the user's tip is kept. So the local
				// side is the default.
				java.io.File tip = !mergeDisplay.keepSourceFile()?userTip:branchTip;
				copy(tip, resultFile);
				
				return true;
			}
			return false;
		}
		
		/// <summary>*
		/// Creates a temporary file for the given name using the extension of the name,
		/// and marks the file for deletion on exit.
		/// </summary>
		/// <param name="name">the name of the file, including extension, used to determine the extension of the temp file.
		/// </param>
		/// <returns> a newly created temporary file that is marked for deletion on exit.
		/// </returns>
		/// <exception cref="IOException"> if an error occurs while creating the temporary file
		/// </exception>
		private static java.io.File createTempFileFor(System.String name)
		{
			// The extension is kept so that viewers and merge tools can tell the file type from
			// the temp name.
			java.io.File tempFile = new java.io.File(com.elrevia.tormelin.gui.util.RuntimeEnvironment.createTempFile(FILE_PREFIX, getExtension(name)));
			tempFile.deleteOnExit();
			return tempFile;
		}
		
		private static System.String getExtension(System.String name)
		{
			// A name with no dot, or one ending in a dot, gets no extension. "a.txt" gives ".txt",
			// and "a." gives "".
			int i = name.LastIndexOf('.');
			if (i == -1 || i == name.Length - 1)
				return EMPTY_STRING;
			return name.Substring(i);
		}
		
		private static void copy(java.io.File source, java.io.File target)
		{
			java.io.InputStream in_Renamed = null;
			java.io.OutputStream out_Renamed = null;
			try
			{
				in_Renamed = new java.io.FileInputStream(source);
				out_Renamed = new java.io.FileOutputStream(target);
				// The target is truncated when it is opened, so a failed transfer can leave it
				// partly written.
				bufferedTransfer(in_Renamed, out_Renamed, 1024);
			}
			finally
			{
				if (in_Renamed != null)
					in_Renamed.close();
				// If closing the input throws, the output is not closed.
				if (out_Renamed != null)
					out_Renamed.close();
			}
		}
		
		private static void deleteTempFiles(java.util.Vector v)
		{
			java.util.Enumeration e = v.elements();
			while (e.hasMoreElements())
			{
				System.Object o = e.nextElement();
				if (o is java.io.File)
				{
					try
					{
						java.io.File file = (java.io.File) o;
						file.delete();
					}
					catch (System.Exception)
					{
					}
				}
			}
		}
		
		/*========================= SUPPORT METHODS =========================*/
		/// <summary>*
		/// Reads all available data from an <code>InputStream</code> and writes to an
		/// <code>OutputStream</code>
		/// </summary>
		/// <param name="from">     the <code>InputStream</code> to read all data from
		/// </param>
		/// <param name="to">       the <code>OutputStream</code> to send all data to
		/// </param>
		/// <returns> the total bytes read/written to the respective streams.
		/// </returns>
		/// <exception cref="IOException">   generated by the <code>OutputStream</code> or
		/// <code>InputStream</code> if a read/write opertion fails
		/// </exception>
		private static int bufferedTransfer(java.io.InputStream from, java.io.OutputStream to, int buffSize)
		{
			int total = 0;
			// A buffer size of zero or less falls back to 2048 bytes.
			int iBuffSize = buffSize > 0?buffSize:2048;
			
			java.io.BufferedInputStream bis = new java.io.BufferedInputStream(from, iBuffSize);
			java.io.BufferedOutputStream bos = null;
			/*
			* if target is not specified, simply read from buffered input stream.
			* Use buffered output stream only if target is specified.
			* */
			if (to != null)
				bos = new java.io.BufferedOutputStream(to, iBuffSize);
			// Output is only flushed here, never closed. Closing stays with the caller.
			sbyte[] buffer			= new sbyte[iBuffSize];
			int iRead				= 0;
			/* the loop consumes all data from the InputStream
			*  until all specified data is read (until EOF).
			*  */
			while (iRead != -1)
			{
				iRead = bis.read(buffer, 0, iBuffSize);
				if (iRead != -1)
				{
					total += iRead;
					if (bos != null)
						bos.write(buffer, 0, iRead);
				}
			}
			/* Flush the output streams */
			if (bos != null)
				bos.flush();
			return total;
		}
	}
}
