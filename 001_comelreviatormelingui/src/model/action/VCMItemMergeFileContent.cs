using System;

using com.elrevia.tormelin.gui.util;
using com.tormelin;
using com.tormelin.viewcomparemerge;

namespace com.elrevia.tormelin.gui.model.action
{
	/**
	 * Operation to perform a merge on a single Difference.
	 */
	public class VCMItemMergeFileContent : ItemOperation
	{	
		/**
		 * The identifier for this operation.
		 * @return An id for this operation.
		 */
	    public override String getID()
	    {
	        // The id must be unique among the operations; the properties and skip-revision
	        // operations use other ids under the same "tormelin.vcmitem." prefix.
	        return "tormelin.vcmitem.contentmerge";
	    }

		/**
		 * Returns true if the single selected item has a mergeable file difference.
		 */
        public override bool isEnabled(ItemContainer container, ErrorHandler h) {
			// Enablement and performItemsAction use the same test, so the action runs only on what
			// the menu shows as enabled.
			return getMenuEnablement(container);
		}

		/**
		 * Cleanup for this operation.
		 */
    	public override void cleanup() {
		}

		/**
		 * Main method that actually performs the merge.
		 *
		 * @param container The item container used to display UI.
		 * @param h The error handler used to display errors.
		 */
    	public override void performItemsAction(ItemContainer container, ErrorHandler h) {
			ItemDifference diff = getDifference(container);

			// Enablement is refreshed only when the merge returns 0; a declined, failed or skipped
			// merge leaves the menus as they were.
			if (isMergeableDifference(diff) && performMerge(diff, container, h) == 0)
			{
				DialogUtils.refreshVCMEnablement(container);
			}	
    	}
	
		/**
		 * Determine if the selected item is mergeable.
		 * 
		 * A difference is mergeable if the action is "merge", "move and merge" or "needs review"
		 * and its source item is a non-binary file.
		 * 
		 * @return true if we can show a file merge tool for this difference, false otherwise.
		 */
		private bool getMenuEnablement(ItemContainer container) {
			return isMergeableDifference(getDifference(container));
		}	

		private ItemDifference getDifference(ItemContainer container) {
			// Retrieve the selected items and check for only one item selected...
			IViewMembers selections = container.getSelectedItems();
			// Only a single selection qualifies; zero or several selected items give null and so
			// disable the action.
			if (selections.size() == 1) 
			{
				ViewMember selection = selections.getAt(0);
				
				// ... and check if that item is an item ..
				if (selection is Item)
				{
					// Only items shown in a merge preview have a difference looked up through the
					// session's merged items.
					if (selection.getView() is MergePreview)
					{	
						com.tormelin.viewcomparemerge.Session differencesArchive = ((MergePreview)selection.getView()).getSession();
						return differencesArchive.getDifferencesForMergedItem((Item)selection);
					}				
				}
			}
			return null;
		}	

    	public static bool isMergeableDifference(ItemDifference diff) {
			// A committed session is never mergeable, even when the action and file type would be.
			if (diff != null && diff.isFileMerge() && !diff.getSession().isCommitted()) {
				if (diff.getAction().Equals(MergeAction.MERGE) || 
				    diff.getAction().Equals(MergeAction.MOVE_AND_MERGE) || 
				    diff.getAction().Equals(MergeAction.NEEDS_REVIEW)) {
					Item item = diff.getSourceItem();
					// Binary files and non-file items are excluded because the merge tools compare
					// text.
					if ((item is File) && !((File)item).isBinary())
					{					
						return true;
					}	
				}	
			}
			return false;
		}	

		/// <summary>
		/// Performs the merge of the selected item, and records the result
		/// in the session.
		/// </summary>
		/// <param name="diff">The item's difference object</param>
		/// <param name="parent">The View Window (VCM View or Preview View), for use as window parent</param>
		/// <param name="h">the ErrorHandler to use</param>
		/// <returns>
		///	The result of the merge, 0 on success, or -1 if no merge was performed.
		/// </returns>
    	public static int performMerge(ItemDifference diff, Object parent, ErrorHandler h) {
        	// Stays -1 when diff is null or merge() throws an IOException.
        	int rc = -1;
			if (diff != null)
			{	
				FileMerge mergeAdapter = new FileMerge(diff, parent, h);
				try
				{
					rc = mergeAdapter.merge();
					// After a successful merge, a "needs review" difference becomes a plain merge.
					// MERGE is still in the mergeable set, so the item can be merged again.
					if ( rc == 0 && MergeAction.NEEDS_REVIEW.Equals(diff.getAction()))
					{					
						diff.setAction(MergeAction.MERGE);
					}		
				}
				catch(java.io.IOException)
				{
				}	
			}
			return rc;
		}	

