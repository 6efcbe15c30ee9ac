namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.tormelin;
    using com.tormelin.util;
    using com.elrevia.tormelin.gui.model;
    /// <summary>
    /// Cancels a link that was started but not completed. It acts on the container's link support,
    /// not on the selected items.
    /// </summary>
    public class LinkCancelOp : com.elrevia.tormelin.gui.model.action.BulkItemsOperation
    {
        public LinkCancelOp() : base()
        {
        }
        
        public override String getID()
        {
            return "tormelin.item.cancellink";
        }
        
        /// <summary>
        /// True only when the source exposes link support and that support has a started link.
        /// </summary>
        private bool canCancelLink(System.Object source)
        {
            if (source != null && source is com.elrevia.tormelin.gui.model.ILinkSupport)
            {
                com.elrevia.tormelin.gui.model.ILinkSupport lsu = (com.elrevia.tormelin.gui.model.ILinkSupport)source;
                if (lsu.getLinkSupport() != null)
                {
                    return lsu.getLinkSupport().isLinkStarted();
                }
            }
            return false;
        }
        
        internal override bool isEnabled(com.elrevia.tormelin.gui.model.ItemContainer container, com.tormelin.ErrorHandler h)
        {
            return canCancelLink(container);
        }
        
        /// <summary>
        /// Every selected item is accepted. The selection does not affect cancelling.
        /// </summary>
        internal override com.tormelin.IViewMembers getValidItems(com.tormelin.IViewMembers list, com.tormelin.ViewMemberList skipped)
        {
            return list;
        }
        
        internal override bool isEnabled(com.tormelin.IViewMembers list)
        {
            return true;
        }
        
        internal override bool doBulkOperation(com.elrevia.tormelin.gui.model.ItemContainer container, com.tormelin.IViewMembers validItems, com.tormelin.ErrorHandler h)
        {
            // Checked again because the link state can change between enabling and running.
            if (!canCancelLink(container))
            {
                return false;
            }
            else
            {
            }
            com.elrevia.tormelin.gui.model.ILinkSupport lsu = (com.elrevia.tormelin.gui.model.ILinkSupport)container;
            com.tormelin.LinkSupport ls = lsu.getLinkSupport();
            ls.cancelLinks();
            return true;
        }
        
        /// <summary>
        /// Returns one group holding the whole selection.
        /// </summary>
        internal override com.tormelin.IViewMembers[] segregate(com.tormelin.IViewMembers selection)
        {
            com.tormelin.IViewMembers[] return_filter = new com.tormelin.IViewMembers[1];
            return_filter[0] = selection;
            return return_filter;
        }
    }
}
