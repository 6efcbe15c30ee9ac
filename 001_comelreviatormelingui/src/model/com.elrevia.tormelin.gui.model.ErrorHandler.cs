/*
 * Declares how errors and messages are reported to the user. handleError and handleMessage each
 * take an array of ErrorHandlerOption, a default index, a close index and an int messageType, and
 * return the chosen option. Five int constants, 0 to 4, sit beside that parameter. Other members
 * count accumulated errors, add an option with a bool array, mark frames of a server disconnected,
 * and check whether an exception needs a server refresh.
 */
using System;
using java.lang;
namespace com.elrevia.tormelin.gui.model
{
    
    
    [com.ms.vjsharp.cor.JavaInterface]
    public interface ErrorHandler
    {
        public const int WARNING = 0;
        public const int ERROR = 1;
        public const int INFORMATION = 2;
        public const int QUESTION = 3;
        public const int PLAIN = 4;
        
        ErrorHandlerOption handleError(System.String title, System.String message, Throwable error, System.Object source, ErrorHandlerOption[] options, int defaultSelectionIndex, int closeOperationIndex, int messageType);
        
        int getAccumulatedErrorCount();
        
        // Message handling
        
        ErrorHandlerOption handleMessage(System.String title, System.Object message, ErrorHandlerOption[] options, int defaultSelectionIndex, int closeOperationIndex, int messageType);
        
        void  addOption(System.String optMsg, bool[] optResult);
        
        void  markFramesDisconnected(com.tormelin.Server server, bool refreshCurrentFrame);
        
        bool checkServerNeedsRefresh(Throwable exception);
    }
}
