namespace com.elrevia.tormelin.gui
{
	public partial class TopicItemEditor
	{
		private System.Windows.Forms.TabControl tabs;

		private System.Windows.Forms.TabPage topicTab;
		private System.Windows.Forms.TabPage optionsTab;
		private System.Windows.Forms.TabPage customTab;
		private System.Windows.Forms.TabPage attachmentsTab;
		private System.Windows.Forms.TabPage commentTab;

		private System.Windows.Forms.GroupBox recipientsGroupBox;
		private System.Windows.Forms.GroupBox optionsGroupBox;

		private System.Windows.Forms.Control titleLabel;
		private System.Windows.Forms.Control titleTextBox;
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
		private System.Windows.Forms.Control contentLabel;
		private System.Windows.Forms.Control contentTextBox;
		private System.Windows.Forms.Control recipientsUserList;
		private System.Windows.Forms.Control priorityLabel;
		private System.Windows.Forms.Control priorityComboBox;
		private System.Windows.Forms.Control statusLabel;
		private System.Windows.Forms.Control statusComboBox;
		private System.Windows.Forms.Control customTable;
		private System.Windows.Forms.Control attachmentsControl;
		private System.Windows.Forms.Control commentControl;

		private FormLayoutEngine topicEngine;
		private FormLayoutEngine recipientsEngine;
		private FormLayoutEngine optionsGroupEngine;
		private FormLayoutEngine optionsEngine;
		private FormLayoutEngine attachmentsEngine;
		private FormLayoutEngine customEngine;
		private FormLayoutEngine commentEngine;
	}
}
