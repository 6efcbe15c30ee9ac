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
    /// <summary>
    /// m_checkout is created in actionStarted and released in cleanup.
    /// </summary>
    private const String EMPTY = "";   //$NON-NLS-1$
    [com.ms.vjsharp.cor.JavaFlagsAttribute(0)]
    public CheckoutToComponent m_checkout;

    public HistoryCheckoutToOp()
    {
    }

    [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
    public override void cleanup()
    {
        base.cleanup();
        // Releases the dialog component once the operation is finished.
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
        // A new component is made each time, so no path from an earlier run carries over.
        m_checkout = new CheckoutToComponent();

        IViewMembers selitems = c.getSelectedItems();


        // The path is pre-filled only for a single selected file; otherwise the dialog opens
        // empty.
        if (selitems != null && selitems.size() == 1 )
        {
            ViewMember item = selitems.getAt(0);
            if ( item is com.tormelin.File )
                m_checkout.setPath (((com.tormelin.File)item).getFullName(), ((com.tormelin.File)item).getName() );
        }

        // If the dialog is cancelled, false is returned and the operation does not run.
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
}


}
