/*
 * Holds export settings: the selected items, output path and chosen fields, and text formatting
 * such as the quote string, delimiter, encoding and carriage-return replacement.
 */
using System;
using com.tormelin;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action {
    /**@\*promote\**/
    public interface ExportContext {
        IViewMembers getSelectedItems();
        String getOutputPath();
        Property[] getFields();
        bool exportFields();
        bool replaceCarriageReturns();
        String getQuoteString();
        String getDelimiter();
        String getEncoding();
    }
}
