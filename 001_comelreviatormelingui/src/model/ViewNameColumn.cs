/*
 * Supplies a history-table column that shows which view an item belongs to. For an Item whose type
 * defines a "ViewID" property, the text comes from the SDK display-name helper for that property;
 * otherwise it is the name of the item's view. Rows that are null or not Items show an empty
 * string. The column has no icon, no bold text and leading alignment, and its width is stored only
 * for the caller.
 */
using System;
using com.elrevia.tormelin.gui.view;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
    [JavaInterfaces("1;com/elrevia/tormelin/gui/model/IHistoryColumn;")]
    public class ViewNameColumn : IHistoryColumn
    {
        public const string COLUMN_ID = ":View";

        private int m_width;

        public virtual string getDisplayValue(object src)
        {
            bool flag = src == null || !(src is com.tormelin.Item);
            string result;
            if (flag)
            {
                result = "";
            }
            else
            {
                com.tormelin.Item item = (com.tormelin.Item)src;
                // A failed property lookup also returns null here, so errors fall back to the
                // view's own name.
                Property viewIDProperty = ViewNameColumn.getViewIDProperty(item);
                bool flag2 = viewIDProperty == null;
                if (flag2)
                {
                    result = ((com.tormelin.ViewMember)item).getView().getName();
                }
                else
                {
                    result = SDKDisplayNames.getDisplayValueForHistory(item, viewIDProperty);
                }
            }
            return result;
        }

        public virtual string getColumnDisplayName()
        {
            return Res.getString(ResIDs.VIEW_NAME_COLUMN_HEADING);
        }

        public virtual HAlign getHorizontalAlignment()
        {
            return HAlign.LEADING;
        }

        public virtual IconInfo getIcon(object src)
        {
            return null;
        }

        public virtual bool isBold(object rowObject)
        {
            return false;
        }

        /// <summary>
        /// Any exception thrown while reading the type's properties is swallowed and turned into
        /// null.
        /// </summary>
        private static Property getViewIDProperty(com.tormelin.Item item)
        {
            try
            {
                return item.getType().getProperties().find("ViewID");
            }
            catch (Exception d)
            {
                java.lang.Throwable t0, t1;
                t0 = t1 = ThrowableWrapper.wrapThrowable(d);
            }
            return null;
        }

        public virtual string getColumnID()
        {
            return COLUMN_ID;
        }

        public virtual int getWidth()
        {
            return this.m_width;
        }

        public virtual void setWidth(int w)
        {
            this.m_width = w;
        }

        public virtual bool isAdvanced()
        {
            return false;
        }

        public ViewNameColumn()
        {
            // The width stays -1 until setWidth is called.
            this.m_width = -1;
        }

        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [JavaFlags(4227077)]
        public virtual object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [JavaFlags(4227073)]
        public override string ToString()
        {
            return ObjectImpl.jloToString(this);
        }
    }
}
