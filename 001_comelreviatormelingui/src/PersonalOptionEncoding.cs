/*
 * Acts as an EncodingChooser that stores a personal option as an encoding's platform name. The
 * constructor passes the default TormeLin encoding's platform name to configure, which records the
 * key and default and selects that encoding at once. setOptionValue resolves a name through
 * Encoding.forName, and getOptionValue reads back the selected encoding's platform name.
 */
namespace com.elrevia.tormelin.gui
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/PersonalOptionControl;")]
    public class PersonalOptionEncoding : com.elrevia.tormelin.gui.EncodingChooser, com.elrevia.tormelin.gui.model.PersonalOptionControl
    {
        // null forces compiler initialization //
        private System.String m_optionKey = null;
        private System.String m_default = null;

        /// <summary>
        /// The default is the platform name of the default TormeLin encoding. configure selects it
        /// immediately.
        /// </summary>
        public PersonalOptionEncoding(System.String controlName, System.String optionKey) : base()
        {

            System.String defEnc = com.tormelin.util.Encoding.getDefaultTormeLinEncoding().getPlatformName();
            configure(controlName, optionKey, defEnc);
        }

        /// <summary>
        /// Calling this again re-keys the control and resets the selection to the new default.
        /// </summary>
        public virtual void configure(System.String controlName, System.String optionKey, System.String defaultValue)
        {
            PersonalOptionEncoding enclosingInstance = this;

            enclosingInstance.Name = controlName;
            m_optionKey = optionKey;
            m_default = defaultValue;
            setOptionValue(defaultValue);
        }


        public virtual System.String getOptionKey()
        {
            return m_optionKey;
        }

        public virtual System.String getOptionValue()
        {
            // The value is the platform name, the same form that setOptionValue passes to
            // Encoding.forName.
            return getSelectedEncoding().getPlatformName();
        }

        public virtual void setOptionValue(System.String val)
        {
            com.tormelin.util.Encoding enc = null;
            // Only non-null names are looked up, so forName never receives null from here.
            if (val != null)
                enc = com.tormelin.util.Encoding.forName(val);

            // When val is null or forName gives null, the default TormeLin encoding is selected
            // instead.
            if (enc == null)
                enc = com.tormelin.util.Encoding.getDefaultTormeLinEncoding();

            // Exactly one selection call is made, with either the resolved encoding or the
            // TormeLin default.
            setSelectedEncoding(enc);
        }

        public virtual void requestFocus()
        {
            PersonalOptionEncoding enclosingInstance = this;

            if (enclosingInstance.CanFocus)
                enclosingInstance.Focus();
        }
    }
}
