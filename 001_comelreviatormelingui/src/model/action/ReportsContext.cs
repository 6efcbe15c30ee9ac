/*
 * Holds report settings: selected or all items, with a flag choosing between them, plus grouping,
 * title, template, output path and format. It also holds the item type, the current filter, the
 * report location and the view.
 */
using System;
using com.tormelin;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action {
    /**@\*promote\**/
    public interface ReportsContext {
        IViewMembers getSelectedItems();
        IViewMembers getAllItems();
        GroupNode[] getGrouping();
        String getReportTitle();
        String getTemplateName();
        String getOutputPath();
        com.tormelin.Type getType();
        Filter getCurrentFilter();
        ReportLocation getReportLocation();
        bool useSelectedItems();
        View getView();
        String getFormat();
    }
}
