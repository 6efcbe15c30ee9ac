/*
 * Declares a getter and setter for showing NIV folders, plus the root Folder.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface IFolderTree
    {
        void  setShowNIVFolders(bool show);
        
        bool getShowNIVFolders();
        com.tormelin.Folder getRootFolder();
    }
}
