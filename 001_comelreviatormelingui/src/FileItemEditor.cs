/*
 * Builds and lays out a tabbed property editor for a File item. InitializeComponent creates the
 * tab pages and their controls. It registers each custom control in m_customList and binds it to
 * the item model, so the control shows one named item property; most value fields are read-only.
 * layoutTabs then gives each tab and group box its own FormLayoutEngine and a string of edge
 * equations that place controls relative to the container and to each other, and it sets tab
 * order. A nested combo control swaps in a model with an extra leading choice when the item's EOL
 * value is below the client-defined format id.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using com.tormelin;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui
{
    public partial class FileItemEditor : AbstractItemEditor
    {
        /// <summary>
        /// Creates one layout engine per tab and group box; layoutTabs dereferences all of these
        /// fields, so they must exist before it runs.
        /// </summary>
        public FileItemEditor()
        {
            lastModEngine = new FormLayoutEngine();
            lockedEngine = new FormLayoutEngine();
            generalEngine = new FormLayoutEngine();
            workingEngine = new FormLayoutEngine();
            storageEngine = new FormLayoutEngine();
            archiveEngine = new FormLayoutEngine();
            customEngine = new FormLayoutEngine();
            commentEngine = new FormLayoutEngine();
            this.Name = "FileItemEditor";
            this.Size = new Size (600 , 505 );
        }
    
        /// <summary>
        /// Works on controls that InitializeComponent creates, so it relies on that having run
        /// first. Each engine is enabled on its own container and given comma-separated edge
        /// equations; form.50% anchors the second column of each paired row, such as status/size
        /// and modified-by/modified-on.
        /// </summary>
        override public void  layoutTabs()
        {
    
            lastModEngine.SetEnabled(lastModBox, true);
            lastModEngine.setConstraints("modByLabel.left=form.left+6,modByLabel.top=form.top+24,modByTextBox.left=modByLabel.right+6,modByTextBox.top=form.top+24,modOnLabel.left=form.50%,modOnLabel.top=form.top+24,modOnTextBox.left=modOnLabel.right+6, modOnTextBox.top=form.top+24,modByTextBox.right=modOnLabel.left-12, modOnTextBox.right=form.right-6, timeStampLabel.left=form.left+6, timeStampLabel.top=modByTextBox.bottom+6,timeStampTextBox.left=timeStampLabel.right+6, timeStampTextBox.top=timeStampLabel.top, timeStampTextBox.right=form.right-6");
            TabOrder.setTabOrder("modByLabel, modByTextBox, modOnLabel, modOnTextBox, timeStampLabel, timeStampTextBox", lastModBox);
    
            // largestLength returns a string that is spliced into the constraints as a control
            // name, so both lock text boxes start 6 units right of whichever label it picks; the
            // exclusive box then copies the non-exclusive box's left edge.
            System.String nonExclusiveWidth = UIUtils.largestLength( new Control[] {lockExclusiveLabel, lockNonExclusiveLabel});
            lockedEngine.SetEnabled(lockedBox, true);
            lockedEngine.setConstraints( new System.Text.StringBuilder().Append("lockExclusiveLabel.left=form.left+6,lockExclusiveLabel.top=form.top+24,lockExclusiveTextBox.top=lockExclusiveLabel.top,lockExclusiveTextBox.right=form.right-6,lockNonExclusiveLabel.left=form.left+6,lockNonExclusiveLabel.top=lockExclusiveTextBox.bottom+6,lockNonExclusiveTextBox.left=").Append(nonExclusiveWidth).Append(".right+6,lockNonExclusiveTextBox.top=lockNonExclusiveLabel.top,").Append("lockNonExclusiveTextBox.right=form.right-6,lockExclusiveTextBox.left=lockNonExclusiveTextBox.left").ToString());
            TabOrder.setTabOrder("lockExclusiveLabel, lockExclusiveTextBox, lockNonExclusiveLabel, lockNonExclusiveTextBox", lockedBox);
    
            String controlList, constraints;
            generalEngine.SetEnabled(generalTab, true);
            // The control list and constraints grow in steps, so the base constraint string ends
            // with ", " to let the EOL equations be appended directly. The tab-order list adds the
            // two combos and the checkbox but not their labels.
            controlList = "nameLabel, nameTextBox, descLabel, descTextBox, statusLabel, statusTextBox, sizeLabel, sizeTextBox, lastModBox, lockedBox";
            constraints = "nameLabel.left=form.left+6, nameLabel.top=form.top+6, nameTextBox.left=nameLabel.right+6, nameTextBox.top=nameLabel.top, nameTextBox.right=form.right-6, descLabel.left=nameLabel.left, descLabel.top=nameTextBox.bottom+6, descTextBox.left=descLabel.left, descTextBox.top=descLabel.bottom+1, descTextBox.right=form.right-6, statusLabel.left=form.left+6, statusLabel.top=descTextBox.bottom+6, statusTextBox.left=statusLabel.right+6, statusTextBox.top=statusLabel.top, sizeLabel.left=form.50%, sizeLabel.top=statusLabel.top, sizeTextBox.left=sizeLabel.right+6, sizeTextBox.top=sizeLabel.top, statusTextBox.right=sizeLabel.left-12, sizeTextBox.right=form.right-6, lastModBox.top=statusTextBox.bottom+6, lastModBox.left=form.left+6, lastModBox.right=form.right-6, lockedBox.left=form.left+6, lockedBox.top=lastModBox.bottom+6, lockedBox.right=form.right-6, ";
            controlList = controlList + ", eolCharacterCombo";
            constraints = constraints + "eolCharacterLabel.left=form.left+6, eolCharacterLabel.top=lockedBox.bottom+6, eolCharacterCombo.left=eolCharacterLabel.right+6, eolCharacterCombo.top=eolCharacterLabel.top, fileTypeLabel.left=form.left+6, fileTypeLabel.top=eolCharacterLabel.bottom+6, ";
            controlList = controlList + ", fileTypeCombo, execCheckBox";
            constraints = constraints + "fileTypeCombo.left=fileTypeLabel.right+6, fileTypeCombo.top=fileTypeLabel.top, execCheckBox.left=form.left+6, execCheckBox.top=fileTypeLabel.bottom+6";
            generalEngine.setConstraints(constraints);
            TabOrder.setTabOrder(controlList, generalTab);
    
            // The same spliced-name pattern as the lock box: the stamp text box starts right of
            // the chosen label, and the size and exec text boxes copy its left edge so all three
            // values line up.
            String leftWidth = UIUtils.largestLength( new Control[] {workingSizeLabel, workingStampLabel, workingExecLabel});
            workingEngine.SetEnabled(workingTab, true);
            workingEngine.setConstraints( new System.Text.StringBuilder().Append("pathLabel.left=form.left+6, pathLabel.top=form.top+6, pathTextBox.left=pathLabel.right+6, pathTextBox.top=pathLabel.top, pathTextBox.right=form.right-6, existsLabel.left=form.left+6, existsLabel.top=pathTextBox.bottom+6, existsTextBox.left=existsLabel.right+6, existsTextBox.top=existsLabel.top, existsTextBox.right=form.right-6, workingSizeLabel.left=form.left+6, workingSizeLabel.top=existsTextBox.bottom+6, workingSizeTextBox.top=workingSizeLabel.top, workingSizeTextBox.right=form.right-6, workingStampLabel.left=form.left+6, workingStampLabel.top=workingSizeTextBox.bottom+6, workingStampTextBox.left=").Append(leftWidth).Append(".right+6, workingStampTextBox.top=workingStampLabel.top, ").Append("workingStampTextBox.right=form.right-6,workingSizeTextBox.left=workingStampTextBox.left, ").Append("workingExecLabel.left=form.left+6, workingExecLabel.top=workingStampTextBox.bottom+6, ").Append("workingExecTextBox.left=workingStampTextBox.left, workingExecTextBox.top=workingExecLabel.top, ").Append("workingExecTextBox.right=form.right-6").ToString());
            TabOrder.setTabOrder("pathLabel, pathTextBox, existsLabel, existsTextBox, workingSizeLabel, workingSizeTextBox, workingStampLabel, workingStampTextBox, workingExecLabel, workingExecTextBox", workingTab);
    
    
            var file = (File) getItem(); 
    
            customEngine.SetEnabled( customTab, true);
            // The property table fills the custom tab with a 6-unit margin on every side.
            customEngine.setConstraints("customTable.left=form.left+6, customTable.right=form.right-6, customTable.top=form.top+6, customTable.bottom=form.bottom-6");
    
    
            commentEngine.SetEnabled(commentTab, true);
            // The comment control fills the comment tab the same way.
            commentEngine.setConstraints("commentControl.left=form.left+6, commentControl.right=form.right-6, commentControl.top=form.top+6, commentControl.bottom=form.bottom-6");
    
            // Called on the editor itself, so the tab control fills the whole form with no margin.
            setConstraints("tabs.left=form.left, tabs.top=form.top, tabs.bottom=form.bottom, tabs.right=form.right");
        }
    
        /// <summary>
        /// A new item gets only the general and working tabs; the custom and comment pages are
        /// still built but not added to the tab control. Each label and value control follows one
        /// pattern: create the custom control, add it to m_customList, bind it to m_itemModel, name
        /// its property with setPropertyAtt, then take its WinForms control.
        /// </summary>
        public override void InitializeComponent()
        {
            tabs = new TabControl();
            generalTab = new TabPage();
            workingTab = new TabPage();
            customTab = new TabPage();
            commentTab = new TabPage();
            lastModBox = new GroupBox();
            lockedBox = new GroupBox();
            tabs.SuspendLayout();
            generalTab.SuspendLayout();
            lastModBox.SuspendLayout();
            lockedBox.SuspendLayout();
            workingTab.SuspendLayout();
            customTab.SuspendLayout();
            commentTab.SuspendLayout();
            SuspendLayout();
    
            CustomControl control;
            com.elrevia.tormelin.gui.model.action.ActionInfo actionInfo;
            if (((TypedResource) m_itemModel.getItem()).isNew())
            {
                tabs.Controls.AddRange(new Control[] {generalTab, workingTab});
            }
            else
            {
                tabs.Controls.AddRange(new Control[] {generalTab, workingTab, customTab, commentTab});
            }
            tabs.Name = "tabs";
            tabs.SelectedIndex = 0;
            tabs.TabIndex = 0;
    
            //
            // General tab controls
            //
    
            // nameLabel
            control = new CustomLabelControl();
            actionInfo = Res.getActionInfo(ResIDs.FILE_NAME_LABEL_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            nameLabel = control.getControl();
    
            nameLabel.Location = new Point(0, 0);
            nameLabel.Name = "nameLabel";
            nameLabel.Size = new Size(80 , 16 );
            nameLabel.Text = actionInfo.getText();
    
            // nameTextBox
            control = new CustomTextControl(false);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            control.setPropertyAtt("Name");
            nameTextBox = control.getControl();
    
            nameTextBox.Location = new Point(0, 0);
            nameTextBox.Name = "nameTextBox";
            nameTextBox.TabIndex = 0;
            nameTextBox.Size = new Size(80 , 20 );
    
            // descLabel
            control = new CustomLabelControl();
            actionInfo = Res.getActionInfo(ResIDs.FILE_DESCRIPTION_LABEL_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            descLabel = control.getControl();
    
            descLabel.Location = new Point(0, 0);
            descLabel.Name = "descLabel";
            descLabel.Size = new Size(80 , 16 );
            descLabel.Text = actionInfo.getText();
    
            // descTextBox
            control = new CustomTextControl(true);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            control.setPropertyAtt("Description");
            descTextBox = control.getControl();
    
            descTextBox.Location = new Point(0, 0);
            descTextBox.Name = "descTextBox";
            descTextBox.TabIndex = 1;
            descTextBox.Size = new Size(300 , 150 );
    
            // statusLabel
            control = new CustomLabelControl();
            actionInfo = Res.getActionInfo(ResIDs.FILE_STATUS_LABEL_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            statusLabel = control.getControl();
    
            statusLabel.Location = new Point(0, 0);
            statusLabel.Name = "statusLabel";
            statusLabel.Size = new Size(80 , 16 );
            statusLabel.Text = actionInfo.getText();
    
            // statusTextBox
            control = new CustomTextControl(false);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            control.setPropertyAtt("Status");
            statusTextBox = control.getControl();
    
            statusTextBox.Location = new Point(0, 0);
            statusTextBox.Name = "statusTextBox";
            statusTextBox.TabIndex = 2;
            ((TormeLinRichTextBox) statusTextBox).set_ReadOnly(true, this);
            statusTextBox.Size = new Size(80 , 20 );
    
            // sizeLabel
            control = new CustomLabelControl();
            actionInfo = Res.getActionInfo(ResIDs.FILE_SIZE_LABEL_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            sizeLabel = control.getControl();
    
            sizeLabel.Location = new Point(0, 0);
            sizeLabel.Name = "sizeLabel";
            sizeLabel.Size = new Size(80 , 16 );
            sizeLabel.Text = actionInfo.getText();
    
            // sizeTextBox
            control = new CustomTextControl(false);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            control.setPropertyAtt("FileSize");
            sizeTextBox = control.getControl();
    
            sizeTextBox.Location = new Point(0, 0);
            sizeTextBox.Name = "sizeTextBox";
            sizeTextBox.TabIndex = 3;
            ((TormeLinRichTextBox) sizeTextBox).set_ReadOnly(true, this);
            sizeTextBox.Size = new Size(80 , 20 );
    
            // modByLabel
            control = new CustomLabelControl();
            actionInfo = Res.getActionInfo(ResIDs.FILE_MODIFIED_BY_LABEL_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            modByLabel = control.getControl();
    
            modByLabel.Location = new Point(0, 0);
            modByLabel.Name = "modByLabel";
            modByLabel.Size = new Size(80 , 16 );
            modByLabel.Text = actionInfo.getText();
    
            // modByTextBox
            control = new CustomTextControl(false);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            control.setPropertyAtt("ModifiedUserID");
            modByTextBox = control.getControl();
    
            modByTextBox.Location = new Point(0, 0);
            modByTextBox.Name = "modByTextBox";
            modByTextBox.TabIndex = 4;
            ((TormeLinRichTextBox) modByTextBox).set_ReadOnly(true, this);
            modByTextBox.Size = new Size(80 , 20 );
    
            // modOnLabel
            control = new CustomLabelControl();
            actionInfo = Res.getActionInfo(ResIDs.FILE_MODIFIED_ON_LABEL_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            modOnLabel = control.getControl();
    
            modOnLabel.Location = new Point(0, 0);
            modOnLabel.Name = "modOnLabel";
            modOnLabel.Size = new Size(80 , 16 );
            modOnLabel.Text = actionInfo.getText();
    
            // modOnTextBox
            control = new CustomTextControl(false);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            control.setPropertyAtt("ModifiedTime");
            modOnTextBox = control.getControl();
    
            modOnTextBox.Location = new Point(0, 0);
            modOnTextBox.Name = "modOnTextBox";
            modOnTextBox.TabIndex = 5;
            ((TormeLinRichTextBox) modOnTextBox).set_ReadOnly(true, this);
            modOnTextBox.Size = new Size(80 , 20 );
    
            // timeStampLabel
            control = new CustomLabelControl();
            actionInfo = Res.getActionInfo(ResIDs.FILE_TIME_STAMP_LABEL_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            timeStampLabel = control.getControl();
    
            timeStampLabel.Location = new Point(0, 0);
            timeStampLabel.Name = "timeStampLabel";
            timeStampLabel.Size = new Size(80 , 16 );
            timeStampLabel.Text = actionInfo.getText();
    
            // timeStampTextBox
            control = new CustomTextControl(false);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            control.setPropertyAtt("Modified");
            timeStampTextBox = control.getControl();
    
            timeStampTextBox.Location = new Point(0, 0);
            timeStampTextBox.Name = "timeStampTextBox";
            timeStampTextBox.TabIndex = 6;
            ((TormeLinRichTextBox) timeStampTextBox).set_ReadOnly(true, this);
            timeStampTextBox.Size = new Size(80 , 20 );
    
            // lastModBox
            lastModBox.Controls.AddRange(new Control[] {modByLabel, modByTextBox, modOnLabel, modOnTextBox, timeStampLabel, timeStampTextBox});
            lastModBox.Location = new Point(40, 40);
            lastModBox.Name = "lastModBox";
            lastModBox.Size = new Size(200 , 75 );
            lastModBox.Text = Res.getString(ResIDs.LAST_MODIFIED_TITLE_BORDER);
    
            // lockExclusiveLabel
            control = new CustomLabelControl();
            actionInfo = Res.getActionInfo(ResIDs.FILE_LOCKED_EXCLUSIVELY_BY_LABEL_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            lockExclusiveLabel = control.getControl();
    
            lockExclusiveLabel.Location = new Point(0, 0);
            lockExclusiveLabel.Name = "lockExclusiveLabel";
            lockExclusiveLabel.Size = new Size(80 , 16 );
            lockExclusiveLabel.Text = actionInfo.getText();
    
            // lockExclusiveTextBox
            control = new CustomTextControl(false);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            control.setPropertyAtt("ExclusiveLocker");
            lockExclusiveTextBox = control.getControl();
    
            lockExclusiveTextBox.Location = new Point(0, 0);
            lockExclusiveTextBox.Name = "lockExclusiveTextBox";
            lockExclusiveTextBox.TabIndex = 7;
            ((TormeLinRichTextBox) lockExclusiveTextBox).set_ReadOnly(true, this);
            lockExclusiveTextBox.Size = new Size(80 , 20 );
    
            // lockNonExclusiveLabel
            control = new CustomLabelControl();
            actionInfo = Res.getActionInfo(ResIDs.FILE_LOCKED_NON_EXCLUSIVELY_BY_LABEL_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            lockNonExclusiveLabel = control.getControl();
    
            lockNonExclusiveLabel.Location = new Point(0, 0);
            lockNonExclusiveLabel.Name = "lockNonExclusiveLabel";
            lockNonExclusiveLabel.Size = new Size(80 , 16 );
            lockNonExclusiveLabel.Text = actionInfo.getText();
    
            // lockNonExclusiveTextBox
            control = new CustomTextControl(false);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            control.setPropertyAtt("NonExclusiveLockers");
            lockNonExclusiveTextBox = control.getControl();
    
            lockNonExclusiveTextBox.Location = new Point(0, 0);
            lockNonExclusiveTextBox.Name = "lockNonExclusiveTextBox";
            lockNonExclusiveTextBox.TabIndex = 8;
            ((TormeLinRichTextBox) lockNonExclusiveTextBox).set_ReadOnly(true, this);
            lockNonExclusiveTextBox.Size = new Size(80 , 20 );
    
            // eolCharacterLabel
            control = new CustomLabelControl();
            actionInfo = Res.getActionInfo(ResIDs.FILE_EOL_CHARACTER_LABEL_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            eolCharacterLabel = control.getControl();
    
            eolCharacterLabel.Location = new Point(0, 0);
            eolCharacterLabel.Name = "eolCharacterLabel";
            eolCharacterLabel.Size = new Size(80 , 16 );
            eolCharacterLabel.Text = actionInfo.getText();
    
            // eolCharacterCombo
            control = createEOLCharPropertyEditor((File) m_itemModel.getItem());
            eolCharacterCombo = control.getControl();
    
            eolCharacterCombo.Location = new Point(0, 0);
            eolCharacterCombo.Name = "eolCharacterCombo";
            eolCharacterCombo.TabIndex = 9;
            eolCharacterCombo.Size = new Size(120 , 16 );
    
            // fileTypeLabel
            control = new CustomLabelControl();
            actionInfo = Res.getActionInfo(ResIDs.FILE_TYPE_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            fileTypeLabel = control.getControl();
    
            fileTypeLabel.Location = new Point(0, 0);
            fileTypeLabel.Name = "fileTypeLabel";
            fileTypeLabel.Size = new Size(80 , 16 );
            fileTypeLabel.Text = actionInfo.getText();
    
            // fileTypeCombo
            control = createFileTypePropertyEditor((File) m_itemModel.getItem());
            fileTypeCombo = control.getControl();
    
            fileTypeCombo.Location = new Point(0, 0);
            fileTypeCombo.Name = "fileTypeCombo";
            fileTypeCombo.TabIndex = 10;
            fileTypeCombo.Size = new Size(120 , 16 );
            fileTypeCombo.Enabled = false;
    
    
            // execCheckBox
            control = new CustomCheckboxControl();
            actionInfo = Res.getActionInfo(ResIDs.FILE_EXECUTABLE_CHECKBOX_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            control.setPropertyAtt("Executable");
            ((CustomCheckboxControl) control).setCheckedAtt(new java.lang.Integer(1));
            ((CustomCheckboxControl) control).setUncheckedAtt(new java.lang.Integer(0));
            execCheckBox = control.getControl();
    
            execCheckBox.Location = new Point(0, 0);
            execCheckBox.Name = "execCheckBox";
            execCheckBox.Text = actionInfo.getText();
            execCheckBox.TabIndex = 11;
            execCheckBox.Size = new Size(80 , 16 );
    
    
            lockedBox.Controls.AddRange(new Control[] {lockExclusiveLabel, lockExclusiveTextBox, lockNonExclusiveLabel, lockNonExclusiveTextBox});
            lockedBox.Location = new Point(40, 40);
            lockedBox.Name = "lockedBox";
            lockedBox.Size = new Size(200 , 75 );
            lockedBox.Text = Res.getString(ResIDs.LOCKED_TITLE_BORDER);
    
            // generalTab
            generalTab.Controls.AddRange(new Control[] {nameLabel, nameTextBox, descLabel, descTextBox, statusLabel, statusTextBox, sizeLabel, sizeTextBox, lastModBox, lockedBox});
            generalTab.Location = new Point(4, 22);
            generalTab.Name = "generalTab";
            generalTab.Size = new Size(656 , 374 );
            generalTab.TabIndex = 0;
            generalTab.Text = Res.getString(ResIDs.GENERAL_TAB_NAME);
            generalTab.Controls.AddRange(new Control[] {eolCharacterLabel, eolCharacterCombo});
            generalTab.Controls.AddRange(new Control[] {fileTypeLabel, fileTypeCombo});
            generalTab.Controls.Add(execCheckBox);
    
            //
            // Working file tab controls
            //
    
            // pathLabel
            control = new CustomLabelControl();
            actionInfo = Res.getActionInfo(ResIDs.WORKING_FILE_PATH_LABEL_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            pathLabel = control.getControl();
    
            pathLabel.Location = new Point(0, 0);
            pathLabel.Name = "pathLabel";
            pathLabel.Size = new Size(80 , 16 );
            pathLabel.Text = actionInfo.getText();
    
            // pathTextBox
            control = new CustomTextControl(false);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            control.setPropertyAtt("Path");
            pathTextBox = control.getControl();
    
            pathTextBox.Location = new Point(0, 0);
            pathTextBox.Name = "pathTextBox";
            pathTextBox.TabIndex = 0;
            ((TormeLinRichTextBox) pathTextBox).set_ReadOnly(true, this);
            pathTextBox.Size = new Size(80 , 20 );
    
            // existsLabel
            control = new CustomLabelControl();
            actionInfo = Res.getActionInfo(ResIDs.WORKING_FILE_EXISTS_LABEL_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            existsLabel = control.getControl();
    
            existsLabel.Location = new Point(0, 0);
            existsLabel.Name = "existsLabel";
            existsLabel.Size = new Size(80 , 16 );
            existsLabel.Text = actionInfo.getText();
    
            // existsTextBox
            control = new CustomTextControl(false);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            control.setPropertyAtt("LocalFileExists");
            existsTextBox = control.getControl();
    
            existsTextBox.Location = new Point(0, 0);
            existsTextBox.Name = "existsTextBox";
            existsTextBox.TabIndex = 1;
            ((TormeLinRichTextBox) existsTextBox).set_ReadOnly(true, this);
            existsTextBox.Size = new Size(80 , 20 );
    
            // workingSizeLabel
            control = new CustomLabelControl();
            actionInfo = Res.getActionInfo(ResIDs.WORKING_FILE_SIZE_LABEL_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            workingSizeLabel = control.getControl();
    
            workingSizeLabel.Location = new Point(0, 0);
            workingSizeLabel.Name = "workingSizeLabel";
            workingSizeLabel.Size = new Size(80 , 16 );
            workingSizeLabel.Text = actionInfo.getText();
    
            // workingSizeTextBox
            control = new CustomTextControl(false);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            control.setPropertyAtt("LocalSize");
            workingSizeTextBox = control.getControl();
    
            workingSizeTextBox.Location = new Point(0, 0);
            workingSizeTextBox.Name = "workingSizeTextBox";
            workingSizeTextBox.TabIndex = 2;
            ((TormeLinRichTextBox) workingSizeTextBox).set_ReadOnly(true, this);
            workingSizeTextBox.Size = new Size(80 , 20 );
    
            // workingStampLabel
            control = new CustomLabelControl();
            actionInfo = Res.getActionInfo(ResIDs.WORKING_FILE_TIME_STAMP_LABEL_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            workingStampLabel = control.getControl();
    
            workingStampLabel.Location = new Point(0, 0);
            workingStampLabel.Name = "workingStampLabel";
            workingStampLabel.Size = new Size(80 , 16 );
            workingStampLabel.Text = actionInfo.getText();
    
            // workingStampTextBox
            control = new CustomTextControl(false);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            control.setPropertyAtt("LocalTimeStamp");
            workingStampTextBox = control.getControl();
    
            workingStampTextBox.Location = new Point(0, 0);
            workingStampTextBox.Name = "workingStampTextBox";
            workingStampTextBox.TabIndex = 2;
            ((TormeLinRichTextBox) workingStampTextBox).set_ReadOnly(true, this);
            workingStampTextBox.Size = new Size(80 , 20 );
    
            // workingExecLabel
            control = new CustomLabelControl();
            actionInfo = Res.getActionInfo(ResIDs.WORKING_FILE_EXECUTABLE_LABEL_ACTION);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            workingExecLabel = control.getControl();
    
            workingExecLabel.Location = new Point(0, 0);
            workingExecLabel.Name = "workingExecLabel";
            workingExecLabel.Size = new Size(80 , 16 );
            workingExecLabel.Text = actionInfo.getText();
    
            // workingExecTextBox
            control = new CustomTextControl(false);
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            control.setPropertyAtt("WorkingFileExecutable");
            workingExecTextBox = control.getControl();
    
            workingExecTextBox.Location = new Point(0, 0);
            workingExecTextBox.Name = "workingExecTextBox";
            workingExecTextBox.TabIndex = 3;
            ((TormeLinRichTextBox) workingExecTextBox).set_ReadOnly(true, this);
            workingExecTextBox.Size = new Size(80 , 20 );
    
            workingTab.Controls.AddRange(new Control[] {pathLabel, pathTextBox, existsLabel, existsTextBox, workingSizeLabel, workingSizeTextBox, workingStampLabel, workingStampTextBox, workingExecLabel, workingExecTextBox});
            workingTab.Location = new Point(4, 22);
            workingTab.Name = "workingTab";
            workingTab.Size = new Size(656 , 374 );
            workingTab.TabIndex = 1;
            workingTab.Text = Res.getString(ResIDs.WORKING_FILE_TAB_NAME);
    
            //
            // Custom Tab
            //
    
            // customTable
            control = new CustomPropertyListControl(m_itemModel.getItem());
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            customTable = control.getControl();
    
            customTable.Location = new Point(0, 0);
            customTable.Name = "customTable";
            customTable.TabIndex = 0;
            customTable.Size = new Size(200 , 150 );
    
    
            customTab.Controls.AddRange(new Control[] {customTable});
            customTab.Location = new Point(4, 22);
            customTab.Name = "customTab";
            customTab.Size = new Size(656 , 374 );
            customTab.TabIndex = 3;
            customTab.Text = Res.getString(ResIDs.CUSTOM_TAB_NAME);
    
            //
            // Comment Tab
            //
    
            // commentControl
            control = new CustomCommentControl(m_itemModel.getItem());
            m_customList.addElement(control);
            m_itemModel.addItemBinding(control);
            control.setPropertyAtt("Comment");
            commentControl = control.getControl();
    
            commentControl.Location = new Point(0, 0);
            commentControl.Name = "commentControl";
            commentControl.TabIndex = 0;
            commentControl.Size = new Size(200 , 150 );
    
    
            commentTab.Controls.AddRange(new Control[] {commentControl});
            commentTab.Location = new Point(4, 22);
            commentTab.Name = "commentTab";
            commentTab.Size = new Size(656 , 374 );
            commentTab.TabIndex = 4;
            commentTab.Text = Res.getString(ResIDs.COMMENT_TAB_NAME);
    
    
            this.Controls.AddRange(new Control[] {tabs});
    
            tabs.ResumeLayout(false);
            generalTab.ResumeLayout(false);
            workingTab.ResumeLayout(false);
            customTab.ResumeLayout(false);
            commentTab.ResumeLayout(false);
            lastModBox.ResumeLayout(false);
            lockedBox.ResumeLayout(false);
            ResumeLayout(false);
        }
    
    
        /// <summary>
        /// Builds a combo from a property definition looked up on the item's type, using "No" as
        /// the none text, and registers it like the other controls. Because isApplicable is always
        /// true, the XOR disables the editor exactly when the property is not user-modifiable:
        /// false ^ true gives true, so the editor is disabled.
        /// </summary>
        private CustomComboBoxControl createFileTypePropertyEditor(File file )
        {
            CustomComboBoxControl editor;
            bool isApplicable;
            isApplicable = true;
            Property property = file.getType().getProperties().find("Charset");
            editor = new CustomComboBoxControl(file, property, "No");
            m_customList.addElement(editor);
            m_itemModel.addItemBinding(editor);
            editor.setDisabledAtt(property.isUserModifiable() ^ isApplicable);
            return editor;
        }

        /// <summary>
        /// Combo control for the EOL setting. It chooses its enum editor model from the item's
        /// current EOL value and keeps a reference to the enclosing editor.
        /// </summary>
        public class EolCharComboBoxControl : CustomComboBoxControl
        {
            private FileItemEditor outer;

            public EolCharComboBoxControl(FileItemEditor outer, ViewMember member, Property property, String noneText)
                : base(member, property, noneText)
            { 
                this.outer = outer; 
            }
    
        
            /// <summary>
            /// Reads the item's EOL integer. If it is below the CLIENT_DEFINED id,
            /// EolCharEditorModel receives that same value as both its current value and its extra
            /// choice, so the value stays in the list. Otherwise a plain EnumPropertyEditorModel is
            /// used.
            /// </summary>
            public  override ComboPropertyEditor createEnumPropertyEditor(ViewMember it, Property property, bool s)
            {
                var _property_value = it.getIntegerValue(it.getType().getProperties().find("EOL"));
    
                int insertValue;
                int eolDataValue;
                ComboPropertyEditorModel editorModel;
                ComboPropertyEditor comboPropertyEditor;
    
                eolDataValue = _property_value;
                insertValue = eolDataValue;
                editorModel = (eolDataValue < File.EOLFormat.CLIENT_DEFINED.getID()) ? (ComboPropertyEditorModel) new FileItemEditor.EolCharComboBoxControl.EolCharEditorModel( this, property, eolDataValue, insertValue) : (ComboPropertyEditorModel) new EnumPropertyEditorModel(property, insertValue);
                int currentValue = it.getIntegerValue(property);
                comboPropertyEditor = new ComboPropertyEditor();
                comboPropertyEditor.setModel(editorModel);
                return comboPropertyEditor;
            }
    
            public class EolCharEditorModel : EnumPropertyEditorModel
            {
                private EolCharComboBoxControl outer;
                /// <summary>
                /// The extra value placed at the head of the possible-values list.
                /// </summary>
                private int undefinedValue;

                public EolCharEditorModel(EolCharComboBoxControl outer, Property property, int value, int undefinedValue)
                    : base(property, value)
                { 
                    this.outer = outer; 
                    this.undefinedValue = undefinedValue; 
                }
    
                
                /// <summary>
                /// Prepends undefinedValue to the base list and leaves the base array unchanged:
                /// base {5, 6} with undefinedValue 2 gives {2, 5, 6}.
                /// </summary>
                public override int[] getAllPossibleValues()
                {
                    int[] original;
                    int[] local_copy;
                    original = base.getAllPossibleValues();
                    local_copy = new int[original.Length + 1];
                    local_copy[0] = undefinedValue;
                    System.Array.Copy(original, 0, local_copy, 1, original.Length);
                    return local_copy;
                }
    
                public  override string getValueDisplay(int value)
                {
                    // Any value below the client-defined id shows the undefined resource string.
                    // This includes the prepended value, since createEnumPropertyEditor builds
                    // this model only for such values.
                    if (value < File.EOLFormat.CLIENT_DEFINED.getID())
                        return Res.getString(ResIDs.FILE_EOL_CHAR_UNDEFINED);
                    return base.getValueDisplay(value);
                }
            }
        }
    }
}
