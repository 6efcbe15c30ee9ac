using System;

namespace com.elrevia.tormelin.gui.model
{
	using Task = com.tormelin.Task;
	using DateTime = com.tormelin.util.DateTime;

	/// <summary>
	/// Holds pending edits to a task's planned and actual times and variances. A null field means
	/// "unchanged", and the getter then falls back to the value stored on the task.
	/// </summary>
	public class TaskTimeModel
	{
		/// <summary> planned start date for the task.</summary>
		private com.tormelin.util.DateTime m_planStart;
		
		/// <summary> planned finish date for the task.</summary>
		private com.tormelin.util.DateTime m_planEnd;
		
		/// <summary> planned hours for the task.</summary>
		private java.lang.Double m_planHours;
		
		/// <summary> actual start date of the task.</summary>
		private com.tormelin.util.DateTime m_actualStart;
		
		/// <summary> actual finish date for the task.</summary>
		private com.tormelin.util.DateTime m_actualEnd;
		
		/// <summary> actual hours for the task.</summary>
		private java.lang.Double m_actualHours;
		
		/// <summary> planned start date variance.</summary>
		private java.lang.Integer m_varStart;
		
		/// <summary> planned finish date variance.</summary>
		private java.lang.Integer m_varEnd;
		
		/// <summary> planned hours variance.</summary>
		private java.lang.Double m_varHours;
		
		/// <summary> The task that this model relates to.</summary>
		private com.tormelin.Task m_task;
		
		/// <summary> Constructs a task time model.</summary>
		public TaskTimeModel() : base()
		{
			
			m_planStart = null;
			m_planEnd = null;
			m_planHours = null;
			m_actualStart = null;
			m_actualEnd = null;
			m_actualHours = null;
			m_varStart = null;
			m_varEnd = null;
			m_varHours = null;
			m_task = null;
		}
		
		/// <summary> Sets the task reference.
		/// 
		/// </summary>
		/// <param name="task">the data for this model.</param>
		public virtual void  setTask(com.tormelin.Task task, bool reset)
		{
			// With reset false the pending edits are kept for the new task. updateTaskTime clears
			// them with setTask(m_task, true) once they are written.
			m_task = task;
            if (reset)
            {
                m_planStart = null;
                m_planEnd = null;
                m_planHours = null;
                m_actualStart = null;
                m_actualEnd = null;
                m_actualHours = null;
                m_varStart = null;
                m_varEnd = null;
                m_varHours = null;
            }
		}
		
		/// <summary> Sets the task reference.
		/// 
		/// </summary>
		/// <param name="task">the data for this model.</param>
		public virtual void  setTask(com.tormelin.Task task)
		{
			setTask(task, true);
		}
		
		/// <summary> Returns the task in this model.
		/// 
		/// </summary>
		/// <returns> this model's task.
		/// </returns>
		public virtual com.tormelin.Task getTask()
		{
			return m_task;
		}
		
		/// <summary> Returns the planned start time.
		/// 
		/// </summary>
		/// <returns> planned start date.
		/// </returns>
		public virtual com.tormelin.util.DateTime getPlanStart()
		{
            // Pending value first, else the task's stored property. This requires m_task to be
            // set, because otherwise the fallback dereferences null.
            if (m_planStart != null) return m_planStart;
            return m_task.getDateTimeValue(findByName("StTaskEstimatedStart"));
		}

		
		/// <summary> Sets the planned start date.
		/// 
		/// </summary>
		/// <param name="date">the new planned start date.
		/// </param>
		public virtual void  setPlanStart(com.tormelin.util.DateTime date)
		{
			m_planStart = date;
		}
		
		/// <summary> Returns the plan end date.
		/// 
		/// </summary>
		/// <returns> the planned end date for this task.
		/// </returns>
		public virtual com.tormelin.util.DateTime getPlanEnd()
		{
            if (m_planEnd != null) return m_planEnd;
            return m_task.getDateTimeValue(findByName("StTaskEstimatedFinish"));
		}
		
		/// <summary> Sets the planned end date.
		/// 
		/// </summary>
		/// <param name="date">the new planned end date.
		/// </param>
		public virtual void  setPlanEnd(com.tormelin.util.DateTime date)
		{
			m_planEnd = date;
		}
		
