/*
 * Declares access to the current Filter and GroupNode grouping, plus calls to signal a filter
 * change and to reset or save the filter.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface IFilteredItems
    {
        com.tormelin.Filter getFilter();
        
        void  filterChanged();
        
        GroupNode[] getCurrentGrouping();

        void resetCurrentFilter();

        void saveCurrentFilter();
    }
}
