/*
 * Defines the GUI's action types. OperationStatistics runs a small timing state machine (0 not
 * started, 1 running, 2 paused, 3 ended) from timestamp fields and files ServerCommandEvents by
 * the state they arrive in. Plugin is an operation base class holding a string-keyed property
 * table. PreItemsOpEvent and PostItemsOpEvent carry item sets to OperationListenerManager hooks,
 * and ProcessItemClear calls those hooks in pre, pre-sub, post-sub, post order around its change.
 * The remaining classes act on process items or on the desktop's active view: ProjectExitOp saves
 * settings and workspace shortcut files, closes merge previews and dirty editors, and only exits
 * if none of these refuse.
 */
namespace com.elrevia.tormelin.gui.model.action {
    using System;
    using java.util;
    using com.elrevia.tormelin;
    using com.elrevia.tormelin.gui.util;
    using com.tormelin;
    using com.tormelin.events;
    using com.elrevia.tormelin.gui.model;
    using ProcessItem = com.elrevia.tormelin.gui.model.ProcessItem;
    using System.Runtime.CompilerServices;
    using com.tormelin.exceptions;
    using com.elrevia.tormelin.gui.view;
    using com.tormelin.viewcomparemerge;
    using com.ms.vjsharp.cor;

    /// <summary>
    /// Timing record for one operation. The state is not stored; getOperationState derives it from
    /// which timestamp fields are non-negative, with -1 meaning unset.
    /// </summary>
    [JavaInterfaces("1;com/elrevia/tormelin/gui/model/action/IOperationStatistics;")]
    public class OperationStatistics : IOperationStatistics {
        /// <summary>
        /// All timestamps at -1 make getOperationState report 0 until setOperationState(1) is
        /// called.
        /// </summary>
        public OperationStatistics() : 
                base() {
            m_startTime = -1;
            m_lastStart = -1;
            m_endTime = -1;
            m_pauseTime = -1;
            m_totalTime = 0;
            m_serverCommands = new java.util.Vector();
            m_idleServerCommands = new java.util.Vector();
        }
        
