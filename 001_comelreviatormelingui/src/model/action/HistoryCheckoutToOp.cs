/*
 * A history-window action that writes one file revision to a path the user picks, without changing
 * the working file's recorded status. actionStarted creates a CheckoutToComponent, presets it with
 * the selected file's path and shows it as an OK/Cancel dialog; performSingleItemAction then reads
 * the path and line-ending choice from that component. m_checkout is the state shared between the
 * two calls and is set back to null by cleanup. When the chosen path is the working file itself,
 * the user is asked before local changes are overwritten.
 */
namespace com.elrevia.tormelin.gui.model.action
{
using System;
using com.tormelin;
using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.view;

  /**
 * Action class for 'Check out to' operation.
 */
public class HistoryCheckoutToOp: MultiItemsOperation
{
    private const String EMPTY = "";   //$NON-NLS-1$
    /// <summary>
    /// The dialog component of the current run: created in actionStarted, read in
    /// performSingleItemAction, set to null in cleanup.
    /// </summary>
    [com.ms.vjsharp.cor.JavaFlagsAttribute(0)]
    public CheckoutToComponent m_checkout;

    public HistoryCheckoutToOp()
    {
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override void cleanup()
    {
        base.cleanup();
        // Dropping the component after the run means performSingleItemAction returns 1 if called
        // again without a new actionStarted.
        m_checkout = null;
    }

    public override String getID()
    {
        return "tormelin.history.checkoutto"; //$NON-NLS-1$
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override bool useProgressDialog()
    {
        return false;
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override String getSkippedMessage()
    {
        return null;
    }

    public override int getMaxSelection()
    {
        return 1;
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override bool isItemEnabled(ViewMember item)
    {
        if (((TypedResource)item).isNew())
            return false;

        if (!(item is com.tormelin.File))
            return false;

        if (FileUtils.isUnresolvedMerge((com.tormelin.File)item))
            return false;

        return true;
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override bool isEnabled(ItemContainer c, ErrorHandler h)
    {
        if (!(c is IItemHistory ))
            return false;
        return base.isEnabled(c, h);
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override bool isEnabledForROView()
    {
        return true;
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override bool actionStarted(ItemContainer c, ErrorHandler h)
    {
        // A new component per run, so a path or EOL choice from an earlier run is not carried
        // over.
        m_checkout = new CheckoutToComponent();

        IViewMembers selitems = c.getSelectedItems();


        if (selitems != null && selitems.size() == 1 )
        {
            ViewMember item = selitems.getAt(0);
            // Presets the dialog with the selected file's full name and name only when exactly one
            // File is selected; otherwise the dialog opens without a preset path.
            if ( item is com.tormelin.File )
                m_checkout.setPath (((com.tormelin.File)item).getFullName(), ((com.tormelin.File)item).getName() );
        }

        // The result of the OK/Cancel dialog becomes the result of actionStarted.
        return m_context.showOKCancel (m_checkout, c, Res.getString(ResIDs.HISTORY_CHECK_OUT_TITLE), null );
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override void actionEnded(ItemContainer c, PostItemsOpEvent @event, ErrorHandler h)
    {
        if (!(c is IItemHistory))
            return;
        ((IItemHistory)c).dataChanged();
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override String getItemDisplayName(ViewMember item)
    {
        return ((TypedResource)item).ToString();
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override String getOperationDisplayName()
    {
        return EMPTY;
    }

    /// <summary>
    /// Writes the selected revision to the path chosen in the dialog, with the line endings
    /// chosen there (none: as stored). The working file's recorded status is not touched.
    /// </summary>
    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override int performSingleItemAction(ViewMember item, bool last, ItemContainer container, OperationControl progress, ErrorHandler h)
    {
        // Returns 1 when the item is not a File or no dialog component exists for this run.
        if (item == null || !(item is com.tormelin.File) || m_checkout == null)
            return 1;
        try
        {
            com.tormelin.File theItem = (com.tormelin.File)item;
            java.io.File target = new java.io.File(m_checkout.getPath());
            // Over the working file, local edits are overwritten only when the user agrees, as
            // History Check Out asks (the status read from the window's source item); a file
            // elsewhere is written without asking.
            if (target.getCanonicalPath().Equals(new java.io.File(theItem.getFullName()).getCanonicalPath()))
            {
                // Outside a history window the selected revision's own status is checked instead
                // of a source item's.
                com.tormelin.File sourceItem = container is IItemHistory ? (com.tormelin.File)((IItemHistory)container).getSourceItem() : theItem;
                int st = sourceItem.getStatus().getID();
                if (st == com.tormelin.File.Status.MODIFIED.getID() || st == com.tormelin.File.Status.MERGE.getID() || st == com.tormelin.File.Status.UNKNOWN.getID())
                {
                    // With no handler, or when the user cancels, the item is reported as SKIPPED
                    // and nothing is written.
                    if (h == null || !m_context.okCancelWarn(Res.formatKey(ResIDs.FILE_HAS_CHANGED_CONTINUE_CHECKOUT_CONFIRM_MSG, new object[] { sourceItem.getName() })))
                        return Operation.SKIPPED;
                }
            }
            // The EOL choice comes from the dialog, not from the client setting; null leaves the
            // EOL format unset.
            String eol = m_checkout.getEOL();
            CheckoutOptions options = new CheckoutOptions(theItem.getView());
            options.setLockType(ViewMember.LockType.UNCHANGED);
            options.setTimeStampNow(FileUtils.getClientTimestampNow());
            options.setEOLFormat(eol == null ? null : com.tormelin.File.EOLFormat.PLATFORM);
            FileUtils.setCheckoutEOLChars(options, eol);
            options.setUpdateStatus(false);
            // Force writes over a file already at that path.
            options.setForceCheckout(true);
            CheckoutManager cm = theItem.getView().createCheckoutManager();
            cm.setOptions(options);
            // checkoutTo writes the revision to the chosen target rather than to the file's own
            // location.
            cm.checkoutTo(theItem, target);
            cm.commit();
            com.elrevia.tormelin.gui.view.ItemPropertyIcons.folderStates.clear();
            SDKDisplayNames.clearHistoryClientProperties();
            return OperationComponent.END;
        }
        catch (java.io.IOException io)
        {
            // IOException, including one from resolving canonical paths, is shown only when a
            // handler exists; the item ends with 1.
            if (h != null)
                m_context.showError(io);
            return 1;
        }
    }
}


}
