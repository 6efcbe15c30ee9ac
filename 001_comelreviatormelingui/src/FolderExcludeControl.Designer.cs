namespace com.elrevia.tormelin.gui
{
	public partial class FolderExcludeControl
	{
		/// <summary>
		/// Leaving the local list reports its text to the workflow listener, as a radio change
		/// reports the flag.
		/// </summary>
		public virtual void local_focusLost(object sender, System.EventArgs ea)
		{
			if (m_workflowListener != null)
				m_workflowListener.propertyChanged(m_folder.getType().getProperties().find("ExcludeSpec"), getLocal());
		}
	}
}
