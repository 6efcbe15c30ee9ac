/*
 * Holds a list of labels for a table, filters it by label kind and frozen state, and sorts it by
 * one column. setLabels drops deleted or negative-ID labels into m_labels and records the first
 * kept label's server. resetAndSort then builds m_sortedLabels from m_labels using the include
 * flags, the sort column and the direction, and every setter that changes a flag or the sort calls
 * it again. Row queries read m_sortedLabels, and the nested column classes render cells from a row
 * label in the order createColumns sets. Sorting uses either a string view of the sorted column or
 * a time comparator.
 */
using System;
using com.elrevia.tormelin.gui.view;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model
{
	
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableModel;")]
	public class LabelTableModel
		: com.elrevia.tormelin.gui.model.ITableModel
	{
		
		/// <summary>
		/// Returned by every column's getDisplayValue when the row object is null or not a label,
		/// and by CreatedByColumn when no server is recorded or the creator lookup fails.
		/// </summary>
		private const System.String EMPTY_STRING = "";
		
		/// <summary>
		/// Rows actually shown: the subset of m_labels that passes the include flags, in sorted
		/// order; it is null exactly when m_labels is null.
		/// </summary>
		private com.tormelin.Label[] m_sortedLabels = null;
		/// <summary>
		/// Every label passed to setLabels with an ID of zero or more that is not deleted, in input
		/// order; only setLabels rebuilds it.
		/// </summary>
		private com.tormelin.Label[] m_labels = null;
		/// <summary>
		/// Together with m_includeRevision, selects which label kinds pass the filter in
		/// resetAndSort; both start false, so with the defaults no label is shown until one of them
		/// is turned on.
		/// </summary>
		private bool m_includeView = false;
		/// <summary>
		/// When false, resetAndSort also drops labels whose isLocked is true; these are the labels
		/// NameColumn marks with the frozen icon.
		/// </summary>
		private bool m_includeFrozen = true;
		private bool m_includeRevision = false;
		/// <summary>
		/// Built by createColumns in display order; its length, 5 or 6, depends on m_showType and
		/// is what getColumnCount reports.
		/// </summary>
		private com.elrevia.tormelin.gui.model.ITableColumn[] m_columns;
		
		/// <summary>
		/// Controls both the column set and the index shift in getLabelValueAt, so the two change
		/// together through setShowType.
		/// </summary>
		private bool m_showType = false;
		
		/// <summary>
		/// Server of the first label kept by setLabels, or null when none was kept; CreatedByColumn
		/// shows nothing while it is null.
		/// </summary>
		private com.tormelin.Server m_server = null;
		
		// Default sorting
		private int m_sortedColumn = 2;
		/// <summary>
		/// With the default column index 2, which is the Time column while the type column is
		/// hidden, the default sort is descending on that column; setLabels alone does not apply
		/// it, since it keeps the given order.
		/// </summary>
		private bool m_ascending = false;


		
		/// <summary>
		/// Builds the five columns used while the type is hidden; m_labels stays null, so the table
		/// has no rows until setLabels.
		/// </summary>
		public LabelTableModel()
		{
			createColumns();
		}
		
		/// <param name="sortedColumn">the column to sort on
		/// </param>
		public LabelTableModel(int sortedColumn)
		{
			// Taken as is, with no range check; it indexes the current column set, so its meaning
			// shifts if setShowType later adds or removes the type column.
			this.m_sortedColumn = sortedColumn;
			createColumns();
		}
		
		/// <param name="labels">the labels to set (can be null)
		/// </param>
        /// <summary>
        /// Sets the labels to be displayed in the table
        /// </summary>
		public virtual void  setLabels(com.tormelin.Label[] labels)
		{
			// Cleared first so the server always comes from the new array; it stays null if the
			// array is null or no label survives the filter.
			m_server = null;
			
			if (labels != null)
			{
				// Filter out deleted (or invalid) labels
				java.util.Vector temp = new java.util.Vector();
				for (int i = 0; i < labels.Length; i++)
				{
					// Labels with a negative ID or marked deleted are left out of m_labels
					// entirely, so no include flag can bring them back.
					if ((labels[i].getID() >= 0) && (!labels[i].isDeleted()))
					{
						temp.addElement(labels[i]);
						// Only the first kept label supplies the server; the servers of later
						// labels are not checked.
						if (m_server == null)
						{
							m_server = labels[i].getServer();
						}
					}
				}
				
				m_labels = new com.tormelin.Label[temp.size()];
				// copyInto fills the new array in the Vector's insertion order, so m_labels keeps
				// the input order.
				temp.copyInto((System.Object[]) m_labels);
			}
			else
			{
				m_labels = null;
			}

			// Passing true keeps the filtered labels in input order and skips sorting, so a new
			// list is not ordered by the current column until a later sort or flag change.
			resetAndSort(true);
		}
		
		/// <returns>the labels displayed and sorted (can be null)
		/// </returns>
		public virtual com.tormelin.Label[] getSortedLabels()
		{
			// A caller's earlier result is not changed by later filtering or sorting, since
			// resetAndSort always builds a new array; null when no list is set.
			return m_sortedLabels;
		}
		
		/// <returns>all labels
		/// </returns>
		public virtual com.tormelin.Label[] getAllLabels()
		{
			// Not filtered by the include flags, unlike getSortedLabels.
			return m_labels;
		}
		
		/// <param name="val">whether to display view labels
		/// </param>
        /// <summary>
        /// Toggles whether view labels are visible
        /// </summary>
		public virtual void  setIncludeViewLabels(bool val)
		{
			// Re-filters and re-sorts only on a real change; passing false to resetAndSort keeps
			// the current sort column and direction.
			if (m_includeView != val)
			{
				m_includeView = val;
				resetAndSort(false);
			}
		}
		
		/// <param name="val">whether to display frozen labels
		/// </param>
		public virtual void  setIncludeFrozenLabels(bool val)
		{
			// Re-filters only on a real change, in the same way as the view and revision setters.
			if (m_includeFrozen != val)
			{
				m_includeFrozen = val;
				resetAndSort(false);
			}
		}
		
		/// <returns>true if frozen labels are displayed otherwise false
		/// </returns>
		public virtual bool getIncludeFrozenLabels()
		{
			return m_includeFrozen;
		}
		
		/// <returns>true if view labels are displayed otherwise false
		/// </returns>
		public virtual bool getIncludeViewLabels()
		{
			return m_includeView;
		}
		
		/// <param name="val">toggles whether revision labels are displayed
		/// </param>
        /// <summary>
        /// Toggles whether revision labels are visible
        /// </summary>
		public virtual void  setIncludeRevisionLabels(bool val)
		{
			if (m_includeRevision != val)
			{
				// Same pattern as the other include setters: no work unless the flag actually
				// changes.
				m_includeRevision = val;
				resetAndSort(false);
			}
		}
		
		/// <returns>true if revision labels are displayed otherwise false
		/// </returns>
		public virtual bool getIncludeRevisionLabels()
		{
			return m_includeRevision;
		}
		
		/// <param name="label">label for which we want to get its name
		/// </param>
		/// <returns> the name of the label
		/// </returns>
		public virtual System.String getLabelDisplayName(com.tormelin.Label label)
		{
			// Returns the raw name, the same text NameColumn shows.
			return label.getName();
		}
		
		/// <param name="column">the column to check
		/// </param>
		/// <returns> true if the column has a time value
		/// </returns>
		private bool isTimeColumn(int column)
		{
			// Column -1 is treated as not a time column without looking at any row.
			if (column != - 1)
			{
				// Only row 0 of the current m_sortedLabels is inspected, and that one value
				// decides the comparator for all rows; when the list is empty or the lookup fails,
				// getObjectValueAt gives null and the column is sorted as text.
				System.Object value = getObjectValueAt(column, 0);
				if (value is com.tormelin.util.DateTime)
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <param name="column">the column to sort with
		/// </param>
		/// <param name="ascending">true if the ordering is ascending
		/// </param>
        /// <summary>
        /// Sorts the model
        /// </summary>
		public virtual void  sort(int column, bool ascending)
		{
			// Sets the exact direction, unlike sort(int), which toggles it.
			this.m_sortedColumn = column;
			this.m_ascending = ascending;
			resetAndSort(false);
		}
		
        /// <summary>
        /// Sorts the model
        /// </summary>
        /// <param name="column">the column to sort on
        /// </param>
		public virtual void  sort(int column)
		{
			// Worked example: sorted on column 2 descending, sort(2) flips to ascending; sort(4)
			// then moves to column 4 and starts ascending.
			if (column != this.m_sortedColumn)
			{
				this.m_sortedColumn = column;
				this.m_ascending = true;
			}
			else
			{
				this.m_ascending = !this.m_ascending;
			}
			
			resetAndSort(false);
		}
		
		/// <param name="column">the column to check sort status on
		/// </param>
		/// <returns> 1 if the sort order of the column is ascending
		/// -1 if the sort order is descending
		/// and 0 if the column is not being sorted on
		/// </returns>
		public virtual int sortDirection(int column)
		{
			if (column != this.m_sortedColumn)
			{
				return 0;
			}
			
			// With the default fields, column 2 reports -1 and every other column reports 0.
			return (!this.m_ascending)?- 1:1;
		}
		
		/// <param name="newLabels">true if the labels were just set; they are then kept in their given order
		/// </param>
		private void  resetAndSort(bool newLabels)
		{
			// A null m_labels means no list was set, and the view becomes null rather than empty,
			// which getRowCount reports as 0 rows.
			if (m_labels != null)
			{
				// Filter out labels based on the includeLabel flag
				java.util.Vector temp = new java.util.Vector();
				for (int i = 0; i < m_labels.Length; i++)
				{
					// A label passes only if its kind is switched on: revision labels need
					// m_includeRevision and view labels need m_includeView; a label that is
					// neither is never shown.
					if ((m_labels[i].isRevisionLabel() && m_includeRevision) || 
						(m_labels[i].isViewLabel() && m_includeView))
					{
						// The frozen check comes after the kind check; with m_includeFrozen false,
						// a locked revision label is dropped even when revisions are on.
						if (m_includeFrozen || (!m_labels[i].isLocked()))
						{
							temp.addElement(m_labels[i]);
						}
					}
				}

				// A new array each time, so sorting never touches an array that getSortedLabels
				// handed out earlier.
				m_sortedLabels = new com.tormelin.Label[temp.size()];
				temp.copyInto((System.Object[]) m_sortedLabels);
				
				if (!newLabels)
				{
					// Text sorting goes through ColumnStringView and L10N.sort, while time columns
					// go through TimeSortCompare so dates compare by value rather than by display
					// text.
					if (!isTimeColumn(m_sortedColumn))
					{
						com.elrevia.tormelin.gui.model.StringView strView = new ColumnStringView(this);
                        L10N.sort((System.Object[]) m_sortedLabels, strView);
					}
					else
					{
						com.tormelin.util.SortCompare sc = new TimeSortCompare(this);
						com.tormelin.util.QuickSort.sortArray((System.Object[]) m_sortedLabels, sc);
					}
					
					// Reverse order for descending sort
					if (!m_ascending)
					{
						com.tormelin.Label[] reversed = new com.tormelin.Label[m_sortedLabels.Length];
						for (int i = 0; i < m_sortedLabels.Length; i++)
						{
							// Worked example: with 3 labels, i = 0 takes index 2, i = 1 takes
							// index 1, and i = 2 takes index 0.
							int idx = i + 1;
							reversed[i] = m_sortedLabels[m_sortedLabels.Length - idx];
						}
						
						m_sortedLabels = reversed;
					}
				}
			}
			else
			{
				m_sortedLabels = null;
			}
		}
		
		/// <summary>
		/// Enables or disables showing the labels' type.
		/// </summary>
		/// <param name="showType">if true, type will be displayed. Otherwise, the time of a label will be displayed</param>
		public virtual void setShowType(bool showType)
		{
			// Rebuilds m_columns but neither re-filters nor re-sorts, and m_sortedColumn keeps its
			// number, so index 2 moves from the Time column to the Description column when the
			// type is shown.
			this.m_showType = showType;
			createColumns();
		}
		
		/// <summary>
		/// If true, the type of a label will be displayed in the time column. Otherwise, the time of a label will be displayed
		/// </summary>
		public virtual bool getShowType()
		{
			return this.m_showType;
		}
		
        /// <summary>
        ///  --- TableModel Methods ---
        /// </summary>
		public virtual int getRowCount()
		{
			// Zero rows whether no list was set or the filter let nothing through.
			if (m_sortedLabels == null)
			{
				return 0;
			}
			
			return m_sortedLabels.Length;
		}
		
		public virtual int getColumnCount()
		{
			// 5 with the type hidden, 6 with it shown.
			return m_columns.Length;
		}
		
		public virtual com.elrevia.tormelin.gui.model.ITableColumn getTableColumn(int col)
		{
			// No range check; an index outside m_columns throws.
			return m_columns[col];
		}
		
		public virtual System.Object getRowObject(int row)
		{
			if (m_sortedLabels == null)
			{
				return null;
			}
			// An out-of-range row throws inside the try and comes back as null rather than as an
			// exception.
			try
			{
				return m_sortedLabels[row];
			}
			catch (System.Exception e)
			{
			}
			return null;
		}
		
		/// <summary>
		/// Arguments are column first, then row; the row is looked up in the sorted view and passed
		/// to getLabelValueAt, with the same null result for a bad row.
		/// </summary>
		public virtual System.Object getObjectValueAt(int column, int row)
		{
			if (m_sortedLabels == null)
			{
				return null;
			}
			try
			{
				return getLabelValueAt(column, m_sortedLabels[row]);
			}
			catch (System.Exception e)
			{
			}
			return null;
		}
		
		/// <summary>
		/// Like getValueAt, but for a label rather than a row
		/// </summary>
		/// <param name="column">The column number
		/// </param>
		/// <param name="label">The label to get the value from
		/// </param>
		/// <returns> The value in the cell at column,row
		/// </returns>
		public virtual System.Object getLabelValueAt(int column, com.tormelin.Label label)
		{
			try
			{
				// Cases follow the six-column order, so with the type hidden every column after
				// the name is shifted by one to land on the same case. Example: with the type
				// hidden, column 1 (Description on screen) becomes 2 and returns getDescription.
				if ((!this.m_showType) && column != 0)
				{
					column++;
				}
				switch (column)
				{
					
					case 0:  return label.getName();
					
					case 1:  return getLabelTypeDisplayName(label);
					
					case 2:  return label.getDescription();
					
					case 3:  return label.getTime();
					
					case 4:  return label.getCreatedTime();
					
					case 5:  return label.getCreatedBy().getName();
					} // end switch
				// Any other column number falls back to the name.
				return label.getName();
			}
			catch (System.Exception e)
			{
			}
			// Reached when any label getter throws; callers then see null.
			return null; 
		}
		
        /// <summary>
        ///  --- Column Creation ---  
        /// </summary>
		private void  createColumns()
		{
			// i counts the filled slots, so the optional type column pushes the later ones along,
			// and the final count equals the array length in both cases.
			int i = 0;
			if (m_showType)
			{
				m_columns = new com.elrevia.tormelin.gui.model.ITableColumn[6];
			}
			else
			{
				m_columns = new com.elrevia.tormelin.gui.model.ITableColumn[5];
			}
			
			// This order must match the case numbers in getLabelValueAt after its shift, because
			// TimeSortCompare and isTimeColumn read values there while ColumnStringView reads
			// these column objects.
			m_columns[i++] = new NameColumn(this);
			if (m_showType)
			{
				m_columns[i++] = new TypeColumn(this);
			}
			
			m_columns[i++] = new DescriptionColumn(this);
			m_columns[i++] = new TimeColumn(this);
			m_columns[i++] = new CreatedOnColumn(this);
			m_columns[i++] = new CreatedByColumn(this);
		}


		
		public virtual com.tormelin.Server getServer()
		{
			return m_server;
		}
		
		public static System.String getLabelTypeDisplayName(com.tormelin.Label label)
		{
            // Any label that is not a revision label is named as a view label.
            return label.isRevisionLabel() ? Res.getString(ResIDs.REVISION) : Res.getString(ResIDs.VIEW);
		}
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

        /// <summary>
        /// Supplies sort text for L10N.sort from the display value of the currently sorted column,
        /// read from the enclosing model at call time.
        /// </summary>
        [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/StringView;")][com.ms.vjsharp.cor.JavaFlags(32)][com.ms.vjsharp.cor.InnerAttribute()]
		public class ColumnStringView : com.elrevia.tormelin.gui.model.StringView
		{
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)][com.ms.vjsharp.cor.JavaFlags(32770)]
			private LabelTableModel enclosing_Instance;
			public virtual System.String getText(System.Object a)
			{
				// Sorts by the display string of the column being sorted, so the text on screen
				// sets the order. An index past the current columns falls back to the name, as
				// getLabelValueAt does.
				int col = enclosing_Instance.m_sortedColumn;
				if (col >= enclosing_Instance.getColumnCount())
				{
					col = 0;
				}
				return enclosing_Instance.getTableColumn(col).getDisplayValue(a);
			}
			public ColumnStringView(LabelTableModel a)
			{
				enclosing_Instance = a;
				if (a == null)
				{
					com.ms.vjsharp.lang.ObjectImpl.getClass(a);
				}
			}
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[com.ms.vjsharp.cor.JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
        /// <summary>
        /// Orders labels by the DateTime value getLabelValueAt returns for the sorted column, using
        /// DateTime.compareTo; pairs where either side is not a label or not a DateTime compare as
        /// equal (0).
        /// </summary>
        [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormelin/util/SortCompare;")][com.ms.vjsharp.cor.JavaFlags(32)][com.ms.vjsharp.cor.InnerAttribute()]
		public class TimeSortCompare : com.tormelin.util.SortCompare
		{
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)][com.ms.vjsharp.cor.JavaFlags(32770)]
			private LabelTableModel enclosing_Instance;
			public virtual int compare(System.Object a, System.Object b)
			{
				if ((a is com.tormelin.Label) && (b is com.tormelin.Label))
				{
					com.tormelin.Label alab = (com.tormelin.Label) a;
					com.tormelin.Label blab = (com.tormelin.Label) b;
					
					// The column is read on every compare, so it must not change while QuickSort
					// runs.
					System.Object aval = enclosing_Instance.getLabelValueAt(enclosing_Instance.m_sortedColumn, alab);
					System.Object bval = enclosing_Instance.getLabelValueAt(enclosing_Instance.m_sortedColumn, blab);
					if (aval is com.tormelin.util.DateTime && bval is com.tormelin.util.DateTime)
					{
						com.tormelin.util.DateTime atime = (com.tormelin.util.DateTime) aval;
						com.tormelin.util.DateTime btime = (com.tormelin.util.DateTime) bval;
						return atime.compareTo(btime);
					}
				}
				
				return 0;
			}
			public TimeSortCompare(LabelTableModel a)
			{
				enclosing_Instance = a;
				if (a == null)
				{
					com.ms.vjsharp.lang.ObjectImpl.getClass(a);
				}
			}
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[com.ms.vjsharp.cor.JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
        /// <summary>
        /// Shows the label name and picks the frozen or unfrozen icon from isLocked.
        /// </summary>
        [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableColumn;")][com.ms.vjsharp.cor.JavaFlags(32)][com.ms.vjsharp.cor.InnerAttribute()]
		public class NameColumn : com.elrevia.tormelin.gui.model.ITableColumn
		{
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)][com.ms.vjsharp.cor.JavaFlags(32770)]
			private LabelTableModel enclosing_Instance;
			public virtual System.String getDisplayValue(System.Object rowObject)
			{
				if (rowObject == null || !(rowObject is com.tormelin.Label))
				{
					return EMPTY_STRING;
				}
				else
				{
					return ((com.tormelin.Label) rowObject).getName();
				}
			}
			public virtual System.String getColumnDisplayName()
			{
                return Res.getString(ResIDs.LABEL_TABLE_NAME_COLUMN);
			}
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			public virtual IconInfo getIcon(System.Object rowObject)
			{
				if (rowObject != null && rowObject is com.tormelin.Label)
				{
					if (((com.tormelin.Label) rowObject).isLocked())
					{
						return LabelIcons.getLabelFrozenIcon();
					}
					else
					{
						return LabelIcons.getLabelUnfrozenIcon();
					}
				}
				// Rows that are not labels get the unfrozen icon rather than none.
				return LabelIcons.getLabelUnfrozenIcon();
			}
			public virtual bool isBold(System.Object rowObject)
			{
				return false;
			}
			public NameColumn(LabelTableModel a)
			{
				enclosing_Instance = a;
				if (a == null)
				{
					com.ms.vjsharp.lang.ObjectImpl.getClass(a);
				}
			}
			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[com.ms.vjsharp.cor.JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
        /// <summary>
        /// Created only when m_showType is true; its text comes from getLabelTypeDisplayName.
        /// </summary>
        [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableColumn;")][com.ms.vjsharp.cor.JavaFlags(32)][com.ms.vjsharp.cor.InnerAttribute()]
		public class TypeColumn : com.elrevia.tormelin.gui.model.ITableColumn
		{
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)][com.ms.vjsharp.cor.JavaFlags(32770)]
			private LabelTableModel enclosing_Instance;
			public virtual System.String getDisplayValue(System.Object rowObject)
			{
				if (rowObject == null || !(rowObject is com.tormelin.Label))
				{
					return EMPTY_STRING;
				}
				else
				{
					return LabelTableModel.getLabelTypeDisplayName((com.tormelin.Label) rowObject);
				}
			}
			public virtual System.String getColumnDisplayName()
			{
                return Res.getString(ResIDs.LABEL_TABLE_TYPE_COLUMN);
			}
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			public virtual IconInfo getIcon(System.Object rowObject)
			{
				return null;
			}
			public virtual bool isBold(System.Object rowObject)
			{
				return false;
			}
			public TypeColumn(LabelTableModel a)
			{
				enclosing_Instance = a;
				if (a == null)
				{
					com.ms.vjsharp.lang.ObjectImpl.getClass(a);
				}
			}
			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[com.ms.vjsharp.cor.JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
        [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableColumn;")][com.ms.vjsharp.cor.InnerAttribute()][com.ms.vjsharp.cor.JavaFlags(32)]
		public class DescriptionColumn : com.elrevia.tormelin.gui.model.ITableColumn
		{
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)][com.ms.vjsharp.cor.JavaFlags(32770)]
			private LabelTableModel enclosing_Instance;
			public virtual System.String getDisplayValue(System.Object rowObject)
			{
				if (rowObject == null || !(rowObject is com.tormelin.Label))
				{
					return EMPTY_STRING;
				}
				else
				{
					return ((com.tormelin.Label) rowObject).getDescription();
				}
			}
			public virtual System.String getColumnDisplayName()
			{
                return Res.getString(ResIDs.LABEL_TABLE_DESCRIPTION_COLUMN);
			}
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			public virtual IconInfo getIcon(System.Object rowObject)
			{
				return null;
			}
			public virtual bool isBold(System.Object rowObject)
			{
				return false;
			}
			public DescriptionColumn(LabelTableModel a)
			{
				enclosing_Instance = a;
				if (a == null)
				{
					com.ms.vjsharp.lang.ObjectImpl.getClass(a);
				}
			}
			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[com.ms.vjsharp.cor.JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
        /// <summary>
        /// Shows getTime formatted through SDKDisplayNames.getTimeDisplay; when isTimeColumn
        /// detects a DateTime, sorting uses the value itself, not this text.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(32)][com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableColumn;")][com.ms.vjsharp.cor.InnerAttribute()]
		public class TimeColumn : com.elrevia.tormelin.gui.model.ITableColumn
		{
			[com.ms.vjsharp.cor.JavaFlags(32770)][System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private LabelTableModel enclosing_Instance;
			public virtual System.String getDisplayValue(System.Object rowObject)
			{
				if (rowObject == null || !(rowObject is com.tormelin.Label))
				{
					return EMPTY_STRING;
				}
				else
				{
					return SDKDisplayNames.getTimeDisplay(((com.tormelin.Label) rowObject).getTime());
				}
			}
			public virtual System.String getColumnDisplayName()
			{
                return Res.getString(ResIDs.LABEL_TABLE_TIME_COLUMN);
			}
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			public virtual IconInfo getIcon(System.Object rowObject)
			{
				return null;
			}
			public virtual bool isBold(System.Object rowObject)
			{
				return false;
			}
			public TimeColumn(LabelTableModel a)
			{
				enclosing_Instance = a;
				if (a == null)
				{
					com.ms.vjsharp.lang.ObjectImpl.getClass(a);
				}
			}
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[com.ms.vjsharp.cor.JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
        /// <summary>
        /// Works like TimeColumn but for getCreatedTime.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(32)][com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableColumn;")][com.ms.vjsharp.cor.InnerAttribute()]
		public class CreatedOnColumn : com.elrevia.tormelin.gui.model.ITableColumn
		{
			[com.ms.vjsharp.cor.JavaFlags(32770)][System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private LabelTableModel enclosing_Instance;
			public virtual System.String getDisplayValue(System.Object rowObject)
			{
				if (rowObject == null || !(rowObject is com.tormelin.Label))
				{
					return EMPTY_STRING;
				}
				else
				{
					return SDKDisplayNames.getTimeDisplay(((com.tormelin.Label) rowObject).getCreatedTime());
				}
			}
			public virtual System.String getColumnDisplayName()
			{
                return Res.getString(ResIDs.LABEL_TABLE_CREATED_ON_COLUMN);
			}
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			public virtual IconInfo getIcon(System.Object rowObject)
			{
				return null;
			}
			public virtual bool isBold(System.Object rowObject)
			{
				return false;
			}
			public CreatedOnColumn(LabelTableModel a)
			{
				enclosing_Instance = a;
				if (a == null)
				{
					com.ms.vjsharp.lang.ObjectImpl.getClass(a);
				}
			}
			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[com.ms.vjsharp.cor.JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
        [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableColumn;")][com.ms.vjsharp.cor.JavaFlags(32)][com.ms.vjsharp.cor.InnerAttribute()]
		public class CreatedByColumn : com.elrevia.tormelin.gui.model.ITableColumn
		{
			[com.ms.vjsharp.cor.JavaFlags(32770)][System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private LabelTableModel enclosing_Instance;
			public virtual System.String getDisplayValue(System.Object rowObject)
			{
				// A recorded server is required before any creator name is shown; it is null when
				// setLabels kept no label.
				if (rowObject == null || !(rowObject is com.tormelin.Label) || enclosing_Instance.m_server == null)
				{
					return EMPTY_STRING;
				}
				com.tormelin.Label label = (com.tormelin.Label) rowObject;
					
				try
				{
					// Any failure while looking up the creator shows as an empty cell.
					return label.getCreatedBy().getName();
				}
				catch (System.Exception e)
				{
					return EMPTY_STRING;
				}
			}
			public virtual System.String getColumnDisplayName()
			{
                return Res.getString(ResIDs.LABEL_TABLE_CREATED_BY_COLUMN);
			}
			public virtual HAlign getHorizontalAlignment()
			{
				return HAlign.LEADING;
			}
			public virtual IconInfo getIcon(System.Object rowObject)
			{
				return null;
			}
			public virtual bool isBold(System.Object rowObject)
			{
				return false;
			}
			public CreatedByColumn(LabelTableModel a)
			{
				enclosing_Instance = a;
				if (a == null)
				{
					com.ms.vjsharp.lang.ObjectImpl.getClass(a);
				}
			}
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[com.ms.vjsharp.cor.JavaFlags(4227073)]
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
	}
}