        /// <summary>
        /// Moves between states, acting only when the current state is an expected predecessor; any
        /// other request is ignored. Example: start at 1000, pause at 1500 (total 500), resume at
        /// 2000, end at 2300 (total 800), and operation time is 2300 - 1000 = 1300.
        /// </summary>
        public virtual void setOperationState(int state) {
            switch (state) {
                // Requesting state 0 changes nothing, so this method never returns an object to
                // state 0.
                case 0:
                    break;
                case 1:
                    // Only a start from state 0 resets the record; a request for state 1 while
                    // already in state 1 or 3 falls through both branches and is ignored.
                    if (getOperationState() == 0) {
                        m_startTime = java.lang.System.currentTimeMillis();
                        m_lastStart = m_startTime;
                        m_pauseTime = -1;
                        m_endTime = -1;
                        m_totalTime = 0;
                    }
                    else if (getOperationState() == 2) {
                        // Resuming opens a new interval without touching m_totalTime, so the
                        // paused gap is not counted as running time.
                        m_lastStart = java.lang.System.currentTimeMillis();
                        m_pauseTime = -1;
                    }
                    break;
                case 2:
                    if (getOperationState() == 1) {
                        m_pauseTime = java.lang.System.currentTimeMillis();
                        // Adds the interval that just closed. Clearing m_lastStart leaves no open
                        // interval behind.
                        m_totalTime = (m_totalTime + (m_pauseTime - m_lastStart));
                        m_lastStart = -1;
                    }
                    break;
                case 3:
                    if (getOperationState() == 1) {
                        // Ending while running closes the last interval into m_totalTime before
                        // clearing m_lastStart.
                        m_endTime = java.lang.System.currentTimeMillis();
                        m_totalTime = (m_totalTime + (m_endTime - m_lastStart));
                        m_lastStart = -1;
                    }
                    else if (getOperationState() == 2) {
                        // Ending while paused takes the pause moment as the end, so time spent
                        // paused after that point is outside the operation time. m_pauseTime is
                        // cleared, but m_endTime >= 0 now makes the state 3.
                        m_endTime = m_pauseTime;
                        m_pauseTime = -1;
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Precedence is end, then pause, then running. The transitions clear the other marks, so
        /// normally only one of them is set.
        /// </summary>
        public virtual int getOperationState() {
            if ((m_endTime >= 0)) {
                return 3;
            }
            if ((m_pauseTime >= 0)) {
                return 2;
            }
            if ((m_lastStart >= 0)) {
                return 1;
            }
            return 0;
        }
        
        /// <summary>
        /// Maps a selector to a figure in milliseconds. Unknown selectors return -1. Selectors 5, 7
        /// and 8 use getOperationTime, which is only meaningful in state 3. Before that m_endTime
        /// is -1, so with a start of 1000 selector 8 gives -1001.
        /// </summary>
        public virtual long getTimeValue(int time) {
            switch (time) {
                case 0:
                    return m_startTime;
                case 1:
                    return m_endTime;
                case 2:
                    return m_totalTime;
                case 3:
                    return this.getServerTime();
                case 4:
                    return this.getClientTime();
                // Operation time minus running time is the paused time. With the numbers above:
                // 1300 - 800 = 500.
                case 5:
                    return (this.getOperationTime() - m_totalTime);
                case 6:
                    return this.getIdleServerTime();
                // The paused time minus the server time spent on commands that arrived while
                // paused. Example: 500 - 120 = 380.
                case 7:
                    return ((this.getOperationTime() - m_totalTime) 
                                - this.getIdleServerTime());
                case 8:
                    return this.getOperationTime();
            }
            return -1;
        }
        
        /// <summary>
        /// Commands arriving in state 1 go to m_serverCommands and those in state 2 go to
        /// m_idleServerCommands. In states 0 and 3 they are dropped. Synchronization is on the
        /// instance, which the readers below share.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void addServerCommand(ServerCommandEvent e) {
            if ((this.getOperationState() == 1)) {
                m_serverCommands.addElement(((object)(e)));
            }
            else if ((this.getOperationState() == 2)) {
                m_idleServerCommands.addElement(((object)(e)));
            }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual ServerCommandEvent[] getServerCommands() {
            ServerCommandEvent[] ret;
            int size = m_serverCommands.size();
            ret = new ServerCommandEvent[size];
            m_serverCommands.copyInto(((object[])(ret)));
            return ret;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual ServerCommandEvent[] getIdleServerCommands() {
            ServerCommandEvent[] ret;
            int size = m_idleServerCommands.size();
            ret = new ServerCommandEvent[size];
            m_idleServerCommands.copyInto(((object[])(ret)));
            return ret;
        }
        
        /// <summary>
        /// Sums getCommandTime over the commands recorded while running. The result is 0 when none
        /// were recorded.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private long getServerTime() {
            long total = 0;
            for (int x = 0; (x < m_serverCommands.size()); x++) {
                ServerCommandEvent e = ((ServerCommandEvent)(m_serverCommands.elementAt(x)));
                total = (total + e.getCommandTime());
            }
            return total;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        private long getIdleServerTime() {
            long total = 0;
            for (int x = 0; (x < m_idleServerCommands.size()); x++) {
                ServerCommandEvent e = ((ServerCommandEvent)(m_idleServerCommands.elementAt(x)));
                total = (total + e.getCommandTime());
            }
            return total;
        }
        
        /// <summary>
        /// Running time not accounted for by server commands. Example: total 800 with commands
        /// summing 300 gives 500.
        /// </summary>
        private long getClientTime() {
            return (m_totalTime - this.getServerTime());
        }
        
        /// <summary>
        /// Start to end, including pauses.
        /// </summary>
        private long getOperationTime() {
            return (m_endTime - m_startTime);
        }
        
        /// <summary>
        /// base.MemberwiseClone makes a shallow copy, so the copy shares both Vector instances with
        /// this object.
        /// </summary>
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [JavaFlags(4227077)]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        /// <summary>
        /// Wall-clock milliseconds from java.lang.System.currentTimeMillis at the start from state
        /// 0; -1 before that.
        /// </summary>
        private long m_startTime;
        
        /// <summary>
        /// Start of the currently open running interval; -1 whenever no interval is open.
        /// </summary>
        private long m_lastStart;
        
        /// <summary>
        /// End of the operation; once non-negative it makes getOperationState return 3.
        /// </summary>
        private long m_endTime;
        
        /// <summary>
        /// Moment of the current pause; -1 when not paused.
        /// </summary>
        private long m_pauseTime;
        
        /// <summary>
        /// Sum of closed running intervals only. An open interval is not added until a pause or
        /// end.
        /// </summary>
        private long m_totalTime;
        
        /// <summary>
        /// ServerCommandEvent objects received in state 1.
        /// </summary>
        private java.util.Vector m_serverCommands;
        
        /// <summary>
        /// ServerCommandEvent objects received in state 2.
        /// </summary>
        private java.util.Vector m_idleServerCommands;
        
        [JavaFlags(4227073)]
        public override System.String ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
    
    
    /// <summary>
    /// Abstract operation that keeps arbitrary properties in m_keys. keepFocus returns true.
    /// initialize and finalizePlugin are empty hooks for subclasses to override.
    /// </summary>
    public abstract class Plugin : Operation {
        public Plugin() : 
                base() {
            // The table has to exist before putValue on the next line writes into it.
            m_keys = new com.elrevia.tormelin.gui.util.Hashtable();
            // Every plugin starts as the desktop type. A subclass constructor runs after this one
            // and can overwrite the entry with ITEM_PLUGIN_TYPE.
            this.putValue(PLUGIN_TYPE_KEY, DESKTOP_PLUGIN_TYPE);
        }
        
        public override bool keepFocus() {
            return true;
        }

        public virtual void initialize() {
        }
        
        public virtual void finalizePlugin() {
        }
        
        /// <summary>
        /// Writes into the same table getValue reads, keyed by the string.
        /// </summary>
        public virtual void putValue(System.String key, System.Object value) {
            m_keys.put(((object)(key)), value);
        }
        
        public virtual System.Object getValue(System.String key) {
            return m_keys.get(((object)(key)));
        }
        
        /// <summary>
        /// DESKTOP_PLUGIN_TYPE and ITEM_PLUGIN_TYPE are values stored under PLUGIN_TYPE_KEY. The
        /// other *_KEY constants are property names for putValue and getValue.
        /// </summary>
        public const System.String DESKTOP_PLUGIN_TYPE = "DesktopPluginType";
        
        public const System.String ITEM_PLUGIN_TYPE = "ItemPluginType";
        
        public const System.String PLUGIN_TYPE_KEY = "PluginTypeKey";
        
        public const System.String SHORTCUT_KEY = "ShortcutKey";
        
        public const System.String ACTION_INFO_KEY = "ActionInfoKey";
        
        public const System.String ICON_INFO_KEY = "IconInfoKey";
        
        public const System.String OPTIONS_NAME_KEY = "OptionsNameKey";
        
        public const System.String OPTIONS_PANEL_KEY = "OptionsPanelKey";
        
        private com.elrevia.tormelin.gui.util.Hashtable m_keys;
    }
    
    
    /// <summary>
    /// Outcome of an items operation, handed to post hooks. Callers may pass null for any of the
    /// three sets; ProcessItemClear passes null for failed and skipped on success.
    /// </summary>
    public class PostItemsOpEvent : EventObject {
        public PostItemsOpEvent(System.Object source, IViewMembers success, IViewMembers failed, IViewMembers skipped, ItemsOperation op) : 
                base(((object)(source))) {
            m_success = null;
            m_failed = null;
            m_skipped = null;
            m_success = success;
            m_failed = failed;
            m_skipped = skipped;
            m_operation = op;
        }
        
        public virtual IViewMembers getSuccess() {
            return m_success;
        }
        
        public virtual IViewMembers getFailed() {
            return m_failed;
        }
        
        public virtual IViewMembers getSkipped() {
            return m_skipped;
        }
        
        public virtual ItemsOperation getOperation() {
            return m_operation;
        }
        
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [JavaFlags(4227077)]
        public override System.Object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        private const long serialVersionUID = 1;
        
        private IViewMembers m_success;
        
        private IViewMembers m_failed;
        
        private IViewMembers m_skipped;
        
        private ItemsOperation m_operation;
    }
    
    
    /// <summary>
    /// Items about to be processed and the operation doing it, handed to pre hooks before any
    /// change is made.
    /// </summary>
    public class PreItemsOpEvent : EventObject {
        public PreItemsOpEvent(System.Object source, IViewMembers items, ItemsOperation op) : 
                base(((object)(source))) {
            m_items = null;
            m_items = items;
            m_operation = op;
        }
        
        public virtual IViewMembers getItems() {
            return m_items;
        }
        
        public virtual ItemsOperation getOperation() {
            return m_operation;
        }
        
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [JavaFlags(4227077)]
        public override System.Object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        private IViewMembers m_items;
        
        private ItemsOperation m_operation;
    }
    
    
    /// <summary>
    /// Clears the process item of the view reached through an IViewContext context.
    /// </summary>
    public class ProcessItemClear : Operation {
        public ProcessItemClear() : 
                base() {
        }
        
        /// <summary>
        /// Returns null for contexts that are not IViewContext. isEnabled and performAction both
        /// treat null as nothing to do.
        /// </summary>
        private View getView(System.Object context) {
            if ((context is IViewContext)) {
                return ((IViewContext)(context)).getView();
            }
            return null;
        }
        
        /// <summary>
        /// Enabled only when there is a view and ProcessItem.getProcessItemID for it returns
        /// something other than -1.
        /// </summary>
        public override bool isEnabled(System.Object context, ErrorHandler h) {
            View v = this.getView(context);
            if ((((object)(v)) != null && (ProcessItem.getProcessItemID(v) != -1))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Calls the listener hooks in a fixed nesting: pre, pre-sub, the change, post-sub, post.
        /// The items list is newly created and nothing is added to it here, so listeners receive no
        /// item members.
        /// </summary>
        public override void performAction(System.Object context, ErrorHandler h) {
            View v = this.getView(context);
            if ((((object)(v)) == null)) {
                return;
            }
            OperationListenerManager opLstnr = OperationListenerManager.getManager();
            ViewMemberList items = new ViewMemberList();
            try {
                opLstnr.preHookItems(new PreItemsOpEvent(context, items, this));
                opLstnr.preSubHookItems(new PreItemsOpEvent(context, items, this));
                ProcessItem.clearProcessItem(v);
                // This cast cannot fail, because getView returned a non-null view only for an
                // IViewContext.
                IViewContext vc = ((IViewContext)(context));
                // Tells the context that its process item changed before the post hooks run, so
                // listeners see the cleared state.
                vc.notifyProcessItemChanged(false);
                opLstnr.postSubHookItems(new PostItemsOpEvent(context, items, null, null, this));
                opLstnr.postHookItems(new PostItemsOpEvent(context, items, null, null, this));
                com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage((this.getID() + (" " + v.getDisplayName())));
            }
            catch (Exception e) {
                // On failure the sub post hook gets the list in the failed position. The outer
                // post hook still runs, so listeners that saw the pre events also get post events.
                // The error is then shown.
                opLstnr.postSubHookItems(new PostItemsOpEvent(context, null, items, null, this));
                opLstnr.postHookItems(new PostItemsOpEvent(context, items, null, null, this));
                m_context.showError(com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e));
            }
        }

        public override System.String getID() {
            return "tormelin.item.clearprocessitem";
        }
    }
    
    
    /// <summary>
    /// Makes one selected item the process item of a view. The constructors choose the target view:
    /// the default uses the item's own view, prompt mode asks the user for one, and the View
    /// constructor fixes it.
    /// </summary>
    public class ProcessItemSet : MultiItemsOperation {
        public ProcessItemSet() : 
                base() {
            m_view = null;
            m_prompt = false;
        }
        
        public ProcessItemSet(bool prompt) : 
                base() {
            m_view = null;
            m_prompt = false;
            m_prompt = prompt;
        }
        
        public ProcessItemSet(View view) : 
                base() {
            m_view = null;
            m_prompt = false;
            m_view = view;
            m_prompt = false;
        }

        public override System.String getID() {
            return "tormelin.item.setactiveprocess";
        }

        [JavaFlags(4)]
        public override int getMaxSelection() {
            return 1;
        }

        [JavaFlags(4)]
        public override bool useProgressDialog() {
            return false;
        }

        [JavaFlags(4)]
        public override System.String getSkippedMessage() {
            return null;
        }
        
        /// <summary>
        /// In prompt mode the target view is not known until the dialog, so only the item's type is
        /// checked. Otherwise the item is disabled if it is already the target view's process item,
        /// and must pass isPotentialProcessItem for that view's project.
        /// </summary>
        [JavaFlags(4)]
        public override bool isItemEnabled(ViewMember item) {
            if (m_prompt) {
                // Assumes every item reaching this path is a TypedResource; the cast throws
                // otherwise.
                return ProcessItem.isPotentialProcessItemType(((TypedResource)(item)).getType());
            }
            View v = ((m_view != null) 
                        ? m_view 
                        : item.getView());
            Item currProcessItm = ProcessItem.getProcessItem(v);
            if (((currProcessItm != null) && ((ViewMember)(currProcessItm)).Equals(((object)(item))))) {
                return false;
            }
            return ProcessItem.isPotentialProcessItem(v.getProject(), ((Item)(item)));
        }
        
        [JavaFlags(4)]
        public override bool isEnabledForROView() {
            return true;
        }
        
        [JavaFlags(4)]
        public override bool actionStarted(ItemContainer c, ErrorHandler h) {
            return true;
        }
        
        [JavaFlags(4)]
        public override void actionEnded(ItemContainer c, PostItemsOpEvent @event, ErrorHandler h) {
            IViewMembers successful = @event.getSuccess();
            if ((successful.size() > 0)) {
                if ((c is IViewContext)) {
                    ((IViewContext)(c)).notifyProcessItemChanged(false);
                }
                else {
                    c.refreshProperties(successful);
                }
            }
        }
        
        [JavaFlags(4)]
        public override System.String getItemDisplayName(ViewMember item) {
            return null;
        }
        
        [JavaFlags(4)]
        public override System.String getOperationDisplayName() {
            return null;
        }
        
        [JavaFlags(4)]
        public override int performSingleItemAction(ViewMember vm, bool last, ItemContainer container, OperationControl progress, ErrorHandler h) {
            if ((!(vm is Item))) {
                return 1;
            }
            Item item = ((Item)(vm));
            // Unsaved items are rejected with a message before any dialog opens.
            if (((TypedResource)(item)).isNew()) {
                m_context.showError(Res.getString(ResIDs.CANNOT_SET_UNSAVED_ITEM_AS_PROCESS_ITEM_ERROR_MSG));
                return 1;
            }
            try {
                View v;
                if (m_prompt) {
                    // The dialog starts on the item's own view. The same component is passed as
                    // the dialog content and as its OkEnabler.
                    SelectProjectViewComponent spvc = new SelectProjectViewComponent();
                    spvc.setSelectedView(item.getView());
                    if (m_context.showOKCancel(((object)(spvc)), ((OkEnabler)(spvc)), ((object)(container)), ApplicationName.getName(), null)) {
                        v = spvc.getSelectedView();
                    }
                    else {
                        return 2;
                    }
                }
                else {
                    v = ((m_view == null) 
                                ? item.getView() : m_view);
                }
                // Checked again here because in prompt mode isItemEnabled checked only the type,
                // not the chosen view's project.
                if ((!ProcessItem.isPotentialProcessItem(v.getProject(), item))) {
                    m_context.showError(ProcessItem.getProcessItemErrorMsg());
                    return 1;
                }
                ProcessItem.setProcessItem(item, v);
            }
            catch (Exception t) {
                // Any failure, including from the dialog or from setProcessItem, leaves this
                // method as a NestedException instead of a return code.
                throw new NestedException(com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(t));
            }
            return 0;
        }
        
        /// <summary>
        /// Fixed target view; null means each item's own view is used.
        /// </summary>
        private View m_view;
        
        /// <summary>
        /// When true, the target view comes from the SelectProjectViewComponent dialog and m_view
        /// is not used.
        /// </summary>
        private bool m_prompt;
    }
    
    
    /// <summary>
    /// Opens the access rights viewer for the active view's project and server, then logs the
    /// operation ID with the project name.
    /// </summary>
    public class ProjectAccessRightsOp : DesktopOperation {
        public ProjectAccessRightsOp() : 
                base() {
        }
        
        public override void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler) {
            View v = desktop.getActiveView();
            if ((v != null)) {
                m_context.showAccessRightsViewer(desktop, v.getProject(), v.getServer());
                com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage((this.getID() + (" " + v.getProject().getDisplayName())));
            }
        }
        
        /// <summary>
        /// Enabled only while the desktop has an active view, the same check performDesktopAction
        /// makes.
        /// </summary>
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler) {
            return (desktop.getActiveView() != null);
        }

        public override System.String getID() {
            return "tormelin.project.accessrights";
        }
    }
    
    
    /// <summary>
    /// Closes the desktop's active view and logs the operation ID.
    /// </summary>
    public class ProjectCloseOp : DesktopOperation {
        public ProjectCloseOp() : 
                base() {
        }
        
        public override void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler) {
            desktop.closeActiveView();
            com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(getID());
        }
        
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler) {
            return (desktop.getActiveView() != null);
        }

        public override System.String getID() {
            return "tormelin.project.close";
        }
    }
    
    
    /// <summary>
    /// Shows the connection properties of the active view's server in an OK dialog, then logs the
    /// ID with the project name.
    /// </summary>
    public class ProjectConnectionPropsOp : DesktopOperation {
        public ProjectConnectionPropsOp() : 
                base() {
        }
        
        public override void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler) {
            View v = desktop.getActiveView();
            if ((v != null)) {
                ConnectionPropertiesComponent propsView = new ConnectionPropertiesComponent();
                propsView.setServer(v.getServer());
                m_context.showOK(propsView, desktop, Res.getString(ResIDs.CONNECTION_PROPERTIES_DIALOG_TITLE));
                com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage((this.getID() + (" " + v.getProject().getDisplayName())));
            }
        }
        
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler) {
            return (desktop.getActiveView() != null);
        }

