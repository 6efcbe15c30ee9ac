/*
 * Shows a task's dependencies as a six-column table. Each row object is one dependency from the
 * vector given to setData, and each column object turns a row into display text. Every column's
 * getDisplayValue calls back into the owning model's getDepTask. That method resolves the
 * dependency to the task at its other end by searching the tasks of the same type in the current
 * task's parent folder. The m_isPre flag chooses which end to resolve, and setData must supply a
 * task before any cell is drawn, because the lookup starts from that task's folder.
 */
using System;

namespace com.elrevia.tormelin.gui.model
{
	
	using IEnumeratedValue = com.tormelin.IEnumeratedValue;
	using Task = com.tormelin.Task;
	using TaskDependency = com.tormelin.TaskDependency;
	using IconInfo = com.elrevia.tormelin.gui.view.IconInfo;
	using DateTime = com.tormelin.util.DateTime;

	public class TaskDependencyTableModel : com.elrevia.tormelin.gui.model.ITableModel
	{
		/// <summary> An empty cell value. Allows for easier integration into javax.swing.</summary>
		private const string EMPTY = "";
		
		/// <summary> The dependency data for a task.</summary>
		private java.util.Vector m_data;
		
		/// <summary> The table display columns.</summary>
		private com.elrevia.tormelin.gui.model.ITableColumn[] m_cols;
		
		/// <summary> Returns the predecessor table if true, otherwise
		/// the successor table.
		/// 
		/// </summary>
		/// <seealso cref="#setIsPre">
		/// </seealso>
		private bool m_isPre;
		
		/// <summary> The task that this data is for.</summary>
		private com.tormelin.Task m_task;
		
		/// <summary> Creates a new TaskDependencyTableModel</summary>
		public TaskDependencyTableModel() : base()
		{
			
			// Starts with an empty vector, so getRowCount gives 0 and no cell is requested until
			// setData supplies the task the lookups need.
			m_data = new java.util.Vector();
			m_cols = null;
			// Predecessor mode is the default until setIsPre(false) is called.
			m_isPre = true;
			m_task = null;
			// The column objects are built once here and each keeps a reference back to this model
			// for its lookups.
			setupColumns();
		}
		
		/// <summary> Sets the data for this table object.</summary>
		public virtual void  setData(com.tormelin.Task task, java.util.Vector data)
		{
			// The task and its dependency vector are replaced together. The vector is held by
			// reference, not copied, and a null vector is treated by getRowCount as an empty
			// table.
			m_task = task;
			m_data = data;
		}
		
		/*------------------------------------------------------------------
		* Begin implementation of TableModel
		* ------------------------------------------------------------------
		*/
		/// <summary> getColumnCount
		/// 
		/// </summary>
		/// <returns> The number of columns.
		/// </returns>
		public virtual int getColumnCount()
		{
			// Fixed at 6 to match the array built in setupColumns. Change both together, or
			// getTableColumn will index past the end or leave columns out.
			return 6;
		}
		
		/// <summary> Returns the number of rows.</summary>
		public virtual int getRowCount()
		{
			// Guards against setData having been given a null vector.
			if (m_data == null)
				return 0;
			return m_data.size();
		}
		
		/// <summary> Returns an object that represents a row object.</summary>
		public virtual System.Object getRowObject(int row)
        {
			
			// row must be in 0..getRowCount()-1. The element is returned uncast, and each column
			// checks for TaskDependency itself.
			return m_data.elementAt(row);
		}
		
		/// <summary> Returns the table column for the given column.</summary>
		public virtual com.elrevia.tormelin.gui.model.ITableColumn getTableColumn(int col)
		{
			// col must be 0..5, and the order is the display order fixed in setupColumns.
			return m_cols[col];
		}
		
		/// <summary> Sets up the column headers.</summary>
		private void  setupColumns()
		{
			int size = 6;
			m_cols = new com.elrevia.tormelin.gui.model.ITableColumn[size];
			
			// The array position is the column index that getTableColumn returns, so reordering
			// these lines reorders the table's columns.
			m_cols[0] = new TaskIdColumn(this);
			m_cols[1] = new StatusColumn(this);
			m_cols[2] = new NameColumn(this);
			m_cols[3] = new ConstraintColumn(this);
			m_cols[4] = new LagTimeColumn(this);
			m_cols[5] = new UniqueIdColumn(this);
		}
		
		/// <summary> Sets the dependency type for this table.  Can either be predecessor,
		/// or successor.
		/// 
		/// </summary>
		/// <param name="isPre">whether the table should show predecessors
		/// or successors.
		/// </param>
		public virtual void  setIsPre(bool isPre)
		{
			// Only changes which end of each dependency getDepTask resolves. The vector from
			// setData is read the same way in either mode.
			m_isPre = isPre;
		}
		
		/// <summary> Answers whether this table currently provides predecessor data.
		/// 
		/// </summary>
		/// <returns> whether this is a predecessor.
		/// </returns>
		public virtual bool getIsPre()
		{
			return m_isPre;
		}
		
