/*
 * Shows the export dialog for a container's items and runs the export when the user confirms. The
 * dialog is set up from the container's filter when it has one, else from its item type, and is
 * given both all items and the selected ones. The export runs inside ExportInputValidator, which
 * the dialog calls on OK or ENTER. An IOException there goes to the error handler and yields
 * false. performAction runs the items action, then logs the ID with the item type's display name.
 */
using System;
using System.Windows.Forms;

using com.tormelin;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.model;


namespace com.elrevia.tormelin.gui.model.action
{
    /**
     * This action shows the export dialog.
     */
    public class ItemExportOp : BulkItemsOperation
    {
        /** 
         * Inherited 
         */
        public override String getID()
        {
            return "tormelin.item.export";
        }


        /*protected*/
        public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped)
        {
            // Every item passes; nothing is skipped.
            return list;
        }


        /*protected*/
        public override bool isEnabled(IViewMembers list)
        {
            // Always enabled, whatever list is passed.
            return true;
        }


        /*protected*/
        public override bool doBulkOperation(ItemContainer container,
            IViewMembers validItems,
            ErrorHandler h)
        {
            // The item type is used only when the container supplies no filter.
            com.tormelin.Type type = container.getItemType();
            Filter filter = null;
            if (container is IFilteredItems)
                filter = ((IFilteredItems)container).getFilter();

            ExportComponent exportComponent = new ExportComponent();
            if (filter != null)
                exportComponent.initFromFilter(filter);
            else
                exportComponent.initFromType(type);

            exportComponent.setAllItems(container.getAllItems());
            exportComponent.setSelectedItems(container.getSelectedItems());

            ExportComponent comp = exportComponent;
            ErrorHandler handler = h;

            // Set up a callback that will be called on ENTER or an OK click.
            InputValidator check = new ExportInputValidator(this, comp, handler);

            // The result is whatever showOKCancel returns for the dialog.
            return m_context.showOKCancel(comp, container, comp.getDialogTitle(), check);
        }


        public class ExportInputValidator : InputValidator
        {
            private ItemExportOp m_owner;
            public readonly ExportComponent m_component;
            public readonly ErrorHandler m_handler;
            public virtual bool isValidInput()
            {

                // The user has hit OK. ExportModel attempts the export.
                try
                {
                    // The export's own result decides whether the input is accepted.
                    return ExportModel.doExport(m_component, m_handler);
                }
                catch (java.io.IOException e)
                {
                    // Every argument but the exception is null or zero, except the last, which is
                    // 1.
                    m_handler.handleError(null,
                        null,
                        e,
                        null,
                        null,
                        0,
                        0,
                        1);
                    return false;
                }
            }

            /// <summary>
            /// A null owner throws NullReferenceException after it is stored. The component and
            /// handler are kept as given, null included.
            /// </summary>
            public ExportInputValidator(ItemExportOp a, ExportComponent b,
                ErrorHandler c)
            {
                m_owner = a;
                if (a == null)
                    throw new NullReferenceException();
                m_component = b;
                m_handler = c;
            }
        }


        /// <summary>
        /// Contexts that are not item containers are ignored. The log line is written only when the
        /// container has an item type.
        /// </summary>
        public override void performAction(Object context, ErrorHandler h)
        {
            if (context is ItemContainer)
            {
                ItemContainer container = (ItemContainer)context;
                /*super.*/
                performItemsAction(container, h);
                TormeLinLogger logger = TormeLinLogger.getDefaultLogger();
                if (((ItemContainer)context).getItemType() != null)
                    logger.logMessage(getID() + " " + ((ItemContainer)context).getItemType().getDisplayName());
            }
        }


        /*protected*/
        public override IViewMembers[] segregate(IViewMembers selection)
        {
            // All items form one group.
            return new IViewMembers[]
            {
                selection
            };
        }
    }
}
