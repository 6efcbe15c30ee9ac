namespace com.elrevia.tormelin.gui
{
	public partial class CRItemEditor
	{
		// The controls made by InitializeComponent and the layout engines of their containers.
		private FormLayoutEngine lastBuildTestedEngine;
		private FormLayoutEngine addressedInEngine;
		private FormLayoutEngine responsibilityEngine;
		private FormLayoutEngine enteredByEngine;
		private FormLayoutEngine synopsisEngine;
		private FormLayoutEngine testEngine;
		private FormLayoutEngine descEngine;
		private FormLayoutEngine solutionEngine;
		private FormLayoutEngine attachmentsEngine;
		private FormLayoutEngine customEngine;
		private FormLayoutEngine commentEngine;
		private System.Windows.Forms.TabControl tabs;
		private System.Windows.Forms.TabPage synopsisTab;
		private System.Windows.Forms.TabPage descTab;
		private System.Windows.Forms.TabPage solutionTab;
		private System.Windows.Forms.TabPage customTab;
		private System.Windows.Forms.TabPage attachmentsTab;
		private System.Windows.Forms.TabPage commentTab;
		private System.Windows.Forms.GroupBox lastBuildTestedGroupBox;
		private System.Windows.Forms.GroupBox addressedInGroupBox;
		private System.Windows.Forms.GroupBox responsibilityGroupBox;
		private System.Windows.Forms.GroupBox enteredByGroupBox;
		private System.Windows.Forms.GroupBox testGroupBox;
		private System.Windows.Forms.Control statusLabel;
		private System.Windows.Forms.Control statusComboBox;
		private System.Windows.Forms.Control priorityLabel;
		private System.Windows.Forms.Control priorityComboBox;
		private System.Windows.Forms.Control severityLabel;
		private System.Windows.Forms.Control severityComboBox;
		private System.Windows.Forms.Control platformLabel;
		private System.Windows.Forms.Control platformComboBox;
		private System.Windows.Forms.Control extRefLabel;
		private System.Windows.Forms.Control extRefTextBox;
		private System.Windows.Forms.Control componentLabel;
		private System.Windows.Forms.Control componentTextBox;
		private System.Windows.Forms.Control categoryLabel;
		private System.Windows.Forms.Control categoryTextBox;
		private System.Windows.Forms.Control synopsisLabel;
		private System.Windows.Forms.Control synopsisTextBox;
		private System.Windows.Forms.Control typeLabel;
		private System.Windows.Forms.Control typeComboBox;
		private System.Windows.Forms.Control lastBuildTestedComboBox;
		private System.Windows.Forms.Control addressedInComboBox;
		private System.Windows.Forms.Control addressedByLabel;
		private System.Windows.Forms.Control addressedByStaticBox;
		private System.Windows.Forms.Control responsibilityComboBox;
		private System.Windows.Forms.Control asOfLabel;
		private System.Windows.Forms.Control asOfStaticBox;
		private System.Windows.Forms.Control enteredByStaticBox;
		private System.Windows.Forms.Control enteredOnLabel;
		private System.Windows.Forms.Control enteredOnStaticBox;
		private System.Windows.Forms.Control descLabel;
		private System.Windows.Forms.Control descTextBox;
		private System.Windows.Forms.Control testTextBox;
		private System.Windows.Forms.Control testBrowseButton;
		private System.Windows.Forms.Control testRunButton;
		private System.Windows.Forms.Control workaroundLabel;
		private System.Windows.Forms.Control workaroundTextBox;
		private System.Windows.Forms.Control fixLabel;
		private System.Windows.Forms.Control fixTextBox;
		private System.Windows.Forms.Control customTable;
		private System.Windows.Forms.Control attachmentsControl;
		private System.Windows.Forms.Control commentControl;
	}
}
