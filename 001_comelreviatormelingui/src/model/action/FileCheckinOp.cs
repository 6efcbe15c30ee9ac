/*
 * Runs a check-in of the selected files as a GUI operation. performItemsAction fires the pre-hook
 * and calls actionStarted, which shows a dialog or builds a default CheckinContext. It then runs
 * doItemAction on a progress meter through CheckinRunnable. doItemAction creates a CheckinManager
 * from the first selected file's view and registers this object as its listener. It copies the
 * context into CheckinOptions, drops CURRENT files unless check-in is forced, and then calls
 * checkin and commit. The startFile and notifyProgress callbacks gather reasons, handle errors and
 * cancellation, and sort files into succeeded, failed and skipped lists, which actionEnded and the
 * post-hook consume. m_checkinContext is set in actionStarted and cleared at the end of
 * actionEnded.
 */
using System;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.view;
using com.tormelin;
using com.tormelin.events;
using com.tormelin.util;
using System.IO;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action {
/// <summary>
/// Serves both as the menu operation and as the CheckinListener of the manager it creates, so the
/// per-file callbacks write into the same result lists that doItemAction later passes to
/// actionEnded and the post-hook.
/// </summary>
public class FileCheckinOp : MultiItemsOperation, CheckinListener {
    
    /// <summary>
    /// Compared with the change package name so that a blank name leaves the manager's own name
    /// unchanged.
    /// </summary>
    private const string EMPTY_STRING = "";
    
    /// <summary>
    /// Prompting is on and the lock type is UNCHANGED; in the dialog branch of actionStarted that
    /// value is replaced by the default check-in lock.
    /// </summary>
    public FileCheckinOp() {
        this.m_checkinContext = null;
        this.m_prompt = true;
        this.m_lockType = com.tormelin.ViewMember.LockType.UNCHANGED.getID();
        this.m_control = null;
        this.m_olManager = OperationListenerManager.getManager();
        this.m_reasonContext = null;
        this.m_currentItems = new com.elrevia.tormelin.gui.model.ViewMemberList();
    }
    
    /// <summary>
    /// Every constructor first applies the same defaults and then overrides some of them. Here the
    /// caller's prompt flag and lock ID win; in the no-dialog branch of actionStarted this raw
    /// m_lockType, not the resolved default, goes into DefaultCheckinContext.
    /// </summary>
    public FileCheckinOp(bool prompt, int lockType) {
        this.m_checkinContext = null;
        this.m_prompt = true;
        this.m_lockType = com.tormelin.ViewMember.LockType.UNCHANGED.getID();
        this.m_control = null;
        this.m_olManager = OperationListenerManager.getManager();
        this.m_reasonContext = null;
        this.m_currentItems = new com.elrevia.tormelin.gui.model.ViewMemberList();
        this.m_prompt = prompt;
        this.m_lockType = lockType;
    }
    
    /// <summary>
    /// With a supplied context and prompting off, actionStarted skips the whole dialog block, even
    /// when the project requires comments or process rules, and uses this context as it is.
    /// </summary>
    public FileCheckinOp(CheckinContext context) {
        this.m_checkinContext = null;
        this.m_prompt = true;
        this.m_lockType = com.tormelin.ViewMember.LockType.UNCHANGED.getID();
        this.m_control = null;
        this.m_olManager = OperationListenerManager.getManager();
        this.m_reasonContext = null;
        this.m_currentItems = new com.elrevia.tormelin.gui.model.ViewMemberList();
        this.m_prompt = false;
        this.m_checkinContext = context;
    }
    
    /// <summary>
    /// A supplied reason context is used by startFile and performSingleItemAction instead of a new
    /// TormeLinReasonContext; actionEnded sets it to null, so a later run on the same object
    /// creates the default one.
    /// </summary>
    public FileCheckinOp(CheckinContext context, ReasonContext reasonContext) {
        this.m_checkinContext = null;
        this.m_prompt = true;
        this.m_lockType = com.tormelin.ViewMember.LockType.UNCHANGED.getID();
        this.m_control = null;
        this.m_olManager = OperationListenerManager.getManager();
        this.m_reasonContext = null;
        this.m_currentItems = new com.elrevia.tormelin.gui.model.ViewMemberList();
        this.m_prompt = false;
        this.m_checkinContext = context;
        this.m_reasonContext = reasonContext;
    }
    
    /// <summary>
    /// The listener is removed before m_manager is cleared, so a released operation gets no further
    /// callbacks from that manager.
    /// </summary>
    public override void cleanup() {
        base.cleanup();
        this.m_checkinContext = null;
        this.m_reasonContext = null;
        this.m_currentItems.clear();
        this.m_control = null;
        if ((this.m_manager != null)) {
            this.m_manager.removeCheckinListener(this);
            this.m_manager = null;
        }
        this.m_options = null;
    }
    
    public override String getID() {
        return "tormelin.file.checkin";
    }
    
    /// <summary>
    /// Null disables the skipped-files message that doItemAction would otherwise build from the
    /// manager's skipped count.
    /// </summary>
    public override String getSkippedMessage() {
        return null;
    }
    
    public override String getOperationDisplayName() {
        return com.elrevia.tormelin.gui.model.action.Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.CHECK_IN_OPERATION_NAME);
    }
    
    public override String getItemDisplayName(com.tormelin.ViewMember item) {
        // The cast expects a File; isItemEnabled only enables Files, and the listener passes the
        // manager's current file.
        return ((com.tormelin.File)(item)).getName();
    }
    
    public override bool isEnabledForROView() {
        return false;
    }
    
    /// <summary>
    /// Files qualify, new ones too (they are added); files shown in a merge preview do not.
    /// </summary>
    public override bool isItemEnabled(com.tormelin.ViewMember item) {
        return (item is com.tormelin.File) && !(item.getView() is com.tormelin.viewcomparemerge.MergePreview);
    }
    
    /// <summary>
    /// Returning true sends performItemsAction down the progress-meter branch unless a subclass
    /// overrides this.
    /// </summary>
    public override bool useProgressDialog() {
        return true;
    }
    
    /// <summary>
    /// Returns false to abort when the selection is empty, when the dialog is cancelled, or when
    /// the user declines the locked-process-item warning. All project and view settings come from
    /// the first selected item and are applied to the whole selection.
    /// </summary>
    public override bool actionStarted(ItemContainer c, ErrorHandler h) {
        try {
            com.elrevia.tormelin.gui.model.IViewMembers selected = c.getSelectedItems();
            if ((selected.size() > 0)) {
                // The check-in settings are built here only when prompting is on or no context was
                // supplied.
                if ((this.m_prompt || (this.m_checkinContext == null))) {
                    // Prompt the user to do check-in
                    int defaultLock = com.elrevia.tormelin.gui.model.action.FileUtils.getDefaultCheckinLock();
                    com.tormelin.ViewMember item = selected.getAt(0);
                    com.tormelin.Project proj = item.getView().getProject();
                    // Refresh project properites from server.
                    // Project info could have been changed by another user that needs
                    // to be reflected in UI.
                    proj.refresh();
                    // Get the unlocked files readonly option for the project.
                    bool markUnlockedFilesReadOnly = false;
                    // Any failure to read the option is ignored and leaves the flag false.
                    try {
                        markUnlockedFilesReadOnly = com.elrevia.tormelin.gui.model.action.FileUtils.getMarkUnlockedFilesReadOnly(proj);
                    }
                    catch (System.Exception) {
                    }
                    // Example: when m_lockType equals the UNCHANGED ID, lockType becomes
                    // defaultLock; any other ID is kept.
                    int lockType = this.m_lockType;
                    if ((lockType == com.tormelin.ViewMember.LockType.UNCHANGED.getID())) {
                        // Unchanged means use default
                        lockType = defaultLock;
                    }
                    bool processRules = com.elrevia.tormelin.gui.model.ProcessItem.requiresProcessRules(proj);
                    bool comment = com.elrevia.tormelin.gui.model.action.FileUtils.requiresCheckinComment(proj);
                    com.tormelin.Item procItem = com.elrevia.tormelin.gui.model.ProcessItem.getProcessItem(item.getView());
                    // The dialog also appears without prompting when the project needs process
                    // rules or a comment; for example, new FileCheckinOp(false, id) on such a
                    // project still shows the pane.
                    if ((this.m_prompt || (processRules || comment))) {
                        com.tormelin.View view = item.getView();
                        CheckinFileComponent pane = new CheckinFileComponent(view);
                        pane.setProcessItem(procItem);
                        pane.setItems(selected);
                        pane.enableEOLOptions(com.elrevia.tormelin.gui.model.action.FileUtils.eolOptionsApplicable(selected));
                        pane.setUpdateStatus(true);
                        pane.setLockStatus(lockType);
                        pane.setProcessRules(processRules);
                        pane.setRequiresComment(comment);
                        // The pane becomes the context before it is shown, so it stays in
                        // m_checkinContext even if the user cancels and false is returned.
                        this.m_checkinContext = pane;
                        if ((!this.m_context.showOKCancel(pane, c, this.getOperationDisplayName(), pane))) {
                            return false;
                        }
                    }
                    else {
                        // Without a dialog the defaults apply: an empty reason, no force, and the
                        // view's process item linked when there is one.
                        int currentLock = this.m_lockType;
                        this.m_checkinContext = new DefaultCheckinContext(this, currentLock, procItem, markUnlockedFilesReadOnly);
                    }
                }
                // DefaultCheckinContext always reports false for marking fixed, so only a dialog
                // pane or a supplied context can reach this warning.
                if ((this.m_checkinContext.getMarkProcessItemFixed() && com.elrevia.tormelin.gui.model.ProcessItem.isLockedByAnotherUser(this.m_checkinContext.getProcessItem()))) {
                    String msg = com.elrevia.tormelin.gui.model.action.Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.ACTIVE_PROCESS_ITEM_LOCKKED_WARNING);
                    if ((!com.elrevia.tormelin.gui.model.UserInput.okCancelWarn(h, msg))) {
                        return false;
                    }
                }
            }
            else {
                return false;
            }
        }
        catch (java.io.IOException ioe) {
            // Wraps the checked IO exception so that it leaves this override as a NestedException.
            throw new NestedException(ioe);
        }
        return true;
    }
    
    public override void actionEnded(ItemContainer c, PostItemsOpEvent @event, ErrorHandler h) {
        // Cleared so that the next run does not reuse this reason context.
        this.m_reasonContext = null;
        com.elrevia.tormelin.gui.model.IViewMembers success = @event.getSuccess();
        com.elrevia.tormelin.gui.model.ViewMemberList successEx = new com.elrevia.tormelin.gui.model.ViewMemberList();
        successEx.addAll(success);
        // Adds the files that performSingleItemAction found CURRENT and unforced, so their
        // properties refresh even though they did not produce a new revision.
        successEx.addAll(this.m_currentItems);
        c.refreshProperties(successEx);
        // The History tab reads the new revisions again.
        ViewComponent vc = TormeLinDesktopContext.getDesktop().getActiveViewComponent();
        // There may be no active view component, in which case the History refresh is skipped.
        if (vc != null)
            vc.refreshDetailsPane("History");
        // Update the active process item
        if (((this.m_checkinContext.getProcessItem() != null) && (this.m_checkinContext.getProcessItem() is com.tormelin.Task)) && (success.size() > 0)) {
            com.tormelin.Task task = ((com.tormelin.Task)(this.m_checkinContext.getProcessItem()));
            if (task.isDirty()) {
                task.update();
            }
        }
        // When the item was marked fixed, the view's process item is dropped if it is no longer
        // valid and the container is told with true; otherwise a linked process item is signalled
        // with false.
        if (this.m_checkinContext.getMarkProcessItemFixed()) {
            if (success.size() > 0) {
                com.elrevia.tormelin.gui.model.ProcessItem.clearProcessItemIfNotValid(success.getAt(0).getView());
            }
            if ((c is IViewContext)) {
                ((IViewContext)(c)).notifyProcessItemChanged(true);
            }
        }
        else {
            if (((this.m_checkinContext.getProcessItem() != null) && (c is IViewContext))) {
                ((IViewContext)(c)).notifyProcessItemChanged(false);
            }
        }
        // The item editor opens only when a file succeeded, the context asks for it, and a process
        // item exists.
        if ((((success.size() > 0) && this.m_checkinContext.getShowEditor()) && (this.m_checkinContext.getProcessItem() != null))) {
            com.elrevia.tormelin.gui.model.ItemEditorManager.editItem(c, this.m_checkinContext.getProcessItem());
        }
        // Clearing the context makes the next actionStarted build or prompt for a new one, since
        // it tests for null.
        this.m_checkinContext = null;
    }
    
    public override void performItemsAction(ItemContainer container, ErrorHandler h) {
        com.elrevia.tormelin.gui.model.IViewMembers selected = container.getSelectedItems();
        int maxSelection = this.getMaxSelection();
        // An oversized selection returns silently, without firing the pre-hook or the post-hook.
        if (((maxSelection > -1) && (selected.size() > maxSelection))) {
            return;
        }
        // ! PreHook
        // !
        this.m_olManager.preHookItems(new PreItemsOpEvent(container, selected, this));
        // ! ActionStarted
        if ((!this.actionStarted(container, h))) {
            // When actionStarted aborts, the post-hook still fires, with no successes or failures
            // and the whole selection reported as skipped.
            com.elrevia.tormelin.gui.model.ViewMemberList empty = new com.elrevia.tormelin.gui.model.ViewMemberList();
            // ! If there is an error preventing selection.  Do a post hook and return.
            // ! PostHook.
            PostItemsOpEvent pEvent = new PostItemsOpEvent(container, empty, empty, selected, this);
            this.m_olManager.postHookItems(pEvent);
            return;
        }
        if (this.useProgressDialog()) {
            // CheckinRunnable runs doItemAction with this meter and afterwards calls done and sets
            // m_progress to null.
            this.m_progress = com.elrevia.tormelin.gui.DialogUtils.createProgressMeter(container);
            OperationControl control = this.m_progress;
            java.lang.Runnable doit = new CheckinRunnable(this, control, container, h);
            this.m_progress.setSubTitle(this.getOperationDisplayName());
            // The meter's total is the number of selected items; the listener callbacks later
            // report phase-based units instead.
            this.m_progress.start(this.getOperationDisplayName(), selected.size(), doit);
        }
        else {
            this.doItemAction(null, container, h, h);
        }
    }
    
    public override void doItemAction(OperationControl progress, ItemContainer container, ErrorHandler progressHandler, ErrorHandler defaultHandler) {
        // Update some things
        try {
            // A failure to save the client options is ignored, and the check-in goes ahead.
            com.tormelin.TormeLinClientOptions.getDefault().save();
        }
        catch (java.io.IOException) {
        }
        // Fresh lists for each run; only notifyProgress fills them, and actionEnded and the
        // post-hook read them.
        this.m_succeded = new com.elrevia.tormelin.gui.model.ViewMemberList();
        this.m_failed = new com.elrevia.tormelin.gui.model.ViewMemberList();
        this.m_skipped = new com.elrevia.tormelin.gui.model.ViewMemberList();
        com.elrevia.tormelin.gui.model.IViewMembers selected = container.getSelectedItems();
        this.m_control = progress;
        this.m_defaultHandler = defaultHandler;
        this.m_itemContainer = container;
        // !
        // ! Setup the check-in manager.
        // !
        if ((this.m_manager != null)) {
            this.m_manager.removeCheckinListener(this);
            this.m_manager = null;
        }
        if ((selected.size() > 0)) {
            this.m_manager = selected.getAt(0).getView().createCheckinManager();
            this.m_manager.addCheckinListener(this);
            // The options start from the client defaults and fall back to the view's settings if
            // that fails.
            try {
                this.m_options = new com.tormelin.CheckinOptions(com.tormelin.TormeLinClientOptions.getDefault());
            }
            catch (System.Exception) {
                this.m_options = new com.tormelin.CheckinOptions(selected.getAt(0).getView());
            }
            // transferContext must run before setOptions so that the manager receives options that
            // already hold the context's values.
            this.transferContext();
            this.m_manager.setOptions(this.m_options);
        }
        if ((progress != null)) {
            progress.waitForVisible();
        }
        try {
            com.tormelin.ViewMemberCollection items = selected.toElreviaItems();
            // The collection is turned into a File array, so every selected member must be a File.
            com.tormelin.File[] byServer = ((com.tormelin.File[])(((com.tormelin.TormeLinCollection)(items)).toArray(new com.tormelin.File[0])));
            if (((this.m_checkinContext != null) && (this.m_checkinContext.getChangePackageName() != null) && (!this.m_checkinContext.getChangePackageName().Equals(EMPTY_STRING)))) {
                this.m_manager.setName(this.m_checkinContext.getChangePackageName());
            }
            // Without force, each file's status is refreshed and only non-CURRENT files are kept.
            // Example: with three files of which one is CURRENT, two go to checkin, and the
            // CURRENT one appears in none of the result lists.
            if ((!this.m_options.getForceCheckin())) {
                java.util.Vector current = new java.util.Vector();
                for (int i = 0; (i < byServer.Length); i++) {
                    byServer[i].updateStatus();
                    if ((!com.tormelin.File.Status.CURRENT.Equals(byServer[i].getStatus()))) {
                        current.add(byServer[i]);
                    }
                }
                byServer = ((com.tormelin.File[])(current.toArray(new com.tormelin.File[0])));
            }
            // While checkin and commit run, the listener callbacks fill the succeeded, failed and
            // skipped lists.
            this.m_manager.checkin(byServer);
            this.m_manager.commit();
            com.tormelin.ChangePackage changePackage = this.m_manager.getChangePackage();
            // If the change package has been canceled, remove it from the view.
            if (((changePackage != null) && com.tormelin.ChangePackage.State.NEW.Equals(changePackage.getState()))) {
                changePackage.remove();
            }
            // startFile sets g_ResetComment to false when a file hits an error. In that case the
            // last comment and change package name are kept for the next check-in, and the flag
            // goes back to true for later runs.
            if (com.elrevia.tormelin.gui.model.action.FileUtils.g_ResetComment) {
                com.elrevia.tormelin.gui.model.action.FileUtils.g_lastComment = null;
                com.elrevia.tormelin.gui.model.action.FileUtils.g_lastCPname = null;
            }
            com.elrevia.tormelin.gui.model.action.FileUtils.g_ResetComment = true;
            // clean up folder icon change list
            ItemPropertyIcons.folderStates.clear();
            // clean up extra history clientprops
            SDKDisplayNames.clearHistoryClientProperties();
        }
        catch (System.Exception err) {
            java.lang.Throwable throwable = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(err);
            ErrorHandler errorHandler = this.getValidHandler(progress, defaultHandler);
            this.m_context.showError(errorHandler, throwable);
        }
        bool cancled = false;
        if (((progress != null) && progress.isCanceled())) {
            cancled = true;
        }
        if ((progress != null)) {
            if (cancled) {
                System.String message = com.elrevia.tormelin.gui.model.action.Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.OPERATION_CANCELED_INFO_MSG);
                this.m_context.showInformation(this.getValidHandler(progress, defaultHandler), message);
            }
            else {
                System.String messageSkipped = this.getSkippedMessage();
                // The skipped count is only reported when getSkippedMessage returns text, which it
                // does not in this class.
                int filesSkipped = ((int)(this.m_manager.getProgress().getTotalFilesSkipped()));
                if (((messageSkipped != null) && (filesSkipped > 0))) {
                    java.text.MessageFormat messageSkippedFormat = new java.text.MessageFormat(messageSkipped);
                    this.m_context.reportNotDone(progress, messageSkippedFormat.format(new object[] {new java.lang.Integer(filesSkipped)}));
                }
            }
        }
        PostItemsOpEvent pEvent = new PostItemsOpEvent(container, this.m_succeded, this.m_failed, this.m_skipped, this);
        // actionEnded runs before the post-hook, and it clears m_checkinContext.
        this.actionEnded(container, pEvent, this.getValidHandler(progress, defaultHandler));
        this.m_olManager.postHookItems(pEvent);
        // Clean up if we are working with a progress dialog.
        if (cancled) {
            // The meter is told about the cancel only after the hooks have fired.
            progress.userCancled();
        }
    }
    
    /// <summary>
    /// Copies the context into m_options; a null context leaves the options as they were seeded.
    /// </summary>
    private void transferContext() {
        if ((this.m_checkinContext != null)) {
            // A null reason becomes a single space, while DefaultCheckinContext's empty string is
            // passed through as it is.
            System.String reason = ((this.m_checkinContext.getReason() != null) ? this.m_checkinContext.getReason() : " ");
            this.m_options.setCheckinReason(reason);
            this.m_options.setLockType(com.tormelin.ViewMember.LockType.fromID(this.m_checkinContext.getLockStatus()));
            this.m_options.setForceCheckin(this.m_checkinContext.getForceCheckin());
            this.m_options.setEOLFormat(this.m_checkinContext.getEOLFormat());
            this.m_options.setCharacterSet(this.m_checkinContext.getCharacterSet());
            this.m_options.setUpdateStatus(this.m_checkinContext.getUpdateStatus());
            this.m_options.setMarkUnlockedFilesReadOnly(this.m_checkinContext.getMarkUnlockedFilesReadOnly());
            // A null CR list, file encoding or label leaves the option's seeded value unchanged.
            if ((this.m_checkinContext.getMarkAsFixed() != null)) {
                this.m_options.setCRsToMarkFixed(this.m_checkinContext.getMarkAsFixed());
            }
            this.m_options.setDeleteWorkingFile(this.m_checkinContext.getDeleteWorkingFiles());
            if ((this.m_checkinContext.getFileEncoding() != null)) {
                this.m_options.setFileEncoding(this.m_checkinContext.getFileEncoding());
            }
            // The process item is attached only when linking is requested and an item exists, and
            // marking it complete then follows the context.
            if ((this.m_checkinContext.getLinkProcessItem() && (this.m_checkinContext.getProcessItem() != null))) {
                this.m_options.setProcessItem(this.m_checkinContext.getProcessItem());
                this.m_options.setMarkProcessItemComplete(this.m_checkinContext.getMarkProcessItemFixed());
            }
            if ((this.m_checkinContext.getRevisionLabel() != null)) {
                bool l = true;
                // XOR with true negates: moving the label if assigned gives attach-new-labels-only
                // false, and not moving it gives true.
                this.m_options.setAttachNewLabelsOnly((this.m_checkinContext.getMoveLabelIfAssigned() ^ l));
                this.m_options.setRevisionLabel(this.m_checkinContext.getRevisionLabel());
            }
            if ((this.m_checkinContext.getBuildLabel() != null)) {
                this.m_options.setBuildLabel(this.m_checkinContext.getBuildLabel());
            }
            this.m_options.setUpdateStatus(this.m_checkinContext.getUpdateStatus());
        }
    }
    
    /// <summary>
    /// Checks in one item through FileUtils rather than the manager. It returns 0 on success, 1 for
    /// a null or non-File item and 2 on failure; new files go through FileUtils.add with the
    /// context adapted.
    /// </summary>
    public override int performSingleItemAction(com.tormelin.ViewMember item, bool last, ItemContainer container, OperationControl progress, ErrorHandler h) {
        bool success = false;
        if (((item == null) || (!(item is com.tormelin.File)))) {
            return 1;
        }
        // Prompt for a reason...
        try {
            if ((this.m_reasonContext == null)) {
                this.m_reasonContext = new TormeLinReasonContext(this.getProgressMeter());
            }
            com.tormelin.File f = ((com.tormelin.File)(item));
            if (((com.tormelin.TypedResource)(item)).isNew()) {
                success = com.elrevia.tormelin.gui.model.action.FileUtils.add(new AddContextAdapter(this.m_checkinContext), f, this.m_reasonContext, this.getProgressMeter());
            }
            else {
                // A CURRENT file without force is recorded for the property refresh in actionEnded
                // but is still passed to FileUtils.checkin.
                if (((f.getStatus().getID() == com.tormelin.File.Status.CURRENT.getID()) && (!this.m_checkinContext.getForceCheckin()))) {
                    this.m_currentItems.add(f);
                }
                success = com.elrevia.tormelin.gui.model.action.FileUtils.checkin(this.m_checkinContext, f, this.m_reasonContext, this.getProgressMeter());
            }
            return (success ? 0 : 2);
        }
        catch (java.io.IOException ioe) {
            throw new NestedException(ioe);
        }
    }
    
    // ! Methods from CheckinListener.
    public virtual void notifyProgress(com.tormelin.events.CheckinEvent @event) {
        // Update progress.
        if ((this.m_control != null)) {
            // ! If the operation has been canceled...
            if (this.m_control.isCanceled()) {
                this.m_manager.setCanceled();
                return ;
            }
            com.tormelin.CheckinManager.Progress progress = @event.getCheckinManager().getProgress();
            this.m_control.setSubTitle(progress.getCurrentPhase().getName());
            this.m_control.updateProgress(this.getItemDisplayName(@event.getCurrentFile()), ((int)(progress.getCurrentPhaseUnitsOfWorkProcessed())), ((int)(progress.getCurrentPhaseUnitsOfWorkProcessed())) + ((int)(progress.getCurrentPhaseUnitsOfWorkRemaining())));
        }
        // An Error Occurred....
        if ((@event.getError() != null)) {
            // !
            // ! If there was an error we need to notify the user
            // ! about it.  If the we want to continue
            // ! then set skipItem to true in the options and
            // ! let the checkin manager continue.  Otherwise
            // ! cancel the checkin manager.
            // !
            bool continueError = true;
            bool mergeCheckIn = false;
            try {
                mergeCheckIn = ((@event.getCurrentFile().getStatus().getID() == com.tormelin.File.Status.MERGE.getID()));
            }
            catch (System.Exception) {
            }
            if (mergeCheckIn) {
                System.String fileName = "";
                try {
                    // If the path cannot be resolved, the name stays empty and the message starts
                    // with the blank lines.
                    fileName = getFullPath(@event.getCurrentFile());
                }
                catch (System.Exception) {
                }
                continueError = this.m_context.continueError(this.getValidHandler(this.m_control, this.m_defaultHandler), new BasicClientException(fileName + "\n\n" + com.elrevia.tormelin.gui.model.action.Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.FILE_METHOD_MERGE_ON_CHECKIN_WARNING_MSG)), ((@event.getCheckinManager().getProgress().getTotalFilesRemaining() != 0)) ? false : true);
            }
            else {
                continueError = this.m_context.continueError(this.getValidHandler(this.m_control, this.m_defaultHandler), @event.getError(), ((@event.getCheckinManager().getProgress().getTotalFilesRemaining() != 0)) ? false : true);
            }
            // Declining stops the meter and cancels the manager.
            if ((!continueError)) {
                if ((this.m_control != null)) {
                    this.m_control.userCancled();
                }
                this.m_manager.setCanceled();
                return ;
            }
            // An accepted error marks the file skipped, so when it finishes it goes into
            // m_skipped.
            @event.getOptions().setFileSkipped(true);
        }
        // Each finished, non-skipped file also fires a sub post-hook with a one-item list, holding
        // success or failure according to the result.
        if (@event.isFinished()) {
            if (@event.getOptions().isFileSkipped()) {
                this.m_skipped.add(@event.getCurrentFile());
            }
            else {
                com.elrevia.tormelin.gui.model.ViewMemberList list = new com.elrevia.tormelin.gui.model.ViewMemberList();
                list.add(@event.getCurrentFile());
                if (@event.isSuccessful()) {
                    this.m_succeded.add(@event.getCurrentFile());
                    this.m_olManager.postSubHookItems(new PostItemsOpEvent(this.m_itemContainer, list, null, null, this));
                }
                else {
                    this.m_failed.add(@event.getCurrentFile());
                    this.m_olManager.postSubHookItems(new PostItemsOpEvent(this.m_itemContainer, null, list, null, this));
                }
            }
        }
    }
    
    /// <summary>
    /// Called before each file: it checks for cancel, fires the pre sub-hook, updates progress,
    /// settles the reason, and then handles any error the same way notifyProgress does.
    /// </summary>
    public virtual void startFile(com.tormelin.events.CheckinEvent @event) {
        if (((this.m_control != null) && this.m_control.isCanceled())) {
            this.m_manager.setCanceled();
            return ;
        }
        com.elrevia.tormelin.gui.model.ViewMemberList list = new com.elrevia.tormelin.gui.model.ViewMemberList();
        list.add(@event.getCurrentFile());
        this.m_olManager.preSubHookItems(new PreItemsOpEvent(this.m_itemContainer, list, this));
        if ((this.m_control != null)) {
            com.tormelin.CheckinManager.Progress progress = @event.getCheckinManager().getProgress();
            this.m_control.setSubTitle(progress.getCurrentPhase().getName());
            this.m_control.updateProgress(this.getItemDisplayName(@event.getCurrentFile()), ((int)(progress.getCurrentPhaseUnitsOfWorkProcessed())), ((int)(progress.getCurrentPhaseUnitsOfWorkProcessed())) + ((int)(progress.getCurrentPhaseUnitsOfWorkRemaining())));
        }
        // Prompt for the check-in reason
        if ((this.m_reasonContext == null)) {
            this.m_reasonContext = new TormeLinReasonContext(this.getProgressMeter());
        }
        bool isNew = false;
        try {
            isNew = ((@event.getCurrentFile().getStatus().getID() == com.tormelin.File.Status.NEW.getID()));
        }
        catch (System.Exception) {
        }
        // DefaultCheckinContext returns an empty string, not null, so the trigger and the prompt
        // below are skipped on that path.
        System.String checkinReason = this.m_checkinContext.getReason();
        bool wasNull = false;
        if ((checkinReason == null)) {
            // With no reason in the context, a custom trigger is asked for one, and a cancel
            // during the trigger stops the manager.
            checkinReason = com.elrevia.tormelin.gui.model.action.CustomTriggerUtil.invokeCustomTrigger(this, this.m_context, @event.getCurrentFile(), @event.getOptions().getBuildLabel(), com.tormelin.File.Operation.CHECKIN, this.m_control, this.m_defaultHandler);
            if (((this.m_control != null) && this.m_control.isCanceled())) {
                this.m_manager.setCanceled();
                return ;
            }
            // An empty trigger result on a project that requires a reason becomes null; otherwise
            // wasNull is set. Both cases lead to the prompt below, with the trigger's value passed
            // as its third argument.
            if (((checkinReason == null) || (checkinReason.Length == 0)) && this.m_manager.getView().getProject().isForceCheckinReasonRequired()) {
                checkinReason = null;
            }
            else {
                wasNull = true;
            }
        }
        if (((checkinReason == null) || wasNull)) {
            checkinReason = this.m_reasonContext.getReason(@event.getCurrentFile(), isNew, checkinReason);
            // A null answer from the reason prompt cancels the meter and the whole check-in.
            if ((checkinReason == null)) {
                if ((this.m_control != null)) {
                    this.m_control.userCancled();
                }
                this.m_manager.setCanceled();
                return ;
            }
            // Existing files get the reason in this file's options, while a new file stores it as
            // its description.
            if ((!isNew)) {
                @event.getOptions().setCheckinReason(checkinReason);
            }
            else {
                @event.getCurrentFile().setDescription(checkinReason);
            }
        }
        else if (isNew) {
            // A context reason for an existing file already reached the options through
            // transferContext; only new files need it copied into the description.
            @event.getCurrentFile().setDescription(checkinReason);
        }
        // An Error Occurred....
        if ((@event.getError() != null)) {
            // !
            // ! If there was an error we need to notify the user
            // ! about it.  If the we want to continue
            // ! then set skipItem to true in the options and
            // ! let the checkin manager continue.  Otherwise
            // ! cancel the checkin manager.
            // !
            bool continueError = true;
            bool mergeCheckIn = false;
            try {
                mergeCheckIn = ((@event.getCurrentFile().getStatus().getID() == com.tormelin.File.Status.MERGE.getID()));
            }
            catch (System.Exception) {
            }
            if (mergeCheckIn) {
                System.String fileName = "";
                try {
                    fileName = getFullPath(@event.getCurrentFile());
                }
                catch (System.Exception) {
                }
                com.elrevia.tormelin.gui.model.action.FileUtils.g_ResetComment = false;
                continueError = this.m_context.continueError(this.getValidHandler(this.m_control, this.m_defaultHandler), new BasicClientException(fileName + "\n\n" + com.elrevia.tormelin.gui.model.action.Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.FILE_METHOD_MERGE_ON_CHECKIN_WARNING_MSG)), ((@event.getCheckinManager().getProgress().getTotalFilesRemaining() != 0)) ? false : true);
            }
            else {
                com.elrevia.tormelin.gui.model.action.FileUtils.g_ResetComment = false;
                continueError = this.m_context.continueError(this.getValidHandler(this.m_control, this.m_defaultHandler), @event.getError(), ((@event.getCheckinManager().getProgress().getTotalFilesRemaining() != 0)) ? false : true);
            }
            if ((!continueError)) {
                if ((this.m_control != null)) {
                    this.m_control.userCancled();
                }
                this.m_manager.setCanceled();
                return ;
            }
            @event.getOptions().setFileSkipped(true);
        }
    }
    
    public static System.String getFullPath(com.tormelin.File file) {
        // Can throw when the path cannot be made canonical; both callers catch this and fall back
        // to an empty name.
        return new java.io.File(file.getFullName()).getCanonicalPath();
    }
    
    /// <summary>
    /// Set by actionStarted or a constructor, read by the callbacks and transferContext, and
    /// cleared at the end of actionEnded and in cleanup.
    /// </summary>
    private CheckinContext m_checkinContext = null;
    
    /// <summary>
    /// Created once per doItemAction from the first file's view, with this object registered as its
    /// listener.
    /// </summary>
    private com.tormelin.CheckinManager m_manager;
    
    private com.tormelin.CheckinOptions m_options;
    
    /// <summary>
    /// This list and the next two are recreated in each doItemAction and filled only by
    /// notifyProgress.
    /// </summary>
    private com.elrevia.tormelin.gui.model.ViewMemberList m_skipped;
    
    private com.elrevia.tormelin.gui.model.ViewMemberList m_succeded;
    
    private com.elrevia.tormelin.gui.model.ViewMemberList m_failed;
    
    /// <summary>
    /// The progress meter for the current run, or null without one; every use is checked for null.
    /// </summary>
    private OperationControl m_control;
    
    private OperationListenerManager m_olManager;
    
    private ItemContainer m_itemContainer;
    
    private ErrorHandler m_defaultHandler;
    
    /// <summary>
    /// When true, actionStarted always builds a new context, with the dialog.
    /// </summary>
    public bool m_prompt;
    
    /// <summary>
    /// A lock type ID; the UNCHANGED ID means the default check-in lock in the dialog branch.
    /// </summary>
    public int m_lockType;
    
    /// <summary>
    /// Created lazily by startFile or performSingleItemAction, and cleared in actionEnded.
    /// </summary>
    private ReasonContext m_reasonContext;
    
    /// <summary>
    /// Grows in performSingleItemAction and is emptied only in cleanup, so it carries over between
    /// runs of the same object.
    /// </summary>
    private com.elrevia.tormelin.gui.model.ViewMemberList m_currentItems;
    
    
    /// <summary>
    /// Fixed context used when no dialog is shown: empty reason, no force, no labels, status
    /// updated, and the process item linked when one was given. Marking fixed and opening the
    /// editor stay off.
    /// </summary>
    public class DefaultCheckinContext : CheckinContext {
        
        // !
        // ! The following methods forward information from the CheckinContext
        // ! to the CheckinManager.
        // !
        public virtual System.String getReason() {
            // An empty, non-null reason means startFile neither calls the trigger nor prompts the
            // user.
            return "";
        }
        
        public readonly int _lock;
        
        public virtual int getLockStatus() {
            return this._lock;
        }
        
        public virtual bool getForceCheckin() {
            return false;
        }
        
        public virtual bool getDeleteWorkingFiles() {
            return false;
        }
        
        public virtual com.tormelin.Label getRevisionLabel() {
            return null;
        }
        
        public virtual com.tormelin.Label getBuildLabel() {
            return null;
        }
        
        public virtual bool getMoveLabelIfAssigned() {
            return false;
        }
        
        public virtual com.tormelin.File.EOLFormat getEOLFormat() {
            return null;
        }
        
        public virtual com.tormelin.File.CharacterSet getCharacterSet() {
            return null;
        }
        
        public virtual bool getUpdateStatus() {
            // Always true, so transferContext always asks for a status update.
            return true;
        }
        
        public virtual com.tormelin.ChangeRequest[] getMarkAsFixed() {
            return null;
        }
        
        public readonly com.tormelin.Item processItem;
        
        public virtual com.tormelin.Item getProcessItem() {
            return this.processItem;
        }
        
        public virtual bool getLinkProcessItem() {
            // Linking follows the presence of the process item, so transferContext attaches it
            // whenever one was given.
            return (this.processItem != null);
        }
        
        public virtual bool getMarkProcessItemFixed() {
            return false;
        }
        
        public virtual bool getShowEditor() {
            return false;
        }
        
        public readonly bool markUnlockedFilesReadOnly;
        
        public virtual bool getMarkUnlockedFilesReadOnly() {
            return this.markUnlockedFilesReadOnly;
        }
        
        public virtual com.tormelin.util.Encoding getFileEncoding() {
            return null;
        }
        
        public virtual System.String getChangePackageName() {
            return null;
        }
        
        public DefaultCheckinContext(FileCheckinOp owner, int lock_param, com.tormelin.Item procItem, bool readOnly) {
            this._lock = lock_param;
            this.processItem = procItem;
            this.markUnlockedFilesReadOnly = readOnly;
        }
    }
    
    /// <summary>
    /// Runs doItemAction on the progress meter. The meter's error handler is the progress handler,
    /// and the caller's handler is the default.
    /// </summary>
    public class CheckinRunnable : java.lang.Runnable {
        
        public virtual void run() {
            try {
                this.owner.doItemAction(this.control, this.container, this.owner.m_progress.getErrorHandler(), this.h);
            }
            catch (System.Exception ex) {
                java.lang.Throwable err = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex);
                ErrorHandler errorHandler = this.owner.getValidHandler(this.owner.m_progress, this.h);
                this.owner.m_context.showError(errorHandler, err);
            }
            finally {
                // Even after a failure, the meter is marked done and the owner's reference is set
                // to null; errors from this step are ignored.
                try {
                    if ((this.owner.m_progress != null)) {
                        OperationControl control = this.owner.m_progress;
                        if ((control != null)) {
                            control.done();
                            this.owner.m_progress = null;
                        }
                    }
                }
                catch (System.Exception) {
                }
            }
        }
        
        private FileCheckinOp owner;
        
        public readonly ItemContainer container;
        
        public readonly OperationControl control;
        
        public readonly ErrorHandler h;
        
        public CheckinRunnable(FileCheckinOp owner, OperationControl control, ItemContainer container, ErrorHandler h) {
            this.owner = owner;
            this.control = control;
            this.container = container;
            this.h = h;
        }
    }
}

}
