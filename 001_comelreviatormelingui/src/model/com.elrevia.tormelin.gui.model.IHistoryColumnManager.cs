/*
 * Declares loading and saving of HistoryColumnInfo arrays for a given com.tormelin.ViewMember.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface IHistoryColumnManager
    {
        HistoryColumnInfo[] getColumns(com.tormelin.ViewMember item);
        
        void  saveColumns(com.tormelin.ViewMember item, HistoryColumnInfo[] columns);
    }
}
