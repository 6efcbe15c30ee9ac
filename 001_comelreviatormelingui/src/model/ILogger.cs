/*
 * Logging sink with one method per severity level, one for MPX events, and logOperation, which
 * records a caller, an operation name and its IOperationStatistics.
 */
using System;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    public interface ILogger {
        void logMessage(String message);
        void logWarning(String message);
        void logError(String message);
        void logFatal(String message);
        void logMPXEvent(String message);
        void logOperation(String caller, String operationName, IOperationStatistics operationStats);
    }
}
