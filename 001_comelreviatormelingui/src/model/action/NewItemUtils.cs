/*
 * Creates a new item of the given type under a parent folder and item by wrapping all three
 * arguments and delegating to APEUtils.addItem, whose result is returned.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using com.tormelin;

    public class NewItemUtils
    {
        public static bool createNewItem(Folder parentFolder, Item parentItem, Type itemType)
        {
            return APEUtils.addItem(com.quavavio.tormelin.Folder.wrap(parentFolder), com.quavavio.tormelin.Item.wrap(parentItem), com.quavavio.tormelin.Type.wrap(itemType));
        }
    }
}
