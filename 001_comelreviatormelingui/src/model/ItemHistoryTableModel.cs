/*
 * Holds one item's revision history as table rows and builds the history columns for that item's
 * type. Columns come from the saved layout in XMLHistoryColumnManager when one exists for the
 * item, and otherwise from a fixed default set; setItem and setHistory both rebuild them through
 * fixColumns. The view-version and scoped-revision columns are kept in fields so they can be
 * pointed at the current item or share the files in scope. getAllPossible lists every column the
 * type allows and reuses the instances already shown. saveColumnState writes the chosen column IDs
 * and widths back to the saved layout.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.elrevia.sequoia;
using com.tormelin;
using com.ms.vjsharp.lang;

namespace com.elrevia.tormelin.gui.model
{
	/// <summary>
	/// History table model for one item. The columns come from saved per-type settings or from
	/// defaults, and a scoped-revision column is added for file items whenever files in scope are given.
	/// </summary>
	public class ItemHistoryTableModel : com.elrevia.tormelin.gui.model.ITableModel
	{
		/// <summary>
		/// When non-empty and the item is a File, a scoped-revision column is offered.
		/// </summary>
		private com.tormelin.ViewMemberCollection m_filesInScope;
		

		private com.elrevia.sequoia.Log m_logger;
		private com.tormelin.ViewMember m_item;
		private com.elrevia.tormelin.gui.model.IViewMembers m_history;
		private com.elrevia.tormelin.gui.model.IHistoryColumn[] m_cols;
		/// <summary>
		/// Tracks whichever view-version column is current, so setItem and setHistory can give it
		/// the source item. It is replaced whenever the columns are rebuilt.
		/// </summary>
		private com.elrevia.tormelin.gui.model.ViewVersionColumn m_viewVersion;
		private com.elrevia.tormelin.gui.model.ScopedRevisionColumn m_processItemScope;
		public ItemHistoryTableModel()
		{
			m_filesInScope = new com.tormelin.ViewMemberCollection();
			this.m_logger = com.elrevia.sequoia.LogFactory.getLogger(java.lang.Class.FromType(typeof(ItemHistoryTableModel)));
			this.m_item = null;
			this.m_history = null;
			int length = 0;
			// Starts with no columns, so getColumnCount is 0 until an item or a history is set.
			this.m_cols = new com.elrevia.tormelin.gui.model.IHistoryColumn[length];
			this.m_viewVersion = null;
			// A placeholder with no source item, so setItem can call setSourceItem before any
			// columns exist.
			this.m_viewVersion = new com.elrevia.tormelin.gui.model.ViewVersionColumn(null);
		}

		public ItemHistoryTableModel(com.tormelin.ViewMemberCollection filesInScope)
			: this()
		{		
			m_filesInScope = filesInScope;
		}



		public virtual com.tormelin.ViewMember getItem()
		{
			return this.m_item;
		}
		public virtual void setItem(com.tormelin.ViewMember item)
		{
			this.m_item = item;
			// The current view-version column gets the item before fixColumns, which may then
			// replace that column with a new one built for the item.
			this.m_viewVersion.setSourceItem(item);
			com.tormelin.ViewMemberCollection history = null;
			// New items are not asked for their history, and for them, as for a null item, the
			// list is built from null.
			if (item != null && !((com.tormelin.TypedResource) item).isNew())
			{
				history = item.getHistory();
			}
			this.m_history = new com.elrevia.tormelin.gui.model.ViewMemberList((java.util.Collection) history);
			this.fixColumns();
		}
		public virtual void setHistory(com.tormelin.ViewMember source, com.elrevia.tormelin.gui.model.IViewMembers history)
		{
			this.m_item = source;
			this.m_history = history;
			// Columns are rebuilt before getExtraProps, because it reads them to decide which
			// properties to load.
			this.fixColumns();
			if (history != null)
			{
				com.tormelin.Property[] extraProps = this.getExtraProps();
				if (extraProps != null && extraProps.Length > 0)
				{
					// Loads the values that the property columns need into the history entries in
					// one call.
					history.populate(extraProps);
				}
			}
			this.m_viewVersion.setSourceItem(source);
		}
		private com.tormelin.Property[] getExtraProps()
		{
			int length = 0;
			string[] views = new string[length];
			com.elrevia.tormelin.gui.util.ObjectList extaProperties;
			// Returns null when there are no columns or no item, or when nothing is collected.
			if (this.m_cols != null && this.m_item != null)
			{
				com.tormelin.Type t = ((com.tormelin.TypedResource) this.m_item).getType();
				extaProperties = new com.elrevia.tormelin.gui.util.ObjectList();
				for (int i = 0; i < this.m_cols.Length; i++)
				{
					com.elrevia.tormelin.gui.model.IHistoryColumn hc = this.m_cols[i];
					string propName = hc.getColumnID();
					// A column ID that names no property of the type is skipped. Example: for a
					// non-file type with columns whose IDs are ModifiedTime and Comment, both
					// properties are returned; if neither matched, the result is null.
					if (t.getProperties().find(propName) != null)
					{
						extaProperties.add(t.getProperties().find(propName));
					}
				}
				// File types always add Charset and MD5 as well, so for a file item with columns
				// set the result is never null.
				if (t is com.tormelin.File.Type)
				{
					extaProperties.add(t.getProperties().find("Charset"));
					extaProperties.add(t.getProperties().find("MD5"));
				}
				if (extaProperties.size() > 0)
				{
					length = extaProperties.size();
					com.tormelin.Property[] props = new com.tormelin.Property[length];
					extaProperties.toArray(props);
					return props;
				}
			}
			return null;
		}

		public virtual com.elrevia.tormelin.gui.model.IViewMembers getHistory()
		{
			return this.m_history;
		}
		public virtual int getColumnCount()
		{
			return this.m_cols.Length;
		}
		public virtual int getRowCount()
		{
			if (this.m_history == null)
			{
				return 0;
			}
			return this.m_history.size();
		}
		public virtual object getRowObject(int row)
		{
			if (this.m_history == null)
			{
				return null;
			}
			return this.m_history.getAt(row);
		}
		public virtual com.elrevia.tormelin.gui.model.ITableColumn getTableColumn(int col)
		{
			// No bounds check, so col must be below getColumnCount.
			return this.m_cols[col];
		}
		public virtual com.elrevia.tormelin.gui.model.IHistoryColumn[] getColumns()
		{
			return this.m_cols;
		}
		private void fixColumns()
		{
			this.m_cols = this.getColumns(this.m_item);
		}
		public virtual com.elrevia.tormelin.gui.model.IHistoryColumn[] getAllPossible()
		{
			// Columns already shown are reused so their widths and state carry over; only missing
			// IDs get new columns.
			com.elrevia.tormelin.gui.model.IHistoryColumn[] shown = this.m_cols;
			if (this.m_item == null)
			{
				return null;
			}
			com.tormelin.Type t = ((com.tormelin.TypedResource) this.m_item).getType();
			com.elrevia.tormelin.gui.util.ObjectMap set = new com.elrevia.tormelin.gui.util.ObjectMap();
			com.tormelin.PropertyCollection propCol = t.getProperties();
			int length = 0;
			com.tormelin.Property[] props = ((com.tormelin.Property[]) propCol.toArray(new com.tormelin.Property[length]));
			com.elrevia.tormelin.gui.model.IHistoryColumn col = null;

			// The scoped-revision column is offered only for a file item when files are in scope.
			if (m_filesInScope.size() > 0 && this.m_item is com.tormelin.File) 
			{
				col = find(":ScopedRevision", shown);
				if (col == null)
				{
					col = this.createColumn(this.m_item, ":ScopedRevision");
				}
				set.put(":ScopedRevision", col);
			}

			col = find(":View", shown);
			if (col == null)
			{
				col = this.createColumn(this.m_item, ":View");
			}
			set.put(":View", col);

			col = find(":ViewVersion", shown);
			if (col == null)
			{
				col = this.createColumn(this.m_item, ":ViewVersion");
			}
			set.put(":ViewVersion", col);
			// The view-version column in the result becomes the tracked one and is given the
			// current item.
			this.m_viewVersion = (com.elrevia.tormelin.gui.model.ViewVersionColumn) col;
			this.m_viewVersion.setSourceItem(this.m_item);
			for (int i = 0; i < props.Length; i++)
			{
				string pname = props[i].getName();
				// ViewID and ViewVersion get no property column. The :View and :ViewVersion
				// entries are added separately above.
				if (!StringImpl.equals(pname, "ViewID") && !StringImpl.equals(pname, "ViewVersion"))
				{
					col = find(pname, shown);
					if (col == null)
					{
						col = this.createColumn(this.m_item, pname);
					}
					// Entries are keyed by ID, so each column appears once even if a property name
					// repeats an earlier key.
					set.put(pname, col);
				}
			}
			int length2 = set.size();
			com.elrevia.tormelin.gui.model.IHistoryColumn[] cols = new com.elrevia.tormelin.gui.model.IHistoryColumn[length2];
			int c = 0;
			com.elrevia.tormelin.gui.util.ObjectIterator it = set.values();
			while (it.hasNext())
			{
				// The order follows the map's value iteration, not the order of the shown columns.
				cols[c++] = (com.elrevia.tormelin.gui.model.IHistoryColumn) it.next();
			}
			return cols;
		}
		private static com.elrevia.tormelin.gui.model.IHistoryColumn find(string id, com.elrevia.tormelin.gui.model.IHistoryColumn[] cols)
		{
			// Linear search in which the first column with an equal ID wins. Returns null when
			// none matches.
			for (int i = 0; i < cols.Length; i++)
			{
				com.elrevia.tormelin.gui.model.IHistoryColumn hc = cols[i];
				if (StringImpl.equals(id, hc.getColumnID()))
				{
					return cols[i];
				}
			}
			return null;
		}
		private com.elrevia.tormelin.gui.model.IHistoryColumn createColumn(com.tormelin.ViewMember item, string columnName)
		{
			string text = columnName;
			if (StringImpl.equals(text, ":View"))
			{
				return new com.elrevia.tormelin.gui.model.ViewNameColumn();
			}
			else if (StringImpl.equals(text, ":ViewVersion"))
			{
				// Kept in a field so later setSourceItem calls reach the column that is actually
				// in the table.
				this.m_viewVersion = new com.elrevia.tormelin.gui.model.ViewVersionColumn(item);
				return this.m_viewVersion;
			}
			else if (StringImpl.equals(text, ":ScopedRevision") && item is com.tormelin.File)
			{
				// Shares m_filesInScope with the model. For a non-file item this ID falls through
				// to the property branch.
				this.m_processItemScope = new com.elrevia.tormelin.gui.model.ScopedRevisionColumn(m_filesInScope);
				return this.m_processItemScope;
			}
			else
			{
				com.tormelin.Type t = ((com.tormelin.TypedResource) item).getType();
				// If the type has no property of this name, prop is null and getDisplayName throws
				// NullReferenceException. createColumns catches that and drops the column.
				com.tormelin.Property prop = t.getProperties().find(columnName);
				string displayName = com.elrevia.tormelin.gui.model.ItemHistoryTableModel.getDisplayName(prop);
				return new com.elrevia.tormelin.gui.model.HistoryPropertyColumn(prop, displayName);
			}
		}
		private static string getDisplayName(com.tormelin.Property prop)
		{
			return prop.getDisplayName();
		}
		public virtual com.elrevia.tormelin.gui.model.IHistoryColumn[] getColumns(com.tormelin.ViewMember item)
		{
			com.elrevia.tormelin.gui.model.XMLHistoryColumnManager mgr = com.elrevia.tormelin.gui.model.XMLHistoryColumnManager.getDefault();
			try
			{
				// An IOException while reloading is rethrown wrapped in NestedException, so
				// setItem and setHistory fail with it.
				mgr.reloadIfNeeded();
			}
			catch (java.io.IOException ex)
			{
                java.io.IOException e;
                {
                    e = ex;
				    throw new NestedException(e);
                }
            }

			com.elrevia.tormelin.gui.model.HistoryColumnInfo[] colInfo = mgr.getColumns(item);
			com.elrevia.tormelin.gui.model.IHistoryColumn[] cols = null;
			// With no saved layout for this item, the default columns are used.
			if (colInfo == null)
			{
				cols = this.createDefaultColumns(item);
			}
			else
			{
				cols = this.createColumns(item, colInfo);
			}
			return cols;
		}
		private com.elrevia.tormelin.gui.model.IHistoryColumn[] createDefaultColumns(com.tormelin.ViewMember item)
		{
			com.elrevia.tormelin.gui.util.ObjectList hcList = new com.elrevia.tormelin.gui.util.ObjectList();
			// A null item gives an empty column array.
			if (item != null)
			{
				com.tormelin.Type t = ((com.tormelin.TypedResource) item).getType();
				// Default order is Name (files only), view name, view version, modifier, modified
				// time, comment, dot notation. Example: a file gets seven columns, a non-file
				// change package five, and any other item six.
				if (item is com.tormelin.File)
				{
					com.tormelin.Property prop = t.getProperties().find("Name");
					hcList.add(new com.elrevia.tormelin.gui.model.HistoryPropertyColumn(prop, prop.getDisplayName()));
				}
				//Change packages get no view name column
				if (!SDKTypeUtils.isChangePackage(t))
				{
					hcList.add(new com.elrevia.tormelin.gui.model.ViewNameColumn());
				}
				
				this.m_viewVersion = new com.elrevia.tormelin.gui.model.ViewVersionColumn(item);
				hcList.add(m_viewVersion);
				com.tormelin.Property prop2 = t.getProperties().find("ModifiedUserID");
				hcList.add(new com.elrevia.tormelin.gui.model.HistoryPropertyColumn(prop2, prop2.getDisplayName()));
				prop2 = t.getProperties().find("ModifiedTime");
				hcList.add(new com.elrevia.tormelin.gui.model.HistoryPropertyColumn(prop2, prop2.getDisplayName()));
				prop2 = t.getProperties().find("Comment");
				hcList.add(new com.elrevia.tormelin.gui.model.HistoryPropertyColumn(prop2, prop2.getDisplayName()));
				prop2 = t.getProperties().find("DotNotation");
				hcList.add(new com.elrevia.tormelin.gui.model.HistoryPropertyColumn(prop2, prop2.getDisplayName()));
			}
            int length = hcList.size();
            com.elrevia.tormelin.gui.model.IHistoryColumn[] columns = new com.elrevia.tormelin.gui.model.IHistoryColumn[length];
			hcList.toArray(columns);
			return columns;
		}
		private com.elrevia.tormelin.gui.model.IHistoryColumn[] createColumns(com.tormelin.ViewMember item, com.elrevia.tormelin.gui.model.HistoryColumnInfo[] columns)
		{
			com.elrevia.tormelin.gui.util.ObjectList hcList = new com.elrevia.tormelin.gui.util.ObjectList();
			com.tormelin.Type t = ((com.tormelin.TypedResource) item).getType();
			for (int i = 0; i < columns.Length; i++)
			{
				try
				{
					// The scoped-revision column goes in front of the first saved column. It
					// shares the try block with column 0, so a failure there drops column 0 as
					// well. The default layout never gets this column.
					if( this.m_filesInScope.size() > 0 && i == 0 && item is com.tormelin.File ) 
					{
						com.elrevia.tormelin.gui.model.IHistoryColumn hc = this.createColumn(item, ":ScopedRevision");
						hcList.add(hc);
					}
					com.elrevia.tormelin.gui.model.HistoryColumnInfo info = columns[i];
					string columnName = info.getColumnName();
					// A saved column named ViewVersion is not recreated.
					if (StringImpl.equals(columnName, "ViewVersion"))
					{
						//skip
						continue;
					}
					com.elrevia.tormelin.gui.model.IHistoryColumn hc2 = this.createColumn(item, columnName);
					// Restores the saved width.
					hc2.setWidth(info.getWidth());
					hcList.add(hc2);
				}
				catch (System.Exception _e)
				{
                    java.lang.Throwable e;
                    {
                        e = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(_e);
					    // A failing column is logged at debug level and left out, and the rest
					    // still load.
					    this.m_logger.debug("property " + columns[i].getColumnName() + " was missing for type " + t.getName(), e);
                    }
                }
			}
            int length = hcList.size();
            com.elrevia.tormelin.gui.model.IHistoryColumn[] cols = new com.elrevia.tormelin.gui.model.IHistoryColumn[length];
			hcList.toArray(cols);
			return cols;
		}
		public virtual void saveColumnState(com.elrevia.tormelin.gui.model.IHistoryColumn[] cols)
		{
			try
			{
				com.tormelin.ViewMember item = this.m_item;
				// The given columns become current before saving, so they stay in place even if
				// saving fails.
				this.m_cols = cols;
				com.elrevia.tormelin.gui.util.ObjectList list = new com.elrevia.tormelin.gui.util.ObjectList();
				for (int i = 0; i < cols.Length; i++)
				{
					com.elrevia.tormelin.gui.model.IHistoryColumn col = cols[i];
					// The scoped-revision column is not stored, because createColumns adds it
					// again from the files in scope.
					if (col != null && col.getColumnID() != ":ScopedRevision")
					{
						list.add(new com.elrevia.tormelin.gui.model.HistoryColumnInfo(col.getColumnID(), col.getWidth()));
					}
				}
                int length = list.size();
                com.elrevia.tormelin.gui.model.HistoryColumnInfo[] colInfo = new com.elrevia.tormelin.gui.model.HistoryColumnInfo[length];
				list.toArray(colInfo);
				com.elrevia.tormelin.gui.model.XMLHistoryColumnManager mgr = com.elrevia.tormelin.gui.model.XMLHistoryColumnManager.getDefault();
				mgr.reloadIfNeeded();
				// Stored for the current item through the manager, which getColumns reads on the
				// next rebuild.
				mgr.saveColumns(item, colInfo);
			}
			catch (System.Exception _e)
			{
                java.lang.Throwable e;
                {
                    e = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(_e);
				    // Errors are logged as warnings and not thrown, so callers get no signal that
				    // saving failed.
				    this.m_logger.warn("problem saving history columns", e);
                }
            }
		}


		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