		/**
		 * Specializes a FileMergeAdapter to perform a much more specialized merge
		 * than the JPM component can.
		 */
		private class FileMerge : FileMergeAdapter
		{
			// $branchtip - replaced with the path of the other branch to be merged
			private const String BRANCHTIP = "$branchtip";
			// $basefile - replaced with the path of the common ancestor
			private const String BASEFILE = "$basefile";
			// $usertip - replaced with the current working file
			private const String USERTIP = "$usertip";
			// $branchtitle - replaced with a title describing the other branch the user is working on. Generally the name of
			// the other branch and the revision.
			private const String BRANCH_TITLE = "$branchtitle";
			// $basetitle - replaced with a title describing the common ancestor. Generally the name of the ancestor and it's
			// branch/revision
			private const String BASE_TITLE = "$basetitle";
			// $usertitle - replaced with a title describing the working file. Generally the name of the file, the current branch
			// and working revision.
			private const String USER_TITLE = "$usertitle";
			// $resultfile - replaced with the path to the result merge file. The external merge utility should write out a complete
			// merge of the 4 inputs.
			private const String RESULTFILE = "$resultfile";
			// $resulttitle - replaced with a title describing the results.
			private const String RESULT_TITLE = "$resulttitle";

			public Object m_parent;
			public ErrorHandler m_handler;
			public ItemDifference m_diff;

			/// FileMerge constructor comment.
			/// <param name="diff">the ItemDifference whose files we are merging</param>
			/// <param name="parent">the parent Frame to use</param>
			/// <param name="h">the ErrorHandler to use</param>
			public FileMerge(ItemDifference diff, Object parent, ErrorHandler h)
				: base(diff)
			{
				m_diff = diff;
				m_parent = parent;
				m_handler = h;
			}

			/**
			* Returns the internal default merge tool.
			* 
			* @returns null to inform the caller to use the internal merge tool in runMergeTool()
			*/
			public override String getApplication()
			{
				return null;
			}

			public override int runMergeTool()
			{
			  TormeLinClientOptions opts = TormeLinClientOptions.getDefault();
			  // Reload so the merge-tool settings read below reflect the current preferences.
			  opts.reloadIfNeeded();

				// Retrieve the path to the external merge tool, if any... determined in preferences.
				String mergePath = null;
				if (opts.getFileUseAlternateMerge())
					mergePath = opts.getFileMergePath();

				// If we are reusing previous results, the filename of the previous result
				java.io.File resultFile = null;
				// Only a resolved difference has an earlier merged result to offer for reuse.
				if (!m_diff.isUnresolved())
					resultFile = m_diff.getMergedFileContent();
				
				// We ask whether we should reuse the merge file, regardless of a reviewable action.  They may want to
				// reuse their results even if nothing has changed, in order to preserve history.
				bool reuseMergedResults = false;
				// The reuse prompt appears only if the earlier result still exists on disk.
				if (resultFile != null && resultFile.exists())
				{
					reuseMergedResults = UserInput.yesNoMessage(m_handler,
    				    Res.getString(ResIDs.FILE_METHOD_REUSE_MERGED_RESULTS), 3);
				}

				// Set up contraption to go launch the external merge utility!
				java.io.File baseFile;
				
				File	fwSrc = (File)m_diff.getSourceItem();
				File	fwTgt = (File)m_diff.getTargetItem();
				File	fwAnc = (File)m_diff.getSourceAncestor();
				
				// Falls back to the target side's ancestor when the source has none.
				if (fwAnc == null)
				  fwAnc = (File)m_diff.getTargetAncestor();

				// Set up the input files for the merge tool...
				baseFile = getSourceFile();
				// When the user reuses the result, it replaces the source file as the first input,
				// so earlier merge edits carry over.
				if (reuseMergedResults)
					baseFile = resultFile;

				// Set up appropriate titles

				String name = fwSrc.getName();
				// Titles are "name, Branch Revision: rev". The branch tip uses the source
				// revision, the user tip uses the target, and the base and result use the
				// ancestor.
				String branchTipTitle = java.text.MessageFormat.format("{0}, Branch Revision: {1}", new Object[] {name, ((ViewMember)fwSrc).getDotNotation()});
				String userTipTitle = java.text.MessageFormat.format("{0}, Branch Revision: {1}", new Object[] {name, ((ViewMember)fwTgt).getDotNotation()});
				String baseFileTitle = java.text.MessageFormat.format("{0}, Branch Revision: {1}", new Object[] {name, ((ViewMember)fwAnc).getDotNotation()});
				String resultTitle = java.text.MessageFormat.format("Merged results (derived from {0}, Branch Revision: {1})",
					new Object[] { name, ((ViewMember)fwAnc).getDotNotation()});

				if (mergePath == null)
				{
					// With no external tool configured, the built-in delta merge gets the same
					// inputs, titles and output file as the external one.
					return DialogUtils.showDeltaMerge(baseFile, branchTipTitle, getTargetFile(), userTipTitle, getCommonAncestor(), baseFileTitle, getOutputFile(), resultTitle, m_handler, m_parent);
				}

				return runAltMergeTool(opts, mergePath, baseFile, branchTipTitle, getTargetFile(), userTipTitle, getCommonAncestor(), baseFileTitle, getOutputFile(), resultTitle);
			}
			
