/*
 * A Windows Forms user control that shows a task's work records in a table with their total and
 * lets the user add, edit or delete them through a modal OK/Cancel dialog. Records are loaded from
 * the task in descending ID order into an ObjectList handed to TaskWorkTableModel, which both the
 * table and the total read. Additions, removals and edits are tracked in two vectors and a flag,
 * so updateWorkRecords can report whether anything changed and, when asked, apply the removals to
 * the task. After each change, an optional workflow listener receives the new record count.
 */
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.model;
namespace com.elrevia.tormelin.gui
{
	using TormeLin = com.tormelin;
	using com.elrevia.tormelin.gui.util;

	public class TaskWorkControl : System.Windows.Forms.UserControl
	{
		private const string EMPTY = "";

		/// <summary>
		/// Task whose records are shown; set by the constructor and replaced by setNewItem.
		/// </summary>
		private TormeLin.Task m_task;
		private TormeLin.Server m_server;

		/// <summary>
		/// Backing list handed to the model; setNewItem builds a new one.
		/// </summary>
		private ObjectList m_workRecords = new ObjectList();
		
		private TaskWorkControl.WorkTable m_table;
		private TaskWorkTableModel m_model = new TaskWorkTableModel();

		/// <summary>
		/// Records added through the dialog since load or the last setNewItem; updateWorkRecords
		/// reads only its size.
		/// </summary>
		private java.util.Vector m_new = new java.util.Vector();
		/// <summary>
		/// Records deleted from the table; the task loses them only when updateWorkRecords(true)
		/// runs.
		/// </summary>
		private java.util.Vector m_remove = new java.util.Vector();

		private System.Windows.Forms.Button m_addButton;
		private System.Windows.Forms.Button m_editButton;
		private System.Windows.Forms.Button m_deleteButton;
		private System.Windows.Forms.GroupBox m_workBox;
		private TormeLinRichTextBox m_total;
		/// <summary>
		/// workEngine positions the group box's children, while engine positions the box and
		/// buttons inside this control.
		/// </summary>
		private FormLayoutEngine workEngine = new FormLayoutEngine();
		private FormLayoutEngine engine = new FormLayoutEngine();

		public TaskWorkControl(TormeLin.Task task)
		{
			this.m_task = task;
			// m_task must be set before this call, because InitializeComponent reads the server
			// and records from it and creates the controls that the constraints below refer to by
			// name.
			InitializeComponent();

			workEngine.SetEnabled(m_workBox, true);
			// The table fills the box below a 24-pixel top margin, the total and its label sit in
			// the bottom-right corner, and the table ends 6 pixels above the total.
			workEngine.setConstraints("m_table.left=form.left+6, m_table.top=form.top+24, m_table.right=form.right-6, m_total.right=form.right-6, m_total.bottom=form.bottom-6, totLabel.right=m_total.left-6, totLabel.bottom=form.bottom-6, m_table.bottom=m_total.top-6");
			com.elrevia.tormelin.gui.TabOrder.setTabOrder("m_table, totLabel, m_total", m_workBox);
			
			engine.SetEnabled(this, true);
			engine.setConstraints("m_workBox.left=form.left+6, m_workBox.top=form.top+6, m_workBox.right=form.right-6, m_deleteButton.right=form.right-6, m_deleteButton.bottom=form.bottom-6, m_editButton.right=m_deleteButton.left-6, m_editButton.bottom=form.bottom-6, m_addButton.right=m_editButton.left-6, m_addButton.bottom=form.bottom-6, m_workBox.bottom=m_addButton.top-12");
			com.elrevia.tormelin.gui.TabOrder.setTabOrder("m_workBox, m_addButton, m_editButton, m_deleteButton", this);

			// InitializeComponent leaves the total blank, so it is filled here once the model
			// holds the records.
			m_total.Text = m_model.totalWork();

			//Set button visibility correctly
			if(m_table.getSingleSelection() != null)
			{
				// The Delete button is created together with Edit, so checking Edit covers both.
				if (m_editButton != null)
				{
					m_editButton.Enabled = true;
					m_deleteButton.Enabled = true;
				} //end if
			}
			else
			{
				if (m_editButton != null)
				{
					m_editButton.Enabled = false;
					m_deleteButton.Enabled = false;
				} //end if
			} //end if-else
		}

