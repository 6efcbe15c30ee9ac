/*
 * Exposes an array of AboutInfo as a two-column table. The constructor builds the columns once,
 * and setAboutInfo supplies the rows. Each column reads its text from the row object, the name in
 * column 0 and the value in column 1, and shows an empty string for anything that is not an
 * AboutInfo.
 */
using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui.model
{
    public class AboutInfoTableModel : ITableModel
    {
        /// <summary>
        /// setAboutInfo stores the caller's array itself, so later changes to that array show up in
        /// the rows.
        /// </summary>
        private AboutInfo[] m_info;
        /// <summary>
        /// Index 0 holds the property (name) column and index 1 the value column, as set up by
        /// setupColumns.
        /// </summary>
        private ITableColumn[] m_cols;

        public AboutInfoTableModel()
        {
            m_cols = null;
            setupColumns();
        }

        public virtual void setAboutInfo(AboutInfo[] info)
        {
            m_info = info;
        }

        public virtual int getColumnCount()
        {
            // Fixed at 2 to match the two entries that setupColumns creates.
            return 2;
        }

        public virtual int getRowCount()
        {
            // The array stays null until setAboutInfo is called, and in that case the table
            // reports zero rows.
            if (m_info == null) return 0;
            return m_info.Length;
        }

        public virtual object getRowObject(int row)
        {
            // There is no bounds check: a row outside 0 to count-1 throws
            // IndexOutOfRangeException, and a null array throws NullReferenceException.
            return m_info[row];
        }

        public virtual ITableColumn getTableColumn(int col)
        {
            // col must be 0 or 1; any other value throws IndexOutOfRangeException.
            return m_cols[col];
        }

        private void setupColumns()
        {
            m_cols = new ITableColumn[2];
            // The order of these assignments fixes the on-screen column order, with name before
            // value.
            m_cols[0] = new PropertyColumn(this);
            m_cols[1] = new ValueColumn(this);
        }

        /// <summary>
        /// The left column: a header from resources and each row's name, leading-aligned, with no
        /// icon and never bold.
        /// </summary>
        [com.ms.vjsharp.cor.InnerAttribute]
        [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableColumn;")]
        [com.ms.vjsharp.cor.JavaFlags(32)]
        public class PropertyColumn : ITableColumn
        {
            [com.ms.vjsharp.cor.JavaFlags(32770)]
            [System.ComponentModel.EditorBrowsable(
                System.ComponentModel.EditorBrowsableState.Never)]
            private AboutInfoTableModel m_owner;

            public virtual string getColumnDisplayName()
            {
                return Res.getString(ResIDs.DETAILS_COMPONENT_PROPERTY_COLUMN);
            }

            public virtual string getDisplayValue(object src)
            {
                // null and objects of other types both fail the is test, so they show as an empty
                // string.
                if (!(src is AboutInfo))
                    return "";
                return ((AboutInfo) src).getName();
            }

            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }

            public virtual IconInfo getIcon(object o)
            {
                return null;
            }

            public virtual bool isBold(object o)
            {
                return false;
            }

            public PropertyColumn(AboutInfoTableModel owner)
            {
                m_owner = owner;
                if (owner == null)
                    com.ms.vjsharp.lang.ObjectImpl.getClass(owner);
            }

            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            [com.ms.vjsharp.cor.JavaFlags(4227077)]
            public new virtual object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override string ToString()
            {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }

        /// <summary>
        /// The right column: a header from resources and each row's value, with the same alignment,
        /// icon and weight as the name column.
        /// </summary>
        [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableColumn;")]
        [com.ms.vjsharp.cor.InnerAttribute]
        [com.ms.vjsharp.cor.JavaFlags(32)]
        public class ValueColumn : ITableColumn
        {
            [com.ms.vjsharp.cor.JavaFlags(32770)]
            [System.ComponentModel.EditorBrowsable(
                System.ComponentModel.EditorBrowsableState.Never)]
            private AboutInfoTableModel m_owner;

            public virtual string getColumnDisplayName()
            {
                return Res.getString(ResIDs.DETAILS_COMPONENT_VALUE_COLUMN);
            }

            public virtual string getDisplayValue(object src)
            {
                // Non-AboutInfo rows, null among them, show as an empty string here as well.
                if (!(src is AboutInfo))
                    return "";
                return ((AboutInfo) src).getValue();
            }

            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }

            public virtual IconInfo getIcon(object o)
            {
                return null;
            }

            public virtual bool isBold(object o)
            {
                return false;
            }

            public ValueColumn(AboutInfoTableModel owner)
            {
                m_owner = owner;
                if (owner == null)
                    com.ms.vjsharp.lang.ObjectImpl.getClass(owner);
            }

            [com.ms.vjsharp.cor.JavaFlags(4227077)]
            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public new virtual object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override string ToString()
            {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }

        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public new virtual object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
