/*
 * Finishes a started link by connecting the stored start item to the items now selected in the
 * container. canCompleteLink gates both enabling and execution. A link must be started, something
 * must be selected, the view must be writable, the item type must not be restricted, and
 * LinkSupport.canComplete must accept the selection. doBulkOperation then compares the
 * repositories and federated trace server settings of the first start item and the first selected
 * item. From that it creates a federated trace, calls completeLinks, or shows an error.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.tormelin;
    using com.tormelin.util;
    using com.elrevia.tormelin.gui.model;
    public class LinkCompleteOp : com.elrevia.tormelin.gui.model.action.BulkItemsOperation
    {
        public LinkCompleteOp() : base()
        {
        }
        
        public override String getID()
        {
            return "tormelin.item.completelink";
        }
        
        /// <summary>
        /// Example: with a link started and one item selected in a writable view of an unrestricted
        /// type, the result is whatever canComplete says about that selection. With nothing
        /// selected it returns false before the view is read.
        /// </summary>
        private bool canCompleteLink(System.Object source)
        {
            if (source != null && source is com.elrevia.tormelin.gui.model.ILinkSupport)
            {
                com.elrevia.tormelin.gui.model.ILinkSupport lsu = (com.elrevia.tormelin.gui.model.ILinkSupport)source;
                if (lsu.getLinkSupport() != null && lsu.getLinkSupport().isLinkStarted() && source is com.elrevia.tormelin.gui.model.ItemContainer)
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
                    return lsu.getLinkSupport().canComplete(ic.getSelectedItems());
                }
            }
            return false;
        }
        
        public override bool isEnabled(com.elrevia.tormelin.gui.model.ItemContainer container, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            return canCompleteLink(container);
        }
        
        public override com.elrevia.tormelin.gui.model.IViewMembers getValidItems(com.elrevia.tormelin.gui.model.IViewMembers list, com.elrevia.tormelin.gui.model.ViewMemberList skipped)
        {
            return list;
        }
        
        public override bool isEnabled(com.elrevia.tormelin.gui.model.IViewMembers list)
        {
            return true;
        }
        
        public override bool doBulkOperation(com.elrevia.tormelin.gui.model.ItemContainer container, com.elrevia.tormelin.gui.model.IViewMembers validItems, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            if (!canCompleteLink(container))
            {
                return false;
            }
            else
            {
            }
            com.elrevia.tormelin.gui.model.ILinkSupport lsu = (com.elrevia.tormelin.gui.model.ILinkSupport)container;
            com.elrevia.tormelin.gui.model.LinkSupport ls = lsu.getLinkSupport();
            com.elrevia.tormelin.gui.model.IViewMembers toItems = container.getSelectedItems();
            // Only the first start item and the first selected item decide the server comparison,
            // even when more items are linked.
            com.tormelin.ViewMember fromItem = ((com.tormelin.ViewMember)((com.tormelin.TormeLinCollection)ls.getStartLinks()).get(0));
            com.tormelin.ViewMember toItem = ((com.tormelin.ViewMember)toItems.get(0));
            com.tormelin.util.GUID fromfts = fromItem.getServer().getAdministration().getConfiguration().getFederatedTraceServer();
            com.tormelin.util.GUID tofts = toItem.getServer().getAdministration().getConfiguration().getFederatedTraceServer();
            bool ftsOnFrom; int ftsOnFromFlag;
            // A null GUID, or one equal to a default-constructed GUID, counts as no federated
            // trace server configured on that side.
            if (((object)fromfts == null) || fromfts.Equals(new com.tormelin.util.GUID()))
            {
                ftsOnFromFlag = 0;
            }
            else
            {
                ftsOnFromFlag = 1;
            }
            ftsOnFrom = ((ftsOnFromFlag != 0));
            bool ftsOnTo; int ftsOnToFlag;
            if (((object)tofts == null) || tofts.Equals(new com.tormelin.util.GUID()))
            {
                ftsOnToFlag = 0;
            }
            else
            {
                ftsOnToFlag = 1;
            }
            ftsOnTo = ((ftsOnToFlag != 0));
            int serversMatchFlag; 
            // The Equals call runs only when both sides have a server, because the left operand
            // short-circuits when either is missing. Example: equal GUIDs on both sides give
            // serversMatch true, and one side missing gives false.
            if (!(ftsOnFrom && ftsOnTo) || !fromfts.Equals(tofts))
            {
                serversMatchFlag = 0;
            }
            else
            {
                serversMatchFlag = 1;
            }
            bool serversMatch = ((serversMatchFlag != 0));
            
            com.tormelin.util.GUID fromrid = fromItem.getServer().getRepositoryID();
            com.tormelin.util.GUID torid = toItem.getServer().getRepositoryID();
            // Repositories are compared by GUID. When they are the same, every federated trace
            // check is skipped and the plain completeLinks path at the end is used.
            bool differentRepository = !fromrid.Equals(torid);
            // Different repositories with a server configured on exactly one side are rejected
            // with an error, and the method returns false.
            if (differentRepository && (ftsOnFrom ^ ftsOnTo))
            {
                m_context.showError(new com.elrevia.tormelin.gui.model.BasicClientException(com.elrevia.tormelin.gui.model.action.Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.FTS_INVALID_CONFIG_SINGLE_FTS_SERVER)));
                return false;
            }
            else
            {
            }
            // Different repositories reaching this point have a server on both sides or on
            // neither; both sides with unequal GUIDs are rejected.
            if (differentRepository)
            {
                if (ftsOnFrom)
                {
                    if (ftsOnTo && !serversMatch)
                    {
                        m_context.showError(new com.elrevia.tormelin.gui.model.BasicClientException(com.elrevia.tormelin.gui.model.action.Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.FTS_INVALID_CONFIG_FTS_SERVER_DO_NOT_MATCH)));
                        return false;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
            else
            {
            }
            
            // For different repositories, neither side configured leaves serversMatch false and
            // falls through to completeLinks. Both sides configured with equal GUIDs try a
            // federated trace first.
            if (differentRepository)
            {
                if (serversMatch)
                {
                    try
                    {
                        com.elrevia.tormelin.gui.model.FederatedTraceServerSupport frtpFederatedTraceServerSupport = com.elrevia.tormelin.gui.model.FederatedTraceServerSupport.getDefaultFederatedTraceServerSupport();
                        com.tormelin.Server def_server = null;
                        // A null server skips the federated trace, and control falls through to
                        // completeLinks below.
                        def_server = frtpFederatedTraceServerSupport.getFederatedTraceServer(fromItem.getServer());
                        
                        if (def_server != null)
                        {
                            // After the trace is created, the selected items are refreshed and the
                            // method returns without calling completeLinks.
                            ls.createFederatedTrace(def_server, toItems, h);
                            container.refreshProperties(toItems);
                            return true;
                        }
                        else
                        {
                        }
                    }
                    catch (com.elrevia.tormelin.gui.model.BasicClientException e)
                    {
                        // Only BasicClientException is caught here; its text is shown and the link
                        // is not completed.
                        m_context.showError(e.getLocalizedMessage());
                        return false;
                    }
                }
                else
                {
                }

                
            }
            else
            {
            }
            
            // This path is taken for same-repository links, for cross-repository links with no
            // servers, and for matching servers when no federated trace server is found.
            ls.completeLinks(toItems, h);
            container.refreshProperties(toItems);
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
