/*
 * Lists the project's item types that have an alternate editor path and shows each type's name and
 * path in a two-column table. Only non-audit tabbed component types that have a non-empty path are
 * loaded. Unlike a model that defers its writes, removeEditor and updateEditor change the
 * project's editor path right away. The rows hold the types themselves, and the path column reads
 * each path live from the project.
 */
using com.elrevia.tormelin.gui.util;
using System;
using com.elrevia.tormelin.gui.view;
using java.util;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
	/// <summary> This is an table model to represent the alternate editors for a project.
	/// </summary>
	public class ProjectEditorsTableModel : ITableModel
	{
		private const System.String EMPTY = "";
		private ITableColumn[] m_cols = null;
		private com.tormelin.Project m_project;
		/// <summary>
		/// Row objects are the types themselves, kept in server order when loaded and in
		/// display-name order when added.
		/// </summary>
		private com.elrevia.tormelin.gui.util.ObjectList m_activeTypes = new com.elrevia.tormelin.gui.util.ObjectList();
		
		public ProjectEditorsTableModel(com.tormelin.Project project)
		{
			m_project = project;
			setupColumns();
			com.tormelin.TypeCollection types = m_project.getServer().getTypes();
			for (int i = 0; i < types.size(); i++)
			{
				com.tormelin.Type type = (com.tormelin.Type) types.get(i);
				// Audit types and types that are not tabbed components are skipped before the cast
				// to Item.Type below.
				if (!isPotentialAPEType(type))
					continue;	// inactive
				System.String path = m_project.getAlternateEditorPath((com.tormelin.Item.Type) type);
				// Both null and the empty string mean the type uses the built-in editor, so such
				// types get no row.
				if ((System.Object) path != null && !(path.Equals(EMPTY)))
					m_activeTypes.add(type);
			}
		}

		public virtual bool isPotentialAPEType(com.tormelin.Type type)
		{
			if (SDKTypeUtils.isAudit(type))
				return false;
			return SDKTypeUtils.isTabbedComponent(type);
		}
		
		private void  setupColumns()
		{
			m_cols = new ITableColumn[2];
			m_cols[0] = new TypeColumn(this);
			m_cols[1] = new PathColumn(this);
		}
		
		/// <summary>
		/// Clearing the path in the project happens immediately and is not undone by anything in
		/// this model.
		/// </summary>
		public virtual void  removeEditor(int row)
		{
			com.tormelin.Item.Type type = getTypeAt(row);
			// Reset the setting to the internal editor.
			m_project.setAlternateEditorPath(type, null);
			m_activeTypes.removeAt(row);
		}
		
		public virtual int addEditor(System.String typeName, System.String path)
		{
			// The type is looked up among all of the server's types, because it has no row yet.
			com.tormelin.Item.Type type = (com.tormelin.Item.Type) findTypeByDisplayName(typeName);
			// Figure out where to insert this type (in sort order)
			int insertAt = m_activeTypes.size();  // default to end of list
			// The new row goes before the first row whose display name is ordinally greater than
			// typeName. For "Document" and "Spec", a new "Image" lands at index 1.
			for (int i = 0; i < m_activeTypes.size(); i++)
			{
				System.String tn = ((com.tormelin.Type) m_activeTypes.get(i)).getDisplayName();
				if (System.String.CompareOrdinal(tn, typeName) > 0)
				{
					insertAt = i;  // insert before greater
					break;
				}
			}
			m_activeTypes.insert(type, insertAt);
			// updateEditor finds the type by searching the rows, so the insert must come first or
			// that lookup would return null.
			updateEditor(typeName, path);
			return insertAt;
		}
		
		public virtual void  updateEditor(System.String typeName, System.String path)
		{
			// Only types that already have rows are found here; the path is written to the project
			// without checking it.
			com.tormelin.Item.Type type = getType(typeName);
			m_project.getAlternateEditorPath(type);
			// We know they're rational to specify this editor, so we don't
			// check to see if the path exists.
			m_project.setAlternateEditorPath(type, path);
		}
		
		public virtual com.tormelin.Item.Type getTypeAt(int row)
		{
			return (com.tormelin.Item.Type) m_activeTypes.get(row);
		}
		
		public virtual com.tormelin.Item.Type getType(System.String displayName)
		{
			for (int i = 0; i < m_activeTypes.size(); i++)
			{
				com.tormelin.Item.Type t = (com.tormelin.Item.Type) m_activeTypes.get(i);
				// Matching is an exact comparison of display names, and the first match wins.
				if (t.getDisplayName().Equals(displayName))
					return t;
			}
			return null;
		}
		
		public virtual int getIndexOfType(com.tormelin.Item.Type type)
		{
			return m_activeTypes.indexOf(type);
		}
		
		/// <summary>
		/// All server types are searched, not just the rows; null is returned when no display name
		/// matches.
		/// </summary>
		public virtual com.tormelin.Type findTypeByDisplayName(System.String displayName)
		{
			com.tormelin.TypeCollection types = m_project.getServer().getTypes();
			for (int i = 0; i < types.size(); i++)
			{
				com.tormelin.Type t = (com.tormelin.Type) types.get(i);
				if (t.getDisplayName().Equals(displayName))
					return t;
			}
			return null;
		}

		// Implementation of ITableModel
		public virtual int getRowCount()
		{
			return m_activeTypes.size();
		}
		
		public virtual int getColumnCount()
		{
			return 2;
		}
		
		public virtual ITableColumn getTableColumn(int col)
		{
			return m_cols[col];
		}
		
		public virtual System.Object getRowObject(int row)
		{
			return m_activeTypes.get(row);
		}
		
		/// <summary> This is a table column editor to represent an alternate file editor for an object type.
		/// </summary>
		public class TypeColumn : ITableColumn
		{
			private ProjectEditorsTableModel enclosingInstance;
			public virtual System.String getColumnDisplayName()
			{
				return Res.getString(ResIDs.ALT_EDITOR_TABLE_TYPE_COL_NAME);
			}
			/// <summary>
			/// Both columns expect rows that are item types and show an empty string for any other
			/// object.
			/// </summary>
			public virtual System.String getDisplayValue(System.Object src)
			{
				if (!(src is com.tormelin.Item.Type))
					return EMPTY;
				com.tormelin.Item.Type type = (com.tormelin.Item.Type) src;
				return type.getDisplayName();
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

			public TypeColumn(ProjectEditorsTableModel enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
		}

		/// <summary> This is a table column editor to represent an alternate file editor for an object type.
		/// </summary>
		public class PathColumn : ITableColumn
		{
			private ProjectEditorsTableModel enclosingInstance;
			public virtual System.String getColumnDisplayName()
			{
				return Res.getString(ResIDs.ALT_EDITOR_TABLE_PATH_COL_NAME);
			}
			public virtual System.String getDisplayValue(System.Object src)
			{
				if (!(src is com.tormelin.Item.Type))
					return EMPTY;
				com.tormelin.Item.Type type = (com.tormelin.Item.Type) src;
				// The path is read from the project each time the cell is drawn, so it always
				// shows the last value written by updateEditor or removeEditor.
				return this.enclosingInstance.m_project.getAlternateEditorPath(type);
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
			public PathColumn(ProjectEditorsTableModel enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
		}
	}
}
