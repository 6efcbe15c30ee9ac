// Stand-in for the server SDK: com.tormelin.Task (+ Status, Origin, Type, Properties), WorkRecord
// and TaskDependency. A task is a tree item of the in-process server; its work records are records
// of kind "workrecord" stored when the task is updated; dependencies are records of kind
// "taskdependency" between task objects.
using System.Collections;
using com.tormelin.store;

namespace com.tormelin
{
	public partial class Task : TreeItem
	{
		public sealed partial class Status : EnumeratedValue, IEnumeratedValue
		{
			public static readonly Status PENDING = new Status(1, "Pending", false);
			public static readonly Status READY_TO_START = new Status(2, "Ready to Start", false);
			public static readonly Status IN_PROGRESS = new Status(3, "In Progress", false);
			public static readonly Status FINISHED = new Status(4, "Finished", true);
			public static readonly Status CLOSED = new Status(5, "Closed", true);
			public static readonly Status HOLD = new Status(6, "On Hold", false);

			internal static readonly Status[] ALL = new Status[] { PENDING, READY_TO_START, IN_PROGRESS, FINISHED, CLOSED, HOLD };

			private readonly bool m_closed;

			private Status(int code, string name, bool closed) : base(code, name)
			{
				m_closed = closed;
			}

			public override bool isClosedState()
			{
				return m_closed;
			}

			internal static Status fromCode(int code)
			{
				foreach (Status s in ALL)
					if (s.getCode() == code)
						return s;
				return PENDING;
			}
		}

		/// <summary>Where a task was made: in this server, or replicated from a project plan.</summary>
		public sealed partial class Origin : EnumeratedValue, IEnumeratedValue
		{
			public static readonly Origin TORMELIN = new Origin(0, "Server");
			public static readonly Origin MSPROJECT = new Origin(1, "Project Plan");

			private Origin(int code, string name) : base(code, name)
			{
			}
		}

		public new partial class Type : Item.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		/// <summary>The task properties the client reads directly.</summary>
		public partial class Properties : PropertyCollection
		{
			public readonly EnumeratedProperty STATUS;
			public readonly EnumeratedProperty CONSTRAINT;

			internal Properties(PropertyCollection all) : base(all)
			{
				STATUS = all.find("StTaskStatus") as EnumeratedProperty;
				CONSTRAINT = all.find("StTaskConstraintType") as EnumeratedProperty;
			}
		}

		/// <summary>Work records made on this task and not stored yet.</summary>
		private ArrayList m_newRecords;
		/// <summary>Stored work records removed from this task, deleted by update().</summary>
		private ArrayList m_removedRecords;

		internal Task(Server server, Record record) : base(server, record)
		{
		}

		internal Task(com.tormelin.Type type, Folder parent, View view) : base(type, parent, view)
		{
			ProcessSchema.applyDefaults(this);
		}

		/// <summary>A new sub-task of a task, in the parent's folder.</summary>
		public Task(Task parent) : this(parent.getType(), parent.getParentFolder(), parent.getView())
		{
			stage("StTaskParentID", parent.getObjectID());
		}

		internal override string parentProperty()
		{
			return "StTaskParentID";
		}

		internal override object computed(string name, out bool found)
		{
			switch (name)
			{
				case "WorkRecCount":
					found = true;
					return getWorkRecordCount();
				case "StTaskResourceCount":
					found = true;
					return EnumeratedProperty.codes(raw("StTaskResourceIDs")).Length;
				case "Is Replicated":
					found = true;
					return isReplicated();
			}
			return base.computed(name, out found);
		}

		public new virtual Task.Type getType()
		{
			return (Task.Type) base.getType();
		}

		public virtual Properties getProperties()
		{
			return new Properties(getType().getProperties());
		}

		public virtual int getNumber()
		{
			return intValue("StTaskNumber");
		}

		public virtual string getName()
		{
			return stringValue("StTaskName") ?? "";
		}

		public virtual Status getStatus()
		{
			return Status.fromCode(intValue("StTaskStatus"));
		}

		public virtual void setStatus(Status status)
		{
			stage("StTaskStatus", status.getCode());
		}

		public virtual Origin getOrigin()
		{
			return intValue("StTaskOrigin") == Origin.MSPROJECT.getCode() ? Origin.MSPROJECT : Origin.TORMELIN;
		}

