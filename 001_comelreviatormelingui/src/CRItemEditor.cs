/*
 * Builds an editor with six tabs for one item held in m_itemModel, with a control for each of the
 * item's fields. InitializeComponent creates each field through a Custom*Control wrapper, adds it
 * to m_customList and binds it to the item model by property name; combo boxes also get the
 * matching Property from the item's type. Controls are all placed at (0,0) there, and their real
 * positions come from layoutTabs, which gives each tab or group box its own FormLayoutEngine with
 * edge constraints and a tab order. The test command box turns its Run button on or off through
 * test_TextChanged as its text changes.
 */
using System;
using System.Drawing;
using com.tormelin;
using com.elrevia.tormelin.gui.model.action;
namespace com.elrevia.tormelin.gui
{
	public partial class CRItemEditor:AbstractItemEditor
    {
      /// <summary>
      /// Creates one layout engine for each tab or group box that layoutTabs arranges, eleven in
      /// all. The engines must exist before layoutTabs calls SetEnabled and setConstraints on them.
      /// </summary>
      public CRItemEditor():
          base()
      {
         lastBuildTestedEngine = new FormLayoutEngine();
         addressedInEngine = new FormLayoutEngine();
         responsibilityEngine = new FormLayoutEngine();
         enteredByEngine = new FormLayoutEngine();
         synopsisEngine = new FormLayoutEngine();
         testEngine = new FormLayoutEngine();
         descEngine = new FormLayoutEngine();
         solutionEngine = new FormLayoutEngine();
         attachmentsEngine = new FormLayoutEngine();
         customEngine = new FormLayoutEngine();
         commentEngine = new FormLayoutEngine();
         this.Name = "CRItemEditor";
         this.Size = new Size(600, 500);

      }
      
