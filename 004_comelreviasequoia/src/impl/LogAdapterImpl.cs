/*
 * Hands out one shared NullLog for every logger name, so anything logged through it is dropped.
 */
using com.elrevia.sequoia.impl;

namespace com.elrevia.sequoia.impl
{
    public class LogAdapterImpl : LogAdapter
    {
        public Log m_log;

        public LogAdapterImpl()
        {
            m_log = new NullLog();
        }

        public virtual Log getLogger(System.String name)
        {
            return m_log;
        }
    }
} // namespace com.elrevia.sequoia.impl
