/*
 * Detaches one label from the item or folder that a label pane shows, after the user confirms in a
 * dialog. It plugs into LabelTreeOperation: because applyToItem returns false, the base
 * performAction passes the first selected label to doLabelAction, and the item hook is left empty.
 * The dialog component gets the label and the target before it is shown. The nested validator does
 * the detach only after OK, and for files only after the custom trigger returns without an
 * IllegalStateException.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.tormelin;
    using com.elrevia.tormelin.gui.model;
    public class LabelDetachOp : com.elrevia.tormelin.gui.model.action.LabelTreeOperation
    {
        public LabelDetachOp() : base()
        {
        }
        
        public override String getID()
        {
            return "tormelin.label.detach";
        }
        
        /// <summary>
        /// Returning false makes the base class work on the selected labels rather than on selected
        /// revisions, both when enabling and when performing.
        /// </summary>
        internal override bool applyToItem()
        {
            return false;
        }
        
        /// <summary>
        /// False keeps the operation disabled when the item's view cannot be modified.
        /// </summary>
        internal override bool allowWhenReadOnly()
        {
            return false;
        }
        
        internal override void doItemAction(com.elrevia.tormelin.gui.model.IItemLabels labelComponent, com.tormelin.ViewMember revision, com.elrevia.tormelin.gui.model.ErrorHandler handler)
        {
        }
        
        /// <summary>
        /// A null label does nothing. The revision comes from labelComponent.getItem(), so the
        /// dialog always targets the item the pane shows, not a selected revision.
        /// </summary>
        internal override void doLabelAction(com.elrevia.tormelin.gui.model.IItemLabels labelComponent, com.tormelin.Label lbl, com.elrevia.tormelin.gui.model.ErrorHandler handler)
        {
            if (lbl != null)
            {
                com.tormelin.ViewMember revision = labelComponent.getItem();
                // The folder flag picks which setter the dialog component receives and, later,
                // whether detachFolder or detachItem runs.
                bool folder = revision is Folder;
                com.elrevia.tormelin.gui.DetachLabelComponent usercp = new com.elrevia.tormelin.gui.DetachLabelComponent();
                usercp.setLabel(lbl);
                usercp.setIsFolder(folder);
                if (folder)
                {
                    usercp.setFolder((Folder)revision);
                }
                else
                {
                    usercp.setItem(revision);
                }
                // The validator is not handed to the dialog, because showOKCancel receives null
                // here. It is called by hand below once the user presses OK.
                com.elrevia.tormelin.gui.model.action.LabelDetachOp.AnonymousInputValidator inputValidator = new com.elrevia.tormelin.gui.model.action.LabelDetachOp.AnonymousInputValidator(this, folder, usercp, labelComponent);
                if (m_context.showOKCancel(usercp, labelComponent, com.elrevia.tormelin.gui.model.action.Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.DETACH_A_LABEL_TITLE), null))
                {
                    // Only files go through the custom trigger; folders and other members go
                    // straight to the detach.
                    if (revision is File)
                    {
                        try
                        {
                            // A non-empty string from the trigger is shown to the user as
                            // information, and the detach still goes ahead afterwards.
                            String result = com.elrevia.tormelin.gui.model.action.CustomTriggerUtil.invokeCustomTrigger(this, m_context, (File)revision, lbl, File.Operation.DETACH_LABEL, null, handler);
                            if ((result != null) && (result.Length != 0))
                            {
                                m_context.showInformation(result);
                            }
                            else
                            {
                            }
                        }
                        catch (java.lang.IllegalStateException)
                        {
                            // An IllegalStateException from the trigger ends the action here, so
                            // isValidInput never runs and nothing is detached or refreshed.
                            return;
                        }
                    }
                    else
                    {
                    }
                    // Performs the detach and refreshes the pane; its true result is not used.
                    inputValidator.isValidInput();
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
        /// Repeats the checks of LabelTreeOperation.isEnabled with two changes. A single selected
        /// label that reports isLocked disables the action, and write access is judged by
        /// view.canModifyDesignData instead of ItemLabelOp.canChangeItemLabels. A null view does
        /// not disable it. Example: one unlocked label in a writable view gives true, and two
        /// labels give false.
        /// </summary>
        public override bool isEnabled(Object source, com.elrevia.tormelin.gui.model.ErrorHandler handler)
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
                    if ((count == 1) && labels[0].isLocked())
                    {
                        return false;
                    }
                    else
                    {
                    }
                }
                if (count != 1)
                {
                    return false;
                }
                else
                {
                }
                com.tormelin.View view = labelComponent.getItem().getView();
                if (!allowWhenReadOnly() && !(null == view) && !view.canModifyDesignData())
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
        
        /// <summary>
        /// Carries the folder flag, the dialog component and the pane so the detach can run after
        /// the dialog has closed.
        /// </summary>
        private class AnonymousInputValidator : com.elrevia.tormelin.gui.model.InputValidator
        {
            public AnonymousInputValidator(LabelDetachOp enclosingInstance, bool folder, com.elrevia.tormelin.gui.DetachLabelComponent usercp, com.elrevia.tormelin.gui.model.IItemLabels labelComponent)
            {
                InitBlock(enclosingInstance);
                this.folder = folder;
                this.usercp = usercp;
                this.labelComponent = labelComponent;
            }
            private void  InitBlock(LabelDetachOp enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }
            private LabelDetachOp enclosingInstance;
            internal bool folder;
            internal com.elrevia.tormelin.gui.DetachLabelComponent usercp;
            internal com.elrevia.tormelin.gui.model.IItemLabels labelComponent;
            /// <summary>
            /// Detaches through the dialog component, then calls structureChanged so the pane
            /// redraws without the label; always returns true.
            /// </summary>
            public virtual bool isValidInput()
            {
                if (folder)
                {
                    usercp.detachFolder();
                }
                else
                {
                    usercp.detachItem();
                }
                labelComponent.structureChanged();
                return true;
            }
        }
    }
}
