/*
 * A history-window action that opens a property comparison of two revisions. It is enabled when
 * two rows are selected, or one row in a window that lists more than one. doBulkOperation picks
 * the pair, with the window's source item as the second side for a single selection, and hands it
 * to the compare-properties dialog.
 */
namespace com.elrevia.tormelin.gui.model.action
{
using System;
using com.tormelin;
using com.elrevia.tormelin.gui.util;

    /**
    * Action class for items properties.
    */
    public class HistoryComparePropsOp : BulkItemsOperation
    {

        public override String getID()
        {
            return "tormelin.history.compareprops"; //$NON-NLS-1$
        }


        [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
        public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped)
        {
            return list;
        }

        [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
        public override bool isEnabled(IViewMembers list)
        {
            // The list-only overload reports disabled; the container overload below decides.
            return false;
        }

        [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
        public override bool isEnabled(ItemContainer container, ErrorHandler h)
        {
            // Two selected rows, or one selected row when the window has at least two rows in all.
            IViewMembers selItems = container.getSelectedItems();
            IViewMembers allItems = container.getAllItems();
            if (selItems.size() == 2)
                return true;
            if (selItems.size() == 1 && allItems.size()>1)
                return true;

            return false;
        }

        [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
        public override bool doBulkOperation(ItemContainer container, IViewMembers validItems, ErrorHandler h)
        {
            ViewMember sourceItem = null;
            ViewMember targetItem = null;

            // A single selection is compared with the window's source item; this branch casts the
            // container to IItemHistory.
            if (validItems.size() == 1)
            {
                IItemHistory hi = (IItemHistory)container;
                sourceItem = validItems.getAt(0);
                targetItem = hi.getSourceItem();
            } else if (validItems.size() == 2) {
                // With two selected, the second row is the source and the first row is the target.
                sourceItem = validItems.getAt(1);
                targetItem = validItems.getAt(0);
            }

            OperationListenerManager.getManager();
            this.m_context.showComparePropsDialog(container, sourceItem, targetItem);

            return false;                       // To allow back-to-back property dlgs
        }

        [com.ms.vjsharp.cor.JavaFlagsAttribute(4)]
        public override IViewMembers[] segregate(IViewMembers selection)
        {
            // Keeps the whole selection as one group so both rows reach one doBulkOperation call.
            IViewMembers[] components = new IViewMembers[1];
            components[0] = selection;
            return components;
        }

    }
}
