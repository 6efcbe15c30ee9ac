/*
 * Adds new, not yet checked-in files to version control as one check-in and reports how each file
 * fared. actionStarted reads project settings and fills m_addContext, either from the add dialog
 * (AddFileComponent) or from a DefaultAddFileContext. performItemsAction then hands doItemAction
 * to a progress meter through CheckinRunnable, or calls it directly. doItemAction builds a
 * CheckinManager, copies the context into CheckinOptions, and runs checkin and commit. The manager
 * calls back startFile and notifyProgress for each file, and these sort files into the succeeded,
 * failed and skipped lists before actionEnded and the post hooks run. m_addContext must be set
 * before doItemAction runs, because doItemAction and startFile read it without a null check.
 */
using java.io;
using com.tormelin.events;
using com.tormelin.exceptions;
using com.tormelin.util;
using com.tormelin.viewcomparemerge;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui.model.action
{
	using System;
	using MessageFormat = java.text.MessageFormat;
	using Vector = java.util.Vector;
	using IOException = java.io.IOException;
	using Runnable = java.lang.Runnable;
	using Throwable = java.lang.Throwable;
	using InnerAttribute = com.ms.vjsharp.cor.InnerAttribute;
	using ObjectImpl = com.ms.vjsharp.lang.ObjectImpl;
	using StringImpl = com.ms.vjsharp.lang.StringImpl;
	using ThrowableWrapper = com.ms.vjsharp.lang.ThrowableWrapper;
	using DialogUtils = com.elrevia.tormelin.gui.DialogUtils;
	using UserInput = com.elrevia.tormelin.gui.model.UserInput;
	using ErrorHandler = com.elrevia.tormelin.gui.model.ErrorHandler;
	using ItemContainer = com.elrevia.tormelin.gui.model.ItemContainer;
	using IViewContext = com.elrevia.tormelin.gui.model.IViewContext;
	using ItemEditorManager = com.elrevia.tormelin.gui.model.ItemEditorManager;
	using SDKDisplayNames = com.elrevia.tormelin.gui.model.SDKDisplayNames;
	using ItemPropertyIcons = com.elrevia.tormelin.gui.view.ItemPropertyIcons;
	using ChangePackage = com.tormelin.ChangePackage;
	using CheckinManager = com.tormelin.CheckinManager;
	using CheckinOptions = com.tormelin.CheckinOptions;
	using File = com.tormelin.File;
	using Item = com.tormelin.Item;
	using Label = com.tormelin.Label;
	using Project = com.tormelin.Project;
	using TormeLinClientOptions = com.tormelin.TormeLinClientOptions;
	using TormeLinCollection = com.tormelin.TormeLinCollection;
	using Task = com.tormelin.Task;
	using TypedResource = com.tormelin.TypedResource;
	using IViewMembers = com.elrevia.tormelin.gui.model.IViewMembers;
	using View = com.tormelin.View;
	using ViewMember = com.tormelin.ViewMember;
	using ViewMemberCollection = com.tormelin.ViewMemberCollection;
	using ViewMemberList = com.elrevia.tormelin.gui.model.ViewMemberList;

	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormelin/events/CheckinListener;")]
	public class FileAddOp : MultiItemsOperation, CheckinListener
	{
        private const string EMPTY_STRING = "";
        /// <summary>
        /// Add settings for the current run, from the third constructor or from actionStarted; read
        /// by transferContext, doItemAction, startFile and actionEnded, and set to null by cleanup.
        /// </summary>
        private AddFileContext m_addContext;
        /// <summary>
        /// Manager for the current run, created in doItemAction from the first selected file's
        /// view. This object is registered as its listener, and is removed before a new manager is
        /// made and again in cleanup, so an old manager stops calling back into it.
        /// </summary>
        private CheckinManager m_manager;
        private CheckinOptions m_options;
        /// <summary>
        /// The skipped, succeeded and failed lists are made anew at the start of each doItemAction,
        /// filled by notifyProgress as files finish, and passed in the final PostItemsOpEvent.
        /// </summary>
        private ViewMemberList m_skipped;
        private ViewMemberList m_succeded;
        private ViewMemberList m_failed;
        /// <summary>
        /// Progress control passed to doItemAction. It is null when no progress dialog is used, so
        /// every listener callback checks it before use.
        /// </summary>
        private OperationControl m_control;
        private OperationListenerManager m_olManager;
        /// <summary>
        /// Container and default handler are kept here because the listener callbacks get only a
        /// CheckinEvent and still need them to build hook events and pick an error handler.
        /// </summary>
        private ItemContainer m_itemContainer;
        private ErrorHandler m_defaultHandler;
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public bool m_prompt;
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public int m_lockType;
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public bool m_unlock;
        /// <summary>
        /// Supplies per-file check-in reasons. It is created on first use in
        /// performSingleItemAction or startFile and set to null in actionEnded, so each run starts
        /// with a new one.
        /// </summary>
        private ReasonContext m_reasonContext;

		/// <summary>
		/// Default: prompting is on, no preset context, and the lock type id is UNCHANGED.
		/// </summary>
		public FileAddOp()
		{
			this.m_addContext = null;
			this.m_control = null;
			this.m_olManager = OperationListenerManager.getManager();
			this.m_prompt = true;
			this.m_lockType = com.tormelin.ViewMember.LockType.UNCHANGED.getID();
			this.m_unlock = false;
			this.m_reasonContext = null;
        }

        /// <summary>
        /// Same defaults as the parameterless constructor, with only the prompt flag taken from the
        /// caller.
        /// </summary>
        public FileAddOp(bool prompt)
        {
			this.m_addContext = null;
			this.m_control = null;
			this.m_olManager = OperationListenerManager.getManager();
			this.m_prompt = true;
			this.m_lockType = com.tormelin.ViewMember.LockType.UNCHANGED.getID();
			this.m_unlock = false;
			this.m_reasonContext = null;
			this.m_prompt = prompt;
        }

        /// <summary>
        /// With a preset context, prompting is off. Because m_addContext is then non-null,
        /// actionStarted skips the dialog even when the project requires process rules or a
        /// comment.
        /// </summary>
        public FileAddOp(AddFileContext context, ReasonContext reasonContext)
        {
            this.m_addContext = null;
            this.m_control = null;
            this.m_olManager = OperationListenerManager.getManager();
            this.m_prompt = true;
            this.m_lockType = com.tormelin.ViewMember.LockType.UNCHANGED.getID();
            this.m_unlock = false;
            this.m_reasonContext = null;
            this.m_prompt = false;
            this.m_addContext = context;
            this.m_reasonContext = reasonContext;
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override void cleanup()
        {
            // The base cleanup runs first, then the references held by this operation are
            // released.
            base.cleanup();
            this.m_addContext = null;
            this.m_reasonContext = null;
            this.m_control = null;
            // Detaches from the manager so a manager that outlives this operation no longer
            // delivers callbacks to it. Once m_addContext is null, actionStarted must run again
            // before any further doItemAction.
            if (this.m_manager != null)
            {
                this.m_manager.removeCheckinListener(this);
                this.m_manager = null;
            }
            this.m_options = null;
        }

        public override string getID()
        {
            return "tormelin.file.add";
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override string getSkippedMessage()
        {
            return Res.getString(ResIDs.ADD_FILE_SKIPPED_MESSAGE);
        }

        public override string getOperationDisplayName()
        {
            return Res.getString(ResIDs.ADD_FILE_OPERATION_NAME);
        }

        public override string getItemDisplayName(ViewMember item)
        {
            // The cast assumes every member passed in is a File. Any other ViewMember throws
            // InvalidCastException.
            return ((File) item).getName();
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool isEnabledForROView()
        {
            return false;
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool isItemEnabled(ViewMember item)
        {
            // Enabled only for File items that are still new and whose view is not a MergePreview.
            // The TypedResource cast runs before the File test, so the item must be a
            // TypedResource.
            if ((((TypedResource) item).isNew() && (item is File)) && !(item.getView() is MergePreview))
            {
                return true;
            }
            return false;
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool useProgressDialog()
        {
            return true;
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool actionStarted(ItemContainer c, ErrorHandler h)
        {
            // The first selected item supplies the view and project for the whole selection. An
            // empty selection returns false, so nothing is added.
            IViewMembers selectedItems = c.getSelectedItems();
            if (selectedItems.size() > 0)
            {
                ViewMember member = selectedItems.getAt(0);
                bool markUnlockedFilesReadOnly = false;
                Project project = member.getView().getProject();
                // Refreshes the project so the settings read below reflect its current state.
                project.refresh();
                try
                {
                    // If this read fails, the exception is wrapped and dropped, and the read-only
                    // flag stays false.
                    markUnlockedFilesReadOnly = FileUtils.getMarkUnlockedFilesReadOnly(project);
                }
                catch (Exception exception)
                {
                    Throwable throwable = ThrowableWrapper.wrapThrowable(exception);
                }
                bool requiresProcessRules = ProcessItem.requiresProcessRules(project);
                bool requiresCheckinComment = FileUtils.requiresCheckinComment(project);
                Item processItem = ProcessItem.getProcessItem(member.getView());
                
                // The dialog opens when prompting is on or the project requires process rules or a
                // comment, but only if no context was preset. For example, an op built with
                // FileAddOp(context, reason) on a project that requires a comment still skips the
                // dialog.
                if ((((this.m_prompt || requiresProcessRules) || requiresCheckinComment) && (this.m_addContext == null)))
                {
                    AddFileComponent component = new AddFileComponent(member.getView());
                    component.setProcessItem(processItem);
                    component.setItems(selectedItems);
                    component.setProcessRules(requiresProcessRules);
                    component.setUpdateStatus(true);
                    component.setRequiresComment(requiresCheckinComment);
                    // The component is stored as the context before the dialog opens, so it stays
                    // in m_addContext even when the user cancels and false is returned.
                    this.m_addContext = component;
                    if (!m_context.showOKCancel(component, c, this.getOperationDisplayName(), component))
                    {
                        return false;
                    }
                }
                if (this.m_addContext == null)
                {
                    // No dialog was shown, so fixed defaults are used: the first item's process
                    // item, and the project's read-only setting from above.
                    this.m_addContext = new DefaultAddFileContext(this, processItem, 
                        markUnlockedFilesReadOnly);
                }
                Item item2 = this.m_addContext.getProcessItem();
                // If the context marks the process item fixed while another user has it locked,
                // the user must confirm a warning. Cancel stops the add.
                if ((this.m_addContext.getMarkProcessItemFixed() && ProcessItem.isLockedByAnotherUser(item2)) && !UserInput.okCancelWarn(h, Res.getString(ResIDs.ACTIVE_PROCESS_ITEM_LOCKKED_WARNING)))
                {
                    return false;
                }
                // Verification runs only when process rules are required. A failed check stops the
                // add before any file is touched.
                if (requiresProcessRules && !FileUtils.verifyProcessItem(item2, project, this.m_addContext.getLinkProcessItem(), requiresProcessRules, h))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override void actionEnded(ItemContainer c, PostItemsOpEvent @event, ErrorHandler h)
        {
            // Dropping the reason context here makes the next run build a fresh one.
            this.m_reasonContext = null;
            IViewMembers success = @event.getSuccess();
            c.refreshProperties(success);
            // The History tab reads the added files' revisions again.
            ViewComponent vc = TormeLinDesktopContext.getDesktop().getActiveViewComponent();
            if (vc != null)
                vc.refreshDetailsPane("History");
            // A linked Task is saved only when at least one file succeeded and the Task has
            // unsaved changes.
            if (this.m_addContext.getProcessItem() != null)
            {
                if ((this.m_addContext.getProcessItem() is Task) && (success.size() > 0))
                {
                    Task processItem = (Task) this.m_addContext.getProcessItem();
                    if (processItem.isDirty())
                    {
                        processItem.update();
                    }
                }
            }

            // When the item was marked fixed, the process item is cleared if it is no longer valid
            // for the added files' view, and the container is told with true. Otherwise, if there
            // is a process item, the container is told with false.
            if (this.m_addContext.getMarkProcessItemFixed())
            {
                if (success.size() > 0)
                {
                    ProcessItem.clearProcessItemIfNotValid(success.getAt(0).getView());
                }
                if (c is IViewContext)
                {
                    ((IViewContext) c).notifyProcessItemChanged(true);
                }
            }
            else if ((this.m_addContext.getProcessItem() != null) && (c is IViewContext))
            {
                ((IViewContext)c).notifyProcessItemChanged(false);
            }

            // The process item's editor opens only when the context asks for it, at least one file
            // succeeded, and a process item exists.
            if ((success.size() > 0) && (this.m_addContext.getShowEditor()))
            {
                if (this.m_addContext.getProcessItem() != null)
                {
                    ItemEditorManager.editItem(c, this.m_addContext.getProcessItem());
                }
            }
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override void performItemsAction(ItemContainer container, ErrorHandler h)
        {
            IViewMembers selectedItems = container.getSelectedItems();
            // A maxSelection of -1 means no limit. An over-limit selection returns silently,
            // before any hook runs.
            int maxSelection = this.getMaxSelection();
            if (((maxSelection > -1) && (selectedItems.size() > maxSelection)))
            {
                return;
            }
            OperationListenerManager olManager = OperationListenerManager.getManager();
            // The pre hook always fires before actionStarted. If actionStarted declines, the post
            // hook still fires, with every selected item reported as skipped and empty success and
            // failed lists.
            olManager.preHookItems(new PreItemsOpEvent(container, selectedItems, this));
            if (!this.actionStarted(container, h))
            {
                PostItemsOpEvent event2 = new PostItemsOpEvent(container, new ViewMemberList(), new ViewMemberList(), selectedItems, this);
                olManager.postHookItems(event2);
                return;
            }
            if (this.useProgressDialog())
            {
                // The meter is started with the selection size as its total and with a
                // CheckinRunnable that calls doItemAction and closes the meter afterwards.
                this.m_progress = DialogUtils.createProgressMeter(container);
                OperationControl p = this.m_progress;
                Runnable runnable1 = new CheckinRunnable(this, p, container, h);
                
                this.m_progress.setSubTitle(this.getOperationDisplayName());
                this.m_progress.start(this.getOperationDisplayName(), selectedItems.size(), runnable1);
            }
            else
            {
                // Without a progress dialog, the same handler serves as both the progress handler
                // and the default handler.
                this.doItemAction(null, container, h, h);
            }
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override void doItemAction(OperationControl progress, ItemContainer container, ErrorHandler progressHandler, ErrorHandler defaultHandler)
        {
            try
            {
                // Saves the client options before the check-in. An IOException here is dropped and
                // the add goes on.
                TormeLinClientOptions.getDefault().save();
            }
            catch (IOException exception)
            {
                IOException exception2 = exception;
            }
            this.m_succeded = new ViewMemberList();
            this.m_failed = new ViewMemberList();
            this.m_skipped = new ViewMemberList();
            IViewMembers selectedItems = container.getSelectedItems();
            this.m_control = progress;
            this.m_defaultHandler = defaultHandler;
            this.m_itemContainer = container;
            // Detaches the listener from any manager left over from an earlier run before a new
            // one is created.
            if (this.m_manager != null)
            {
                this.m_manager.removeCheckinListener(this);
                this.m_manager = null;
            }
            if (selectedItems.size() > 0)
            {
                // One manager, from the first selected item's view, carries every selected file in
                // this run.
                this.m_manager = selectedItems.getAt(0).getView().createCheckinManager();
                this.m_manager.addCheckinListener(this);
                try
                {
                    // Options start from the client defaults. If building them fails, they are
                    // built from the view instead.
                    this.m_options = new CheckinOptions(TormeLinClientOptions.getDefault());
                }
                catch (Exception exception3)
                {
                    Throwable t = ThrowableWrapper.wrapThrowable(exception3);
                    this.m_options = new CheckinOptions(selectedItems.getAt(0).getView());
                }
                // transferContext needs m_options to exist and must run before setOptions, so the
                // manager receives the context's values.
                this.transferContext();
                this.m_manager.setOptions(this.m_options);
            }
            if (progress != null)
            {
                progress.waitForVisible();
            }
            try
            {
                // Only a ViewMemberList selection is checked in. Any other IViewMembers skips this
                // block, and the post event then carries empty lists.
                if (selectedItems is ViewMemberList)
                {
                    ViewMemberCollection toElreviaItems = ((ViewMemberList) selectedItems).toElreviaItems();
                    File[] item = (File[]) toElreviaItems.toArray(new File[0]);
                    // An empty name leaves the manager's own change package name in place.
                    if (!StringImpl.equals(this.m_addContext.getChangePackageName(), ""))
                    {
                        this.m_manager.setName(this.m_addContext.getChangePackageName());
                    }
                    // Unless check-in is forced, each file's status is refreshed and files already
                    // CURRENT are dropped. For example, three files with one CURRENT leave two to
                    // check in.
                    if (!this.m_options.getForceCheckin())
                    {
                        Vector vector = new Vector();
                        for (int i = 0; i < item.Length; i++)
                        {
                            item[i].updateStatus();
                            if (!File.Status.CURRENT.Equals(item[i].getStatus()))
                            {
                                vector.add(item[i]);
                            }
                        }
                        item = (File[])vector.toArray(new File[0]);
                    }
                    // checkin and commit drive the startFile and notifyProgress callbacks, which
                    // fill the result lists.
                    this.m_manager.checkin(item);
                    this.m_manager.commit();
                    ChangePackage changePackage = this.m_manager.getChangePackage();
                    // A change package still in the NEW state after commit is removed.
                    if ((changePackage != null) && ChangePackage.State.NEW.Equals(changePackage.getState()))
                    {
                        changePackage.remove();
                    }
                    // When the reset flag is set, the remembered comment and change package name
                    // are cleared. The flag is then set back to true, so the next run clears them
                    // too unless something sets it to false in between.
                    if (FileUtils.g_ResetComment)
                    {
                        FileUtils.g_lastComment = null;
                        FileUtils.g_lastCPname = null;
                    }

                    FileUtils.g_ResetComment = true;
                    // Clears the cached folder icon states and history client properties, so later
                    // reads rebuild them after the add.
                    ItemPropertyIcons.folderStates.clear();
                    SDKDisplayNames.clearHistoryClientProperties();
                }
            }
            catch (Exception exception4)
            {
                Throwable throwable2 = ThrowableWrapper.wrapThrowable(exception4);
                throwable2.printStackTrace();
                ErrorHandler validHandler = this.getValidHandler(progress, defaultHandler);
                this.m_context.showError(validHandler, throwable2);
            }
            bool flag = false;
            // The cancel state is read once here and used both for the message and for the final
            // userCancled call.
            if ((progress != null) && progress.isCanceled())
            {
                flag = true;
            }
            if (progress != null)
            {
                if (flag)
                {
                    this.m_context.showInformation(this.getValidHandler(progress, defaultHandler), Res.getString(ResIDs.OPERATION_CANCELED_INFO_MSG));
                }
                else
                {
                    string skippedMessage = this.getSkippedMessage();
                    // The skipped count comes from the manager's progress, not from m_skipped. For
                    // example, with 2 files skipped, the skipped message is formatted with the
                    // argument 2 and reported as not done.
                    int totalFilesSkipped = (int) this.m_manager.getProgress().getTotalFilesSkipped();
                    if ((skippedMessage != null) && (totalFilesSkipped > 0))
                    {
                        MessageFormat format = new MessageFormat(skippedMessage);
                        this.m_context.reportNotDone(progress, format.format(new object[] { new java.lang.Integer(totalFilesSkipped) }));
                    }
                }
            }
            // actionEnded runs before the post hooks, and userCancled is signalled only after both
            // have run.
            PostItemsOpEvent event2 = new PostItemsOpEvent(container, this.m_succeded, this.m_failed, this.m_skipped, this);
            this.actionEnded(container, event2, this.getValidHandler(progress, defaultHandler));
            this.m_olManager.postHookItems(event2);
            if (flag)
            {
                progress.userCancled();
            }
        }

        /// <summary>
        /// Copies the add settings into m_options. A null description becomes a single space.
        /// Encoding and labels are copied only when non-null, so the option defaults are kept
        /// otherwise.
        /// </summary>
        private void transferContext()
        {
            if (this.m_addContext != null)
            {
                string checkinReason = (this.m_addContext.getDescription() != null) ? this.m_addContext.getDescription() : " ";
                this.m_options.setCheckinReason(checkinReason);
                this.m_options.setLockType(com.tormelin.ViewMember.LockType.fromID(this.m_addContext.getLockStatus()));
                this.m_options.setEOLFormat(this.m_addContext.getEOLFormat());
                this.m_options.setCharacterSet(this.m_addContext.getCharacterSet());
                this.m_options.setUpdateStatus(this.m_addContext.getUpdateStatus());
                this.m_options.setMarkUnlockedFilesReadOnly(this.m_addContext.getMarkUnlockedFilesReadOnly());
                this.m_options.setDeleteWorkingFile(this.m_addContext.getDeleteWorkingFiles());
                if (this.m_addContext.getFileEncoding() != null)
                {
                    this.m_options.setFileEncoding(this.m_addContext.getFileEncoding());
                }
                // The process item is attached, and its mark-complete flag set, only when linking
                // is asked for and an item exists.
                if (this.m_addContext.getLinkProcessItem() && (this.m_addContext.getProcessItem() != null))
                {
                    this.m_options.setProcessItem(this.m_addContext.getProcessItem());
                    this.m_options.setMarkProcessItemComplete(this.m_addContext.getMarkProcessItemFixed());
                }
                if (this.m_addContext.getRevisionLabel() != null)
                {
                    this.m_options.setRevisionLabel(this.m_addContext.getRevisionLabel());
                }
                if (this.m_addContext.getBuildLabel() != null)
                {
                    this.m_options.setBuildLabel(this.m_addContext.getBuildLabel());
                }
                this.m_options.setUpdateStatus(this.m_addContext.getUpdateStatus());
            }
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override int performSingleItemAction(ViewMember item, bool last, ItemContainer container, OperationControl progress, ErrorHandler h)
        {
            // Returns 1 for null or non-File items and 2 for files that are no longer new or whose
            // add reports false. It returns 0 when FileUtils.add succeeds.
            if ((item != null) && (item is File))
            {
                if (!((TypedResource) item).isNew())
                {
                    return 2;
                }
                try
                {
                    if (this.m_reasonContext == null)
                    {
                        this.m_reasonContext = new TormeLinReasonContext(this.getProgressMeter());
                    }
                    File file = (File) item;
                    bool flag = FileUtils.@add(this.m_addContext, file, this.m_reasonContext, this.getProgressMeter());
                    return !flag ? 2 : 0;
                }
                catch (IOException ioe)
                {
                    // An IOException from the add is rethrown wrapped in a NestedException.
                    throw new NestedException(ioe);
                }
            }
            return 1;
        }
        
        #region CheckinListener Members
        public virtual void notifyProgress(CheckinEvent @event)
        {
            // A cancel seen here stops the manager and returns before the error and finish
            // handling, so the current file is not put in any result list.
            if (this.m_control != null)
            {
                if (this.m_control.isCanceled())
                {
                    this.m_manager.setCanceled();
                    return;
                }
                CheckinManager.Progress progress = @event.getCheckinManager().getProgress();
                this.m_control.setSubTitle(progress.getCurrentPhase().getName());
                // Progress is shown as processed out of processed plus remaining for the current
                // phase. For example, 3 processed and 7 remaining shows as 3 of 10.
                this.m_control.updateProgress(this.getItemDisplayName(@event.getCurrentFile()), (int) progress.getCurrentPhaseUnitsOfWorkProcessed(), ((int) progress.getCurrentPhaseUnitsOfWorkProcessed()) + ((int) progress.getCurrentPhaseUnitsOfWorkRemaining()));
            }
            if (@event.getError() != null)
            {
                // The last argument is true when no files remain. If the handler declines to go
                // on, the run is cancelled. Otherwise the file is marked skipped, so the finish
                // branch below files it under m_skipped.
                if (!this.m_context.continueError(this.getValidHandler(this.m_control, this.m_defaultHandler), @event.getError(), ((int) @event.getCheckinManager().getProgress().getTotalFilesRemaining()) == 0))
                {
                    if (this.m_control != null)
                    {
                        this.m_control.userCancled();
                    }
                    this.m_manager.setCanceled();
                    return;
                }
                @event.getOptions().setFileSkipped(true);
            }
            if (@event.isFinished())
            {
                // Skipped files go to m_skipped without a sub-hook. Every other finished file
                // fires a post sub-hook with a one-file list in the success slot or the failed
                // slot.
                if (@event.getOptions().isFileSkipped())
                {
                    this.m_skipped.add(@event.getCurrentFile());
                }
                else
                {
                    ViewMemberList list = new ViewMemberList();
                    list.add(@event.getCurrentFile());
                    if (@event.isSuccessful())
                    {
                        this.m_succeded.add(@event.getCurrentFile());
                        this.m_olManager.postSubHookItems(new PostItemsOpEvent(this.m_itemContainer, list, null, null, this));
                    }
                    else
                    {
                        this.m_failed.add(@event.getCurrentFile());
                        this.m_olManager.postSubHookItems(new PostItemsOpEvent(this.m_itemContainer, null, list, null, this));
                    }
                }
            }
        }

        public virtual void startFile(CheckinEvent @event)
        {
            CheckinManager.Progress progress;
            // As in notifyProgress, a cancel stops the manager before any per-file work or hook
            // runs.
            if ((this.m_control != null) && this.m_control.isCanceled())
            {
                this.m_manager.setCanceled();
                return;
            }
            ViewMemberList files = new ViewMemberList();
            files.add(@event.getCurrentFile());
            // Each file gets its own pre sub-hook, matching the post sub-hook fired in
            // notifyProgress.
            this.m_olManager.preSubHookItems(new PreItemsOpEvent(this.m_itemContainer, files, this));
            if (this.m_control != null)
            {
                progress = @event.getCheckinManager().getProgress();
                this.m_control.setSubTitle(progress.getCurrentPhase().getName());
                this.m_control.updateProgress(this.getItemDisplayName(@event.getCurrentFile()), (int) progress.getCurrentPhaseUnitsOfWorkProcessed(), ((int) progress.getCurrentPhaseUnitsOfWorkProcessed()) + ((int) progress.getCurrentPhaseUnitsOfWorkRemaining()));
            }
            if (this.m_reasonContext == null)
            {
                this.m_reasonContext = new TormeLinReasonContext(this.getProgressMeter());
            }
            bool contentsChanged = false;
            try
            {
                // Only a file whose status is NEW counts as having changed contents. If reading
                // the status fails, the flag stays false.
                contentsChanged = @event.getCurrentFile().getStatus().getID() == File.Status.NEW.getID() ? true : false;
            }
            catch (Exception exception)
            {
                Throwable throwable = ThrowableWrapper.wrapThrowable(exception);
            }
            // A null context description sends the file to the custom trigger. A non-null one,
            // including the empty string DefaultAddFileContext returns, is used as it is, without
            // a trigger or a reason prompt.
            string description = this.m_addContext.getDescription();
            bool flag2 = false;
            if (description == null)
            {
                description = CustomTriggerUtil.invokeCustomTrigger(this, this.m_context, @event.getCurrentFile(), @event.getOptions().getBuildLabel(), File.Operation.CHECKIN, this.m_control, this.m_defaultHandler);
                if ((this.m_control != null) && this.m_control.isCanceled())
                {
                    this.m_manager.setCanceled();
                    return;
                }
                // If the trigger gives nothing and the project forces a check-in reason,
                // description stays null. Either way, the reason context is asked next, with any
                // trigger text passed along.
                if (((description == null) || (StringImpl.length(description) == 0)) && this.m_manager.getView().getProject().isForceCheckinReasonRequired())
                {
                    description = null;
                }
                else
                {
                    flag2 = true;
                }
            }
            if ((description == null) || flag2)
            {
                // A null reason means the user cancelled, so the whole run is cancelled rather
                // than just this file skipped.
                description = this.m_reasonContext.getReason(@event.getCurrentFile(), contentsChanged, description);
                if (description == null)
                {
                    if (this.m_control != null)
                    {
                        this.m_control.userCancled();
                    }
                    this.m_manager.setCanceled();
                    return;
                }
                // The description is set on the file only when its status was NEW.
                if (contentsChanged)
                {
                    @event.getCurrentFile().setDescription(description);
                }
            }
            else if (contentsChanged)
            {
                @event.getCurrentFile().setDescription(description);
            }
            // Errors are handled as in notifyProgress: stop when the handler declines to go on,
            // otherwise mark the file skipped.
            if (@event.getError() != null)
            {
                if (!this.m_context.continueError(this.getValidHandler(this.m_control, this.m_defaultHandler), @event.getError(), ((int) @event.getCheckinManager().getProgress().getTotalFilesRemaining()) == 0))
                {
                    if (this.m_control != null)
                    {
                        this.m_control.userCancled();
                    }
                    this.m_manager.setCanceled();
                    return;
                }
                @event.getOptions().setFileSkipped(true);
            }
        }
        #endregion

		/// <summary>
		/// Fixed add settings used when no dialog was shown. There is an empty description and
		/// change package name, the lock type is UNLOCKED, status updates are on, and no labels,
		/// encoding, character set or EOL format are set. The process item is linked only when one
		/// was given, and it is never marked fixed and no editor is shown.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(32)]
		[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/action/AddFileContext;")]
		[com.ms.vjsharp.cor.InnerAttribute()]
		public class DefaultAddFileContext : AddFileContext
		{
            #region Fields
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            [com.ms.vjsharp.cor.JavaFlags(32770)]
            private FileAddOp __outer_this;
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly bool val_markUnlockedFilesReadOnly;
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly Item val_item;
            #endregion

            #region Public Methods
            public virtual string getDescription()
			{
				return "";
			}

			public virtual string getReason()
			{
				return "";
			}

			public virtual int getLockStatus()
			{
				return com.tormelin.ViewMember.LockType.UNLOCKED.getID();
			}

			public virtual bool getDeleteWorkingFiles()
			{
				return false;
			}

			public virtual Label getRevisionLabel()
			{
				return null;
			}

			public virtual Label getBuildLabel()
			{
				return null;
			}

			public virtual com.tormelin.File.CharacterSet getCharacterSet()
			{
				return null;
			}

			public virtual com.tormelin.File.EOLFormat getEOLFormat()
			{
				return null;
			}

			public virtual bool getUpdateStatus()
			{
				return true;
			}

			public virtual Item getProcessItem()
			{
				return this.val_item;
			}

			public virtual bool getLinkProcessItem()
			{
				// The item is linked whenever one was supplied, so a null process item means
				// nothing is attached.
				if (this.val_item != null)
				{
					return true;
				}
				return false;
			}

			public virtual bool getMarkProcessItemFixed()
			{
				return false;
			}

			public virtual bool getShowEditor()
			{
				return false;
			}

			/// <summary>
			/// Carries the read-only setting that actionStarted read from the project, or false if
			/// that read failed.
			/// </summary>
			public virtual bool getMarkUnlockedFilesReadOnly()
			{
				return this.val_markUnlockedFilesReadOnly;
			}

			public virtual com.tormelin.util.Encoding getFileEncoding()
			{
				return null;
			}

			public virtual string getChangePackageName()
			{
				return "";
			}

            #region Java Bridge Constructor
            public DefaultAddFileContext(FileAddOp a, Item b, bool c)
            {
                __outer_this = a;
                if (a == null)
                    ObjectImpl.getClass(a);
                this.val_item = b;
                this.val_markUnlockedFilesReadOnly = c;
            }
            #endregion

            #region Clone Method
            [com.ms.vjsharp.cor.JavaFlags(4227077)]
            
            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
            #endregion

            #region ToString Method
            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            
			public override string ToString()
			{
				return ObjectImpl.jloToString(this);
			}
            #endregion
            #endregion
		}

		/// <summary>
		/// Body handed to the progress meter. run calls doItemAction with the meter's own error
		/// handler as the progress handler and the given handler as the default handler, and shows
		/// any exception through the handler chosen by getValidHandler.
		/// </summary>
		[com.ms.vjsharp.cor.JavaInterfaces("1;java/lang/Runnable;")]
		[com.ms.vjsharp.cor.JavaFlags(32)]
		[com.ms.vjsharp.cor.InnerAttribute()]
		public class CheckinRunnable : Runnable
		{
            #region Fields
            [com.ms.vjsharp.cor.JavaFlags(32770)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            private FileAddOp __outer_this;
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly ItemContainer val_content;
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly OperationControl val_progress;
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly ErrorHandler val_handler;
            #endregion

            #region Public Methods
            public virtual void run()
			{
				try
				{
					// The explicit return still passes through the finally block, so the meter is
					// closed after a successful run as well.
					this.__outer_this.doItemAction(this.val_progress, this.val_content, this.__outer_this.m_progress.getErrorHandler(), this.val_handler);
                    return;
				}
                
				
				catch (Exception exception)
				{
					Throwable throwable1 = ThrowableWrapper.wrapThrowable(exception);
                    
                    ErrorHandler validHandler = this.__outer_this.getValidHandler(this.__outer_this.m_progress, this.val_handler);
                    this.__outer_this.m_context.showError(validHandler, throwable1);
				}
                    finally
				{		 try  {
                    
                            // Calls done on the meter and clears m_progress. Exceptions raised
                            // while closing are wrapped and dropped.
                            if (this.__outer_this.m_progress != null)
                        {
                            OperationControl val_progress = this.__outer_this.m_progress;
                            if (val_progress != null)
                            {
                                val_progress.done();
                                this.__outer_this.m_progress = null;
                            }
                        }
                       }
                     catch (Exception exception2)
                       {
                         Throwable throwable2 = ThrowableWrapper.wrapThrowable(exception2);
                       }
				}
			}
            #region Java Bridge Constructor
            /// <summary>
            /// Stores the progress control, container and default handler that run passes on to
            /// doItemAction.
            /// </summary>
            public CheckinRunnable(FileAddOp a, OperationControl b, ItemContainer c, ErrorHandler d)
            {
                __outer_this = a;
                if (a == null)
                    ObjectImpl.getClass(a);
                this.val_progress = b;
                this.val_content = c;
                this.val_handler = d;
			}
            #endregion

            #region Clone 
            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            [com.ms.vjsharp.cor.JavaFlags(4227077)]
            
			public virtual object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
            #endregion

            #region ToString
            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            
			public override string ToString()
			{
				return ObjectImpl.jloToString(this);
			}
            #endregion
            #endregion
		}
	}
}
