using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    /**
     * Interface for navigable containers of items.  A container model such as a TableModel or TreeModel
     * will have an Item Container implementation which is a delegate between the navigational views and
     * the data stored in the container model.  This allows holding of state information in the container model
     * (such as selections, etc.) while sharing the underlying data structures with other models.
     **/
    public interface ItemContainer {
        /// <summary>
        /// Selection is state held by the container, so separate containers over shared data keep
        /// separate selections.
        /// </summary>
        void selectAll();
        bool getAllowsMultiSelect();
        IViewMembers getSelectedItems();
        IViewMembers getAllItems();
        /// <summary>
        /// Change notices let the container keep its copy of the shared data in step after items
        /// change, are removed or are added.
        /// </summary>
        void refreshProperties(IViewMembers items);
        void itemsRemoved(IViewMembers items);
        void itemsAdded(IViewMembers items);
        /// <summary>
        /// selectItems and setSelectedItems are separate operations, so their effect on an existing
        /// selection may differ.
        /// </summary>
        void selectItems(IViewMembers items);
        void setSelectedItems(IViewMembers items);
        com.tormelin.Type getItemType();
        /// <summary>
        /// Callers should check this before relying on the item lists.
        /// </summary>
        bool isInitialized();
    }
}
