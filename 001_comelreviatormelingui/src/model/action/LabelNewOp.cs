/*
 * Attaches a new label to the single selected revision through a dialog. applyToItem returns true,
 * so LabelTreeOperation passes the first selected revision to doItemAction, and the label hook
 * stays empty. The validator is handed to the dialog, and its isValidInput creates and attaches
 * the label when the user confirms. The pane is refreshed only after showOKCancel returns true.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.tormelin;
    using com.elrevia.tormelin.gui.model;
    public class LabelNewOp : com.elrevia.tormelin.gui.model.action.LabelTreeOperation
    {
        /// <summary>
        /// True makes the base class count and act on selected revisions instead of selected
        /// labels.
        /// </summary>
        internal override bool applyToItem()
        {
            return true;
        }
        
        /// <summary>
        /// False leaves the operation disabled when ItemLabelOp.canChangeItemLabels rejects the
        /// item's view.
        /// </summary>
        internal override bool allowWhenReadOnly()
        {
            return false;
        }
        
        internal override void doItemAction(com.elrevia.tormelin.gui.model.IItemLabels labelComponent, com.tormelin.ViewMember revision, com.elrevia.tormelin.gui.model.ErrorHandler handler)
        {
            com.tormelin.View view = revision.getView();
            com.elrevia.tormelin.gui.NewLabelComponent usercp = new com.elrevia.tormelin.gui.NewLabelComponent();
            // The folder flag decides which setter the dialog component receives and which attach
            // method the validator calls.
            bool folder = revision is com.tormelin.Folder;
            usercp.setView(view);
            if (folder)
            {
                usercp.setFolder((com.tormelin.Folder)revision);
            }
            else
            {
                usercp.setItem(revision);
            }
            usercp.setIsFolder(folder);
            String title = com.elrevia.tormelin.gui.model.action.Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.ATTACH_A_NEW_REVISION_LABEL_TITLE);
            com.elrevia.tormelin.gui.model.action.LabelNewOp.AnonymousInputValidator validator = new com.elrevia.tormelin.gui.model.action.LabelNewOp.AnonymousInputValidator(this, folder, usercp);
            // On cancel nothing is refreshed; on OK, structureChanged redraws the pane with the
            // new label.
            if (m_context.showOKCancel(usercp, labelComponent, title, validator))
            {
                labelComponent.structureChanged();
            }
            else
            {
            }
        }
        
        internal override void doLabelAction(com.elrevia.tormelin.gui.model.IItemLabels labelComponent, com.tormelin.Label label, com.elrevia.tormelin.gui.model.ErrorHandler handler)
        {
        }
        
        public override String getID()
        {
            return "tormelin.label.new";
        }
        
        private class AnonymousInputValidator : com.elrevia.tormelin.gui.model.InputValidator
        {
            public AnonymousInputValidator(LabelNewOp enclosingInstance, bool folder, com.elrevia.tormelin.gui.NewLabelComponent usercp)
            {
                InitBlock(enclosingInstance);
                this.folder = folder;
                this.usercp = usercp;
            }
            private void  InitBlock(LabelNewOp enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }
            private LabelNewOp enclosingInstance;
            internal bool folder;
            internal com.elrevia.tormelin.gui.NewLabelComponent usercp;
            /// <summary>
            /// Runs the attach on the dialog's component and returns true, so this validator never
            /// refuses the dialog's input.
            /// </summary>
            public virtual bool isValidInput()
            {
                if (folder)
                {
                    usercp.attachFolderToNewLabel();
                }
                else
                {
                    usercp.attachItemsToNewLabel();
                }
                return true;
            }
        }
    }
}
