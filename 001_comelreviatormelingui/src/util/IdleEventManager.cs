using System;

namespace com.elrevia.tormelin.gui.util
{

	using AWTEvent = java.awt.AWTEvent;
	using EventQueue = java.awt.EventQueue;
	using Toolkit = java.awt.Toolkit;
	using HashMap = java.util.HashMap;
	using Collection = java.util.Collection;

	public partial class IdleEventManager
	{
		/// <summary>
		/// Caches the system event queue on first use, so later peeks skip the toolkit lookup. The
		/// peek only looks at the head of the queue; it neither blocks nor removes the event.
		/// </summary>
		public static java.awt.AWTEvent peekSystemEvent()
		{
			// it would be more efficient to create another thread that delegates a bunch
			// of "peek" requests to a thread without blocking the current thread. But
			// eventually this will be nicer if we use the new Java concurrency library
			// in Java 5.0.
			if (systemQueue == null)
				systemQueue = java.awt.Toolkit.getDefaultToolkit().getSystemEventQueue();
			return systemQueue.peekEvent();
		}

		/// <summary> Add the specified listener to receive idle events every second.
		/// If the listener was already registered,  it's idle time will be
		/// reset to zero.  Any changes to the list of registered IdleEventListener,
		/// as well as each overall idle event will take up to DEFAULT_DELAY
		/// milliseconds (currently 1 second) to take effect.
		/// </summary>
		/// <param name="listener">The InterfaceIdleEventListener to add.
		/// </param>
		public static void  addListener(IdleEventListener listener)
		{
			// Same as callOnce but with a one-second interval that repeats until removeListener is
			// called.
			addListener(listener, DEFAULT_DELAY, false);
		}

		/// <summary> Tell the IdleEventManager to make a single call to the IdleEventListener
		/// after a short delay. This is useful in complex GUI operations where
		/// a particular event can't be bound to Java's event model properly.
		/// A single call can be scheduled to occur a short time later, but outside
		/// of the critical section of the code.
		/// </summary>
		/// <param name="listener">The InterfaceIdleEventListener to add.
		/// </param>
		/// <postcondition>The IdleEventListener will be called once and then automatically removed
		/// from the IdleEventManager's list of IdleEventListener objects.
		/// </postcondition>
		public static void  callOnce(IdleEventListener listener)
		{
			// A 250 ms interval with once set; the entry is dropped after its first call.
			addListener(listener, SHORT_DELAY, true);
		}

		/// <summary> Add an idle event listener with a specific interval. The method
		/// IdleEventListener.idleEvent is called on the registered IdleEventListener
		/// whenever a preset period of application inactivity (no user input, window
		/// changes, etc.) is detected.  This method allows any arbitrary idle interval,
		/// although a value of 1000 is usually what you want to use for commonly
		/// needed things such as updating the status bar with idle helper text or
		/// method parameter information.
		/// </summary>
		/// <param name="listener">The InterfaceIdleEventListener to add.
		/// </param>
		/// <param name="interval">The preset period of inactivity.
		/// </param>
		/// <param name="once">must be false to call the IdleEventListener on
		/// a repeating interval - must be true to call the IdleEventListener only once
		/// the next time the interval passes.  In other words, if
		/// <EM>once</EM>==false then it will be called repeatedly.
		/// </param>
		public static void  addListener(IdleEventListener listener, int interval, bool once)
		{
			// The map is created lazily, and this null check is made outside the lock, so the
			// first registration should happen on one thread.
			if (listeners == null)
				listeners = new java.util.HashMap();
			IdleEventData data = new IdleEventData(listener, interval, once);
			lock (listeners)
			{
                // The listener is the key, so registering it again replaces its data and resets
                // lastEventTime to now.
                listeners.put(listener, data);
			}

			// Recomputes the shared timer delay as the smallest interval; it also starts the timer
			// when it is not running.
			updateTimer();
		}

		/// <summary> Remove the specified listener.
		/// </summary>
		/// <returns> false if the listener was not in the list of registered idle
		/// event listeners to begin with, and true otherwise.
		/// </returns>
		public static bool removeListener(IdleEventListener listener)
		{
			bool isRegistered = false;

			if (listeners != null)
			{
				lock (listeners)
				{
					// HashMap.remove returns the previous value, and that value is never null
					// here, so null means the listener was not registered.
					isRegistered = listeners.remove(listener) != null;
				}

				// Removing the last listener makes getEvents return null, and that stops the
				// timer.
				updateTimer();
			}

			return isRegistered;
		}

		/// <summary> Changes the interval at which idle events are generated.
		/// </summary>
		/// <param name="listener">The listener to change the idle interval for.
		/// </param>
		/// <param name="interval">The new idle interval.
		/// </param>
		public static void  setInterval(IdleEventListener listener, int interval)
		{
			if (listeners != null)
			{
				// The read here takes no lock, unlike add and remove.
				IdleEventData data = (IdleEventData) listeners.get(listener);
				if (data != null)
				{
					// Any call to setInterval restarts the idle count, even when the interval is
					// unchanged.
					data.lastEventTime = java.lang.System.currentTimeMillis();
					if (data.interval != interval)
					{
						data.interval = interval;

						updateTimer();
					}
				}
			}
		}

		/// <summary> Start managing idle times.  This has no effect if no listeners are registered.
		/// </summary>
		public static void  start()
		{
			// With an empty or null map this does nothing, so calling start before any addListener
			// has no effect.
			if (listeners != null && listeners.size() > 0)
			{
				if (timer == null)
					timer = new IdleTimer(timerDelay);
				else
					timer.setDelay(timerDelay);
				timer.start();
			}
		}

