namespace com.elrevia.tormelin.gui.util
{
   
	/// <summary>An <code>AbstractTimer</code> that has defined an abstract
	/// method <code>performAction</code>. This class is a 
	/// convenience method that allows developers to create
	///  an action quickly.  e.g.
	/// <pre>
	///	AbstractTimer t = new AbstractTimer(delay)
	///	{
	///		performAction()
	///		{
	///			doStuff();
	///		}
	///	};
	///	t.start();
	///	</pre>
	/// will create an instance of a timer overrides abstract method
	/// <code>performAction</code>.
	/// </summary>
	public abstract class AbstractTimer
	{
		private System.Windows.Forms.Timer m_timer;
		abstract public void  performAction();
        public AbstractTimer(int delay)
        {
            // The Windows Forms timer raises Tick on the thread that owns the message loop, so
            // performAction runs on the UI thread and a long action delays painting and input.
            m_timer = new System.Windows.Forms.Timer();
            // The interval is in milliseconds; the Windows Forms timer rejects values below one,
            // so a delay of zero or less throws here.
            m_timer.Interval = delay;
            m_timer.Tick += new System.EventHandler(tick);
        }
		public virtual bool isRunning()
		{
			return m_timer.Enabled;
		}
		public virtual void  start()
		{
			m_timer.Start();
		}
		public virtual void  stop()
		{
			m_timer.Stop();
		}
		public virtual void  setDelay(int delay)
		{
			m_timer.Interval = delay;
		}
		public virtual int getDelay()
		{
			return m_timer.Interval;
		}
		private void  tick(System.Object sender, System.EventArgs e)
		{
			// Ticks keep arriving until stop is called; a one-shot action has to call stop itself.
			performAction();
		}
	}
}
