/*
 * One radio button of a group that shares a single option key, each button standing for one value.
 * getOptionValue returns that value only while the button is checked and null otherwise, so only
 * the checked button reports a value. setOptionValue checks the button whose value matches, and on
 * null checks the button whose value equals the default.
 */
namespace com.elrevia.tormelin.gui
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/PersonalOptionControl;")]
    public class PersonalOptionRadioButton : System.Windows.Forms.RadioButton, com.elrevia.tormelin.gui.model.PersonalOptionControl
    {
        // These changed to null to force the compiler to initialize them.
        private System.String m_optionKey = null;
        private System.String m_optionValue = null;
        // This changed to "" to force the compiler to initialize it.
        private System.String m_default = "";
        public PersonalOptionRadioButton(System.String controlName, com.elrevia.tormelin.gui.model.action.ActionInfo displayInfo, System.String optionKey, System.String optionValue, System.String defaultValue) : base()
        {
            configure(controlName, displayInfo, optionKey, optionValue, defaultValue);
        }

        public virtual void configure(System.String controlName, com.elrevia.tormelin.gui.model.action.ActionInfo displayInfo, System.String optionKey, System.String optionValue, System.String defaultValue)
        {
            PersonalOptionRadioButton enclosingInstance = this;
            enclosingInstance.Name = controlName;
            this.Text = displayInfo.getText();
            m_optionKey = optionKey;
            m_optionValue = optionValue;
            m_default = defaultValue;
        }


        public virtual System.String getOptionKey()
        {
            return m_optionKey;
        }

        public virtual System.String getOptionValue()
        {
            PersonalOptionRadioButton enclosingInstance = this;
            return enclosingInstance.Checked ? m_optionValue : null;
        }

        /// <summary>
        /// A non-matching value leaves Checked as it is. Other buttons are unchecked by
        /// RadioButton's grouping within their container when this one becomes checked.
        /// </summary>
        public virtual void setOptionValue(System.String val)
        {
            PersonalOptionRadioButton enclosingInstance = this;
            if (val != null)
            {
                // The match ignores case and surrounding whitespace, so " High " selects a button
                // whose value is "high".
                if (System.String.Equals(val.Trim(), m_optionValue, System.StringComparison.OrdinalIgnoreCase))
                    enclosingInstance.Checked = true;
            }
            else if (System.String.Equals(m_default, m_optionValue, System.StringComparison.OrdinalIgnoreCase))
                enclosingInstance.Checked = true;
        }

        public virtual void requestFocus()
        {
            PersonalOptionRadioButton enclosingInstance = this;
            if (enclosingInstance.CanFocus)
                enclosingInstance.Focus();
        }
    }
}