		public virtual void InitializeComponent()
		{
			m_workBox = new System.Windows.Forms.GroupBox();
			this.m_workBox.SuspendLayout();
			this.SuspendLayout();

			this.m_server = this.m_task.getServer();

			TormeLin.WorkRecord[] wRecord = this.m_task.getWorkRecords();
			// Sort the work records by their ID
			java.util.Arrays.sort(wRecord, new TaskWorkControl.WorkRecordComparator());
			for(int i = 0; i < wRecord.Length; ++i)
				m_workRecords.add(wRecord[i]);
			m_model.setWorkRecords(m_workRecords);

			m_table = new TaskWorkControl.WorkTable(this);
			m_table.setModel(m_model);
			m_table.Location = new System.Drawing.Point(0, 0);
			m_table.Name = "m_table";
			m_table.Size = new System.Drawing.Size(150, 100);
		
			m_total = new TormeLinRichTextBox();
			m_total.set_ReadOnly(true, this);
			m_total.Text = "";
			m_total.Location = new System.Drawing.Point(0, 0);
			m_total.Name = "m_total";
			m_total.Size = new System.Drawing.Size(50, 20);

			System.Windows.Forms.Label totalLabel = new System.Windows.Forms.Label();
			ActionInfo info = com.elrevia.tormelin.gui.Res.getActionInfo(ResIDs.TASK_TOTAL_ACTUAL_WORK_LABEL_ACTION);
						
			totalLabel.Text = info.getText();
			totalLabel.Location = new System.Drawing.Point(0, 0);
			totalLabel.Name = "totLabel";
			totalLabel.Size = new System.Drawing.Size(80, 16);
			
			this.m_workBox.Controls.AddRange(new System.Windows.Forms.Control[] {this.m_table, totalLabel, m_total});
			
			this.m_workBox.Location = new System.Drawing.Point(40, 40);
			this.m_workBox.Name = "m_workBox";
			this.m_workBox.Size = new System.Drawing.Size(200, 75);
			this.m_workBox.Text = Res.getString(ResIDs.WORK_RECORDS_TITLE_BORDER);
			
			this.m_addButton = new System.Windows.Forms.Button();
			info = com.elrevia.tormelin.gui.Res.getActionInfo(ResIDs.TASK_WORK_ADD_BUTTON_ACTION);			
			m_addButton.Text = info.getText();
			m_addButton.Location = new System.Drawing.Point(0, 0);
			m_addButton.Name = "m_addButton";
			m_addButton.Size = new System.Drawing.Size(80, 16);
			m_addButton.Click += new System.EventHandler(add_Click);
			
			this.m_editButton = new System.Windows.Forms.Button();
			info = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.TASK_WORK_EDIT_BUTTON_ACTION);
			this.m_editButton.Text = info.getText();
			this.m_editButton.Location = new System.Drawing.Point(0, 0);
			this.m_editButton.Name = "m_editButton";
			this.m_editButton.Size = new System.Drawing.Size(80, 16);
			this.m_editButton.Click += new System.EventHandler(this.edit_Click);
			this.m_editButton.Enabled = false;
			
