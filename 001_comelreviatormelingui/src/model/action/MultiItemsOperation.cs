#region Using directives

using System;
using java.text;

#endregion

namespace com.elrevia.tormelin.gui.model.action
{
    /// <summary>
    /// This runs one action over every selected item, optionally on a progress meter's thread. Each
    /// item is sorted into succeeded, failed or skipped, and the hooks hear about each item and
    /// about the whole run.
    /// </summary>
    public abstract class MultiItemsOperation : ItemOperation
    {
        public OperationControl m_progress;

        private com.elrevia.tormelin.gui.util.ObjectList m_vIgnore;

        public abstract bool useProgressDialog();

        public abstract System.String getSkippedMessage();

        public abstract bool isItemEnabled(com.tormelin.ViewMember item);

        public abstract bool isEnabledForROView();

        public abstract bool actionStarted(ItemContainer c, ErrorHandler h);

        public abstract void actionEnded(ItemContainer c, PostItemsOpEvent @event, ErrorHandler h);

        public abstract System.String getItemDisplayName(com.tormelin.ViewMember item);

        public abstract System.String getOperationDisplayName();

        public abstract int performSingleItemAction(com.tormelin.ViewMember item, bool last, ItemContainer container, OperationControl progress, ErrorHandler h);

        public MultiItemsOperation()
        {
            m_progress = null;
            m_vIgnore = null;
        }

        public virtual bool isIgnored(java.lang.Throwable obj)
        {
            MultiItemsOperation tmp = this;
            // With no ignore list, or an empty one, nothing is ignored. A match is an exact
            // runtime type match against the unwrapped exception, so subclasses do not match.
            if (tmp.getIgnoreList() != null && tmp.getIgnoreList().size() > 0)
            {
                java.lang.Throwable t = tmp.getNestedException(obj);
                for (int i = 0; i < tmp.getIgnoreList().size(); i++)
                    if (t.GetType() == tmp.getIgnoreList().get(i).GetType())
                        return true;
            }
            return false;
        }

        private java.lang.Throwable getNestedException(java.lang.Throwable t)
        {
            java.lang.Throwable e = null;
            // This unwraps one level of SDK, command or nested exception. If the inner exception
            // is null, the original is used.
            if (t is com.tormelin.exceptions.SDKRuntimeException)
                e = ((com.tormelin.exceptions.SDKRuntimeException)t).getException();
            else if (t is com.tormelin.exceptions.CommandException)
                e = ((com.tormelin.exceptions.CommandException)t).getIOException();
            else if (t is NestedException)
                e = ((NestedException)t).getException();
            else
                e = t;
            if (e == null)
                e = t;
            return e;
        }

        public virtual void setIgnoreList(com.elrevia.tormelin.gui.util.ObjectList value)
        {
            m_vIgnore = value;
        }

        private com.elrevia.tormelin.gui.util.ObjectList getIgnoreList()
        {
            return m_vIgnore;
        }

        public virtual void addIgnoreList(java.lang.Throwable obj)
        {
            MultiItemsOperation tmp = this;
            // This throws if setIgnoreList was never called, because the list is null.
            tmp.getIgnoreList().add(tmp.getNestedException(obj));
        }

        public override void cleanup()
        {
            if (m_progress != null)
            {
                m_progress.done();
                m_progress = null;
            }
        }

        /// <summary>*
        /// Returns the <CODE>OperationControl</CODE> being used by this operation, or <CODE>null</CODE> if
        /// there is no <CODE>OperationControl</CODE>.
        /// </summary>
        public virtual OperationControl getProgressMeter()
        {
            return m_progress;
        }

        /// <summary>*
        /// Returns the number of items that are allowable to be operated on, or <CODE>-1</CODE> if there is
        /// no limit to how many items can be operated on.
        /// </summary>
        public virtual int getMaxSelection()
        {
            // -1 means there is no limit. A subclass that returns 0 or more disables the action
            // when the selection is larger than that.
            return -1;
        }

