namespace com.elrevia.tormelin.gui.model
{
    public class ChartManager
    {
        private int m_numOpened;
        private static object m_sync = new object();
        private static ChartManager m_singleton;
        public static ChartManager getDefault()
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test keeps two threads that both saw null from each creating one.
            if (m_singleton == null)
            {
                object sync = m_sync;
                System.Threading.Monitor.Enter(sync);
                try
                {
                    if (m_singleton == null)
                        m_singleton = new ChartManager();
                }
                finally
                {
                    System.Threading.Monitor.Exit(sync);
                }
            }
            return m_singleton;
        }

        public ChartManager()
        {
            m_numOpened = 0;
        }

        /// <summary>
        /// Synchronized locks on this instance, so concurrent increments and decrements on the same
        /// manager do not lose updates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void incrementOpenedCharts()
        {
            m_numOpened++;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void decrementOpenedCharts()
        {
            // The guard keeps the count from going negative: a decrement at 0 leaves it at 0.
            if (m_numOpened > 0)
                m_numOpened += -1;
        }

        public virtual int getTotalOpenedCharts()
        {
            return m_numOpened;
        }
    }
}
