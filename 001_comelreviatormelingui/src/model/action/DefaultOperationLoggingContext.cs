using com.tormelin.events;

namespace com.elrevia.tormelin.gui.model.action
{
	/**
	 * The DefaultOperationLoggingContext class provides the default implementation of the
	 * <code>OperationLoggingContext</code> interface that's used in the TormeLin UI.
	 */
	public class DefaultOperationLoggingContext : OperationLoggingContext
	{

		/// <summary>
		/// Contexts that want logged server commands, in the order they registered; the first one
		/// that is running or paused gets each event.
		/// </summary>
		private static java.util.Stack m_eventStack;

		private static object m_sync = new object();

		static DefaultOperationLoggingContext()
		{
			// The listener that hands server commands to the running context is registered once.
			m_eventStack = new java.util.Stack();
			com.tormelin.NetMonitor.addServerCommandListener(new ServerCommandListenerImpl());
		}

		/**
		 * Forward the events on to any context that's currently running.
		 */
		private static void delegateEvent(ServerCommandEvent e)
		{
			// The stack is read and changed only while holding this lock, so a concurrent register
			// or unregister cannot change its size during the loop.
			lock (m_sync)
			{
				for (int i = 0; i < m_eventStack.size(); i++)
				{
					OperationLoggingContext context = (OperationLoggingContext)m_eventStack.elementAt(i);
					// Only one context receives an event: the loop stops at the first running or
					// paused entry, so later entries get nothing while an earlier one is active.
					if (context.isOperationRunning() || context.isOperationPaused())
					{
						context.addServerCommand(e);
						break;
					}
				}
			}
		}

		/**
		 * Constructs a DefaultOperationLoggingContext.
		 */
		public DefaultOperationLoggingContext()
			: base(new OperationStatistics(), TormeLinLogger.getDefaultLogger())
		{
		}

		/*
		 * @see OperationLoggingContext#registerForServerCommands()
		 */
		public override void registerForServerCommands()
		{
			// The check outside the lock skips locking when already registered; it is repeated
			// inside the lock so a context is never pushed twice.
			if (!m_eventStack.contains(this))
			{
				lock (m_sync)
				{
					if (!m_eventStack.contains(this))
					{
						m_eventStack.push(this);
					}
				}
			}
		}

		/*
		 * @see OperationLoggingContext#unregisterForServerCommands()
		 */
		public override void unregisterForServerCommands()
		{
			// Same double check as registration, so removal only locks when this context appears
			// to be registered.
			if (m_eventStack.contains(this))
			{
				lock (m_sync)
				{
					if (m_eventStack.contains(this))
					{
						m_eventStack.removeElement(this);
					}
				}
			}
		}

		/// <summary>
		/// Start events are ignored; only completed or failed commands are forwarded to the active
		/// context.
		/// </summary>
		public class ServerCommandListenerImpl : ServerCommandListener
		{
			/*
			 * @see ServerCommandListener#start(ServerCommandEvent)
			 */
			public virtual void start(ServerCommandEvent e)
			{
			}

			/*
			 * @see ServerCommandListener#end(ServerCommandEvent)
			 */
			public virtual void end(ServerCommandEvent e)
			{
				delegateEvent(e);
			}

			/*
			 * @see ServerCommandListener#error(ServerCommandEvent)
			 */
			public virtual void error(ServerCommandEvent e)
			{
				delegateEvent(e);
			}
		}
	}
}
