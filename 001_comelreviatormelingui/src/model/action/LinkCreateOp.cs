/*
 * Starts a link by recording the selected items as start points in the container's LinkSupport;
 * LinkCompleteOp later reads them and LinkCancelOp clears them. The operation needs a container
 * that supports linking, a selection in a writable view of an unrestricted item type, and no link
 * already started. The base class check must also pass, and so must a test that the selection has
 * at least one valid member.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.tormelin;
    using com.tormelin.util;
    using com.elrevia.tormelin.gui.model;
    public class LinkCreateOp : com.elrevia.tormelin.gui.model.action.BulkItemsOperation
    {
        public LinkCreateOp() : base()
        {
        }
        
        public override String getID()
        {
            return "tormelin.item.startlink";
        }
        
        /// <summary>
        /// Any ILinkSupport source with a non-null LinkSupport is also treated as an ItemContainer,
        /// so callers must pass an object that implements both.
        /// </summary>
        private bool canStartLink(System.Object source)
        {
            if (source != null && source is com.elrevia.tormelin.gui.model.ILinkSupport)
            {
                com.elrevia.tormelin.gui.model.ILinkSupport lsu = (com.elrevia.tormelin.gui.model.ILinkSupport)source;
                if (lsu.getLinkSupport() != null)
                {
                    com.elrevia.tormelin.gui.model.ItemContainer ic = (com.elrevia.tormelin.gui.model.ItemContainer)source;
                    com.elrevia.tormelin.gui.model.IViewMembers selection = ic.getSelectedItems();
                    if (selection.size() == 0)
                    {
                        return false;
                    }
                    else
                    {
                    }
                    com.tormelin.View view = selection.getAt(0).getView();
                    if (com.elrevia.tormelin.gui.model.SDKTypeUtils.isViewRO(view))
                    {
                        return false;
                    }
                    else
                    {
                    }
                    com.tormelin.Type _type = ic.getItemType();
                    if (com.elrevia.tormelin.gui.model.SDKTypeUtils.isRestrictedType(_type))
                    {
                        return false;
                    }
                    else
                    {
                    }
                    // Returns false while a link is already started, so this operation cannot
                    // replace the pending start items until they are completed or cancelled.
                    return !(lsu.getLinkSupport().isLinkStarted());
                }
            }
            return false;
        }
        
        public override bool isEnabled(com.elrevia.tormelin.gui.model.ItemContainer container, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            // canStartLink runs first, so the base check only runs for containers that can start a
            // link.
            if (canStartLink(container))
            {
                return base.isEnabled(container, h);
            }
            else
            {
            }
            return false;
        }
        
        public override com.elrevia.tormelin.gui.model.IViewMembers getValidItems(com.elrevia.tormelin.gui.model.IViewMembers list, com.elrevia.tormelin.gui.model.ViewMemberList skipped)
        {
            return list;
        }
        
        public override bool isEnabled(com.elrevia.tormelin.gui.model.IViewMembers list)
        {
            // The list is filtered with getValid(false); an empty result disables the operation.
            return ((list.getValid(false).size() > 0)?true:false);
        }
        
        public override bool doBulkOperation(com.elrevia.tormelin.gui.model.ItemContainer container, com.elrevia.tormelin.gui.model.IViewMembers validItems, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            if (!canStartLink(container))
            {
                return false;
            }
            else
            {
            }
            com.elrevia.tormelin.gui.model.ILinkSupport lsu = (com.elrevia.tormelin.gui.model.ILinkSupport)container;
            com.elrevia.tormelin.gui.model.LinkSupport ls = lsu.getLinkSupport();
            // All valid items are stored; when the link is completed, the first of them is used
            // for the server checks.
            ls.setStartLinks(validItems);
            return true;
        }
        
        public override com.elrevia.tormelin.gui.model.IViewMembers[] segregate(com.elrevia.tormelin.gui.model.IViewMembers selection)
        {
            com.elrevia.tormelin.gui.model.IViewMembers[] return_filter = new com.elrevia.tormelin.gui.model.IViewMembers[1];
            return_filter[0] = selection;
            return return_filter;
        }
    }
}
