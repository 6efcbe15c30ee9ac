/*
 * Builds a tabbed editor for a topic item. InitializeComponent creates five tab pages and, for
 * each field, a custom control that is added to m_customList and registered as a binding on
 * m_itemModel, with text controls tied to item properties through setPropertyAtt. layoutTabs then
 * positions those controls with constraint strings, one FormLayoutEngine per container, and sets
 * the tab order. layoutTabs reads control fields that InitializeComponent assigns, so it depends
 * on that method having run first.
 */
using System;
using System.Drawing;

namespace com.elrevia.tormelin.gui
{
	public partial class TopicItemEditor :AbstractItemEditor
	{
		public TopicItemEditor()
		{
			// Seven engines, one per laid-out container: topic tab, recipients box, options box,
			// options tab, attachments tab, custom tab and comment tab; the outer tab control uses
			// the inherited setConstraints instead.
			topicEngine = new FormLayoutEngine();
			recipientsEngine = new FormLayoutEngine();
			optionsGroupEngine = new FormLayoutEngine();
			optionsEngine = new FormLayoutEngine();
			attachmentsEngine = new FormLayoutEngine();
			customEngine = new FormLayoutEngine();
			commentEngine = new FormLayoutEngine();
			Name = "TopicItemEditor";
			//--Microsoft .NET Form editor doesn't allow changing Size
			Size = new Size(600, 500);
		}

