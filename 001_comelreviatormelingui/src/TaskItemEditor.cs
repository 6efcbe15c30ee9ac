/*
 * Builds and lays out a tabbed editor for a task item. InitializeComponent wraps each field in a
 * Custom*Control, registers it in m_customList and as a binding on m_itemModel, names the item
 * property it shows, and picks which tab pages to show from two flags. layoutTabs then places
 * every control with one FormLayoutEngine per container, using constraint strings that refer to
 * controls by the Name values set in InitializeComponent. It uses the containers and controls
 * InitializeComponent creates, so it relies on that method having run first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui {

	public partial class TaskItemEditor : AbstractItemEditor {
		/// <summary>
		/// Creates one layout engine per container that layoutTabs arranges (thirteen in all). The
		/// editor's own tab control is laid out through the inherited setConstraints instead.
		/// </summary>
		public TaskItemEditor() {
			attentionEngine = new FormLayoutEngine();
			taskEngine = new FormLayoutEngine();
			resourceEngine = new FormLayoutEngine();
			constEngine = new FormLayoutEngine();
			repEngine = new FormLayoutEngine();
			planEngine = new FormLayoutEngine();
			timeEngine = new FormLayoutEngine();
			workEngine = new FormLayoutEngine();
			depEngine = new FormLayoutEngine();
			notesEngine = new FormLayoutEngine();
			attachmentsEngine = new FormLayoutEngine();
			customEngine = new FormLayoutEngine();
			commentEngine = new FormLayoutEngine();
            Name = "TaskItemEditor";
			Size = new System.Drawing.Size(600, 500);
		}
		
		public override void layoutTabs() {
			attentionEngine.SetEnabled(attentionGroupBox, true);
			// The check box sits at the top and the text box is pinned on all four sides below it,
			// so only the text box grows with the group.
			attentionEngine.setConstraints("attentionCheckBox.left=form.left+6, attentionCheckBox.top=form.top+12, attentionTextBox.left=attentionCheckBox.left, attentionTextBox.top=attentionCheckBox.bottom+6, attentionTextBox.right=form.right-6, attentionTextBox.bottom=form.bottom-6");
			TabOrder.setTabOrder("attentionCheckBox, attentionTextBox", attentionGroupBox);

			// The returned string is spliced into the constraints as a control name, so the
			// responsibility, status and duration fields all start 6 px right of the one label it
			// picks, keeping that column aligned.
			String w1 = UIUtils.largestLength(new Control[] {responsibilityLabel, statusLabel, durationLabel});
			String w2 = UIUtils.largestLength(new Control[] {priorityLabel, completeLabel});
			taskEngine.SetEnabled(taskTab, true);
			// Rows split at form.50%: left-column fields end 12 px before the right-column labels.
			// For a 600 px wide tab, priorityLabel starts at 300, so statusComboBox.right is 288.
			// priorityComboBox shares its left edge with completeTextBox, which is derived from
			// w2.
			taskEngine.setConstraints(
				"subtaskLabel.left=form.left+6, subtaskLabel.top=form.top+6, subtaskTextBox.left=subtaskLabel.right+6, subtaskTextBox.top=form.top+6, subtaskTextBox.right=form.right-6, "
				+"nameLabel.left=subtaskLabel.left, nameLabel.top=subtaskTextBox.bottom+6, "
				+"nameTextBox.left=nameLabel.left, nameTextBox.top=nameLabel.bottom+1, nameTextBox.right=form.right-6, "
				+"responsibilityLabel.left=nameLabel.left, responsibilityLabel.top=nameTextBox.bottom+6, responsibilityComboBox.left="+w1+".right+6, responsibilityComboBox.top=responsibilityLabel.top, "
				+"statusLabel.left=nameLabel.left, statusLabel.top=responsibilityComboBox.bottom+6, "
				+"statusComboBox.left=responsibilityComboBox.left, statusComboBox.top=statusLabel.top, "
				+"priorityLabel.left=form.50%, priorityLabel.top=statusLabel.top, "
				+"priorityComboBox.top=priorityLabel.top, "
				+"statusComboBox.right=priorityLabel.left-12, priorityComboBox.right=form.right-6, "
				+"durationLabel.left=nameLabel.left, durationLabel.top=statusComboBox.bottom+6, "
				+"durationTextBox.left=responsibilityComboBox.left, durationTextBox.top=durationLabel.top, "
				+"completeLabel.left=form.50%, completeLabel.top=durationLabel.top, "
				+"completeTextBox.left="+w2+".right+6, completeTextBox.top=completeLabel.top, "
				+"priorityComboBox.left=completeTextBox.left, "
				+"durationTextBox.right=completeLabel.left-12, completeTextBox.right=form.right-6, "
				+"attentionGroupBox.left=nameLabel.left, attentionGroupBox.top=durationTextBox.bottom+6, "
				+"attentionGroupBox.right=form.right-6, attentionGroupBox.bottom=form.bottom-6, "
				+"responsibilityComboBox.right=statusComboBox.right, "
				+"milestoneCheckBox.left=priorityComboBox.left, milestoneCheckBox.top=responsibilityLabel.top"
			);
			// milestoneCheckBox follows the responsibility combo box because it sits on that row
			// (same top as responsibilityLabel).
			TabOrder.setTabOrder("subtaskLabel, subtaskTextBox, nameLabel, nameTextBox, responsibilityLabel, responsibilityComboBox, milestoneCheckBox, statusLabel, statusComboBox, priorityLabel, priorityComboBox, durationLabel, durationTextBox, completeLabel, completeTextBox, attentionGroupBox", taskTab);

			resourceEngine.SetEnabled(resourceTab, true);
			resourceEngine.setConstraints("resourceLabel.left=form.left+6, resourceLabel.top=form.top+6, resourceUserList.left=form.left+6, resourceUserList.top=resourceLabel.bottom+1, resourceUserList.right=form.right-6, resourceUserList.bottom=form.bottom-6");
			TabOrder.setTabOrder("resourceLabel, resourceUserList", resourceTab);
			
			constEngine.SetEnabled(constGroupBox, true);
			// The const and rep groups carry caption text and begin their rows 24 px down, versus
			// 12 px in the uncaptioned attention group.
			constEngine.setConstraints("constTypeLabel.left=form.left+6, constTypeLabel.top=form.top+24, constTypeTextBox.left=constTypeLabel.right+6, constTypeTextBox.top=constTypeLabel.top, constDateLabel.left=form.50%, constDateLabel.top=constTypeLabel.top, constDateTextBox.left=constDateLabel.right+6, constDateTextBox.top=constDateLabel.top, constTypeTextBox.right=constDateLabel.left-12, constDateTextBox.right=form.right-6");
			TabOrder.setTabOrder("constTypeLabel, constTypeTextBox, constDateLabel, constDateTextBox", constGroupBox);

			repEngine.SetEnabled(repGroupBox, true);
			repEngine.setConstraints("repCheckBox.left=form.left+6, repCheckBox.top=form.top+24, repTextBox.left=repCheckBox.left, repTextBox.top=repCheckBox.bottom+6, repTextBox.right=form.right-6, repIDLabel.left=repTextBox.left, repIDLabel.top=repTextBox.bottom+6, repIDTextBox.left=repIDLabel.right+6, repIDTextBox.top=repIDLabel.top, repUpdatedLabel.left=form.50%, repUpdatedLabel.top=repIDLabel.top, repUpdatedTextBox.left=repUpdatedLabel.right+6, repUpdatedTextBox.top=repUpdatedLabel.top, repIDTextBox.right=repUpdatedLabel.left-12, repUpdatedTextBox.right=form.right-6");
			TabOrder.setTabOrder("repCheckBox, repTextBox, repIDLabel, repIDTextBox, repUpdatedLabel, repUpdatedTextBox", repGroupBox);

			planEngine.SetEnabled(planTab, true);
			// The two group boxes get no bottom constraint, unlike the single-control tabs, so
			// they are stacked rather than stretched to the tab's bottom.
			planEngine.setConstraints("typeLabel.left=form.left+6, typeLabel.top=form.top+6, typeTextBox.left=typeLabel.right+6, typeTextBox.top=typeLabel.top, wbsLabel.left=form.50%, wbsLabel.top=typeLabel.top, wbsTextBox.left=wbsLabel.right+6, wbsTextBox.top=wbsLabel.top, typeTextBox.right=wbsLabel.left-12, wbsTextBox.right=form.right-6, constGroupBox.left=typeLabel.left, constGroupBox.top=typeTextBox.bottom+6, constGroupBox.right=form.right-6, repGroupBox.left=constGroupBox.left, repGroupBox.top=constGroupBox.bottom+6, repGroupBox.right=form.right-6");
			TabOrder.setTabOrder("typeLabel, typeTextBox, wbsLabel, wbsTextBox, constGroupBox, repGroupBox", planTab);

			// The time, work, dependency, custom, attachment and comment tabs each hold one
			// control filling the page with 6 px margins, and get no TabOrder call.
			timeEngine.SetEnabled(timeTab, true);
			timeEngine.setConstraints("timeControl.left=form.left+6, timeControl.top=form.top+6, timeControl.right=form.right-6, timeControl.bottom=form.bottom-6");

			workEngine.SetEnabled(workTab, true);
			workEngine.setConstraints("workControl.left=form.left+6, workControl.top=form.top+6, workControl.right=form.right-6, workControl.bottom=form.bottom-6");

			depEngine.SetEnabled(depTab, true);
			depEngine.setConstraints("depControl.left=form.left+6, depControl.top=form.top+6, depControl.right=form.right-6, depControl.bottom=form.bottom-6");

			notesEngine.SetEnabled(notesTab, true);
			notesEngine.setConstraints("notesLabel.left=form.left+6, notesLabel.top=form.top+6, notesTextBox.left=notesLabel.left, notesTextBox.top=notesLabel.bottom+1, notesTextBox.right=form.right-6, notesTextBox.bottom=form.bottom-6");
			TabOrder.setTabOrder("notesLabel, notesTextBox", notesTab);
			
			customEngine.SetEnabled(customTab, true);
			customEngine.setConstraints("customTable.left=form.left+6, customTable.right=form.right-6, customTable.top=form.top+6, customTable.bottom=form.bottom-6");

			attachmentsEngine.SetEnabled(attachmentsTab, true);
			attachmentsEngine.setConstraints("attachmentsControl.left=form.left+6, attachmentsControl.right=form.right-6, attachmentsControl.top=form.top+6, attachmentsControl.bottom=form.bottom-6");

			commentEngine.SetEnabled(commentTab, true);
			commentEngine.setConstraints("commentControl.left=form.left+6, commentControl.right=form.right-6, commentControl.top=form.top+6, commentControl.bottom=form.bottom-6");

			// The tab control fills the whole editor with no margin.
			setConstraints("tabs.left=form.left, tabs.top=form.top, tabs.bottom=form.bottom, tabs.right=form.right");
		}

		/// <summary>
		/// Shows plan and dependency tabs only when readOnly, meaning the task's origin ID equals
		/// Task.Origin.MSPROJECT's. The work tab appears only when showWorkTab agrees. Every
		/// control is still created, even for pages left out. Check boxes store 1 or 0 in their
		/// property. Name, duration, complete and notes become read-only, and milestone and
		/// priority become disabled, only when readOnly. The subtask and plan-tab text boxes are
		/// always read-only. repCheckBox is disabled when the item has a parent. The attention text
		/// box starts editable only if its check box is checked. Layout is suspended while controls
		/// are built and resumed at the end.
		/// </summary>
		public override void InitializeComponent() {
			// determine what tabs we will be showing
			bool readOnly = ((com.tormelin.Task)m_itemModel.getItem()).getOrigin().getID() == com.tormelin.Task.Origin.MSPROJECT.getID();	// if read-only
			bool showsWorkTab = showWorkTab((com.tormelin.Task)m_itemModel.getItem());				// if work tab is shown

			// variable declarations
			CustomControl ctrl;
			ActionInfo action;
			global::com.tormelin.Property sysProp;

			// instanciated components
			this.tabs = new System.Windows.Forms.TabControl();
			this.taskTab = new System.Windows.Forms.TabPage();
			this.resourceTab = new System.Windows.Forms.TabPage();
			this.planTab = new System.Windows.Forms.TabPage();
			this.timeTab = new System.Windows.Forms.TabPage();
			this.workTab = new System.Windows.Forms.TabPage();
			this.depTab = new System.Windows.Forms.TabPage();
			this.notesTab = new System.Windows.Forms.TabPage();
			this.customTab = new System.Windows.Forms.TabPage();
			this.attachmentsTab = new System.Windows.Forms.TabPage();
			this.commentTab = new System.Windows.Forms.TabPage();
			this.attentionGroupBox = new System.Windows.Forms.GroupBox();
			this.constGroupBox = new System.Windows.Forms.GroupBox();
			this.repGroupBox = new System.Windows.Forms.GroupBox();
			this.tabs.SuspendLayout();
			this.taskTab.SuspendLayout();
			this.resourceTab.SuspendLayout();
			this.planTab.SuspendLayout();
			this.timeTab.SuspendLayout();
			this.workTab.SuspendLayout();
			this.depTab.SuspendLayout();
			this.notesTab.SuspendLayout();
			this.customTab.SuspendLayout();
			this.attachmentsTab.SuspendLayout();
			this.commentTab.SuspendLayout();
			this.attentionGroupBox.SuspendLayout();
			this.constGroupBox.SuspendLayout();
			this.repGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabs
			// 
			if (readOnly && showsWorkTab) {
				this.tabs.Controls.AddRange(new System.Windows.Forms.Control[] {this.taskTab, this.resourceTab, this.planTab, this.timeTab, this.workTab, this.depTab, this.notesTab, this.customTab, this.attachmentsTab, this.commentTab});
			} else if (readOnly) {
				this.tabs.Controls.AddRange(new System.Windows.Forms.Control[] {this.taskTab, this.resourceTab, this.planTab, this.timeTab, this.depTab, this.notesTab, this.customTab, this.attachmentsTab, this.commentTab});
			} else if (showsWorkTab) {
				this.tabs.Controls.AddRange(new System.Windows.Forms.Control[] {this.taskTab, this.resourceTab, this.timeTab, this.workTab, this.notesTab, this.customTab, this.attachmentsTab, this.commentTab});
			} else {
				this.tabs.Controls.AddRange(new System.Windows.Forms.Control[] {this.taskTab, this.resourceTab, this.timeTab, this.notesTab, this.customTab, this.attachmentsTab, this.commentTab});
			}
			this.tabs.Name = "tabs";
			this.tabs.SelectedIndex = 0;
			this.tabs.TabIndex = 0;
			
			// subtaskLabel
			ctrl = new CustomLabelControl();
			action = Res.getActionInfo(ResIDs.TASK_SUBTASK_OF_LABEL_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.subtaskLabel = ctrl.getControl();
			this.subtaskLabel.Location = new System.Drawing.Point(0,0);
			this.subtaskLabel.Name = "subtaskLabel";
			this.subtaskLabel.Size = new System.Drawing.Size(80, 16);
			this.subtaskLabel.Text = action.getText();

			// subtaskTextBox
			ctrl = new CustomTextControl(false);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.subtaskTextBox = ctrl.getControl();
			this.subtaskTextBox.Location = new System.Drawing.Point(0, 0);
			this.subtaskTextBox.Name = "subtaskTextBox";
			this.subtaskTextBox.TabIndex = 0;
			this.subtaskTextBox.Size = new System.Drawing.Size(80, 20);
			this.subtaskTextBox.Text = getParentTaskName((com.tormelin.Task)m_itemModel.getItem());

			// nameLabel
			ctrl = new CustomLabelControl();
			action = Res.getActionInfo(ResIDs.TASK_NAME_LABEL_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.nameLabel = ctrl.getControl();
			this.nameLabel.Location = new System.Drawing.Point(0, 0);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(80, 16);
			this.nameLabel.Text = action.getText();

			// nameTextBox
			ctrl = new CustomTextControl(false);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskName");
			this.nameTextBox = ctrl.getControl();
			this.nameTextBox.Location = new System.Drawing.Point(0, 0);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.TabIndex = 1;
			this.nameTextBox.Size = new System.Drawing.Size(80, 20);

			// responsibilityLabel
			ctrl = new CustomLabelControl();
			action = Res.getActionInfo(ResIDs.TASK_RESPONSIBILITY_LABEL_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.responsibilityLabel = ctrl.getControl();
			this.responsibilityLabel.Location = new System.Drawing.Point(0, 0);
			this.responsibilityLabel.Name = "responsibilityLabel";
			this.responsibilityLabel.Size = new System.Drawing.Size(80, 16);
			this.responsibilityLabel.Text = action.getText();

			// responsibilityComboBox
			sysProp = ((com.tormelin.TypedResource) m_itemModel.getItem()).getType().getProperties().find("StTaskResponsibility");
			ctrl = new CustomComboBoxControl(m_itemModel.getItem(), sysProp, "No");
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskResponsibility");
			this.responsibilityComboBox = ctrl.getControl();
			this.responsibilityComboBox.Location = new System.Drawing.Point(0, 0);
			this.responsibilityComboBox.Name = "responsibilityComboBox";
			this.responsibilityComboBox.TabIndex = 1;
			this.responsibilityComboBox.Size = new System.Drawing.Size(150, 16);
			
			// milestoneCheckBox
			ctrl = new CustomCheckboxControl();
			action = Res.getActionInfo(ResIDs.TASK_MILESTONE_CHECKBOX_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskMilestone");
			((CustomCheckboxControl) ctrl).setCheckedAtt(new java.lang.Integer(1));
			((CustomCheckboxControl) ctrl).setUncheckedAtt(new java.lang.Integer(0));
			this.milestoneCheckBox = ctrl.getControl();
			this.milestoneCheckBox.Location = new System.Drawing.Point(0, 0);
			this.milestoneCheckBox.Name = "milestoneCheckBox";
			this.milestoneCheckBox.Text = action.getText();
			this.milestoneCheckBox.TabIndex = 9;
			this.milestoneCheckBox.Size = new System.Drawing.Size(80, 16);

			// statusLabel
			ctrl = new CustomLabelControl();
			action = Res.getActionInfo(ResIDs.TASK_STATUS_LABEL_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.statusLabel = ctrl.getControl();
			this.statusLabel.Location = new System.Drawing.Point(0, 0);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(80, 16);
			this.statusLabel.Text = action.getText();

			// statusComboBox
			sysProp = ((com.tormelin.TypedResource) m_itemModel.getItem()).getType().getProperties().find("StTaskStatus");
			ctrl = new CustomComboBoxControl(m_itemModel.getItem(), sysProp, "No");
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskStatus");
			this.statusComboBox = ctrl.getControl();
			this.statusComboBox.Location = new System.Drawing.Point(0, 0);
			this.statusComboBox.Name = "statusComboBox";
			this.statusComboBox.TabIndex = 1;
			this.statusComboBox.Size = new System.Drawing.Size(150, 16);
			
			// priorityLabel
			ctrl = new CustomLabelControl();
			action = Res.getActionInfo(ResIDs.TASK_PRIORITY_LABEL_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.priorityLabel = ctrl.getControl();
			this.priorityLabel.Location = new System.Drawing.Point(0, 0);
			this.priorityLabel.Name = "priorityLabel";
			this.priorityLabel.Size = new System.Drawing.Size(80, 16);
			this.priorityLabel.Text = action.getText();

			// priorityComboBox
			sysProp = ((com.tormelin.TypedResource) m_itemModel.getItem()).getType().getProperties().find("StTaskPriority");
			ctrl = new CustomComboBoxControl(m_itemModel.getItem(), sysProp, "No");
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskPriority");
			this.priorityComboBox = ctrl.getControl();
			this.priorityComboBox.Location = new System.Drawing.Point(0, 0);
			this.priorityComboBox.Name = "priorityComboBox";
			this.priorityComboBox.TabIndex = 1;
			this.priorityComboBox.Size = new System.Drawing.Size(150, 16);
			
			// durationLabel
			ctrl = new CustomLabelControl();
			action = Res.getActionInfo(ResIDs.TASK_DURATION_LABEL_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.durationLabel = ctrl.getControl();
			this.durationLabel.Location = new System.Drawing.Point(0, 0);
			this.durationLabel.Name = "durationLabel";
			this.durationLabel.Size = new System.Drawing.Size(80, 16);
			this.durationLabel.Text = action.getText();

			// durationTextBox
			ctrl = new CustomTextControl(false);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskDuration");
			this.durationTextBox = ctrl.getControl();
			this.durationTextBox.Location = new System.Drawing.Point(0, 0);
			this.durationTextBox.Name = "durationTextBox";
			this.durationTextBox.TabIndex = 1;
			this.durationTextBox.Size = new System.Drawing.Size(80, 20);
			
			// completeLabel
			ctrl = new CustomLabelControl();
			action = Res.getActionInfo(ResIDs.TASK_PERCENT_COMPLETE_LABEL_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.completeLabel = ctrl.getControl();
			this.completeLabel.Location = new System.Drawing.Point(0, 0);
			this.completeLabel.Name = "completeLabel";
			this.completeLabel.Size = new System.Drawing.Size(80, 16);
			this.completeLabel.Text = action.getText();

			// completeTextBox
			ctrl = new CustomTextControl(false);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskPercentComplete");
			this.completeTextBox = ctrl.getControl();
			this.completeTextBox.Location = new System.Drawing.Point(0, 0);
			this.completeTextBox.Name = "completeTextBox";
			this.completeTextBox.TabIndex = 1;
			this.completeTextBox.Size = new System.Drawing.Size(80, 20);
			
			// attentionCheckBox
			ctrl = new CustomCheckboxControl();
			action = Res.getActionInfo(ResIDs.TASK_NEEDS_ATTENTION_CHECKBOX_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskNeedsAttention");
			((CustomCheckboxControl) ctrl).setCheckedAtt(new java.lang.Integer(1));
			((CustomCheckboxControl) ctrl).setUncheckedAtt(new java.lang.Integer(0));
			this.attentionCheckBox = ctrl.getControl();
			this.attentionCheckBox.Location = new System.Drawing.Point(0, 0);
			this.attentionCheckBox.Name = "attentionCheckBox";
			this.attentionCheckBox.Text = action.getText();
			this.attentionCheckBox.TabIndex = 9;
			this.attentionCheckBox.Size = new System.Drawing.Size(80, 16);

			// attentionTextBox
			ctrl = new CustomTextControl(true);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskAttentionNotes");
			this.attentionTextBox = ctrl.getControl();
			this.attentionTextBox.Location = new System.Drawing.Point(0, 0);
			this.attentionTextBox.Name = "attentionTextBox";
			this.attentionTextBox.TabIndex = 11;
			this.attentionTextBox.Size = new System.Drawing.Size(200, 100);
			
			// attentionGroupBox
			this.attentionGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {this.attentionCheckBox, this.attentionTextBox});
			this.attentionGroupBox.Location = new System.Drawing.Point(40, 40);
			this.attentionGroupBox.Name = "attentionGroupBox";
			this.attentionGroupBox.Size = new System.Drawing.Size(200, 75);
			
			// taskTab
			this.taskTab.Controls.AddRange(new System.Windows.Forms.Control[] {this.subtaskLabel, this.subtaskTextBox, this.nameLabel, this.nameTextBox, this.responsibilityLabel, this.responsibilityComboBox, this.milestoneCheckBox, this.priorityLabel, this.priorityComboBox, this.statusLabel, this.statusComboBox, this.durationLabel, this.durationTextBox, this.completeLabel, this.completeTextBox, this.attentionGroupBox});
			this.taskTab.Location = new System.Drawing.Point(4, 22);
			this.taskTab.Name = "taskTab";
			this.taskTab.Size = new System.Drawing.Size(656, 374);
			this.taskTab.TabIndex = 0;
			this.taskTab.Text = Res.getString(ResIDs.TASK_TAB_NAME);

			// task tab read-only state
			if (readOnly) {
				((TormeLinRichTextBox) this.nameTextBox).set_ReadOnly(true, this);
				((TormeLinRichTextBox) this.durationTextBox).set_ReadOnly(true, this);
				((TormeLinRichTextBox) this.completeTextBox).set_ReadOnly(true, this);
				this.milestoneCheckBox.Enabled = false;
				this.priorityComboBox.Enabled = false;
			}
			((TormeLinRichTextBox) this.subtaskTextBox).set_ReadOnly(true, this);
			((System.Windows.Forms.CheckBox) this.attentionCheckBox).CheckedChanged += new System.EventHandler(attention_CheckedChanged);
			((TormeLinRichTextBox) this.attentionTextBox).ReadOnly = !((System.Windows.Forms.CheckBox) this.attentionCheckBox).Checked;
			
			// resourceLabel
			ctrl = new CustomLabelControl();
			action = Res.getActionInfo(ResIDs.TASK_RESOURCE_ASSIGNMENTS_LABEL_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.resourceLabel = ctrl.getControl();
			this.resourceLabel.Location = new System.Drawing.Point(0, 0);
			this.resourceLabel.Name = "resourceLabel";
			this.resourceLabel.Size = new System.Drawing.Size(80, 16);
			this.resourceLabel.Text = action.getText();

			// resourceUserList
			ctrl = new CustomUserListControl(m_itemModel.getItem());
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskResourceIDs");
			((CustomUserListControl) ctrl).setLengthPropertyAtt("StTaskResourceCount");
			this.resourceUserList = ctrl.getControl();
			this.resourceUserList.Location = new System.Drawing.Point(0, 0);
			this.resourceUserList.Name = "resourceUserList";
			this.resourceUserList.TabIndex = 0;
			this.resourceUserList.Size = new System.Drawing.Size(200, 150);

			// resourceTab
			this.resourceTab.Controls.AddRange(new System.Windows.Forms.Control[] {this.resourceLabel, this.resourceUserList});
			this.resourceTab.Location = new System.Drawing.Point(4, 22);
			this.resourceTab.Name = "resourceTab";
			this.resourceTab.Size = new System.Drawing.Size(656, 374);
			this.resourceTab.TabIndex = 0;
			this.resourceTab.Text = Res.getString(ResIDs.RESOURCES_TAB_NAME);

			// typeLabel
			ctrl = new CustomLabelControl();
			action = Res.getActionInfo(ResIDs.TASK_PROJECT_PLAN_TASK_TYPE_LABEL_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.typeLabel = ctrl.getControl();
			this.typeLabel.Location = new System.Drawing.Point(0, 0);
			this.typeLabel.Name = "typeLabel";
			this.typeLabel.Size = new System.Drawing.Size(80, 16);
			this.typeLabel.Text = action.getText();

			// typeTextBox
			ctrl = new CustomTextControl(false);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskType");
			this.typeTextBox = ctrl.getControl();
			this.typeTextBox.Location = new System.Drawing.Point(0, 0);
			this.typeTextBox.Name = "typeTextBox";
			this.typeTextBox.TabIndex = 0;
			this.typeTextBox.Size = new System.Drawing.Size(80, 20);
			
			// wbsLabel
			ctrl = new CustomLabelControl();
			action = Res.getActionInfo(ResIDs.TASK_PROJECT_PLAN_WBS_CODE_LABEL_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.wbsLabel = ctrl.getControl();
			this.wbsLabel.Location = new System.Drawing.Point(0, 0);
			this.wbsLabel.Name = "wbsLabel";
			this.wbsLabel.Size = new System.Drawing.Size(80, 16);
			this.wbsLabel.Text = action.getText();

			// wbsTextBox
			ctrl = new CustomTextControl(false);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskWBSCode");
			this.wbsTextBox = ctrl.getControl();
			this.wbsTextBox.Location = new System.Drawing.Point(0, 0);
			this.wbsTextBox.Name = "wbsTextBox";
			this.wbsTextBox.TabIndex = 1;
			this.wbsTextBox.Size = new System.Drawing.Size(80, 20);

			// constTypeLabel
			ctrl = new CustomLabelControl();
			action = Res.getActionInfo(ResIDs.TASK_PROJECT_PLAN_TYPE_LABEL_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.constTypeLabel = ctrl.getControl();
			this.constTypeLabel.Location = new System.Drawing.Point(0, 0);
			this.constTypeLabel.Name = "constTypeLabel";
			this.constTypeLabel.Size = new System.Drawing.Size(80, 16);
			this.constTypeLabel.Text = action.getText();

			// constTypeTextBox
			ctrl = new CustomTextControl(false);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskConstraintType");
			this.constTypeTextBox = ctrl.getControl();
			this.constTypeTextBox.Location = new System.Drawing.Point(0, 0);
			this.constTypeTextBox.Name = "constTypeTextBox";
			this.constTypeTextBox.TabIndex = 2;
			this.constTypeTextBox.Size = new System.Drawing.Size(80, 20);
			
			// constDateLabel
			ctrl = new CustomLabelControl();
			action = Res.getActionInfo(ResIDs.TASK_PROJECT_PLAN_DATE_LABEL_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.constDateLabel = ctrl.getControl();
			this.constDateLabel.Location = new System.Drawing.Point(0, 0);
			this.constDateLabel.Name = "constDateLabel";
			this.constDateLabel.Size = new System.Drawing.Size(80, 16);
			this.constDateLabel.Text = action.getText();

			// constDateTextBox
			ctrl = new CustomTextControl(false);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskConstraintDate");
			this.constDateTextBox = ctrl.getControl();
			this.constDateTextBox.Location = new System.Drawing.Point(0, 0);
			this.constDateTextBox.Name = "constDateTextBox";
			this.constDateTextBox.TabIndex = 3;
			this.constDateTextBox.Size = new System.Drawing.Size(80, 20);
			
			// constGroupBox
			this.constGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {this.constTypeLabel, this.constTypeTextBox, this.constDateLabel, this.constDateTextBox});
			this.constGroupBox.Location = new System.Drawing.Point(40, 40);
			this.constGroupBox.Name = "constGroupBox";
			this.constGroupBox.Size = new System.Drawing.Size(200, 75);
			this.constGroupBox.Text = Res.getString(ResIDs.CONSTRAINT_TYPE_TITLE_BORDER);
			
			// repCheckBox
			ctrl = new CustomCheckboxControl();
			action = Res.getActionInfo(ResIDs.TASK_PROJECT_PLAN_REPLICATED_CHECKBOX_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("Is Replicated");
			((CustomCheckboxControl) ctrl).setCheckedAtt(new java.lang.Integer(1));
			((CustomCheckboxControl) ctrl).setUncheckedAtt(new java.lang.Integer(0));
			this.repCheckBox = ctrl.getControl();
			this.repCheckBox.Location = new System.Drawing.Point(0, 0);
			this.repCheckBox.Name = "repCheckBox";
			this.repCheckBox.Text = action.getText();
			this.repCheckBox.TabIndex = 4;
			this.repCheckBox.Size = new System.Drawing.Size(80, 16);
			
			// repTextBox
			ctrl = new CustomTextControl(false);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskMSProjectFileName");
			this.repTextBox = ctrl.getControl();
			this.repTextBox.Location = new System.Drawing.Point(0, 0);
			this.repTextBox.Name = "repTextBox";
			this.repTextBox.TabIndex = 5;
			this.repTextBox.Size = new System.Drawing.Size(80, 20);
			
			// repIDLabel
			ctrl = new CustomLabelControl();
			action = Res.getActionInfo(ResIDs.TASK_PROJECT_PLAN_UNIQUE_ID_LABEL_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.repIDLabel = ctrl.getControl();
			this.repIDLabel.Location = new System.Drawing.Point(0, 0);
			this.repIDLabel.Name = "repIDLabel";
			this.repIDLabel.Size = new System.Drawing.Size(80, 16);
			this.repIDLabel.Text = action.getText();

			// repIDTextBox
			ctrl = new CustomTextControl(false);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskUniqueID");
			this.repIDTextBox = ctrl.getControl();
			this.repIDTextBox.Location = new System.Drawing.Point(0, 0);
			this.repIDTextBox.Name = "repIDTextBox";
			this.repIDTextBox.TabIndex = 6;
			this.repIDTextBox.Size = new System.Drawing.Size(80, 20);
			
			// repUpdatedLabel
			ctrl = new CustomLabelControl();
			action = Res.getActionInfo(ResIDs.TASK_PROJECT_PLAN_LAST_UPDATED_LABEL_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.repUpdatedLabel = ctrl.getControl();
			this.repUpdatedLabel.Location = new System.Drawing.Point(0, 0);
			this.repUpdatedLabel.Name = "repUpdatedLabel";
			this.repUpdatedLabel.Size = new System.Drawing.Size(80, 16);
			this.repUpdatedLabel.Text = action.getText();

			// repUpdatedTextBox
			ctrl = new CustomTextControl(false);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskMSProjectLastUpdate");
			this.repUpdatedTextBox = ctrl.getControl();
			this.repUpdatedTextBox.Location = new System.Drawing.Point(0, 0);
			this.repUpdatedTextBox.Name = "repUpdatedTextBox";
			this.repUpdatedTextBox.TabIndex = 7;
			this.repUpdatedTextBox.Size = new System.Drawing.Size(80, 20);
			
			// repGroupBox
			this.repGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {this.repCheckBox, this.repTextBox, this.repIDLabel, this.repIDTextBox, this.repUpdatedLabel, this.repUpdatedTextBox});
			this.repGroupBox.Location = new System.Drawing.Point(40, 40);
			this.repGroupBox.Name = "repGroupBox";
			this.repGroupBox.Size = new System.Drawing.Size(200, 75);
			this.repGroupBox.Text = Res.getString(ResIDs.PROJECT_PLAN_TITLE_BORDER);
			
			// planTab
			this.planTab.Controls.AddRange(new System.Windows.Forms.Control[] {this.typeLabel, this.typeTextBox, this.wbsLabel, this.wbsTextBox, this.constGroupBox, this.repGroupBox});
			this.planTab.Location = new System.Drawing.Point(4, 22);
			this.planTab.Name = "planTab";
			this.planTab.Size = new System.Drawing.Size(656, 374);
			this.planTab.TabIndex = 2;
			this.planTab.Text = Res.getString(ResIDs.PROJECT_PLAN_TAB_NAME);

			// plan tab read-only state
			((TormeLinRichTextBox) this.typeTextBox).set_ReadOnly(true, this);
			((TormeLinRichTextBox) this.wbsTextBox).set_ReadOnly(true, this);
			((TormeLinRichTextBox) this.constTypeTextBox).set_ReadOnly(true, this);
			((TormeLinRichTextBox) this.constDateTextBox).set_ReadOnly(true, this);
			((TormeLinRichTextBox) this.repTextBox).set_ReadOnly(true, this);
			((TormeLinRichTextBox) this.repIDTextBox).set_ReadOnly(true, this);
			((TormeLinRichTextBox) this.repUpdatedTextBox).set_ReadOnly(true, this);
			
			// repCheckBox.Enabled
			if (((com.tormelin.TreeItem) (com.tormelin.Task) m_itemModel.getItem()).getParentID() != -1)
				this.repCheckBox.Enabled = false;
				
			// timeControl
			ctrl = new CustomTaskTimeControl(m_itemModel.getItem());
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.timeControl = ctrl.getControl();
			this.timeControl.Location = new System.Drawing.Point(0, 0);
			this.timeControl.Name = "timeControl";
			this.timeControl.TabIndex = 0;
			this.timeControl.Size = new System.Drawing.Size(200, 150);

			// timeTab
			this.timeTab.Controls.AddRange(new System.Windows.Forms.Control[] {this.timeControl});
			this.timeTab.Location = new System.Drawing.Point(4, 22);
			this.timeTab.Name = "timeTab";
			this.timeTab.Size = new System.Drawing.Size(656, 374);
			this.timeTab.TabIndex = 3;
			this.timeTab.Text = Res.getString(ResIDs.TIME_TAB_NAME);
			
			// workControl
			ctrl = new CustomTaskWorkControl(m_itemModel.getItem());
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.workControl = ctrl.getControl();
			this.workControl.Location = new System.Drawing.Point(0, 0);
			this.workControl.Name = "workControl";
			this.workControl.TabIndex = 0;
			this.workControl.Size = new System.Drawing.Size(200, 150);

			// workTab
			this.workTab.Controls.AddRange(new System.Windows.Forms.Control[] {this.workControl});
			this.workTab.Location = new System.Drawing.Point(4, 22);
			this.workTab.Name = "workTab";
			this.workTab.Size = new System.Drawing.Size(656, 374);
			this.workTab.TabIndex = 4;
			this.workTab.Text = Res.getString(ResIDs.WORK_TAB_NAME);
			
			// depControl
			ctrl = new CustomTaskDependenciesControl(m_itemModel.getItem());
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.depControl = ctrl.getControl();
			this.depControl.Location = new System.Drawing.Point(0, 0);
			this.depControl.Name = "depControl";
			this.depControl.TabIndex = 0;
			this.depControl.Size = new System.Drawing.Size(200, 150);

			// depTab
			this.depTab.Controls.AddRange(new System.Windows.Forms.Control[] {this.depControl});
			this.depTab.Location = new System.Drawing.Point(4, 22);
			this.depTab.Name = "depTab";
			this.depTab.Size = new System.Drawing.Size(656, 374);
			this.depTab.TabIndex = 5;
			this.depTab.Text = Res.getString(ResIDs.DEPENDENCIES_TAB_NAME);
			
			// notesLabel
			ctrl = new CustomLabelControl();
			action = Res.getActionInfo(ResIDs.TASK_NOTES_LABEL_ACTION);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.notesLabel = ctrl.getControl();
			this.notesLabel.Location = new System.Drawing.Point(0, 0);
			this.notesLabel.Name = "notesLabel";
			this.notesLabel.Size = new System.Drawing.Size(80, 16);
			this.notesLabel.Text = action.getText();

			// notesTextBox
			ctrl = new CustomTextControl(true);
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("StTaskNotes");
			this.notesTextBox = ctrl.getControl();
			this.notesTextBox.Location = new System.Drawing.Point(0, 0);
			this.notesTextBox.Name = "notesTextBox";
			this.notesTextBox.TabIndex = 3;
			this.notesTextBox.Size = new System.Drawing.Size(200, 100);
			
			// notesTab
			this.notesTab.Controls.AddRange(new System.Windows.Forms.Control[] {this.notesLabel, this.notesTextBox});
			this.notesTab.Location = new System.Drawing.Point(4, 22);
			this.notesTab.Name = "notesTab";
			this.notesTab.Size = new System.Drawing.Size(656, 374);
			this.notesTab.TabIndex = 6;
			this.notesTab.Text = Res.getString(ResIDs.NOTES_TAB_NAME);
			if (readOnly)
				((TormeLinRichTextBox) this.notesTextBox).set_ReadOnly(true, this);

			// customTable
			ctrl = new CustomPropertyListControl(m_itemModel.getItem());
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.customTable = ctrl.getControl();
			this.customTable.Location = new System.Drawing.Point(0, 0);
			this.customTable.Name = "customTable";
			this.customTable.TabIndex = 0;
			this.customTable.Size = new System.Drawing.Size(200, 150);

			// customTab
			this.customTab.Controls.AddRange(new System.Windows.Forms.Control[] {this.customTable});
			this.customTab.Location = new System.Drawing.Point(4, 22);
			this.customTab.Name = "customTab";
			this.customTab.Size = new System.Drawing.Size(656, 374);
			this.customTab.TabIndex = 3;
			this.customTab.Text = Res.getString(ResIDs.CUSTOM_TAB_NAME);
			
			// attachmentsControl
			ctrl = new CustomAttachmentsControl(m_itemModel.getItem());
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			this.attachmentsControl = ctrl.getControl();
			this.attachmentsControl.Location = new System.Drawing.Point(0, 0);
			this.attachmentsControl.Name = "attachmentsControl";
			this.attachmentsControl.TabIndex = 0;
			this.attachmentsControl.Size = new System.Drawing.Size(200, 150);

			// attachmentsTab
			this.attachmentsTab.Controls.AddRange(new System.Windows.Forms.Control[] {this.attachmentsControl});
			this.attachmentsTab.Location = new System.Drawing.Point(4, 22);
			this.attachmentsTab.Name = "attachmentsTab";
			this.attachmentsTab.Size = new System.Drawing.Size(656, 374);
			this.attachmentsTab.TabIndex = 4;
			this.attachmentsTab.Text = Res.getString(ResIDs.ATTACHMENTS_TAB_NAME);
			
			// commentControl
			ctrl = new CustomCommentControl(m_itemModel.getItem());
			m_customList.addElement(ctrl); m_itemModel.addItemBinding(ctrl);
			ctrl.setPropertyAtt("Comment");
			this.commentControl = ctrl.getControl();
			this.commentControl.Location = new System.Drawing.Point(0, 0);
			this.commentControl.Name = "commentControl";
			this.commentControl.TabIndex = 0;
			this.commentControl.Size = new System.Drawing.Size(200, 150);

			// commentTab
			this.commentTab.Controls.AddRange(new System.Windows.Forms.Control[] {this.commentControl});
			this.commentTab.Location = new System.Drawing.Point(4, 22);
			this.commentTab.Name = "commentTab";
			this.commentTab.Size = new System.Drawing.Size(656, 374);
			this.commentTab.TabIndex = 5;
			this.commentTab.Text = Res.getString(ResIDs.COMMENT_TAB_NAME);
			
			// self
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.tabs});
			this.tabs.ResumeLayout(false);
			this.taskTab.ResumeLayout(false);
			this.resourceTab.ResumeLayout(false);
			this.planTab.ResumeLayout(false);
			this.timeTab.ResumeLayout(false);
			this.workTab.ResumeLayout(false);
			this.depTab.ResumeLayout(false);
			this.notesTab.ResumeLayout(false);
			this.customTab.ResumeLayout(false);
			this.attachmentsTab.ResumeLayout(false);
			this.commentTab.ResumeLayout(false);
			this.attentionGroupBox.ResumeLayout(false);
			this.constGroupBox.ResumeLayout(false);
			this.repGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Returns the parent's StTaskName value, or an empty string when there is no parent or the
		/// parent cannot be found.
		/// </summary>
		private String getParentTaskName(com.tormelin.Task task) {
			global::com.tormelin.Property sysProp = ((com.tormelin.TypedResource) task).getType().getProperties().find("StTaskName");
			int parentID = ((com.tormelin.TreeItem) task).getParentID();
			// A parent ID of -1 means the task has no parent.
			if (parentID == -1) return ""; // the task has no parent
			
			// A new task's parent is searched for among the parent folder's items of the same
			// type.
			if (((com.tormelin.TypedResource) task).isNew()) {
				// a new task is looked up among the items of its parent folder
				com.tormelin.Item[] tasks = (com.tormelin.Item[]) ((com.tormelin.Item) task).getParentFolder().getItems((
					(com.tormelin.Item.Type) ((com.tormelin.TypedResource) task).getType()
				)).toArray(new com.tormelin.Item[0]);
				com.tormelin.Item parentTask = null;
				// Stops at the first item whose ID matches. With parentID 42 and items 17, 42, the
				// second item is taken.
				for (int i=0; i<tasks.Length; i++) {
					if (parentID == tasks[i].getItemID()) {
						parentTask = tasks[i];
						break;
					}
				}
				// if the id is not found, it might have come from a different view
				// in which case just make a blank name field
				if (parentTask == null) return "";
				return ((com.tormelin.TypedResource) parentTask).getStringValue(sysProp);
			} else {
				// A saved task gets the name from the display-name catalog through the task's
				// server, parent ID, property ID and type.
				return SDKDisplayNames.getPropertyFromCatalog(((com.tormelin.TypedResource) task).getServer(), parentID, sysProp.getID(), ((com.tormelin.TypedResource) task).getType(), false);
			}
		}
		
		/// <summary>
		/// Shows the work tab for new or disembodied tasks and for tasks that already have work
		/// records. Otherwise it is shown only for leaf tasks, so a saved task with no work records
		/// and three children gets no work tab.
		/// </summary>
		private bool showWorkTab(com.tormelin.Task task) {
			if (((com.tormelin.TypedResource) task).isNew()) return true;
			if (((com.tormelin.ViewMember) task).isDisembodied()) return true;
			if (task.getWorkRecordCount() > 0) return true;
			return ((com.tormelin.TreeItem) task).getChildren().Length == 0;
		}
		
		/// <summary>
		/// Keeps the attention notes editable only while the check box is checked. This is the same
		/// expression InitializeComponent uses to set the starting state.
		/// </summary>
		public virtual void attention_CheckedChanged(Object sender, EventArgs ea) {
			((TormeLinRichTextBox) this.attentionTextBox).ReadOnly = !((System.Windows.Forms.CheckBox) this.attentionCheckBox).Checked;
		}
	}
}
