/*
 * Deletes the selected links and traces from a link container, after an optional confirmation.
 * isEnabled looks only at the first selected wrapper for its view and restricted types.
 * actionStarted asks the user when the client options request delete confirmation. doLinksAction
 * removes each selected entry according to its kind, and actionEnded refreshes the container.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.tormelin;
    using com.elrevia.tormelin.gui.model;
    using Link = com.tormelin.Link;
    using Trace = com.tormelin.Trace;
    using TypedResource = com.tormelin.TypedResource;
    public class LinkDeleteOp : com.elrevia.tormelin.gui.model.action.BulkLinkOperation
    {
        public LinkDeleteOp() : base()
        {
        }
        
        /// <summary>
        /// Only the first selected wrapper is examined. Example: a trace whose source is of a
        /// restricted type returns false, and a plain link in a writable view returns true.
        /// </summary>
        public override bool isEnabled(com.elrevia.tormelin.gui.model.ILinkContainer container, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            LinkWrapper[] selected = container.getSelectedWrappedLinks();
            if (selected != null && selected.Length > 0)
            {
                com.tormelin.View view = selected[0].getView();
                if (view != null)
                {
                    LinkWrapper link = selected[0];
                    if (link.isTrace())
                    {
                        com.tormelin.Trace t = (com.tormelin.Trace)link.getLinkObject();
                        if ((t.getSource() != null && com.elrevia.tormelin.gui.model.SDKTypeUtils.isRestrictedType(t.getSource())) || (t.getTarget() != null && com.elrevia.tormelin.gui.model.SDKTypeUtils.isRestrictedType(t.getTarget())))
                        {
                            return false;
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                    }
                    return !(com.elrevia.tormelin.gui.model.SDKTypeUtils.isViewRO(view));
                }
                else
                {
                }
            }
            else
            {
            }
            return false;
        }
        
        public override bool actionStarted(com.elrevia.tormelin.gui.model.ILinkContainer container, com.elrevia.tormelin.gui.model.LinkWrapper[] selected, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            // An empty selection returns false, so nothing is deleted.
            if (selected.Length > 0)
            {
                bool shouldConfirm = true;
                try
                {
                    // If reading the options throws, the confirmation is shown anyway.
                    com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
                    opts.reloadIfNeeded();
                    // Options are reloaded if needed before reading, so the current confirm-delete
                    // setting is used.
                    shouldConfirm = opts.getWorkspaceConfirmDelete();;
                }
                catch(System.Exception)
                {
                    shouldConfirm = true;
                }
                if((shouldConfirm))
                {
                    // The user's answer decides whether deletion goes ahead.
                    return m_context.okCancelWarn(com.elrevia.tormelin.gui.model.action.Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.DELETE_SELECTED_LINK_CONFIRM_MSG));
                }
                else
                {
                    return true;
                }
            }
            else
            {
            }
            return false;
        }
        
        /// <summary>
        /// Refreshes the whole container after the action, so removed links disappear from the
        /// list.
        /// </summary>
        public override void actionEnded(com.elrevia.tormelin.gui.model.ILinkContainer container, com.elrevia.tormelin.gui.model.action.PostItemsOpEvent @event, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            container.refresh();
        }
        
        public override int doLinksAction(com.elrevia.tormelin.gui.model.ILinkContainer container, com.elrevia.tormelin.gui.model.LinkWrapper[] selected, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            // Checks run in this order. A standard link is deleted directly, an adapter deletes
            // its underlying link, and a plain trace is removed and its view's trace cache
            // refreshed. A wrapper that matches none of these is skipped.
            for (int i = 0; i < selected.Length; i++)
            {
                if (selected[i].isStandardLink())
                {
                    com.tormelin.Link link = (com.tormelin.Link)selected[i].getLinkObject();
                    link.delete();
                }
                else if (selected[i].getLinkObject() is com.elrevia.tormelin.gui.model.LinkToTraceAdapter)
                {
                    //is matched to trace by tormelin, should be removed
                    com.elrevia.tormelin.gui.model.LinkToTraceAdapter tempLink = (com.elrevia.tormelin.gui.model.LinkToTraceAdapter)selected[i].getLinkObject();
                    tempLink.getLink().delete();
                }
                else if (selected[i].isTrace())
                {
                    com.tormelin.Trace t = (com.tormelin.Trace)selected[i].getLinkObject();
                    t.remove();
                    // we can't call 'refresh' on trace
                    t.getView().getTraces().getCache().refresh();
                }
                else
                {
                }
            }
            // SUCCESS is returned once the loop finishes; an exception from a delete leaves the
            // method before this point.
            return SUCCESS;
        }
        
        public override String getID()
        {
            return "tormelin.link.delete";
        }
    }
}
