namespace com.elrevia.tormelin.gui.model
{
	
	/// <summary>Model for processing properties to be used as table columns.</summary>
	public class PropertyColumn : ITableColumn
	{
		/// <summary>Class constructor, creates a new table column for this property.</summary>
		public PropertyColumn(com.tormelin.Property prop) : this(prop, false, null)
		{
		}
		
		/// <summary>Class constructor, creates a new table column for this property.</summary>
		public PropertyColumn(com.tormelin.Property prop, bool forHistory, System.String title)
		{
			m_title = title;
			m_forHistory = forHistory;
			setProperty(prop);
		}
		
		/// <summary>Gets the display for the column for the given row object.
		/// This value will appear in the cell for the specified row.</summary>
		public virtual System.String getDisplayValue(System.Object src)
		{
			// Rows that are not ViewMembers, or a column without a property, show an empty cell
			// instead of failing.
			if (src is com.tormelin.ViewMember && m_prop != null)
			{
				com.tormelin.ViewMember vm = (com.tormelin.ViewMember) src;
				// History rows use their own formatting of the same property value.
				if (m_forHistory)
					return SDKDisplayNames.getShortDisplayValueForHistory(vm, m_prop);
				else
					return SDKDisplayNames.getShortDisplayValue(vm, m_prop);
			}
			return EMPTY_STRING;
		}
		
		/// <summary>Gets the display for the column header.</summary>
		public virtual System.String getColumnDisplayName()
		{
			// An explicit title, even an empty one, overrides the property's display name.
			if (m_title != null)
				return m_title;
			
			if (m_prop != null)
				return SDKDisplayNames.getPropertyDisplayName(m_prop);
			
			return EMPTY_STRING;
		}

		/// <summary>Gets the icon to use for the property value based on a ViewMember</summary>
		public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(System.Object src)
		{
			if (src is com.tormelin.ViewMember && m_prop != null)
			{
				com.tormelin.ViewMember vm = (com.tormelin.ViewMember) src;
				
				// if the vm is new, set the appropriate icon.
				try
				{
					// New items only get an icon when they are files or folders; the lock icon is
					// never shown for them.
					if (vm.isNew())
					{
						if (SDKTypeUtils.isFile(((com.tormelin.TypedResource) vm).getType()) || SDKTypeUtils.isFolder(((com.tormelin.TypedResource) vm).getType()))
						{
							if (com.elrevia.tormelin.gui.view.ItemPropertyIcons.hasIcon(m_prop))
								return com.elrevia.tormelin.gui.view.ItemPropertyIcons.getItemIcon(vm, m_prop);
						}
					}
					else
					{
						if (m_isLocker)
						{
							// Locker id -1 means unlocked; any other id is compared with the
							// current session user to tell "my lock" from someone else's.
							int id = ((com.tormelin.TypedResource) vm).getIntegerValue(((com.tormelin.TypedResource) vm).getType().getProperties().find("ExclusiveLocker")); // NOI18N
							
							if (id == - 1)
								return m_unlocked;
							else if (((com.tormelin.TypedResource) vm).getServer().getSession().getUser().getID() == (int) id)
								return m_mylock;
							else
								return m_locked;
						}
						else
						{
							if (com.elrevia.tormelin.gui.view.ItemPropertyIcons.hasIcon(m_prop))
								return com.elrevia.tormelin.gui.view.ItemPropertyIcons.getItemIcon(vm, m_prop);
						}
					}
				}
				catch (System.Exception e)
				{
				}
			}
			return null;
		}
		
		/// <summary>Gets information on how the value should be horizontally aligned</summary>
		public virtual HAlign getHorizontalAlignment()
		{
			if (m_prop == null)
				return com.elrevia.tormelin.gui.model.HAlign.LEADING;
			return SDKDisplayNames.getHorizontalAlignment(m_prop);
		}

