namespace com.elrevia.tormelin.gui.model
{
	/// <summary>Editor model for an enumerated property and ascociated EnumeratedValue objects.</summary>
	public class PropertyEnumEditorModel : ITableModel
	{
		/// <summary>Class constructor, creates a new enumerated property editor.</summary>
		public PropertyEnumEditorModel()
		{
			m_prop = null;
			m_defaultCode = (- 1);
			m_isMulti = false;
			m_isBoolean = false;
			m_defaultIsTrue = true;
			m_validDefaults = null;
			m_allValues = new java.util.Vector();
			// Default values start as a shared empty array, so length checks never see null.
			m_defaultValues = m_emptyValues;
			fixColumns();
		}
		
		public virtual void  setIsBoolean(bool isBoolean)
		{
			m_isBoolean = isBoolean;
		}
		
		public virtual bool isBoolean()
		{
			return m_isBoolean;
		}
		
		public virtual void  setProperty(com.tormelin.Property prop)
		{
			// Earlier state is cleared first, so a rejected or null property leaves no stale
			// values, though m_prop keeps its old value when an exception is thrown.
			m_defaultValues = m_emptyValues;
			m_defaultCode = (- 1);
			m_allValues.removeAllElements();
			m_validDefaults = null;

			if (prop != null && prop is com.tormelin.EnumeratedProperty)
			{
				// we cast to EnumeratedProperty so that when used in conjunction
				// with the SDK subclass of this viewer, the method that allows
				// the GUI to simulate the behavior of setting a property to a
				// specific EnumeratedValue can be called without any use of
				// the getSimulator method.
				m_prop = (com.tormelin.EnumeratedProperty) prop;
				
				//  Multi-selectable flag
				m_isMulti = m_prop.isMultiSelectable();
				
				setIsBoolean(prop is com.tormelin.BooleanProperty);
				
				if (prop is com.tormelin.BooleanProperty)
				{
					com.tormelin.BooleanProperty bp = (com.tormelin.BooleanProperty) prop;
					m_defaultIsTrue = bp.getDefaultValue();
				}
				
				// Values are loaded in the property's sorted order, which gives the starting row
				// order.
				m_defaultValues = m_prop.getDefaultValues();
				
				com.tormelin.EnumeratedValue[] ev = m_prop.getSortedValues();
				for (int i = 0; i < ev.Length; i++)
					m_allValues.addElement(ev[i]);
				m_validDefaults = getEnabledEnums();
			}
			else if (prop != null)
				throw new java.lang.IllegalArgumentException(PROP_NOT_ENUM_EXCEPTION + prop.getName());
			else
				m_prop = null;
		}
		
		public virtual com.tormelin.EnumeratedProperty getProperty()
		{
			return m_prop;
		}
		
		public virtual int getDefaultCode()
		{
			return m_defaultCode;
		}
		
		public virtual com.tormelin.EnumeratedValue getDefaultValue()
		{
			// With several defaults only the first is returned; with none, null.
			return (m_defaultValues.Length <= 0)?null:m_defaultValues[0];
		}
		
		public virtual bool isDefaultValue(com.tormelin.EnumeratedValue ev)
		{
			for (int i = 0; i < m_defaultValues.Length; i++)
				if (ev.getCode() == m_defaultValues[i].getCode())
					return true;
			return false;
		}
		
		public virtual com.tormelin.EnumeratedValue[] getDefaultValues()
		{
			return m_defaultValues;
		}
		
		public virtual System.String getDefaultValuesString()
		{
			System.String str = ""; // NOI18N
			// For example, defaults Low and High give "Low, High"; no defaults give "".
			for (int i = 0; i < m_defaultValues.Length; i++)
				if (i == 0)
					str = m_defaultValues[i].getDisplayName();
				else
					str = str + ", " + m_defaultValues[i].getDisplayName(); // NOI18N
			return str;
		}
		
		public virtual void  setDefaultValues(com.tormelin.EnumeratedValue[] defaultValues)
		{
			m_defaultValues = defaultValues;
		}
		
		public virtual bool getisMulti()
		{
			return m_isMulti;
		}
		
		/// <summary>Enables this model to properly handle multi-selectable items.</summary>
		public virtual void  setIsMulti(bool isMulti)
		{
			m_isMulti = isMulti;
			// Leaving multi-select mode keeps only the first default, so a single-select property
			// never has more than one.
			if (!m_isMulti && m_defaultValues != null && m_defaultValues.Length > 1)
				m_defaultValues = new com.tormelin.EnumeratedValue[] {m_defaultValues[0]};
		}
		
