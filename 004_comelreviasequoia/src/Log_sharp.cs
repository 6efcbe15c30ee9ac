/*
 * Declares the logging contract: a Log offers six levels (trace, debug, info, warn, error and
 * fatal), each with the same four write overloads and a query for whether that level is on. A
 * LogAdapter turns a logger name into a Log. LogFactory sends every getLogger call through its
 * static adapter, passing the class name for the Class overload. The exception parameter is typed
 * as object rather than as an exception class.
 */
using System.Diagnostics;

namespace com.elrevia.sequoia
{
    public interface Log
    {
        #region Debug Logging

        void debug(string message);

        void debug(string message, object exception);

        /// <summary>
        /// The format overloads take one or two arguments with the exception always last, so the
        /// exception is never one of the format arguments.
        /// </summary>
        void debug(string format, object arg1, object exception);

        void debug(string format, object arg1, object arg2, object exception);

        /// <summary>
        /// Lets a caller test the level before doing the work of building a message; the shown
        /// NullLog answers false.
        /// </summary>
        bool isDebugEnabled();

        #endregion Debug Logging


        #region Error Logging

        void error(string message);

        void error(string message, object exception);

        void error(string format, object arg1, object exception);

        void error(string format, object arg1, object arg2, object exception);

        bool isErrorEnabled();

        #endregion Error Logging


        #region Fatal Logging

        void fatal(string message);

        void fatal(string message, object exception);

        void fatal(string format, object arg1, object exception);

        void fatal(string format, object arg1, object arg2, object exception);

        bool isFatalEnabled();

        #endregion Fatal Logging


        #region Info Logging

        void info(string message);

        void info(string message, object exception);

        void info(string format, object arg1, object exception);

        void info(string format, object arg1, object arg2, object exception);

        bool isInfoEnabled();

        #endregion Info Logging


        #region Trace Logging

        void trace(string message);

        void trace(string message, object exception);

        void trace(string format, object arg1, object exception);

        void trace(string format, object arg1, object arg2, object exception);

        bool isTraceEnabled();

        #endregion Trace Logging


        #region Warn Logging

        void warn(string message);

        void warn(string message, object exception);

        void warn(string format, object arg1, object exception);

        void warn(string format, object arg1, object arg2, object exception);

        bool isWarnEnabled();

        #endregion Warn Logging
    }

    public interface LogAdapter
    {
        /// <summary>
        /// An implementation may ignore the name: LogAdapterImpl returns the same Log for any name.
        /// </summary>
        Log getLogger(string name);
    }
} // namespace com.elrevia.sequoia
