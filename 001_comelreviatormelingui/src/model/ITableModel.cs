/*
 * Minimal table contract: row and column counts, plus a column and a row object looked up by
 * index.
 */
using System;

namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface ITableModel {
        int getRowCount();
        int getColumnCount();
        ITableColumn getTableColumn(int col);
        Object getRowObject(int row);
    }
}
