/*
 * Holds a boolean personal option as the strings "1" and "0" under an option key. configure sets
 * the control name, the label from the ActionInfo, the key and the default. getOptionValue and
 * setOptionValue convert between that string and the Checked state, and a null value restores the
 * default.
 */
namespace com.elrevia.tormelin.gui
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/PersonalOptionControl;")]
    public class PersonalOptionCheckBox : System.Windows.Forms.CheckBox, com.elrevia.tormelin.gui.model.PersonalOptionControl
    {
        // default false force compiler initialization //
        private System.String m_optionKey = null;
        /// <summary>
        /// Used only when setOptionValue receives null. Stored values always take precedence over
        /// it.
        /// </summary>
        private bool m_default = false;

        public PersonalOptionCheckBox(System.String controlName, com.elrevia.tormelin.gui.model.action.ActionInfo displayInfo, System.String optionKey, bool defaultValue) : base()
        {
            configure(controlName, displayInfo, optionKey, defaultValue);
        }

        public virtual void configure(System.String controlName, com.elrevia.tormelin.gui.model.action.ActionInfo displayInfo, System.String optionKey, bool defaultValue)
        {
            PersonalOptionCheckBox enclosingInstance = this;
            enclosingInstance.Name = controlName;
            this.Text = displayInfo.getText();
            m_optionKey = optionKey;
            m_default = defaultValue;
        }


        public virtual System.String getOptionKey()
        {
            return m_optionKey;
        }

        public virtual System.String getOptionValue()
        {
            PersonalOptionCheckBox enclosingInstance = this;
            // Checked maps to "1" and unchecked to "0", the same form setOptionValue reads back.
            return enclosingInstance.Checked ? "1" : "0";
        }

        public virtual void setOptionValue(System.String val)
        {
            bool flag = true;
            PersonalOptionCheckBox enclosingInstance = this;
            if (val == null)
                enclosingInstance.Checked = m_default;
            else
                enclosingInstance.Checked = val.Trim().Equals("0") ^ flag;
        }

        public virtual void requestFocus()
        {
            PersonalOptionCheckBox enclosingInstance = this;
            if (enclosingInstance.CanFocus)
                enclosingInstance.Focus();
        }
    }
}
