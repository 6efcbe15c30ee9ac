using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
	
	/// <summary> Provides the workflow behavior for topics: only the title is required.
	/// </summary>
    public class TopicWorkflowHandler : WorkflowHandler
	{
		public TopicWorkflowHandler() : base()
		{
		}
		
		/// <summary>
		/// Topics set no initial property values.
		/// </summary>
		public override void initializeProperties()
		{
		}
		
		/// <summary>
		/// Property changes on topics trigger no follow-up updates.
		/// </summary>
		public override void processPropertyChange(Property prop, System.Object value)
		{
		}
		
		/// <summary>Determines whether a property is required (non-null).
		/// 
		/// </summary>
		/// <returns> true if the property is required and false otherwise.
		/// </returns>
		public override bool isRequired(Property prop)
		{
			// The match is exact and case-sensitive on the property's internal name. Every other
			// topic property is optional.
			if ("Title".Equals(prop.getName()))
				return true;
			
			return false;
		}
	}
}
