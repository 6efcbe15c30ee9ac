/*
 * Implements Log with every write method empty and every level query returning false, so anything
 * logged through it is dropped. It backs LogAdapterImpl, which hands the same instance to every
 * name. Messages, formats, arguments and exceptions are never read, so null or unformattable
 * values cannot fail here, and no ToString or formatting work runs.
 */
using System;
using com.elrevia.sequoia.impl;

namespace com.elrevia.sequoia.impl
{
    public class NullLog : Log
    {
        #region Debug Methods

        /// <summary>
        /// The body is empty: the message is not stored or printed, even when it is null.
        /// </summary>
        public virtual void debug(String message)
        {
        }

        public virtual void debug(String message, System.Object exception)
        {
        }

        /// <summary>
        /// The format is never expanded, so neither argument has ToString called on it.
        /// </summary>
        public virtual void debug(String format, System.Object arg1, System.Object exception)
        {
        }

        public virtual void debug(String format, System.Object arg1, System.Object arg2, System.Object exception)
        {
        }

        /// <summary>
        /// This always returns false, so code that tests it before building a debug message skips
        /// that work.
        /// </summary>
        public virtual bool isDebugEnabled()
        {
            return false;
        }

        #endregion Debug Methods


        #region Error Methods

        public virtual void error(String message)
        {
        }

        /// <summary>
        /// The exception is not wrapped or inspected, whatever its type.
        /// </summary>
        public virtual void error(String message, System.Object exception)
        {
        }

        public virtual void error(String format, System.Object arg1, System.Object exception)
        {
        }

        public virtual void error(String format, System.Object arg1, System.Object arg2, System.Object exception)
        {
        }

        /// <summary>
        /// Even error reports itself disabled; no level in this class is ever on.
        /// </summary>
        public virtual bool isErrorEnabled()
        {
            return false;
        }

        #endregion Error Methods


        #region Fatal Methods

        /// <summary>
        /// The members are virtual, so a subclass can switch on a single level by overriding just
        /// that level's methods and query.
        /// </summary>
        public virtual void fatal(String message)
        {
        }

        public virtual void fatal(String message, System.Object exception)
        {
        }

        public virtual void fatal(String format, System.Object arg1, System.Object exception)
        {
        }

        public virtual void fatal(String format, System.Object arg1, System.Object arg2, System.Object exception)
        {
        }

        public virtual bool isFatalEnabled()
        {
            return false;
        }

        #endregion Fatal Methods


        #region Info Methods

        public virtual void info(String message)
        {
        }

        public virtual void info(String message, System.Object exception)
        {
        }

        public virtual void info(String format, System.Object arg1, System.Object exception)
        {
        }

        public virtual void info(String format, System.Object arg1, System.Object arg2, System.Object exception)
        {
        }

        /// <summary>
        /// This is false as well; the methods above stay empty regardless of this answer.
        /// </summary>
        public virtual bool isInfoEnabled()
        {
            return false;
        }

        #endregion Info Methods


        #region Trace Methods

        public virtual void trace(String message)
        {
        }

        public virtual void trace(String message, System.Object exception)
        {
        }

        /// <summary>
        /// A trace call costs only the call itself, because no argument is touched.
        /// </summary>
        public virtual void trace(String format, System.Object arg1, System.Object exception)
        {
        }

        public virtual void trace(String format, System.Object arg1, System.Object arg2, System.Object exception)
        {
        }

        public virtual bool isTraceEnabled()
        {
            return false;
        }

        #endregion Trace Methods


        #region Warn Methods

        public virtual void warn(String message)
        {
        }

        public virtual void warn(String message, System.Object exception)
        {
        }

        public virtual void warn(String format, System.Object arg1, System.Object exception)
        {
        }

        public virtual void warn(String format, System.Object arg1, System.Object arg2, System.Object exception)
        {
        }

        /// <summary>
        /// Warn follows the same pattern: nothing is written and false is returned.
        /// </summary>
        public virtual bool isWarnEnabled()
        {
            return false;
        }

        #endregion Warn Methods
    }
} // namespace com.elrevia.sequoia.impl
