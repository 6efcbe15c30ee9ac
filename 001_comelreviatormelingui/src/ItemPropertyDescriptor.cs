/*
 * Exposes one item property as a read-only grid column, returning for each ViewMember row a cell
 * value built from the property and its grouping settings.
 */
using System;
using System.ComponentModel;
using com.elrevia.tormelin.gui.model.sort;
using com.tormelin;

namespace com.elrevia.tormelin.gui
{
    public class ItemPropertyDescriptor : PropertyDescriptor
    {
        private Property m_prop;
        /// <summary>
        /// Grouping settings handed with the property to the cell value factory for each row.
        /// </summary>
        private Filter.Grouping m_info;

        /// <summary>
        /// The column is named by the property's display name, which the grid shows as its header.
        /// </summary>
        public ItemPropertyDescriptor(Property prop, Filter.Grouping info)
            : base(prop == null ? "" : prop.getDisplayName(), null)
        {
            m_prop = prop;
            m_info = info;
        }

        public override bool CanResetValue(System.Object o)
        {
            return false;
        }

        public override bool ShouldSerializeValue(System.Object o)
        {
            return false;
        }

        public override Object GetValue(System.Object o)
        {
            // Null rows, such as the one for the collapse all property, and rows that are not
            // ViewMembers get no value.
            if (o == null)
                return null; // no values for collapse all property
            if (o is ViewMember)
            {
                ViewMember member = (ViewMember)o;
                return ItemListSortCollection.createCellValue(member, m_info, m_prop);
            }
            return null;
        }

        /// <summary>
        /// Writes are ignored, in line with IsReadOnly and CanResetValue.
        /// </summary>
        public override void SetValue(System.Object o, System.Object v)
        {
        }//NO OP

        public override void ResetValue(System.Object o)
        {
        }//NO OP

        public override System.Type ComponentType
        {
            // Reports object as the component type so any row object is accepted, and GetValue
            // does its own type check.
            get { return new Object().GetType(); }
        }

        public virtual Property getProperty()
        {
            return m_prop;
        }

        public virtual Filter.Grouping getGroupSortInfo()
        {
            return m_info;
        }

        public override System.Type PropertyType
        {
            // Declares CellValue as the column's value type.
            get { return java.lang.Class.ToType(java.lang.Class.FromType(typeof(CellValue))); }
        }//RETURNS THE ACTUAL CELL TYPE BY VALUE.

        public override bool IsReadOnly
        {
            get { return true; }
        }
    }
}
