/*
 * Resolves the icon image for one property of an item.
 */
using System.Drawing;
namespace com.elrevia.tormelin.gui
{
    public class ItemIcons
    {
        private static ItemIcons m_singleton = null;
        private static com.elrevia.tormelin.gui.util.Hashtable m_icons = null;

        private ItemIcons()
        {
        }

        /// <summary>
        /// Maps the item and property to an icon key through ItemPropertyIcons, then fetches the
        /// image for that key from IconCache.
        /// </summary>
        public static System.Drawing.Image getItemIcon(com.tormelin.Item item, com.tormelin.Property p)
        {
            return com.elrevia.tormelin.gui.IconCache.getIcon(com.elrevia.tormelin.gui.view.ItemPropertyIcons.getItemIcon(item, p));
        }
    }
}
