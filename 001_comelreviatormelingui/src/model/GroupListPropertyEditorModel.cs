using System;

namespace com.elrevia.tormelin.gui.model
{
	using ObjectArrayProperty = com.tormelin.ObjectArrayProperty;

	/// <summary> Property editor model specific to props that are dependant
	/// upon enumerated types.
	/// 
	/// </summary>
	public class GroupListPropertyEditorModel : ComboPropertyEditorModel
	{
		private const String PROP_NOT_ENUM_EXCEPTION = "property is not of type Group List: ";
		private ObjectArrayProperty m_prop;

		public GroupListPropertyEditorModel()
		{
		}

		/// <summary>
		/// Throws IllegalArgumentException unless prop is a group list property.
		/// </summary>
		public GroupListPropertyEditorModel(com.tormelin.Property prop, int[] ids)
			: base(ids, true)
		{
			setProperty(prop);
		}

		private void validate(com.tormelin.Property prop)
		{
			if (!com.elrevia.tormelin.gui.model.SDKTypeUtils.isGroupListProperty(prop)) throw new java.lang.IllegalArgumentException(PROP_NOT_ENUM_EXCEPTION + prop.getName());
		}

        		/// <summary> Set the property model in which this model will deal specific to
		/// <code>com.tormelin.Group</code> properties.
		/// 
		/// </summary>
		/// <seealso cref="com.elrevia.tormelin.gui.model.ComboPropertyEditorModel.setProperty">
		/// </seealso>
		public virtual void  setProperty(com.tormelin.Property prop)
		{
			validate(prop);

			this.m_prop = (ObjectArrayProperty) prop;
		}

		public virtual com.tormelin.Property getProperty()
		{
			return m_prop;
		}

		public override int[] getAllPossibleValues()
		{
		    // Only active groups on the server are offered as choices.
		    com.tormelin.Group[] allowed = m_prop.getServer().getActiveGroups();
		    return SDKTypeUtils.getCodes(allowed);
		}

		public override com.elrevia.tormelin.gui.view.IconInfo getValueIcon(int enumValue)
		{
			return null; // this class does not support icon assignment.
		}

		/* (non-Javadoc)
		* @see com.elrevia.tormelin.gui.model.ComboPropertyEditorModel#getValueDisplay(int)
		*/
		public override System.String getValueDisplay(int value)
		{
			// The value has to be the code of a group the server can find.
			com.tormelin.Group group = m_prop.getServer().findGroup(value);

			return group.getName();
		}
	}
}
