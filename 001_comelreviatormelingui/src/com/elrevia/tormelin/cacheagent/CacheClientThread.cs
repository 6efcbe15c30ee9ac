using System.Threading;
namespace com.elrevia.tormelin.cacheagent
{
	/// <summary>
	/// Worker thread.  This is the thread that actually does the work of
	///  fetching the CacheAgent -issued requests from the CacheAgent,
	///  and invoking the client callbacks.
	/// </summary>
	public class CacheClientThread : java.lang.Thread
	{
		private static int g_nextThreadID = 0;
		public const long SLEEP_WAIT_MILLI = 500L;
		private int m_threadID;
		private bool m_bRunning;
		private bool m_bFetching;
		private bool m_bFetchStarted;
		private bool m_bStopping;
		private bool m_bHaveFetchRequest;
		private CacheClient m_cacheClient;
		private object m_startLock;
		private object m_requestLock;
		private HTTPClient m_httpClient;
		private CacheClientCallback m_clientCallback;
		private CacheRequestList m_requestList;
		private string m_publicMD5List;
		private string m_serverGUID;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static int getNextThreadID()
		{
			// Synchronized so that workers constructed concurrently get distinct IDs.
			return g_nextThreadID++;
		}
		public CacheClientThread(CacheClient cacheClient) : base("CacheClientThread")
		{
			m_threadID = getNextThreadID();
			m_bRunning = false;
			m_bFetching = false;
			m_bFetchStarted = false;
			m_bStopping = false;
			m_bHaveFetchRequest = false;
			m_cacheClient = null;
			m_startLock = new object();
			m_requestLock = new object();
			m_httpClient = null;
			m_clientCallback = null;
			m_requestList = null;
			m_publicMD5List = null;
			m_serverGUID = null;
			m_cacheClient = cacheClient;
		}
		public virtual int getThreadID()
		{
			return m_threadID;
		}
		public virtual object getStartLock()
		{
			return m_startLock;
		}
		public virtual object getRequestLock()
		{
			return m_requestLock;
		}
		public virtual HTTPClient getHttpClient()
		{
			return m_httpClient;
		}
		public virtual bool isFetching()
		{
			return m_bFetching;
		}
		public override void  start()
		{
			base.start();
			// Waits until run() sets m_bRunning, so a request can be handed over as soon as start
			// returns. The recheck under the lock covers a signal sent before the wait began.
			while (!m_bRunning)
			{
				lock (m_startLock) 
				{
					try
					{
						if (!m_bRunning)
							System.Threading.Monitor.Wait(m_startLock);
					}
					catch (System.Threading.ThreadInterruptedException e)
					{
						CacheClient.log("CacheClientThread.startLock wait: " + e);
					}
				}
			}
		}
		public virtual void  stopThread()
		{
			m_bStopping = true;
		}
		/// <summary>
		/// Hands this thread a list of MD5s to fetch with the given connection; the thread
		/// reports it is fetching until the list is done.
		/// </summary>
		public virtual void  startMD5Fetch(string serverGUID, CacheRequestList requestList, CacheClientCallback clientCallback, HTTPClient httpClient, string publicMD5List)
		{
			lock (m_requestLock)
			{
				m_serverGUID = serverGUID;
				m_requestList = requestList;
				m_clientCallback = clientCallback;
				m_httpClient = httpClient;
				m_publicMD5List = publicMD5List;
				// m_bFetching is set before the worker wakes, so the CacheClient sees the thread
				// as busy as soon as this call returns.
				m_bFetching = true;
				m_bHaveFetchRequest = true;
				System.Threading.Monitor.PulseAll(m_requestLock);
			}
		}
		/// <summary>
		/// Signals start() that the thread runs, then serves fetch requests until stopThread;
		/// the CacheClient waiting on the fetches is woken as each one ends.
		/// </summary>
		public override void  run()
		{
			lock (m_startLock)
			{
				m_bRunning = true;
				System.Threading.Monitor.PulseAll(m_startLock);
			}
			while (!m_bStopping)
			{
				lock (m_requestLock)
				{
					if (!m_bHaveFetchRequest)
						System.Threading.Monitor.Wait(m_requestLock, (int) SLEEP_WAIT_MILLI);
					if (!m_bHaveFetchRequest)
						continue;
					m_bHaveFetchRequest = false;
				}
				m_bFetchStarted = true;
				try
				{
					m_httpClient.fetchMD5List(m_serverGUID, m_requestList, m_clientCallback, m_publicMD5List);
				}
				finally
				{
					m_bFetchStarted = false;
					// Clearing the flag under the CacheClient lock and pulsing it wakes
					// fetchFilesHTTP. The finally block ensures this happens even when the fetch
					// throws.
					lock (m_cacheClient)
					{
						m_bFetching = false;
						System.Threading.Monitor.PulseAll(m_cacheClient);
					}
				}
			}
			m_bRunning = false;
		}
	}
}