		/// <summary> Returns the plan hours.
		/// 
		/// </summary>
		/// <returns> the planned hours for this task.
		/// </returns>
		public virtual java.lang.Double getPlanHours()
		{
			if (m_planHours != null)
				return m_planHours;
            // The task's double value is wrapped each time, so the returned object is never null
            // even when nothing is pending.
            return new java.lang.Double(m_task.getDoubleValue(findByName("StTaskEstimatedHours")));
		}
		
		/// <summary> Sets the planned hours.
		/// 
		/// </summary>
		/// <param name="hours">the new planned hours for this task.
		/// </param>
		public virtual void  setPlanHours(java.lang.Double hours)
		{
			m_planHours = hours;
		}
		
		/// <summary> Returns the actual start time.
		/// 
		/// </summary>
		/// <returns> actual start date.
		/// </returns>
		public virtual com.tormelin.util.DateTime getActualStart()
		{
            if (m_actualStart != null) return m_actualStart;
            return m_task.getDateTimeValue(findByName("StTaskActualStart"));
		}
		
		
		/// <summary> Sets the actual start date.
		/// 
		/// </summary>
		/// <param name="date">the new actual start date.
		/// </param>
		public virtual void  setActualStart(com.tormelin.util.DateTime date)
		{
			m_actualStart = date;
		}

		/// <summary> Returns the actual end date.
		/// 
		/// </summary>
		/// <returns> the actual end date for this task.
		/// </returns>
		public virtual com.tormelin.util.DateTime getActualEnd()
		{
            if (m_actualEnd != null) return m_actualEnd;
            return m_task.getDateTimeValue(findByName("StTaskActualFinish"));
		}
		
		/// <summary> Sets the actual end date.
		/// 
		/// </summary>
		/// <param name="date">the new actual end date.
		/// </param>
		public virtual void  setActualEnd(com.tormelin.util.DateTime date)
		{
			m_actualEnd = date;
		}
		
		/// <summary> Returns the actual hours.
		/// 
		/// </summary>
		/// <returns> the actual hours for this task.
		/// </returns>
		public virtual java.lang.Double getActualHours()
		{
			if (m_actualHours != null)
				return m_actualHours;
            return new java.lang.Double(m_task.getDoubleValue(findByName("StTaskActualHours")));
		}
		
		/// <summary> Sets the actual hours.
		/// 
		/// </summary>
		/// <param name="hours">the new actual hours for this task.
		/// </param>
		public virtual void  setActualHours(java.lang.Double hours)
		{
			m_actualHours = hours;
		}
		
		/// <summary> Returns the planned start variance.
		/// 
		/// </summary>
		/// <returns> Variance of the planned start date.
		/// </returns>
		public virtual java.lang.Integer getVarianceStart()
		{
			if (m_varStart != null)
				return m_varStart;
            return new java.lang.Integer(m_task.getIntegerValue(findByName("StTaskEstimatedStartVariance")));
		}
		
		/// <summary> Sets the variance.
		/// 
		/// </summary>
		/// <param name="value">the new value.
		/// </param>
		public virtual void  setVarianceStart(java.lang.Integer value)
		{
			m_varStart = value;
		}
		
		/// <summary> Returns the planned finish variance.
		/// 
		/// </summary>
		/// <returns> Variance of the planned end date.
		/// </returns>
		public virtual java.lang.Integer getVarianceEnd()
		{
			if (m_varEnd != null)
				return m_varEnd;
            return new java.lang.Integer(m_task.getIntegerValue(findByName("StTaskEstimatedFinishVariance")));
		}
		
		/// <summary> Sets the variance.
		/// 
		/// </summary>
		/// <param name="value">the new value.
		/// </param>
		public virtual void  setVarianceEnd(java.lang.Integer value)
		{
			m_varEnd = value;
		}
		
		/// <summary> Returns the planned hours variance.
		/// 
		/// </summary>
		/// <returns> Variance of the planned hours.
		/// </returns>
		public virtual java.lang.Double getVarianceHours()
		{
			if (m_varHours != null)
				return m_varHours;
            return new java.lang.Double(m_task.getDoubleValue(findByName("StTaskEstimatedHoursVariance")));
		}
		
