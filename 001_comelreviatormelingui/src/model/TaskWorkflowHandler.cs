using System;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui.model
{
	using IEnumeratedValue = com.tormelin.IEnumeratedValue;
	using EnumeratedProperty = com.tormelin.EnumeratedProperty;
	using Task = com.tormelin.Task;
	using EnumeratedValue = com.tormelin.EnumeratedValue;
	using Type = com.tormelin.Type;


	/// <summary>
	/// Workflow rules for tasks: limits which statuses may follow the current one, moves a task to
	/// in progress when work records arrive, and checks percent complete and duration.
	/// </summary>
	public class TaskWorkflowHandler:WorkflowHandler
	{
		
		/// <summary> Creates a task workflow handler.</summary>
		public TaskWorkflowHandler():base()
		{
		}
		
		/// <summary> Initializes task properties to default values.</summary>
		override public void  initializeProperties()
		{
			return ;
		}
		
		/// <summary> Returns the restricted status types, but also
		/// includes the customized status types.  If the 
		/// id of the item is 0, the restricted status types
		/// list will be empty.
		/// 
		/// </summary>
		/// <param name="result">the original list of restricted enumerated value
		/// codes.
		/// </param>
		/// <returns> the new list, (original plus extras)
		/// </returns>
		private java.lang.Integer[] includeCustomizedEnums(java.lang.Integer[] result)
		{
			java.util.Vector list = new java.util.Vector();
			
			if (m_item != null)
			{
				Type type = m_item.getType();
				EnumeratedProperty statusProp = (EnumeratedProperty) type.getProperties().find("StTaskStatus");
				EnumeratedValue[] vals = statusProp.getAllValues();
				
				// An empty base list, which happens only for an unknown status, is treated as an
				// item with id 0. In that case every status value, built-in ones included, is
				// added.
				bool idIsZero = (result.Length == 0);
				
				for (int i = 0; i < vals.Length; i++)
				{
					EnumeratedValue e = vals[i];
					int code = e.getCode();
					if (! idIsZero)
					{
						// For a known status the six built-in codes are skipped, because
						// getRestrictedStatus already decides which of them are allowed. Only
						// custom status codes are appended.
						if (((code == Task.Status.PENDING.getID()) || (code == Task.Status.READY_TO_START.getID()) || (code == Task.Status.IN_PROGRESS.getID()) || (code == Task.Status.FINISHED.getID()) || (code == Task.Status.CLOSED.getID()) || (code == Task.Status.HOLD.getID())))
							continue;
					}
					list.add(new java.lang.Integer(code));
				}
				
				// Appends the extra codes after the base list. For example, 4 base codes plus 2
				// custom codes gives an array of 6 with the custom codes at indexes 4 and 5.
				if (list.size() > 0)
				{
					java.lang.Integer[] tmp = new java.lang.Integer[result.Length + list.size()];
					for (int i = 0; i < result.Length; i++)
						tmp[i] = result[i];
					for (int i = 0; i < list.size(); i++)
						tmp[result.Length + i] = (java.lang.Integer) list.@get(i);
					result = tmp;
				}
			}
			
			return result;
		}
		
		/// <summary> Processes a property change, most likely dealing with the status
		/// property modifying other properties.
		/// 
		/// </summary>
		/// <param name="prop">the prop that changed.
		/// </param>
		/// <param name="value">the new value for the property.
		/// </param>
		public override void  processPropertyChange(com.tormelin.Property prop, System.Object value_Renamed)
		{
			if (com.ms.vjsharp.lang.StringImpl.equals(prop.getName(), (System.Object) "StTaskStatus"))
			{
				// Non-Integer status values are ignored, and the allowed list is left as it was.
				if (value_Renamed is java.lang.Integer)
				{
					int stat = ((java.lang.Integer) value_Renamed).intValue();
					java.lang.Integer[] restrictedStatus = getRestrictedStatus(stat);
					limitValues(prop, restrictedStatus);
				}
			}
			else if (com.ms.vjsharp.lang.StringImpl.equals(prop.getName(), (System.Object) "WorkRecCount"))
			{
				if (value_Renamed is java.lang.Integer && m_item is Task)
				{
					Task task = (Task) m_item;
					int stat = task.getStatus().getID();
					int recordCount = ((java.lang.Integer) value_Renamed).intValue();
					// The first work record moves a pending or ready task to in progress. Tasks in
					// any other status keep their status.
					if (recordCount > 0)
					{
						// changes the status to in progress.
						if (stat == Task.Status.PENDING.getID() || stat == Task.Status.READY_TO_START.getID())
							propertyChanged(m_item.getType().getProperties().find("StTaskStatus"), new java.lang.Integer(Task.Status.IN_PROGRESS.getID()));
					}
				}
			}
		}
		
		/// <summary> Determines whether a property is required in this Resource.
		/// 
		/// </summary>
		/// <param name="prop">the property that might be required.
		/// </param>
		/// <returns> true if it is required, otherwise false.
		/// </returns>
		public override bool isRequired(com.tormelin.Property prop)
		{
			if (com.ms.vjsharp.lang.StringImpl.equals("StTaskName", (System.Object) prop.getName()))
				return true;
			
			// Check for the percent complete property and see if value passes the test
			if (com.ms.vjsharp.lang.StringImpl.equals(prop.getName(), (System.Object) "StTaskPercentComplete"))
			{
				// This method also enforces value ranges by throwing. Percent complete must be
				// from 0 to 100 inclusive, so for example 101 or -1 throws. The property itself is
				// still reported as not required.
				int i = ((com.tormelin.TypedResource) m_item).getIntegerValue(prop);
				if (i < 0 || i > 100)
				{
					throw new BasicClientException(Res.formatKey(ResIDs.TASK_PERCENT_COMPLETE_WARNING_MESSAGE, new Object[] { new java.lang.Integer(0), new java.lang.Integer(100) }));
				}
			}
			else if (com.ms.vjsharp.lang.StringImpl.equals(prop.getName(), (System.Object) "StTaskDuration"))
			{
				double dur = ((com.tormelin.TypedResource) m_item).getDoubleValue(prop);
				// A duration of zero is accepted; only negative durations throw.
				if (dur < 0)
				throw new BasicClientException(Res.getString(ResIDs.TASK_PROP_DURATION_WARNING_MSG));
			}
			
			return false;
		}
		
		/// <summary> Gets the restricted state enumerations for the current status.
		/// 
		/// </summary>
		/// <param name="stat">the status enumeration ID. (non-zero).
		/// </param>
		/// <returns> the restricted set of enumerations.
		/// </returns>
		private java.lang.Integer[] getRestrictedStatus(int stat)
		{
            java.lang.Integer[] result;
			
			// Transition table. Pending and ready may go to any built-in status. In progress and
			// hold lose ready to start. Finished and closed also lose hold.
			if (stat == Task.Status.PENDING.getID() || stat == Task.Status.READY_TO_START.getID())
			{
				result = new java.lang.Integer[6];
				result[0] = new java.lang.Integer(Task.Status.PENDING.getID());
				result[1] = new java.lang.Integer(Task.Status.READY_TO_START.getID());
				result[2] = new java.lang.Integer(Task.Status.IN_PROGRESS.getID());
				result[3] = new java.lang.Integer(Task.Status.FINISHED.getID());
				result[4] = new java.lang.Integer(Task.Status.CLOSED.getID());
				result[5] = new java.lang.Integer(Task.Status.HOLD.getID());
			}
			
			else if (stat == Task.Status.IN_PROGRESS.getID() || stat == Task.Status.HOLD.getID())
			{
				result = new java.lang.Integer[5];
				result[0] = new java.lang.Integer(Task.Status.PENDING.getID());
				result[1] = new java.lang.Integer(Task.Status.IN_PROGRESS.getID());
				result[2] = new java.lang.Integer(Task.Status.FINISHED.getID());
				result[3] = new java.lang.Integer(Task.Status.CLOSED.getID());
				result[4] = new java.lang.Integer(Task.Status.HOLD.getID());
			}
			
			else if (stat == Task.Status.FINISHED.getID() || stat == Task.Status.CLOSED.getID())
			{
				result = new java.lang.Integer[4];
				result[0] = new java.lang.Integer(Task.Status.PENDING.getID());
				result[1] = new java.lang.Integer(Task.Status.IN_PROGRESS.getID());
				result[2] = new java.lang.Integer(Task.Status.FINISHED.getID());
				result[3] = new java.lang.Integer(Task.Status.CLOSED.getID());
			}
			else
			{
				// An unknown status gets an empty base list, which includeCustomizedEnums reads as
				// "allow every value".
				result = new java.lang.Integer[0];
			}
			return includeCustomizedEnums(result);
		}
	}
}
