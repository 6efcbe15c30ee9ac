/*
 * Marks an object that can hand out a FindContext for searching.
 */
namespace com.elrevia.tormelin.gui.model {
    /**@\*internalexclude\**/
    public interface ISearchable {
        FindContext getFindContext();
    }
}
