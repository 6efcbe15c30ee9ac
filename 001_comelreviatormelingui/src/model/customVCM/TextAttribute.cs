/*
 * String attribute with no format rules: parse keeps the XML text as is and serialize returns the
 * value's ToString, so a value round-trips unchanged apart from the escaping ElementInfo applies
 * on output.
 */
namespace com.elrevia.tormelin.gui.model.customVCM
{
    using System;
    using java.lang;
    using System = global::System;
    public class TextAttribute : com.elrevia.tormelin.gui.model.customVCM.ElementAttribute
    {
        private const System.String ATTRIBUTE_NOT_NULL_FORMAT = "Attribute: {0} may not be null.";
        private const System.String ATTRIBUTE_STRING_FORMAT = "Attribute: {0} must be a String.";

        public TextAttribute(System.String name):base(name)
        {
            // do nothing
        }
        /// <summary>
        /// Returning true makes ElementInfo read and write this attribute in the start tag.
        /// </summary>
        public override bool storeAsElementAttribute()
        {
            return true;
        }
        /// <summary>
        /// Rejects null and any non-String value, for example a boxed Integer, with a
        /// RuntimeException.
        /// </summary>
        public override void  validateValue(System.Object value)
        {
            if (value == null)
            {
                throw new java.lang.RuntimeException(ATTRIBUTE_NOT_NULL_FORMAT);
            }
            if (!(value is System.String))
            {
                throw new java.lang.RuntimeException(ATTRIBUTE_STRING_FORMAT);
            }
        }
        public override System.Object parse(System.String value)
        {
            return value;
        }
        public override System.String serialize(System.Object value)
        {
            return value.ToString();
        }
    }
}