		//-----------------UI Tabs Layout------------------------------------
		/**
		 * <pre>
		 * UI Layout for Topic
		 *
		 * <------------------- FORM ---------------------->
		 * |--| TabControl Tab area for movement
		 *
		 * <------------------- TABS ---------------------->
		 * */
		public override void  layoutTabs()
		{
			// largestLength yields a control name that is spliced into the constraints, so both
			// "by" text boxes start 6 pixels right of whichever label is wider, keeping the column
			// aligned.
			String createTextBoxesLabelSize = UIUtils.largestLength(new System.Windows.Forms.Control[] { createdByLabel, modifiedByLabel });
			String createTextBoxesLabelDate = UIUtils.largestLength(new System.Windows.Forms.Control[] { createdOnLabel, modifiedOnLabel });
			topicEngine.SetEnabled(topicTab, true);
			// Three columns start at form.left, 40% and 80% of the tab width; each text box's
			// right edge stops 12 pixels before the next column's label, and the content box takes
			// all remaining height down to 6 pixels above the bottom.
			topicEngine.setConstraints("titleLabel.left=form.left+6, titleLabel.top=form.top+6, " + "titleTextBox.left=titleLabel.right+6, titleTextBox.top=titleLabel.top, titleTextBox.right=form.right-6, " + "createdByLabel.left=titleLabel.left, createdByLabel.top=titleTextBox.bottom+6, " + "createdByTextBox.left=" + createTextBoxesLabelSize + ".right+6, createdByTextBox.top=createdByLabel.top, " + "createdOnLabel.left=form.40%, createdOnLabel.top=createdByLabel.top, " + "createdOnTextBox.left=" + createTextBoxesLabelDate + ".right+6, createdOnTextBox.top=createdOnLabel.top, " + "attachmentsLabel.left=form.80%, attachmentsLabel.top=createdByLabel.top, " + "attachmentsTextBox.left=attachmentsLabel.right+6, attachmentsTextBox.top=attachmentsLabel.top, " + "attachmentsTextBox.right=form.right-6, createdOnTextBox.right=attachmentsLabel.left-12, " + "createdByTextBox.right=createdOnLabel.left-12, " + "modifiedByLabel.left=createdByLabel.left, modifiedByLabel.top=createdByTextBox.bottom+6, " + "modifiedByTextBox.left=createdByTextBox.left, modifiedByTextBox.top=modifiedByLabel.top, " + "modifiedByTextBox.right=createdByTextBox.right, " + "modifiedOnLabel.left=createdOnLabel.left, modifiedOnLabel.top=modifiedByLabel.top, " + "modifiedOnTextBox.left=createdOnTextBox.left, modifiedOnTextBox.top=modifiedOnLabel.top, " + "modifiedOnTextBox.right=createdOnTextBox.right, " + "contentLabel.left=modifiedByLabel.left, contentLabel.top=modifiedByTextBox.bottom+6, " + "contentTextBox.left=contentLabel.left, contentTextBox.top=contentLabel.bottom+1, " + "contentTextBox.right=form.right-6, contentTextBox.bottom=form.bottom-6");
			// Names here must match the Name values set in InitializeComponent, since both
			// constraints and tab order refer to controls by name.
			TabOrder.setTabOrder("titleLabel, titleTextBox, createdByLabel, createdByTextBox, createdOnLabel, createdOnTextBox, " + "attachmentsLabel, attachmentsTextBox, modifiedByLabel, modifiedByTextBox, modifiedOnLabel, modifiedOnTextBox, " + "contentLabel, contentTextBox", topicTab);

			recipientsEngine.SetEnabled(recipientsGroupBox, true);
			// The 24-pixel top offset keeps the list clear of the group box caption; the same
			// offset is used for the options box below.
			recipientsEngine.setConstraints("recipientsUserList.left=form.left+6, " + "recipientsUserList.top=form.top+24, recipientsUserList.bottom=form.bottom-6, " + "recipientsUserList.right=form.right-6");

			//----------------------Options---------------------------
			String optionsLabels = UIUtils.largestLength(new System.Windows.Forms.Control[] { priorityLabel, statusLabel });
			optionsGroupEngine.SetEnabled(optionsGroupBox, true);
			optionsGroupEngine.setConstraints("priorityLabel.left=form.left+6, priorityLabel.top=form.top+24, " + "priorityComboBox.left=" + optionsLabels + ".right+6, priorityComboBox.top=priorityLabel.top, " + "statusLabel.left=form.left+6, statusLabel.top=priorityComboBox.bottom+6, " + "statusComboBox.left=priorityComboBox.left, statusComboBox.top=statusLabel.top");
			TabOrder.setTabOrder("priorityLabel, priorityComboBox, statusLabel, statusComboBox", optionsGroupBox);

			optionsEngine.SetEnabled(optionsTab, true);
			// The options box is pinned to the bottom with no top constraint, and the recipients
			// box ends 12 pixels above it, so extra tab height goes to the recipients list.
			optionsEngine.setConstraints("recipientsGroupBox.left=form.left+6, recipientsGroupBox.top=form.top+6, " + "recipientsGroupBox.right=form.right-6, optionsGroupBox.left=form.left+6, optionsGroupBox.bottom=form.bottom-6, " + "optionsGroupBox.right=form.right-6, recipientsGroupBox.bottom=optionsGroupBox.top-12");
			TabOrder.setTabOrder("recipientsGroupBox, optionsGroupBox", optionsTab);

			//----------------------Custom---------------------------
			customEngine.SetEnabled(customTab, true);
			// The custom, attachments and comment tabs each hold one control that fills the page
			// with a 6-pixel margin.
			customEngine.setConstraints("customTable.left=form.left+6, customTable.right=form.right-6, " + "customTable.top=form.top+6, customTable.bottom=form.bottom-6");

			//----------------------Attachments---------------------------
			attachmentsEngine.SetEnabled(attachmentsTab, true);
			attachmentsEngine.setConstraints("attachmentsControl.left=form.left+6, attachmentsControl.right=form.right-6, " + "attachmentsControl.top=form.top+6, attachmentsControl.bottom=form.bottom-6");

			//----------------------Comment---------------------------
			commentEngine.SetEnabled(commentTab, true);
			commentEngine.setConstraints("commentControl.left=form.left+6, commentControl.right=form.right-6, " + "commentControl.top=form.top+6, commentControl.bottom=form.bottom-6");

			//------------------Tabs within the Form----------------------------------
			setConstraints("tabs.left=form.left, tabs.top=form.top, tabs.bottom=form.bottom, tabs.right=form.right");
		}

