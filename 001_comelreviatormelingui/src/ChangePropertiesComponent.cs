/*
 * A panel with a fixed name and a 600x500 size, where setChange ignores its argument and
 * getDialogTitle returns null unless overridden.
 */
namespace com.elrevia.tormelin.gui
{
	using Change = com.tormelin.Change;
	public class ChangePropertiesComponent:FormLayoutPanel
	{
		public ChangePropertiesComponent()
		{
			Name = "ChangePropertiesComponent";
			Size = new System.Drawing.Size(600, 500);
		}
		
		public virtual void  setChange(Change change)
		{
			// do nothing in the default implementation
		}
		public virtual System.String getDialogTitle()
		{
			return null;
		}
	}
}