		/// <summary>Sets the boolean default</summary>
		public virtual void  setDefaultIsTrue(bool defaultIsTrue)
		{
			m_defaultIsTrue = defaultIsTrue;
		}
		
		/// <summary>Gets the currently valid defaults</summary>
		public virtual com.tormelin.EnumeratedValue[] getValidDefaults()
		{
			return m_validDefaults;
		}
		
		/// <summary>Gets the value that should default for a boolean property when either
		/// TRUE or FALSE is applied</summary>
		public virtual bool getDefaultIsTrue()
		{
			return m_defaultIsTrue;
		}
		
		/// <summary>Determines if the property permits the specification of additional property values.</summary>
		public virtual bool isPropertyRestricted()
		{
			if (m_prop != null)
				return m_prop.isRestricted();
			return false;
		}
		
		/// <summary>Gets the defined EnumeratedValue objects.</summary>
		public virtual com.tormelin.EnumeratedValue[] getEnumeratedValues()
		{
			// Returns a copy, so callers cannot change the model's order through it.
			com.tormelin.EnumeratedValue[] retValue = new com.tormelin.EnumeratedValue[m_allValues.size()];
			m_allValues.copyInto((object[]) retValue);
			return retValue;
		}

		/// <summary>Gets the enabled Enumerated Values.</summary>
		public virtual com.tormelin.EnumeratedValue[] getEnabledEnums()
		{
		    java.util.Vector temp = new java.util.Vector();

		    for (int i = 0; i < m_allValues.size(); i++)
			{
				com.tormelin.EnumeratedValue ev = (com.tormelin.EnumeratedValue) m_allValues.elementAt(i);
				if (ev.isEnabled())
				    temp.addElement(ev);
			}

		    com.tormelin.EnumeratedValue[] retValue = new com.tormelin.EnumeratedValue[temp.size()];
		    temp.copyInto((object[]) retValue);
		    return retValue;
		}

		/// <summary>Adds a EnumeratedValue item.</summary>
		public virtual void  addEnum(com.tormelin.EnumeratedValue value)
		{
			m_allValues.add(value);
			// The null old parent places the new value in the hierarchy before the default is
			// checked again.
			parentChanged(null, value);
			updateDefault();
		}
		
		/// <summary>Assures that there is a unique valid (enabled) default value</summary>
		private void  updateDefault()
		{
			// Multi-select properties keep their defaults as they are, and m_validDefaults is not
			// refreshed for them.
			if (m_isMulti)
				return;
			java.util.Vector enabled = new java.util.Vector();
			for (int i = 0; i < m_allValues.size(); i++)
			{
				com.tormelin.EnumeratedValue ev = (com.tormelin.EnumeratedValue) m_allValues.get(i);
				if (ev.isEnabled())
					enabled.add(ev);
			}
			com.tormelin.EnumeratedValue defValue = null;
			// A single default is kept only while it is still enabled; otherwise the first enabled
			// value takes its place, or there is no default when nothing is enabled.
			if (m_defaultValues.Length == 1)
			{
				defValue = m_defaultValues[0];
				if (!enabled.contains(defValue))
					defValue = null;
			}
			if (defValue == null && enabled.size() > 0)
				defValue = (com.tormelin.EnumeratedValue) enabled.get(0);
			m_validDefaults = new com.tormelin.EnumeratedValue[enabled.size()];
			for (int i = 0; i < enabled.size(); i++)
				m_validDefaults[i] = (com.tormelin.EnumeratedValue) enabled.get(i);
			if (defValue == null)
				m_defaultValues = new com.tormelin.EnumeratedValue[0];
			else
				m_defaultValues = new com.tormelin.EnumeratedValue[] {defValue};
		}
		
		/// <summary>Modifies the EnumeratedValue at the specified position.</summary>
		public virtual void  modifyEnum(com.tormelin.EnumeratedValue enumval, int row)
		{
			m_allValues.setElementAt(enumval, row);
			updateDefault();
		}
		
		/// <summary>Re-builds the hierarchy for the given types.</summary>
		public virtual void  parentChanged(com.tormelin.EnumeratedValue oldParent, com.tormelin.EnumeratedValue ev)
		{
			// The value's current parent is read before assignParent changes it, and it decides
			// where the value moves.
			com.tormelin.EnumeratedValue parent = ev.getParentValue();

			// Check to make sure that the parent has really changed
			if (oldParent == parent)
				return;

			// The old parent is put back before moving, because moveEnum sets the final parent
			// itself.
			ev.assignParent(oldParent);
			// With no parent the value moves beside row 0 at top level; with a parent it becomes
			// that parent's child.
			if (parent == null)
				moveEnum(ev, 0, false);
			else
			{
				int newParentIndex = m_allValues.indexOf(parent);
				moveEnum(ev, newParentIndex, true);
			}
		}
		