		/// <summary>
		/// Every control starts at (0,0) because layoutTabs sets its real position. Layout is
		/// suspended on all containers while controls are added and resumed with false, so no
		/// layout pass runs here. The read-only text boxes are cast to TormeLinRichTextBox, and
		/// that cast throws if the control is of another type. The Priority and Status combo boxes
		/// are given the matching Property found on the item's type.
		/// </summary>
		public override void  InitializeComponent()
		{
			tabs = new System.Windows.Forms.TabControl();
			topicTab = new System.Windows.Forms.TabPage();
			optionsTab = new System.Windows.Forms.TabPage();
			customTab = new System.Windows.Forms.TabPage();
			attachmentsTab = new System.Windows.Forms.TabPage();
			commentTab = new System.Windows.Forms.TabPage();

			recipientsGroupBox = new System.Windows.Forms.GroupBox();
			optionsGroupBox = new System.Windows.Forms.GroupBox();

			tabs.SuspendLayout();
			topicTab.SuspendLayout();
			optionsTab.SuspendLayout();
			customTab.SuspendLayout();
			attachmentsTab.SuspendLayout();
			commentTab.SuspendLayout();
			recipientsGroupBox.SuspendLayout();
			optionsGroupBox.SuspendLayout();
			SuspendLayout();

			//------------------------------------------
			// TopicTab
			//------------------------------------------
			tabs.Controls.AddRange(new System.Windows.Forms.Control[] { topicTab, optionsTab, customTab, attachmentsTab, commentTab });
			tabs.Name = "tabs";
			tabs.SelectedIndex = 0;
			tabs.TabIndex = 0;

			CustomControl customControl;
			com.elrevia.tormelin.gui.model.action.ActionInfo actionInfo;
			com.tormelin.Property itemProperty;

			customControl = new CustomLabelControl();
			actionInfo = com.elrevia.tormelin.gui.Res.getActionInfo(ResIDs.TOPIC_TITLE_LABEL_ACTION);
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			titleLabel = customControl.getControl();
			titleLabel.Location = new Point(0, 0);
			titleLabel.Name = "titleLabel";
			titleLabel.Size = new Size(80, 16);
			titleLabel.Text = actionInfo.getText();
			customControl = new CustomTextControl(false);
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			customControl.setPropertyAtt("Title");
			titleTextBox = customControl.getControl();
			titleTextBox.Location = new Point(0, 0);
			titleTextBox.Name = "titleTextBox";
			titleTextBox.TabIndex = 0;
			titleTextBox.Size = new Size(80, 20);

			customControl = new CustomLabelControl();
			actionInfo = com.elrevia.tormelin.gui.Res.getActionInfo(ResIDs.TOPIC_CREATED_BY_LABEL_ACTION);
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			createdByLabel = customControl.getControl();
			createdByLabel.Location = new Point(0, 0);
			createdByLabel.Name = "createdByLabel";
			createdByLabel.Size = new Size(80, 16);
			createdByLabel.Text = actionInfo.getText();
			customControl = new CustomTextControl(false);
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			customControl.setPropertyAtt("CreatedUserID");
			createdByTextBox = customControl.getControl();
			createdByTextBox.Location = new Point(0, 0);
			createdByTextBox.Name = "createdByTextBox";
			createdByTextBox.TabIndex = 1;
			((TormeLinRichTextBox) createdByTextBox).set_ReadOnly(true, this);
			createdByTextBox.Size = new Size(80, 20);

			customControl = new CustomLabelControl();
			actionInfo = com.elrevia.tormelin.gui.Res.getActionInfo(ResIDs.TOPIC_CREATED_ON_LABEL_ACTION);
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			createdOnLabel = customControl.getControl();
			createdOnLabel.Location = new Point(0, 0);
			createdOnLabel.Name = "createdOnLabel";
			createdOnLabel.Size = new Size(80, 16);
			createdOnLabel.Text = actionInfo.getText();
			customControl = new CustomTextControl(false);
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			customControl.setPropertyAtt("CreatedTime");
			createdOnTextBox = customControl.getControl();
			createdOnTextBox.Location = new Point(0, 0);
			createdOnTextBox.Name = "createdOnTextBox";
			createdOnTextBox.TabIndex = 2;
			((TormeLinRichTextBox) createdOnTextBox).set_ReadOnly(true, this);
			createdOnTextBox.Size = new Size(80, 20);

			customControl = new CustomLabelControl();
			actionInfo = com.elrevia.tormelin.gui.Res.getActionInfo(ResIDs.TOPIC_ATTACHMENTS_LABEL_ACTION);
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			attachmentsLabel = customControl.getControl();
			attachmentsLabel.Location = new Point(0, 0);
			attachmentsLabel.Name = "attachmentsLabel";
			attachmentsLabel.Size = new Size(80, 16);
			attachmentsLabel.Text = actionInfo.getText();
			customControl = new CustomTextControl(false);
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			customControl.setPropertyAtt("AttachmentCount");
			attachmentsTextBox = customControl.getControl();
			attachmentsTextBox.Location = new Point(0, 0);
			attachmentsTextBox.Name = "attachmentsTextBox";
			attachmentsTextBox.TabIndex = 3;
			((TormeLinRichTextBox) attachmentsTextBox).set_ReadOnly(true, this);
			attachmentsTextBox.Size = new Size(80, 20);

			customControl = new CustomLabelControl();
			actionInfo = com.elrevia.tormelin.gui.Res.getActionInfo(ResIDs.TOPIC_MODIFIED_BY_LABEL_ACTION);
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			modifiedByLabel = customControl.getControl();
			modifiedByLabel.Location = new Point(0, 0);
			modifiedByLabel.Name = "modifiedByLabel";
			modifiedByLabel.Size = new Size(80, 16);
			modifiedByLabel.Text = actionInfo.getText();
			customControl = new CustomTextControl(false);
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			customControl.setPropertyAtt("ModifiedUserID");
			modifiedByTextBox = customControl.getControl();
			modifiedByTextBox.Location = new Point(0, 0);
			modifiedByTextBox.Name = "modifiedByTextBox";
			modifiedByTextBox.TabIndex = 4;
			((TormeLinRichTextBox) modifiedByTextBox).set_ReadOnly(true, this);
			modifiedByTextBox.Size = new Size(80, 20);

			customControl = new CustomLabelControl();
			actionInfo = com.elrevia.tormelin.gui.Res.getActionInfo(ResIDs.TOPIC_MODIFIED_ON_LABEL_ACTION);
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			modifiedOnLabel = customControl.getControl();
			modifiedOnLabel.Location = new Point(0, 0);
			modifiedOnLabel.Name = "modifiedOnLabel";
			modifiedOnLabel.Size = new Size(80, 16);
			modifiedOnLabel.Text = actionInfo.getText();
			customControl = new CustomTextControl(false);
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			customControl.setPropertyAtt("ModifiedTime");
			modifiedOnTextBox = customControl.getControl();
			modifiedOnTextBox.Location = new Point(0, 0);
			modifiedOnTextBox.Name = "modifiedOnTextBox";
			modifiedOnTextBox.TabIndex = 5;
			((TormeLinRichTextBox) modifiedOnTextBox).set_ReadOnly(true, this);
			modifiedOnTextBox.Size = new Size(80, 20);

			customControl = new CustomLabelControl();
			actionInfo = com.elrevia.tormelin.gui.Res.getActionInfo(ResIDs.TOPIC_CONTENT_LABEL_ACTION);
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			contentLabel = customControl.getControl();
			contentLabel.Location = new Point(0, 0);
			contentLabel.Name = "contentLabel";
			contentLabel.Size = new Size(80, 16);
			contentLabel.Text = actionInfo.getText();
			customControl = new CustomTextControl(true);
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			customControl.setPropertyAtt("Description");
			contentTextBox = customControl.getControl();
			contentTextBox.Location = new Point(0, 0);
			contentTextBox.Name = "contentTextBox";
			contentTextBox.TabIndex = 6;
			contentTextBox.Size = new Size(300, 150);

			topicTab.Controls.AddRange(new System.Windows.Forms.Control[] { titleLabel, titleTextBox, createdByLabel, createdByTextBox, createdOnLabel, createdOnTextBox, attachmentsLabel, attachmentsTextBox, modifiedByLabel, modifiedByTextBox, modifiedOnLabel, modifiedOnTextBox, contentLabel, contentTextBox });
			topicTab.Location = new Point(4, 22);
			topicTab.Name = "topicTab";
			topicTab.Size = new Size(656, 374);
			topicTab.TabIndex = 1;
			topicTab.Text = com.elrevia.tormelin.gui.Res.getString(ResIDs.TOPIC_TAB_NAME);

			//----------------------Options---------------------------
			customControl = new CustomUserListControl(m_itemModel.getItem());
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			customControl.setPropertyAtt("RecipientIDs");
			((CustomUserListControl) customControl).setLengthPropertyAtt("RecipientCount");
			recipientsUserList = customControl.getControl();
			recipientsUserList.Location = new Point(0, 0);
			recipientsUserList.Name = "recipientsUserList";
			recipientsUserList.TabIndex = 0;
			recipientsUserList.Size = new Size(200, 150);
			recipientsGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] { recipientsUserList });
			recipientsGroupBox.Location = new Point(40, 40);
			recipientsGroupBox.Name = "recipientsGroupBox";
			recipientsGroupBox.Size = new Size(200, 75);
			recipientsGroupBox.Text = com.elrevia.tormelin.gui.Res.getString(ResIDs.RECIPIENTS_TITLE_BORDER);

