/*
 * Declares a callback that receives a FullTextSearcher together with a GantrySearchContext.
 */
namespace com.elrevia.gantry.gui.model {
    public interface GantryResultListener {
        void search(FullTextSearcher searcher, GantrySearchContext context);
    }
}
