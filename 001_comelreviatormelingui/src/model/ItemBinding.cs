using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    public interface ItemBinding {
        /// <summary>
        /// Links one named property to a UI control, copying values in either direction.
        /// </summary>
        String getPropertyName();
        /** @return True if successful, otherwise false. **/
        bool updateItem(ViewMember item);
        /// <summary>
        /// Pushes the item's property value into the control, which is the reverse of updateItem.
        /// </summary>
        void updateUI(ViewMember item);
        /** @return True if property is same for item, false if modified. **/
        bool same(ViewMember item);
        void enableUI(bool enabled);
    }
}
