using System;
using com.elrevia.tormelin;
using System.Windows.Forms;
using com.ms.vjsharp.cor;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
    /// <summary>
    /// Handles update work items which are Sprints.
    /// </summary>
    public class SprintItemEditor : AbstractItemEditor
    {
        /// <summary>
        /// Builds the layout engine of each tab; layoutTabs only configures them.
        /// </summary>
        public SprintItemEditor()
        {
            this.sprintEngine = new FormLayoutEngine();
            this.customEngine = new FormLayoutEngine();
            this.attachmentsEngine = new FormLayoutEngine();
            this.commentEngine = new FormLayoutEngine();
            this.Name = "SprintItemEditor";
            this.Size = new System.Drawing.Size(600, 500);
        }

        [JavaFlags(4)]
        public override void layoutTabs()
        {
            string labels = UIUtils.largestLength(new Control[] { this.nameLabel, this.releasesLabel });
            this.sprintEngine.SetEnabled(this.sprintTab, true);
            this.sprintEngine.setConstraints("nameLabel.left=form.left+6, nameLabel.top=form.top+6, nameTextBox.left=" + labels + ".right+6, nameTextBox.top=nameLabel.top, nameTextBox.right=form.right-6, " + "releasesLabel.left=nameLabel.left, releasesLabel.top=nameTextBox.bottom+6, releasesTextBox.left=nameTextBox.left, releasesTextBox.top=releasesLabel.top, releasesTextBox.right=form.right-6, " + "descriptionLabel.left=nameLabel.left, descriptionLabel.top=releasesTextBox.bottom+6, descriptionTextBox.left=descriptionLabel.left, descriptionTextBox.top=descriptionLabel.bottom+1, descriptionTextBox.right=form.right-6, descriptionTextBox.bottom=form.bottom-6");
            TabOrder.setTabOrder("nameLabel, nameTextBox, releasesLabel, releasesTextBox, descriptionLabel, descriptionTextBox", this.sprintTab);
            this.customEngine.SetEnabled(this.customTab, true);
            this.customEngine.setConstraints("customTable.left=form.left+6, customTable.right=form.right-6, customTable.top=form.top+6, customTable.bottom=form.bottom-6");
            this.attachmentsEngine.SetEnabled(this.attachmentsTab, true);
            this.attachmentsEngine.setConstraints("attachmentsControl.left=form.left+6, attachmentsControl.right=form.right-6, attachmentsControl.top=form.top+6, attachmentsControl.bottom=form.bottom-6");
            this.commentEngine.SetEnabled(this.commentTab, true);
            this.commentEngine.setConstraints("commentControl.left=form.left+6, commentControl.right=form.right-6, commentControl.top=form.top+6, commentControl.bottom=form.bottom-6");
            this.setConstraints("tabs.left=form.left, tabs.top=form.top, tabs.bottom=form.bottom, tabs.right=form.right");
        }

        /// <summary>
        /// The sprint's name, target releases (shown only) and description, then its custom
        /// properties, attachments and revision comment, each control bound to the item model.
        /// </summary>
        [JavaFlags(4)]
        public override void InitializeComponent()
        {
            this.tabs = new TabControl();
            this.sprintTab = new TabPage();
            this.customTab = new TabPage();
            this.attachmentsTab = new TabPage();
            this.commentTab = new TabPage();
            this.tabs.SuspendLayout();
            this.sprintTab.SuspendLayout();
            this.customTab.SuspendLayout();
            this.attachmentsTab.SuspendLayout();
            this.commentTab.SuspendLayout();
            this.SuspendLayout();
            this.tabs.Controls.AddRange(new Control[] { this.sprintTab, this.customTab, this.attachmentsTab, this.commentTab });
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.TabIndex = 0;
            this.nameLabel = bindLabel("nameLabel", ResIDs.NAME_PROPS_NAME_LABEL_ACTION);
            this.nameTextBox = bind(new CustomTextControl(false), "Name", "nameTextBox", 0, new System.Drawing.Size(80, 20));
            this.releasesLabel = bindLabel("releasesLabel", ResIDs.TARGET_RELEASES_LABEL_ACTION);
            this.releasesTextBox = bind(new CustomTextControl(false), "TargetReleases", "releasesTextBox", 1, new System.Drawing.Size(80, 20));
            ((TormeLinRichTextBox)this.releasesTextBox).set_ReadOnly(true, this);
            this.descriptionLabel = bindLabel("descriptionLabel", ResIDs.NAME_PROPS_DESCRIPTION_LABEL_ACTION);
            this.descriptionTextBox = bind(new CustomTextControl(true), "Description", "descriptionTextBox", 2, new System.Drawing.Size(200, 100));
            this.sprintTab.Controls.AddRange(new Control[] { this.nameLabel, this.nameTextBox, this.releasesLabel, this.releasesTextBox, this.descriptionLabel, this.descriptionTextBox });
            this.sprintTab.Name = "sprintTab";
            this.sprintTab.Text = Res.getString(ResIDs.SPRINT_TAB_NAME);
            this.customTable = bind(new CustomPropertyListControl(this.m_itemModel.getItem()), null, "customTable", 0, new System.Drawing.Size(200, 150));
            this.customTab.Controls.Add(this.customTable);
            this.customTab.Name = "customTab";
            this.customTab.Text = Res.getString(ResIDs.CUSTOM_TAB_NAME);
            this.attachmentsControl = bind(new CustomAttachmentsControl(this.m_itemModel.getItem()), null, "attachmentsControl", 0, new System.Drawing.Size(200, 150));
            this.attachmentsTab.Controls.Add(this.attachmentsControl);
            this.attachmentsTab.Name = "attachmentsTab";
            this.attachmentsTab.Text = Res.getString(ResIDs.ATTACHMENTS_TAB_NAME);
            this.commentControl = bind(new CustomCommentControl(this.m_itemModel.getItem()), "Comment", "commentControl", 0, new System.Drawing.Size(200, 150));
            this.commentTab.Controls.Add(this.commentControl);
            this.commentTab.Name = "commentTab";
            this.commentTab.Text = Res.getString(ResIDs.COMMENT_TAB_NAME);
            this.Controls.Add(this.tabs);
            this.tabs.ResumeLayout(false);
            this.sprintTab.ResumeLayout(false);
            this.customTab.ResumeLayout(false);
            this.attachmentsTab.ResumeLayout(false);
            this.commentTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Registers the custom control with the editor and the item model, bound to the property
        /// when one is named, and returns its control.
        /// </summary>
        private Control bind(CustomControl customControl, string property, string name, int tabIndex, System.Drawing.Size size)
        {
            this.m_customList.addElement(customControl);
            this.m_itemModel.addItemBinding(customControl);
            if (property != null)
                customControl.setPropertyAtt(property);
            Control control = customControl.getControl();
            control.Name = name;
            control.TabIndex = tabIndex;
            control.Size = size;
            return control;
        }

        private Control bindLabel(string name, string key)
        {
            Control label = bind(new CustomLabelControl(), null, name, 0, new System.Drawing.Size(80, 16));
            label.Text = Res.getActionInfo(key).getText();
            return label;
        }

        /// <summary>
        /// Matches the EventHandler signature, so it can be subscribed to a control's TextChanged
        /// event.
        /// </summary>
        [JavaFlags(4)]
        public virtual void test_TextChanged(object sender, EventArgs ea)
        {
        }

        private TabControl tabs;
        private TabPage sprintTab;
        private TabPage customTab;
        private TabPage attachmentsTab;
        private TabPage commentTab;
        private Control nameLabel;
        private Control nameTextBox;
        private Control releasesLabel;
        private Control releasesTextBox;
        private Control descriptionLabel;
        private Control descriptionTextBox;
        private Control customTable;
        private Control attachmentsControl;
        private Control commentControl;
        private FormLayoutEngine sprintEngine;
        private FormLayoutEngine customEngine;
        private FormLayoutEngine attachmentsEngine;
        private FormLayoutEngine commentEngine;
    }
}