		/// <summary>Locates the last progeny index for the specified row. </summary>
		private int findRowOfLastProgeny(int row)
		{
			PropertyEnumEditorModel _enclosing = this;
			// -1 (not found) passes straight through, so a missing child never extends the range.
			if (row == (- 1))
				return - 1;
			com.tormelin.EnumeratedValue ev = (com.tormelin.EnumeratedValue) m_allValues.get(row);
			com.tormelin.EnumeratedValue[] children = ev.getChildValues();
			for (int i = 0; i < children.Length; i++)
			{
				int childIndex = m_allValues.indexOf(children[i]);
				int lastProgenyIndex = _enclosing.findRowOfLastProgeny(childIndex);
				// Recursion goes down the child tree; the result is the highest row any descendant
				// occupies, assuming the tree has no cycles.
				if (lastProgenyIndex > row)
					row = lastProgenyIndex;
			}
			return row;
		}
		
		/// <summary>Moves an item to the specified position.</summary>
		public virtual void  moveEnum(com.tormelin.EnumeratedValue sourceEv, int row)
		{
			moveEnum(sourceEv, row, false);
		}
		
		/// <summary>Moves an item to the specified position.</summary>
		public virtual void moveEnum(com.tormelin.EnumeratedValue sourceEv, int row, bool childOf)
		{
			// The row is clamped into range; an empty list makes row -1, and then oldOrder is also
			// -1, so nothing happens.
			if (row < 0)
				row = 0;
			if (row >= m_allValues.size())
				row = m_allValues.size() - 1;

			// Get the Old Index of the Enumerated value Being moved
			int oldOrder = m_allValues.indexOf(sourceEv);
			if (oldOrder >= 0)
			{
				// Get Enumerated Value at the new Index
				com.tormelin.EnumeratedValue targetEv = (com.tormelin.EnumeratedValue) m_allValues.get(row);
				
				// Move both the item and all of it's Progeny	   
				// vector to store ev and it's sub-tree
				java.util.Vector subTreeValues = new java.util.Vector();
				int lastProgenyIndex = findRowOfLastProgeny(oldOrder);
				// A value cannot be moved onto a row inside its own subtree.
				if (row > oldOrder && row <= lastProgenyIndex)
					return;
				// Removing at oldOrder each time takes the whole contiguous subtree, since later
				// entries shift down.
				for (int i = oldOrder; i <= lastProgenyIndex; i++)
				{
					System.Object o = m_allValues.get(oldOrder);
					subTreeValues.add(o);
					m_allValues.remove(o);
				}

				//Get the new Index of the target Enumerated Value
				row = m_allValues.indexOf(targetEv);
				//Find the Row of this Enumerated Values last progeny
				row = findRowOfLastProgeny(row);
				//add 1 to take row after last progeny
				row = row + 1;

				//assign targetEv as new parent if the sourceEv was dropped on it
				//assign the parent of targetEv as the parent of sourceEv to stay at the same level
				sourceEv.assignParent(!childOf?targetEv.getParentValue():targetEv);
				// The subtree goes in after the target's last descendant, so the target's own
				// subtree stays together; childOf makes the target the parent, otherwise it
				// becomes a sibling.
				for (int i = 0; i < subTreeValues.size(); i++)
				{
					System.Object o = subTreeValues.get(i);
					m_allValues.insertElementAt(o, row + i);
				}
			}
		}
		
		/// <summary>Removes the item at the specified position.</summary>
		public virtual void  removeEnumAt(int row)
		{
			com.tormelin.EnumeratedValue ev = (com.tormelin.EnumeratedValue) m_allValues.get(row);
			// Detaching the parent before removal keeps the parent's child list from pointing at a
			// missing row; the value's own children stay in the list.
			ev.assignParent(null);
			m_allValues.removeElementAt(row);
			updateDefault();
		}
		
		/// <summary>Gets the number of rows in the table.</summary>
		public virtual int getRowCount()
		{
			return m_allValues.size();
		}
		
		/// <summary>Gets the number of columns in the table</summary>
		public virtual int getColumnCount()
		{
			return 2;
		}
		
		/// <summary>Gets a particular column based on the row definition</summary>
		public virtual ITableColumn getTableColumn(int col)
		{
			return m_columns[col];
		}
		
