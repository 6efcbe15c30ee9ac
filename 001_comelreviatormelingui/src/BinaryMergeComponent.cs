/*
 * Panel that reports a binary file merge. It shows the source and target titles in read-only rich
 * text boxes, a status line, and a pair of radio buttons choosing which file's contents to use.
 * setChangedInfo takes whether each side changed, picks the status message and preselects a radio
 * button. keepSourceFile then reads back the user's final choice. Texts come from resource action
 * infos, and layout is given as constraint strings relative to the form and to neighbouring
 * controls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui
{
    /// <summary>
    /// FILE Report for the UI
    /// Contains information about a binary file merge result
    /// This UI provides the basic components to display this information
    /// </summary>
    public class BinaryMergeComponent : FormLayoutControl
    {
        private const string EMPTY_STRING = "";
        
        private System.Windows.Forms.Label sourceLabel;
        private System.Windows.Forms.Label targetLabel;
        private TormeLinRichTextBox sourceField;
        private TormeLinRichTextBox targetField;
        private System.Windows.Forms.Label statusField;
        private System.Windows.Forms.Label mergeLabel;
        private System.Windows.Forms.RadioButton useSourceBox;
        private System.Windows.Forms.RadioButton useTargetBox;
        private System.ComponentModel.Container components;
        
        public BinaryMergeComponent()
        {
            components = null;
            this.InitializeComponent();
            
            // The labels and radio buttons are configured again from the same action infos whose
            // text InitializeComponent already set.
            ButtonFactory.configureLabel(sourceLabel, com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_SOURCE_LABEL_ACTION));
            ButtonFactory.configureLabel(targetLabel, com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_TARGET_LABEL_ACTION));
            ButtonFactory.configureLabel(mergeLabel, com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_MERGE_RESULTS_LABEL_ACTION));
            // The status label's action info takes arguments; an empty message fills the slot
            // until setChangedInfo supplies a real one.
            System.Object[] slot = new System.Object[] { "" };
            ButtonFactory.configureLabel(statusField, com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_STATUS_LABEL_ACTION), slot);
            ButtonFactory.configureRadioButton(useSourceBox, com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_SOURCE_CONTENTS_CHECKBOX_ACTION));
            ButtonFactory.configureRadioButton(useTargetBox, com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_TARGET_CONTENTS_LABEL_ACTION));
            // Both fields sit right of the source label and are centered on their own label's row.
            // The status line is 20 pixels below the target field, and both radio buttons sit on
            // the merge label's row.
            this.setConstraints("sourceLabel.left=form.left+6, sourceLabel.top=form.top+6, sourceField.left=sourceLabel.right+6, sourceField.right=form.right-6, " + "sourceField.top=sourceLabel.center, targetLabel.left=form.left+6, targetLabel.top=sourceLabel.bottom+6, targetField.left=sourceLabel.right+6, " + "targetField.right=form.right-6, targetField.top=targetLabel.center, statusField.left=form.left+6, statusField.top=targetField.bottom+20, statusField.right=form.right-6, mergeLabel.left=form.left+6, mergeLabel.top=statusField.bottom+20, " + "useSourceBox.left=mergeLabel.right+6, useSourceBox.top=mergeLabel.center, useTargetBox.left=useSourceBox.right+6, useTargetBox.top=mergeLabel.center");
            TabOrder.setTabOrder("sourceLabel, sourceField, targetLabel, targetField, statusField, mergeLabel, useSourceBox, useTargetBox", this);
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        protected override void Dispose(bool disposing)
        {
            // Releases the component container only when disposing and a container exists, then
            // lets the base class clean up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Sets starting positions, sizes, tab indexes and texts; the constructor then reconfigures
        /// the texts and sets the constraint layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.sourceLabel = new System.Windows.Forms.Label();
            this.targetLabel = new System.Windows.Forms.Label();
            this.sourceField = new com.elrevia.tormelin.gui.TormeLinRichTextBox();
            this.targetField = new com.elrevia.tormelin.gui.TormeLinRichTextBox();
            this.statusField = new System.Windows.Forms.Label();
            this.mergeLabel = new System.Windows.Forms.Label();
            this.useSourceBox = new System.Windows.Forms.RadioButton();
            this.useTargetBox = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();

            this.sourceLabel.Location = new System.Drawing.Point(8, 16);
            this.sourceLabel.Name = "sourceLabel";
            this.sourceLabel.Size = new System.Drawing.Size(64, 16);
            this.sourceLabel.TabIndex = 0;

            this.sourceLabel.Text = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_SOURCE_LABEL_ACTION).getText();
            
            this.targetLabel.Location = new System.Drawing.Point(8, 48);
            this.targetLabel.Name = "targetLabel";
            this.targetLabel.Size = new System.Drawing.Size(72, 24);
            this.targetLabel.TabIndex = 1;

            this.targetLabel.Text = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_TARGET_LABEL_ACTION).getText();
            
            this.sourceField.Location = new System.Drawing.Point(64, 8);
            this.sourceField.Name = "sourceField";
            this.sourceField.set_ReadOnly(true, (System.Windows.Forms.Control) this);
            this.sourceField.Size = new System.Drawing.Size(272, 20);
            this.sourceField.TabIndex = 2;
            ((System.Windows.Forms.RichTextBox) this.sourceField).Text = "";

            this.targetField.Location = new System.Drawing.Point(56, 48);
            this.targetField.Name = "targetField";
            this.targetField.set_ReadOnly(true, (System.Windows.Forms.Control) this);
            this.targetField.Size = new System.Drawing.Size(272, 20);
            this.targetField.TabIndex = 3;
            ((System.Windows.Forms.RichTextBox) this.targetField).Text = "";
            
            this.statusField.Location = new System.Drawing.Point(16, 96);
            this.statusField.Name = "statusField";
            this.statusField.Size = new System.Drawing.Size(320, 24);
            this.statusField.TabIndex = 4;

            this.statusField.Text = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_STATUS_LABEL_ACTION).getText();
            
            this.mergeLabel.Location = new System.Drawing.Point(8, 144);
            this.mergeLabel.Name = "mergeLabel";
            this.mergeLabel.Size = new System.Drawing.Size(104, 24);
            this.mergeLabel.TabIndex = 5;

            this.mergeLabel.Text = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_MERGE_RESULTS_LABEL_ACTION).getText();
            
            this.useSourceBox.Location = new System.Drawing.Point(136, 144);
            this.useSourceBox.Name = "useSourceBox";
            this.useSourceBox.Size = new System.Drawing.Size(80, 24);
            this.useSourceBox.TabIndex = 6;

            this.useSourceBox.Text = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_SOURCE_CONTENTS_CHECKBOX_ACTION).getText();
            
            this.useTargetBox.Location = new System.Drawing.Point(232, 144);
            this.useTargetBox.Name = "useTargetBox";
            this.useTargetBox.TabIndex = 7;

            this.useTargetBox.Text = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_TARGET_CONTENTS_LABEL_ACTION).getText();
            
            this.Controls.Add(this.useTargetBox);
            this.Controls.Add(this.useSourceBox);
            this.Controls.Add(this.mergeLabel);
            this.Controls.Add(this.statusField);
            this.Controls.Add(this.targetField);
            this.Controls.Add(this.sourceField);
            this.Controls.Add(this.targetLabel);
            this.Controls.Add(this.sourceLabel);
            this.Name = "BinaryMergeComponent";
            this.Size = new System.Drawing.Size(500, 200);
            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// Return true if the source should be kept (not merged/overwritten).
        /// </summary>
        public virtual bool keepSourceFile()
        {
            // Returns the source radio button's state. setChangedInfo checks it whenever the
            // source side changed, and the user may change it afterwards.
            return useSourceBox.Checked;
        }
        
        /// <summary>
        /// Sets the title of the source file, for display purposes.
        /// </summary>
        public virtual void setSourceFileTitle(System.String title)
        {
            ((System.Windows.Forms.RichTextBox) sourceField).Text = title;
        }
        
        /// <summary>
        /// Sets the title of the target file, for display purposes.
        /// </summary>
        public virtual void setTargetFileTitle(System.String title)
        {
            ((System.Windows.Forms.RichTextBox) targetField).Text = title;
        }
        
        /// <summary>
        /// Sets the state about whether the source or target
        /// files were changed.
        /// </summary>
        public virtual void setChangedInfo(bool sourceChanged, bool targetChanged)
        {
            // The radio buttons are updated here, and the message chosen is written to
            // statusField.
            System.String message = "";
            // merged decides which radio button is preselected: true selects the source contents,
            // false the target contents.
            bool merged = false;
            
            // If the source changed, with or without target changes, the source is selected. If
            // only the target changed, or neither did, the target is selected. For example, (true,
            // false) shows the source-changed message and makes keepSourceFile return true.
            if (sourceChanged)
                if (targetChanged)
                {
                    message = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_MERGE_SOURCE_TARGET_CHANGED);
                    merged = true;
                }
                else
                {
                    message = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_MERGE_SOURCE_CHANGED);
                    merged = true;
                }
            else if (targetChanged)
            {
                message = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_TARGET_CHANGED);
                merged = false;
            }
            else
            {
                message = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_MERGE_NEITHER_CHANGED);
                merged = false;
            }

            // Setting both buttons leaves exactly one of them checked.
            useSourceBox.Checked = merged;
            useTargetBox.Checked = !merged;
            // The chosen message fills the status label's argument slot.
            ButtonFactory.configureLabel(statusField, com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.FILE_METHOD_STATUS_LABEL_ACTION), new System.Object[] { message });
        }
    }
}
