/*
 * Declares one getter that returns a com.tormelin.Folder.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface IFolderSelection
    {
        com.tormelin.Folder getFolder();
    }
}
