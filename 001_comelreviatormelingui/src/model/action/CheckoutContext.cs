/*
 * Holds check-out options: force, view configuration, lock status, an alternate location with
 * directory structure retention, timestamping and read-only marking. It also covers EOL, the
 * default merge encoding and whether to prompt for it, file encoding, and whether to show
 * statistics.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action {
    /**@\*promote\**/
    public interface CheckoutContext {
        bool isForceCheckout();
        ViewConfiguration getViewConfiguration();
        int getLockStatus();
        java.io.File getAlternateLocation();
        bool getRetainDirStructureOnCheckOut();
        bool getUpdateStatus();
        bool getTimeStampNow();
        bool getMarkUnlockedFilesReadOnly();
        String getEOL();
        String getDefaultMergeEncoding();
        bool getPromptForMergeEncoding();
        com.tormelin.util.Encoding getFileEncoding();        
        bool showStatistics();
    }
}
