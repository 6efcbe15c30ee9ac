/*
 * Declares access to the showing IHistoryColumn columns and to all possible ones, plus
 * showColumns, which takes the columns to show.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface IHistoryColumnsDisplay
    {
        com.elrevia.tormelin.gui.model.IHistoryColumn[] getShowingColumns();
        
        com.elrevia.tormelin.gui.model.IHistoryColumn[] getAllPossibleColumns();
        
        void  showColumns(com.elrevia.tormelin.gui.model.IHistoryColumn[] cols);
    }
}
