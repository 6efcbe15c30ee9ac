namespace com.elrevia.tormelin.gui
{
	public partial class FolderItemEditor
	{
		// The controls made by InitializeComponent.
		private System.Windows.Forms.TabControl tabs;
		private com.elrevia.tormelin.gui.FormLayoutTabPage nameTab;
		private com.elrevia.tormelin.gui.FormLayoutTabPage excludeTab;
		private com.elrevia.tormelin.gui.FormLayoutTabPage historyTab;
		private com.elrevia.tormelin.gui.FormLayoutTabPage linkTab;
		private System.Windows.Forms.Control nameControl;
		private System.Windows.Forms.Control excludeControl;
		private System.Windows.Forms.Control historyControl;
		private System.Windows.Forms.Control linkControl;
	}
}
