using System;

namespace com.elrevia.tormelin.gui
{
    using com.elrevia.tormelin.gui.model;
    using com.tormelin;
    using com.tormelin.util;

    public partial class EditQueryComponent
    {
        /// <summary>
        /// The condition the field, operator and value editors describe, read back the way
        /// resetCondition fills them. Returns null when no field or operator is chosen, or a value
        /// list offers no chosen entry.
        /// </summary>
        private QueryPart createQueryPartFromSelection()
        {
            Property property = (Property)m_fields.getSelectedModelObject();
            QueryOp op = (QueryOp)m_operator.SelectedItem;
            if (property == null || op == null)
                return null;
            QueryPart.Relation relation = null;
            for (int i = 0; i < QueryPart.Relation.ALL.Length; i++)
            {
                if (QueryPart.Relation.ALL[i].getID() == op.getCode())
                    relation = QueryPart.Relation.ALL[i];
            }
            if (relation == null)
                return null;

            Object value;
            if (validValueItems)
            {
                ListItem item = (ListItem)m_valueCombo.SelectedItem;
                if (item == null)
                    return null;
                value = new java.lang.Integer(item.getCode());
            }
            else if (property is DateTimeProperty || property is DateProperty)
            {
                if (SDKDisplayNames.isTimeDuration(op.getCode()))
                    value = getTimeSpan(op.getCode(), (double)m_valueDoubleField.Value);
                else
                {
                    // The date comes from the date picker and the time of day from the time
                    // picker; the item stores the instant in universal time.
                    System.DateTime local = m_valueDateChooser.Value.Date + m_valueTimeChooser.Value.TimeOfDay;
                    value = new DateTime(local.ToUniversalTime().ToOADate());
                }
            }
            else if (property is IntegerProperty)
                value = new java.lang.Integer((int)m_valueIntField.Value);
            else if (property is DoubleProperty)
                value = new java.lang.Double((double)m_valueDoubleField.Value);
            else if (property is LongIntegerProperty)
                value = new java.lang.Long((long)m_valueLongField.Value);
            else if (property is TimeSpanProperty)
                value = TimeSpan.fromHours((double)m_valueIntField.Value);
            else
                value = m_valueText.Text;

            return new QueryPart(property, relation, value, op.getIgnoreFlag());
        }
    }
}
