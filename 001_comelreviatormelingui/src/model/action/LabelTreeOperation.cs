/*
 * Base class for label-pane operations that act either on the selected revisions or on the
 * selected labels, as applyToItem chooses. performAction wraps the subclass hook in listener
 * events from the shared OperationListenerManager: a pre-hook and a pre-sub-hook before the call,
 * then a post-hook. On success the post-hook event carries the affected members in one argument
 * slot, and on failure in another. isEnabled requires exactly one selected element of the chosen
 * kind and, unless allowWhenReadOnly says otherwise, a view that allows label changes. Subclasses
 * supply the two hooks and these two flags.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.tormelin;
    using com.elrevia.tormelin.gui.model;
    public abstract class LabelTreeOperation : com.elrevia.tormelin.gui.model.action.Operation
    {
        /// <summary>
        /// True selects the revision path (doItemAction); false selects the label path
        /// (doLabelAction).
        /// </summary>
        abstract internal bool applyToItem();
        
        /// <summary>
        /// True lets isEnabled skip the label-change permission check on the view.
        /// </summary>
        abstract internal bool allowWhenReadOnly();
        
        abstract internal void  doItemAction(com.elrevia.tormelin.gui.model.IItemLabels labelComponent, com.tormelin.ViewMember revision, com.elrevia.tormelin.gui.model.ErrorHandler handler);
        
        abstract internal void  doLabelAction(com.elrevia.tormelin.gui.model.IItemLabels labelComponent, com.tormelin.Label label, com.elrevia.tormelin.gui.model.ErrorHandler handler);
        
        /// <summary>
        /// Sources that are not IItemLabels are ignored. Exceptions from a hook are caught, shown
        /// through m_context.showError and turned into a failure post-event, so they do not reach
        /// the caller.
        /// </summary>
        public override void  performAction(System.Object source, com.elrevia.tormelin.gui.model.ErrorHandler handler)
        {
            if (source is com.elrevia.tormelin.gui.model.IItemLabels)
            {
                com.elrevia.tormelin.gui.model.IItemLabels labelComponent = (com.elrevia.tormelin.gui.model.IItemLabels)source;
                // This list goes into every event. On the revision path it holds the whole
                // selection; on the label path it holds only the pane's item.
                com.elrevia.tormelin.gui.model.ViewMemberList skipped = new com.elrevia.tormelin.gui.model.ViewMemberList();
                com.elrevia.tormelin.gui.model.action.OperationListenerManager mgr = com.elrevia.tormelin.gui.model.action.OperationListenerManager.getManager();
                if (applyToItem())
                {
                    com.elrevia.tormelin.gui.model.IViewMembers selection = labelComponent.getSelectedRevisions();
                    skipped.addAll(selection);
                    mgr.preHookItems(new com.elrevia.tormelin.gui.model.action.PreItemsOpEvent(source, skipped, this));
                    bool actionSucceeded = true;
                    try
                    {
                        mgr.preSubHookItems(new com.elrevia.tormelin.gui.model.action.PreItemsOpEvent(source, skipped, this));
                        // Only the first selected revision is acted on; isEnabled keeps the
                        // selection to one.
                        doItemAction(labelComponent, selection.getAt(0), handler);
                    }
                    catch (System.Exception x)
                    {
                        // The exception is wrapped so it can be shown as a Throwable.
                        java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(x);
                        actionSucceeded = false;
                        // On failure the list moves to the second list slot of the event, and the
                        // first slot is null.
                        mgr.postSubHookItems(new com.elrevia.tormelin.gui.model.action.PostItemsOpEvent(source, null, skipped, null, this));
                        m_context.showError(t);
                    }
                    if (actionSucceeded)
                    {
                        // Success puts the list in the first slot; the failure branch below puts
                        // it in the second.
                        mgr.postHookItems(new com.elrevia.tormelin.gui.model.action.PostItemsOpEvent(source, skipped, null, null, this));
                    }
                    else
                    {
                        mgr.postHookItems(new com.elrevia.tormelin.gui.model.action.PostItemsOpEvent(source, null, skipped, null, this));
                    }
                }
                else
                {
                    com.tormelin.Label[] selection = labelComponent.getSelectedLabels();
                    skipped.add(labelComponent.getItem());
                    mgr.preHookItems(new com.elrevia.tormelin.gui.model.action.PreItemsOpEvent(source, skipped, this));
                    bool actionSucceeded = true;
                    try
                    {
                        mgr.preSubHookItems(new com.elrevia.tormelin.gui.model.action.PreItemsOpEvent(source, skipped, this));
                        // Only the first selected label is passed; isEnabled keeps the label
                        // selection to one.
                        doLabelAction(labelComponent, selection[0], handler);
                    }
                    catch (System.Exception x)
                    {
                        java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(x);
                        actionSucceeded = false;
                        mgr.postSubHookItems(new com.elrevia.tormelin.gui.model.action.PostItemsOpEvent(source, null, skipped, null, this));
                        m_context.showError(t);
                    }
                    if (actionSucceeded)
                    {
                        mgr.postHookItems(new com.elrevia.tormelin.gui.model.action.PostItemsOpEvent(source, skipped, null, null, this));
                    }
                    else
                    {
                        mgr.postHookItems(new com.elrevia.tormelin.gui.model.action.PostItemsOpEvent(source, null, skipped, null, this));
                    }
                }
                // The log line is logged even when the action failed. Example: "tormelin.label.new
                // readme.txt".
                if (((com.elrevia.tormelin.gui.model.IItemLabels)source).getItem() != null)
                {
                    TormeLinLogger.getDefaultLogger().logMessage(new System.Text.StringBuilder().Append(getID()).Append(" ").Append(((com.elrevia.tormelin.gui.model.IItemLabels)source).getItem().getDisplayName()).ToString());
                }
                else
                {
                }
            }
            else
            {
            }
        }
        
        /// <summary>
        /// A null labels array counts as zero. Example: with applyToItem true and two revisions
        /// selected, count is 2 and the result is false. With one revision, allowWhenReadOnly false
        /// and a view for which canChangeItemLabels is false, the result is also false.
        /// </summary>
        public override bool isEnabled(System.Object source, com.elrevia.tormelin.gui.model.ErrorHandler handler)
        {
            if (source is com.elrevia.tormelin.gui.model.IItemLabels)
            {
                com.elrevia.tormelin.gui.model.IItemLabels labelComponent = (com.elrevia.tormelin.gui.model.IItemLabels)source;
                int count = 0;
                if (applyToItem())
                {
                    com.elrevia.tormelin.gui.model.IViewMembers si = labelComponent.getSelectedRevisions();
                    count = si.size();
                }
                else
                {
                    com.tormelin.Label[] labels = labelComponent.getSelectedLabels();
                    count = (labels != null) ? labels.Length : 0;
                }
                if (count != 1)
                {
                    return false;
                }
                else
                {
                }
                com.tormelin.View view = labelComponent.getItem().getView();
                if (!allowWhenReadOnly() && !com.elrevia.tormelin.gui.model.action.ItemLabelOp.canChangeItemLabels(view))
                {
                    return false;
                }
                else
                {
                }
                return true;
            }
            else
            {
            }
            return false;
        }
    }
}
