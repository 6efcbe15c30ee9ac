/*
 * Lets a single running instance run its main or handle remote requests, decide whether arguments
 * may run remotely, and report errors.
 */
using System;

namespace com.elrevia.tormelin.gui.util {
    /**@\*promote\**/
    public interface SingleInstanceApp {
        void executeRemoteRequest(String[] args);
        void runMain(String[] args);
        bool allowedToRunRemotely(String[] args);
        void showRemoteError(String message, String[] args);
    }
}