		/// <summary>The task's constraint (how its dates may move).</summary>
		public virtual IEnumeratedValue getConstraint()
		{
			EnumeratedProperty p = getType().getProperties().find("StTaskConstraintType") as EnumeratedProperty;
			int code = intValue("StTaskConstraintType");
			EnumeratedValue v = p == null ? null : p.findValue(code);
			return (IEnumeratedValue) (v as IEnumeratedValue) ?? new Code(code);
		}

		private sealed class Code : IEnumeratedValue
		{
			private readonly int m_code;

			internal Code(int code)
			{
				m_code = code;
			}

			public int getID()
			{
				return m_code;
			}
		}

		public virtual User getResponsibility()
		{
			object id = raw("StTaskResponsibility");
			return id == null ? null : m_server.findUser(System.Convert.ToInt32(id));
		}

		/// <summary>The task's id in the project plan it was replicated from (its object id otherwise).</summary>
		public virtual int getUniqueID()
		{
			object v = raw("StTaskUniqueID");
			return v == null ? getObjectID() : System.Convert.ToInt32(v);
		}

		/// <summary>A task replicated from a project plan is kept by the plan, not moved here.</summary>
		public virtual bool isReplicated()
		{
			return getOrigin() == Origin.MSPROJECT;
		}

		/// <summary>True when change packages were made with this task as their process item.</summary>
		public virtual bool isProcessTask()
		{
			return !isNew() && resolveAsCrossViewProcessItem().Length > 0;
		}

		/// <summary>The change packages, in any view of the server, that name this task (its
		/// object) as their process item.</summary>
		public virtual ChangePackage[] resolveAsCrossViewProcessItem()
		{
			return ChangePackage.forProcessItem(m_server, getRootObjectID());
		}

		// ---- work records ----

		public virtual WorkRecord createWorkRecord(User performedBy)
		{
			WorkRecord record = new WorkRecord(this);
			record.setWorkPerformedBy(performedBy);
			if (m_newRecords == null)
				m_newRecords = new ArrayList();
			m_newRecords.Add(record);
			return record;
		}

		public virtual void removeWorkRecord(WorkRecord record)
		{
			if (m_newRecords != null && m_newRecords.Contains(record))
			{
				m_newRecords.Remove(record);
				return;
			}
			if (m_removedRecords == null)
				m_removedRecords = new ArrayList();
			if (!m_removedRecords.Contains(record))
				m_removedRecords.Add(record);
		}

		/// <summary>The stored work records (less those removed) and the new ones.</summary>
		public virtual WorkRecord[] getWorkRecords()
		{
			ArrayList list = new ArrayList();
			if (!isNew())
				foreach (Record r in repo().find(WorkRecord.KIND, "Task", getRootObjectID()))
				{
					WorkRecord w = (WorkRecord) m_server.wrap(r);
					if (m_removedRecords == null || !m_removedRecords.Contains(w))
						list.Add(w);
				}
			if (m_newRecords != null)
				list.AddRange(m_newRecords);
			return (WorkRecord[]) list.ToArray(typeof(WorkRecord));
		}

		public virtual int getWorkRecordCount()
		{
			return getWorkRecords().Length;
		}

		public override bool isDirty()
		{
			return base.isDirty() || (m_newRecords != null && m_newRecords.Count > 0) || (m_removedRecords != null && m_removedRecords.Count > 0);
		}

		// ---- dependencies ----

		public virtual TaskDependency[] getPredecessorLinks()
		{
			return dependencies("TaskID");
		}

		public virtual TaskDependency[] getSuccessorLinks()
		{
			return dependencies("PredecessorID");
		}

		private TaskDependency[] dependencies(string end)
		{
			ArrayList list = new ArrayList();
			if (!isNew())
				foreach (Record r in repo().find(TaskDependency.KIND, end, getObjectID()))
					list.Add(new TaskDependency(r));
			return (TaskDependency[]) list.ToArray(typeof(TaskDependency));
		}

		// ---- storing ----

		/// <summary>Stores the task (numbered when new) and then its new and removed work records.</summary>
		public override void update()
		{
			if (isNew())
				ProcessSchema.number(this, "StTaskNumber", "Task");
			if (m_pending == null && (m_newRecords != null || m_removedRecords != null) && !isNew())
				saveWorkRecords();
			else
			{
				base.update();
				saveWorkRecords();
			}
		}

