/*
 * Adds sorting to ITableModel: sort a column in a default or given direction, and query each
 * column's direction.
 */
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface ISortTableModel: ITableModel {
        int getSortDirection(int column);
        void sort(int column);
        void sort(int column, bool ascending);
    }
}
