// Stands in for the server SDK: com.tormelin.events, the events the in-process server and its
// managers send to the listeners the client registers.
namespace com.tormelin.events
{
	/// <summary>One command the client sent to the server: its name, timing and result.</summary>
	public partial class ServerCommandEvent
	{
		private static int s_nextID;

		private readonly Server m_server;
		private readonly int m_commandID;
		private readonly string m_commandName;
		private readonly com.tormelin.Type m_type;
		private readonly string m_propertyName;
		private readonly System.DateTime m_start = System.DateTime.UtcNow;
		internal long m_time;
		internal java.lang.Throwable m_error;
		internal int m_bytesSent;
		internal int m_bytesReceived;

		internal ServerCommandEvent(Server server, string commandName, com.tormelin.Type type, string propertyName)
		{
			m_server = server;
			m_commandID = System.Threading.Interlocked.Increment(ref s_nextID);
			m_commandName = commandName;
			m_type = type;
			m_propertyName = propertyName;
		}

		internal void finish(java.lang.Throwable error)
		{
			m_error = error;
			m_time = (long) (System.DateTime.UtcNow - m_start).TotalMilliseconds;
		}

		public virtual Server getServer() { return m_server; }
		public virtual int getCommandID() { return m_commandID; }
		public virtual string getCommandName() { return m_commandName; }
		/// <summary>Milliseconds the command took.</summary>
		public virtual long getCommandTime() { return m_time; }
		public virtual int getBytesSent() { return m_bytesSent; }
		public virtual int getBytesReceived() { return m_bytesReceived; }
		/// <summary>The thread that served the command (the in-process server runs on the caller's).</summary>
		public virtual int getServerThreadID() { return System.Threading.Thread.CurrentThread.ManagedThreadId; }
		public virtual java.lang.Throwable getError() { return m_error; }
		/// <summary>The type of the objects the command worked on; null for none.</summary>
		public virtual com.tormelin.Type getType() { return m_type; }
		public virtual bool isPropertyFetchTriggered() { return m_propertyName != null; }
		public virtual string getPropertyNameBeingFetched() { return m_propertyName; }
	}

	public interface ServerCommandListener
	{
		void start(ServerCommandEvent e);
		void end(ServerCommandEvent e);
		void error(ServerCommandEvent e);
	}

	/// <summary>Progress of a check-in: the file being worked on and, once done, its outcome.</summary>
	public partial class CheckinEvent
	{
		private readonly CheckinManager m_manager;
		private readonly File m_file;
		private readonly CheckinOptions m_options;
		private readonly java.lang.Throwable m_error;
		private readonly bool m_finished;
		private readonly bool m_successful;

		internal CheckinEvent(CheckinManager manager, File file, CheckinOptions options, java.lang.Throwable error, bool finished, bool successful)
		{
			m_manager = manager;
			m_file = file;
			m_options = options;
			m_error = error;
			m_finished = finished;
			m_successful = successful;
		}

		public virtual CheckinManager getCheckinManager() { return m_manager; }
		public virtual File getCurrentFile() { return m_file; }
		public virtual CheckinOptions getOptions() { return m_options; }
		public virtual java.lang.Throwable getError() { return m_error; }
		public virtual bool isFinished() { return m_finished; }
		public virtual bool isSuccessful() { return m_successful; }
	}

	/// <summary>Receives check-in progress (the client implements it).</summary>
	public interface CheckinListener
	{
		void startFile(CheckinEvent e);
		void notifyProgress(CheckinEvent e);
	}

	/// <summary>Progress of a check-out: the file asked for, the revision written and the outcome.</summary>
	public partial class CheckoutEvent
	{
		private readonly CheckoutManager m_manager;
		private readonly File m_original;
		private readonly File m_checkedOut;
		private readonly CheckoutOptions m_options;
		private readonly java.lang.Throwable m_error;
		private readonly bool m_finished;
		private readonly bool m_successful;

		internal CheckoutEvent(CheckoutManager manager, File original, File checkedOut, CheckoutOptions options, java.lang.Throwable error, bool finished, bool successful)
		{
			m_manager = manager;
			m_original = original;
			m_checkedOut = checkedOut;
			m_options = options;
			m_error = error;
			m_finished = finished;
			m_successful = successful;
		}

		public virtual CheckoutManager getCheckoutManager() { return m_manager; }
		public virtual File getOriginalRevision() { return m_original; }
		public virtual File getCheckoutRevision() { return m_checkedOut; }
		public virtual CheckoutOptions getOptions() { return m_options; }
		public virtual java.lang.Throwable getError() { return m_error; }
		public virtual bool isFinished() { return m_finished; }
		public virtual bool isSuccessful() { return m_successful; }
		/// <summary>True when a cache agent thread fetched the content (there is none in-process).</summary>
		public virtual bool isMPXCacheAgentThread() { return false; }
	}

	/// <summary>Receives check-out progress (the client implements it).</summary>
	public interface CheckoutListener
	{
		void notifyProgress(CheckoutEvent e);
	}

	/// <summary>A change of the message-broker connection's state.</summary>
	public partial class MPXStatusEvent
	{
		private readonly Server m_server;
		private readonly java.lang.Throwable m_exception;

		internal MPXStatusEvent(Server server, java.lang.Throwable exception)
		{
			m_server = server;
			m_exception = exception;
		}

		public virtual Server getServer() { return m_server; }
		public virtual java.lang.Throwable getException() { return m_exception; }
	}

	public interface MPXStatusListener
	{
		void enabled(MPXStatusEvent e);
		void disabled(MPXStatusEvent e);
		void online(MPXStatusEvent e);
		void offline(MPXStatusEvent e);
		void exception(MPXStatusEvent e);
	}

	/// <summary>A change notice the message broker delivered: which kind of object in which view.</summary>
	public partial class MPXMessageEvent
	{
		private readonly string m_className;
		private readonly string m_eventType;
		private readonly string m_eventSubtype;
		private readonly string m_eventVerb;
		private readonly string m_serverGUID;
		private readonly int m_viewID;

		internal MPXMessageEvent(string className, string eventType, string eventSubtype, string eventVerb, string serverGUID, int viewID)
		{
			m_className = className;
			m_eventType = eventType;
			m_eventSubtype = eventSubtype;
			m_eventVerb = eventVerb;
			m_serverGUID = serverGUID;
			m_viewID = viewID;
		}

		public virtual string getClassName() { return m_className; }
		public virtual string getEventType() { return m_eventType; }
		public virtual string getEventSubtype() { return m_eventSubtype; }
		public virtual string getEventVerb() { return m_eventVerb; }
		public virtual string getServerGUID() { return m_serverGUID; }
		public virtual int getViewID() { return m_viewID; }
	}

	public interface MPXMessageListener
	{
		void received(MPXMessageEvent e);
	}

	/// <summary>A cache agent answered (or missed) a request.</summary>
	public partial class CacheAgentEvent
	{
		private readonly string m_debug;

		internal CacheAgentEvent(string debug)
		{
			m_debug = debug;
		}

		public virtual string getDebugString() { return m_debug; }
	}

	public interface CacheAgentListener
	{
		void itemReceived(CacheAgentEvent e);
		void itemMissed(CacheAgentEvent e);
	}
}
