/*
 * Declares access to a Filter, updating column info from a Filter, and showing a sort dialog.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface ILinkedItem
    {
        com.tormelin.Filter getFilter();
        
        void  updateColumnInfo(com.tormelin.Filter filter);
        
        void  showSortDialog();
    }
}
