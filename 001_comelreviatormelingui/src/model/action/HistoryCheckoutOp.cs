/*
 * A history-window action that writes a selected file revision over the working file and updates
 * the file's recorded status. isEnabled and isItemEnabled let it run only in an IItemHistory
 * container on a File that is not new and has no unresolved merge. performSingleItemAction reads
 * the status of the window's source item (the working file), asks the user to confirm when that
 * file has local changes, runs any custom trigger, then checks out through a CheckoutManager and
 * commits. Caches are cleared and the active view is refreshed in a finally block, and actionEnded
 * tells the history window to reload.
 */
namespace com.elrevia.tormelin.gui.model.action
{
using System;
using com.tormelin;
using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.view;

  /**
 * Action class for 'Check out' operation.
 */
public class HistoryCheckoutOp: MultiItemsOperation
{
    private const String EMPTY = "";   //$NON-NLS-1$

    public HistoryCheckoutOp()
    {
    }

    /**
        * Return the id of this operation.
        */
    public override String getID()
    {
        return "tormelin.history.checkout"; //$NON-NLS-1$
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override String getSkippedMessage()
    {
        return null;
    }

    /**
    * Return the operation name.
    */
    public override String getOperationDisplayName()
    {
        return EMPTY;
    }

    /**
    * Return the display name of the item.
    */
    public override String getItemDisplayName(ViewMember item)
    {
        return ((TypedResource)item).ToString();
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override bool useProgressDialog()
    {
        return false;
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override int getMaxSelection()
    {
        // Caps the selection at one revision, since each check-out writes to the same working
        // file.
        return 1;
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override bool isEnabledForROView()
    {
        return true;
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override bool isItemEnabled(ViewMember item)
    {
        // Only a File that is not new and is not in an unresolved merge qualifies; each test
        // returns false on its own.
        if (((TypedResource)item).isNew())
            return false;

        if (!(item is com.tormelin.File))
            return false;

        if (FileUtils.isUnresolvedMerge((com.tormelin.File)item))
            return false;

        return true;
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override bool actionStarted(ItemContainer c, ErrorHandler h)
    {
        return true;
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override void actionEnded(ItemContainer c, PostItemsOpEvent @event, ErrorHandler h)
    {
        // Containers other than a history window get no notice; a history window reloads its rows
        // because the check-out changed the file's status.
        if (!(c is IItemHistory))
            return;
        ((IItemHistory)c).dataChanged();
    }


    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override bool isEnabled(ItemContainer c, ErrorHandler h)
    {
        // Outside a history window the action is off, because performSingleItemAction needs the
        // window's source item; inside one the base class rules decide.
        if (!(c is IItemHistory ))
            return false;
        return base.isEnabled(c, h);
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override int performSingleItemAction(ViewMember item, System.Boolean last, ItemContainer container, OperationControl progress, ErrorHandler h)
    {
        try
        {
            // Returns 1 rather than END when the item is not a File or the container is not a
            // history window, before any state is read.
            if (item == null || !(item is com.tormelin.File))
                return 1;
            if (!(container is IItemHistory))
                return 1;

            IItemHistory hw = (IItemHistory)container;
            com.tormelin.File theItem = (com.tormelin.File)item;
            // The status checked below comes from this working file, not from the selected
            // revision; the selected revision is what gets written.
            com.tormelin.File sourceItem = (com.tormelin.File)hw.getSourceItem();
            int status = sourceItem.getStatus().getID();
            bool doneOK = true;
            // The read-only setting comes from the project of the working file's view and is
            // passed to the check-out options below.
            bool markfileasreadonly = FileUtils.getMarkUnlockedFilesReadOnly(((ViewMember)sourceItem).getView().getProject());

            // We only need to warn about status differences if the workspace version
            // of the file has changed in some way.
            if (status == com.tormelin.File.Status.MODIFIED.getID() ||
                status == com.tormelin.File.Status.MERGE.getID() ||
                status == com.tormelin.File.Status.UNKNOWN.getID())
            {
                String confirm =
                    Res.formatKey(ResIDs.FILE_HAS_CHANGED_CONTINUE_CHECKOUT_CONFIRM_MSG, new object[] { sourceItem.getName() });

                // With no error handler doneOK becomes false without prompting, so nothing is
                // written; otherwise the user's OK or Cancel decides.
                doneOK = h != null && m_context.okCancelWarn(confirm);
            }

            if (doneOK)
            {

                try
                {
                    //Invoke the custom trigger registered with this object, if any.
                    String retVal = CustomTriggerUtil.invokeCustomTrigger(this, this.m_context,
                        theItem, null, com.tormelin.File.Operation.CHECKOUT, progress, h);

                    // A non-empty string from the trigger is shown as information and the
                    // check-out still goes ahead; a null or empty one is ignored.
                    if (retVal != null && retVal.Length != 0)
                                 m_context.showInformation(retVal);
                }
                catch (java.lang.IllegalStateException) {
                    // An IllegalStateException from the trigger ends the item with 1 before any
                    // file is written.
                    return 1;
		}

                // If text then (optionally) fix EOLs after check-out
                String eol = FileUtils.getClientAutoEOL();
                try
                {
                    // Options: lock left as it is, timestamp by client setting, status updated
                    // afterwards, and forced so a modified working file is overwritten, which is
                    // why the confirmation above comes first.
                    CheckoutOptions options =
                        new CheckoutOptions(theItem.getView());
                    options.setLockType(ViewMember.LockType.UNCHANGED);
                    options.setTimeStampNow(FileUtils.getClientTimestampNow());
                    // With no client auto-EOL setting the EOL format stays null; otherwise
                    // PLATFORM is set and setCheckoutEOLChars applies the chosen characters.
                    options.setEOLFormat(eol == null ? null : com.tormelin.File.EOLFormat.PLATFORM);
                    FileUtils.setCheckoutEOLChars(options, eol);
                    options.setUpdateStatus(true);
                    options.setForceCheckout(true);
                    options.setMarkUnlockedFilesReadOnly(markfileasreadonly);
                    CheckoutManager cm = theItem.getView().createCheckoutManager();
                    cm.setOptions(options);
                    cm.checkout(theItem);
                    // The check-out is queued on the manager and takes effect when commit is
                    // called.
                    cm.commit();
                    // New revision checked out, update folder icons
                    com.elrevia.tormelin.gui.view.ItemPropertyIcons.folderStates.clear();
                    // Clears the working file's cached local file system properties, if it has a
                    // provider, so they are read again after the overwrite.
                    com.tormelin.LocalFileSystemPropertyProvider p = sourceItem.getLocalFileSystemPropertyProvider();
                    if (p!=null)
                        p.clear();
                }
                finally
                {
                    // Runs even when the check-out throws, so history properties are cleared and
                    // the view is redrawn in either case.
                    SDKDisplayNames.clearHistoryClientProperties();
                    TormeLinDesktopContext.getDesktop().refreshActiveView(false, false);
                }
                return OperationComponent.END;
            }

            // Reached when the user declined the warning or no handler was given; this still ends
            // as END, not as an error.
            return OperationComponent.END;
        }
        catch (java.io.IOException io)
        {
            // An IOException, including one from reading the status, is shown only when a handler
            // exists, and the item ends with 1.
            if (h != null)
                m_context.showError(io);
            return 1;
        }
    }
}


}
