using System;
using JFileWrapper = java.io.File;
using JThrowableWrapper = java.lang.Throwable;

using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Base context for one long-running operation. It holds the operation's statistics, logger and
	/// error handler, and it pauses the operation around every modal interaction so the shown state
	/// reflects the wait for the user.
	/// </summary>
	public abstract class OperationLoggingContext
	{
		/// <summary>
		/// Called by runOperation only when the state is still NOT_STARTED, so subclasses are
		/// registered once, on the first run and not on each resume after a dialog.
		/// </summary>
		public abstract void  registerForServerCommands();
		
		/// <summary>
		/// Called by stopOperation after the state is set to STOPPED. Nothing here guards against a
		/// second call, so implementations should tolerate being unregistered twice.
		/// </summary>
		public abstract void  unregisterForServerCommands();

		/// <summary>
		/// Neither argument is checked. A null statistics object makes every state method throw,
		/// and a null logger makes logOperation throw.
		/// </summary>
		public OperationLoggingContext(IOperationStatistics statistics, ILogger logger)
		{
			__statistics = statistics;
			__logger = logger;
		}
		
		public virtual IOperationStatistics getOperationStatistics()
		{
			return __statistics;
		}
		
		//--------------------------------------------------------------------
		// Behavior pertaining to the logger

		public virtual ILogger getLogger()
		{
			return __logger;
		}
		
		/// <summary>
		/// The handler may be null. The yes/no, yes/no/cancel, yes-to-all and OK/Cancel prompts
		/// then skip the dialog and return a fixed answer without pausing.
		/// </summary>
		public virtual void  setErrorHandler(ErrorHandler handler)
		{
			__handler = handler;
		}
		
		public virtual ErrorHandler getErrorHandler()
		{
			return __handler;
		}
		
		// Behavior pertaining to the logger
		//--------------------------------------------------------------------

		//
		// Behavior pertaining to the run condition of the action runner thread
		//

		/// <summary>Sets the run level to "running"</summary>
		public virtual void  runOperation()
		{
			// Notify the server commands that we started.
			if (__statistics.getOperationState() == OperationState.NOT_STARTED)
				this.registerForServerCommands();

			// Set the new level of activity.
			__statistics.setOperationState(OperationState.RUNNING);
		}

		/// <summary>Sets the run level to "paused"</summary>
		public virtual void  pauseOperation()
		{
			__statistics.setOperationState(OperationState.PAUSED);
		}

		/// <summary>Sets the run level to "stopped"</summary>
		public virtual void  stopOperation()
		{
			__statistics.setOperationState(OperationState.STOPPED);
			// Unregistering follows the state change, so listeners see STOPPED before server
			// command notifications end.
			this.unregisterForServerCommands();
		}

		/// <returns>True if the run level is "running"</returns>
		public virtual bool isOperationRunning()
		{
			// PAUSED and STOPPED both count as not running. Use isOperationPaused to tell a user
			// wait apart from an end.
			return (__statistics.getOperationState() == OperationState.RUNNING);
		}

		/// <returns>True if the run level is "paused"</returns>
		public virtual bool isOperationPaused()
		{
			return (__statistics.getOperationState() == OperationState.PAUSED);
		}

		// Behavior pertaining to the running condition of the action runner thread.
		//


		public virtual void  addServerCommand(com.tormelin.events.ServerCommandEvent e)
		{
			// Server command events are kept in the statistics, so they travel with it into
			// logOperation.
			__statistics.addServerCommand(e);
		}
		
		/// <summary>
		/// The current statistics go with every entry, so the log records the state and server
		/// commands as they are at the time of the call.
		/// </summary>
		public virtual void  logOperation(String caller, String operationName)
		{
			__logger.logOperation(caller, operationName, __statistics);
		}
		
		/// <summary>
		/// Every prompt method here follows the same pattern: pause, show, run. Because
		/// runOperation sets RUNNING unconditionally, a stopped operation becomes running again
		/// after any prompt it shows. Apart from the diff methods, nothing restores the state if
		/// the dialog throws, so the operation then stays PAUSED.
		/// </summary>
		public virtual void  showError(JThrowableWrapper t)
		{
			//
			// Notify the listeners that we're paused.
			//
			this.pauseOperation();

			UserInput.showError(__handler, t);

			//
			// Notify the listeners that we're running
			//
			this.runOperation();
		}
		
		public virtual void  showError(String msg)
		{
			//
			// Notify the listeners that we're paused.
			//
			this.pauseOperation();

			UserInput.showError(__handler, msg);

			//
			// Notify the listeners that we're running
			//
			this.runOperation();
		}
		
		public virtual void  showWarning(String msg)
		{
			//
			// Notify the listeners that we're paused.
			//
			this.pauseOperation();

			UserInput.showWarning(__handler, msg);

			//
			// Notify the listeners that we're running
			//
			this.runOperation();
		}
		
		//
		// Try to show message as an information dialog box
		//
		public virtual void  showInformation(String msg)
		{
			//
			// Notify the listeners that we're paused.
			//
			this.pauseOperation();

			UserInput.showInformation(__handler, msg);

			//
			// Notify the listeners that we're running
			//
			this.runOperation();
		}
		
		public virtual void  showInformation(ErrorHandler alternateHandler, String title, String msg)
		{
			//
			// Notify the listeners that we're paused.
			//
			this.pauseOperation();

			// The values 0, 0, 2 are passed to handleMessage as they stand. There is no options
			// array, so only the title and message vary between calls.
			alternateHandler.handleMessage(title, msg, null, 0, 0, 2);

			//
			// Notify the listeners that we're running
			//
			this.runOperation();
		}
		
		
		public virtual void  showError(ErrorHandler alternateHandler, JThrowableWrapper t)
		{
			//
			// Notify the listeners that we're paused.
			//
			this.pauseOperation();

			UserInput.showError(alternateHandler, t);

			//
			// Notify the listeners that we're running
			//
			this.runOperation();
		}
		
		/// <summary>
		/// Unlike the other showError overloads, this one returns the user's choice. The state goes
		/// back to running before the choice is returned.
		/// </summary>
		public virtual ErrorHandlerOption ignoreError(ErrorHandler alternateHandler, JThrowableWrapper err, bool isLast)
		{
			//
			// Notify the listeners that we're paused.
			//
			this.pauseOperation();

			ErrorHandlerOption result = UserInput.ignoreError(alternateHandler, err, isLast);

			//
			// Notify the listeners that we're running
			//
			this.runOperation();
		
			return result;
		}
		
		public virtual bool continueError(JThrowableWrapper err, bool isLast)
		{
			//
			// Notify the listeners that we're paused.
			//
			this.pauseOperation();

			bool result = UserInput.continueError(__handler, err, isLast);

			//
			// Notify the listeners that we're running
			//
			this.runOperation();
		
			return result;
		}
		
		public virtual bool continueError(ErrorHandler alternateHandler, JThrowableWrapper err, bool isLast)
		{
			//
			// Notify the listeners that we're paused.
			//
			this.pauseOperation();

			bool result = UserInput.continueError(alternateHandler, err, isLast);

			//
			// Notify the listeners that we're running
			//
			this.runOperation();
		
			return result;
		}
		
		public virtual void  showInformation(ErrorHandler alternateHandler, String msg)
		{
			//
			// Notify the listeners that we're paused.
			//
			this.pauseOperation();

			UserInput.showInformation(alternateHandler, msg);

			//
			// Notify the listeners that we're running
			//
			this.runOperation();
		}
		
		/// <summary>
		/// Control messages are treated like dialogs, so the operation counts as paused while the
		/// control appends the entry.
		/// </summary>
		public virtual void  warn(OperationControl control, String key, String msg, String exception)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Append to the control.
			control.warn(key, msg, exception);
			
			// Notify the listeners that we're running
			this.runOperation();
		}
		
		public virtual void  reportNotDone(OperationControl control, String msg)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Append to the control.
			control.reportNotDone(msg);
			
			// Notify the listeners that we're running
			this.runOperation();
		}
		
		public virtual bool yesNoMessage(String msg, bool yesOnOK, int messageType)
		{
			// With no handler the answer is always false, even when yesOnOK asks for Yes as the
			// default.
			if (__handler != null)
			{
				// Notify the listeners that we're paused.
				this.pauseOperation();
				
				// Show the dialog.
				bool yesPressed_1 = ErrorHandlerOption.YES.Equals(__handler.handleMessage
					(null,
					msg,
					new ErrorHandlerOption[]{ErrorHandlerOption.YES, ErrorHandlerOption.NO}, 
					yesOnOK?0:1, 1,
					messageType)
				);
				
				// Notify the listeners that we're running
				this.runOperation();
		
				// Only a YES result gives true. NO, a closed dialog or any other object gives
				// false.
				return yesPressed_1;
			}
			return false;
		}
		
		public virtual object yesNoCancelMessage(String msg, int messageType)
		{
			// With no handler the answer is CANCEL, the most cautious of the three options.
			if (__handler != null)
			{
				// Notify the listeners that we're paused.
				this.pauseOperation();
				
				// Show the dialog.
				Object result = __handler.handleMessage(null, msg,
					new ErrorHandlerOption[]
						{
							ErrorHandlerOption.YES, 
							ErrorHandlerOption.NO,
							ErrorHandlerOption.CANCEL
						}, 
                                0, // Default option: Yes
                                2, // Cancel option: Cancel
                                messageType
					);
				
				// Notify the listeners that we're running
				this.runOperation();
		
				// The raw handler result is returned without conversion, so callers compare it
				// against ErrorHandlerOption values.
				return result;
			}
			return ErrorHandlerOption.CANCEL;
		}
		
		public virtual object showYesToAllYesNoMessage(String msg, int messageType)
		{
			// The option order is YES_ALL, YES, NO, so the index 1 default means YES and the
			// cancel index 2 means NO.
			if (__handler != null)
			{
				// Notify the listeners that we're paused.
				this.pauseOperation();
				
				// Show the dialog.
				Object result = __handler.handleMessage(null, msg,
					new ErrorHandlerOption[]
						{
							ErrorHandlerOption.YES_ALL, 
							ErrorHandlerOption.YES, 
							ErrorHandlerOption.NO
						}, 
					1, // Default option: Yes
					2, // Cancel option: NO
					messageType
				);
				
				// Notify the listeners that we're running
				this.runOperation();
		
				return result;
			}
			// With no handler the answer is NO, which matches what cancelling the dialog gives.
			return ErrorHandlerOption.NO;
		}
		
		//
		// Try to show message as an Ok/Cancel confirmation message
		//
		public virtual bool okCancelWarn(String msg)
		{
			// With no handler the answer is false, treated as Cancel, and the operation state is
			// not touched.
			if (__handler != null)
			{
				// Notify the listeners that we're paused.
				this.pauseOperation();
				
				bool result = UserInput.okCancelWarn(__handler, msg);
				
				// Notify the listeners that we're running
				this.runOperation();
		
				return result;
			}
			return false;
		}
		
		public virtual void  showClose(Object component, Object parent, String title)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.	
			DialogUtils.showClose(component, parent, title);
			
			// Notify the listeners that we're running.
			this.runOperation();		
		}
		
		public virtual void  showOK(Object component, Object parent, String title)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.	
			DialogUtils.showOK(component, parent, title);
			
			// Notify the listeners that we're running.
			this.runOperation();		
		}
		
		public virtual bool showOKCancel(Object component, Object parent, String title, InputValidator validator)
		{
			// Delegates with no OK enabler and no custom OK text. All three overloads end in the
			// one that pauses, so a single pause and run pair happens per call.
			return this.showOKCancel(component, null, parent, title, validator);
		}
		
		public virtual bool showOKCancel(Object component, OkEnabler enabler, Object parent, String title, InputValidator validator)
		{
			return this.showOKCancel(component, enabler, parent, title, validator, null);
		}
		
		public virtual bool showOKCancel(Object component, OkEnabler enabler, Object parent, String title, InputValidator validator, ActionInfo okText)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			bool result = DialogUtils.showOKCancel(component, enabler, parent, title, validator, okText);
			
			// Notify the listeners that we're running.
			this.runOperation();
		
			return result;
		}
		
		//
		// This pack call is required because the project properties dialogs are built on a Visual Basic dialog design and they need
		// the pack call to get the fields to lay out correctly.
		//
		public virtual bool showOKCancelWithPack(Object component, OkEnabler enabler, Object parent, String title, InputValidator validator, ActionInfo okText)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			bool result = DialogUtils.showOKCancelWithPack(component, enabler, parent, title, validator, okText);
			
			// Notify the listeners that we're running.
			this.runOperation();
		
			return result;
		}
		
		public virtual View showNewProjectWizard(Object parent, ServerInfoCollection list)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			View result = DialogUtils.showNewProjectWizard(parent, list);
			
			// Notify the listeners that we're running.
			this.runOperation();
		
			return result;
		}

		public virtual View showOpenProjectWizard(Object parent, ServerInfoCollection list)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			View result = DialogUtils.showOpenProjectWizard(parent, list);
			
			// Notify the listeners that we're running.
			this.runOperation();
		
			return result;
		}
		
		public virtual Folder showMoveItemWizard(Object parent, View view)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			Folder destFolder = DialogUtils.showMoveItemWizard(parent, view);
			
			// Notify the listeners that we're running.
			this.runOperation();
		
			return destFolder;
		}
		
		public virtual Folder showShareItemWizard(Object parent, View view)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			Folder destFolder = DialogUtils.showShareItemWizard(parent, view);
			
			// Notify the listeners that we're running.
			this.runOperation();
		
			return destFolder;
		}
		
		public virtual bool showVCMWizard(Object parent, View currentView, VCMOptions options)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			bool result = DialogUtils.showVCMWizard(parent, currentView, options);
			
			// Notify the listeners that we're running.
			this.runOperation();
		
			return result;
		}
		
		public virtual bool showVCMCommitDialog(Object parent, com.tormelin.viewcomparemerge.Session session)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			bool result = DialogUtils.showVCMCommitDialog(parent, session);
			
			// Notify the listeners that we're running.
			this.runOperation();
		
			return result;
		}
		
		public virtual View showNewViewWizard(Object parent, View view)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			View result = DialogUtils.showNewViewWizard(parent, view);
			
			// Notify the listeners that we're running.
			this.runOperation();
		
			return result;
		}
		
		public virtual JFileWrapper showOpenShortcutFileChooser(Object parent)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			JFileWrapper result = DialogUtils.showOpenShortcutFileChooser(parent);
			
			// Notify the listeners that we're running.
			this.runOperation();
		
			return result;
		}
		
		public virtual JFileWrapper showSaveShortcutFileChooser(String defaultFile, Object parent)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			JFileWrapper result = DialogUtils.showSaveShortcutFileChooser(defaultFile, parent);
			
			// Notify the listeners that we're running.
			this.runOperation();
		
			return result;
		}
		
		public virtual void  showAccessRightsViewer(Object parent, Object sdkObject, Server server)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			AccessRightsActionUtils.showAccessRightsViewer(parent, sdkObject, server);
			
			// Notify the listeners that we're running.
			this.runOperation();
		}
		
		public virtual void  showEditFiltersDialog(Object parent)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			DialogUtils.showEditFiltersDialog(parent);
			
			// Notify the listeners that we're running.
			this.runOperation();
		}
		
		public virtual void  showEditQueriesDialog(Object parent)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			DialogUtils.showEditQueriesDialog(parent);
			
			// Notify the listeners that we're running.
			this.runOperation();
		}
		
		public virtual void  editItems(Object parent, IViewMembers list, int firstItemIndex, bool singleSelect, bool forceReadOnly)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			ItemEditorManager.editItems(parent, list, firstItemIndex, singleSelect, forceReadOnly, false, false);
			
			// Notify the listeners that we're running.
			this.runOperation();
		}
		
		public virtual void  bulkEditItems(Object parent, IViewMembers list, int firstItemIndex, bool singleSelect, bool forceReadOnly)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			ItemEditorManager.bulkEditItems(parent, list, firstItemIndex, singleSelect, forceReadOnly, false, false);
			
			// Notify the listeners that we're running.
			this.runOperation();
		}
		
		public virtual void diffLocal(Object parent, ErrorHandler handler, JFileWrapper source, String sourceTitle, bool deleteSource, JFileWrapper target, String targetTitle, bool deleteTarget)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// The diff methods restore RUNNING in a finally block, so a failed comparison still
			// resumes the operation. The other dialog methods here have no such guard.
			try
			{
				// Show the dialog.
				FileDiffUtils.diffLocal(parent, handler, source, sourceTitle, deleteSource,  target, targetTitle, deleteTarget);
			}
			finally
			{
				// Notify the listeners that we're running.
				this.runOperation();
			}
		}
		
		public virtual void diffLocalRemote(Object parent, ErrorHandler handler, JFileWrapper source, com.tormelin.File remote, bool convertEOL)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			try
			{
				// Show the dialog.
				FileDiffUtils.diffLocalRemote(parent, handler, source, remote, convertEOL);
			}
			finally
			{
				// Notify the listeners that we're running.
				this.runOperation();
			}
		}
		
		public virtual void diffRemote(Object parent, ErrorHandler handler, com.tormelin.File source, com.tormelin.File remote, bool convertEOL)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			try
			{
				// Show the dialog.
				FileDiffUtils.diffRemote(parent, handler, source, remote, convertEOL);
			}
			finally
			{
				// Notify the listeners that we're running.
				this.runOperation();
			}
		}
		
		public virtual bool showNewFolderWizard(NewFolderWizard wizard)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			bool result = wizard.showWizard();
			
			// Notify the listeners that we're running.
			this.runOperation();
		
			return result;
		}
		
		//Charting
		
		public virtual void showChart(AbstractChartComponent comp)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the chart.
			comp.showChart();
			
			// Notify the listeners that we're running.
			this.runOperation();			
		}
		
		public virtual void  showComparePropsDialog(Object parent, ViewMember left, ViewMember right)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			DialogUtils.showComparePropsDialog(parent, left, right);
			
			// Notify the listeners that we're running.
			this.runOperation();
		}

		/// <summary>
        /// Pop up add/edit work record dialog.
        /// </summary>
        /// <param name="parent">Parent of the dialog</param>
        /// <param name="task">Task of the same view as record</param>
		/// <param name="record">Work record to add</param>
        public virtual bool addWorkRecord(Object parent, Task task, WorkRecord record)
        {
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the dialog.
			bool result = DialogUtils.addWorkRecord(parent, task, record, true);
			
			// Notify the listeners that we're running.
			this.runOperation();

			return result;
        }

        /// <summary>
        /// The authenticator pauses this context only while it is actually asking for credentials.
        /// Creating it here does not pause anything.
        /// </summary>
        public virtual PasswordAuthenticator getPasswordAuthenticator(Object parent)
        {

			// The parent argument goes to the base constructor as is.
			return new PausingAuthenticator(this, parent);

        }

        public virtual PasswordChooser getPasswordChooser(Object parent)
        {

			return new PausingPasswordChooser(this, parent);

        }

		public virtual void showPersonalOptions(Object parent, ErrorHandler handler)
		{
			// Notify the listeners that we're paused.
			this.pauseOperation();
			
			// Show the Personal Options dialog.
			DialogUtils.showPersonalOptions(parent, handler);
			
			// Notify the listeners that we're running.
			this.runOperation();
		}
		
		/// <summary>
		/// Authenticator tied to its context, so a password prompt raised during the operation
		/// pauses it the same way the other dialogs do.
		/// </summary>
		public class PausingAuthenticator : TormeLinAuthenticator
		{
			public override PasswordAuthentication getPasswordAuthentication(PasswordAuthenticatorContext context)
			{
				outerThis.pauseOperation();
				// If the base prompt throws, runOperation is skipped and the context stays PAUSED.
				PasswordAuthentication result = base.getPasswordAuthentication(context);
				
				outerThis.runOperation();
				return result;
			}
			
			public PausingAuthenticator(OperationLoggingContext enclosingInstance, Object parent)
				: base(parent)
			{
				this.outerThis = enclosingInstance;
			}

			private OperationLoggingContext outerThis;
		}
		
		/// <summary>
		/// Password chooser tied to its context. The prompt for the account password pauses the
		/// operation and then resumes it.
		/// </summary>
		public class PausingPasswordChooser : TormeLinPasswordChooser
		{
			public override String getPassword(User account)
			{
				outerThis.pauseOperation();
				// If the base prompt throws, runOperation is skipped and the context stays PAUSED.
				String result = base.getPassword(account);
				
				outerThis.runOperation();
				return result;
			}
			
			public PausingPasswordChooser(OperationLoggingContext enclosingInstance, Object parent)
				: base(parent)
			{
				this.outerThis = enclosingInstance;
			}
			
			private OperationLoggingContext outerThis;
		}
		
		private IOperationStatistics __statistics;
		private ILogger __logger;
		private ErrorHandler __handler;
	}
}
