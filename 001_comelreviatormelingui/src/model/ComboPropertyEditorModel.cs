namespace com.elrevia.tormelin.gui.model
{
	using IconInfo = com.elrevia.tormelin.gui.view.IconInfo;
	
	/// <summary>Model for a combobox used in Property sheets.  This model manages arrays of names, integers, 
	/// and the mapping between the two
	/// 
	/// </summary>
	public abstract class ComboPropertyEditorModel
	{
		/// <summary>Constructor - creates a model without an initial value
		/// 
		/// </summary>
		public ComboPropertyEditorModel()
		{
			m_sort = false;
			m_blankSelection = false;
		}
		
		/// <summary>Constructor - sets the initial value the model starts with
		/// 
		/// </summary>
		/// <param name="initValue">the value to start with
		/// </param>
		public ComboPropertyEditorModel(System.Int32 initValue, bool sort)
		{
			m_sort = false;
			m_blankSelection = false;
			m_initialValue = new int[]{initValue};
			m_sort = sort;
		}
		
		/// <summary>Constructor - sets the initial values the model starts with
		/// 
		/// </summary>
		/// <param name="initValues">the values to start with
		/// </param>
		public ComboPropertyEditorModel(System.Int32[] initValues, bool sort)
		{
			m_sort = false;
			m_blankSelection = false;
			m_initialValue = initValues;
			m_sort = sort;
		}
		
		/// <summary>Constructor - sets the initial values the model starts with
		/// 
		/// </summary>
		/// <param name="initValues">the values to start with
		/// </param>
		public ComboPropertyEditorModel(System.Int32[] initValues, bool sort, bool blankSelection)
		{
			m_sort = false;
			m_blankSelection = false;
			m_sort = sort;
			m_blankSelection = blankSelection;
			if (m_blankSelection)
			{
				// With a blank selection the passed initial values are ignored and replaced by the
				// -1 marker, which getIndexesFor later skips.
				m_initialValue = new int[]{BLANK_SELECTION};
			}
			else
			{
				m_initialValue = initValues;
			}
		}
		
		/// <summary>Returns all the possible values
		/// 
		/// </summary>
		/// <returns> all the possible enumerated values
		/// 
		/// </returns>
		public virtual int[] getValues()
		{
			return m_values;
		}
		
		/// <summary>Returns all the possible names
		/// 
		/// </summary>
		/// <returns> all the possible names
		/// 
		/// </returns>
		public virtual System.String[] getDisplayValues()
		{
			return m_names;
		}
		
		/// <summary> Gets the icon for a value.
		/// 
		/// </summary>
		/// <param name="enumValue"> enum value to get icon by.
		/// </param>
		/// <returns> always null
		/// </returns>
		public virtual IconInfo getValueIcon(System.Int32 enumValue)
		{
			return null;
		}
		
		/// <summary>This method gets the initial value that was passed into the constructor that created the model
		/// 
		/// </summary>
		/// <returns> the initial value that was passed into the constructor
		/// 
		/// </returns>
		public virtual int[] getInitialValue()
		{
			return m_initialValue;
		}
		
		/// <summary>This method sets the initial value for the model
		/// </summary>
		/// <param name="value">the  initial value of the model
		/// </param>
		public virtual void  setInitialValue(System.Int32 value)
		{
			m_initialValue = new int[]{value};
		}
		
		public virtual void  setInitialMultiValue(int[] value)
		{
			m_initialValue = value;
		}
		
		/// <summary>This method initializes the values and names of the combobox
		/// </summary>
		public virtual void  init()
		{
			// init must run before getValues, getDisplayValues or any index lookup, since m_values
			// and m_names are null until then.
			m_values = getAllPossibleValues();
			m_names = new System.String[m_values.Length];
			for (System.Int32 i = 0; i < m_values.Length; i++)
				m_names[i] = getValueDisplay(m_values[i]);
			if (m_sort)
				sortNames();
		}
		
		/// <summary>Restricts the possible values and subsequently the names that the combo-box will display.
		/// 
		/// </summary>
		/// <param name="possibleValues">the values to allow
		/// </param>
		public virtual void  restrictValues(int[] possibleValues)
		{
			// The caller's array is kept, not copied; sorting then reorders that array in place.
			m_values = possibleValues;
			m_names = new System.String[m_values.Length];
			for (System.Int32 i = 0; i < m_values.Length; i++)
				m_names[i] = getValueDisplay(m_values[i]);
			if (m_sort)
				sortNames();
		}
		
		private void  sortNames()
		{
			// put the values into a hashtable, so
			// once we sort, we can figure out which numeric value belongs to it
			System.Collections.Hashtable table = new System.Collections.Hashtable();
			// Names are keys, so two values with the same display name collapse into one entry and
			// both sorted slots get the same value.
			for (System.Int32 value = 0; value < m_values.Length; value++)
				table[m_names[value]] = (System.Int32) m_values[value];
			
			// sort the names
			L10N.sort(m_names);

			// now map the numbers in the values array to what the sorted names array holds
			for (System.Int32 name = 0; name < m_names.Length; name++)
				m_values[name] = ((System.Int32) table[m_names[name]]);
			
		}
		
		/// <summary>Gets the index for the relevent value
		/// 
		/// </summary>
		/// <param name="value">the value to compare and use as a reference for which index to return
		/// 
		/// </param>
		public virtual int getIndexFor(int value)
		{
			for (System.Int32 i = 0; i < m_values.Length; i++)
				if (m_values[i] == value)
					return i;
			// -1 means not found; it is the same constant used as the blank-selection marker.
			return BLANK_SELECTION;
		}
		
		/// <summary>Converts an array of indices to their corresponding values.
		/// 
		/// </summary>
		/// <param name="indexes">array of indices to convert
		/// </param>
		/// <returns> array of values
		/// </returns>
		public virtual int[] getValuesFor(int[] indexes)
		{
			int[] values = new int[indexes.Length];
			for (System.Int32 i = 0; i < indexes.Length; i++)
				values[i] = m_values[indexes[i]];
			return values;
		}
		
		/// <summary>This method is called to get the indexes of the initial values set to select
		/// 
		/// 
		/// </summary>
		public virtual int[] getIndexesForInitialValue()
		{
			return getIndexesFor(m_initialValue);
		}
		
		/// <summary>This method returns the indexes associated with the given values; values that
		/// cannot be found are skipped
		/// 
		/// </summary>
		public virtual int[] getIndexesFor(int[] values)
		{
			System.Collections.ArrayList indexes = new System.Collections.ArrayList();
			for (System.Int32 n = 0; n < values.Length; n++)
			{
				System.Int32 value = values[n];
				System.Int32 index = getIndexFor(value);
				if (index != BLANK_SELECTION)
					indexes.Add(index);
			}

            System.Int32[] indices = new System.Int32[indexes.Count];
            for (System.Int32 i = 0; i < indexes.Count; i++)
            {
                indices[i] = ((System.Int32) indexes[i]);
            }
			
			return indices;
		}
		
		/// <summary>Returns an array of the values, with the initial values added to it if they are not there
		/// 
		/// </summary>
		/// <param name="values">
		/// </param>
		/// <returns> array of the values, with the initial values added to it if they are not there
		/// </returns>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual int[] addIfNeeded(int[] values, int[] initialValue)
		{
			// Example: values {1, 2} with initial {2, 5} gives {1, 2, 5}; added values go at the
			// end in their initial order.
			System.Collections.ArrayList myValues = new System.Collections.ArrayList();
			for (System.Int32 i = 0; i < values.Length; i++)
				myValues.Add(values[i]);
			System.Collections.ArrayList addedValues = new System.Collections.ArrayList();
			for (System.Int32 k = 0; k < initialValue.Length; k++)
			{
				System.Int32 iValue = initialValue[k];
				if (!myValues.Contains(iValue))
					addedValues.Add(iValue);
			}
			// When nothing is added the same array instance is returned, not a copy.
			if (addedValues.Count == 0)
				return values;
            System.Int32[] newValues = new System.Int32[values.Length + addedValues.Count];
            System.Array.Copy(values, 0, newValues, 0, values.Length);
            System.Int32 valueCount = values.Length;
            for (System.Int32 j = 0; j < addedValues.Count; j++)
            {
                newValues[valueCount] = ((System.Int32) addedValues[j]);
                valueCount++;
            }

			return newValues;
		}
		
		/// <summary></summary>
		/// <returns></returns>
		public abstract int[] getAllPossibleValues();
		
		/// <summary>The initial values of the model
		/// </summary>
		private int[] m_initialValue;
		
		/// <summary>This list is the numerically accurate values that correspond to the names table.
		/// </summary>
		private int[] m_values;
		
		/// <summary>List of names that the combobox is displaying
		/// </summary>
		private System.String[] m_names;
		
		///<summary> If this is true, then the names will be sorted, and will correspond to the values given
		///</summary>
		private bool m_sort;
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public bool m_blankSelection;
		private const System.Int32 BLANK_SELECTION = - 1;
		
		/// <summary>This method gets the String that represents the value
		/// 
		/// </summary>
		/// <param name="value">the value to convert to a string
		/// 
		/// </param>
		/// <returns> the string of the value
		/// 
		/// </returns>
		[com.ms.vjsharp.cor.JavaFlags(1028)]
		public abstract System.String getValueDisplay(int value);
		
		/// <summary></summary>
		/// <returns></returns>
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		/// <summary></summary>
		/// <exception cref="CloneNotSupportedException">Clone not supported</exception>
		/// <returns></returns>
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