		/// <summary> Returns the Task that this row points to.</summary>
		private com.tormelin.Task getDepTask(com.tormelin.TaskDependency dep)
		{
			// Collects every item of the current task's type from its parent folder. This runs
			// once per cell, so each cell costs a full scan of that folder.
			com.tormelin.Item[] list = (com.tormelin.Item[]) m_task.getParentFolder().getItems(m_task.getType()).toArray(new com.tormelin.Item[0]);
			
			int taskId = 0;
			// Example: a dependency with predecessor ID 7 and task ID 12 resolves to the task
			// whose object ID is 7 in predecessor mode, and to object ID 12 otherwise.
			if (m_isPre == true)
				taskId = dep.getPredecessorID();
			else
				taskId = dep.getTaskID();
			
			com.tormelin.Task task = null;
			// Linear scan where the first match wins. If no task in the folder has the ID, null
			// comes back and every column shows an empty cell for that row.
			for (int i = 0; i < list.Length; i++)
			{
				// The cast relies on every item fetched for the task's type being a Task.
				com.tormelin.Task t = (com.tormelin.Task) list[i];
				if (t.getObjectID() == taskId)
				{
					task = t;
					break;
				}
			}
			
			return task;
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
		
		
		[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableColumn;")]
		[com.ms.vjsharp.cor.JavaFlags(32)]
		[com.ms.vjsharp.cor.InnerAttribute()]
		public class TaskIdColumn : com.elrevia.tormelin.gui.model.ITableColumn
		{
			
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			[com.ms.vjsharp.cor.JavaFlags(32770)]
			private TaskDependencyTableModel m_model;
			public virtual string getColumnDisplayName()
			{
				// The header text comes from the resource table, so it follows the UI's language.
				return Res.getString(ResIDs.TASK_ID_COLUMN_NAME);
			}
			
			public virtual string getDisplayValue(object src)
			{
				// Anything that is not a TaskDependency, including null, gives an empty cell
				// instead of an exception.
				if (!(((System.Object) src) is com.tormelin.TaskDependency))
					return "";
				// Resolves the other end of the dependency according to the model's current
				// predecessor or successor mode.
				com.tormelin.Task task = m_model.getDepTask((com.tormelin.TaskDependency) src);
				if (task == null)
					return "";
				
				// Shows the task's number, not the object ID that getDepTask matched on.
				return java.lang.Integer.toString(task.getNumber());
			}
			
			public virtual HAlign getHorizontalAlignment()
			{
				// All six columns align to the leading edge, with no icon and no bold text.
				return HAlign.LEADING;
			}
			
			public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(object o)
			{
				return null;
			}
			
			public virtual bool isBold(object o)
			{
				return false;
			}
			
			/// <summary>
			/// Each column is bound to one model instance and reads that model's mode and task on
			/// every call.
			/// </summary>
			public TaskIdColumn(TaskDependencyTableModel model)
			{
				m_model = model;
				if (model == null)
					com.ms.vjsharp.lang.ObjectImpl.getClass((object) model);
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
		
		
		[com.ms.vjsharp.cor.JavaFlags(32)]
		[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableColumn;")]
		[com.ms.vjsharp.cor.InnerAttribute()]
		public class StatusColumn : com.elrevia.tormelin.gui.model.ITableColumn
		{
			
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			[com.ms.vjsharp.cor.JavaFlags(32770)]
			private TaskDependencyTableModel m_model;
			public virtual string getColumnDisplayName()
			{
				return Res.getString(ResIDs.CURRENT_STATUS_COLUMN_NAME);
			}
			
			public virtual string getDisplayValue(object src)
			{
				if (!(((System.Object) src) is com.tormelin.TaskDependency))
					return "";
				// An unresolved task leaves the cell blank before getStatus is reached.
				com.tormelin.Task task = m_model.getDepTask((com.tormelin.TaskDependency) src);
				if (task == null)
					return "";
				
				com.tormelin.IEnumeratedValue stat = task.getStatus();
				// The status value's ID is mapped back through the task's own STATUS property to
				// get its display name, instead of printing the raw ID.
				return task.getProperties().STATUS.getEnumDisplayName(stat.getID());
			}
			
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			
			public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(object o)
			{
				return null;
			}
			
			public virtual bool isBold(object o)
			{
				return false;
			}
			
			public StatusColumn(TaskDependencyTableModel model)
			{
				m_model = model;
				if (model == null)
					com.ms.vjsharp.lang.ObjectImpl.getClass((object) model);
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
		
		
		[com.ms.vjsharp.cor.JavaFlags(32)]
		[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableColumn;")]
		[com.ms.vjsharp.cor.InnerAttribute()]
		public class NameColumn : com.elrevia.tormelin.gui.model.ITableColumn
		{
			
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			[com.ms.vjsharp.cor.JavaFlags(32770)]
			private TaskDependencyTableModel m_model;
			public virtual string getColumnDisplayName()
			{
				// The header is the generic name column, but the value shown is the name of the
				// dependent task, not of m_task.
				return Res.getString(ResIDs.NAME_COLUMN_NAME);
			}
			
			public virtual string getDisplayValue(object src)
			{
				if (!(((System.Object) src) is com.tormelin.TaskDependency))
					return "";
				com.tormelin.Task task = m_model.getDepTask((com.tormelin.TaskDependency) src);
				if (task == null)
					return "";
				
				// The name comes from the resolved task, so switching predecessor mode changes
				// which name appears for the same row.
				return task.getName();
			}
			
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			
			public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(object o)
			{
				return null;
			}
			
			public virtual bool isBold(object o)
			{
				return false;
			}
			
			public NameColumn(TaskDependencyTableModel model)
			{
				m_model = model;
				if (model == null)
					com.ms.vjsharp.lang.ObjectImpl.getClass((object) model);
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
		
		
		[com.ms.vjsharp.cor.JavaFlags(32)]
		[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableColumn;")]
		[com.ms.vjsharp.cor.InnerAttribute()]
		public class ConstraintColumn : com.elrevia.tormelin.gui.model.ITableColumn
		{
			
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			[com.ms.vjsharp.cor.JavaFlags(32770)]
			private TaskDependencyTableModel m_model;
			public virtual string getColumnDisplayName()
			{
				return Res.getString(ResIDs.CONSTRAINT_TYPE_COLUMN_NAME);
			}
			
			public virtual string getDisplayValue(object src)
			{
				if (!(((System.Object) src) is com.tormelin.TaskDependency))
					return "";
				com.tormelin.Task task = m_model.getDepTask((com.tormelin.TaskDependency) src);
				if (task == null)
					return "";
				
				com.tormelin.IEnumeratedValue stat = task.getConstraint();
				// Works like the status column. The constraint ID is mapped through the task's
				// CONSTRAINT property to its display name.
				return task.getProperties().CONSTRAINT.getEnumDisplayName(stat.getID());
			}
			
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			
			public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(object o)
			{
				return null;
			}
			
			public virtual bool isBold(object o)
			{
				return false;
			}
			
			public ConstraintColumn(TaskDependencyTableModel model)
			{
				m_model = model;
				if (model == null)
					com.ms.vjsharp.lang.ObjectImpl.getClass((object) model);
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
		
		
		[com.ms.vjsharp.cor.JavaFlags(32)]
		[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableColumn;")]
		[com.ms.vjsharp.cor.InnerAttribute()]
		public class LagTimeColumn : com.elrevia.tormelin.gui.model.ITableColumn
		{
			
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			[com.ms.vjsharp.cor.JavaFlags(32770)]
			private TaskDependencyTableModel m_model;
			public virtual string getColumnDisplayName()
			{
				return Res.getString(ResIDs.LAG_TIME_COLUMN_NAME);
			}
			
			public virtual string getDisplayValue(object src)
			{
				if (!(((System.Object) src) is com.tormelin.TaskDependency))
					return "";
				// The resolved task is used only to blank the cell when the other end is missing.
				// The lag value itself is read from the dependency.
				com.tormelin.Task task = m_model.getDepTask((com.tormelin.TaskDependency) src);
				if (task == null)
					return "";
				
				// The lag is printed as a plain integer; for example, a lag of 3 shows as "3",
				// with no unit or formatting added.
				return java.lang.Integer.toString(((com.tormelin.TaskDependency) src).getLagTime());
			}
			
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			
			public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(object o)
			{
				return null;
			}
			
			public virtual bool isBold(object o)
			{
				return false;
			}
			
			public LagTimeColumn(TaskDependencyTableModel model)
			{
				m_model = model;
				if (model == null)
					com.ms.vjsharp.lang.ObjectImpl.getClass((object) model);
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
		
		
		[com.ms.vjsharp.cor.JavaFlags(32)]
		[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableColumn;")]
		[com.ms.vjsharp.cor.InnerAttribute()]
		public class UniqueIdColumn : com.elrevia.tormelin.gui.model.ITableColumn
		{
			
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			[com.ms.vjsharp.cor.JavaFlags(32770)]
			private TaskDependencyTableModel m_model;
			public virtual string getColumnDisplayName()
			{
				// The header comes from the project unique ID resource entry.
				return Res.getString(ResIDs.PROJECT_UNIQUE_ID_COLUMN_NAME);
			}
			
			public virtual string getDisplayValue(object src)
			{
				if (!(((System.Object) src) is com.tormelin.TaskDependency))
					return "";
				com.tormelin.Task task = m_model.getDepTask((com.tormelin.TaskDependency) src);
				if (task == null)
					return "";
				
				// Shows the task's unique ID, which is separate from both the number in the first
				// column and the object ID used for the lookup.
				return java.lang.Integer.toString(task.getUniqueID());
			}
			
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			
			public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(object o)
			{
				return null;
			}
			
			public virtual bool isBold(object o)
			{
				return false;
			}
			
			public UniqueIdColumn(TaskDependencyTableModel model)
			{
				m_model = model;
				if (model == null)
					com.ms.vjsharp.lang.ObjectImpl.getClass((object) model);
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
}
