/*
 * Holds the options for a check-in: reason, lock status, a force flag, revision and build labels
 * with move-if-assigned, line endings, character set and encoding, and change requests to mark
 * fixed. It also covers process item linking, the change package name and the handling of working
 * files.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action {
    /**@\*promote\**/
    public interface CheckinContext {
        String getReason();
        int getLockStatus();
        bool getForceCheckin();
        bool getDeleteWorkingFiles();
        Label getRevisionLabel();
        Label getBuildLabel();
        bool getMoveLabelIfAssigned();
        File.EOLFormat getEOLFormat();
        File.CharacterSet getCharacterSet();
        bool getUpdateStatus();
        ChangeRequest[] getMarkAsFixed();
        Item getProcessItem();
        bool getLinkProcessItem();
        bool getMarkProcessItemFixed();
        bool getShowEditor();
        bool getMarkUnlockedFilesReadOnly();
        String getChangePackageName();
        com.tormelin.util.Encoding getFileEncoding();
    }
}
