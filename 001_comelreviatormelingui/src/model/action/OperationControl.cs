/*
 * Progress and control for a long operation: it starts with a caption, a total and a runnable, and
 * steps with next or updateProgress. It can report warnings or unfinished work, and it ends with
 * done or a user cancel.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action {
    /**@\*promote\**/
    public interface OperationControl {
        bool isCanceled();
        void start(String caption, int total, java.lang.Runnable runner);
        void next(String name);
        void reportNotDone(String message);
        void done();
        void userCancled();
        bool isVisible();
        void waitForVisible();
        void warn(String typeKey, String subject, String description);
        ErrorHandler getErrorHandler();
        void setSubTitle(String subtitle);
        void updateProgress(String name, int progress, int total);
    }
}
