using System;
using System.Runtime.InteropServices;

using java.lang;
using java.io;

using com.ms.vjsharp.lang;

using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action
{
    /// <summary>
    /// This class implements the file checkout operation
    /// </summary>
    public class FileCheckoutOp : MultiItemsOperation, com.tormelin.events.CheckoutListener
    {
        /// <summary>Empty string and is used for comparison</summary>
        private const System.String EMPTY = "";

        /// <summary>Checkout context used for checkout</summary>
        public CheckoutContext m_checkoutContext;

        /// <summary>TormeLin checkout maanger</summary>
        private com.tormelin.CheckoutManager m_manager;

        /// <summary>TormeLin checkout options</summary>
        private com.tormelin.CheckoutOptions m_options;

        /// <summary>Operation listener manager</summary>
        private OperationListenerManager m_olManager;

        /// <summary>Item container</summary>
        private ItemContainer m_itemContainer;

        /// <summary>Original file</summary>
        private com.tormelin.File m_origFile;

        /// <summary>Skipped items list</summary>
        private ViewMemberList m_skipped;

        /// <summary>Succeeded items list</summary>
        private ViewMemberList m_succeded;

        /// <summary>Failed items list</summary>
        private ViewMemberList m_failed;

        /// <summary>Items to be checkouted</summary>
        private IViewMembers m_items;

        /// <summary>Flag to indicate if the user aborted the operation</summary>
        private bool m_aborted;

        /// <summary>Flag to indicate the User input messages to be shown</summary>
        public bool m_prompt = true;

        /// <summary>Flag to indicate if the operation is allowed for ROView</summary>
        private bool m_isEnabledForROView = true;

        /// <summary>Lock type to be used for checkout</summary>
        public int m_lockType = com.tormelin.ViewMember.LockType.UNCHANGED.getID();

        /// <summary>Default Error handler</summary>
        private ErrorHandler m_defaultHandler = null;

        /// <summary>Operation monitor control</summary>
        private OperationControl m_control = null;

        private bool m_useConfig = true;

        /// <summary>do a client Report cache Agent</summary>
        private bool m_reportCacheAgent = true;

        /// <summary>Default constructor.</summary>
        public FileCheckoutOp()
            : base()
        {
            // Each constructor resets every field to its default before applying its own
            // arguments, so no constructor depends on the field initializers.
            m_checkoutContext = null;
            m_olManager = OperationListenerManager.getManager();
            m_items = null;
            m_aborted = false;
            m_prompt = true;
            m_isEnabledForROView = true;
            m_lockType = com.tormelin.ViewMember.LockType.UNCHANGED.getID();
            m_control = null;
            m_useConfig = true;
            m_reportCacheAgent = true;
        }

        /// <summary>Initializes a <see cref="FileCheckoutOp"/> object.</summary>
        /// <param name="prompt">
        /// A <b>boolean</b> value indicating whether user input messages are to be shown i.e. if true.
        /// prompt for User input else check i.e. if false , checkout with the predefined settings
        /// </param>
        /// <param name="lockType">
        /// An <b>int</b> indicating the type of lock  - com.tormelin.ViewMember.LOCK_TYPE_UNCHANGED
        /// </param>
        public FileCheckoutOp(bool prompt, int lockType)
            : base()
        {
            m_checkoutContext = null;
            m_olManager = OperationListenerManager.getManager();
            m_items = null;
            m_aborted = false;
            m_prompt = true;
            m_isEnabledForROView = true;
            m_lockType = com.tormelin.ViewMember.LockType.UNCHANGED.getID();
            m_control = null;
            m_useConfig = true;
            m_reportCacheAgent = true;
            // The arguments are applied after the defaults, so they override the reset values
            // above.
            m_prompt = prompt;
            m_lockType = lockType;
        }

        /// <summary>Initializes a <see cref="FileCheckoutOp"/> object.</summary>
        /// <param name="prompt">
        /// A <b>boolean</b> value indicating whether user input messages are to be shown i.e. if true.
        /// prompt for User input else check i.e. if false , checkout with the predefined settings
        /// </param>
        /// <param name="lockType">
        /// An <b>int</b> indicating the type of lock  - com.tormelin.ViewMember.LOCK_TYPE_UNCHANGED
        /// </param>
        /// <param name="is_Enabled_For_RO_View">
        /// A <b>boolean</b> value to indicate whether the operation is enabled forrAccess using the Read only view
        /// </param>
        public FileCheckoutOp(bool prompt, int lockType, bool is_Enabled_For_RO_View)
            : base()
        {
            m_checkoutContext = null;
            m_olManager = OperationListenerManager.getManager();
            m_items = null;
            m_aborted = false;
            m_prompt = true;
            m_isEnabledForROView = true;
            m_lockType = com.tormelin.ViewMember.LockType.UNCHANGED.getID();
            m_control = null;
            m_useConfig = true;
            m_reportCacheAgent = true;
            m_prompt = prompt;
            m_lockType = lockType;
            // Only this constructor can turn off the operation for a read-only view; the others
            // leave it enabled.
            m_isEnabledForROView = is_Enabled_For_RO_View;
        }

        /// <summary>Initializes a <see cref="FileCheckoutOp"/> object.</summary>
        /// <param name="context">Checkout context</param>
        public FileCheckoutOp(CheckoutContext context)
            : base()
        {
            m_checkoutContext = null;
            m_olManager = OperationListenerManager.getManager();
            m_items = null;
            m_aborted = false;
            m_prompt = true;
            m_isEnabledForROView = true;
            m_lockType = com.tormelin.ViewMember.LockType.UNCHANGED.getID();
            m_control = null;
            m_useConfig = true;
            m_reportCacheAgent = true;
            // A supplied context means the operation never prompts, and actionStarted validates
            // and wraps this context instead of building a new one.
            m_prompt = false;
            m_checkoutContext = context;
        }

        /// <summary>Sets whether the view configuration is shown in the checkout dialog.</summary>
        /// <param name="val">true to show the view configuration</param>
        public virtual void showViewConfiguration(bool val)
        {
            // Read only when actionStarted creates the checkout dialog, so it has to be set before
            // the operation starts.
            m_useConfig = val;
        }

        /// <summary>Clean up the operation</summary>
        public override void cleanup()
        {
            // The listener is removed before the manager reference is cleared, so a released
            // manager never calls back into this operation.
            base.cleanup();
            m_checkoutContext = null;
            m_control = null;
            if (m_manager != null)
            {
                m_manager.removeCheckoutListener(this);
                m_manager = null;
            }
            m_options = null;
        }

        /// <summary>Returns the ID of the action. It is the system standard name of operation </summary>
        /// <returns>the unique operation string</returns> 
        public override System.String getID()
        {
            return "tormelin.file.checkout";
        }

        /// <summary>
        /// Get the skipped user message.
        /// </summary>
        public override System.String getSkippedMessage()
        {
            return null;
        }

        /// <summary>Returns the display name </summary>
        /// <returns>Operation name</returns>
        public override System.String getOperationDisplayName()
        {
            return Res.getString(ResIDs.CHECKOUT_OPERATION_NAME);
        }

        /// <summary>Get the display name of the item.</summary>
        /// <param name="item">Item to get the display name</param>
        /// <returns>The name of the File</returns>
        public override System.String getItemDisplayName(com.tormelin.ViewMember item)
        {
            // The cast assumes a File; isItemEnabled rejects other item types, and notifyProgress
            // passes the original file revision.
            return ((com.tormelin.File) item).getName();
        }

        /// <summary>Retrun the flag indicating the operation is alowwed using ROView or not</summary>
        /// <returns><b>boolean</b> if TRUE operation allowed with ROView else FALSE.</returns>
        public override bool isEnabledForROView()
        {
            return m_isEnabledForROView;
        }

        /// <summary>
        /// Checks if enabled on a single item
        /// This is server for utitlity functions - ProcessFrame is inherited!
        /// </summary>
        /// <param name="item">Item to do checkout</param>
        /// <returns>True if the item is not file or new or ROView</returns>
        public override bool isItemEnabled(com.tormelin.ViewMember item)
        {
            // New files have no server revision to check out.
            if (item.isNew()) //don't handle new files
                return false;
            if (!(item is com.tormelin.File)) // is not a File
                return false;
            if (item.getView() is com.tormelin.viewcomparemerge.MergePreview)
            {
                com.tormelin.viewcomparemerge.Session session =
                    ((com.tormelin.viewcomparemerge.MergePreview) item.getView()).getSession();
                com.tormelin.viewcomparemerge.ItemDifference toOpen =
                    session.getDifferencesForMergedItem((com.tormelin.Item) ((com.tormelin.File) item));
                // A file with an unresolved merge in a merge preview is read-only and cannot be
                // checked out until the merge is resolved.
                if (toOpen != null && toOpen.isUnresolvedFileMerge())
                    return false;
            }
            return true; //allow the checkout option 
        }

        /// <summary>
        /// To indicate if the action need progress dialog
        /// </summary>
        /// <returns>return true always</returns>
        public override bool useProgressDialog()
        {
            return true;
        }

        /// <summary>
        /// This method gets called by the default operation action before performing the
        /// action upon the items.  SubClasses can interject their own
        /// pre-processing of the group of items to be processed, and then call this
        /// method to have the base-class do its initial checks and prep-work on the items.
        /// </summary>
        /// <returns>returns false if there is an error else true</returns>
        public override bool actionStarted(ItemContainer c, ErrorHandler h)
        {
            try
            {
                // A fresh ignore list per run means "ignore all" choices from an earlier checkout
                // do not carry over.
                setIgnoreList(new com.elrevia.tormelin.gui.util.ObjectList());
                m_items = c.getSelectedItems();
                // With an empty selection the context is neither set nor wrapped, and the method
                // still returns true.
                if (m_items.size() > 0)
                {
                    // The first item's view is taken to be the view for the whole selection.
                    com.tormelin.View view = m_items.getAt(0).getView();
                    //remove the items from the preview that are in the unresolved merge state
                    if (view is com.tormelin.viewcomparemerge.MergePreview)
                    {
                        //the items in this selection are readonly and can't be checked out. Remove them.
                        ViewMemberList list = new ViewMemberList(m_items);
                        com.tormelin.viewcomparemerge.Session session =
                            ((com.tormelin.viewcomparemerge.MergePreview) view).getSession();

                        bool prompted = false;
                        // The loop runs backwards so removeAt does not shift the indexes still to
                        // be visited.
                        for (int i = list.size() - 1; i >= 0; i--)
                        {
                            com.tormelin.ViewMember vm = list.getAt(i);
                            if (vm.isDeleted())
                            {
                                // A deleted item in the merge preview is not checked out and
                                // is not part of the unresolved merge detection.
                                list.removeAt(i);
                            }
                            else
                            {
                                com.tormelin.viewcomparemerge.ItemDifference itemDiff =
                                    session.getDifferencesForMergedItem((com.tormelin.Item) vm);
                                if (itemDiff != null && itemDiff.isUnresolvedFileMerge())
                                {
                                    //ask the user whether to proceed with this - the rest of the selection still gets checked
                                    //out?
                                    if (!prompted)
                                    {
                                        // The warning is shown once, for the first unresolved
                                        // merge; after the user accepts, later unresolved items
                                        // are removed without asking again.
                                        if (m_context.okCancelWarn(Res.getString(ResIDs.CHECKOUT_FILESTATUS_UNRESOLVED_MERGE)))
                                            prompted = true;
                                        else
                                        {
                                            // The abort flag tells performItemsAction not to run
                                            // the post-handlers after a cancel.
                                            m_aborted = true;
                                            return false;
                                        }
                                    }
                                    list.removeAt(i);
                                }
                            }
                        }
                        // m_items now holds only the filtered items, but
                        // container.getSelectedItems() still returns the full selection.
                        m_items = list;
                    }

                    // Notify the listeners.
                    m_olManager.preHookItems(new PreItemsOpEvent(c, m_items, this));

                    //check if there is a process item
                    com.tormelin.Item processItem = ProcessItem.getProcessItem(view);

                    // In case we are not using the default CheckoutContext.
                    if (m_prompt || m_checkoutContext == null)
                    {
                        //get the checkout options preferned by the user
                        int lockType = FileUtils.getDefaultCheckoutLock();
                        System.String eolOption = FileUtils.getClientAutoEOL();
                        bool timeStampNow = FileUtils.getClientTimestampNow();
                        com.tormelin.Project project = view.getProject();
                        var markUnlockedFilesReadOnly = FileUtils.getMarkUnlockedFilesReadOnly(project);
                        // Reading the settings before this branch lets the prompt and non-prompt
                        // paths share the same client defaults.
                        if (m_prompt)
                        {
                            // Create the default UI panel.
                            CheckoutFileComponent design = new CheckoutFileComponent(view, m_useConfig, false);
                            m_checkoutContext = design;
                            design.setProcessItem(processItem);
                            design.setItems(m_items);
                            design.setTimeStampNow(timeStampNow);
                            design.setUpdateStatus(true);
                            design.setEOL(eolOption);
                            // The EOL options are disabled when the CAE update-status operation is
                            // available.
                            design.enableEOLOptions(!CAEUpdateStatusOp.isAvailable());
                            design.setLockStatus(lockType);

                            // Show the UI and expect to get OK value back.
                            bool okvalue = m_context.showOKCancel(design, c, getOperationDisplayName(), design);
                            if (okvalue)
                            {
                                // An alternate location must be a directory that already exists or
                                // can be created; the checkout stops before any transfer if it is
                                // not.
                                if (((CheckoutFileComponent) m_checkoutContext).isOverride())
                                {
                                    java.io.File altLoc = m_checkoutContext.getAlternateLocation();
                                    if (altLoc == null)
                                    {
                                        m_context.showError(Res.getString(ResIDs.CHECKOUT_ALTERNATE_PATH_IS_EMPTY_ERROR_MSG));
                                        // Returning false without setting m_aborted makes
                                        // performItemsAction still call the post-handlers.
                                        return false;
                                    }
                                    // Does the directory exist?
                                    if (altLoc.exists())
                                    {
                                        if (!altLoc.isDirectory())
                                        {
                                            m_context.showError(Res.getString(ResIDs.CHECKOUT_ALTERNATE_LOCATION_INVALID_ERROR_MSG));
                                            return false;
                                        }
                                    }
                                    // Create the directory silently.
                                    else if (!altLoc.mkdirs())
                                    {
                                        m_context.showError(Res.getString(ResIDs.CHECKOUT_ALTERNATE_LOCATION_INVALID_ERROR_MSG));
                                        return false;
                                    }
                                }
                            }
                            else
                                return false; //user pressed Cancel
                        }
                        else
                        {
                            //use the defaults
                            lockType = m_lockType;
                            // Create a default UI panel.
                            m_checkoutContext = FileUtils.createDefaultCheckoutContext(lockType, timeStampNow, eolOption, markUnlockedFilesReadOnly);
                        }
                    }
                    else if (m_checkoutContext is CheckoutFileComponent)
                    {
                        // A supplied dialog context skips the prompt, so its alternate location is
                        // checked here in the same way.
                        if (((CheckoutFileComponent) m_checkoutContext).isOverride())
                        {
                            //check whether the given location is Null or existing or ok to create
                            java.io.File altLoc = m_checkoutContext.getAlternateLocation();
                            if (altLoc == null)
                            {
                                m_context.showError(Res.getString(ResIDs.CHECKOUT_ALTERNATE_PATH_IS_EMPTY_ERROR_MSG));
                                return false;
                            }
                            // Does the directory exist?
                            if (altLoc.exists())
                            {
                                if (!altLoc.isDirectory())
                                {
                                    m_context.showError(Res.getString(ResIDs.CHECKOUT_ALTERNATE_LOCATION_INVALID_ERROR_MSG));
                                    return false;
                                }
                            }
                            // Create the directory silently.
                            else if (!altLoc.mkdirs())
                            {
                                m_context.showError(Res.getString(ResIDs.CHECKOUT_ALTERNATE_LOCATION_INVALID_ERROR_MSG));
                                return false;
                            }
                        }
                    }
                    // The context is always wrapped in a cached copy, so the checkout reads fixed
                    // values and not live dialog state.
                    if (FileUtils.verifyCheckoutProcess())
                    {
                        if (m_checkoutContext is CheckoutProcessContext)
                            m_checkoutContext = new CachedCheckoutProcessContext(
                                (CheckoutProcessContext) m_checkoutContext);
                        else
                            m_checkoutContext = new CachedCheckoutProcessContext(
                                m_checkoutContext, processItem, false, false, null, false);
                    }
                    else
                        m_checkoutContext = new CachedCheckoutContext(m_checkoutContext);
                }
            }
            catch (java.io.IOException ioe)
            {
                throw new NestedException(ioe);
            }
            return true;
        }

        /// <summary>
        /// Called after the items were processed; updates the process item and refreshes the container.
        /// </summary>
        public override void actionEnded(ItemContainer c, PostItemsOpEvent @event, ErrorHandler h)
        {
            // Mark the changes on the client side (processItem)
            if (m_checkoutContext is CheckoutProcessContext)
            {
                // The count passed is the whole container selection, not the filtered m_items.
                CheckoutProcessContext cpc = (CheckoutProcessContext) m_checkoutContext;
                FileUtils.updateCheckoutProcessItem(cpc.getProcessItem(), c.getSelectedItems().size(),
                    @event.getSuccess(), cpc.getMarkProcessItemOpen(), cpc.getLinkProcessItem());
                // Marking the process item open gets a "true" notification; any other non-null
                // process item gets "false".
                if (cpc.getMarkProcessItemOpen() && c is IViewContext)
                    ((IViewContext) c).notifyProcessItemChanged(true);
                else if (cpc.getProcessItem() != null && c is IViewContext)
                    ((IViewContext) c).notifyProcessItemChanged(false);
            }

            // Update the tree node if needed.
            c.refreshProperties(@event.getSuccess());
        }

        /// <summary>
        /// Performs the checkout of the selected items, with a progress meter if needed.
        /// </summary>
        public override void performItemsAction(ItemContainer container, ErrorHandler h)
        {
            // The progress total uses the full selection size, even if actionStarted removed
            // merge-preview items.
            IViewMembers items = container.getSelectedItems();
            
            // The flag is cleared first so that a cancel from an earlier run does not stop the
            // post-handlers.
            m_aborted = false;
            if (!actionStarted(container, h))
            {
                // If the user didn't abort, call post-handlers.
                if (!m_aborted)
                {
                    // On failure the post event has empty success and failure lists and lists the
                    // items that were not processed.
                    PostItemsOpEvent ev = new PostItemsOpEvent(container, new ViewMemberList(), new ViewMemberList(),
                        m_items, this);
                    m_olManager.postHookItems(ev);
                }
                return;
            }

            if (useProgressDialog())
            {
                // The progress meter is set before the runnable starts, because CheckoutRunnable
                // reads and clears m_progress.
                m_progress = DialogUtils.createProgressMeter(container);
                OperationControl fControl = m_progress;
                java.lang.Runnable runnable = new CheckoutRunnable(this, fControl, container, h);

                m_progress.setSubTitle(Res.getString(ResIDs.CHECKOUT_SUBTITLE));
                m_progress.start(getOperationDisplayName(), items.size(), runnable);
            }
            else
                doItemAction((OperationControl) null, container, h, h);
        }

        /// <summary>
        /// Transfer the information from FileContext to CheckoutOptions
        /// </summary>
        private void transferContext()
        {
            if (m_checkoutContext != null)
            {
                com.tormelin.ViewConfiguration viewConfiguration = m_checkoutContext.getViewConfiguration();
                if (viewConfiguration != null)
                {
                    // Only the first matching configuration kind applies: label, then time, then
                    // tip, then promotion state.
                    if (viewConfiguration.isLabelBased())
                        m_options.setCheckoutByLabel(viewConfiguration.getLabel());
                    else if (viewConfiguration.isTimeBased())
                        m_options.setCheckoutByDate(viewConfiguration.getTime());
                    else if (viewConfiguration.isTip())
                        m_options.setCheckoutTip();
                    else if (viewConfiguration.isPromotionStateBased())
                        m_options.setCheckoutByPromotionState(viewConfiguration.getPromotionState());
                }
                System.String eol = m_checkoutContext.getEOL();
                if (eol != null)
                {
                    // Only LF, CR or CRLF set a fixed format; any other non-null string leaves the
                    // EOL format unchanged.
                    if (StringImpl.equals(eol, "\n"))
                        m_options.setEOLFormat(com.tormelin.File.EOLFormat.FIXED_LF);
                    else if (StringImpl.equals(eol, "\r"))
                        m_options.setEOLFormat(com.tormelin.File.EOLFormat.FIXED_CR);
                    else if (StringImpl.equals(eol, "\r\n"))
                        m_options.setEOLFormat(com.tormelin.File.EOLFormat.FIXED_CRLF);
                }
                else
                    m_options.setEOLFormat((com.tormelin.File.EOLFormat) null);
                m_options.setForceCheckout(m_checkoutContext.isForceCheckout());
                // The lock status is an int ID and is turned back into a LockType here.
                m_options.setLockType(com.tormelin.ViewMember.LockType.fromID(m_checkoutContext.getLockStatus()));
                m_options.setRestoreFileOnError(true);
                m_options.setTimeStampNow(m_checkoutContext.getTimeStampNow());
                m_options.setUpdateStatus(m_checkoutContext.getUpdateStatus());
                m_options.setFileEncoding(m_checkoutContext.getFileEncoding());
                m_options.setMarkUnlockedFilesReadOnly(m_checkoutContext.getMarkUnlockedFilesReadOnly());
                m_options.setKeywordExpansionEnabled(true);
            }
        }

        /// <summary>
        /// Checks out a single file item.
        /// </summary>
        /// <returns>0 on success, 1 if the item is not a file, 2 if the checkout failed</returns>
        public override int performSingleItemAction(com.tormelin.ViewMember item, bool last, ItemContainer container, OperationControl progress, ErrorHandler h)
        {
            // Returns 1 for null or non-file items, without calling checkout.
            if (item == null || (!(item is com.tormelin.File)))
                return 1;

            try
            {
                // The boolean result of FileUtils.checkout becomes 0 for success and 2 for
                // failure. The configuration chosen in the dialog picks the revision.
                return FileUtils.checkout(m_checkoutContext, (com.tormelin.File) item,
                                           m_origFile, getProgressMeter(), h, false) ? 0
                                       : 2;
            }
            catch (java.io.IOException e)
            {
                throw new NestedException(e);
            }
        }

        /// <summary>
        /// Handles the progress events of the checkout manager: updates the progress meter,
        /// handles errors and notifies the listeners about finished files.
        /// </summary>
        /// <param name="event">The checkout event</param>
        public virtual void notifyProgress(com.tormelin.events.CheckoutEvent @event)
        {
            // Progress and cancel handling only happen when a control is set; error handling below
            // runs either way.
            if (m_control != null)
            {
                // Cancelling returns right away, so this event's error and completion are not
                // recorded.
                if (m_control.isCanceled())
                {
                    //tell the TormeLin api to cancel
                    m_manager.setCanceled();
                    return;
                }

                com.tormelin.CheckoutManager.Progress p = @event.getCheckoutManager().getProgress();
                if (@event.isMPXCacheAgentThread())
                {
                    m_control.setSubTitle(Res.formatKey(ResIDs.CA_CHECKOUT_SUBTITLE,
                        new System.Object[]{p.getCurrentPhase().getName()}));
                }
                else
                {
                    m_control.setSubTitle(Res.formatKey(ResIDs.TORMELIN_CHECKOUT_SUBTITLE,
                        new System.Object[]{p.getCurrentPhase().getName()}));
                }
                // The total is processed plus remaining units for the current phase; for example
                // 30 processed and 70 remaining shows 30 of 100.
                m_control.updateProgress(getItemDisplayName(@event.getOriginalRevision()),
                    (int) p.getCurrentPhaseUnitsOfWorkProcessed(),
                    (int) p.getCurrentPhaseUnitsOfWorkProcessed() + (int) p.getCurrentPhaseUnitsOfWorkRemaining());
            }

            //handle error
            if (@event.getError() != null)
            {
                java.lang.Throwable error = @event.getError();
                // An error type ignored earlier with "ignore all" skips the file without asking
                // the user again.
                if (isIgnored(error))
                {
                    @event.getOptions().setFileSkipped(true);
                    return;
                }

                // The last argument is true when no files remain, which marks this error as
                // belonging to the final file.
                ErrorHandlerOption result =
                    m_context.ignoreError(getValidHandler(m_control, m_defaultHandler), error,
                        @event.getCheckoutManager().getProgress().getSummaryStatistics().
                            getTotalFilesRemaining() == 0);

                // A cancel also marks the control as user-cancelled, so the meter reports a cancel
                // and not a failure.
                if (result.Equals(ErrorHandlerOption.CANCEL))
                {
                    //cancel
                    if (m_control != null)
                        m_control.userCancled();
                    m_manager.setCanceled();
                    return;
                }

                else if (result.Equals(ErrorHandlerOption.IGNORE_ALL))
                {
                    //add to ignore list
                    addIgnoreList(@event.getError());
                    @event.getOptions().setFileSkipped(true);
                }
                else //just ignore
                    @event.getOptions().setFileSkipped(true);
            }

            //do post item
            if (@event.isFinished() && (!@event.getOptions().isFileSkipped()))
            {
                com.tormelin.File origRevision = @event.getOriginalRevision();
                ViewMemberList originalFileList = new ViewMemberList(origRevision);
                if (@event.isSuccessful())
                {
                    com.tormelin.File result = @event.getCheckoutRevision();
                    linkProcessItem(result);
                    m_succeded.add(origRevision);
                    m_olManager.postSubHookItems(new PostItemsOpEvent(m_itemContainer, originalFileList, null, null, this));
                }
                else
                {
                    m_failed.add(origRevision);
                    // The failure event uses the item container as its source.
                    m_olManager.postSubHookItems(new PostItemsOpEvent(m_itemContainer, null, originalFileList, null, this));
                }
            }
        }

        /// <summary>
        /// Links the checked out revision to the process item using the revision label.
        /// </summary>
        /// <param name="file">The checked out revision</param>
        private void linkProcessItem(com.tormelin.File file)
        {
            if (m_checkoutContext is CheckoutProcessContext)
            {
                CheckoutProcessContext cpc = ((CheckoutProcessContext) m_checkoutContext);
                com.tormelin.Label lb = cpc.getRevisionLabel();
                // With no revision label the revision is not linked to the process item.
                if (lb != null)
                {
                    //link the newly checkedout revision to the process using the label
                    //if the option asks so, move the label to the new revision
                    if (cpc.getMoveLabelIfAssigned())
                        lb.moveItem(file);
                    else
                    {
                        //else just attach the label
                        com.tormelin.Label[] labels = ((com.tormelin.ViewMember) file).getAttachedLabels();
                        // The label is attached only when it is not already on the revision, so it
                        // is never attached twice.
                        bool bFound = false;
                        for (int i = 0; i < labels.Length; i++)
                        {
                            if (labels[i].getID() == lb.getID())
                            {
                                bFound = true;
                                break;
                            }
                        }
                        if (!bFound)
                            lb.attachTo(file);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the checkout of the items under the progress meter.
        /// </summary>
        public class CheckoutRunnable : java.lang.Runnable
        {
            private FileCheckoutOp m_op;

            public readonly ItemContainer container;

            public readonly OperationControl control;

            public readonly ErrorHandler handler;

            public CheckoutRunnable(FileCheckoutOp op, OperationControl control, ItemContainer container, ErrorHandler handler)
            {
                m_op = op;
                this.control = control;
                this.container = container;
                this.handler = handler;
            }

            public virtual void run()
            {
                try
                {
                    // The progress meter's error handler is passed together with the caller's
                    // handler.
                    m_op.doItemAction(control, container, m_op.m_progress.getErrorHandler(), handler);
                }
                catch (System.Exception ex)
                {
                    java.lang.Throwable throwable = ThrowableWrapper.wrapThrowable(ex);
                    m_op.m_context.showError(m_op.m_progress.getErrorHandler(), throwable);
                }
                finally
                {
                    // done() is called and m_progress cleared whether the run ends normally or
                    // with an error; the inner null test rechecks the value after it was read into
                    // a local.
                    if (m_op.m_progress != null)
                    {
                        OperationControl progress = m_op.m_progress;
                        if (progress != null)
                        {
                            progress.done();
                        }
                        m_op.m_progress = null;
                    }
                }
            }
        }
    }
}
