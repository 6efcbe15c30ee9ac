using System;
namespace com.elrevia.tormelin.gui.model
{
	
	/// <summary> This class is a model wrapping the enum value and
	/// additional attributes like, is editable.
	/// 
	/// </summary>
	/// <seealso cref="com.elrevia.tormelin.gui.model.EnumProperty">
	/// </seealso>
	/// <seealso cref="com.elrevia.tormelin.EnumeratedValue">
	/// </seealso>
	
    public class EnumModel
	{
		/// <summary>This is a constant to represent the empty string.</summary>
		public const System.String EMPTY = "";
		
		/// <summary>This method sets the enumerated value of the same reference as the one that
		/// is passed in, if the property is an enumerated property type.
		/// 
		/// </summary>
		/// <param name="value">The value to set equal to the enum value.
		/// </param>
		public virtual void setEnumValue(com.tormelin.EnumeratedValue value)
		{
			m_enumValue = value;
		}
		
		/// <summary>This method returns the enumerated value of the same reference as the one that
		/// is passed in, if the property is an enumerated property type or null if not.
		/// 
		/// </summary>
		/// <returns> The enum value that is either null or is the same reference as
		/// what was passed in.
		/// </returns>
		public virtual com.tormelin.EnumeratedValue getEnumValue()
		{
			return m_enumValue;
		}
		
		// NameValue - the enumerated value referenced by this object
		private com.tormelin.EnumeratedValue m_enumValue;
		
		// m_enums - All possible enumerated values
		private com.tormelin.EnumeratedValue[] m_enums;
		
		// m_codeEditable - A flag to set if the 'code' textfield should be read-only
		private bool m_codeEditable;
		
		/// <summary> This method sets an array of all possible enumerated values as defined
		/// by the enumerated property, if this is an enumerated property.
		/// 
		/// </summary>
		/// <param name="values">The array of all possible enumed values.
		/// </param>
		public virtual void setEnumeratedValues(com.tormelin.EnumeratedValue[] values)
		{
			m_enums = values;
		}
		
		/// <summary>This method returns all possible enumerated values in
		/// an array if the passed property is an enumerated property type, null
		/// otherwise.
		/// 
		/// </summary>
		/// <returns> The array of valid enumerated values if the property is of type 
		/// enumerated property, null otherwise.
		/// </returns>
		public virtual com.tormelin.EnumeratedValue[] getEnumeratedValues()
		{
			return m_enums;
		}
		
		/// <summary>This method will set the flag if the enumerated code is editable
		/// or not.
		/// 
		/// </summary>
		/// <param name="editable">True if the enumerated code is editable, false otherwise.
		/// </param>
		public virtual void setEditable(bool editable)
		{
			m_codeEditable = editable;
		}
		
		/// <summary>This method will get the flag indicating that the enumerated code is editable
		/// or not.
		/// 
		/// </summary>
		/// <returns> true if the code is editable, false otherwise.
		/// </returns>
		public virtual bool isEditable()
		{
			return m_codeEditable;
		}

        /// <summary>
        /// Constructor
        /// </summary>
        public EnumModel()
        {
            m_enumValue = null;
            m_enums = null;
            m_codeEditable = true;
        }
		
		/// <summary> This method calculates the next 'valid' code void of conflict.
		/// 
		/// </summary>
		/// <returns> Int indicating the next valid code
		/// </returns>
		public virtual int getStartVal()
		{
			if (m_enums == null || m_enums.Length == 0)
				return 100;
			
			int val = 100;
			
			for (int i = 0; i < m_enums.Length; ++i)
				if (m_enums[i].getCode() > val)
					val = m_enums[i].getCode();
			
			return val + 1;
		}
		
		
		/// <summary> This method retrieves a list of EnumeratedValues which can be valid as parents
		/// to the EnumeratedValue this property contains.
		/// </summary>
		/// <returns> list of valid parents, an empty list if there are none.
		/// 
		/// </returns>
		public virtual java.util.Vector getValidPossibleParents()
		{
			java.util.Vector valid = new java.util.Vector();
			
			// Leaves out the current value and every value that has it as an ancestor, so
			// assigning a parent can never make a cycle. Needs m_enums to be set.
			for (int i = 0; i < m_enums.Length; ++i)
			{
				com.tormelin.EnumeratedValue parent = m_enums[i];
				
				com.tormelin.EnumeratedValue grandParent = parent;
				bool possibleParent = true;
				
				while (grandParent != null)
				{
					if (grandParent == m_enumValue)
					{
						possibleParent = false;
						break;
					}
					
					grandParent = grandParent.getParentValue();
				}
				
				if (!possibleParent)
				{
					continue;
				}
				
				valid.addElement(parent);
			}
			
			return valid;
		}
		
