/*
 * Static helpers that show WinForms dialogs and turn the outcome into a value the caller can use:
 * a bool, a file, a view, a folder or a report on disk. Most OK/Cancel entry points lead to the
 * six-argument showOKCancel. It resolves an owner window from the loosely typed parent, wires in
 * an optional validator, enabler and OK label, shows the dialog modally and disposes it. File
 * choosers go through showTakingInput, which pauses the shared MessageFilterImpl for the length of
 * the modal call. The compare/merge (VCM) helpers share per-session state through VCMSessionData
 * (options, file name, window) and find a session's window content through getViewComponentOf.
 * Committing and resolving a merge both end in refreshVCMEnablement. initializeEditors must run
 * before item editing so that DialogEditorFactory is registered.
 */
using System;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.util;
using com.tormelin;
using com.tormelin.viewcomparemerge;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// Holds only static members and nested helper types; the private constructor keeps it from
	/// being instantiated.
	/// </summary>
	public class DialogUtils{

		private const string PERIOD              = ".";
		private const string ASTERISK            = "*";
		private const string SHORTCUT_FILE_EXT   = "stx";
		private const string VBAR                = "|";
		private const string SOFTWARE_KEY        = "SOFTWARE";
		private const string ELREVIA_KEY         = "Elrevia";
		private const string SDK_KEY             = "TormeLin SDK";

		
		private DialogUtils()
		{
		}

		/// <summary>
		/// Simplest OK/Cancel form, with no enabler, validator or custom OK label; true only when
		/// the user confirms.
		/// </summary>
		public static bool showOKCancel(System.Windows.Forms.Control component, object parent, string title)
		{
			return showOKCancel(component, (OkEnabler) null, parent, title, (InputValidator) null, (ActionInfo) null);
		}

		/// <summary>
		/// With showOK false, the control is shown with a close button only and the result is
		/// always false, since nothing is confirmed.
		/// </summary>
		public static bool showOKCancel(System.Windows.Forms.Control component, object parent, string title, bool showOK)
		{
			if (showOK)
				return showOKCancel(component, parent, title);
			
			showClose(component, parent, title);
			return false;
		}
		
		/// <summary>
		/// The validator is handed to the dialog, which consults it before accepting OK.
		/// </summary>
		public static bool showOKCancel(System.Windows.Forms.Control component, object parent, string title, InputValidator validator)
		{
			return showOKCancel(component, (OkEnabler) null, parent, title, validator, (ActionInfo) null);
		}
		
		/// <summary>
		/// Same as the validator overload, but the OK button takes its text from okText.
		/// </summary>
		public static bool showOKCancel(System.Windows.Forms.Control component, object parent, string title, InputValidator validator, ActionInfo okText)
		{
			return showOKCancel(component, (OkEnabler) null, parent, title, validator, okText);
		}
		
		/// <summary>
		/// The enabler registers the dialog as a listener, so it can switch OK on and off while the
		/// dialog is open.
		/// </summary>
		public static bool showOKCancel(System.Windows.Forms.Control component, OkEnabler enabler, object parent, string title, InputValidator validator)
		{
			return showOKCancel(component, enabler, parent, title, validator, (ActionInfo) null);
		}
		
		/// <summary>
		/// Returns true without looking at the desktop or view, so callers proceed as if nothing
		/// needed saving.
		/// </summary>
		public static bool saveDirtyEmbeddedEditors(TormeLinDesktop desktop, com.tormelin.View view)
		{
			return true;
		}
		
		public static void  closeAllEmbeddedEditors(TormeLinDesktop desktop, com.tormelin.View view)
		{
		}
		
		/// <summary>
		/// Returns false without showing anything when component is not a Control; otherwise the
		/// dialog is owned by the window UIUtils.findControlWindow finds for parent.
		/// </summary>
		public static bool showOKCancel(object component, OkEnabler enabler, object parent, string title, InputValidator validator, ActionInfo okText)
		{
			if (component is System.Windows.Forms.Control)
			{
				System.Windows.Forms.Control com = (System.Windows.Forms.Control) component;
				System.Windows.Forms.IWin32Window win = UIUtils.findControlWindow(parent);
				OkCancelDialog okDialog = new OkCancelDialog(title);
				// Each optional collaborator is attached only when given, so a null argument
				// leaves the dialog's default behaviour in place.
				if(validator != null)okDialog.setInputValidator(validator);
				if(enabler != null)enabler.addOkEnablerListener(okDialog);
				if(okText != null)okDialog.setOkText(okText);
				okDialog.addCenterControl(com);
				okDialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				// ShowDialog blocks until the user closes the dialog; getIsOK is read before
				// Dispose so the answer is taken while the dialog still exists.
				okDialog.ShowDialog(win);
				bool ok = okDialog.getIsOK();
				okDialog.Dispose();
				return ok;
			}
			return false;
		}
		
		/// <summary>
		/// Goes through the same steps as the six-argument showOKCancel and returns the same
		/// result.
		/// </summary>
		public static bool showOKCancelWithPack(object component, OkEnabler enabler, object parent, string title, InputValidator validator, ActionInfo okText)
		{
			if (component is System.Windows.Forms.Control)
			{
				System.Windows.Forms.Control com = (System.Windows.Forms.Control) component;
				System.Windows.Forms.IWin32Window win = UIUtils.findControlWindow(parent);
				OkCancelDialog okDialog = new OkCancelDialog(title);
				if (validator != null)okDialog.setInputValidator(validator);
				if (enabler != null)enabler.addOkEnablerListener(okDialog);
				if (okText != null)okDialog.setOkText(okText);
				okDialog.addCenterControl(com);
				okDialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				okDialog.ShowDialog(win);
				bool ok = okDialog.getIsOK();
				okDialog.Dispose();
				return ok;
			}
			return false;
		}

		/// <summary>
		/// The dialog gets the OK action's info through setOkInvisible; the result is still
		/// getIsOK, so the caller can tell a confirm from a close.
		/// </summary>
		public static bool showOK(object component, object parent, string title)
		{
			if (component is System.Windows.Forms.Control)
			{
				System.Windows.Forms.Control com = (System.Windows.Forms.Control) component;
				System.Windows.Forms.IWin32Window win = UIUtils.findControlWindow(parent);
				OkCancelDialog okDialog = new OkCancelDialog(title);
				okDialog.setOkInvisible(ErrorHandlerOption.OK.getActionInfo());
				okDialog.addCenterControl(com);
				okDialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				okDialog.ShowDialog(win);
				bool ok = okDialog.getIsOK();
				okDialog.Dispose();
				return ok;
			}
			return false;
		}
		
		/// <summary>
		/// Like showOK, but the button uses the close action's info and no result is read, so the
		/// caller gets no answer.
		/// </summary>
		public static void showClose(object component, object parent, string title)
		{
			if (component is System.Windows.Forms.Control)
			{
				System.Windows.Forms.Control com = (System.Windows.Forms.Control) component;
				System.Windows.Forms.IWin32Window win = UIUtils.findControlWindow(parent);
				OkCancelDialog okDialog = new OkCancelDialog(title);
				okDialog.setOkInvisible(Res.getActionInfo(ResIDs.CLOSE_BUTTON_ACTION));
				okDialog.addCenterControl(com);
				okDialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				okDialog.ShowDialog(win);
				okDialog.Dispose();
			}
		}
		
		/// <summary>
		/// The meter is owned by the parent's window and centred on it, but not started; the caller
		/// starts it, as commitVCMChanges does with meter.start.
		/// </summary>
		public static OperationControl createProgressMeter(object parent)
		{
      System.Windows.Forms.IWin32Window win = UIUtils.findControlWindow(parent);
			ProgressMeter meter = new ProgressMeter();
			meter.setOwner(win);
			meter.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			return meter;
		}

		/// <summary>
		/// A parent that is not a Control gives a handler built with a null control.
		/// </summary>
		public static ErrorHandler createErrorHandler(object parent)
		{
			System.Windows.Forms.Control win = null;
			if (parent is System.Windows.Forms.Control)
				win = (System.Windows.Forms.Control) parent;
			return new ErrorHandlerImpl(win);
		}
		
		/// <summary>
		/// The flag is set before registering, so repeated calls register a single
		/// DialogEditorFactory.
		/// </summary>
		public static void initializeEditors()
		{
			if (!DialogUtils.editorsInitialized)
			{
				DialogUtils.editorsInitialized = true;
				ItemEditorManager.registerEditorFactory(new DialogEditorFactory());
			}
		}
		
		/// <summary>
		/// Work-record dialog for a task; on Cancel the record passed in is removed from the task,
		/// on OK the task is saved.
		/// </summary>
		public static bool addWorkRecord(object parent, Task task, WorkRecord record, bool doUpdate)
		{
			WorkRecordControl wrControl = new WorkRecordControl(task);
			wrControl.setWorkRecord(record);
			WorkRecord[] records = task.getWorkRecords();
			// WorkRecordComparator sorts by descending ID, so IDs 3, 7, 5 are listed as 7, 5, 3.
			java.util.Arrays.sort(records, new com.elrevia.tormelin.gui.DialogUtils.WorkRecordComparator());
			wrControl.setAllRecords(records, true);
			// WorkRecordValidator makes OK succeed only when the control's validateWorkRecord
			// passes.
			InputValidator validator = new WorkRecordValidator(wrControl);
			if (DialogUtils.showOKCancel(wrControl, parent,Res.getString(ResIDs.WORK_RECORD_DIALOG_TITLE), validator))
			{
				WorkRecord created = wrControl.updateWorkRecord();
				// Logging work on a task that is PENDING or READY_TO_START moves it to
				// IN_PROGRESS; any other status is left as it is before task.update.
				int status = task.getStatus().getID();
				if (status == Task.Status.PENDING.getID() || status == Task.Status.READY_TO_START.getID())
					task.setStatus(Task.Status.IN_PROGRESS);
				task.update();
				return true;
			}
			// Cancelled: the record made for the dialog is taken off the task again.
			task.removeWorkRecord(record);
			return false;
		}

		/// <summary>
		/// The wizard is disposed on both paths; ok stays false when only the warning was shown.
		/// </summary>
		public static bool showVCMWizard(object parent, View currentView, VCMOptions options)
		{
			VCMWizard wizard = new VCMWizard(parent, currentView, options);
			bool ok = false;
			// A view with no type to compare or merge it by (no parent, no child view) is told so.
			if (!wizard.hasMergeTypes())
				UserInput.showWarning(createErrorHandler(parent), Res.getString(ResIDs.VCM_WIZARD_NO_MERGE_TYPES_AVAILABLE_WARNING));
			else
				ok = wizard.showWizard();
			wizard.Dispose();
			return ok;
		}
		
		/// <summary>
		/// Returns the view picked in the wizard, or null after a cancel, no selection or a view
		/// without access rights.
		/// </summary>
		public static View showOpenProjectWizard(object parent, ServerInfoCollection list)
		{
		  System.Windows.Forms.IWin32Window win = UIUtils.findControlWindow(parent);
			OpenProjectWizard wizard = new OpenProjectWizard((object)win, (ServerInfoCollection)null);
			if (wizard.showWizard())
			{
				View newView = wizard.getSelectedView();
				if (newView != null)
				{
					if (newView.isAccessible())
					{
						// On success disconnectServers gets the chosen view's server; every other
						// path below calls it with null.
						wizard.disconnectServers(new Server[]{newView.getServer()});
						return newView;
					}
					// An inaccessible view triggers a warning and then falls through to the null
					// return.
					OpenProjectWizard.warnNoAccessRights(win);
				}
			}
			wizard.disconnectServers(null);
			return null;
		}
		
		/// <summary>
		/// Same flow as showOpenProjectWizard, without the access check on the new view.
		/// </summary>
		public static View showNewProjectWizard(object parent, ServerInfoCollection list)
		{
			System.Windows.Forms.IWin32Window win = UIUtils.findControlWindow(parent);
			NewProjectWizard wizard = new NewProjectWizard((object)win, (ServerInfoCollection)null);
			if (wizard.showWizard())
			{
				View newView = wizard.getNewView();
				if (newView != null)
				{
					wizard.disconnectServers(new Server[]{newView.getServer()});
					return newView;
				}
			}
			wizard.disconnectServers(null);
			return null;
		}
		
		/// <summary>
		/// Returns whatever getNewView gives after a confirmed wizard, and null after a cancel; no
		/// servers are disconnected here.
		/// </summary>
		public static View showNewViewWizard(object parent, View currentView)
		{
			System.Windows.Forms.IWin32Window win = UIUtils.findControlWindow(parent);
			NewViewWizard wizard = new NewViewWizard((object)win, currentView);
			if (wizard.showWizard())
			{
				return wizard.getNewView();
			}
			return null;
		}
		
		/// <summary>
		/// Returns {top, left, bottom, right}, with bottom and right taken from the client size, or
		/// null for anything that is not a Form. For example, Top 100, Left 50 and a client size of
		/// 800x600 give {100, 50, 700, 850}.
		/// </summary>
		public static int[] getWindowDimensions(object window)
		{
			int[] dimension = null;
			if (window != null && window is System.Windows.Forms.Form)
			{
				System.Windows.Forms.Form frame = (System.Windows.Forms.Form) window;
				dimension = new int[]{frame.Top, frame.Left, frame.Top+frame.ClientSize.Height, frame.Left+frame.ClientSize.Width};
			}
			return dimension;
		}
		
		/// <summary>
		/// False for anything that is not a Form, and for a Form in the normal or minimized state.
		/// </summary>
		public static bool isFrameMaximized(object window)
		{
			if (window != null && window is System.Windows.Forms.Form)
				return ((System.Windows.Forms.Form) window).WindowState.Equals(System.Windows.Forms.FormWindowState.Maximized);
			return false;
		}	
		
		/// <summary>
		/// DeviceName of the screen that holds most of the form; an empty string for anything that
		/// is not a Form.
		/// </summary>
		public static string getScreenID(object window)
		{
			string sid = "";
			if (window != null && window is System.Windows.Forms.Form)
			{
				System.Windows.Forms.Form frame = (System.Windows.Forms.Form) window;

				System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromControl(frame);
				sid = screen.DeviceName;
			}
			return sid;
		}

		/// <summary>
		/// Only a TestMain desktop can supply views; any other object gives null.
		/// </summary>
		public static View[] getWorkspaceViews(object desktop)
		{
			if (desktop != null && desktop is TestMain)
				return ((TestMain) desktop).getViews();
			return null;
		}
		
		/// <summary>
		/// As getWorkspaceViews: null unless desktop is a TestMain.
		/// </summary>
		public static ShortcutContainer getWorkspaceShortcutContainer(object desktop, View view)
		{
			if (desktop != null && desktop is TestMain)
				return ((TestMain) desktop).getShortcutContainer(view);
			return null;
		}

		/// <summary>
		/// Returns the chosen file with the expected extension ensured, or null on Cancel.
		/// </summary>
		public static java.io.File showSaveShortcutFileChooser(string defaultName, object parent)
		{
			System.Windows.Forms.Control win = null;
			if (parent is System.Windows.Forms.Control)
				win = (System.Windows.Forms.Control) parent;

			System.Windows.Forms.SaveFileDialog chooser = new System.Windows.Forms.SaveFileDialog();
			chooser.Title = Res.getString(ResIDs.SHORTCUT_SAVE_AS_TITLE);

			// A compare/merge session (a default name ending .vcms, or .vcmx for a full session)
			// is saved under its own extension.
			String fileExt = SHORTCUT_FILE_EXT;
			String filterKey = ResIDs.SHORTCUT_FILES_FILTER_DESCRIPTION;
			// For a VCM session name, the extension is the text after the last period, e.g.
			// "C:\s\merge.vcms" gives "vcms" and the filter "*.vcms".
			if (com.elrevia.tormelin.gui.model.Shortcut.isVCM(new java.io.File(defaultName)))
			{
				fileExt = defaultName.Substring(defaultName.LastIndexOf(PERIOD) + 1);
				filterKey = ResIDs.VCM_SHORTCUT_FILES_FILTER_DESCRIPTION;
				chooser.Title = Res.getString(defaultName.EndsWith(com.elrevia.tormelin.gui.model.Shortcut.VCM_FULL_SESSION_SUFFIX) ? ResIDs.VCM_EXPORT_SESSION_TITLE : ResIDs.VCM_SAVE_SESSION_TITLE);
			}
			String ext = ASTERISK + PERIOD + fileExt;
			// The filter takes the form "description|pattern", where the description is the
			// resource text formatted with the pattern, e.g. "*.stx".
			chooser.Filter = (Res.formatKey(filterKey,new object[]{ext})) + DialogUtils.VBAR + ext;

			// The chooser opens in the folder of defaultName with its file name filled in.
			java.io.File cFile = new java.io.File(defaultName);
      chooser.InitialDirectory = cFile.getParent();
			chooser.FileName       = cFile.getName();

			System.Windows.Forms.DialogResult result = showTakingInput(delegate { return chooser.ShowDialog(win); });

			if (result.Equals(System.Windows.Forms.DialogResult.OK))
			{
				java.io.File    file = new java.io.File(chooser.FileName);
				String 			name = file.getName();
				String 			abbr = PERIOD + fileExt;
				// The check is on the lower-cased name, so "Report.STX" is kept while "report"
				// becomes "report.stx" in the same folder.
				if (!name.ToLower().EndsWith(abbr, StringComparison.Ordinal))
				{
					name = name + abbr;
					file = new java.io.File(file.getParent(), name);
				}
				return file;
			}
			return null;
		}
		
		/// <summary>
		/// Open chooser restricted to the shortcut pattern "*.stx"; returns the picked file as it
		/// is, or null on Cancel.
		/// </summary>
		public static java.io.File showOpenShortcutFileChooser(object parent)
		{
      System.Windows.Forms.Control win = null;
			if (parent is System.Windows.Forms.Control)
				win = (System.Windows.Forms.Control) parent;

      System.Windows.Forms.OpenFileDialog chooser = new System.Windows.Forms.OpenFileDialog();
			chooser.Title = (Res.getString(ResIDs.SHORTCUT_OPEN_TITLE));

			String ext = ASTERISK + PERIOD + SHORTCUT_FILE_EXT;
			chooser.Filter = (Res.formatKey(ResIDs.SHORTCUT_FILES_FILTER_DESCRIPTION,new object[]{ext})) + DialogUtils.VBAR + ext;

			System.Windows.Forms.DialogResult result = showTakingInput(delegate { return chooser.ShowDialog(win); });

			if (result.Equals(System.Windows.Forms.DialogResult.OK))
			{
				java.io.File file = new java.io.File(chooser.FileName);
				return file;
			}
			return null;
		}

		/// <summary>
		/// Shows a dialog that the task opening it must not hold input back from: under Mono a
		/// file chooser or wizard is a form of the client's own message loop, so it gets input as
		/// OkCancelDialog does.
		/// </summary>
		internal static System.Windows.Forms.DialogResult showTakingInput(System.Func<System.Windows.Forms.DialogResult> show)
		{
			// Records whether the filter was running, so that only a filter this call stopped is
			// restarted.
			bool disabledFiltering = MessageFilterImpl.isFiltering();
			if (disabledFiltering)
				MessageFilterImpl.getMessageFilter().setIsRunning(false);
			try
			{
				return show();
			}
			finally
			{
				// Runs in finally, so filtering resumes even when the dialog throws.
				if (disabledFiltering)
					MessageFilterImpl.getMessageFilter().setIsRunning(true);
			}
		}
		
		/// <summary>
		/// The PersonalOptions control is also the dialog's validator; a TestMain parent is
		/// refreshed only after OK.
		/// </summary>
		public static void showPersonalOptions(object parent, ErrorHandler handler)
		{
			System.Windows.Forms.Control win = null; 
			if (parent is System.Windows.Forms.Control)
				win = (System.Windows.Forms.Control) parent;

			try
			{
				PersonalOptions options = new PersonalOptions();
				OkCancelDialog  dialog  = new OkCancelDialog(Res.getString(ResIDs.PERSONAL_OPTIONS_TITLE));
				dialog.addCenterControl(options);
				dialog.setInputValidator(options);
				dialog.ShowDialog(win);
				if (dialog.getIsOK() && parent is TestMain)
					((TestMain) parent).refreshPersonalOptions();
			}
			catch (java.io.IOException x)
			{
				handler.handleError(null, null, x, null, null, 0, 0, 1);
			}
		}
		
		/// <summary>
		/// Writes an HTML comparison of the two members' compare properties to a temporary file and
		/// opens it through Help.ShowHelp.
		/// </summary>
		public static void showComparePropsDialog(object parent, ViewMember left, ViewMember right)
		{
			Property[] props = SDKDisplayNames.getCompareProperties(left.getType());

			ViewMemberList list = new ViewMemberList(left);
			list.addValid(right);

			string tempfile = SDKDisplayNames.generateCompareHTML(list, 2, props);

			long   ts    = java.lang.System.currentTimeMillis();
			object obj   = new object();

      System.Windows.Forms.Control win = null;
			if (parent is System.Windows.Forms.Control)
				win = (System.Windows.Forms.Control) parent;

			try
			{
				// The name is built as st-propCompare<hash>-<millis>.html from a new object's hash
				// code and the current milliseconds, so it changes between calls.
				java.io.File tmpFile = new java.io.File(System.IO.Path.GetTempPath(),"st-propCompare"+ obj.GetHashCode() + "-" + ts + ".html");
				java.io.PrintWriter tmp = new java.io.PrintWriter(new java.io.FileOutputStream(tmpFile));
				tmp.write(tempfile);
				tmp.flush();
				tmp.close();
				System.Windows.Forms.Help.ShowHelp(win, tmpFile.getAbsolutePath());
			}
			catch (java.io.IOException x)
			{
				UserInput.showError(new ErrorHandlerImpl(win), x); 
			}
		}
		
		/// <summary>
		/// Does nothing unless parent is an ItemsPane; the dialog edits the pane's filters through
		/// its FilterAndQueryManager.
		/// </summary>
		public static void showEditFiltersDialog(object parent)
		{
			if (parent is ItemsPane)
			{
				ItemsPane ip = (ItemsPane) parent;
				FilterAndQueryManager mgr = ip.getFilterAndQueryManager();
				FilterComponent comp = new FilterComponent();
				comp.setMananger(mgr);
				comp.setSelectedFilter(ip.getFilter());
				comp.setView(ip.getView());
				OkCancelDialog dlg = new OkCancelDialog(Res.getString(ResIDs.FILTERS_TITLE));
				dlg.addCenterControl(comp);
				dlg.setInputValidator(comp);
				dlg.ShowDialog(ip);
				
				FilterChooser choose = ip.getFilterChooser();
				// The previous selection is read before the chooser is re-bound to the manager, so
				// it can be restored after the rebind.
				Filter prevFilter = choose.getSelectedFilter();
				choose.setFilterAndQueryManager(mgr);
				// OK with a selected filter picks that filter; OK with none, or Cancel, restores
				// the previous one.
				if (dlg.getIsOK())
				{
					Filter newFltr = comp.getSelectedFilter();
					if (newFltr != null)
						choose.selectFilter(newFltr);
					else
						choose.selectFilter(prevFilter);
				}
				else
				{
					choose.selectFilter(prevFilter);						
				}

				// When nothing ends up selected but the list has entries, the first entry is
				// selected.
				if (choose.getSelectedFilter()==null && choose.Items.Count > 0)
					choose.SelectedIndex = 0;
			}
		}
		
		/// <summary>
		/// Does nothing unless parent is an ItemsPane; the chosen query is attached to the current
		/// filter.
		/// </summary>
		public static void showEditQueriesDialog(object parent)
		{
			if (parent is ItemsPane)
			{
				ItemsPane ip = (ItemsPane) parent;
				FilterAndQueryManager mgr = ip.getFilterAndQueryManager();
				QueriesComponent comp = new QueriesComponent();
				comp.setManager(mgr);
				comp.setView(ip.getView());
				OkCancelDialog dlg = new OkCancelDialog(Res.getString(ResIDs.QUERIES_DIALOG_TITLE));
				dlg.addCenterControl(comp);
				dlg.setInputValidator(comp);
				dlg.ShowDialog(ip);
				
				FilterChooser choose = ip.getFilterChooser();
				Filter prevFilter = choose.getSelectedFilter();
				choose.setFilterAndQueryManager(mgr);
				if (dlg.getIsOK())
				{
					// The query is compared by reference; a changed query is set on the previous
					// filter, which is then reselected. With no previous filter, OK changes
					// nothing.
					if (prevFilter != null && prevFilter.getQuery() != comp.getSelectedQuery())
					{
						prevFilter.setQuery(comp.getSelectedQuery());
						choose.selectFilter(prevFilter);
					}
				}
				else
					choose.selectFilter(prevFilter);

				if (choose.getSelectedFilter()==null && choose.Items.Count > 0)
					choose.SelectedIndex = 0;
			}
		}
		
		/// <summary>
		/// Null for a non-Control, which ends the parent walk in getDesktop.
		/// </summary>
		public static object getComponentParent(object obj)
		{
			if (obj is System.Windows.Forms.Control)
			{
				System.Windows.Forms.Control comp = (System.Windows.Forms.Control) obj;
				return comp.Parent;
			}
			return null;
		}
		
		/*
		* Returns the TormeLinDesktop associated with the given gui object
		*/
		public static TormeLinDesktop getDesktop(object child)
		{
			// Climbs the Control parent chain; when no TormeLinDesktop is found, falls back to the
			// one from TormeLinDesktopContext.
			while (child != null)
			{
				if (child is TormeLinDesktop)
				{
					return (TormeLinDesktop) child;
				}
				child = getComponentParent(child);
			}
			return TormeLinDesktopContext.getDesktop();
		}

    /// <summary>
    /// Returns false without showing a comparison.
    /// </summary>
    public static bool showDeltaDiff(java.io.File source, string sourceTitle, bool deleteSource, java.io.File target, string targetTitle, bool deleteTarget, ErrorHandler handler, object parent)
    {
      return false;
    }

    /// <summary>
    /// Forwards with every title null.
    /// </summary>
    public static int showDeltaMerge(java.io.File branchTip, java.io.File userTip, java.io.File baseFile, java.io.File resultFile, ErrorHandler handler, object parent)
    {
      return showDeltaMerge(branchTip, null, userTip, null, baseFile, null, resultFile, null, handler, parent);
    }

    /// <summary>
    /// The client's built-in three-way merge, as a check-out merge runs it: 0 when the result
    /// file is written and the user keeps it, 1 otherwise.
    /// </summary>
    public static int showDeltaMerge(java.io.File branchTip, string branchTipTitle, java.io.File userTip, string userTipTitle, java.io.File baseFile, string baseTitle, java.io.File resultFile, string resultTitle, ErrorHandler handler, object parent)
    {
      // All four files use the same local encoding and the platform's line ending; the
      // internalMerge result maps true to 0 and false to 1.
      string encoding = EncodingSupport.getLocalEncoding();
      return MergeUtils.internalMerge(userTip, userTipTitle, encoding, branchTip, branchTipTitle, encoding, baseFile, baseTitle, encoding, resultFile, encoding, com.tormelin.util.Platform.getEOL(), handler, parent) ? 0 : 1;
    }

		/// <summary>
		/// Runs the runnable directly on the calling thread and returns when it finishes; no status
		/// control is shown.
		/// </summary>
		public static void runStatusControlNow(object[] parent, java.lang.Runnable runner, string title, string part, int total, bool vetoable)
		{
			runner.run();		
		}
		
		/// <summary>
		/// True only when the user confirms a choice for each mergeable property and the merged
		/// values are stored on the difference.
		/// </summary>
		public static bool showVCMItemResolveMerge(object parent, ItemDifference diff)
		{
			Item source = diff.getSourceItem();
			Item target = diff.getTargetItem();
			// Only the properties for which the difference reports isPropertyMergeFor get a row.
			Property[] all = (Property[]) diff.getType().getProperties().toArray(new Property[0]);
			java.util.Vector props = new java.util.Vector();
			for (int i = 0; i < all.Length; i++)
			{
				if (diff.isPropertyMergeFor(all[i]))
					props.addElement(all[i]);
			}
			// A difference with no property to merge is shown as a compare of its two sides.
			if (props.size() == 0 || diff.getSession().isReadOnly())
			{
				showComparePropsDialog(parent, diff.getSourceItemForCompare(), diff.getTargetItemForCompare());
				return false;
			}
			// One row a property: its name and a choice of the source's and the target's value.
			System.Windows.Forms.Panel panel = new System.Windows.Forms.Panel();
			panel.Name = "VCMResolveMerge";
			// Rows are 30 px apart with a 12 px top margin, so three properties give a panel 102
			// px high.
			panel.Size = new System.Drawing.Size(460, 12 + 30 * props.size());
			System.Windows.Forms.ComboBox[] choices = new System.Windows.Forms.ComboBox[props.size()];
			for (int i = 0; i < props.size(); i++)
			{
				Property p = (Property) props.elementAt(i);
				System.Windows.Forms.Label label = new System.Windows.Forms.Label();
				label.Text = p.getDisplayName();
				label.Location = new System.Drawing.Point(8, 12 + 30 * i);
				label.Size = new System.Drawing.Size(150, 20);
				choices[i] = new System.Windows.Forms.ComboBox();
				choices[i].Name = p.getName();
				choices[i].DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				choices[i].Items.Add(p.getDisplayValue(source.getValue(p)));
				choices[i].Items.Add(p.getDisplayValue(target.getValue(p)));
				// Item 0 is the source value and item 1 the target value; each row starts on the
				// source.
				choices[i].SelectedIndex = 0;
				// Combo boxes sit 4 px above their labels (8 + 30i against 12 + 30i), so text
				// lines up in each row.
				choices[i].Location = new System.Drawing.Point(166, 8 + 30 * i);
				choices[i].Size = new System.Drawing.Size(286, 24);
				panel.Controls.Add(label);
				panel.Controls.Add(choices[i]);
			}
			// Cancel returns false and leaves the difference untouched.
			if (!showOKCancel(panel, parent, com.elrevia.tormelin.gui.model.action.Res.getActionInfo(com.elrevia.tormelin.gui.model.action.ResIDs.VCM_ITEM_PROPERTIES).getDisplayText()))
				return false;
			for (int i = 0; i < props.size(); i++)
			{
				Property p = (Property) props.elementAt(i);
				// Index 0 takes the value from the source item and any other index from the target
				// item, so each merged value is a real value rather than its display text.
				diff.setMergedValue(p, ((choices[i].SelectedIndex == 0) ? source : target).getValue(p));
			}
			// The session window's title and menus are brought up to date once the merged values
			// are set.
			refreshVCMEnablement(parent);
			return true;
		}
		
		/// <summary>
		/// Returns the folder selected in the tree, or null on Cancel.
		/// </summary>
		public static Folder showMoveItemWizard(object parent, View view)
		{
			// The target is picked in the view's own folder tree, without its folder menu.
			FolderTree tree = new FolderTree();
			tree.removeContextMenu();
			tree.Name = "m_tree";
			tree.Size = new System.Drawing.Size(300, 300);
			tree.setRootFolder(view.getRootFolder());
			if (showOKCancel(tree, parent, com.elrevia.tormelin.gui.model.action.Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.MOVE_ITEM_OPERATION_NAME)))
				return tree.getSelectedFolder();
			return null;
		}
		
		/// <summary>
		/// Same flow as showMoveItemWizard, but the tree lists project views of the view's server
		/// and starts at this view.
		/// </summary>
		public static Folder showShareItemWizard(object parent, View view)
		{
			// The target may be a folder of any view on the server; the tree opens at this view.
			ProjectViewFolderTree tree = new ProjectViewFolderTree(ProjectViewFolderTree.PROJECT_VIEW_FOLDER);
			tree.Name = "m_tree";
			tree.Size = new System.Drawing.Size(300, 300);
			tree.updateServer(view.getServer());
			tree.selectView(view);
			if (showOKCancel(tree, parent, com.elrevia.tormelin.gui.model.action.Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.SHARE_ITEM_OPERATION_NAME)))
				return tree.getSelectedFolder();
			return null;
		}
		
		/// <summary>
		/// Confirms the commit with the session's change-package properties (its name), which the
		/// session takes on OK.
		/// </summary>
		public static bool showVCMCommitDialog(object parent, com.tormelin.viewcomparemerge.Session session)
		{
			// The editor is both the dialog content and its validator, and the OK button reads as
			// the commit-changes action.
			ISessionEditor panel = SessionEditor.createSessionEditor(true);
			panel.setSession(session);
			if (showOKCancel(panel, null, parent, com.elrevia.tormelin.gui.model.action.Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.CHANGEPACKAGE_PROPERTIES_TITLE), panel, com.elrevia.tormelin.gui.model.action.Res.getActionInfo(com.elrevia.tormelin.gui.model.action.ResIDs.VCM_SESSION_COMMIT_CHANGES)))
				return panel.doSetValues(true);
			return false;
		}
		
		/// <summary>
		/// Writes a report of the session to a text file the user picks: the session and its views,
		/// then a count of each kind of difference (summary), or one line a difference (with
		/// showDifferences), each followed by its differing properties (with
		/// showDetailedDifferences). Detail alone reports the differences a commit carried out.
		/// </summary>
		public static void showVCMReportDialog(object parent, com.tormelin.viewcomparemerge.Session session, ErrorHandler handler, bool showDifferences, bool showDetailedDifferences)
		{
			// Report file output; returns silently on Cancel and reports write failures through
			// handler.
			System.Windows.Forms.Control win = null;
			if (parent is System.Windows.Forms.Control)
				win = (System.Windows.Forms.Control) parent;
			System.Windows.Forms.SaveFileDialog chooser = new System.Windows.Forms.SaveFileDialog();
			String name = session.getName();
			// Each character that is invalid in a file name becomes '_', e.g. on Windows "Merge:
			// A/B" turns into "Merge_ A_B.txt".
			foreach (char c in System.IO.Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			chooser.FileName = name + PERIOD + "txt";
			if (!showTakingInput(delegate { return chooser.ShowDialog(win); }).Equals(System.Windows.Forms.DialogResult.OK))
				return;
			try
			{
				java.io.PrintWriter report = new java.io.PrintWriter(new java.io.FileOutputStream(new java.io.File(chooser.FileName)));
				report.println(session.getName());
				report.println(session.getMergeType().getName() + "\t" + session.getSourceView().getFullName() + "\t" + session.getTargetView().getFullName());
				ItemDifference[] diffs = session.getDifferences();
				// Summary mode: distinct difference types are collected in first-seen order, then
				// counted by reference equality. Types A, B, A give the lines "A\t2" and "B\t1".
				if (!showDifferences && !showDetailedDifferences)
				{
					java.util.Vector kinds = new java.util.Vector();
					for (int i = 0; i < diffs.Length; i++)
					{
						if (!kinds.contains(diffs[i].getDifferenceType()))
							kinds.addElement(diffs[i].getDifferenceType());
					}
					for (int k = 0; k < kinds.size(); k++)
					{
						int count = 0;
						for (int i = 0; i < diffs.Length; i++)
						{
							if (diffs[i].getDifferenceType() == kinds.elementAt(k))
								count++;
						}
						report.println(kinds.elementAt(k) + "\t" + count);
					}
				}
				// The loop runs only when at least one detail flag is set, so the summary and the
				// per-difference lines never mix.
				for (int i = 0; i < diffs.Length && (showDifferences || showDetailedDifferences); i++)
				{
					ItemDifference diff = diffs[i];
					// With showDifferences, only true differences are listed; with detail alone,
					// every difference whose action is not IGNORE is listed.
					bool listed = showDifferences ? diff.getDifferenceType().isDifference() : !MergeAction.IGNORE.Equals(diff.getAction());
					if (!listed)
						continue;
					Item left = diff.getSourceItemForCompare();
					Item right = diff.getTargetItemForCompare();
					// The target side names the item when present, and the source side otherwise.
					Item item = (right != null) ? right : left;
					report.println(SDKDisplayNames.getTypeDisplayName(item.getType()) + "\t" + item.getDisplayName() + "\t" + diff.getDifferenceType() + "\t" + diff.getAction().getName());
					// Property lines need both sides, and only properties whose display values
					// differ are written, as tab-separated name, old value and new value.
					if (showDetailedDifferences && left != null && right != null)
					{
						Property[] props = SDKDisplayNames.getCompareProperties(item.getType());
						for (int j = 0; j < props.Length; j++)
						{
							String was = props[j].getDisplayValue(left.getValue(props[j]));
							String now = props[j].getDisplayValue(right.getValue(props[j]));
							if (!String.Equals(was, now))
								report.println("\t" + props[j].getDisplayName() + "\t" + was + "\t" + now);
						}
					}
				}
				report.flush();
				report.close();
			}
			catch (java.io.IOException x)
			{
				UserInput.showError(handler, x);
			}
		}
		
		/// <summary>
		/// Commits the session under a progress meter, reports a failure through the handler and
		/// brings the session's window up to date.
		/// </summary>
		public static void commitVCMChanges(object parent, com.tormelin.viewcomparemerge.Session session, ErrorHandler handler)
		{
			// The meter runs the commit with a total of one step; an error caught in run is
			// reported here after start returns.
			OperationControl meter = createProgressMeter(parent);
			SessionCommitRunnable commit = new SessionCommitRunnable(session, meter);
			meter.start(com.elrevia.tormelin.gui.model.action.Res.getActionInfo(com.elrevia.tormelin.gui.model.action.ResIDs.VCM_SESSION_COMMIT).getDisplayText(), 1, commit);
			if (commit.m_error != null)
				UserInput.showError(handler, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(commit.m_error));
			// Runs after success and after failure alike, so the window reflects whatever the
			// commit left.
			refreshVCMEnablement(parent);
		}
		
		/// <summary>
		/// Shows a compare/merge perspective in the session's window. Asked for the unresolved
		/// differences (VCMSessionData.COMPARE_SHOW_UNRESOLVED), it selects the first one, of the
		/// selected type or, with VCMSessionData.COMPARE_SHOW_ALL_TYPES, of any type.
		/// </summary>
		public static void showViewPerspective(object obj, string perspectiveID, string options)
		{
			// Returns early unless the object leads to a window showing a MergePreview and the ID
			// is a VCM perspective.
			ViewComponent comp = getViewComponentOf(obj);
			if (comp == null || !(comp.getView() is MergePreview) || !VCMSessionData.isID(perspectiveID))
				return;
			comp.showPerspective(perspectiveID);
			// The option strings are matched as substrings of options, so several flags can be
			// combined in one string.
			if (options == null || options.IndexOf(VCMSessionData.COMPARE_SHOW_UNRESOLVED) < 0)
				return;
			bool allTypes = options.IndexOf(VCMSessionData.COMPARE_SHOW_ALL_TYPES) >= 0;
			ItemDifference[] diffs = ((MergePreview) comp.getView()).getSession().getDifferences();
			for (int i = 0; i < diffs.Length; i++)
			{
				Item item = diffs[i].getMergedItem();
				// Skips differences without a merged item, resolved ones, and, unless all types
				// are asked for, those of another type than the one selected.
				if (item == null || !diffs[i].isUnresolved() || (!allTypes && !item.getType().Equals(comp.getSelectedType())))
					continue;
				// Switches to the item's type tab and folder, selects the item and stops at the
				// first match.
				comp.selectComponentTab(item.getType());
				if (item.getParentFolder() != null)
					comp.setCurrentFolder(item.getParentFolder());
				comp.getSelectedTypeViewer().setSelectedItems(new ViewMemberList(item));
				return;
			}
		}
		
		/// <summary>
		/// Compares the session's views again in a new session of its name, scoped as it was
		/// started, and shows it in place of the session's window; a close the user cancels (keeping locks)
		/// leaves the session as it is.
		/// </summary>
		public static void restartVCMSession(com.tormelin.viewcomparemerge.Session session, TormeLinDesktop desktop, ErrorHandler handler)
		{
			// A new session is built from the old one's views, merge type, name and scope before
			// the old one is closed.
			VCMSessionData data = VCMSessionData.getData(session);
			com.tormelin.viewcomparemerge.Session restarted = new com.tormelin.viewcomparemerge.Session(session.getSourceView(), session.getTargetView(), session.getMergeType());
			restarted.setName(session.getName());
			// Options from the wizard rebuild the scope; without them the old session's scope
			// object is reused as it is.
			if (data.m_vcmOptions != null)
				data.m_vcmOptions.createScope(session.getServer(), restarted);
			else if (session.getScope() != null)
				restarted.setScope(session.getScope());
			// A non-null result from the close means the close did not go ahead, so the new
			// session is dropped and the old one stays open.
			if (VCMSessionCloseOp.closeAndCheckLocks(session, handler, true, false) != null)
				return;
			if (data.m_frame is System.Windows.Forms.Form)
				((System.Windows.Forms.Form) data.m_frame).Close();
			// The old session is passed along so that its options and file name carry over to the
			// new one.
			createVCMView(restarted, session, desktop, handler);
		}
		
		/// <summary>
		/// Opens a window on a compare/merge session: one made (and scoped) from the wizard's
		/// options for each target view, or a session given (a change package's, a rollback). A
		/// restarted session carries on with the options and file of the one it replaces. The
		/// views are compared before the window opens.
		/// </summary>
		public static void createVCMView(object obj, object anotherSession, TormeLinDesktop desktop, ErrorHandler handler)
		{
			// Any type other than VCMOptions or Session gives an empty list and no window.
			try
			{
				java.util.Vector sessions = new java.util.Vector();
				if (obj is VCMOptions)
				{
					VCMOptions options = (VCMOptions) obj;
					// One session per target view; with three targets, three windows open.
					for (int i = 0; i < options.targets.Length; i++)
					{
						com.tormelin.viewcomparemerge.Session session = new com.tormelin.viewcomparemerge.Session(options.source, options.targets[i], options.type);
						options.convertTargetToSourceScope(session);
						options.createScope(session.getServer(), session);
						VCMSessionData.getData(session).m_vcmOptions = options;
						sessions.addElement(session);
					}
				}
				else if (obj is com.tormelin.viewcomparemerge.Session)
					sessions.addElement(obj);
				for (int i = 0; i < sessions.size(); i++)
				{
					com.tormelin.viewcomparemerge.Session session = (com.tormelin.viewcomparemerge.Session) sessions.elementAt(i);
					// Options carry over only when the new session has none of its own; the file
					// name always carries over.
					if (anotherSession is com.tormelin.viewcomparemerge.Session)
					{
						VCMSessionData earlier = VCMSessionData.getData((com.tormelin.viewcomparemerge.Session) anotherSession);
						VCMSessionData data = VCMSessionData.getData(session);
						if (data.m_vcmOptions == null)
							data.m_vcmOptions = earlier.m_vcmOptions;
						data.m_filename = earlier.m_filename;
					}
					// getDifferences runs the comparison before the preview is shown.
					session.getDifferences();
					desktop.showView(session.getMergePreview());
				}
			}
			catch (System.Exception e)
			{
				UserInput.showError(handler, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e));
			}
		}
		
		/// <summary>
		/// The perspective of the project window the object belongs to: a compare/merge one for a
		/// session's window, "Content" for another; null outside a project window.
		/// </summary>
		public static string getViewPerspective(object obj)
		{
			// Forwards the window content's ID; null when no content is found.
			ViewComponent comp = getViewComponentOf(obj);
			return (comp == null) ? null : comp.getID();
		}
		
		/// <summary>
		/// The merge preview the object is, is an item of, or is shown in the window of; null
		/// outside a compare/merge session.
		/// </summary>
		public static MergePreview getVCMView(object obj)
		{
			// Tried in order: the object itself, the view of a view member, then the view of the
			// object's window.
			if (obj is MergePreview)
				return (MergePreview) obj;
			if (obj is ViewMember && ((ViewMember) obj).getView() is MergePreview)
				return (MergePreview) ((ViewMember) obj).getView();
			ViewComponent comp = getViewComponentOf(obj);
			if (comp != null && comp.getView() is MergePreview)
				return (MergePreview) comp.getView();
			return null;
		}
		
		/// <summary>
		/// After a merge action: the session's window title (which marks unsaved changes), menus
		/// and toolbar follow the session's state.
		/// </summary>
		public static void refreshVCMEnablement(object obj)
		{
			// Does nothing outside a window showing a MergePreview.
			ViewComponent comp = getViewComponentOf(obj);
			if (comp == null || !(comp.getView() is MergePreview))
				return;
			MergePreview preview = (MergePreview) comp.getView();
			object frame = VCMSessionData.getData(preview.getSession()).m_frame;
			if (frame is System.Windows.Forms.Form)
				((System.Windows.Forms.Form) frame).Text = SDKDisplayNames.getViewTitle(preview);
			// Showing the current perspective again is what updates the menus and toolbar.
			comp.showPerspective(comp.getID());
		}
		
		/// <summary>
		/// The content of the project window of a control (the active one for the desktop), or of
		/// the compare/merge session's window an item or merge preview belongs to.
		/// </summary>
		private static ViewComponent getViewComponentOf(object obj)
		{
			// Maps the object in steps: a view member to its view; a merge preview to its
			// session's window; any other View to null.
			if (obj is ViewMember)
				obj = ((ViewMember) obj).getView();
			if (obj is View)
				obj = (obj is MergePreview) ? VCMSessionData.getData(((MergePreview) obj).getSession()).m_frame : null;
			// A Form whose Tag holds a ViewComponent supplies it directly; other objects go to
			// ViewComponent.getViewComponent.
			if (obj is System.Windows.Forms.Form && ((System.Windows.Forms.Form) obj).Tag is ViewComponent)
				return (ViewComponent) ((System.Windows.Forms.Form) obj).Tag;
			return ViewComponent.getViewComponent(obj);
		}


		/// <summary>
		/// Extensions name the SDK release they were built with; they run only when its major and
		/// minor numbers are those of the SDK this client runs with.
		/// </summary>
		public static bool canRunExtensions(string sdkVersion)
		{
			// Null is refused; otherwise the major.minor strings are compared exactly. "9.0.2"
			// against a build "9.0.123" passes, "9.1" does not.
			if (sdkVersion == null)
				return false;
			return getMajorMinor(sdkVersion).Equals(getMajorMinor(com.tormelin.BuildNumber.getBuildString()));
		}

		/// <summary>
		/// "9.0.123" gives "9.0"; a version without a minor number is returned whole.
		/// </summary>
		private static string getMajorMinor(string version)
		{
			// The input is trimmed before splitting, so " 9 " gives "9".
			string[] parts = version.Trim().Split('.');
			return (parts.Length < 2) ? parts[0] : parts[0] + "." + parts[1];
		}
		
		/*
		* This method returns a single item found on the system clipboard
		*/
		public static Item getItemFromClipboard()
		{
			/* get data from clipboard*/
			TransferableObject data = RuntimeEnvironment.pasteFromClipboard();
			if (data == null)
				return null;
			object source = data.getSource();
			if (source != null && source is IViewMembers)
			{
				IViewMembers list = (IViewMembers) source;
				if (list.size() > 0)
				{
					ViewMember view = list.getAt(0);
					if (view is Item)
						return (Item) view;
				}
			}
			return null;
		}

		/// <summary>
		/// Registered by initializeEditors; it offers no embedded editor, so items are edited in a
		/// separate window.
		/// </summary>
		public class DialogEditorFactory : ItemEditorFactory
		{
			public virtual IItemEditor getEditor(ViewMember item)
			{
				return null;
			}
			
			public virtual bool editInWindow(object parent, IViewMembers list, int firstItemIndex, bool forceReadOnly)
			{
				// Converts the members and opens the editor at firstItemIndex, honouring
				// forceReadOnly; its result becomes this method's result.
				com.quavavio.tormelin.Items items = list.toQuavaVioItems();
				return APEUtils.editItems(items, firstItemIndex, forceReadOnly);
			}
			
			/// <summary>
			/// Returns false without editing.
			/// </summary>
			public virtual bool bulkEditInWindow(object component, IViewMembers list, int firstItemIndex, bool forceReadOnly)
			{
				return false;
			}

			public DialogEditorFactory()
			{
			}
		}
		/// <summary>
		/// Orders WorkRecords newest first by descending ID: IDs 4 and 9 give 9 - 4 = 5, so 9 comes
		/// first. Nulls and other types compare as equal.
		/// </summary>
		public class WorkRecordComparator : java.util.Comparator
		{
			public virtual int compare(object arg0, object arg1)
			{
				if (arg0 != null && arg1 != null && arg0 is WorkRecord && arg1 is WorkRecord)
				{
					WorkRecord wr1 = (WorkRecord) arg0;
					WorkRecord wr2 = (WorkRecord) arg1;
					return wr2.getID() - wr1.getID();
				}
				return 0;
			}

			public WorkRecordComparator()
			{
			}
        }
		/// <summary>
		/// Commit step run under the progress meter; m_error is written in run and read by
		/// commitVCMChanges after the meter finishes.
		/// </summary>
		public class SessionCommitRunnable : java.lang.Runnable
		{
			public readonly com.tormelin.viewcomparemerge.Session m_session;
			public readonly OperationControl m_meter;
			/// <summary>
			/// Stays null when the commit succeeds.
			/// </summary>
			public System.Exception m_error;

			public virtual void run()
			{
				try
				{
					m_session.commit();
					// The meter is advanced, with the session's name, only after commit returns
					// without throwing.
					m_meter.next(m_session.getName());
				}
				catch (System.Exception e)
				{
					// Kept for the caller's handler, which reports it once the meter has closed.
					m_error = e;
				}
			}

			public SessionCommitRunnable(com.tormelin.viewcomparemerge.Session session, OperationControl meter)
			{
				m_session = session;
				m_meter = meter;
			}
		}
		/// <summary>
		/// Lets OkCancelDialog accept OK only when the work-record control validates its fields.
		/// </summary>
		public class WorkRecordValidator : InputValidator
		{
			public readonly WorkRecordControl workRecordControl;
				
			public virtual bool isValidInput()
			{
				return workRecordControl.validateWorkRecord();
			}
				
			public WorkRecordValidator(WorkRecordControl control)
			{
				workRecordControl = control;
			}
		}

		private static bool m_javaSDKInstalled;
		
		public const int PROJ_CMD_LABEL_ScopeItemOnly = 0;
		
		public const int PROJ_CMD_LABEL_ScopeItemAndContents = 1;
		
		public const int PROJ_CMD_LABEL_ScopeItemTree = 2;
		
		/// <summary>
		/// False until initializeEditors first runs; it then stays true for the rest of the
		/// process.
		/// </summary>
		private static bool editorsInitialized;

	}

    /// <summary>
    /// Pie chart of group nodes, with no series or options panel and nothing that can fail
    /// validation.
    /// </summary>
    public class DistributionChartComponent : AbstractChartComponent
    {

		public DistributionChartComponent()
        {
            InitializeComponent();
		}
	

		/// <summary>
		/// Initializes the chart model by taking as parameter an array of GroupNode
		/// </summary>
		/// <param name="nodes">array of GroupNodes</param>
		public virtual void initByGroupNodes(GroupNode[] nodes)
		{
			// Hands the nodes to the chart model inherited from the base class.
			m_model.initByGroupNodes(nodes);
		}
		
		public override System.Windows.Forms.Control getSeriesComponent()
		{
			return null;
		}
		
		public override System.Windows.Forms.Control getOptionsComponent()
		{
			return null;
		}
		
		public override string getNoteText()
		{
			// The note text comes from the resource table.
			return Res.getString(ResIDs.DISTRIBUTION_CHART_NOTE);
		}
		
		public override Infragistics.UltraChart.Shared.Styles.ChartType getChartType()
		{
			return Infragistics.UltraChart.Shared.Styles.ChartType.PieChart;
		}
		
		public override bool validateInput()
		{
			return true;
		}

        /// <summary>
        /// Sets the control's name and a default size of 300x200.
        /// </summary>
        private void InitializeComponent()
        {
			this.Name = "DistributionChartComponent";
			this.Size = new System.Drawing.Size(300, 200);
        }		
    }
}
