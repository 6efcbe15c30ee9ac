/*
 * Declares access to an item, its selected revisions and labels, and a structureChanged
 * notification.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface IItemLabels
    {
        com.tormelin.ViewMember getItem();
        
        IViewMembers getSelectedRevisions();
        
        com.tormelin.Label[] getSelectedLabels();
        
        void  structureChanged();
    }
}
