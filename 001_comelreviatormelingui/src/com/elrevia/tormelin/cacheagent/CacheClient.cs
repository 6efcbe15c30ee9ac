using System;
using System.Threading;
using com.elrevia.tormelin.gui.util;
using com.tormelin.util;
namespace com.elrevia.tormelin.cacheagent
{
	public class CacheClient
	{
		public const short DEFAULT_MAX_THREADS = 5;
		private const short DEFAULT_MIN_THREAD_FILES = 5;
		/// <summary>
		/// Requests with this digest are completed locally and never sent to the cache agent.
		/// </summary>
		public readonly static sbyte[] EMPTY_FILE_MD5 = new sbyte[]{-44, 29, -116, -39, -113, 0, -78, 4, -23, -128, 9, -104, -20, -8, 66, 126};
		public readonly static MD5 EmptyFileMD5 = new MD5(EMPTY_FILE_MD5);
		private const int BUFFER_SIZE = 65536;
		private static java.io.PrintStream g_logOut = null;
		private string m_caAddress;
		private short m_caPort;
		private short m_maxFetchThreads;
		private short m_minThreadFiles;
		private bool m_bCancelRequest;
		private string m_localIPAddress;
		private java.util.Stack m_workerStack;
		private java.util.Stack m_connStack;
		public CacheClient(string caAddress, short caPort, short maxThreads)
		{
			m_caAddress = caAddress;
			m_caPort = caPort;
			// A thread limit of zero or less falls back to DEFAULT_MAX_THREADS (5).
			if (maxThreads <= 0)
				m_maxFetchThreads = DEFAULT_MAX_THREADS;
			else
				m_maxFetchThreads = maxThreads;
			m_minThreadFiles = DEFAULT_MIN_THREAD_FILES;
			m_bCancelRequest = false;
			m_workerStack = new java.util.Stack();
			m_connStack = new java.util.Stack();
			// A local host that cannot be resolved leaves the address empty instead of failing
			// construction.
			try{m_localIPAddress = java.net.InetAddress.getLocalHost().getHostAddress();}
			catch (java.net.UnknownHostException){m_localIPAddress = "";}
		}
		/// <summary>
		/// Add a file to the CA's cache.
		///@param localFileName The local filename
		///@param rawMD5 The MD5 of the file
		///@return true if the file was added, or false if the file was invalid or another problem occurred
		/// </summary>
		public virtual bool addCacheFile(string localFileName, MD5 rawMD5)
		{
			log("Add file to remote Cache Agent NYI.");
			return false;
		}
		/// <summary>
		/// Cancel the current request.
		/// </summary>
		public virtual void  cancelRequest()
		{
			m_bCancelRequest = true;
		}
		/// <summary>
		/// Fetch an "empty" file into the specified local file
		///@param requestList The request list
		///@param request The request to fetch
		///@param clientCallback The client callback object
		/// </summary>
		public virtual void  fetchEmptyFile(CacheRequestList requestList, CacheRequest request, CacheClientCallback clientCallback)
		{
			// An empty file needs no data, so its receiver is opened and finished at once. A null
			// receiver marks the request failed with FailIOError.
			CacheClientReceiver recvr = clientCallback.startRequest(request);
			if (recvr == null)
			{
				requestList.setRequestStatus(request, CacheRequest.RequestFailed, CacheRequest.FailIOError);
				return ;
			}
			recvr.finish();
			requestList.setRequestStatus(request, CacheRequest.RequestComplete, CacheRequest.NoFailure);
		}
		/// <summary>
		/// Fetch request list items into the specified local files from the specified CacheAgent
		///@param serverGUID The server GUID
		///@param requestList The request list
		///@param clientCallback The client callback object
		///@return True if the requests were fulfilled, or false if a problem occurred
		/// </summary>
		public virtual bool  fetchRequestList(string serverGUID, CacheRequestList requestList, CacheClientCallback clientCallback)
		{
			int md5Count = requestList.getMD5Count();
			if (md5Count == 0)
			{
				return true;
			}
			// Handle "empty" files up-front so we don't waste time on the ca for an empty file
			java.util.Vector md5Vector = requestList.getMD5Vector(EmptyFileMD5);
			// All requests with the empty digest share one table key, so the count of distinct
			// digests drops by exactly one.
			if (md5Vector != null)
			{
				md5Count--;
				for (int i = 0; i < md5Vector.size(); i++)
				{
					CacheRequest request = (CacheRequest)md5Vector.elementAt(i);
					fetchEmptyFile(requestList, request, clientCallback);
				}
			}
			if (md5Count == 0)
			{
				return true;
			}
			// Fetch everything else, using multiple threads...
			m_bCancelRequest = false;
			fetchFilesHTTP(serverGUID, requestList, clientCallback);
			// This method never returns false; each request's status holds its own outcome.
			return true;
		}
		/// <summary>
		/// Fetch request list items into the specified local files from the specified CacheAgent.
		///  Files will be fetched in parallel if maxFetchThreads >= 2, else files will be fetched serially.
		///@param serverGUID The server GUID
		///@param requestList The request list
		///@param clientCallback The client callback object
		/// </summary>
		private void  fetchFilesHTTP(string serverGUID, CacheRequestList requestList, CacheClientCallback clientCallback)
		{
			// count includes empty file request if present
			int totalCount = requestList.getMD5Count();
			if (requestList.getMD5Vector(EmptyFileMD5) != null)
			{
				// empties don't count; we don't request or fetch them through CacheAgent
				totalCount--;
			}
			// get number of threads needed based on total number of files to fetch
			int threadCount = (totalCount / m_minThreadFiles);
			if (threadCount == 0)
			{
				threadCount = 1;
			}
			else if (threadCount > m_maxFetchThreads)
			{
				threadCount = m_maxFetchThreads;
			}
			// compute number of files to fetch per thread
			int nFilesPerThread = 0;
			if (threadCount == 1)
			{
				nFilesPerThread = totalCount;
			}
			else
			{
				// Example: 23 files over 4 threads gives 5 each; the last thread takes the
				// remainder, 8.
				nFilesPerThread = (totalCount / threadCount);
			}
			if (nFilesPerThread == 0)
			{
				nFilesPerThread = 1;
			}
			// create array to hold list of all active worker threads (for all but this one)
			CacheClientThread[] clientThreads = null;
			if (threadCount > 1)
			{
				// The calling thread fetches the last share itself, so only threadCount - 1
				// workers are needed.
				clientThreads = new CacheClientThread[threadCount - 1];
			}
			java.util.Enumeration md5s = requestList.getMD5s();
			int nFetchedFiles = 0;
			java.lang.StringBuffer md5List = new java.lang.StringBuffer();
			MD5 rawMD5 = null;
			for (int i = 0; i < threadCount; i++)
			{
				int nFilesToFetch;
				if (i == threadCount - 1)
				{
					nFilesToFetch = totalCount - nFetchedFiles;
				}
				else
				{
					nFilesToFetch = nFilesPerThread;
				}
				md5List.setLength(0);
				// reset string buffer
				for (int file = 0; file < nFilesToFetch; file++)
				{
					// This skips the empty digest's key. When that key exists the enumeration
					// holds totalCount + 1 keys, so it does not run out.
					do 
					{
						rawMD5 = (MD5)md5s.nextElement();
					}
					while (rawMD5.Equals(EmptyFileMD5));
					// empty file vector will share request
					java.util.Vector md5Vector = requestList.getMD5Vector(rawMD5);
					// Each distinct digest is requested once; its first request supplies the
					// public hex string for the list.
					CacheRequest request = (CacheRequest)md5Vector.elementAt(0);
					string md5 = request.getPublicMD5();
					md5List.append(md5 + "\r\n");
				}
				nFetchedFiles += nFilesToFetch;
				// Each share gets its own pooled connection. A worker's connection goes back to
				// the pool only after the worker reports it is done.
				HTTPClient httpClient = getClientConnection();
				if (i < threadCount - 1)
				{
					clientThreads[i] = getWorkerThread();
					clientThreads[i].startMD5Fetch(serverGUID, requestList, clientCallback, httpClient, md5List.ToString());
				}
				else
				{
					// The calling thread fetches its share synchronously while the workers run.
					httpClient.fetchMD5List(serverGUID, requestList, clientCallback, md5List.ToString());
					returnClientConnection(httpClient);
				}
			}
			if (threadCount == 1)
			{
				// only using one thread anyway, return early
				return ;
			}
			// wait for the extra worker threads to join
			bool nAnyThreadsStillFetching;
			do 
			{
				// Workers pulse this object under its lock when a fetch ends. Checking and waiting
				// under the same lock means no wake-up is lost.
				lock (this) 
				{
					nAnyThreadsStillFetching = false;
					// The scan stops at the first busy worker. Finished workers before it are
					// recycled now, and the rest on a later pass.
					for (int i = 0; !nAnyThreadsStillFetching && i < threadCount - 1; ++i)
					{
						if (clientThreads[i] != null)
						{
							if (clientThreads[i].isFetching())
							{
								nAnyThreadsStillFetching = true;
							}
							else
							{
								returnClientConnection(clientThreads[i].getHttpClient());
								returnWorkerThread(clientThreads[i]);
								clientThreads[i] = null;
							}
						}
					}
					if (nAnyThreadsStillFetching)
					{
						try
						{
							System.Threading.Monitor.Wait(this);
						}
						catch (System.Threading.ThreadInterruptedException)
						{
							log("CacheClient \'wait\' was interrupted");
						}
					}
				}
			}
			while (nAnyThreadsStillFetching);
		}
		/// <summary>
		/// Get a free client socket connection
		///@return A client socket connection
		/// </summary>
		public virtual HTTPClient getClientConnection()
		{
			HTTPClient httpClient = null;
			// Connections are reused last in, first out; a new one is created only when the pool
			// is empty.
			if (m_connStack.empty())
				httpClient = new HTTPClient(m_caAddress, m_caPort, new CacheClient.CancelRequestStopper(this));
			else
				httpClient = (HTTPClient)m_connStack.pop();
			return httpClient;
		}
		/// <summary>
		/// Get a free worker thread, either by creating one...
		///@return A free worker thread
		/// </summary>
		public virtual CacheClientThread getWorkerThread()
		{
			CacheClientThread workerThread = null;
			if (m_workerStack.empty())
			{
				// A new worker is started before it is handed out; start() returns only once its
				// run loop is live.
				workerThread = new CacheClientThread(this);
				workerThread.start();
			}
			else
			{
				workerThread = (CacheClientThread)m_workerStack.pop();
			}
			return workerThread;
		}
		/// <summary>
		/// Log a message to the logging output stream
		///@param message The message to log
		/// </summary>
		public static void  log(string message)
		{
			if (g_logOut != null)
				g_logOut.println(message);
		}
		/// <summary>
		/// Ping the CacheAgent to see if it is still alive
		///@return True if we successfully pinged the agent, or false if the CacheAgent did not respond
		/// </summary>
		public virtual bool  pingCacheAgent()
		{
			HTTPClient conn = getClientConnection();
			Hashtable agentInfo = conn.pingCacheAgent();
			returnClientConnection(conn);
			// A null reply to the ping means the agent did not answer.
			return !(agentInfo == null)?true:false;
		}
		/// <summary>
		/// Return an unused client socket connection to the stack
		///@param httpClient A client socket connection
		/// </summary>
		public virtual void  returnClientConnection(HTTPClient httpClient)
		{
			m_connStack.push(httpClient);
		}
		/// <summary>
		/// Return an unused worker thread to the stack
		///@param workerThread A worker thread
		/// </summary>
		public virtual void  returnWorkerThread(CacheClientThread workerThread)
		{
			m_workerStack.push(workerThread);
		}
		/// <summary>
		/// Set the logging output stream
		///@param logOut The logging output stream
		/// </summary>
		public static void  setLog(java.io.PrintStream logOut)
		{
			g_logOut = logOut;
		}
		public class CancelRequestStopper : RequestStopper
		{
			private CacheClient m_cacheClient;
			public virtual bool isRequestCancelled()
			{
				// Connections poll this to stop their requests once cancelRequest has set the
				// flag.
				return m_cacheClient.m_bCancelRequest;
			}
			public CancelRequestStopper(CacheClient cacheClient)
			{
				this.m_cacheClient = cacheClient;
			}
		}
	}
}
