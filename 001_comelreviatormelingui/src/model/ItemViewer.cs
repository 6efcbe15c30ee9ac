/*
 * A tabbed viewer of one ViewMember, with an ID, a tab name, its own tool items and control over
 * properties and refresh. The three-argument setItem sets the item and its properties in one call.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface ItemViewer {
        String getID();
        String getTabDisplayName();
        void setItem(ViewMember item);
        void setProperties(Property[] properties);
        ToolItems getToolItems();
        void refresh();
        void setItem(ViewMember item, Property[] props, bool refresh);
    }
}