			private int runAltMergeTool(TormeLinClientOptions opts, String mergePath,
				java.io.File branchTip, String branchTipTitle,
				java.io.File userTip, String userTipTitle,
				java.io.File baseFile, String baseFileTitle,
				java.io.File resultFile, String resultTitle) 
			{
				String mergeOptions = FileUtils.validateOptions(opts.getFileMergeOptions());
				String[] optionsArr = CommandLineUtils.parseCommandline(mergeOptions);
				for (int i = 0; i < optionsArr.Length; i++) {
					    
					// Only whole tokens that match a placeholder, ignoring case, are replaced. For
					// options "-o $ResultFile", the second token becomes the output path, while
					// "-o=$resultfile" stays unchanged. Tokens that match no placeholder pass
					// through as they are.
					if (optionsArr[i].ToLower() == BRANCHTIP) 
						optionsArr[i] = branchTip.getCanonicalPath();
					else
						if (optionsArr[i].ToLower() == USERTIP)
						optionsArr[i] = userTip.getCanonicalPath();
					else
						if (optionsArr[i].ToLower() == BASEFILE)
						optionsArr[i] = baseFile.getCanonicalPath(); 
					else
						if (optionsArr[i].ToLower() == RESULTFILE)
						optionsArr[i] = resultFile.getCanonicalPath(); 
					else
						if (optionsArr[i].ToLower() == RESULT_TITLE)
							optionsArr[i] = resultTitle;
					else
						if (optionsArr[i].ToLower() == BASE_TITLE)
							optionsArr[i] = baseFileTitle;
					else
						if (optionsArr[i].ToLower() == USER_TITLE)
							optionsArr[i] = userTipTitle;
					else
						if (optionsArr[i].ToLower() == BRANCH_TITLE)
							optionsArr[i] = branchTipTitle;
			    }				
				
				// The argument array starts with the tool path, followed by the options. For the
				// tool "m.exe" with options ["$basefile", "$resultfile"], it becomes ["m.exe",
				// basePath, resultPath].
				String[] msgArr = new String[optionsArr.Length + 1];
				msgArr[0] = mergePath;
				
				for (int i=0; i < optionsArr.Length; i++) {
					msgArr[i + 1] = optionsArr[i];
				}

				int resVal = RuntimeEnvironment.syncExec(msgArr);
				// The exit code is returned only if the output file exists, is non-empty and the
				// user confirms the warning. Otherwise the result is 1, which callers treat as not
				// merged.
				if ( resultFile.exists() && resultFile.length() != 0)
				{					
					String msg = Res.formatKey(ResIDs.FILE_METHOD_MERGE_UTILITY_EXITED_WARNING_MSG,
							new Object[] { mergePath, new java.lang.Integer(resVal)});
					String title = Res.formatKey(ResIDs.FILE_METHOD_MERGE_FROM_TITLE,
						new Object[] { mergePath });
					bool bRes = UserInput.yesNoWarn(m_handler, msg, title);
					if (bRes) { return resVal; }
				}
				return 1;
			}
		}
	}
}
