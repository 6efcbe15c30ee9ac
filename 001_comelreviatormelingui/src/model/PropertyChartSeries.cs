/*
 * Chart series that takes its name from a property and its values from that property on each
 * ViewMember passed as context. With no property, the name is empty and every value is null; a
 * context that is not a ViewMember also yields null.
 */
using System;

namespace com.elrevia.tormelin.gui.model
{
    /// <summary>
    /// Chart series based on a TormeLin property which can be placed in a 
    /// chart object.
    /// </summary>
    public class PropertyChartSeries : IChartSeries
    {
        public PropertyChartSeries(com.tormelin.Property prop)
        {
            m_prop = null;
            m_prop = prop;
        }
        public virtual System.String getDisplayName()
        {
            if (m_prop != null)
                return m_prop.getDisplayName();
            return EMPTY;
        }

        /// <summary>
        /// The context is expected to be a ViewMember; anything else, or a missing property, yields
        /// null rather than an exception.
        /// </summary>
        public virtual System.Object getValue(System.Object context)
        {
            if (context != null && context is com.tormelin.ViewMember && m_prop != null)
                return ((com.tormelin.ViewMember)context).getValue(m_prop);
            return null;
        }

        /// <summary>
        /// Returns the display name, so lists and combo boxes that use ToString show the property's
        /// name.
        /// </summary>
        public override System.String ToString()
        {
            return getDisplayName();
        }

        private const System.String EMPTY = "";
        private com.tormelin.Property m_prop;
    }
}
