/*
 * Keeps an editable, in-memory list of the process item types that apply to a project, each with
 * the status values chosen as its active states, and shows it as a four-column table. Edits change
 * only this model until doUpdateOfValues writes them to the project. Removed rows wait in a
 * separate deleted list until that write, and re-adding a removed type cancels its pending
 * deletion. Each PIState reads the model's required flag and project when it is built, so that
 * flag must be current before any state is created. isDirty reports whether a write is still
 * pending.
 */
using com.elrevia.tormelin.gui.util;
using System;
using com.elrevia.tormelin.gui.view;
using java.util;
using System.Collections;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model
{
	/// <summary> This is a table model to represent the active process item states for a project.
	/// </summary>
	public class ProcessRulesTableModel : ITableModel
	{
		private const System.String EMPTY = "";
		private ITableColumn[] m_cols = null;
		private com.tormelin.Project m_project;
		/// <summary>
		/// Rows of the table in display order; getRowObject, getPIStateAt and getTypeAt all index
		/// into this list.
		/// </summary>
		private ObjectList m_activePIStates = new ObjectList();
		/// <summary>
		/// Types removed since the last write; doUpdateOfValues disables their states and then
		/// empties this list.
		/// </summary>
		private ObjectList m_deletedPIStates = new ObjectList();
		/// <summary>
		/// Working copy of the project's required flag; it is written back only by
		/// doUpdateOfValues.
		/// </summary>
		private bool m_isProcessItemRequired;
		
		public virtual System.String getErrorMsg()
		{
			// The error applies only when process items are required and no type rows are left,
			// for example after removing every row.
			if (m_isProcessItemRequired && m_activePIStates.size() < 1)
				return Res.getString(ResIDs.PROCESS_RULES_TABLE_MUST_HAVE_ONE_TYPE_ERROR_MSG);
			return null;
		}
		
		/// <summary>
		/// The new state is not added to the table; it is built from the project's current settings
		/// and is not marked dirty.
		/// </summary>
		public virtual com.elrevia.tormelin.gui.model.ProcessRulesTableModel.PIState createPIState(com.tormelin.Item.Type type)
		{
			return new PIState(this, type);
		}
		
		public ProcessRulesTableModel(com.tormelin.Project project)
		{ 
			m_project = project;
			// This must be set before the loop below, because the PIState constructor reads it to
			// decide whether to load active states from the project.
			m_isProcessItemRequired = project.isProcessItemRequired();
			
			// Add all active process item types.
			com.tormelin.TypeCollection types = m_project.getServer().getTypes();
			for (int i = 0; i < types.size(); i++)
			{
				com.tormelin.Type t = (com.tormelin.Type) types.get(i);
				if (t is com.tormelin.Item.Type)
				{
					// Only item types that already count as process item types for this project
					// become rows, in the order the server lists them.
					if (ProcessItem.isProcessItemType(m_project, t))
					{
						m_activePIStates.add(new PIState(this, (com.tormelin.Item.Type) t));
					}
				}
			}
			// The column objects keep a reference to this model and read the rows through it.
			setupColumns();
		}
		
		public virtual void  setIsProcessItemRequired(bool isProcessItemRequired)
		{
			bool was = m_isProcessItemRequired;
			// The flag is updated before new PIStates are built below, so those states start with
			// no active states.
			m_isProcessItemRequired = isProcessItemRequired;
			if (!was && isProcessItemRequired)
			{
				// Turning the requirement on sends every current row through removeType, so all of
				// them wait in the deleted list until the next write.
				while (m_activePIStates.size() > 0)
					removeType(0);
			}
			else if (was && !isProcessItemRequired)
			{
				// Turning it off drops the current rows without marking them deleted and replaces
				// them with every potential process item type on the server.
				m_activePIStates.clear();
				// Add all potential active process item types.
				com.tormelin.TypeCollection types = m_project.getServer().getTypes();
				for (int i = 0; i < types.size(); i++)
				{
					com.tormelin.Type t = (com.tormelin.Type) types.get(i);
					if (ProcessItem.isPotentialProcessItemType(t))
					{
						m_activePIStates.add(new PIState(this, (com.tormelin.Item.Type) t));
					}
				}
			}
		}
		
		/// <summary>
		/// A pending change is a different required flag, any row edited since it was loaded or
		/// persisted, or any deleted row that is still waiting.
		/// </summary>
		public virtual bool isDirty()
		{
			if (m_project.isProcessItemRequired() != m_isProcessItemRequired)
				return true;
			
			for (int i = 0; i < m_activePIStates.size(); i++)
			{
				if (((PIState) m_activePIStates.get(i)).isDirty())
				{
					return true;
				}
			}
			return (m_deletedPIStates.size() > 0);
		}
		
		/// <summary>
		/// Changes are written in this order: the required flag, then each active row, then each
		/// deleted row, and finally one project update if the project reports changes.
		/// </summary>
		public virtual void  doUpdateOfValues()
		{
			// Don't really know (or care) if dirty or not.  Just do it.
			if (m_project.isProcessItemRequired() != m_isProcessItemRequired)
				m_project.setProcessItemRequired(m_isProcessItemRequired);
			for (int i = 0; i < m_activePIStates.size(); i++)
				((PIState) m_activePIStates.get(i)).persist();
			// Because addType takes a re-added type out of this list, no type is both persisted
			// and deleted in one pass.
			for (int i = 0; i < m_deletedPIStates.size(); i++)
				((PIState) m_deletedPIStates.get(i)).delete();
			if (m_project.isDirty())
				m_project.update();
			// The list is cleared only after the project update, so a failure before this point
			// leaves the deletions pending.
			m_deletedPIStates.clear();
		}
		
		/// <summary>
		/// This returns every potential process item type on the server, in server order, whether
		/// or not its row changed.
		/// </summary>
		public virtual com.tormelin.Type[] getChangedTypes()
		{
			System.Collections.ArrayList v = new System.Collections.ArrayList();
			com.tormelin.TypeCollection types = m_project.getServer().getTypes();
			for (int i = 0; i < types.size(); i++)
			{
				com.tormelin.Type t = (com.tormelin.Type) types.get(i);
				if (t is com.tormelin.Item.Type)
				{
					if (ProcessItem.isPotentialProcessItemType((com.tormelin.Item.Type) t))
						v.Add(t);
				}
			}
			com.tormelin.Type[] rval = new com.tormelin.Type[v.Count];
			v.CopyTo(rval);
			return rval;
		}
		
		public virtual com.tormelin.Item.Type getTypeAt(int row)
		{
			return ((PIState) m_activePIStates.get(row)).getType();
		}
		
		public virtual PIState getPIStateAt(int row)
		{
			return (PIState) m_activePIStates.get(row);
		}
		
		/// <summary>
		/// Both lookups compare types with Equals on each row in turn; they return null or -1 when
		/// the type has no row.
		/// </summary>
		public virtual PIState getPIState(com.tormelin.Item.Type type)
		{
			for (int i = 0; i < m_activePIStates.size(); i++)
			{
				PIState ps = (PIState) m_activePIStates.get(i);
				if (ps.getType().Equals(type))
					return ps;
			}
			return null;
		}
		
		public virtual int getIndexOfType(com.tormelin.Item.Type type)
		{
			for (int i = 0; i < m_activePIStates.size(); i++)
			{
				PIState ps = (PIState) m_activePIStates.get(i);
				if (ps.getType().Equals(type))
					return i;
			}
			return - 1;
		}
		
		/// <summary>
		/// The row leaves the table at once, but its type is queued for deletion only if no state
		/// with an equal type is already queued.
		/// </summary>
		public virtual void  removeType(int row)
		{
			PIState ps = getPIStateAt(row);
			m_activePIStates.remove(ps);
			com.tormelin.Item.Type type = ps.getType();
			for (int i = 0; i < m_deletedPIStates.size(); i++)
			{
				PIState t = (PIState) m_deletedPIStates.get(i);
				// Has this type already been deleted from project?
				if (t.getType().Equals(type))
				{
					return ;
				}
			}
			m_deletedPIStates.add(ps);  // defer removal until the values are updated
		}
		
		/// <summary>
		/// Adding a type creates a dirty row with the given active states and keeps the rows sorted
		/// by display name.
		/// </summary>
		public virtual int addType(com.tormelin.Item.Type type, com.tormelin.EnumeratedValue[] activeStates)
		{
			PIState NEW = new PIState(this, type, activeStates);
			com.tormelin.Item.Type newType = NEW.getType();
			System.String newName = newType.getDisplayName();
			int i;
			// If the type was removed earlier and not yet written, its pending deletion is dropped
			// so that the next write persists the new states instead.
			for (i = 0; i < m_deletedPIStates.size(); i++)
			{
				PIState t = (PIState) m_deletedPIStates.get(i);
				if (t.getType().Equals(newType))
				{
					// Something user deleted then added (back)
					m_deletedPIStates.removeAt(i);
					break;
				}
			}
			int insertAt = m_activePIStates.size();  // default to end of list
			// The row goes before the first row whose display name is ordinally greater. For rows
			// "Bug" and "Task", a new "Defect" gets index 1; a name equal to an existing one goes
			// after it.
			for (int j = 0; j < m_activePIStates.size(); j++)
			{
				System.String tn = ((PIState) m_activePIStates.get(j)).getType().getDisplayName();
				if (System.String.CompareOrdinal(tn, newName) > 0)
				{
					insertAt = j;  // insert before greater
					break;
				}
			}
			m_activePIStates.insert(NEW, insertAt);
			return insertAt;
		}
		
		/// <summary>
		/// The row keeps its position and is replaced by a new dirty state, so the next write
		/// applies the given active states.
		/// </summary>
		public virtual void  updateType(com.tormelin.Item.Type type, com.tormelin.EnumeratedValue[] activeStates)
		{
			PIState NEW = new PIState(this, type, activeStates);
			int row = getIndexOfType(type);
			m_activePIStates.removeAt(row);
			m_activePIStates.insert(NEW, row);
		}
		
		/// <summary> Determines whether a status value may be used as an active state:
		///  disabled values never qualify, and the close state is excluded while
		///  customizable close states are allowed.
		/// </summary>
		public virtual bool isPotentialProcessItemActiveState(com.tormelin.Item.Type type, com.tormelin.EnumeratedValue ev)
		{
			bool allowCustomizableCloseStates = true;
			if (ev.isDisabled())
				return false;
			com.tormelin.Server server = type.getServer();
			// XOR with true inverts the equality test. An enabled value that equals the close
			// state gives true ^ true = false, and any other enabled value gives true.
			return ev.Equals(ProcessItem.getCloseState(type)) ^ allowCustomizableCloseStates;
		}
		
		private void  setupColumns()
		{
			// The array order sets the column indices used by getTableColumn; getColumnCount
			// returns the same count of 4.
			m_cols = new ITableColumn[4];
			m_cols[0] = new TypeColumn(this);
			m_cols[1] = new StatusPropertyColumn(this);
			m_cols[2] = new ActiveStatesColumn(this);
			m_cols[3] = new CloseStateColumn(this);
		}
		
		// Implementation of ITableModel
		public virtual int getRowCount()
		{
			return m_activePIStates.size();
		}
		public virtual int getColumnCount()
		{
			return 4;
		}
		public virtual ITableColumn getTableColumn(int col)
		{
			return m_cols[col];
		}
		public virtual System.Object getRowObject(int row)
		{
			return m_activePIStates.get(row);
		}
		
		/// <summary>
		/// <p>The item state model.</p>
		/// </summary>
		public class PIState
		{
			private ProcessRulesTableModel enclosingInstance;
			private com.tormelin.EnumeratedProperty m_statusProperty;
			/// <summary>
			/// Values of the status property that are enabled as active states; persist writes
			/// exactly this set to the project.
			/// </summary>
			private com.tormelin.EnumeratedValue[] m_activeStates;
			/// <summary>
			/// Every value of the status property; delete and persist disable any of these that are
			/// enabled before anything else is written.
			/// </summary>
			public com.tormelin.EnumeratedValue[] m_allValues;
			private com.tormelin.EnumeratedValue m_closeState;
			/// <summary>
			/// True only when the state was built with explicit active states and has not been
			/// persisted since.
			/// </summary>
			private bool m_dirty;
			
			/// <summary>
			/// The chained constructor first loads the status property and the project's current
			/// settings; this body then overwrites the active states and marks the state dirty.
			/// </summary>
			public PIState(ProcessRulesTableModel enclosingInstance, com.tormelin.Item.Type type, com.tormelin.EnumeratedValue[] activeStates) : this(enclosingInstance, type)
			{
				this.enclosingInstance = enclosingInstance;
				m_activeStates = activeStates;
				m_dirty = true;
			}
			
			public PIState(ProcessRulesTableModel enclosingInstance, com.tormelin.Item.Type type)
			{
				this.enclosingInstance = enclosingInstance;
				m_dirty = false;
				m_statusProperty = ProcessItem.getStatusProperty(type);
				m_allValues = m_statusProperty.getAllValues();
				m_closeState = ProcessItem.getCloseState(type);
				// When process items are not required, a new state starts with no active states
				// and does not ask the project.
				if (!enclosingInstance.m_isProcessItemRequired)
				{
					m_activeStates = new com.tormelin.EnumeratedValue[0];
				}
				else
				{
					// Otherwise the active states are the status values the project has enabled,
					// kept in the order of the property's values.
					System.Collections.IList vactive = new System.Collections.ArrayList();
					for (int i = 0; i < m_allValues.Length; i++)
					{
						com.tormelin.EnumeratedValue ev = m_allValues[i];
						if (enclosingInstance.m_project.isActiveProcessItemStateEnabled(ev))
							vactive.Add(ev);
					}
					m_activeStates = new com.tormelin.EnumeratedValue[vactive.Count];
					for (int i = 0; i < vactive.Count; i++)
					{
						m_activeStates[i] = (com.tormelin.EnumeratedValue) vactive[i];
					}
				}
			}
			
			public virtual com.tormelin.EnumeratedProperty getStatusProperty()
			{
				return m_statusProperty;
			}
			
			public virtual com.tormelin.EnumeratedValue[] getActiveStates()
			{
				return m_activeStates;
			}
			
			/// <summary>
			/// Display names are joined with ", ", so "Open" and "In Progress" give "Open, In
			/// Progress"; an empty array gives an empty string.
			/// </summary>
			public virtual System.String getActiveStatesString()
			{
				System.String buffer = EMPTY;
				for (int i = 0; i < m_activeStates.Length; i++)
				{
					System.String name = m_activeStates[i].getDisplayName();
					if (i == 0)
						buffer = name;
					else
						buffer = buffer + ", " + name;
				}
				return buffer;
			}
			
			public virtual com.tormelin.EnumeratedValue getCloseState()
			{
				return m_closeState;
			}
			
			public virtual com.tormelin.Item.Type getType()
			{
				// The type comes back from the status property rather than from the constructor
				// argument.
				return (com.tormelin.Item.Type) m_statusProperty.getType();
			}
			
			/// <summary>
			/// Disabling every enabled value of the status property removes the type's active
			/// states from the project; the dirty flag is neither checked nor changed.
			/// </summary>
			public virtual void  delete()
			{
				for (int i = 0; i < m_allValues.Length; i++)
				{	// Disable any (all)
					com.tormelin.EnumeratedValue ev = m_allValues[i];
					if (enclosingInstance.m_project.isActiveProcessItemStateEnabled(ev))
						enclosingInstance.m_project.setActiveProcessItemStateEnabled(ev, false);
				}
			}
			
			/// <summary>
			/// Writing clears all of the type's enabled values and then enables only
			/// m_activeStates, so any value that was left out ends up disabled.
			/// </summary>
			public virtual void  persist()
			{
				if (!m_dirty)
					return ;
				for (int i = 0; i < m_allValues.Length; i++)
				{	// Disable any (all)
					com.tormelin.EnumeratedValue ev = m_allValues[i];
					if (enclosingInstance.m_project.isActiveProcessItemStateEnabled(ev))
						enclosingInstance.m_project.setActiveProcessItemStateEnabled(ev, false);
				}
				for (int i = 0; i < m_activeStates.Length; i++)
				{
					com.tormelin.EnumeratedValue ev = m_activeStates[i];
					enclosingInstance.m_project.setActiveProcessItemStateEnabled(ev, true);
				}
				// Clearing the flag makes another call to persist do nothing until the state is
				// rebuilt.
				m_dirty = false;
			}
			
			public virtual bool isDirty()
			{
				return m_dirty;
			}
		}
		
		/// <summary> This is a table column editor to represent a process item state for a process item type.
		/// </summary>
		public class TypeColumn : ITableColumn
		{
			private ProcessRulesTableModel enclosingInstance;
			public virtual System.String getColumnDisplayName()
			{
				return Res.getString(ResIDs.PROCESS_RULES_TABLE_TYPE_COL_NAME);
			}
			public virtual System.String getDisplayValue(System.Object src)
			{
				// Each column gets PIState rows from getRowObject and shows an empty string for
				// any other object.
				if (!(src is PIState))
					return EMPTY;
				PIState state = (PIState) src;
				com.tormelin.Item.Type type = state.getType();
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
			public TypeColumn(ProcessRulesTableModel enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
		}
		
		/// <summary> This is a table column editor to represent a process item state for a process item type.
		/// </summary>
		public class StatusPropertyColumn : ITableColumn
		{
			private ProcessRulesTableModel enclosingInstance;
			public virtual System.String getColumnDisplayName()
			{
				return Res.getString(ResIDs.PROCESS_RULES_TABLE_STATUS_PROPERTY_COL_NAME);
			}
			public virtual System.String getDisplayValue(System.Object src)
			{
				if (!(src is PIState))
					return EMPTY;
				PIState state = (PIState) src;
				// This column shows the display name of the status property that supplies the
				// type's states.
				com.tormelin.EnumeratedProperty prop = state.getStatusProperty();
				return prop.getDisplayName();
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
			public StatusPropertyColumn(ProcessRulesTableModel enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
		}
		
		/// <summary> This is a table column editor to represent a process item state for a process item type.
		/// </summary>
		public class ActiveStatesColumn : ITableColumn
		{
			private ProcessRulesTableModel enclosingInstance;
			public virtual System.String getColumnDisplayName()
			{
				return Res.getString(ResIDs.PROCESS_RULES_TABLE_RESTRICTED_STATES_COL_NAME);
			}
			public virtual System.String getDisplayValue(System.Object src)
			{
				if (!(src is PIState))
					return EMPTY;
				PIState state = (PIState) src;
				// The active states are joined into one comma-separated cell by
				// PIState.getActiveStatesString.
				return state.getActiveStatesString();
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
			public ActiveStatesColumn(ProcessRulesTableModel enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
		}
		
		/// <summary> This is a table column editor to represent a process item state for a process item type.
		/// </summary>
		public class CloseStateColumn : ITableColumn
		{
			private ProcessRulesTableModel enclosingInstance;
			public virtual System.String getColumnDisplayName()
			{
				return Res.getString(ResIDs.PROCESS_RULES_TABLE_CLOSE_STATE_COL_NAME);
			}
			public virtual System.String getDisplayValue(System.Object src)
			{
				if (!(src is PIState))
					return EMPTY;
				PIState state = (PIState) src;
				// The close state is read once when the PIState is built, so this cell does not
				// follow later changes in the project.
				com.tormelin.EnumeratedValue closeState = state.getCloseState();
				return closeState.getDisplayName();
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
			public CloseStateColumn(ProcessRulesTableModel enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
		}
	}
}
