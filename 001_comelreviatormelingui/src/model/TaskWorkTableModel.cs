using System;
using com.tormelin;
using com.tormelin.util;
using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui.model
{
	/// <summary> A table model that wraps a collection of WorkRecord. Known columns are:
	/// user, date, hours, task hours, comment
	/// </summary>
	public class TaskWorkTableModel : ITableModel
	{
		/// <summary> Set the current collection of work-items</summary>
		virtual public void setWorkRecords(ObjectList work)
		{
			// Keeps the caller's list itself, so later addWork/removeWork calls change that list
			// too. Passing null is allowed here, and getRowCount then reports 0.
			m_work = work;
		}
		/// <summary> Return the wrapped collection of work items as an array.</summary>
		virtual public WorkRecord[] getAllRecords()
		{
			// The array is sized from the current count so toArray fills it exactly. An empty list
			// gives an empty array.
			WorkRecord[] records = new WorkRecord[m_work.size()];
			m_work.toArray(records);

			return records;
		}
		/// <summary> Return the workItem located at the given row.</summary>
		virtual public WorkRecord getWorkRecord(int spot)
		{
			return (WorkRecord)m_work.get(spot);
		}
		/// <summary> Add the workRecord to this model, at the given location.</summary>
		virtual public void addWorkAt(WorkRecord rec, int index)
		{
			// The row order in the table follows list order, so index is also the row the record
			// will appear on.
			m_work.insert(rec, index);
		}
		/// <summary> Add a WorkRecord.</summary>
		virtual public void addWork(WorkRecord rec)
		{
			m_work.add(rec);
		}
		/// <summary> Remove a WorkRecord.</summary>
		virtual public void removeWork(WorkRecord rec)
		{
			m_work.remove(rec);
		}
		/// <summary>Return the total work.</summary>
		virtual public System.String totalWork()
		{
			// Sums every record's time in hours. For example, 1.5 and 2.25 give "3.75", and an
			// empty list gives "0.0". Java's Double.toString always shows a decimal part, so a
			// whole total prints as "3.0".
			double total = 0.0;
			for (int i = 0; i < m_work.size(); i++)
			{
				WorkRecord item = (WorkRecord)m_work.get(i);
				total += item.getTimeWorked().toHours();
			}
			return java.lang.Double.toString(total);
		}
		/// <summary>Return the total hours worked.</summary>
		virtual public java.lang.Double totalHoursWorked()
		{
			// This is the same sum as totalWork, boxed as a java.lang.Double instead of formatted
			// as text.
			double total = 0.0;
			for (int i = 0; i < m_work.size(); i++)
			{
				WorkRecord item = (WorkRecord)m_work.get(i);
				total += item.getTimeWorked().toHours();
			}
			return new java.lang.Double(total);
		}
		/// <summary>Return the earliest date.</summary>
		virtual public Date earliestWork()
		{
			// An empty list returns the date for DateTime 0 rather than null, so callers always
			// get a Date.
			if (m_work.size() == 0) return new com.tormelin.util.DateTime(0d).toDate();
			
			// Seeds with the first record and scans the rest. isBefore is strict, so on ties the
			// earlier row's date is kept.
			Date date = ((WorkRecord)m_work.get(0)).getDateWorkedOn();

			for (int i = 1; i < m_work.size(); i++)
			{
				WorkRecord item = (WorkRecord)m_work.get(i);
				Date d = item.getDateWorkedOn();
				if (d.isBefore(date)) date = d;
			}
			return date;
		}
		/// <summary>
		/// A getter method to get a handle on the Columns in this tablemodel.  Each TableModel should know how many columns it
		/// has.
		/// </summary>
		/// <returns>the number of columns in this table</returns>
		virtual public int getColumnCount()
		{
			// This must equal the length of m_cols built in setupColumns, or getTableColumn will
			// fail for the last columns.
			return 5;
		}
		/// <summary>
		/// A getter method to get a handle on the rows in this tablemodel.
		/// </summary>
		/// <returns>the number of rows in this table
		/// </returns>
		virtual public int getRowCount()
		{
			// setWorkRecords can store null, so only this method guards against it.
			if (m_work == null)
				return 0;
			return m_work.size();
		}
		/// <summary>
		/// Get the workrecord located in the view on row 'row'
		/// </summary>
		/// <param name="row">the row of the workrecord of interest in the table
		/// </param>
		public virtual System.Object getRowObject(int row)
		{
			return m_work.get(row);
		}
		
		public virtual ITableColumn getTableColumn(int col)
		{
			// col is the index into the order set in setupColumns: 0 user, 1 date, 2 hours, 3
			// remaining hours, 4 comment. An index outside 0..4 throws.
			return m_cols[col];
		}
		class UserColumn : ITableColumn
		{
			public virtual string getColumnDisplayName()
			{
				return Res.getString(ResIDs.USER_COLUMN_NAME);
			}
			
			public virtual string getDisplayValue(object src)
			{
				// Shows blank unless the model's m_server is set, as well as for non-WorkRecord
				// rows.
				if (!(src is WorkRecord) || outerInstance.m_server == null)
					return "";
				WorkRecord w = (WorkRecord)src;
				return w.getWorkPerformedBy().getName();
			}
			
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			
			public virtual IconInfo getIcon(System.Object o)
			{
				return null;
			}
			
			public virtual bool isBold(System.Object o)
			{
				return false;
			}

			private TaskWorkTableModel outerInstance;

			public UserColumn(TaskWorkTableModel outerInstance)
			{
				this.outerInstance = outerInstance;
			}

		}
		class DateColumn : ITableColumn
		{
			public virtual string getColumnDisplayName()
			{
				return Res.getString(ResIDs.DATE_COLUMN_NAME);
			}
			
			public virtual string getDisplayValue(System.Object src)
			{
				if (!(src is WorkRecord))
					return "";
				WorkRecord w = (WorkRecord)src;
				return SDKDisplayNames.getShortDateDisplay(w.getDateWorkedOn());
			}
			
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			
			public virtual IconInfo getIcon(System.Object o)
			{
				return null;
			}
			
			public virtual bool isBold(System.Object o)
			{
				return false;
			}

			private TaskWorkTableModel outerInstance;

			public DateColumn(TaskWorkTableModel outerInstance)
			{
				this.outerInstance = outerInstance;
			}
		}
		class HoursColumn : ITableColumn
		{
			public virtual string getColumnDisplayName()
			{
				return Res.getString(ResIDs.HOURS_COLUMN_NAME);
			}
			
			public virtual string getDisplayValue(System.Object src)
			{
				if (!(src is WorkRecord))
					return "";
				WorkRecord w = (WorkRecord)src;
				// Hours are formatted with Java's Double.toString, so 2.5 shows "2.5" and 2 shows
				// "2.0".
				return java.lang.Double.toString(w.getTimeWorked().toHours());
			}
			
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			
			public virtual IconInfo getIcon(System.Object o)
			{
				return null;
			}
			
			public virtual bool isBold(System.Object o)
			{
				return false;
			}

			private TaskWorkTableModel model;
			public HoursColumn(TaskWorkTableModel outerTWT)
			{
				this.model = outerTWT;
			}
		}
		class RemainingHoursColumn : ITableColumn
		{
			public virtual string getColumnDisplayName()
			{
				return Res.getString(ResIDs.REMAINING_HOURS_COLUMN_NAME);
			}
			
			public virtual string getDisplayValue(System.Object src)
			{
				if (!(src is WorkRecord))
					return "";
				WorkRecord w = (WorkRecord)src;
				// This column shows the record's estimated time remaining, not the time worked.
				return java.lang.Double.toString(w.getEstimatedTimeRemaining().toHours());
			}
			
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			
			public virtual IconInfo getIcon(System.Object o)
			{
				return null;
			}
			
			public virtual bool isBold(System.Object o)
			{
				return false;
			}

			private TaskWorkTableModel outerInstance;

			public RemainingHoursColumn(TaskWorkTableModel outerInstance)
			{
				this.outerInstance = outerInstance;
			}
		}
		class CommentColumn : ITableColumn
		{
			public virtual string getColumnDisplayName()
			{
				return Res.getString(ResIDs.COMMENT_COLUMN_NAME);
			}
			
			public virtual string getDisplayValue(System.Object src)
			{
				if (!(src is WorkRecord))
					return "";
				WorkRecord w = (WorkRecord)src;
				// Notes are cut down to 500 characters by shorten before display.
				return SDKDisplayNames.shorten(w.getNotes(), 500);
			}
			
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			
			public virtual IconInfo getIcon(System.Object o)
			{
				return null;
			}
			
			public virtual bool isBold(System.Object o)
			{
				return false;
			}

			private TaskWorkTableModel outerInstance;

			public CommentColumn(TaskWorkTableModel outerInstance)
			{
				this.outerInstance = outerInstance;
			}
		}
		
		private void  setupColumns()
		{
			// Array position is the column position. The size here and getColumnCount must stay in
			// step.
			m_cols = new ITableColumn[5];
			m_cols[0] = new UserColumn(this);
			m_cols[1] = new DateColumn(this);
			m_cols[2] = new HoursColumn(this);
			m_cols[3] = new RemainingHoursColumn(this);
			m_cols[4] = new CommentColumn(this);
		}
		
		private const System.String EMPTY = "";
		private ObjectList m_work;
		private Server m_server;
		private ITableColumn[] m_cols;
		
		public TaskWorkTableModel()
		{
			m_work = new ObjectList();
			m_server = null;
			m_cols = null;
			// Columns are built last, after the fields are set, and each keeps a reference to this
			// model.
			setupColumns();
		}
	}
}
