/*
 * Declares one lookup of a Folder's children, with a flag to include NIV folders.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface IFolderTreeModel
    {
        com.tormelin.Folder[] getChildren(com.tormelin.Folder parent, bool includeNIV);
    }
}
