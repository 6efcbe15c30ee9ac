// Stand-in for the J# runtime (vjslib): java.lang.Thread over System.Threading.Thread.
namespace java.lang
{
    public class Thread : Runnable
    {
        [global::System.ThreadStatic]
        private static Thread t_current;
        private static int s_count;

        private readonly Runnable m_target;
        private string m_name;
        private bool m_daemon;
        private global::System.Threading.Thread m_thread;

        public Thread() : this(null, null) { }

        public Thread(Runnable target) : this(target, null) { }

        public Thread(string name) : this(null, name) { }

        public Thread(Runnable target, string name)
        {
            m_target = target;
            m_name = name ?? "Thread-" + global::System.Threading.Interlocked.Increment(ref s_count);
        }

        private Thread(global::System.Threading.Thread running)
        {
            m_thread = running;
            m_name = running.Name ?? (running.ManagedThreadId == 1 ? "main" : "Thread-" + running.ManagedThreadId);
        }

        public static Thread currentThread()
        {
            if (t_current == null)
                t_current = new Thread(global::System.Threading.Thread.CurrentThread);
            return t_current;
        }

        public static void sleep(long millis)
        {
            global::System.Threading.Thread.Sleep(global::System.TimeSpan.FromMilliseconds(millis));
        }

        public virtual void start()
        {
            if (m_thread != null)
                throw new IllegalThreadStateException();
            m_thread = new global::System.Threading.Thread(body);
            m_thread.Name = m_name;
            m_thread.IsBackground = m_daemon;
            m_thread.Start();
        }

        private void body()
        {
            t_current = this;
            try
            {
                run();
            }
            catch (global::System.Threading.ThreadAbortException)
            {
                global::System.Threading.Thread.ResetAbort();
            }
            catch (global::System.Exception e)
            {
                global::System.Console.Error.WriteLine("Exception in thread \"" + m_name + "\" " + e);
            }
        }

        /// <summary>Runs the target given at construction; subclasses override it.</summary>
        public virtual void run()
        {
            if (m_target != null)
                m_target.run();
        }

        public void setDaemon(bool on)
        {
            if (m_thread != null && m_thread.IsAlive)
                throw new IllegalThreadStateException();
            m_daemon = on;
        }

        public string getName()
        {
            return m_name;
        }

        public void interrupt()
        {
            if (m_thread != null)
                m_thread.Interrupt();
        }

        public void stop()
        {
            if (m_thread == null || !m_thread.IsAlive)
                return;
            try
            {
                // On runtimes where Abort throws, as .NET Core does, stop falls back to Interrupt,
                // which ends the thread only if it blocks in a sleep, wait or join and lets the
                // exception out; Java's stop throws ThreadDeath in the thread wherever it is.
                m_thread.Abort();
            }
            catch (global::System.Exception)
            {
                m_thread.Interrupt();
            }
        }
    }
}
