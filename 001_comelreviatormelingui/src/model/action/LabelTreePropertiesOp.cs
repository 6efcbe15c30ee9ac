/*
 * Forwards the properties command to one of two inner operations, chosen from the current
 * selection. Label properties are used when an IItemLabels source has selected labels, and the
 * history item edit operation when an ItemContainer source has selected items. setDelegate stores
 * the choice in m_delegate, and both isEnabled and the three-argument performAction call it first.
 * getID therefore reflects whichever source was checked last.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.tormelin;
    using com.elrevia.tormelin.gui.model;
    public class LabelTreePropertiesOp : com.elrevia.tormelin.gui.model.action.Operation
    {
        public override String getID()
        {
            // When no delegate is chosen, because none was picked yet or the last source matched
            // neither case, no delegate ID is available.
            return (m_delegate != null) ? m_delegate.getID() : "";
        }
        
        public override void  performAction(System.Object source, com.elrevia.tormelin.gui.model.ErrorHandler handler, com.elrevia.tormelin.gui.model.action.OperationLoggingContext context)
        {
            setDelegate(source);
            if (m_delegate != null)
            {
                m_delegate.performAction(source, handler, context);
            }
            else
            {
            }
        }

        /// <summary>
        /// Resets the delegate on each call, so a choice from an earlier source does not carry
        /// over. The ItemContainer test runs second, so a source of both kinds with both selections
        /// gets the item operation.
        /// </summary>
        private void setDelegate(System.Object source)
        {
            m_delegate = null;
            if (source is com.elrevia.tormelin.gui.model.IItemLabels)
            {
                com.tormelin.Label[] labels = ((com.elrevia.tormelin.gui.model.IItemLabels)source).getSelectedLabels();
                if ((labels != null) && (labels.Length > 0))
                {
                    m_delegate = m_labelprops;
                }
                else
                {
                }
            }
            else
            {
            }
            if (source is com.elrevia.tormelin.gui.model.ItemContainer)
            {
                com.elrevia.tormelin.gui.model.IViewMembers selection = ((com.elrevia.tormelin.gui.model.ItemContainer)source).getSelectedItems();
                if ((selection != null) && (selection.size() > 0))
                {
                    m_delegate = m_itemprops;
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
        /// This overload throws. Only the overload that takes an OperationLoggingContext forwards
        /// to a delegate.
        /// </summary>
        public override void  performAction(System.Object source, com.elrevia.tormelin.gui.model.ErrorHandler handler)
        {
            throw new java.lang.RuntimeException("Shouldn't get here");
        }
        
        public override bool isEnabled(System.Object source, com.elrevia.tormelin.gui.model.ErrorHandler handler)
        {
            setDelegate(source);
            if (m_delegate != null)
            {
                return m_delegate.isEnabled(source, handler);
            }
            else
            {
            }
            return false;
        }
        
        private Operation m_delegate = null;
        private Operation m_labelprops;
        private Operation m_itemprops;
        /// <summary>
        /// Both inner operations are created once here and reused for every call.
        /// </summary>
        public LabelTreePropertiesOp()
        {
            m_delegate = null;
            m_labelprops = new LabelPropertiesOp();
            m_itemprops = new HistoryItemEditOp();
        }
    }
}
