/*
 * Shows the properties of one selected label in a read-only editor. It works on labels rather than
 * revisions. Because allowWhenReadOnly returns true, the base enabling check lets it run even in
 * views whose labels cannot be changed.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.tormelin;
    using com.elrevia.tormelin.gui.model;
    public class LabelPropertiesOp : com.elrevia.tormelin.gui.model.action.LabelTreeOperation
    {
        public LabelPropertiesOp() : base()
        {
        }
        
        public override String getID()
        {
            return "tormelin.label.props";
        }
        
        internal override bool applyToItem()
        {
            return false;
        }
        
        internal override bool allowWhenReadOnly()
        {
            return true;
        }
        
        internal override void doItemAction(com.elrevia.tormelin.gui.model.IItemLabels labelComponent, com.tormelin.ViewMember revision, com.elrevia.tormelin.gui.model.ErrorHandler handler)
        {
        }
        
        internal override void doLabelAction(com.elrevia.tormelin.gui.model.IItemLabels labelComponent, com.tormelin.Label lbl, com.elrevia.tormelin.gui.model.ErrorHandler handler)
        {
            if (lbl != null)
            {
                com.elrevia.tormelin.gui.model.LabelEditorComponent usercp = new com.elrevia.tormelin.gui.model.LabelEditorComponent();
                usercp.setLabel(lbl);
                // Disabling the editor makes the dialog view-only, and showOK offers no way to
                // commit edits.
                usercp.disable();
                String title;
                Object[] arg0 = new Object[1];
                // The title is formatted from a resource key, with the label's type display name
                // as its only argument.
                arg0[0] = com.elrevia.tormelin.gui.model.LabelTableModel.getLabelTypeDisplayName(lbl);
                title = com.elrevia.tormelin.gui.model.action.Res.formatKey(com.elrevia.tormelin.gui.model.action.ResIDs.LABEL_READ_ONLY_TITLE, arg0);
                m_context.showOK(usercp, labelComponent, title);
            }
            else
            {
            }
        }
    }
}
