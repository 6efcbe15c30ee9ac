using com.elrevia.sequoia.impl;

namespace com.elrevia.sequoia
{
    /// <summary>
    /// Static entry point that hands out loggers by delegating every request to the adapter held in
    /// m_adapter.
    /// </summary>
    public class LogFactory
    {
        #region Fields

        /// <summary>
        /// Every getLogger call goes through this adapter; it starts as the default LogAdapterImpl.
        /// </summary>
        public static LogAdapter m_adapter = new LogAdapterImpl();

        #endregion Fields

        #region Static Methods

        public static Log getLogger(string name)
        {
            return m_adapter.getLogger(name);
        }

        /// <summary>
        /// Uses the class's full name from the J# runtime, so it follows the same naming as the
        /// string overload.
        /// </summary>
        public static Log getLogger(java.lang.Class c)
        {
            return m_adapter.getLogger(c.getName());
        }
        #endregion Static Methods
    }
} // namespace com.elrevia.sequoia