        public override bool isEnabled(ItemContainer c, ErrorHandler h)
        {
            IViewMembers itemsIter = c.getSelectedItems();
            bool found = false;
            if (itemsIter != null)
            {
                int selectedItems = itemsIter.size();
                int maxSelecteableItems = getMaxSelection();
                if (maxSelecteableItems >= 0 && selectedItems > maxSelecteableItems)
                    return false;
                bool showRO = isEnabledForROView();
                for (int i = 0; i < selectedItems; i++)
                {
                    com.tormelin.ViewMember item = itemsIter.getAt(i);
                    // Items in read-only views count only when the operation allows them. One
                    // qualifying item is enough to enable the action.
                    if (showRO || !isViewRO(item.getView()))
                        if (isItemEnabled(item))
                        {
                            found = true;
                            break;
                        }
                }
            }
            return found;
        }

        public override void performItemsAction(ItemContainer container, ErrorHandler h)
        {
            IViewMembers _items = container.getSelectedItems();
            int maxSelecteableItems = getMaxSelection();
            // An oversized selection just returns, without firing any pre- or post-hooks.
            if (maxSelecteableItems > -1 && _items.size() > maxSelecteableItems)
                return;
            OperationListenerManager manager = OperationListenerManager.getManager();
            manager.preHookItems(new PreItemsOpEvent(container, _items, this));
            // When actionStarted refuses, listeners still get a post event, with every selected
            // item listed as skipped.
            if (!actionStarted(container, h))
            {
                /* Notify that operation completed. */
                PostItemsOpEvent pe = new PostItemsOpEvent(container, new ViewMemberList(), new ViewMemberList(), _items, this);
                manager.postHookItems(pe);
                return ;
            }
            if (useProgressDialog())
            {
                this.m_progress = createProgressMeter(container);
                OperationControl pm = this.m_progress; // to avoid race condition with other thread calling done()
                java.lang.Runnable action = new ItemActionRunnable(this, pm, container, h);
                // The meter calls the runnable, so doItemAction runs under the meter's control
                // rather than in this call.
                this.m_progress.start(getOperationDisplayName(), _items.size(), action);
            }
            else
                // perform progressless operations.
                doItemAction(null, container, h, h);
        }

        // following to allow subclasses to override behavior for "createProgressMeter"
        public virtual OperationControl createProgressMeter(ItemContainer container)
        {
            return DialogUtils.createProgressMeter(container);
        }

        public virtual void doItemAction(OperationControl progress, ItemContainer container, ErrorHandler progressHandler, ErrorHandler defaultHandler)
        {
            /* "Fail-over" buckets */
            ViewMemberList succeeded = new ViewMemberList(); //these Items were successfull (and performed an action).
            ViewMemberList failed = new ViewMemberList(); //these Items failed (an Exception occured during the action).
            ViewMemberList skipped = new ViewMemberList(); //these Items were skipped (were excluded from the evented action).
            /* "run" bucket */
            IViewMembers _items = container.getSelectedItems(); // these are those items to be acted on.
            OperationListenerManager manager = OperationListenerManager.getManager();
            // This waits for the meter to show, so cancel and progress updates have something to
            // act on.
            if (progress != null)
                progress.waitForVisible();
            int itemsSize = _items.size();
            bool isCanceled = false; //this is reset if the user interupts the progress mechanism.

            for (int i = 0; i < itemsSize; i++)
            {
                com.tormelin.ViewMember m = _items.getAt(i); // to be acted on.
                /* Test the progress meter (if any) to see if we should quit.
                * */
                if (progress != null && progress.isCanceled())
                {
                    // go through and non-completed items to the skipped pile.
                    for (int j = i; j < itemsSize; j++)
                        skipped.add(_items.getAt(j));
                    isCanceled = true;
                    break;
                }
                if (progress != null)
                    progress.next(getItemDisplayName(m)); // tell the meter we're getting started.

                /* tell everyone else we're going ahead... */
                ViewMemberList _events = new ViewMemberList();
                _events.add(m);
                manager.preSubHookItems(new PreItemsOpEvent(container, _events, this));
                // The result defaults to 1, so an exception the handler chooses to continue past
                // counts the item as failed.
                int actionResult = 1;
                try
                {
                    /* actual action... */
                    actionResult = performSingleItemAction(m, (i == itemsSize - 1), container, progress, getValidHandler(progress, defaultHandler));
                }
                    /* if anything bad happened, we ask the context what to do. */
                catch (System.Exception ex)
                {
                    java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex);
                    bool decision = false;
                    if (progressHandler != null)
                        decision = m_context.continueError(getValidHandler(progress, defaultHandler), t, (i == itemsSize - 1));
                    if (!decision)
                    {
                        failed.add(m);
                        manager.postSubHookItems(new PostItemsOpEvent(container, null, _events, null, this));
                        for (int j = i + 1; j < itemsSize; j++)
                            skipped.add(_items.getAt(j));
                        isCanceled = true;
                        break;
                    }
                }
                // 0 means succeeded and 2 means skipped. 1, or any other value, means failed. Each
                // post event fills only the slot that matches.
                switch (actionResult)
                {
                    case 0:
                        /* these items were successful */
                        succeeded.add(m);
                        manager.postSubHookItems(new PostItemsOpEvent(container, _events, null, null, this));
                        break;
                    case 2:
                        skipped.add(m);
                        manager.postSubHookItems(new PostItemsOpEvent(container, null, null, _events, this));
                        break;
                    case 1:
                        failed.add(m);
                        manager.postSubHookItems(new PostItemsOpEvent(container, null, _events, null, this));
                        break;
                    default:
                        failed.add(m);
                        manager.postSubHookItems(new PostItemsOpEvent(container, null, _events, null, this));
                        break;
                }
            } // end for loop