		/// <summary>Gets option indicating if the value of the column should be drawn bold.</summary>
		public virtual bool isBold(System.Object rowObject)
		{
			if (!m_forHistory)
			{
				// History rows are never bold; otherwise an overridden merge action wins over the
				// unread check.
				if (rowObject is com.tormelin.Item && isOverriddenMergeAction((com.tormelin.Item) rowObject))
					return true;
				if (rowObject is com.tormelin.ViewMember)
					return isUnReadStatus((com.tormelin.ViewMember) rowObject);
			}
			return false;
		}
		
		/// <summary>Returns true of the column has a property that matches the passed in property id.</summary>
		public virtual bool isPropertyID(int pid)
		{
			if (m_prop == null)
				return false;
			return (pid == m_prop.getID());
		}
		
		/// <summary>Gets the current property for this column.</summary>
		public virtual com.tormelin.Property getProperty()
		{
			return m_prop;
		}
		
		/// <summary>Sets the current property for this column.</summary>
		public virtual void  setProperty(com.tormelin.Property prop)
		{
			m_prop = prop;
			// The lock column is recognised by name, case-insensitively; the three lock icons are
			// built only for it, so they stay null on other columns.
			if (prop != null && System.String.Equals(prop.getName(), "ExclusiveLocker", System.StringComparison.OrdinalIgnoreCase))
			{
				m_isLocker = true;
				m_mylock = new com.elrevia.tormelin.gui.view.IconInfo(MYLOCK_ICON_FILE, 0);
				m_unlocked = new com.elrevia.tormelin.gui.view.IconInfo(UNLOCKED_ICON_FILE, 0);
				m_locked = new com.elrevia.tormelin.gui.view.IconInfo(LOCKED_ICON_FILE, 0);
			}
			else
				m_isLocker = false;
		}
		
		/// <summary>Sets the current title for this column.</summary>
		public virtual void  setTitle(System.String title)
		{
			m_title = title;
		}
		
		/// <summary>Determines if the action in merge is overridden</summary>
		private bool isOverriddenMergeAction(com.tormelin.Item item)
		{
			if (m_prop is com.tormelin.viewcomparemerge.MergeActionProperty)
			{
				// Only reached for merge-action columns; assumes the item type has the
				// VCMIsActionOverridden property.
				com.tormelin.viewcomparemerge.IsActionOverriddenProperty overriddenProp = (com.tormelin.viewcomparemerge.IsActionOverriddenProperty) item.getType().getProperties().find("VCMIsActionOverridden"); // NOI18N
				System.Object val;
				
				val = item.getValue(overriddenProp);
				if (val == null)
					return false;
				
				com.tormelin.EnumeratedValue[] evs = (com.tormelin.EnumeratedValue[]) val;
				// Only the first enumerated value is compared with the YES code; an empty array
				// counts as not overridden.
				if (evs.Length > 0)
					return evs[0].getCode() == overriddenProp.YES_VALUE.getCode();
			}
			return false;
		}
		
		/// <summary>Determines the ReadStatus and sets bold accordingly</summary>
		private static bool isUnReadStatus(com.tormelin.ViewMember item)
		{
			if (item != null)
			{
				try
				{
					// Types without a ReadStatus property are never treated as unread, and errors
					// also count as read.
					if (item.getType().getProperties().find("ReadStatus") != null)
					// NOI18N
						return item.isUnread();
				}
				catch (System.Exception e)
				{
				}
			}
			return false;
		}
		
		// ----------------------
		// Instance Variables
		// ----------------------
		private const System.String MYLOCK_ICON_FILE = "MyLock.gif";
		private const System.String UNLOCKED_ICON_FILE = "Unlocked.gif";
		private const System.String LOCKED_ICON_FILE = "Locked.gif";
		private static readonly System.String EMPTY_STRING = ""; // NOI18N
		
		private com.tormelin.Property m_prop = null;
		private com.elrevia.tormelin.gui.view.IconInfo m_mylock;
		private com.elrevia.tormelin.gui.view.IconInfo m_unlocked;
		private com.elrevia.tormelin.gui.view.IconInfo m_locked;
		private bool m_isLocker = false;
		private bool m_forHistory = false;
		private System.String m_title = null;
	}
}
