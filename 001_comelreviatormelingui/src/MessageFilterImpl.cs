using System.Runtime.CompilerServices;

namespace com.elrevia.tormelin.gui
{
	using TaskListener = com.elrevia.tormelin.gui.model.TaskListener;

	/// <summary>
	/// This message filter intercedes all mouse and keyboard events.
	/// before any task that needs to block, set the state to RUNNING
	/// to resume from RUNNING do this:
	/// MessageFilterImpl.setIsRunningTask( false );
	/// </summary>
	public partial class MessageFilterImpl : MessageFilter
	{
		private MessageFilterImpl()
		{
			m_running = false;
		}
		/// <summary>
		/// Sets the specified value of runningTask state.
		/// </summary>
		/// <param name="runningTask"> </param>
		public static bool setIsRunningTask(bool runningTask)
		{
			// Always routes through the overload that notifies listeners, so every caller of this
			// form triggers taskStarted or taskCompleted.
			return setIsRunningTask(runningTask, true); // we always want notification
		}

		/// <summary>
		/// Counts a task as started or ended. The first task started records its thread, which
		/// is counted once however often it starts again; the listeners are told, when notify is
		/// set, as the first task starts and the last one ends. Returns whether the running state
		/// changed.
		/// </summary>
		public static bool setIsRunningTask(bool runningTask, bool notify)
		{
			bool changed;
			lock (taskSync)
			{
				if (runningTask)
				{
					if (m_runningCount > 0 && m_runningTaskThreadId.Equals(java.lang.Thread.currentThread().getName()))
						return false;
					if (m_runningCount == 0)
						m_runningTaskThreadId = java.lang.Thread.currentThread().getName();
					m_runningCount++;
					changed = (m_runningCount == 1);
				}
				else
				{
					changed = (m_runningCount == 1);
					if (m_runningCount > 0)
						m_runningCount--;
				}
			}
			if (notify && changed)
			{
				if (runningTask)
					fireTaskStarted();
				else
					fireTaskCompleted();
			}
			return changed;
		}

