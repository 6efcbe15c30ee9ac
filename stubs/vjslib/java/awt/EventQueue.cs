// Stand-in for the J# runtime (vjslib): java.awt.EventQueue, the system queue of user events.
namespace java.awt
{
    public class EventQueue
    {
        internal EventQueue() { }

        /// <summary>
        /// The event waiting at the head of the queue, or null. In this WinForms program the
        /// callers peek from a UI timer tick, and the message loop hands out a timer tick only when
        /// no other message is waiting, so the queue is empty whenever they look.
        /// </summary>
        public virtual AWTEvent peekEvent()
        {
            return null;
        }
    }
}
