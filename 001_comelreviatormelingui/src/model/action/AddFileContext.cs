/*
 * Gathers the options for adding files: description, reason, lock status, revision and build
 * labels, EOL format, character set and encoding, and process item linking. It also holds the
 * change package name and flags for deleting working files, showing the editor and marking
 * unlocked files read-only.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action {
    /**@\*promote\**/
    public interface AddFileContext {
        String getDescription();
        String getReason();
        int getLockStatus();
        bool getDeleteWorkingFiles();
        Label getRevisionLabel();
        Label getBuildLabel();
        File.EOLFormat getEOLFormat();
        File.CharacterSet getCharacterSet();
        bool getUpdateStatus();
        Item getProcessItem();
        bool getLinkProcessItem();
        bool getMarkProcessItemFixed();
        bool getShowEditor();
        bool getMarkUnlockedFilesReadOnly();
        com.tormelin.util.Encoding getFileEncoding();
        String getChangePackageName();
    }
}