		/// <summary>
		/// Tells whether a task started from another thread is running
		/// </summary>
		public static bool isRunningTask()
		{
			string currentThread = java.lang.Thread.currentThread().getName();
			// Only another thread is reported as blocked: while at least one task is counted, the
			// thread whose name is recorded as the originating one still gets false, so its own
			// view keeps responding.
			if (m_runningCount > 0 && !m_runningTaskThreadId.Equals(currentThread))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public static void addTaskListener(TaskListener l)
		{
			m_listeners.addElement(l);
		}

		public static void removeTaskListener(TaskListener l)
		{
			m_listeners.removeElement(l);
		}

		public static bool isFiltering()
		{
			if (m_singleton != null)
			{
				return m_singleton.isRunning();
			}
			else
			{
				return false;
			}
		}

		public static MessageFilterImpl getMessageFilter()
		{
			// Double-checked creation: the outer test skips the lock after the first call, and the
			// inner test stops a second instance being built when two threads pass the outer test
			// together.
			if (m_singleton == null)
			{
				lock (sync)
				{
                    if (m_singleton == null)
                    {
                        m_singleton = new MessageFilterImpl();
                        // Registering happens once inside the lock, so the filter is installed on
                        // the message loop a single time however many callers race to the first
                        // use.
                        System.Windows.Forms.Application.AddMessageFilter(m_singleton);
                    }
				}
			}
			return m_singleton;
		}

		private static void fireTaskStarted()
		{
			// Listeners are read by index on each pass, so one added during notification is also
			// called; one removed during notification can cause a listener to be skipped.
			for (int i = 0; i < m_listeners.size(); ++i)
			{
				TaskListener tl = (TaskListener)m_listeners.elementAt(i);
				tl.taskStarted();
			}
		}

		private static void fireTaskCompleted()
		{
			for (int i = 0; i < m_listeners.size(); ++i)
			{
				TaskListener tl = (TaskListener)m_listeners.elementAt(i);
				tl.taskCompleted();
			}
		}

		/// <summary>
		/// Returning true swallows the message before it reaches any control; only the mouse,
		/// wheel, key and non-client button ids listed are swallowed, and only while this instance
		/// is running.
		/// </summary>
		public override bool filterMessage(System.Windows.Forms.Message m)
		{
			if (isRunning() == true)
			{
				int id = m.Msg;

				// mouse events ignores these events
				if ((id == LMOUSE_DOWN) || (id == LMOUSE_UP) || (id == LMOUSE_DBL) || (id == RMOUSE_DOWN) || (id == RMOUSE_UP) || (id == RMOUSE_DBL) || (id == MID_MOUSE_DOWN) || (id == MID_MOUSE_UP) || (id == MID_MOUSE_DBL) || (id == MOUSE_SCROLL) || (id == KEY_DOWN) || (id == KEY_UP) || (id == KEY_PRESS) || (id == NONCHAR_DOWN) || (id == NONCHAR_UP) || (id == MENU_LDOWN) || (id == MENU_LUP) || (id == MENU_LDBL) || (id == MENU_RDOWN) || (id == MENU_RUP) || (id == MENU_RDBL) || (id == MENU_MDOWN) || (id == MENU_MUP) || (id == MENU_MDBL))
				{
					return true;
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void start()
		{
			// Repeated start calls are ignored, so the shared running task is only flagged once
			// for each start and stop pair on this instance.
			if (!m_running)
			{
				m_running = true;
				setIsRunningTask(true);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void stop()
		{
			if (m_running)
			{
				m_running = false;
				setIsRunningTask(false);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual bool setIsRunning(bool value)
		{
			// Reports true only when the value actually changed, so callers can tell a real
			// transition from a repeated call.
			if (m_running != value)
			{
				m_running = value;
				return true;
			}
			// no change
			return false;
		}

		public virtual bool isRunning()
		{
			return m_running;
		}

		private static int LMOUSE_DOWN = 0x0201;
		private static int LMOUSE_UP = 0x0202;
		private static int LMOUSE_DBL = 0x0203;

		private static int RMOUSE_DOWN = 0x0204;
		private static int RMOUSE_UP = 0x0205;
		private static int RMOUSE_DBL = 0x0206;

		private static int MID_MOUSE_DOWN = 0x0207;
		private static int MID_MOUSE_UP = 0x0208;
		private static int MID_MOUSE_DBL = 0x0209;

		private static int MOUSE_SCROLL = 0x020A;

		private static int MENU_LDOWN = 0x00A1;
		private static int MENU_LUP = 0x00A2;
		private static int MENU_LDBL = 0x00A3;
		private static int MENU_RDOWN = 0x00A4;
		private static int MENU_RUP = 0x00A5;
		private static int MENU_RDBL = 0x00A6;
		private static int MENU_MDOWN = 0x00A7;
		private static int MENU_MUP = 0x00A8;
		private static int MENU_MDBL = 0x00A9;


		// Key Event ID's
		private static int KEY_DOWN = 0x0100;
		private static int KEY_UP = 0x0101;
		private static int KEY_PRESS = 0x0102;
		private static int NONCHAR_DOWN = 0x0104;
		private static int NONCHAR_UP = 0x0105;

		// *********************************************
		// static attributes

		// implement singleton pattern
		private static MessageFilterImpl m_singleton = null;

		/// <summary>
		/// It is possible that we are running two tasks, and in
		/// that case we will block all task inputs except the ones
		/// falling into the user view from the one that originated
		/// the task. That's why we need a count.
		/// </summary>
		private static int m_runningCount = 0;

		/// <summary>
		/// Thread id of the original running task
		/// to determine whether the events calling
		/// m_filter should be filtered out.
		/// </summary>
		private static string m_runningTaskThreadId;

		private static readonly object sync = new object();
		private static readonly object taskSync = new object();
		private static java.util.Vector m_listeners = new java.util.Vector(10, 10);

		// intance atributes
		private bool m_running;
	}
}
