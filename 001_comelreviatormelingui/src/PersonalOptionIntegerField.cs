/*
 * Spinner for an integer personal option whose stored value is the shown number times a scale.
 * configure sets the range, default and scale. getOptionValue multiplies the spinner value by
 * m_scale, and setOptionValue divides the stored string by it and clamps the result to the range.
 * With scale 1024, a stored "3072" shows as 3 and reads back as "3072".
 */
namespace com.elrevia.tormelin.gui
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/PersonalOptionControl;")]
    public class PersonalOptionIntegerField : System.Windows.Forms.NumericUpDown, com.elrevia.tormelin.gui.model.PersonalOptionControl
    {
        // changed forces compiler to 0 initialize //
        private System.String m_optionKey = null;
        private int m_default = 0;
        /// <summary>
        /// Divisor in setOptionValue and multiplier in getOptionValue. A scale of 0 makes any
        /// non-null setOptionValue throw through integer division by zero.
        /// </summary>
        private int m_scale = 1;

        public PersonalOptionIntegerField(System.String controlName, System.String optionKey, int min, int max, int defaultValue, int scale) : base()
        {
            configure(controlName, optionKey, min, max, defaultValue, scale);
        }

        public virtual void configure(System.String controlName, System.String optionKey, int min, int max, int defaultValue, int scale)
        {
            PersonalOptionIntegerField enclosingInstance = this;
            enclosingInstance.Name = controlName;
            m_optionKey = optionKey;
            enclosingInstance.Minimum = new System.Decimal(min);
            enclosingInstance.Maximum = new System.Decimal(max);
            // Value is assigned after Minimum and Maximum, and NumericUpDown throws
            // ArgumentOutOfRangeException if the default lies outside the new range.
            enclosingInstance.Value = new System.Decimal(defaultValue);
            m_default = defaultValue;
            m_scale = scale;
        }

        public virtual System.String getOptionKey()
        {
            return m_optionKey;
        }

        public virtual System.String getOptionValue()
        {
            PersonalOptionIntegerField enclosingInstance = this;
            System.Decimal val = enclosingInstance.Value;
            int iVal = decimal.ToInt32(val);
            // The multiplication is in int, so large values times the scale can overflow.
            return java.lang.Integer.toString(iVal * m_scale);
        }

        public virtual void setOptionValue(System.String val)
        {
            PersonalOptionIntegerField enclosingInstance = this;
            if (val == null)
                enclosingInstance.Value = new System.Decimal(m_default);
            else
            {
                // Integer division truncates. "3000" with scale 1024 gives 2, which reads back as
                // "2048". Non-numeric text makes parseInt throw, and nothing here catches it.
                int iVal = java.lang.Integer.parseInt(val.Trim()) / m_scale;
                int minVal = decimal.ToInt32(enclosingInstance.Minimum);
                int maxVal = decimal.ToInt32(enclosingInstance.Maximum);
                // Out-of-range values are clamped, not rejected. With range 1 to 10 and scale 1,
                // "25" shows as 10.
                if (iVal < minVal)
                    iVal = minVal;
                if (iVal > maxVal)
                    iVal = maxVal;
                enclosingInstance.Value = new System.Decimal(iVal);
            }
        }

        public virtual void requestFocus()
        {
            PersonalOptionIntegerField enclosingInstance = this;
            if (enclosingInstance.CanFocus)
                enclosingInstance.Focus();
        }
    }
}
