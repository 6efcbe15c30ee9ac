/*
 * Acts on a single selected item reference. When the referenced item lives in the same view as the
 * container's source item, it is found there and selected in the enclosing view component.
 * Otherwise a full address is built for it and handed to OpenURLOp without a prompt. isEnabled
 * requires exactly one selected reference and an available desktop, and
 * performItemReferencesAction checks the selection count again on its own.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;

    public class NavigateToItemReferenceOp : ItemReferenceOperation
    {
        public NavigateToItemReferenceOp()
        {
        }

        /// <summary>
        /// Walks up the component parents, starting from the container's parent rather than the
        /// container itself, and returns the first ViewComponent found, or null when the chain ends
        /// without one.
        /// </summary>
        public virtual ViewComponent getViewComponentParent(object container)
        {
            object componentParent;
            for (componentParent = DialogUtils.getComponentParent(container); componentParent != null; componentParent = DialogUtils.getComponentParent(componentParent))
            {
                if (componentParent is ViewComponent)
                {
                    return (ViewComponent) componentParent;
                }
            }
            return null;
        }

        public override bool isEnabled(IReferenceContainer container, ErrorHandler h)
        {
            if (container == null)
            {
                return false;
            }
            com.tormelin.Share[] selectedReferences = container.getSelectedReferences();
            if ((selectedReferences != null) && (selectedReferences.Length == 1))
            {
                // With exactly one reference selected, enablement depends only on whether a
                // desktop is available.
                return ((TormeLinDesktopContext.getDesktop() == null) ? 0 : 1) != 0;
            }
            return false;
        }

        public override void performItemReferencesAction(IReferenceContainer container, ErrorHandler h)
        {
            com.tormelin.Share[] selectedReferences = container.getSelectedReferences();
            if ((selectedReferences != null) && (selectedReferences.Length == 1))
            {
                // May be null when the container is not nested inside a view component, and
                // selectItemInView then does nothing.
                ViewComponent viewComponentParent = this.getViewComponentParent(container);
                com.tormelin.Share share = selectedReferences[0];
                com.tormelin.Item sourceItem = container.getSourceItem();
                // Views are compared by ID, so a reference into the same view is resolved through
                // the source item's own view instead of by address.
                if (sourceItem.getView().getID() == share.getView().getID())
                {
                    // The referenced item's ID is read from the share's ITEM_ID property and
                    // looked up with the source item's type. If no item is found, the method
                    // simply returns.
                    int num = ((java.lang.Integer) share.getValue(share.getProperties().ITEM_ID)).intValue();
                    com.tormelin.Item member = sourceItem.getView().findItem((com.tormelin.Item.Type) sourceItem.getType(), num);
                    if (member != null)
                    {
                        this.selectItemInView(viewComponentParent, member);
                    }
                    return;
                }
                com.tormelin.Server server = sourceItem.getServer();
                // In order, the address holds the server address and port, the project ID, the
                // view ID, the item ID and the source item's type name, and each segment is tagged
                // with an id scheme and its namespace.
                string str = "tormelin://" + server.getAddress() + ":" + server.getPort() + "/" + share.getProject().getID() + ";scheme=id;ns=Project/" + share.getView().getID() + ";scheme=id;ns=View/" + share.getValue(share.getProperties().ITEM_ID) + ";scheme=id;ns=" + sourceItem.getType().getName() + ";scope=full";
                TormeLinDesktop desktop = TormeLinDesktopContext.getDesktop();
                if (desktop != null)
                {
                    // Prompting is off, so the built address is opened directly, and this
                    // operation's logging context is passed on for warnings and logging.
                    new OpenURLOp(str, false).performAction(desktop, h, this.m_context);
                }
            }
        }

        public override string getID()
        {
            return "tormelin.reference.select.item";
        }

        /// <summary>
        /// Selects the referenced item in the view component the references are shown in.
        /// </summary>
        public virtual void selectItemInView(ViewComponent viewComponent, com.tormelin.Item member)
        {
            if (viewComponent != null)
            {
                LinkSelectItemOp.selectInViewComponent(viewComponent, member);
            }
        }
    }
}