		private void saveWorkRecords()
		{
			lock (Repository.sync)
			{
				if (m_newRecords != null)
					foreach (WorkRecord w in m_newRecords)
						w.store(getRootObjectID());
				if (m_removedRecords != null)
					foreach (WorkRecord w in m_removedRecords)
						if (w.m_record != null)
						{
							repo().remove(w.m_record);
							m_server.forget(w.m_record);
						}
				m_newRecords = null;
				m_removedRecords = null;
				m_server.changed("Task", "modified", getView().getID());
			}
		}

		internal override void discardPending()
		{
			base.discardPending();
			m_newRecords = null;
			m_removedRecords = null;
		}
	}

	/// <summary>Time a user spent on a task on a day, with the time they think is left.</summary>
	public partial class WorkRecord : TypedResource
	{
		internal const string KIND = "workrecord";

		public partial class Type : com.tormelin.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		internal WorkRecord(Server server, Record record) : base(server, record)
		{
		}

		/// <summary>A new record of a task (stored with the task).</summary>
		internal WorkRecord(Task task) : base(task.getServer(), null)
		{
			setDateWorkedOn(new util.Date());
			setTimeWorked(util.TimeSpan.fromHours(0));
			setEstimatedTimeRemaining(util.TimeSpan.fromHours(0));
		}

		internal override string typeName()
		{
			return "WorkRecord";
		}

		public virtual User getWorkPerformedBy()
		{
			object id = raw("StWorkPerformedBy");
			return id == null ? null : m_server.findUser(System.Convert.ToInt32(id));
		}

		public virtual void setWorkPerformedBy(User user)
		{
			stage("StWorkPerformedBy", user == null ? (object) null : user.getID());
		}

		public virtual util.Date getDateWorkedOn()
		{
			object v = raw("StWorkDate");
			return v is System.DateTime ? new util.Date((System.DateTime) v) : null;
		}

		public virtual void setDateWorkedOn(util.Date date)
		{
			stage("StWorkDate", date == null ? (object) null : date.m_value);
		}

		public virtual util.TimeSpan getTimeWorked()
		{
			object v = raw("StWorkTime");
			return util.TimeSpan.fromTicks(v == null ? 0 : System.Convert.ToInt64(v));
		}

		public virtual void setTimeWorked(util.TimeSpan time)
		{
			stage("StWorkTime", time == null ? 0L : time.getTicks());
		}

		public virtual util.TimeSpan getEstimatedTimeRemaining()
		{
			object v = raw("StWorkRemaining");
			return util.TimeSpan.fromTicks(v == null ? 0 : System.Convert.ToInt64(v));
		}

		public virtual void setEstimatedTimeRemaining(util.TimeSpan time)
		{
			stage("StWorkRemaining", time == null ? 0L : time.getTicks());
		}

		public virtual string getNotes()
		{
			return stringValue("StWorkComment") ?? "";
		}

		public virtual void setNotes(string notes)
		{
			stage("StWorkComment", notes);
		}

		/// <summary>Stores the record (new or changed) for the task object.</summary>
		internal void store(int taskObjectID)
		{
			if (m_record == null)
			{
				m_record = repo().create(KIND, null);
				m_record.set("Task", taskObjectID);
				m_record.set("CreatedTime", System.DateTime.UtcNow);
				m_record.set("CreatedUserID", m_server.userID());
				m_server.adopt(m_record, this);
			}
			commitPending(m_record);
		}

		/// <summary>Changes to a stored record are kept with the task's next update.</summary>
		public override void update()
		{
			if (m_record == null)
				throw new exceptions.SDKRuntimeException("A work record is stored with its task.");
			lock (Repository.sync)
			{
				commitPending(m_record);
				repo().save();
			}
		}
	}

	/// <summary>An order between two tasks: the task waits for its predecessor (plus a lag).</summary>
	public partial class TaskDependency
	{
		internal const string KIND = "taskdependency";

		private readonly Record m_record;

		internal TaskDependency(Record record)
		{
			m_record = record;
		}

		/// <summary>The object id of the dependent task.</summary>
		public virtual int getTaskID()
		{
			return m_record.num("TaskID");
		}

		/// <summary>The object id of the task it waits for.</summary>
		public virtual int getPredecessorID()
		{
			return m_record.num("PredecessorID");
		}

		/// <summary>The lag after the predecessor, in minutes.</summary>
		public virtual int getLagTime()
		{
			return m_record.num("LagTime");
		}
	}
}

namespace com.tormelin.util
{
	public partial class TimeSpan
	{
		public virtual double toHours()
		{
			return System.TimeSpan.FromTicks(m_ticks).TotalHours;
		}
	}
}