		/// <summary> Stop managing idle times.  This has no effect if no listeners are registered.
		/// </summary>
		public static void  stop()
		{
			if (timer != null)
			{
				timer.stop();
			}
		}

		/// <summary> Check to see if the timer is running.
		/// </summary>
		/// <returns> true if the timer is running, false otherwise.
		/// </returns>
		public static bool isRunning()
		{
			return timer != null && timer.isRunning();
		}

		private static IdleEventData[] getEvents()
		{
			IdleEventData[] data = null;
			if (listeners != null)
			{
                lock (listeners)
                {
                    // The size is read under the same lock as the copy, so the array exactly fits
                    // the values.
                    int size = listeners.size();
                    if (size > 0)
                    {
                        data = new IdleEventData[size];
                        listeners.values().toArray(data);
                    }
				}
			}
			// Returns null rather than an empty array when nothing is registered; updateTimer
			// relies on this to stop the timer.
			return data;
		}

		/// <summary> Calls every listener whose interval has passed since its last
		/// call (or its registration), and drops the listeners that asked for a
		/// single call.
		/// </summary>
		private static void  fireIdleEvents()
		{
			IdleEventData[] data = getEvents();
			if (data == null)
				return ;
			long now = java.lang.System.currentTimeMillis();
			for (int i = 0; i < data.Length; i++)
			{
				if (now - data[i].lastEventTime >= data[i].interval)
				{
					data[i].lastEventTime = now;
					if (data[i].once)
						removeListener(data[i].listener);
					data[i].listener.idleEvent();
				}
			}
		}

		/// <summary> Update the value of the delay for the timer based on
		/// the currently stored interval values. The minimum interval value
		/// of all the listeners is used, and the DEFAULT_DELAY value is the
		/// highest allowed by this algorithm.
		/// If the timer is running, only its delay is updated when it changed.
		/// Otherwise the delay is stored and the timer is started.
		/// If no listeners are registered, a running timer is stopped.
		/// </summary>
		private static void  updateTimer()
		{
			// see if there are any listeners registered
			IdleEventData[] data = getEvents();
			if (data != null)
			{
				// The delay starts at DEFAULT_DELAY and takes the smallest interval. Example:
				// listeners at 250 and 5000 give 250; a single listener at 5000 still gives 1000.
				int delay = DEFAULT_DELAY;
				for (int i = data.Length - 1; i >= 0; --i)
				{
					int interval = data[i].interval;
					if (delay > interval)
						delay = interval;
				}

				if (isRunning())
				{
					// setDelay is called only when the value differs, so a running timer is not
					// disturbed by unrelated changes.
					if (timerDelay != delay)
					{
						timerDelay = delay;
						timer.setDelay(timerDelay);
					}
				}
				else
				{
					// The stored delay must be set before start, because start reads timerDelay.
					timerDelay = delay;
					start();
				}
			}
			else if (isRunning())
				stop();
		}

		/// <summary> Default trigger delay.</summary>
		public const int DEFAULT_DELAY = 1000;

		/// <summary> Short trigger delay.</summary>
		public const int SHORT_DELAY = 250;

		private static java.awt.EventQueue systemQueue = null;

		private static java.util.HashMap listeners = null;

		private static AbstractTimer timer = null;
		private static int timerDelay = DEFAULT_DELAY;

		/// <summary> The largest delay of 1 second (in milliseconds).  Any larger than
		/// this seems to affect the response of the toolbar buttons.
		/// </summary>
		private const int MAX_TIMER_DELAY = 1000;

		/// <summary>
		/// Per-listener bookkeeping; lastEventTime starts at construction, so the first idle
		/// interval counts from registration.
		/// </summary>
		private class  IdleEventData
		{
			private void  InitBlock()
			{
				lastEventTime = java.lang.System.currentTimeMillis();
			}
			public IdleEventListener listener;
			public long lastEventTime;
			public int interval;
			public bool once;

			public IdleEventData(IdleEventListener listener, int interval, bool once)
			{
				InitBlock();
				this.listener = listener;
				this.interval = interval;
				this.once = once;
			}
		}

		/// <summary> This class helps out when the application is in the middle of
		/// processing a modal dialog. Timer events will process modal dialog
		/// events too, and this would cause idle events to be dispatched. To
		/// get around this, we peek into the system event queue to see if there
		/// are any events waiting. If there are, then we don't want to dispatch
		/// an idle event, so we don't. In practice this leaves us with one remaining
		/// problem: On the Mac, the peek into the event get returns an
		/// InvocationEvent even when all other events have been dispatched.
		/// </summary>
		private class IdleTimer : AbstractTimer
		{
			static readonly bool m_isMac;
				
			static IdleTimer()
			{
                String osName = System.Environment.OSVersion.Platform.ToString();

				// Mac detection relies on this string test against the platform name.
				m_isMac = com.ms.vjsharp.lang.StringImpl.indexOf(osName, "-1") > - 1;
			}

			public IdleTimer(int delay):base(delay)
			{
			}

			/// <summary>
			/// Runs on each timer tick and fires idle events only when the system queue is empty,
			/// so ticks during modal dialogs with pending input are skipped.
			/// </summary>
			public override void performAction()
			{
				java.awt.AWTEvent theEvent = IdleEventManager.peekSystemEvent();
				if (theEvent == null)
				{
					IdleEventManager.fireIdleEvents();
				}
				else if (m_isMac)
				{
                    String cname = com.ms.vjsharp.lang.ObjectImpl.getClass(theEvent).getName();
					if (cname.Equals("java.awt.event.InvocationEvent"))
						IdleEventManager.fireIdleEvents();
				}
			}
		}
	}
}
