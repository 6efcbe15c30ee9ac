namespace com.elrevia.tormelin.gui
{
	public partial class RequirementItemEditor
	{
		private System.Windows.Forms.TabControl tabs;

		private System.Windows.Forms.TabPage reqTab;
		private System.Windows.Forms.TabPage respTab;
		private System.Windows.Forms.TabPage reviewTab;
		private System.Windows.Forms.TabPage estimateTab;
		private System.Windows.Forms.TabPage customTab;
		private System.Windows.Forms.TabPage attachmentsTab;
		private System.Windows.Forms.TabPage commentTab;

		private System.Windows.Forms.Control nameLabel;
		private System.Windows.Forms.Control nameTextBox;
		private System.Windows.Forms.Control createdByLabel;
		private System.Windows.Forms.Control createdByTextBox;
		private System.Windows.Forms.Control createdOnLabel;
		private System.Windows.Forms.Control createdOnTextBox;
		private System.Windows.Forms.Control attachmentsLabel;
		private System.Windows.Forms.Control attachmentsTextBox;
		private System.Windows.Forms.Control modifiedByLabel;
		private System.Windows.Forms.Control modifiedByTextBox;
		private System.Windows.Forms.Control modifiedOnLabel;
		private System.Windows.Forms.Control modifiedOnTextBox;
		private System.Windows.Forms.Control typeLabel;
		private System.Windows.Forms.Control typeComboBox;
		private System.Windows.Forms.Control ownerLabel;
		private System.Windows.Forms.Control ownerComboBox;
		private System.Windows.Forms.Control priorityLabel;
		private System.Windows.Forms.Control priorityComboBox;
		private System.Windows.Forms.Control statusLabel;
		private System.Windows.Forms.Control statusComboBox;
		private System.Windows.Forms.Control extRefLabel;
		private System.Windows.Forms.Control extRefTextBox;
		private System.Windows.Forms.Control descriptionLabel;
		private System.Windows.Forms.Control descriptionTextBox;
		private System.Windows.Forms.Control responsibleLabel;
		private System.Windows.Forms.Control responsibleUserList;
		private System.Windows.Forms.Control ambLabel;
		private System.Windows.Forms.Control ambTextBox;
		private System.Windows.Forms.Control revisedLabel;
		private System.Windows.Forms.Control revisedTextBox;
		private System.Windows.Forms.Control commentsLabel;
		private System.Windows.Forms.Control commentsTextBox;
		private System.Windows.Forms.Control expectedLabel;
		private System.Windows.Forms.Control expectedTextBox;
		private System.Windows.Forms.Control lowLabel;
		private System.Windows.Forms.Control lowTextBox;
		private System.Windows.Forms.Control highLabel;
		private System.Windows.Forms.Control highTextBox;
		private System.Windows.Forms.Control notesLabel;
		private System.Windows.Forms.Control notesTextBox;
		private System.Windows.Forms.Control customTable;
		private System.Windows.Forms.Control attachmentsControl;
		private System.Windows.Forms.Control commentControl;

		private FormLayoutEngine reqEngine;
		private FormLayoutEngine respEngine;
		private FormLayoutEngine reviewEngine;
		private FormLayoutEngine estimateEngine;
		private FormLayoutEngine attachmentsEngine;
		private FormLayoutEngine customEngine;
		private FormLayoutEngine commentEngine;
	}
}
