using System;

namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    /**
     * Strings for use in identifier all the panels used to build the item details panel.
     * These identifiers can be used to remove specific panels from the item details WindowsDock
     **/
    public interface ItemDetailsIDs
    {
        /// <summary>
        /// These values are matched as keys when removing details panels, so renaming one breaks
        /// existing removals.
        /// </summary>
        public const String DETAIL = "Detail";
        public const String HISTORY = "History";
        public const String LABEL = "Label";
        public const String LINK = "Link";
        public const String REFERENCE = "Reference";
        public const String HTML_DETAIL = "HTML_Detail";
        public const String VCM_DETAIL = "VCM_Detail";

        /// <summary>
        /// The numbered diff panels each need a distinct identifier so that they can be removed one
        /// at a time.
        /// </summary>
        public const String VCM_FILE_DIFF_1 = "VCM_FileDiff1";
        public const String VCM_FILE_DIFF_2 = "VCM_FileDiff2";
        public const String VCM_FILE_DIFF_3 = "VCM_FileDiff3";
        public const String VCM_FILE_DIFF_4 = "VCM_FileDiff4";
    }
}
