namespace com.elrevia.tormelin.gui
{
	public partial class TaskItemEditor
	{
		private System.Windows.Forms.TabControl tabs;

		private System.Windows.Forms.TabPage taskTab;
		private System.Windows.Forms.TabPage resourceTab;
		private System.Windows.Forms.TabPage planTab;
		private System.Windows.Forms.TabPage timeTab;
		private System.Windows.Forms.TabPage workTab;
		private System.Windows.Forms.TabPage depTab;
		private System.Windows.Forms.TabPage notesTab;
		private System.Windows.Forms.TabPage customTab;
		private System.Windows.Forms.TabPage attachmentsTab;
		private System.Windows.Forms.TabPage commentTab;

		private System.Windows.Forms.GroupBox attentionGroupBox;
		private System.Windows.Forms.GroupBox constGroupBox;
		private System.Windows.Forms.GroupBox repGroupBox;

		private System.Windows.Forms.Control subtaskLabel;
		private System.Windows.Forms.Control subtaskTextBox;
		private System.Windows.Forms.Control nameLabel;
		private System.Windows.Forms.Control nameTextBox;
		private System.Windows.Forms.Control responsibilityLabel;
		private System.Windows.Forms.Control responsibilityComboBox;
		private System.Windows.Forms.Control milestoneCheckBox;
		private System.Windows.Forms.Control statusLabel;
		private System.Windows.Forms.Control statusComboBox;
		private System.Windows.Forms.Control priorityLabel;
		private System.Windows.Forms.Control priorityComboBox;
		private System.Windows.Forms.Control durationLabel;
		private System.Windows.Forms.Control durationTextBox;
		private System.Windows.Forms.Control completeLabel;
		private System.Windows.Forms.Control completeTextBox;
		private System.Windows.Forms.Control attentionCheckBox;
		private System.Windows.Forms.Control attentionTextBox;
		private System.Windows.Forms.Control resourceLabel;
		private System.Windows.Forms.Control resourceUserList;
		private System.Windows.Forms.Control typeLabel;
		private System.Windows.Forms.Control typeTextBox;
		private System.Windows.Forms.Control wbsLabel;
		private System.Windows.Forms.Control wbsTextBox;
		private System.Windows.Forms.Control constTypeLabel;
		private System.Windows.Forms.Control constTypeTextBox;
		private System.Windows.Forms.Control constDateLabel;
		private System.Windows.Forms.Control constDateTextBox;
		private System.Windows.Forms.Control repCheckBox;
		private System.Windows.Forms.Control repTextBox;
		private System.Windows.Forms.Control repIDLabel;
		private System.Windows.Forms.Control repIDTextBox;
		private System.Windows.Forms.Control repUpdatedLabel;
		private System.Windows.Forms.Control repUpdatedTextBox;
		private System.Windows.Forms.Control timeControl;
		private System.Windows.Forms.Control workControl;
		private System.Windows.Forms.Control depControl;
		private System.Windows.Forms.Control notesLabel;
		private System.Windows.Forms.Control notesTextBox;
		private System.Windows.Forms.Control customTable;
		private System.Windows.Forms.Control attachmentsControl;
		private System.Windows.Forms.Control commentControl;

		private FormLayoutEngine attentionEngine;
		private FormLayoutEngine taskEngine;
		private FormLayoutEngine resourceEngine;
		private FormLayoutEngine constEngine;
		private FormLayoutEngine repEngine;
		private FormLayoutEngine planEngine;
		private FormLayoutEngine timeEngine;
		private FormLayoutEngine workEngine;
		private FormLayoutEngine depEngine;
		private FormLayoutEngine notesEngine;
		private FormLayoutEngine attachmentsEngine;
		private FormLayoutEngine customEngine;
		private FormLayoutEngine commentEngine;
	}
}
