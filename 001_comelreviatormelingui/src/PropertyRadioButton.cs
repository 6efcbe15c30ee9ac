/*
 * Wraps a radio button around an Integer property value, read as 1 when checked and 0 when not.
 * The default passed at construction is applied only when a null value is set.
 */
using System;
using java.lang;
using com.elrevia.tormelin.gui.model.action;
namespace com.elrevia.tormelin.gui
{
	
	/// <summary> A class encapsulating a radio button based control for TormeLin properties.
	/// </summary>
	public class PropertyRadioButton:System.Windows.Forms.RadioButton
	{
				public PropertyRadioButton(System.String controlName, ActionInfo displayInfo, bool defaultValue)
		{
			m_default = false;
			configure(controlName, displayInfo.getText(), defaultValue);
		}
        public PropertyRadioButton(System.String controlName, System.String displayInfo, bool defaultValue)
        {
            m_default = false;
            configure(controlName, displayInfo, defaultValue);
		}
		
		public virtual void  configure(System.String controlName, System.String displayInfo, bool defaultValue)
		{
			PropertyRadioButton enclInst = this;
			enclInst.Name = controlName;
			this.Text = displayInfo;
			m_default = defaultValue;
		}

		public virtual Integer getPropertyValue()
		{
			PropertyRadioButton enclInst = this;
			return !enclInst.Checked?new java.lang.Integer(0):new java.lang.Integer(1);
		}

		/// <summary>
		/// A null value restores the construction default and disables the button; a later non-null
		/// value does not re-enable it. Any non-zero value checks the button, so 2 counts as
		/// checked.
		/// </summary>
		public virtual void  setPropertyValue(Integer val)
		{
			PropertyRadioButton enclInst = this;
			if (val == null)
			{
				enclInst.Checked = m_default;
				
				enclInst.Enabled = false;
			}
			else
			{
				PropertyRadioButton enclosing = this; 
				enclosing.Checked = val.intValue() == 0?false:true;
			}
		}
		
		/// <summary>
		/// Focus is requested only when the button can accept it.
		/// </summary>
		public virtual void  requestFocus()
		{
			PropertyRadioButton enclInst = this;
            if (enclInst.CanFocus)
                enclInst.Focus();
		}

        private bool m_default;
    }
}