            /* post actions if the user cancelled (for auto check-out??) */
            if (progress != null && progress.isCanceled())
                isCanceled = true;

            /* if we didn't just complete the dialog box, get rid of it and bring it back up. */
            if (progress != null)
                if (isCanceled)
                {
                    System.String canceledMessage = Res.getString(ResIDs.OPERATION_CANCELED_INFO_MSG);

                    // Now that we support multiple modal dialogs, canceling an operation does not necessarily cancel all
                    // ssequent modal dialog up ot the next application modal dialog.  Hence we need to consult with UserInput.
                    m_context.showInformation(getValidHandler(progress, defaultHandler), canceledMessage);
                }
                else
                {
                    // The skipped-count message is shown only for runs that finish without a
                    // cancel, have a message, and skipped at least one item.
                    System.String skippedMsg = getSkippedMessage();
                    if (skippedMsg != null && skipped.size() > 0)
                    {
                        MessageFormat format = new MessageFormat(skippedMsg);
                        m_context.reportNotDone(progress, format.format(new System.Object[]{new java.lang.Integer(skipped.size())}));
                    }
                }
            /* Notify that operation completed. */
            PostItemsOpEvent pe = new PostItemsOpEvent(container, succeeded, failed, skipped, this);
            // actionEnded runs before the final post hook, so subclasses see the totals before
            // listeners do.
            actionEnded(container, pe, getValidHandler(progress, defaultHandler));

            /* tell all the event listeners we're done. */
            manager.postHookItems(pe);
            // The meter is told about the cancel only after all the events have gone out.
            if (isCanceled && progress != null)
                progress.userCancled();
        }

        public class ItemActionRunnable : java.lang.Runnable
        {
            private MultiItemsOperation m_operation;
            public readonly ItemContainer m_container;
            public readonly OperationControl m_progressControl;
            public readonly ErrorHandler m_handler;

            public ItemActionRunnable(MultiItemsOperation operation, OperationControl progress, ItemContainer container, ErrorHandler handler)
            {
                m_operation = operation;
                m_progressControl = progress;
                m_container = container;
                m_handler = handler;
            }

            public virtual void run()
            {
                try
                {
                    // Errors go through the meter's own handler, with the caller's handler as the
                    // default.
                    m_operation.doItemAction(m_progressControl, m_container, m_operation.m_progress.getErrorHandler(), m_handler);
                }
                catch (System.Exception re)
                {
                    java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(re);
                    ErrorHandler effectiveErrorHandler = m_operation.getValidHandler(m_operation.m_progress, m_handler);
                    m_operation.m_context.showError(effectiveErrorHandler, t);
                }
                finally
                {
                    try
                    {
                        // The field is read into a local, so a done() call from another thread
                        // between the check and the use does not cause a null dereference.
                        if (m_operation.m_progress != null)
                        {
                            OperationControl p = m_operation.m_progress; // to avoid race condition with other thread calling done()
                            if (p != null)
                            {
                                // Failures while closing the meter are swallowed, so they cannot
                                // replace the error already reported.
                                p.done();
                                m_operation.m_progress = null;
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }
    }
}