			customControl = new CustomLabelControl();
			actionInfo = com.elrevia.tormelin.gui.Res.getActionInfo(ResIDs.TOPIC_OPTIONS_PRIORITY_LABEL_ACTION);
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			priorityLabel = customControl.getControl();
			priorityLabel.Location = new Point(0, 0);
			priorityLabel.Name = "priorityLabel";
			priorityLabel.Size = new Size(80, 16);
			priorityLabel.Text = actionInfo.getText();
			itemProperty = ((com.tormelin.TypedResource) m_itemModel.getItem()).getType().getProperties().find("Priority");
			customControl = new CustomComboBoxControl(m_itemModel.getItem(), itemProperty, "No");
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			customControl.setPropertyAtt("Priority");
			priorityComboBox = customControl.getControl();
			priorityComboBox.Location = new Point(0, 0);
			priorityComboBox.Name = "priorityComboBox";
			priorityComboBox.TabIndex = 1;
			priorityComboBox.Size = new Size(150, 16);

			customControl = new CustomLabelControl();
			actionInfo = com.elrevia.tormelin.gui.Res.getActionInfo(ResIDs.TOPIC_OPTIONS_STATUS_LABEL_ACTION);
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			statusLabel = customControl.getControl();
			statusLabel.Location = new Point(0, 0);
			statusLabel.Name = "statusLabel";
			statusLabel.Size = new Size(80, 16);
			statusLabel.Text = actionInfo.getText();
			itemProperty = ((com.tormelin.TypedResource) m_itemModel.getItem()).getType().getProperties().find("Status");
			customControl = new CustomComboBoxControl(m_itemModel.getItem(), itemProperty, "No");
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			customControl.setPropertyAtt("Status");
			statusComboBox = customControl.getControl();
			statusComboBox.Location = new Point(0, 0);
			statusComboBox.Name = "statusComboBox";
			statusComboBox.TabIndex = 1;
			statusComboBox.Size = new Size(150, 16);

			optionsGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] { priorityLabel, priorityComboBox, statusLabel, statusComboBox });
			optionsGroupBox.Location = new Point(40, 40);
			optionsGroupBox.Name = "optionsGroupBox";
			optionsGroupBox.Size = new Size(200, 75);
			optionsGroupBox.Text = com.elrevia.tormelin.gui.Res.getString(ResIDs.OPTIONS_TITLE_BORDER);

			optionsTab.Controls.AddRange(new System.Windows.Forms.Control[] { recipientsGroupBox, optionsGroupBox });
			optionsTab.Location = new Point(4, 22);
			optionsTab.Name = "optionsTab";
			optionsTab.Size = new Size(656, 374);
			optionsTab.TabIndex = 0;
			optionsTab.Text = com.elrevia.tormelin.gui.Res.getString(ResIDs.OPTIONS_TAB_NAME);

			//----------------------Custom---------------------------
			customControl = new CustomPropertyListControl(m_itemModel.getItem());
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			customTable = customControl.getControl();
			customTable.Location = new Point(0, 0);
			customTable.Name = "customTable";
			customTable.TabIndex = 0;
			customTable.Size = new Size(200, 150);
			customTab.Controls.AddRange(new System.Windows.Forms.Control[] { customTable });
			customTab.Location = new Point(4, 22);
			customTab.Name = "customTab";
			customTab.Size = new Size(656, 374);
			customTab.TabIndex = 3;
			customTab.Text = com.elrevia.tormelin.gui.Res.getString(ResIDs.CUSTOM_TAB_NAME);

			//----------------------Attachments---------------------------
			customControl = new CustomAttachmentsControl(m_itemModel.getItem());
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			attachmentsControl = customControl.getControl();
			attachmentsControl.Location = new Point(0, 0);
			attachmentsControl.Name = "attachmentsControl";
			attachmentsControl.TabIndex = 0;
			attachmentsControl.Size = new Size(200, 150);
			attachmentsTab.Controls.AddRange(new System.Windows.Forms.Control[] { attachmentsControl });
			attachmentsTab.Location = new Point(4, 22);
			attachmentsTab.Name = "attachmentsTab";
			attachmentsTab.Size = new Size(656, 374);
			attachmentsTab.TabIndex = 4;
			attachmentsTab.Text = com.elrevia.tormelin.gui.Res.getString(ResIDs.ATTACHMENTS_TAB_NAME);

			//----------------------Comment---------------------------
			customControl = new CustomCommentControl(m_itemModel.getItem());
			m_customList.addElement(customControl);
			m_itemModel.addItemBinding(customControl);
			customControl.setPropertyAtt("Comment");
			commentControl = customControl.getControl();
			commentControl.Location = new Point(0, 0);
			commentControl.Name = "commentControl";
			commentControl.TabIndex = 0;
			commentControl.Size = new Size(200, 150);
			commentTab.Controls.AddRange(new System.Windows.Forms.Control[] { commentControl });
			commentTab.Location = new Point(4, 22);
			commentTab.Name = "commentTab";
			commentTab.Size = new Size(656, 374);
			commentTab.TabIndex = 5;
			commentTab.Text = Res.getString(ResIDs.COMMENT_TAB_NAME);

			Controls.AddRange(new System.Windows.Forms.Control[] { tabs });
			tabs.ResumeLayout(false);
			topicTab.ResumeLayout(false);
			optionsTab.ResumeLayout(false);
			customTab.ResumeLayout(false);
			attachmentsTab.ResumeLayout(false);
			commentTab.ResumeLayout(false);
			recipientsGroupBox.ResumeLayout(false);
			optionsGroupBox.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