		/// <summary> Sets the variance.
		/// 
		/// </summary>
		/// <param name="hours">the new value.
		/// </param>
		public virtual void  setVarianceHours(java.lang.Double hours)
		{
			m_varHours = hours;
		}
		
		/// <summary> Verifies the planned time fields.
		/// 
		/// </summary>
		/// <param name="handle">an error handler object for warning messages.
		/// </param>
		/// <returns> is it still valid to update the task.
		/// </returns>
		public virtual bool verifyPlanTime(ErrorHandler handle)
		{
			bool result = true;
			
			com.tormelin.util.DateTime start = getPlanStart();
			com.tormelin.util.DateTime end = getPlanEnd();
			
			// Compares pending-or-stored start against pending-or-stored end, so editing only one
			// of them is still checked against the other. A start equal to the end passes; only a
			// start strictly after the end fails.
			if (start.toJavaDate().after(end.toJavaDate()))
			{
				handle.handleMessage(null, Res.getString(ResIDs.PLANNED_FINISH_TIME_WARNING_MSG), null, 0, 0, 1);
				result = false;
			}
			
			return result;
		}
		
		/// <summary> Updates the values of the task.
		/// 
		/// </summary>
		/// <param name="doChange">whether to actually apply the change to the
		/// task's properties.
		/// </param>
		/// <returns> whether the properties were changed.
		/// </returns>
		public virtual bool updateTaskTime(bool doChange)
		{
            // Pending values left null are skipped, so only edited fields are written. The return
            // value says whether any field was pending, even when doChange is false, which lets
            // callers ask "is anything dirty" without writing.
            System.Object val;
			bool result = false;
			
			// The date order is checked before any value is set on the task, so a bad order
			// throws with the task unchanged.
			if (doChange)
			{
				com.tormelin.util.DateTime start = getPlanStart();
				com.tormelin.util.DateTime end = getPlanEnd();
				
				if (start.toJavaDate().after(end.toJavaDate()))
				{
					throw new BasicClientException(Res.getString(ResIDs.PLANNED_FINISH_TIME_WARNING_MSG));
				}
			}
			
			val = m_planStart;
			if (val != null)
			{
				if (doChange)
					m_task.setValue(findByName("StTaskEstimatedStart"), val);
				result = true;
			}
			
			val = m_planEnd;
			if (val != null)
			{
				if (doChange)
					m_task.setValue(findByName("StTaskEstimatedFinish"), val);
				result = true;
			}
			
			val = m_planHours;
			if (val != null)
			{
				if (doChange)
					m_task.setValue(findByName("StTaskEstimatedHours"), val);
				result = true;
			}
			
			val = m_actualStart;
			if (val != null)
			{
				if (doChange)
					m_task.setValue(findByName("StTaskActualStart"), val);
				result = true;
			}
			
			val = m_actualEnd;
			if (val != null)
			{
				if (doChange)
					m_task.setValue(findByName("StTaskActualFinish"), val);
				result = true;
			}
			
			val = m_actualHours;
			if (val != null)
			{
				if (doChange)
					m_task.setValue(findByName("StTaskActualHours"), val);
				result = true;
			}
			
			val = m_varStart;
			if (val != null)
			{
				if (doChange)
					m_task.setValue(findByName("StTaskEstimatedStartVariance"), val);
				result = true;
			}
			
			val = m_varEnd;
			if (val != null)
			{
				if (doChange)
					m_task.setValue(findByName("StTaskEstimatedFinishVariance"), val);
				result = true;
			}
			
			val = m_varHours;
			if (val != null)
			{
				if (doChange)
					m_task.setValue(findByName("StTaskEstimatedHoursVariance"), val);
				result = true;
			}
			
			// The pending fields are cleared once written, so the model is clean again.
			if (doChange)
				setTask(m_task, true);
			
			return result;
		}
		
		/// <summary>
		/// Properties are looked up by internal name on the task's type. A name the type lacks
		/// yields whatever find returns for a miss, which is then passed straight to the getters
		/// and setters.
		/// </summary>
		private com.tormelin.Property findByName(System.String name)
		{
			return m_task.getType().getProperties().find(name);
		}
		
		new public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		override public System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
