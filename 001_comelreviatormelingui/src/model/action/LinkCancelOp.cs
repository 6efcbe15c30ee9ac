/*
 * Cancels a link that the user has started but not completed, using the container's LinkSupport
 * object. It is enabled only while that support reports a started link, which is after
 * LinkCreateOp stores start items and before LinkCompleteOp or this operation ends the link. The
 * bulk hooks pass the selection through unchanged as one group, because cancelling does not depend
 * on which items are selected.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.tormelin;
    using com.tormelin.util;
    using com.elrevia.tormelin.gui.model;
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
        /// Returns false when the source is null, does not implement ILinkSupport, or has no
        /// LinkSupport.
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
        
        public override bool isEnabled(com.elrevia.tormelin.gui.model.ItemContainer container, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            return canCancelLink(container);
        }
        
        public override com.elrevia.tormelin.gui.model.IViewMembers getValidItems(com.elrevia.tormelin.gui.model.IViewMembers list, com.elrevia.tormelin.gui.model.ViewMemberList skipped)
        {
            return list;
        }
        
        public override bool isEnabled(com.elrevia.tormelin.gui.model.IViewMembers list)
        {
            // Always true, because the selection's contents play no part in cancelling.
            return true;
        }
        
        public override bool doBulkOperation(com.elrevia.tormelin.gui.model.ItemContainer container, com.elrevia.tormelin.gui.model.IViewMembers validItems, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            // Checked again here, so the cancel runs only while a link is still started; otherwise
            // the method returns false and does nothing.
            if (!canCancelLink(container))
            {
                return false;
            }
            else
            {
            }
            com.elrevia.tormelin.gui.model.ILinkSupport lsu = (com.elrevia.tormelin.gui.model.ILinkSupport)container;
            com.elrevia.tormelin.gui.model.LinkSupport ls = lsu.getLinkSupport();
            ls.cancelLinks();
            return true;
        }
        
        /// <summary>
        /// Returns a single group that holds the whole selection, so the selection is not split
        /// here.
        /// </summary>
        public override com.elrevia.tormelin.gui.model.IViewMembers[] segregate(com.elrevia.tormelin.gui.model.IViewMembers selection)
        {
            com.elrevia.tormelin.gui.model.IViewMembers[] return_filter = new com.elrevia.tormelin.gui.model.IViewMembers[1];
            return_filter[0] = selection;
            return return_filter;
        }
    }
}
