/*
 * Describes one table column: its header name and alignment, and for each row object its display
 * text, icon and bold flag.
 */
using System;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface ITableColumn {
        String getDisplayValue(Object rowObject);
        String getColumnDisplayName();
        HAlign getHorizontalAlignment();
        IconInfo getIcon(Object rowObject);
        bool isBold(Object rowObject);
    }
}
