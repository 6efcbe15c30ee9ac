namespace com.elrevia.tormelin.gui
{
	public partial class FileItemEditor
	{
		// The controls made by InitializeComponent and the layout engines of their containers.
		private FormLayoutEngine lastModEngine;
		private FormLayoutEngine lockedEngine;
		private FormLayoutEngine generalEngine;
		private FormLayoutEngine workingEngine;
		private FormLayoutEngine storageEngine;
		private FormLayoutEngine archiveEngine;
		private FormLayoutEngine customEngine;
		private FormLayoutEngine commentEngine;
		private System.Windows.Forms.TabControl tabs;
		private System.Windows.Forms.TabPage generalTab;
		private System.Windows.Forms.TabPage workingTab;
		private System.Windows.Forms.TabPage customTab;
		private System.Windows.Forms.TabPage commentTab;
		private System.Windows.Forms.GroupBox lastModBox;
		private System.Windows.Forms.GroupBox lockedBox;
		private System.Windows.Forms.Control nameLabel;
		private System.Windows.Forms.Control nameTextBox;
		private System.Windows.Forms.Control descLabel;
		private System.Windows.Forms.Control descTextBox;
		private System.Windows.Forms.Control statusLabel;
		private System.Windows.Forms.Control statusTextBox;
		private System.Windows.Forms.Control sizeLabel;
		private System.Windows.Forms.Control sizeTextBox;
		private System.Windows.Forms.Control modByLabel;
		private System.Windows.Forms.Control modByTextBox;
		private System.Windows.Forms.Control modOnLabel;
		private System.Windows.Forms.Control modOnTextBox;
		private System.Windows.Forms.Control timeStampLabel;
		private System.Windows.Forms.Control timeStampTextBox;
		private System.Windows.Forms.Control lockExclusiveLabel;
		private System.Windows.Forms.Control lockExclusiveTextBox;
		private System.Windows.Forms.Control lockNonExclusiveLabel;
		private System.Windows.Forms.Control lockNonExclusiveTextBox;
		private System.Windows.Forms.Control eolCharacterLabel;
		private System.Windows.Forms.Control eolCharacterCombo;
		private System.Windows.Forms.Control fileTypeLabel;
		private System.Windows.Forms.Control fileTypeCombo;
		private System.Windows.Forms.Control execCheckBox;
		private System.Windows.Forms.Control pathLabel;
		private System.Windows.Forms.Control pathTextBox;
		private System.Windows.Forms.Control existsLabel;
		private System.Windows.Forms.Control existsTextBox;
		private System.Windows.Forms.Control workingSizeLabel;
		private System.Windows.Forms.Control workingSizeTextBox;
		private System.Windows.Forms.Control workingStampLabel;
		private System.Windows.Forms.Control workingStampTextBox;
		private System.Windows.Forms.Control workingExecLabel;
		private System.Windows.Forms.Control workingExecTextBox;
		private System.Windows.Forms.Control customTable;
		private System.Windows.Forms.Control commentControl;

		/// <summary>
		/// Builds the line-ending combo, registers it in the custom list and binds it to the item
		/// model, like the file-type combo; it is disabled when the user may not change the value.
		/// </summary>
		private CustomComboBoxControl createEOLCharPropertyEditor(com.tormelin.File file)
		{
			com.tormelin.Property property = file.getType().getProperties().find("EOL");
			CustomComboBoxControl editor = new EolCharComboBoxControl(this, file, property, "No");
			m_customList.addElement(editor);
			m_itemModel.addItemBinding(editor);
			editor.setDisabledAtt(!property.isUserModifiable());
			return editor;
		}
	}
}