        public override System.String getID() {
            return "tormelin.project.props";
        }
    }
    
    
    /// <summary>
    /// Deletes the active view's project after two confirmations: a yes/no message, then a
    /// DeleteConfirmComponent dialog showing the project name.
    /// </summary>
    public class ProjectDeleteOp : DesktopOperation {
        public ProjectDeleteOp() : 
                base() {
        }
        
        public override void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler) {
            if ((desktop.getActiveView() != null)) {
                View v = desktop.getActiveView();
                OperationLoggingContext logCtx = m_context;
                string msgKey = ResIDs.DELETE_ITEM_CONFIRMATION_MSG;
                object[] confirmArgs = new object[1];
                confirmArgs[0] = Res.getString(ResIDs.PROJECT_ITEM_NAME);
                if (logCtx.yesNoMessage(Res.formatKey(msgKey, confirmArgs), false, 0)) {
                    // Captured before removal so the name is still available for the confirmation
                    // dialog, the information message and the log line.
                    string itemName = v.getProject().getName();
                    DeleteConfirmComponent dcc = new DeleteConfirmComponent(itemName, Res.getString(ResIDs.PROJECT_ITEM_NAME), Res.getString(ResIDs.PROJECT_ITEM_NAME_TITLE_CASE));
                    if (m_context.showOKCancel(dcc, desktop, ApplicationName.getName(), dcc)) {
                        try {
                            Project p = v.getProject();
                            // The recent-projects entry is removed before p.remove(). If remove
                            // throws, the entry is already gone and the error is shown without the
                            // view being closed.
                            desktop.removeRecentProject(p);
                            p.remove();
                            OperationLoggingContext logCtx2 = m_context;
                            string deletedKey = ResIDs.DELETE_ITEM_CONFIRM_ITEM_DELETED_MSG;
                            object[] deletedArgs = new object[2];
                            deletedArgs[0] = Res.getString(ResIDs.PROJECT_ITEM_NAME_TITLE_CASE);
                            deletedArgs[1] = itemName;
                            logCtx2.showInformation(Res.formatKey(deletedKey, deletedArgs));
                            // The view is closed only after removal succeeded and the information
                            // message was shown.
                            desktop.closeActiveView();
                            com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage((this.getID() + (" " + itemName)));
                        }
                        catch (Exception e) {
                            m_context.showError(com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e));
                        }
                    }
                }
            }
        }
        
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler) {
            return (desktop.getActiveView() != null);
        }
        
        public override System.String getID() {
            return "tormelin.project.delete";
        }
    }
    
    
    /// <summary>
    /// Exits the application after saving state, unless closing a merge preview or saving dirty
    /// editors refuses.
    /// </summary>
    public class ProjectExitOp : DesktopOperation {
        public ProjectExitOp() : 
                base() {
        }
        
        /// <summary>
        /// User settings, window state and workspace shortcuts are saved before the checks, so they
        /// are written even when exit is then cancelled. An exception anywhere in the try leaves
        /// needToExit true, so the finally block still exits.
        /// </summary>
        public override void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler) {
            bool needToExit = true;
            try {
                ServerConnectionsModel scm = ServerConnectionsModel.getDefault();
                desktop.saveUserSettings();
                this.saveWindowPositionAndDisplay(desktop);
                this.saveWorkspace(desktop, handler);
                // Merge previews are closed before dirty editors are saved, and the editor check
                // runs only if no preview returned an error key.
                System.String errorMsgKey = this.closeVCMFrames(desktop, handler);
                if ((errorMsgKey != null)) {
                    needToExit = false;
                }
                else if ((!this.saveDirtyEmbeddedEditors(desktop, handler))) {
                    needToExit = false;
                }
                if ((needToExit == false)) {
                    // Returning from inside try still runs finally, but needToExit is false there,
                    // so the application keeps running.
                    return;
                }
                com.elrevia.tormelin.gui.model.ExtraPersonalOptions.saveEmbeddedFileCompareLocation(desktop.getItemToolLocation());
                com.elrevia.tormelin.gui.model.ExtraPersonalOptions.saveEmbeddedItemToolSelection(desktop.getItemToolID());
                // Servers are disconnected and recent projects saved only on the normal path. An
                // exception skips them, but the exit still happens.
                scm.disconnectAllServers();
                RecentProjects rp = RecentProjects.getDefault();
                rp.save();
                com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(getID());
            }
            catch (Exception e) {
            }
            finally {
                if (needToExit) {
                    java.lang.System.exit(0);
                }
            }
        }
        
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler) {
            return true;
        }
        
        /// <summary>
        /// Writes window geometry and display flags only when getWindowDimensions returns an array.
        /// Indices 0 to 3 go to Top, Left, Bottom and Right in that order, and booleans are stored
        /// as "1" or "0". Any exception is swallowed so exit can proceed.
        /// </summary>
        private void saveWindowPositionAndDisplay(TormeLinDesktop desktop) {
            try {
                int[] dimensions = DialogUtils.getWindowDimensions(desktop);
                bool isMaximized = DialogUtils.isFrameMaximized(desktop);
                System.String screenID = DialogUtils.getScreenID(desktop);
                if ((dimensions != null)) {
                    TormeLinClientOptions sProps = TormeLinClientOptions.getDefault();
                    // Reloaded before setting options so these writes go onto the current stored
                    // options before save.
                    sProps.reloadIfNeeded();
                    sProps.setOption("UIShell::Application\\Window State\\Top", dimensions[0].ToString());
                    sProps.setOption("UIShell::Application\\Window State\\Left", dimensions[1].ToString());
                    sProps.setOption("UIShell::Application\\Window State\\Bottom", dimensions[2].ToString());
                    sProps.setOption("UIShell::Application\\Window State\\Right", dimensions[3].ToString());
                    sProps.setOption("UIShell::Application\\Window State\\Show", WS_OPTION_TRUE);
                    sProps.setOption("UIShell::Application\\Window State\\Maximized", (isMaximized ? WS_OPTION_TRUE : WS_OPTION_FALSE));
                    sProps.setOption("UIShell::Application\\Window State\\Screen", screenID);
                    sProps.setOption("Workspace::Show Advanced Display", DefaultMenus.m_showAdvancedMenus ? WS_OPTION_TRUE : WS_OPTION_FALSE);
                    sProps.save();
                }
            }
            catch (Exception t) {
            }
        }
        
        /// <summary>
        /// Stops at the first view whose embedded editors DialogUtils could not save and returns
        /// false, which cancels exit. An empty workspace returns true.
        /// </summary>
        private bool saveDirtyEmbeddedEditors(TormeLinDesktop desktop, ErrorHandler handler) {
            View[] workspaceViews = DialogUtils.getWorkspaceViews(desktop);
            for (int i = 0; (i < workspaceViews.Length); i = (i + 1)) {
                View view = workspaceViews[i];
                if (!DialogUtils.saveDirtyEmbeddedEditors(desktop, view)) {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Closes each MergePreview through VCMSessionCloseOp.close and stops at the first non-null
        /// error key, which becomes the result.
        /// </summary>
        private System.String closeVCMFrames(TormeLinDesktop desktop, ErrorHandler handler) {
            System.String errorMsgKey = null;
            View[] workspaceViews = DialogUtils.getWorkspaceViews(desktop);
            for (int i = 0; (i < workspaceViews.Length); i = (i + 1)) {
                if ((workspaceViews[i] is MergePreview)) {
                    MergePreview mergePreview = ((MergePreview)(workspaceViews[i]));
                    DefaultOperationLoggingContext logCtx = new DefaultOperationLoggingContext();
                    try {
                        errorMsgKey = VCMSessionCloseOp.close(mergePreview, handler, logCtx);
                    }
                    catch (Exception e) {
                        // An exception is shown through a fresh logging context. errorMsgKey keeps
                        // its prior null, so the loop continues to the next view.
                        logCtx.showError(handler, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e));
                    }
                    if ((errorMsgKey != null)) {
                        break;
                    }
                }
            }
            return errorMsgKey;
        }
        
        /// <summary>
        /// Writes shortcut files only when the restore-shortcuts option is on and a directory can
        /// be found. Errors are passed to the handler and do not stop exit.
        /// </summary>
        private void saveWorkspace(TormeLinDesktop desktop, ErrorHandler handler) {
            try {
                TormeLinClientOptions sProps = TormeLinClientOptions.getDefault();
                sProps.reloadIfNeeded();
                if (sProps.getWorkspaceRestoreShortcuts()) {
                    View[] workspaceViews = DialogUtils.getWorkspaceViews(desktop);
                    java.io.File loc = getDefaultPath();
                    if ((loc != null)) {
                        this.createViewShortcuts(loc, workspaceViews, desktop, handler);
                    }
                }
            }
            catch (Exception e) {
                handler.handleError(null, null, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e), null, null, 0, 0, 1);
            }
        }
        
        /// <summary>
        /// Works as a mark-and-sweep over the directory. Every existing workspace file starts out
        /// stale, each shortcut written removes its name from the stale set, and whatever remains
        /// stale is deleted at the end.
        /// </summary>
        [JavaThrownExceptions("1;java/io/IOException;")]
        private void createViewShortcuts(java.io.File loc, View[] allViews, TormeLinDesktop desktop, ErrorHandler handler) {
            System.String[] oldFilteredNames = getCurrentWorkspaceNames(loc);
            // Only the keys matter, so one shared placeholder object serves as every value.
            System.Object existsIndicator = new System.Object();
            com.elrevia.tormelin.gui.util.Hashtable allStaleFiles = new com.elrevia.tormelin.gui.util.Hashtable();
            for (int x = 0; (x < oldFilteredNames.Length); x++) {
                allStaleFiles.put(((object)(oldFilteredNames[x])), existsIndicator);
            }
            // number advances only after a shortcut is written, so names stay contiguous. Example:
            // views A (written), B (uncompared merge preview, skipped), C (written) give
            // Workspace1.stx and Workspace2.stx.
            int number = 1;
            for (int i = 0; (i < allViews.Length); i++) {
                System.String fileName = null;
                View v = allViews[i];
                if ((v is MergePreview)) {
                    MergePreview mp = ((MergePreview)(v));
                    Session session = mp.getSession();
                    // A merge preview gets a .vcms file only when its session is in COMPARED
                    // state; otherwise fileName stays null and no file is written.
                    if (session.getSessionState().Equals(Session.State.COMPARED)) {
                        fileName = getFileNameForView(true, number);
                    }
                }
                else {
                    fileName = getFileNameForView(false, number);
                }
                if ((fileName != null)) {
                    java.io.File fileN = new java.io.File(loc, fileName);
                    try {
                        com.elrevia.tormelin.gui.model.Shortcut.createShortcut(fileN, desktop, v);
                        allStaleFiles.remove(((object)(fileName)));
                        number++;
                    }
                    catch (ServerException st) {
                        // A partial file from a failed shortcut is removed, and the error is
                        // reported without stopping the loop. Because number is not advanced, the
                        // next view reuses the same name.
                        if (fileN.exists()) {
                            fileN.delete();
                        }
                        handler.handleError(null, null, st, null, null, 0, 0, 1);
                    }
                }
            }
            java.util.Enumeration e = allStaleFiles.keys();
            while (e.hasMoreElements()) {
                System.String staleFileName = ((System.String)(e.nextElement()));
                java.io.File staleFile = new java.io.File(loc, staleFileName);
                // The isFile check skips directories whose names match the pattern and names whose
                // files are already gone.
                if (staleFile.isFile()) {
                    staleFile.delete();
                }
            }
        }
        
        /// <summary>
        /// Lists names starting with "Workspace" and ending with ".stx" or ".vcms", for example
        /// "Workspace3.vcms". java.io.File.list returns null when loc is not a readable directory,
        /// and that case yields an empty array.
        /// </summary>
        public static System.String[] getCurrentWorkspaceNames(java.io.File loc) {
            System.String[] allFilesString = loc.list();
            if ((allFilesString != null)) {
                java.util.Vector v = new java.util.Vector();
                for (int i = 0; (i < allFilesString.Length); i++) {
                    System.String name = allFilesString[i];
                    if (name.StartsWith(WORKSPACE_FILE_NAME_PREFIX)) {
                        if ((name.EndsWith(WORKSPACE_FILE_NAME_SUFFIX) || name.EndsWith(VCM_FILE_NAME_SUFFIX))) {
                            v.addElement(((object)(allFilesString[i])));
                        }
                    }
                }
                System.String[] names = new System.String[v.size()];
                v.copyInto(((object[])(names)));
                return names;
            }
            return new System.String[0];
        }
        
        /// <summary>
        /// Example: (false, 2) gives "Workspace2.stx" and (true, 3) gives "Workspace3.vcms".
        /// </summary>
        private static System.String getFileNameForView(bool isVCM, int number) {
            System.String suffix = (isVCM ? VCM_FILE_NAME_SUFFIX : WORKSPACE_FILE_NAME_SUFFIX);
            return (WORKSPACE_FILE_NAME_PREFIX + (number.ToString() + suffix));
        }
        
        [JavaThrownExceptions("1;java/io/IOException;")]
        private static java.io.File getDefaultPath() {
            java.io.File cfgFile = ConfigFiles.getServerList();
            if ((cfgFile != null)) {
                System.String parentDir = cfgFile.getParent();
                if ((parentDir != null)) {
                    return new java.io.File(parentDir);
                }
            }
            return null;
        }
        
        public override System.String getID() {
            return "tormelin.project.exit";
        }
        
        /// <summary>
        /// The flag strings that saveWindowPositionAndDisplay writes for boolean window and display
        /// options.
        /// </summary>
        private const System.String WS_OPTION_TRUE = "1";
        
        private const System.String WS_OPTION_FALSE = "0";
        
        private const System.String WORKSPACE_FILE_NAME_PREFIX = "Workspace";
        
        private const System.String WORKSPACE_FILE_NAME_SUFFIX = ".stx";
        
        private const System.String VCM_FILE_NAME_SUFFIX = ".vcms";
    }
    
    
    /// <summary>
    /// Asks whether to log off the active view's server and closes the related views on yes. The
    /// operation ID is logged whether or not the user agrees.
    /// </summary>
    public class ProjectLogOffOp : DesktopOperation {
        public ProjectLogOffOp() : 
                base() {
        }
        
        public override void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler) {
            View v = desktop.getActiveView();
            if ((v != null)) {
                Server svr = v.getServer();
                ServerConnectionsModel scm = ServerConnectionsModel.getDefault();
                System.String svrDesc = scm.findDescriptionForServer(svr);
                // Falls back to the server address when the connections model has no description
                // for it.
                if ((svrDesc == null)) {
                    svrDesc = svr.getAddress();
                }
                OperationLoggingContext logCtx = m_context;
                string msgKey = ResIDs.LOG_OFF_SERVER_CONFIRM_MSG;
                object[] msgArgs = new object[2];
                msgArgs[0] = SDKDisplayNames.getLoggedInUserName(svr);
                msgArgs[1] = svrDesc;
                if (logCtx.yesNoMessage(Res.formatKey(msgKey, msgArgs), false, 3)) {
                    desktop.closeRelatedViews(v);
                }
                com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage((this.getID() + (" " + v.getProject().getDisplayName())));
            }
        }
        
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler) {
            return (desktop.getActiveView() != null);
        }
        
        public override System.String getID() {
            return "tormelin.project.logoff";
        }
    }
    
    
    /// <summary>
    /// Loads the server list and opens the new project wizard with it. A view the wizard returns is
    /// shown and logged.
    /// </summary>
    public class ProjectNewOp : DesktopOperation {
        public ProjectNewOp() : 
                base() {
        }
        
        public override void performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler) {
            ServerInfoCollection servers = new ServerInfoCollection();
            try {
                // If loading throws, the error is shown and servers keeps the empty collection
                // made above, so the wizard still opens.
                java.io.File cfgFile = ServerInfoCollection.getDefaultFile();
                if (cfgFile.exists()) {
                    servers = new ServerInfoCollection(cfgFile);
                }
            }
            catch (Exception t) {
                m_context.showError(com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(t));
            }
            View view = m_context.showNewProjectWizard(desktop, servers);
            if ((view != null)) {
                desktop.showView(view);
                com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage((this.getID() + (" " + view.getProject().getDisplayName())));
            }
        }
        
        /// <summary>
        /// Enabled with no active view. With one, enabled only if the desktop grants new-project
        /// permission for that view's server.
        /// </summary>
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler) {
            View v = desktop.getActiveView();
            if ((v == null)) {
                return true;
            }
            return desktop.hasNewProjectPermissionForServer(v.getServer());
        }
        
        public override System.String getID() {
            return "tormelin.project.new";
        }
    }
}