		/// <summary>Gets the row object for the specified row, usually the EnumeratedValue object, but could be another
		/// depending on what is keyed of in the main view.  Do not assume to always have a value.</summary>
		public virtual System.Object getRowObject(int row)
		{
			// Out-of-range rows give null rather than throwing, unlike PropertyComboModel.
			if (row >= 0 && row < m_allValues.size())
				return m_allValues.elementAt(row);
			return null;
		}
		
		/// <summary>Gets the row that a particular object is at.</summary>
		public virtual int getRowOf(System.Object o)
		{
			return m_allValues.indexOf(o);
		}
		
		/// <summary>Prepares the column information for this additional view</summary>
		private void  fixColumns()
		{
			m_columns = new ITableColumn[2];
			m_columns[0] = new PropertyEnumEditorModel_Anonymous1(this);
			m_columns[1] = new PropertyEnumEditorModel_Anonymous2(this);
		}
		
		private class PropertyEnumEditorModel_Anonymous1 : ITableColumn
		{
			public PropertyEnumEditorModel_Anonymous1(PropertyEnumEditorModel enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void  InitBlock(PropertyEnumEditorModel enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private PropertyEnumEditorModel enclosingInstance;
			/// <summary>Gets the data as it should be displayed</summary>
			public virtual System.String getDisplayValue(System.Object rowObject)
			{
				if (rowObject != null && rowObject is com.tormelin.EnumeratedValue)
				{
					com.tormelin.EnumeratedValue ev = (com.tormelin.EnumeratedValue) rowObject;
					// Disabled values use a resource pattern where {0} is the numeric code, so
					// they look different in the code column.
					System.String pattern = ev.isEnabled()?"{0}":Res.getString(ResIDs.DISABLED_ENUM_DISPLAY); // NOI18N
					return java.text.MessageFormat.format(pattern, new System.Object[] {new java.lang.Integer(ev.getCode())});
				}
				return ""; // NOI18N
			}

			/// <summary>Gets the header text for the table</summary>
			public virtual System.String getColumnDisplayName()
			{
				return Res.getString(ResIDs.ENUM_CODE_COLUMN_NAME);
			}

			/// <summary>Determines how the column data should be aligned</summary>
			public virtual HAlign getHorizontalAlignment()
			{
				return com.elrevia.tormelin.gui.model.HAlign.LEADING;
			}

			/// <summary>Gets the icon for the row when it is needed.</summary>
			public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(System.Object rowObject)
			{
				return null;
			}

			/// <summary>Indicates if the cell should be bold.</summary>
			public virtual bool isBold(System.Object rowObject)
			{
				return false;
			}
		}
		private class PropertyEnumEditorModel_Anonymous2 : ITableColumn
		{
			public PropertyEnumEditorModel_Anonymous2(PropertyEnumEditorModel enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void  InitBlock(PropertyEnumEditorModel enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private PropertyEnumEditorModel enclosingInstance;
			/// <summary>Gets the visual representation for the row</summary>
			public virtual System.String getDisplayValue(System.Object rowObject)
			{
				if (rowObject != null && rowObject is com.tormelin.EnumeratedValue)
				{
					com.tormelin.EnumeratedValue ev = (com.tormelin.EnumeratedValue) rowObject;
					return EnumPropertyEditorModel.getValueDisplay(ev);
				}
				return ""; // NOI18N
			}

			/// <summary>Gets the header display value for the column</summary>
			public virtual System.String getColumnDisplayName()
			{
				return Res.getString(ResIDs.NAME_COLUMN_NAME);
			}

			/// <summary>Determines how the text should be aligned.</summary>
			public virtual HAlign getHorizontalAlignment()
			{
				return com.elrevia.tormelin.gui.model.HAlign.LEADING;
			}

			/// <summary>Gets a specific icon if any for the table column.</summary>
			public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(System.Object rowObject)
			{
				return null;
			}

			/// <summary>Determines if the column value should be bolded.</summary>
			public virtual bool isBold(System.Object rowObject)
			{
				return false;
			}
		}

		private const System.String EMPTY = ""; // NOI18N

		private const System.String PROP_NOT_ENUM_EXCEPTION = "property is not of type enumerated: ";
		// NOI18N
		
		// The model values
		private java.util.Vector m_allValues;
		private ITableColumn[] m_columns;
		private com.tormelin.EnumeratedProperty m_prop;
		private int m_defaultCode;
		
		private static com.tormelin.EnumeratedValue[] m_emptyValues = new com.tormelin.EnumeratedValue[0];
		private com.tormelin.EnumeratedValue[] m_defaultValues;
		private bool m_isMulti;
		private bool m_isBoolean;
		private bool m_defaultIsTrue;
		private com.tormelin.EnumeratedValue[] m_validDefaults;
	}
}
