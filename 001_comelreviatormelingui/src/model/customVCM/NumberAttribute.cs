/*
 * Integer-valued element attribute with an inclusive range [min, max]: parse turns attribute text
 * into a java Integer and enforces the range, serialize writes it back with ToString, and
 * validateValue checks only that a value is a non-null Integer. ElementInfo.parseAtrributes calls
 * parse for each attribute it finds in a node, and storeAsElementAttribute returning true keeps
 * the attribute in both parsing and serialization.
 */
namespace com.elrevia.tormelin.gui.model.customVCM
{
    using System;
    using java.lang;
    using System = global::System;
    using java.text;
    /// <summary>
    /// Numerical attribute helper class.
    /// </summary>
    public class NumberAttribute : com.elrevia.tormelin.gui.model.customVCM.ElementAttribute
    {
        private int m_min;
        private int m_max;
        private const System.String ATTRIBUTE_NOT_NULL_FORMAT = "Attribute: {0} may not be null.";
        private const System.String ATTRIBUTE_INTEGER_FORMAT = "Attribute: {0} must be an Integer.";
        private const System.String INVALID_INTEGER_FORMAT = "not a valid integer: {0}";
        private const System.String INTEGER_GREATER_FORMAT = "integer value: {0} must be greater than or equal to {1}";
        private const System.String INTEGER_LESS_FORMAT = "integer value: {0} must be less than or equal to {1}";
        private const System.String INTEGER_BETWEEN_FORMAT = "integer value: {0} must be between {1} and {2} (inclusive).";

        public NumberAttribute(System.String name, int minValue, int maxValue):base(name)
        {
            m_min = 0;
            m_max = 0;
            m_min = minValue;
            m_max = maxValue;
        }
        public override bool storeAsElementAttribute()
        {
            return true;
        }
        /// <summary>
        /// Checks the type only; the range is not enforced here.
        /// </summary>
        public override void  validateValue(System.Object value_Renamed)
        {
            if (value_Renamed == null)
            {
                throw new java.lang.RuntimeException(MessageFormat.format(ATTRIBUTE_NOT_NULL_FORMAT, new System.Object[] { getName() }));
            }
            if (!(value_Renamed is Integer))
            {
                throw new java.lang.RuntimeException(MessageFormat.format(ATTRIBUTE_INTEGER_FORMAT, new System.Object[] { getName() }));
            }
        }
        /// <summary>
        /// A null value throws here; ElementInfo.serializeAttributes skips null values before
        /// calling, and parse only ever produces an Integer, whose ToString gives the decimal text.
        /// </summary>
        public override System.String serialize(System.Object value_Renamed)
        {
            return value_Renamed.ToString();
        }
        /// <summary>
        /// Text that parseInt rejects becomes a RuntimeException whose message quotes the text.
        /// </summary>
        public override System.Object parse(System.String value_Renamed)
        {
            int value_Renamed_Int = 0;
		    try 
		    {
                value_Renamed_Int = java.lang.Integer.parseInt(value_Renamed);
		    }
		    catch (System.Exception exc)
		    {
			    throw new java.lang.RuntimeException(MessageFormat.format(INVALID_INTEGER_FORMAT, new System.Object[] { value_Renamed }));
		    }


            // Both bounds are inclusive, and the message depends on which bound is open: with min
            // 1 and max Int32.MaxValue, "0" reports "must be greater than or equal to 1"; with min
            // Int32.MinValue and max 10, "11" reports the upper bound; otherwise both bounds are
            // named.
            if (value_Renamed_Int < m_min || value_Renamed_Int > m_max)
            {
                if (m_max == System.Int32.MaxValue)
                {
                    throw new java.lang.RuntimeException(MessageFormat.format(INTEGER_GREATER_FORMAT, new System.Object[] { value_Renamed, new Integer(m_min) }));
                }
                else if (m_min == System.Int32.MinValue)
                {
                    throw new java.lang.RuntimeException(MessageFormat.format(INTEGER_LESS_FORMAT, new System.Object[] { value_Renamed, new Integer(m_max) }));
                }
                else
                {
                    throw new java.lang.RuntimeException(MessageFormat.format(INTEGER_BETWEEN_FORMAT, new System.Object[] { value_Renamed, new Integer(m_min), new Integer(m_max) }));
                }
            }

            return new Integer(value_Renamed_Int);
        }
    }
}
