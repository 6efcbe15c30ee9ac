namespace com.elrevia.tormelin.gui
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	
	using com.elrevia.tormelin.gui.model;
	
	public class ChangePackageEditor:AbstractItemEditor
	{
		public ChangePackageEditor()
		{
            this.Name = "ChangePackageEditor";
            this.Size = new System.Drawing.Size(600, 500);
		}
		
		public override void layoutTabs()
		{
		}
		
		#region Component Designer generated code
		/// <summary> Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		public override void  InitializeComponent()
		{
		}
		public virtual bool isValidInput()
		{
			// Always false, so callers that gate on valid input never accept this editor's input.
			return false;
		}
		public virtual IWorkingFolderPanel getWorkingFolderPanel()
		{
			// Returns null, so callers get no working-folder panel from this editor.
			return null;
		}
		public virtual bool doSetValues(bool change)
		{
			// Always reports failure whatever the change flag is.
			return false;
		}
		#endregion
	}
}