		/// <summary> This method checks to see if the code has already been taken
		/// 
		/// </summary>
		/// <param name="code">the code to check
		/// </param>
		/// <returns> true if the code has been taken already or false otherwise.
		/// </returns>
		public virtual bool findCode(int code)
		{
			for (int i = 0; i < m_enums.Length; ++i)
				if (!m_enums[i].Equals(m_enumValue) && m_enums[i].getCode() == code)
					return true;
			
			return false;
		}

        /// <summary> This method checks to see if the value has already been taken
		/// 
		/// </summary>
		/// <param name="value">the value to check
		/// </param>
		/// <returns> true if the value has been taken already or false otherwise.
		/// </returns>
		public virtual bool findValue(System.String value)
		{
			for (int i = 0; i < m_enums.Length; ++i)
				if (!m_enums[i].Equals(m_enumValue) && m_enums[i].getDisplayName().Equals(value))
					return true;
			
			return false;
		}
		
        /// <summary>
        /// Verifies that an enumerated value does not already exist
        /// </summary>
        /// <param name="name">The display name of the value.</param>
        /// <param name="code">The code of the value.</param>
        /// <param name="parent">The parent value to assign.</param>
        /// <param name="handler">The handler that reports validation errors.</param>
        /// <returns>true if the value is valid, false otherwise.</returns>
		public virtual bool verifyEnum(System.String name, int code, com.tormelin.EnumeratedValue parent, ErrorHandler handler)
		{
			if (code < 0)
			{
				handler.handleMessage(null, Res.getString(ResIDs.POSITIVE_INT_ERROR_MSG), null, 0, 0, 1);
				return false;
			}
			
			// The 100 to 1000000 range is checked only for new values or changed codes, so an
			// existing out-of-range code can be kept as it is.
			if (m_enumValue == null || (m_enumValue != null && code != m_enumValue.getCode()))
			{
				int from = 100;
				int to = 1000000;
				
				if (code < from || code > to)
				{
					handler.handleMessage(null, Res.formatKey(ResIDs.INT_ENUM_CODE_RANGE_ERROR_MSG, new System.Object[]{new java.lang.Integer(from), new java.lang.Integer(to)}), null, 0, 0, 1);
					return false;
				}
			}

            // Throws if name is null.
            if (name.Equals(""))
            {
                handler.handleMessage(null, Res.getString(ResIDs.VALUE_EMPTY_ERROR_MSG), null, 0, 0, 1);
                return false;
            }
			
			if (findCode(code))
			{
				handler.handleMessage(null, Res.formatKey(ResIDs.DUPLICATE_CODE_ERROR_MSG, new System.Object[]{new java.lang.Integer(code)}), null, 0, 0, 1);
				return false;
			}
			
			if (findValue(name))
			{
				handler.handleMessage(null, Res.formatKey(ResIDs.DUPLICATE_NAME_ERROR_MSG, new System.Object[]{name}), null, 0, 0, 1);
				return false;
			}
			
			// Store the name as Translations instead of String
			com.tormelin.Translations nameTranslations = (m_enumValue != null?m_enumValue.getDisplayNameTranslations():new com.tormelin.Translations());
			nameTranslations.setDefault(name);

			if (m_enumValue == null)
				m_enumValue = new com.tormelin.EnumeratedValue(code, nameTranslations);
			else
				m_enumValue.setCode(code);
			
			nameTranslations.setDefault(name);
			// The parent is applied to both new and existing values; the parent choices from
			// getValidPossibleParents prevent cycles.
			m_enumValue.assignParent(parent);
			
			return true;
		}
	}
}
