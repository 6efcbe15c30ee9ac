// Stand-in for the J# runtime (vjslib): java.awt.Toolkit, the access to the system event queue.
namespace java.awt
{
    public class Toolkit
    {
        private static readonly Toolkit s_default = new Toolkit();
        private readonly EventQueue m_queue = new EventQueue();

        private Toolkit() { }

        public static Toolkit getDefaultToolkit()
        {
            return s_default;
        }

        public virtual EventQueue getSystemEventQueue()
        {
            return m_queue;
        }
    }
}