			this.m_deleteButton = new System.Windows.Forms.Button();
			info = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.TASK_WORK_DELETE_BUTTON_ACTION);
			this.m_deleteButton.Text = info.getText();
			this.m_deleteButton.Location = new System.Drawing.Point(0, 0);
			this.m_deleteButton.Name = "m_deleteButton";
			this.m_deleteButton.Size = new System.Drawing.Size(80, 16);
			this.m_deleteButton.Click += new System.EventHandler(this.remove_Click);
			this.m_deleteButton.Enabled = false;

			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.m_workBox, this.m_addButton, 
																		this.m_editButton, this.m_deleteButton});		
			//
			// TaskWorkControl
			//
			this.Name = "TaskWorkControl";
			this.m_workBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		#region Listeners

		public virtual void add_Click(System.Object sender, System.EventArgs ea)
		{
			addRecord();
		}
		

		public virtual void remove_Click(System.Object sender, System.EventArgs ea)
		{	
			removeRecord();
		}

		public virtual void edit_Click(System.Object sender, System.EventArgs ea)
		{
			editRecord();
		}

		#endregion

		#region Buttons

		/// <summary>
		/// The record is created on the task before the dialog opens, so on Cancel it must be
		/// removed from the task again.
		/// </summary>
		private void addRecord()
		{
			int ID = this.m_server.getSession().getUser().getID();
			TormeLin.WorkRecord wr = m_task.createWorkRecord(m_server.findUser(ID));

			// For the new date default, use the creation date
			wr.setDateWorkedOn( (new TormeLin.util.DateTime(new java.util.Date()).toDate() ));

			WorkRecordControl wrControl = new WorkRecordControl(m_task);
			wrControl.setWorkRecord(wr);
			// The dialog control gets every record currently in the model.
			wrControl.setAllRecords(m_model.getAllRecords(),true);
			OkCancelDialog workDialog = new OkCancelDialog(Res.getString(ResIDs.WORK_RECORD_DIALOG_TITLE));
			workDialog.addCenterControl(wrControl);
			workDialog.setInputValidator(new TaskWorkControl.AddRecordValidator(wrControl));
			// Dialog's owner is given as a parameter
			workDialog.ShowDialog(this);

			// On OK the filled-in record goes to row 0 and is queued in m_new; setting the model
			// again refreshes the table.
			if(workDialog.getIsOK())
			{
				TormeLin.WorkRecord newRecord = wrControl.updateWorkRecord();
				m_model.addWorkAt(newRecord, 0);
				m_new.addElement(newRecord);
				m_table.setModel(m_model);
				this.m_total.Text = m_model.totalWork();
				// The listener receives the "WorkRecCount" property with the row count after the
				// change, for example 4 after adding to three records.
				if (workflowListener != null && m_task != null)
					workflowListener.propertyChanged(m_task.getType().getProperties().find("WorkRecCount"), new java.lang.Integer(m_model.getRowCount()));
			}
			else
				m_task.removeWorkRecord(wr);

			workDialog.Dispose();
		}

		private void removeRecord()
		{
			ErrorHandlerImpl errorHandler = new ErrorHandlerImpl(this);
			ErrorHandlerOption[] options = new ErrorHandlerOption[] {ErrorHandlerOption.YES,ErrorHandlerOption.NO};
			// A Yes/No prompt; any answer other than Yes leaves everything unchanged.
			ErrorHandlerOption option = errorHandler.handleMessage(null,Res.getString(ResIDs.DELETE_WORK_RECORD_CONFIRM_MSG),options,1,1,1);
			
			if(option.Equals(ErrorHandlerOption.YES))
			{
				// Only the first selected row is deleted; a selection exists because Delete is
				// enabled only while one row is selected.
				TormeLin.WorkRecord wr = m_model.getWorkRecord(m_table.getSelectedRows()[0]);
				m_remove.addElement(wr);
				
				// The record leaves the model now, but the task keeps it until updateWorkRecords
				// applies m_remove.
				m_model.removeWork(wr);
				m_table.fireStructureChanged();
				this.m_total.Text = m_model.totalWork();

				// Process Custom Actions if any
				if (workflowListener != null && m_task != null)
					workflowListener.propertyChanged(m_task.getType().getProperties().find("WorkRecCount"), new java.lang.Integer(m_model.getRowCount()));
			}
		}

		public virtual void editRecord()
		{
			// Editing changes the selected record object itself, so nothing is queued; only
			// didEdit records that an edit happened.
			TormeLin.WorkRecord original = m_model.getWorkRecord(m_table.getSelectedRows()[0]);
			
			WorkRecordControl wrControl = new WorkRecordControl(m_task);
			wrControl.setWorkRecord(original);
			wrControl.setAllRecords(m_model.getAllRecords(),true);

			OkCancelDialog workDialog = new OkCancelDialog(Res.getString(ResIDs.WORK_RECORD_DIALOG_TITLE));
			workDialog.addCenterControl(wrControl);
			workDialog.setInputValidator(new TaskWorkControl.EditRecordValidator(wrControl));
			// Dialog's owner is given as a parameter
			workDialog.ShowDialog(this);

			if(workDialog.getIsOK())
			{
				wrControl.updateWorkRecord();
				m_table.fireStructureChanged();
				this.m_total.Text = m_model.totalWork();
				didEdit = true;

				// Process Custom Actions if any
				if (workflowListener != null && m_task != null)
					workflowListener.propertyChanged(m_task.getType().getProperties().find("WorkRecCount"), new java.lang.Integer(m_model.getRowCount()));
			}

			workDialog.Dispose();
		}

		/// <summary>
		/// Set by a confirmed edit and read by updateWorkRecords.
		/// </summary>
		private bool didEdit = false;

		#endregion
		
		#region Set up

		/** Set a new task using the current setNewItem call
		 * 
		 * @param task The new task to use
		 */
		public virtual void setNewItem(TormeLin.Task task)
		{
			// The table and model objects are kept; only the records, the change queues and the
			// server are replaced.
			this.m_task = task;

			m_workRecords = new ObjectList();

			m_new = new java.util.Vector();
			m_remove = new java.util.Vector();

			this.m_server = this.m_task.getServer();

			TormeLin.WorkRecord[] wRecord = this.m_task.getWorkRecords();
			// Sort the work records by their ID
			java.util.Arrays.sort(wRecord, new TaskWorkControl.NewItemWorkRecordComparator());
			// Records are in descending ID order here, as in InitializeComponent.
			for(int i = 0; i < wRecord.Length; ++i)
				m_workRecords.add(wRecord[i]);
			
			m_model.setWorkRecords(m_workRecords);
			m_table.fireStructureChanged();
			this.m_total.Text = m_model.totalWork();

			//Set button visibility correctly
			if(m_table.getSingleSelection() != null)
			{
				if (m_editButton != null)
				{
					m_editButton.Enabled = true;
					m_deleteButton.Enabled = true;
				} //end if
			}
			else
			{
				if (m_editButton != null)
				{
					m_editButton.Enabled = false;
					m_deleteButton.Enabled = false;
				} //end if
			} //end if-else

		}

		#endregion

		#region Information External to the UI
		/**
		 * return a date of the start of work on this issue
		 */
		public virtual TormeLin.util.DateTime getStartOfWork()
		{
			// Start of work is the model's earliest work date.
			return m_model.earliestWork().toDateTime();
		}		

		/**
		 * return a Double of the total hours worked
		 */
		public virtual java.lang.Double getTotalHoursWorked()
		{
			return m_model.totalHoursWorked();
		}

		/// <summary>
		/// Only Add is toggled here; Edit and Delete follow the table selection.
		/// </summary>
		public virtual void enableAdd(bool enable)
		{
			m_addButton.Enabled = enable;
		}

		/** Do a commit on the work records if there are any
		 * Return true or false depending on if a work record
		 * was changed 
		 * 
		 * @return True if the work records were updated and
		 *			false if they were unchanged
		 */
		public virtual bool updateWorkRecords(bool doChange)
		{

			// If there wasn't any new records added/removed,
			// and we didn't do an edit then just leave
			//
			// else process the records
			if(m_new.size() == 0 && m_remove.size() == 0)
			{
				// With nothing added or removed, the result depends only on edits: after an edit
				// it is true, otherwise false.
				if(didEdit)
					return true;
				return false;
			}
			
			// With doChange false, a change is reported but the task is left untouched.
			if(!doChange)
				return true;

			// Only removals are applied here; added records already exist on the task since
			// createWorkRecord.
			for (int i=0; i<m_remove.size(); i++)
			{
				TormeLin.WorkRecord wr = (TormeLin.WorkRecord)m_remove.elementAt(i);
				m_task.removeWorkRecord(wr);
			}

			return true;
		}

		/** Set the workflow listener that is notified
		 * when the work records change
		 * 
		 * @param action The listener to notify
		 */
		public virtual void addWorkflowListener(ItemModelListener action)
		{
			workflowListener  = action;
		}

		/// <summary>
		/// Holds a single listener; addWorkflowListener replaces any earlier one.
		/// </summary>
		private ItemModelListener workflowListener = null;
		#endregion

		/// <summary>
		/// The table keeps its owner so that endSelection can switch the owner's Edit and Delete
		/// buttons.
		/// </summary>
		private class WorkTable : com.elrevia.tormelin.gui.Table
		{
			private TaskWorkControl m_owner;
			public WorkTable(TaskWorkControl owner)
			{
				this.m_owner = owner;
			}
			/**
			 * startSelection
			 */
			public override void startSelection()
			{
			}
			/**
			 * gatherSelection
			 */
			public override void gatherSelection(System.Object o)
			{
			}
			/**
			 * endSelection
			 */
			public override void endSelection()
			{
				//Set button visibility correctly
				if(this.getSingleSelection()!=null)
				{
					// Enabled only when exactly one row is selected, since getSingleSelection is
					// used.
					if(this.m_owner.m_editButton!=null)
					{
						this.m_owner.m_editButton.Enabled=true;
						this.m_owner.m_deleteButton.Enabled=true;
					}
				}
				else
				{
					if(this.m_owner.m_editButton!=null)
					{
						this.m_owner.m_editButton.Enabled=false;
						this.m_owner.m_deleteButton.Enabled=false;
					}
				}
			}
		}

		/// <summary>
		/// Sorts in descending ID order: for IDs 3 and 7, compare(3, 7) returns 7 - 3 = 4, so 7
		/// comes first. Nulls and objects other than work records compare as equal.
		/// </summary>
		public class WorkRecordComparator : java.util.Comparator
		{
			public virtual int compare(System.Object arg0, System.Object arg1)
			{
				if((arg0 != null) && (arg1 != null) && (arg0 is TormeLin.WorkRecord) && (arg1 is TormeLin.WorkRecord))
				{
					TormeLin.WorkRecord wr1 = (TormeLin.WorkRecord)arg0;
					TormeLin.WorkRecord wr2 = (TormeLin.WorkRecord)arg1;
					return wr2.getID() - wr1.getID();
				}
				return 0;
			}
		}

		/// <summary>
		/// The dialog's input validator; isValidInput defers to the record control's own
		/// validation.
		/// </summary>
		public class AddRecordValidator : com.elrevia.tormelin.gui.model.InputValidator
		{
			public readonly WorkRecordControl recordControl;
			public virtual bool isValidInput()
			{
				return this.recordControl.validateWorkRecord();
			}
			public AddRecordValidator(WorkRecordControl control)
			{
				this.recordControl = control;
			}
		}

		/// <summary>
		/// Works the same way as AddRecordValidator, but is used by editRecord.
		/// </summary>
		public class EditRecordValidator : com.elrevia.tormelin.gui.model.InputValidator
		{
			public readonly WorkRecordControl recordControl;
			public virtual bool isValidInput()
			{
				return this.recordControl.validateWorkRecord();
			}
			public EditRecordValidator(WorkRecordControl control)
			{
				this.recordControl = control;
			}
		}

		/// <summary>
		/// Gives the same descending ID order as WorkRecordComparator and is used by setNewItem.
		/// </summary>
		public class NewItemWorkRecordComparator : java.util.Comparator
		{
			public virtual int compare(System.Object arg0, System.Object arg1)
			{
				if((arg0 != null) && (arg1 != null) && (arg0 is TormeLin.WorkRecord) && (arg1 is TormeLin.WorkRecord))
				{
					TormeLin.WorkRecord wr1 = (TormeLin.WorkRecord)arg0;
					TormeLin.WorkRecord wr2 = (TormeLin.WorkRecord)arg1;
					return wr2.getID() - wr1.getID();
				}
				return 0;
			}
		}
	}
}
