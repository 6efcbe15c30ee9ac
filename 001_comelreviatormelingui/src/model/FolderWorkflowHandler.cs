/*
 * Folder workflow handler that does nothing on initialization or on property changes, and marks
 * only the property named exactly "Name" (case-sensitive) as required.
 */
using System;
using Property = com.tormelin.Property;

namespace com.elrevia.tormelin.gui.model
{
	public class FolderWorkflowHandler : WorkflowHandler
	{
		public FolderWorkflowHandler()
		{
		}		
		
		public override void  initializeProperties()
		{}
		
		public override void  processPropertyChange(Property prop, System.Object value)
		{}
		
		public override bool isRequired(Property prop)
		{
			if ("Name".Equals(prop.getName())){
				return true;
			}
			return false;
		}
	}
}