      public override void layoutTabs()
      {
         // Each block enables an engine on one container, then gives it constraints and a tab
         // order using the control Name values set in InitializeComponent, so the names in these
         // strings must match those Name values.
         lastBuildTestedEngine.SetEnabled(lastBuildTestedGroupBox, true);
         lastBuildTestedEngine.setConstraints("lastBuildTestedComboBox.left=form.left+6, lastBuildTestedComboBox.top=form.top+24, lastBuildTestedComboBox.right=form.right-6");
         TabOrder.setTabOrder("lastBuildTestedComboBox", lastBuildTestedGroupBox);

         addressedInEngine.SetEnabled(addressedInGroupBox, true);
         // Stacks the addressed-by label below the combo box and puts the static box to the
         // label's right, stretched to 6 pixels from the right edge.
         addressedInEngine.setConstraints("addressedInComboBox.left=form.left+6, addressedInComboBox.top=form.top+24, addressedInComboBox.right=form.right-6, addressedByLabel.left=form.left+6, addressedByLabel.top=addressedInComboBox.bottom+6, addressedByStaticBox.left=addressedByLabel.right+6, addressedByStaticBox.top=addressedByLabel.top, addressedByStaticBox.right=form.right-6");
         TabOrder.setTabOrder("addressedInComboBox, addressedByLabel, addressedByStaticBox", addressedInGroupBox);

         responsibilityEngine.SetEnabled(responsibilityGroupBox, true);
         responsibilityEngine.setConstraints("responsibilityComboBox.left=form.left+6, responsibilityComboBox.top=form.top+24, responsibilityComboBox.right=form.right-6, asOfLabel.left=form.left+6, asOfLabel.top=responsibilityComboBox.bottom+6, asOfStaticBox.left=asOfLabel.right+6, asOfStaticBox.top=asOfLabel.top, asOfStaticBox.right=form.right-6");
         TabOrder.setTabOrder("responsibilityComboBox, asOfLabel, asOfStaticBox", responsibilityGroupBox);

         enteredByEngine.SetEnabled(enteredByGroupBox, true);
         enteredByEngine.setConstraints("enteredByStaticBox.left=form.left+6, enteredByStaticBox.top=form.top+24, enteredByStaticBox.right=form.right-6, enteredOnLabel.left=form.left+6, enteredOnLabel.top=enteredByStaticBox.bottom+6, enteredOnStaticBox.left=enteredOnLabel.right+6, enteredOnStaticBox.top=enteredOnLabel.top, enteredOnStaticBox.right=form.right-6");
         TabOrder.setTabOrder("enteredByStaticBox, enteredOnLabel, enteredOnStaticBox", enteredByGroupBox);

         synopsisEngine.SetEnabled(synopsisTab, true);
         // Lays out three columns: status, priority and type start at the left edge, 34% and 68%.
         // Each combo box's right edge is 12 pixels left of the next one's left edge, so the
         // columns stay 12 pixels apart when the tab is resized. The four group boxes stack down
         // the third column. The synopsis text box ends 6 pixels above the tab's bottom and takes
         // up the remaining height.
         synopsisEngine.setConstraints("statusLabel.left=form.left+6, statusLabel.top=form.top+6, priorityLabel.left=form.34%, priorityLabel.top=statusLabel.top, typeLabel.left=form.68%, typeLabel.top=statusLabel.top, statusComboBox.left=statusLabel.left, statusComboBox.top=statusLabel.bottom+1, priorityComboBox.left=priorityLabel.left, priorityComboBox.top=priorityLabel.bottom+1, typeComboBox.left=typeLabel.left, typeComboBox.top=typeLabel.bottom+1, statusComboBox.right=priorityComboBox.left-12, priorityComboBox.right=typeComboBox.left-12, typeComboBox.right=form.right-6, severityLabel.left=statusLabel.left, severityLabel.top=statusComboBox.bottom+6, platformLabel.left=priorityLabel.left, platformLabel.top=severityLabel.top, severityComboBox.left=severityLabel.left, severityComboBox.top=severityLabel.bottom+1, platformComboBox.left=platformLabel.left, platformComboBox.top=platformLabel.bottom+1, lastBuildTestedGroupBox.left=typeLabel.left, lastBuildTestedGroupBox.top=typeComboBox.bottom+6, severityComboBox.right=platformComboBox.left-12, platformComboBox.right=lastBuildTestedGroupBox.left-12, lastBuildTestedGroupBox.right=form.right-6, extRefLabel.left=statusLabel.left, extRefLabel.top=severityComboBox.bottom+6, extRefTextBox.left=extRefLabel.left, extRefTextBox.top=extRefLabel.bottom+1, extRefTextBox.right=platformComboBox.right, componentLabel.left=statusLabel.left, componentLabel.top=extRefTextBox.bottom+6, componentTextBox.left=componentLabel.left, componentTextBox.top=componentLabel.bottom+1, componentTextBox.right=extRefTextBox.right, categoryLabel.left=statusLabel.left, categoryLabel.top=componentTextBox.bottom+6, categoryTextBox.left=categoryLabel.left, categoryTextBox.top=categoryLabel.bottom+1, categoryTextBox.right=componentTextBox.right, synopsisLabel.left=statusLabel.left, synopsisLabel.top=categoryTextBox.bottom+6, synopsisTextBox.left=synopsisLabel.left, synopsisTextBox.top=synopsisLabel.bottom+1, synopsisTextBox.right=componentTextBox.right, synopsisTextBox.bottom=form.bottom-6, addressedInGroupBox.left=typeLabel.left, addressedInGroupBox.top=lastBuildTestedGroupBox.bottom+6, addressedInGroupBox.right=form.right-6, responsibilityGroupBox.left=typeLabel.left, responsibilityGroupBox.top=addressedInGroupBox.bottom+6, responsibilityGroupBox.right=form.right-6, enteredByGroupBox.left=typeLabel.left, enteredByGroupBox.top=responsibilityGroupBox.bottom+6, enteredByGroupBox.right=form.right-6");
         // Labels come before their fields, so tabbing goes across the top rows and then down the
         // left column.
         TabOrder.setTabOrder("statusLabel, statusComboBox, priorityLabel, priorityComboBox, typeLabel, typeComboBox, severityLabel, severityComboBox, platformLabel, platformComboBox, lastBuildTestedGroupBox, extRefLabel, extRefTextBox, componentLabel, componentTextBox, categoryLabel, categoryTextBox, synopsisLabel, synopsisTextBox, addressedInGroupBox, responsibilityGroupBox, enteredByGroupBox", synopsisTab);

         testEngine.SetEnabled(testGroupBox, true);
         // Chains from right to left: the Run button is pinned to the right edge, Browse sits 6
         // pixels left of it and the text box fills the rest. Only the text box has a left
         // constraint, so only it stretches.
         testEngine.setConstraints("testRunButton.top=form.top+24, testRunButton.right=form.right-6, testBrowseButton.top=form.top+24, testBrowseButton.right=testRunButton.left-6, testTextBox.top=form.top+24, testTextBox.right=testBrowseButton.left-6, testTextBox.left=form.left+6");
         TabOrder.setTabOrder("testTextBox, testBrowseButton, testRunButton", testGroupBox);

         descEngine.SetEnabled(descTab, true);
         // The test group box is pinned to the bottom. The description box fills the space between
         // its label and 6 pixels above the group box.
         descEngine.setConstraints("descLabel.left=form.left+6, descLabel.top=form.top+6, descTextBox.left=descLabel.left, descTextBox.top=descLabel.bottom+1, descTextBox.right=form.right-6, testGroupBox.left=descLabel.left, testGroupBox.right=form.right-6, testGroupBox.bottom=form.bottom-6, descTextBox.bottom=testGroupBox.top-6");
         TabOrder.setTabOrder("descLabel, descTextBox, testGroupBox", descTab);

         solutionEngine.SetEnabled(solutionTab, true);
         // The fix label starts at half the tab's height and the workaround box ends 6 pixels
         // above it, so the two text boxes share the tab's height.
         solutionEngine.setConstraints("workaroundLabel.top=form.top+6, workaroundLabel.left=form.left+6, workaroundTextBox.top=workaroundLabel.bottom+1, workaroundTextBox.left=form.left+6, fixLabel.top=form.50%, fixLabel.left=form.left+6, fixTextBox.top=fixLabel.bottom+1, fixTextBox.left=form.left+6, workaroundTextBox.right=form.right-6, workaroundTextBox.bottom=fixLabel.top-6,fixTextBox.right=form.right-6, fixTextBox.bottom=form.bottom-6");
         TabOrder.setTabOrder("workaroundLabel, workaroundTextBox, fixLabel, fixTextBox", solutionTab);

         customEngine.SetEnabled(customTab, true);
         // The property table fills its tab with a 6-pixel margin on every side. The attachments
         // and comment controls below use the same layout.
         customEngine.setConstraints("customTable.left=form.left+6, customTable.right=form.right-6, customTable.top=form.top+6, customTable.bottom=form.bottom-6");
         TabOrder.setTabOrder("customTable", customTab);

         attachmentsEngine.SetEnabled(attachmentsTab, true);
         attachmentsEngine.setConstraints("attachmentsControl.left=form.left+6, attachmentsControl.right=form.right-6, attachmentsControl.top=form.top+6, attachmentsControl.bottom=form.bottom-6");
         TabOrder.setTabOrder("attachmentsControl", attachmentsTab);

         commentEngine.SetEnabled(commentTab, true);
         commentEngine.setConstraints("commentControl.left=form.left+6, commentControl.right=form.right-6, commentControl.top=form.top+6, commentControl.bottom=form.bottom-6");
         TabOrder.setTabOrder("commentControl", commentTab);

         // Calls the editor's own constraint method, not one of the per-tab engines, so the tab
         // control fills the whole editor with no margin.
         setConstraints("tabs.left=form.left, tabs.top=form.top, tabs.bottom=form.bottom, tabs.right=form.right");

      }//layoutTabs


      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      public override void InitializeComponent()
      {
         tabs = new System.Windows.Forms.TabControl();
         synopsisTab = new System.Windows.Forms.TabPage();
         descTab = new System.Windows.Forms.TabPage();
         solutionTab = new System.Windows.Forms.TabPage();
         customTab = new System.Windows.Forms.TabPage();
         attachmentsTab = new System.Windows.Forms.TabPage();
         commentTab = new System.Windows.Forms.TabPage();
         lastBuildTestedGroupBox = new System.Windows.Forms.GroupBox();
         addressedInGroupBox = new System.Windows.Forms.GroupBox();
         responsibilityGroupBox = new System.Windows.Forms.GroupBox();
         enteredByGroupBox = new System.Windows.Forms.GroupBox();
         testGroupBox = new System.Windows.Forms.GroupBox();
         tabs.SuspendLayout();
         synopsisTab.SuspendLayout();
         descTab.SuspendLayout();
         solutionTab.SuspendLayout();
         customTab.SuspendLayout();
         attachmentsTab.SuspendLayout();
         commentTab.SuspendLayout();
         lastBuildTestedGroupBox.SuspendLayout();
         addressedInGroupBox.SuspendLayout();
         responsibilityGroupBox.SuspendLayout();
         enteredByGroupBox.SuspendLayout();
         testGroupBox.SuspendLayout();
         this.SuspendLayout();
         tabs.Controls.AddRange(new System.Windows.Forms.Control[] { synopsisTab, descTab, solutionTab, customTab, attachmentsTab, commentTab });
         tabs.Name = "tabs";
         tabs.SelectedIndex = 0;
         tabs.TabIndex = 0;
         CustomControl custCtrl;
         ActionInfo actionInfo;

         //
         // statusLabel
         //
         custCtrl = new CustomLabelControl();
         actionInfo = Res.getActionInfo(ResIDs.CR_SYNOPSIS_STATUS_LABEL_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         statusLabel = custCtrl.getControl();
         statusLabel.Location = new System.Drawing.Point(0, 0);
         statusLabel.Name = "statusLabel";
         statusLabel.Size = new System.Drawing.Size(80, 16);
         statusLabel.Text = actionInfo.getText() ;
         statusLabel.TabIndex = 0;

         com.tormelin.Property property = ((com.tormelin.TypedResource)(m_itemModel.getItem())).getType().getProperties().find( "Status");
         custCtrl = new CustomComboBoxControl(m_itemModel.getItem(), property, "No");
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("Status");
         statusComboBox = custCtrl.getControl();
         statusComboBox.Location = new System.Drawing.Point(0, 0);
         statusComboBox.Name = "statusComboBox";
         statusComboBox.TabIndex = 1;
         statusComboBox.Size = new System.Drawing.Size(150, 16);

         //
         // priorityLabel
         //
         custCtrl = new CustomLabelControl();
         actionInfo = Res.getActionInfo(ResIDs.CR_SYNOPSIS_PRIORITY_LABEL_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         priorityLabel = custCtrl.getControl();
         priorityLabel.Location = new System.Drawing.Point(0, 0);
         priorityLabel.Name = "priorityLabel";
         priorityLabel.Size = new System.Drawing.Size(80, 16);
         priorityLabel.Text = actionInfo.getText() ;
         priorityLabel.TabIndex = 2;

         property = ((com.tormelin.TypedResource)(m_itemModel.getItem())).getType().getProperties().find( "Priority");
         custCtrl = new CustomComboBoxControl(m_itemModel.getItem(), property, "No");
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("Priority");
         priorityComboBox = custCtrl.getControl();
         priorityComboBox.Location = new System.Drawing.Point(0, 0);
         priorityComboBox.Name = "priorityComboBox";
         priorityComboBox.TabIndex = 3;
         priorityComboBox.Size = new System.Drawing.Size(150, 16);


         //
         // severityLabel
         //
         custCtrl = new CustomLabelControl();
         actionInfo = Res.getActionInfo(ResIDs.CR_SYNOPSIS_SEVERITY_LABEL_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         severityLabel = custCtrl.getControl();
         severityLabel.Location = new System.Drawing.Point(0, 0);
         severityLabel.Name = "severityLabel";
         severityLabel.Size = new System.Drawing.Size(80, 16);
         severityLabel.Text = actionInfo.getText();
         severityLabel.TabIndex = 4;

         property = ((com.tormelin.TypedResource)(m_itemModel.getItem())).getType().getProperties().find( "Severity");
         custCtrl = new CustomComboBoxControl(m_itemModel.getItem(), property, "No");
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("Severity");
         severityComboBox = custCtrl.getControl();
         severityComboBox.Location = new System.Drawing.Point(0, 0);
         severityComboBox.Name = "severityComboBox";
         severityComboBox.TabIndex = 5;
         severityComboBox.Size = new System.Drawing.Size(150, 16);

         //
         // platformLabel
         //
         custCtrl = new CustomLabelControl();
         actionInfo = Res.getActionInfo(ResIDs.CR_SYNOPSIS_PLATFORM_LABEL_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         platformLabel = custCtrl.getControl();
         platformLabel.Location = new System.Drawing.Point(0, 0);
         platformLabel.Name = "platformLabel";
         platformLabel.Size = new System.Drawing.Size(80, 16);
         platformLabel.Text = actionInfo.getText();
         platformLabel.TabIndex = 6;

         property = ((com.tormelin.TypedResource)(m_itemModel.getItem())).getType().getProperties().find( "Platform");
         custCtrl = new CustomComboBoxControl(m_itemModel.getItem(), property, "No");
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("Platform");
         platformComboBox = custCtrl.getControl();
         platformComboBox.Location = new System.Drawing.Point(0, 0);
         platformComboBox.Name = "platformComboBox";
         platformComboBox.TabIndex = 7;
         platformComboBox.Size = new System.Drawing.Size(150, 16);

         //
         // extRefLabel
         //
         custCtrl = new CustomLabelControl();
         actionInfo = Res.getActionInfo(ResIDs.CR_SYNOPSIS_EXTERNAL_REFERENCE_LABEL_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         extRefLabel = custCtrl.getControl();
         extRefLabel.Location = new System.Drawing.Point(0, 0);
         extRefLabel.Name = "extRefLabel";
         extRefLabel.Size = new System.Drawing.Size(80, 16);
         extRefLabel.Text = actionInfo.getText();
         extRefLabel.TabIndex = 8;

         custCtrl = new CustomTextControl(false);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("ExternalReference");
         extRefTextBox = custCtrl.getControl();
         extRefTextBox.Location = new System.Drawing.Point(0, 0);
         extRefTextBox.Name = "extRefTextBox";
         extRefTextBox.TabIndex = 9;
         extRefTextBox.Size = new System.Drawing.Size(300, 20);

         //
         // componentLabel
         //
         custCtrl = new CustomLabelControl();
         actionInfo = Res.getActionInfo(ResIDs.CR_SYNOPSIS_COMPONENT_LABEL_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         componentLabel = custCtrl.getControl();
         componentLabel.Location = new System.Drawing.Point(0, 0);
         componentLabel.Name = "componentLabel";
         componentLabel.Size = new System.Drawing.Size(80, 16);
         componentLabel.Text = actionInfo.getText();
         componentLabel.TabIndex = 10;

         custCtrl = new CustomTextControl(false);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("Component");
         componentTextBox = custCtrl.getControl();
         componentTextBox.Location = new System.Drawing.Point(0, 0);
         componentTextBox.Name = "componentTextBox";
         componentTextBox.TabIndex = 11;
         componentTextBox.Size = new System.Drawing.Size(300, 20);

         //
         // categoryLabel
         //
         custCtrl = new CustomLabelControl();
         actionInfo = Res.getActionInfo(ResIDs.CR_SYNOPSIS_CATEGORY_LABEL_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         categoryLabel = custCtrl.getControl();
         categoryLabel.Location = new System.Drawing.Point(0, 0);
         categoryLabel.Name = "categoryLabel";
         categoryLabel.Size = new System.Drawing.Size(80, 16);
         categoryLabel.Text = actionInfo.getText();
         categoryLabel.TabIndex = 12;

         custCtrl = new CustomTextControl(false);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("Category");
         categoryTextBox = custCtrl.getControl();
         categoryTextBox.Location = new System.Drawing.Point(0, 0);
         categoryTextBox.Name = "categoryTextBox";
         categoryTextBox.TabIndex = 13;
         categoryTextBox.Size = new System.Drawing.Size(300, 20);

         //
         // synopsisLabel
         //
         custCtrl = new CustomLabelControl();
         actionInfo = Res.getActionInfo(ResIDs.CR_SYNOPSIS_SYNOPSIS_LABEL_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         synopsisLabel = custCtrl.getControl();
         synopsisLabel.Location = new System.Drawing.Point(0, 0);
         synopsisLabel.Name = "synopsisLabel";
         synopsisLabel.Size = new System.Drawing.Size(80, 16);
         synopsisLabel.Text = actionInfo.getText();
         synopsisLabel.TabIndex = 14;

         custCtrl = new CustomTextControl(true);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("Synopsis");
         synopsisTextBox = custCtrl.getControl();
         synopsisTextBox.Location = new System.Drawing.Point(0, 0);
         synopsisTextBox.Name = "synopsisTextBox";
         synopsisTextBox.TabIndex = 15;
         synopsisTextBox.Size = new System.Drawing.Size(300, 150);

         //
         // typeLabel
         //
         custCtrl = new CustomLabelControl();
         actionInfo = Res.getActionInfo(ResIDs.CR_SYNOPSIS_TYPE_LABEL_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         typeLabel = custCtrl.getControl();
         typeLabel.Location = new System.Drawing.Point(0, 0);
         typeLabel.Name = "typeLabel";
         typeLabel.Size = new System.Drawing.Size(80, 16);
         typeLabel.Text = actionInfo.getText();
         typeLabel.TabIndex = 16;

         property = ((com.tormelin.TypedResource)(m_itemModel.getItem())).getType().getProperties().find( "Type");
         custCtrl = new CustomComboBoxControl(m_itemModel.getItem(), property, "No");
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("Type");
         typeComboBox = custCtrl.getControl();
         typeComboBox.Location = new System.Drawing.Point(0, 0);
         typeComboBox.Name = "typeComboBox";
         typeComboBox.TabIndex = 17;
         typeComboBox.Size = new System.Drawing.Size(150, 16);

         //
         // lastBuildTestedComboBox
         //
         property = ((com.tormelin.TypedResource)(m_itemModel.getItem())).getType().getProperties().find( "LastBuildTested");
         custCtrl = new CustomComboBoxControl(m_itemModel.getItem(), property, "No");
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("LastBuildTested");
         lastBuildTestedComboBox = custCtrl.getControl();
         lastBuildTestedComboBox.Location = new System.Drawing.Point(0, 0);
         lastBuildTestedComboBox.Name = "lastBuildTestedComboBox";
         lastBuildTestedComboBox.TabIndex = 18;
         lastBuildTestedComboBox.Size = new System.Drawing.Size(150, 16);

         lastBuildTestedGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] { lastBuildTestedComboBox });
         lastBuildTestedGroupBox.Location = new System.Drawing.Point(40, 40);
         lastBuildTestedGroupBox.Name = "lastBuildTestedGroupBox";
         lastBuildTestedGroupBox.Size = new System.Drawing.Size(200, 75);
         lastBuildTestedGroupBox.Text = Res.getString( ResIDs.LAST_BUILD_TESTED_TITLE_BORDER);

         //
         // addressedInComboBox
         //
         property = ((com.tormelin.TypedResource)(m_itemModel.getItem())).getType().getProperties().find( "AddressedIn");
         custCtrl = new CustomComboBoxControl(m_itemModel.getItem(), property, "No");
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("AddressedIn");
         addressedInComboBox = custCtrl.getControl();
         addressedInComboBox.Location = new System.Drawing.Point(0, 0);
         addressedInComboBox.Name = "addressedInComboBox";
         addressedInComboBox.TabIndex = 19;
         addressedInComboBox.Size = new System.Drawing.Size(150, 16);
         if (((com.tormelin.TypedResource)(m_itemModel.getItem())).getIntegerValue(property) == -1)
            enableProperty(property, false);

         //
         // addressedByLabel
         //
         custCtrl = new CustomLabelControl();
         actionInfo = Res.getActionInfo(ResIDs.CR_SYNOPSIS_ADDRESSED_BY_LABEL_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         addressedByLabel = custCtrl.getControl();
         addressedByLabel.Location = new System.Drawing.Point(0, 0);
         addressedByLabel.Name = "addressedByLabel";
         addressedByLabel.Size = new System.Drawing.Size(80, 16);
         addressedByLabel.Text = actionInfo.getText();

         //
         // addressedByStaticBox
         //
         custCtrl = new CustomStaticControl();
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("AddressedBy");
         addressedByStaticBox = custCtrl.getControl();
         addressedByStaticBox.Location = new System.Drawing.Point(0, 0);
         addressedByStaticBox.Name = "addressedByStaticBox";
         addressedByStaticBox.Size = new System.Drawing.Size(300, 150);

         addressedInGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] { addressedInComboBox, addressedByLabel, addressedByStaticBox });
         addressedInGroupBox.Location = new System.Drawing.Point(40, 40);
         addressedInGroupBox.Name = "addressedInGroupBox";
         addressedInGroupBox.Size = new System.Drawing.Size(200, 75);
         addressedInGroupBox.Text = Res.getString( ResIDs.ADDRESSED_IN_BUILD_TITLE_BORDER);

         //
         // responsibilityComboBox
         //
         property = ((com.tormelin.TypedResource)(m_itemModel.getItem())).getType().getProperties().find( "Responsibility");
         custCtrl = new CustomComboBoxControl(m_itemModel.getItem(), property, "No");
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("Responsibility");
         responsibilityComboBox = custCtrl.getControl();
         responsibilityComboBox.Location = new System.Drawing.Point(0, 0);
         responsibilityComboBox.Name = "responsibilityComboBox";
         responsibilityComboBox.TabIndex = 20;
         responsibilityComboBox.Size = new System.Drawing.Size(150, 16);

         //
         // asOfLabel
         //
         custCtrl = new CustomLabelControl();
         actionInfo = Res.getActionInfo(ResIDs.CR_SYNOPSIS_MODIFIED_TIME_LABEL_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         asOfLabel = custCtrl.getControl();
         asOfLabel.Location = new System.Drawing.Point(0, 0);
         asOfLabel.Name = "asOfLabel";
         asOfLabel.Size = new System.Drawing.Size(80, 16);
         asOfLabel.Text = actionInfo.getText();

         //
         // asOfStaticBox
         //
         custCtrl = new CustomStaticControl();
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("ModifiedTime");
         asOfStaticBox = custCtrl.getControl();
         asOfStaticBox.Location = new System.Drawing.Point(0, 0);
         asOfStaticBox.Name = "asOfStaticBox";
         asOfStaticBox.Size = new System.Drawing.Size(300, 150);

         responsibilityGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] { responsibilityComboBox, asOfLabel, asOfStaticBox });
         responsibilityGroupBox.Location = new System.Drawing.Point(40, 40);
         responsibilityGroupBox.Name = "responsibilityGroupBox";
         responsibilityGroupBox.Size = new System.Drawing.Size(200, 75);
         responsibilityGroupBox.Text = Res.getString( ResIDs.RESPONSIBILITY_TITLE_BORDER);

         //
         // enteredByStaticBox
         //
         custCtrl = new CustomStaticControl();
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("EnteredBy");
         enteredByStaticBox = custCtrl.getControl();
         enteredByStaticBox.Location = new System.Drawing.Point(0, 0);
         enteredByStaticBox.Name = "enteredByStaticBox";
         enteredByStaticBox.Size = new System.Drawing.Size(300, 150);

         //
         // enteredOnLabel
         //
         custCtrl = new CustomLabelControl();
         actionInfo = Res.getActionInfo(ResIDs.CR_SYNOPSIS_ENTERED_ON_LABEL_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         enteredOnLabel = custCtrl.getControl();
         enteredOnLabel.Location = new System.Drawing.Point(0, 0);
         enteredOnLabel.Name = "enteredOnLabel";
         enteredOnLabel.Size = new System.Drawing.Size(80, 16);
         enteredOnLabel.Text = actionInfo.getText();

         //
         // enteredOnStaticBox
         //
         custCtrl = new CustomStaticControl();
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("EnteredOn");
         enteredOnStaticBox = custCtrl.getControl();
         enteredOnStaticBox.Location = new System.Drawing.Point(0, 0);
         enteredOnStaticBox.Name = "enteredOnStaticBox";
         enteredOnStaticBox.Size = new System.Drawing.Size(300, 150);

         enteredByGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] { enteredByStaticBox, enteredOnLabel, enteredOnStaticBox });
         enteredByGroupBox.Location = new System.Drawing.Point(40, 40);
         enteredByGroupBox.Name = "enteredByGroupBox";
         enteredByGroupBox.Size = new System.Drawing.Size(200, 75);
         enteredByGroupBox.Text = Res.getString( ResIDs.ENTERED_BY_TITLE_BORDER);
         

         synopsisTab.Controls.AddRange(new System.Windows.Forms.Control[] { statusLabel, statusComboBox, priorityLabel, 
            priorityComboBox, typeLabel, typeComboBox, severityLabel, severityComboBox, platformLabel, platformComboBox, 
            lastBuildTestedGroupBox, extRefLabel, extRefTextBox, componentLabel, componentTextBox, categoryLabel, categoryTextBox, 
            addressedInGroupBox, responsibilityGroupBox, enteredByGroupBox, synopsisLabel, synopsisTextBox });
         synopsisTab.Location = new System.Drawing.Point(4, 22);
         synopsisTab.Name = "synopsisTab";
         synopsisTab.Size = new System.Drawing.Size(656, 374);
         synopsisTab.TabIndex = 0;
         synopsisTab.Text = Res.getString( ResIDs.SYNOPSIS_TAB_NAME);

         //
         // descLabel
         //
         custCtrl = new CustomLabelControl();
         actionInfo = Res.getActionInfo(ResIDs.CR_DESCRIPTION_LABEL_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         descLabel = custCtrl.getControl();
         descLabel.Location = new System.Drawing.Point(0, 0);
         descLabel.Name = "descLabel";
         descLabel.Size = new System.Drawing.Size(80, 16);
         descLabel.Text = actionInfo.getText();
         descLabel.TabIndex = 0;

         custCtrl = new CustomTextControl(true);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("Description");
         descTextBox = custCtrl.getControl();
         descTextBox.Location = new System.Drawing.Point(0, 0);
         descTextBox.Name = "descTextBox";
         descTextBox.TabIndex = 1;
         descTextBox.Size = new System.Drawing.Size(300, 150);

         //
         // testTextBox
         //
         custCtrl = new CustomTextControl(false);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("TestCommand");
         testTextBox = custCtrl.getControl();
         testTextBox.Location = new System.Drawing.Point(0, 0);
         testTextBox.Name = "testTextBox";
         testTextBox.TabIndex = 2;
         testTextBox.Size = new System.Drawing.Size(80, 20);
         ((TormeLinRichTextBox)(object)testTextBox).TextChanged += new EventHandler(this.test_TextChanged);

         //
         // testBrowseButton
         //
         custCtrl = new CustomButtonControl(CustomButtonControl.FILE);
         actionInfo = Res.getActionInfo(ResIDs.BROWSE_BUTTON_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("TestCommand");
         testBrowseButton = custCtrl.getControl();
         testBrowseButton.Location = new System.Drawing.Point(0, 0);
         testBrowseButton.Name = "testBrowseButton";
         testBrowseButton.TabIndex = 3;
         testBrowseButton.Size = new System.Drawing.Size(80, 16);
         testBrowseButton.Text = actionInfo.getText();

         //
         // testRunButton
         //
         custCtrl = new CustomButtonControl(CustomButtonControl.RUN);
         actionInfo = Res.getActionInfo(ResIDs.RUN_COMMAND_BUTTON_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("TestCommand");
         testRunButton = custCtrl.getControl();
         testRunButton.Location = new System.Drawing.Point(0, 0);
         testRunButton.Name = "testRunButton";
         testRunButton.TabIndex = 4;
         testRunButton.Size = new System.Drawing.Size(80, 16);
         testRunButton.Text = actionInfo.getText();
         testRunButton.Enabled = false;

         testGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] { testTextBox, testBrowseButton, testRunButton });
         testGroupBox.Location = new System.Drawing.Point(40, 40);
         testGroupBox.Name = "testGroupBox";
         testGroupBox.Size = new System.Drawing.Size(200, 100);
         testGroupBox.Text = Res.getString( ResIDs.TEST_COMMAND_TITLE_BORDER);

         descTab.Controls.AddRange(new System.Windows.Forms.Control[] { descLabel, descTextBox, testGroupBox });
         descTab.Location = new System.Drawing.Point(4, 22);
         descTab.Name = "descTab";
         descTab.Size = new System.Drawing.Size(656, 374);
         descTab.TabIndex = 1;
         descTab.Text = Res.getString( ResIDs.DESCRIPTION_TAB_NAME);

         //
         // workaroundLabel
         //
         custCtrl = new CustomLabelControl();
         actionInfo = Res.getActionInfo(ResIDs.CR_SOLUTION_WORKAROUND_LABEL_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         workaroundLabel = custCtrl.getControl();
         workaroundLabel.Location = new System.Drawing.Point(0, 0);
         workaroundLabel.Name = "workaroundLabel";
         workaroundLabel.Size = new System.Drawing.Size(80, 16);
         workaroundLabel.Text = actionInfo.getText();
         workaroundLabel.TabIndex = 0;

         custCtrl = new CustomTextControl(true);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("WorkAround");
         workaroundTextBox = custCtrl.getControl();
         workaroundTextBox.Location = new System.Drawing.Point(0, 0);
         workaroundTextBox.Name = "workaroundTextBox";
         workaroundTextBox.TabIndex = 1;
         workaroundTextBox.Size = new System.Drawing.Size(300, 150);

         //
         // fixLabel
         //
         custCtrl = new CustomLabelControl();
         actionInfo = Res.getActionInfo(ResIDs.CR_SOLUTION_FIX_LABEL_ACTION);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         fixLabel = custCtrl.getControl();
         fixLabel.Location = new System.Drawing.Point(0, 0);
         fixLabel.Name = "fixLabel";
         fixLabel.Size = new System.Drawing.Size(80, 16);
         fixLabel.Text = actionInfo.getText();
         fixLabel.TabIndex = 2;

         custCtrl = new CustomTextControl(true);
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("Fix");
         fixTextBox = custCtrl.getControl();
         fixTextBox.Location = new System.Drawing.Point(0, 0);
         fixTextBox.Name = "fixTextBox";
         fixTextBox.TabIndex = 3;
         fixTextBox.Size = new System.Drawing.Size(300, 150);

         solutionTab.Controls.AddRange(new System.Windows.Forms.Control[] { workaroundLabel, workaroundTextBox, 
            fixLabel, fixTextBox });
         solutionTab.Location = new System.Drawing.Point(4, 22);
         solutionTab.Name = "solutionTab";
         solutionTab.Size = new System.Drawing.Size(656, 374);
         solutionTab.TabIndex = 2;
         solutionTab.Text = Res.getString( ResIDs.SOLUTION_TAB_NAME);

         //
         // customTable
         // Non-standard fields
         custCtrl = new CustomPropertyListControl(m_itemModel.getItem());
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         customTable = custCtrl.getControl();
         customTable.Location = new System.Drawing.Point(0, 0);
         customTable.Name = "customTable";
         customTable.TabIndex = 0;
         customTable.Size = new System.Drawing.Size(200, 150);

         customTab.Controls.AddRange(new System.Windows.Forms.Control[] { customTable });
         customTab.Location = new System.Drawing.Point(4, 22);
         customTab.Name = "customTab";
         customTab.Size = new System.Drawing.Size(656, 374);
         customTab.TabIndex = 3;
         customTab.Text = Res.getString( ResIDs.CUSTOM_TAB_NAME);

         //
         // attachmentsControl
         //
         custCtrl = new CustomAttachmentsControl(m_itemModel.getItem());
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         attachmentsControl = custCtrl.getControl();
         attachmentsControl.Location = new System.Drawing.Point(0, 0);
         attachmentsControl.Name = "attachmentsControl";
         attachmentsControl.TabIndex = 0;
         attachmentsControl.Size = new System.Drawing.Size(200, 150);

         attachmentsTab.Controls.AddRange(new System.Windows.Forms.Control[] { attachmentsControl });
         attachmentsTab.Location = new System.Drawing.Point(4, 22);
         attachmentsTab.Name = "attachmentsTab";
         attachmentsTab.Size = new System.Drawing.Size(656, 374);
         attachmentsTab.TabIndex = 4;
         attachmentsTab.Text = Res.getString( ResIDs.ATTACHMENTS_TAB_NAME);

         //
         // commentControl
         //
         custCtrl = new CustomCommentControl(m_itemModel.getItem());
         m_customList.addElement(custCtrl);
         m_itemModel.addItemBinding(custCtrl);
         custCtrl.setPropertyAtt("Comment");
         commentControl = custCtrl.getControl();
         commentControl.Location = new System.Drawing.Point(0, 0);
         commentControl.Name = "commentControl";
         commentControl.TabIndex = 0;
         commentControl.Size = new System.Drawing.Size(200, 150);

         commentTab.Controls.AddRange(new System.Windows.Forms.Control[] { commentControl });
         commentTab.Location = new System.Drawing.Point(4, 22);
         commentTab.Name = "commentTab";
         commentTab.Size = new System.Drawing.Size(656, 374);
         commentTab.TabIndex = 5;
         commentTab.Text = Res.getString( ResIDs.COMMENT_TAB_NAME);

         this.Controls.AddRange(new System.Windows.Forms.Control[] { tabs });
         tabs.ResumeLayout(false);
         synopsisTab.ResumeLayout(false);
         descTab.ResumeLayout(false);
         solutionTab.ResumeLayout(false);
         customTab.ResumeLayout(false);
         attachmentsTab.ResumeLayout(false);
         commentTab.ResumeLayout(false);
         lastBuildTestedGroupBox.ResumeLayout(false);
         addressedInGroupBox.ResumeLayout(false);
         responsibilityGroupBox.ResumeLayout(false);
         enteredByGroupBox.ResumeLayout(false);
         testGroupBox.ResumeLayout(false);
         this.ResumeLayout(false);
      }//InitializeComponent

      /// <summary>
      /// Wired to the test text box's TextChanged event in InitializeComponent, which also starts
      /// the Run button disabled.
      /// </summary>
      public virtual void test_TextChanged(System.Object sender, System.EventArgs ea)
      {
         // Trimming treats whitespace-only text as empty. For example, "   " leaves Run disabled,
         // and " x " enables it.
         if (((TormeLinRichTextBox)(object)testTextBox).Text.Trim().Equals(""))
            testRunButton.Enabled = false;
         else
            testRunButton.Enabled = true;
      }
   }//CRItemEditor
}
