/*
 * A base for table columns that leaves the header text and each row's text to subclasses. It fixes
 * the rest for every row: leading alignment, no icon and normal weight. The two columns in
 * AboutInfoTableModel implement ITableColumn directly and return these same three defaults.
 */
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui.model
{
    public abstract class AbstractTableColumn : ITableColumn
    {
        public abstract string getColumnDisplayName();
        public abstract string getDisplayValue(object rowObject);

        public AbstractTableColumn()
        {
        }

        public virtual HAlign getHorizontalAlignment()
        {
            return HAlign.LEADING;
        }

        public virtual IconInfo getIcon(object rowObject)
        {
            return null;
        }

        public virtual bool isBold(object rowObject)
        {
            return false;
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
}
