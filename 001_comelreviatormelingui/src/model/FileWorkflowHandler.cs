/*
 * Workflow handler for files whose only behavior is to report the property named exactly "Name" as
 * required; initialization and property changes do nothing.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{	
	public class FileWorkflowHandler : WorkflowHandler
	{
		public FileWorkflowHandler()
		{
		}
		
		public override void  initializeProperties()
		{
		}
		
		public override void  processPropertyChange(Property prop, Object value)
		{
		}
		
		public override bool isRequired(Property prop)
		{
			String name = prop.getName();
			if ("Name".Equals(name))
				return true;
			return false;
		}
	}
}
