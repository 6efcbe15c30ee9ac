/*
 * Lets a later launch hand its arguments to an instance already running on the same machine, over
 * TCP on 127.0.0.1. A running instance listens on a free port and marks itself with an empty file
 * named prefix + ".port." + port in the port folder. A new launch lists those files, tries the
 * most recently modified one first, and sends the application ID as a cookie, the RUN command and
 * the arguments; if no instance answers, run starts its own server and then the application's
 * main. Both sides frame data the same way: four-byte big-endian ints, and strings as a byte count
 * followed by UTF-8 bytes. run must be called first, because it sets the loopback address that
 * every socket uses.
 */
#pragma warning disable 108

using System;

namespace com.elrevia.tormelin.gui.util
{
			
public partial class SingleInstanceAppRunner
{
	private static com.elrevia.sequoia.Log m_logger = com.elrevia.sequoia.LogFactory.getLogger(java.lang.Class.FromType(typeof(SingleInstanceAppRunner)));
	
	/// <summary>
	/// Limits on what a peer may announce, checked before any array is allocated, so a bad length
	/// cannot force a huge allocation.
	/// </summary>
	private const int MAX_STRING_LENGTH = 100000;
	private const int MAX_ARGS = 10000;

	private java.io.File m_portDir;
	private SingleInstanceApp m_app;
	private string m_prefix;
	private string m_applicationID;
	/// <summary>
	/// Commands understood by processCommand; PING gets status 0 and does nothing else.
	/// </summary>
	private const string RUN_COMMAND = "RUN";
	private const string PING_COMMAND = "PING";
	private java.io.File m_lockFile;
	private java.net.InetAddress LOOPBACK;
	/// <summary>
	/// Set by startServer; dispose interrupts it only if a server was started.
	/// </summary>
	private java.lang.Thread serverThread;

	public SingleInstanceAppRunner(SingleInstanceApp app, java.io.File portDir, string portFileNamePrefix, string applicationID)
	{
        m_portDir = null;
		m_app = null;
		m_prefix = null;
		m_applicationID = null;
		m_lockFile = null;
		LOOPBACK = null;
		serverThread = null;
		
		m_portDir = portDir;
		m_app = app;
		m_prefix = portFileNamePrefix;
		m_applicationID = applicationID;
	}
	
	public virtual void  dispose()
	{
        if (serverThread != null)
            serverThread.interrupt();
    }
	
	public virtual void  setSingleInstanceApp(SingleInstanceApp app)
	{
		// The same app may be set again, and any app may be set when none is; replacing one app
		// with another throws.
		if (m_app != null && m_app != app)
			throw new java.lang.IllegalStateException("App already set");
		m_app = app;
	}
	
	
	/**
	 * main app entry point
	 * should be called instead of App.main
	 */
	public void  run(/* NotNull<String>[NotNull] */ string[] args)
	{
		try
		{
            LOOPBACK = java.net.InetAddress.getByName("127.0.0.1");
            if (!isLoopbackAddress(LOOPBACK))
                throw new java.net.UnknownHostException("invalid loopback: " + LOOPBACK);
        }
		catch (java.net.UnknownHostException)
		{
			throw new java.lang.RuntimeException("Unable to get local loopback IP address");
		}
		
		// When the app does not allow these arguments to be handed off, no other instance is
		// contacted; this process becomes a server and runs itself.
		if (!m_app.allowedToRunRemotely(args))
		{
			startServer();
			m_app.runMain(args);
			return ;
		}
		
		
		// Once another instance has taken the arguments, this process returns without starting its
		// own main.
		if (runRemotely(args))
			return ;
		startServer();
		m_app.runMain(args);
	}
	
	private void  startServer()
	{
		try
		{
			java.io.File portDir = m_portDir;
			// A missing folder is created; a plain file in its place stops the server from
			// starting, but run still goes on to the application's main.
			if (!portDir.exists())
				portDir.mkdirs();
			else if (!portDir.isDirectory())
			{
				debug(portDir.getAbsolutePath() + " is not a directory");
				return ;
			}
			
			// Port 0 lets the system choose a free port, and binding to LOOPBACK keeps the
			// listener reachable only from this machine.
			java.net.ServerSocket ss = new java.net.ServerSocket(0, 0, LOOPBACK);
			int localPort = ss.getLocalPort();
			java.io.File portFile = new java.io.File(portDir, getPortFileName(localPort));
			// The empty file advertises the port; deleteOnExit removes it at a normal exit, while
			// a file left behind is cleared later by deleteBadPort when nobody answers on it.
			portFile.createNewFile();
			portFile.deleteOnExit();
		
			serverThread = new java.lang.Thread(new ServerSocketHandler(this, ss), "SingleInstanceApp.handleSocket");
			// As a daemon, the accept thread does not keep the process alive once the main threads
			// end.
			serverThread.setDaemon(true);
			serverThread.start();
		}
		catch (System.Exception ex)
		{
			// Failures are only logged, so the application still runs, but later launches cannot
			// find it.
			debug("unable to start server: " + ex.Message);
        }
    }
	
	private bool runRemotely(/* NotNull<String>[NotNull] */ string[] args)
	{
		// Ports come newest first, and the first instance that accepts the arguments ends the
		// search.
		int[] ports = getSortedPorts();
		for (int i = 0; i < ports.Length; ++i)
			if (runRemotely(ports[i], args))
				return true;
		
		return false;
	}
	
	private bool runRemotely(int port, string[] args)
	{
		try
		{
			java.net.Socket socket = null;
			try
			{
				socket = new java.net.Socket(LOOPBACK, port);
            }
			catch (System.Exception iox)
			{
				debug("failed to connect" +iox);
				// wasn't able to connect
				try
				{
                    if (socket != null)
                        socket.close();
                }
				catch (System.Exception x)
				{
					debug("problem closing socket after error" + x);
				}
				// A port nobody listens on is treated as left over from an instance that is gone,
				// and its file is removed so later launches skip it.
				deleteBadPort(port);
				return false;
			}
			
			string error = forwardArgs(args, socket);
			try
			{
				// A non-null reply is the failure message from the other instance; it is shown
				// here, and any error while showing it is ignored because the arguments were
				// already delivered.
				if (error != null)
					m_app.showRemoteError(error, args);
			}
			catch (System.Exception)
			{
			}
				
			return true;
			}
		catch (System.Exception till)
		{
			// This also catches the IOException that forwardArgs throws for a negative status, so
			// the next port is tried and this port's file is kept.
			debug("failed to run remotely: " + till.Message);
			return false;
		}
	}
	
	
	/**
	 * Delete a file that indicates the presence of an instance on the given port.
	 * The error can be ignored, but it should be done to prevent unnecessary checks for the port
	 */
	private void  deleteBadPort(int port)
	{
		try
		{
			java.io.File portFile = new java.io.File(m_portDir, getPortFileName(port));
			portFile.delete();
		}
		catch (System.Exception)
		{
		}
	}
	
	/**
	 * returns m_prefix + ".port." + port
	 */
	private string getPortFileName(int port)
	{
		return m_prefix + ".port." + port.ToString();
	}
	
	/**
	 * gets local ports that are in the ports directory sorted by most recent
	 */
	private int[] getSortedPorts()
	{
		java.util.Vector v = new java.util.Vector();
        // listFiles gives null if the folder is missing: then no instance runs.
        java.io.File[] files = m_portDir.listFiles();
        if (files == null)
            return new int[0];
        foreach (java.io.File file in files)
        {
            int fp = getPort(file);
            // Only positive numbers count, which also drops the -1 that getPort returns for other
            // or malformed files.
            if (fp > 0)
            {
                long mod = file.lastModified();
                v.addElement(new PortEntry(this, fp, mod));
            }
        }
		// Sorting uses PortEntry.compareTo, which puts larger modification times first. Example:
		// files stamped 100, 300 and 200 give the port stamped 300, then 200, then 100.
		object[] arr = new object[v.size()];
		v.copyInto(arr);
		java.util.Arrays.sort(arr);
		/* NotNull<[] int>[NotNull] */  int[] ianr = new int[arr.Length];
		for (int i = 0; i < arr.Length; ++i)
			ianr[i] = ((PortEntry) arr[i]).port;
		return ianr;
	}
	
	// -1 if bad
	private int getPort(java.io.File file)
	{
        // Both the prefix and the file name are lowercased, so the match ignores case: prefix
        // "App" accepts "app.port.5123" and returns 5123, while "app.port.x" fails to parse and
        // gives -1.
        string prefix = (m_prefix + ".port.").ToLower();
        try
        {
            string name = file.getName().ToLower();
            if (name.StartsWith(prefix, System.StringComparison.Ordinal) && file.isFile())
            {
                string suffix = name.Substring(prefix.Length);
                return java.lang.Integer.parseInt(suffix);
            }
            else
                return - 1;
        }
        catch (System.Exception)
        {
            return - 1;
        }
    }
	
	private void  processCommand(java.net.Socket socket)
	{
		java.io.OutputStream sout = null;
		java.io.InputStream sin = null;
		try
		{
			sout = new java.io.BufferedOutputStream(socket.getOutputStream());
			sin = new java.io.BufferedInputStream(socket.getInputStream());
			
			string cookie = readString(sin);
			// A wrong cookie throws before any reply is written, so the sender reads the end of
			// the stream instead of a status.
			if (!cookie.Equals(m_applicationID))
				throw new java.lang.RuntimeException("Invalid cookie: " + cookie + " expecting: " + m_applicationID);
			
			string command = readString(sin);
			string message = null;
			int status = 0;
			// Status codes: 0 for success, 1 when the app threw while handling the arguments, -1
			// for an unknown command; the message goes with the status and is null on success.
			if (RUN_COMMAND.Equals(command))
			{
				string[] args = readArgs(sin);
				try
				{
					m_app.executeRemoteRequest(args);
				}
				catch (System.Exception ex)
				{
					status = 1;
					message = ex.Message;
				}
			}
			else if (PING_COMMAND.Equals(command))
			{
				status = 0;
				message = null;
			}
			else
			{
				status = - 1;
				message = "No such command: " + command;
			}
			
			// The reply is buffered, so the flush is what sends it before the socket is closed.
			writeInt(sout, status);
			writeString(sout, message);
			sout.flush();
		}
		finally
		{
			try
			{
				// The socket is closed on every path, including a bad cookie or a malformed
				// request.
				socket.close();
			}
			catch (java.io.IOException e)
			{
				debug("problem when closing socket" + e.ToString());
			}
		}
    }
	
	private static bool isLoopbackAddress(java.net.InetAddress addr)
	{
        if (addr == null)
			return false;
		sbyte[] octets = addr.getAddress();
		if (octets == null || octets.Length != 4)
			return false;
		if (octets[0] != 127 || octets[1] != 0 || octets[2] != 0 || octets[3] != 1)
			return false;
		return true;
	}
	
	//<returns> null on success; a message is the args should be handled remotely </returns>
	
	
	/* null | NotNull[NotNull] */
	private string forwardArgs(/* NotNull<String>[NotNull] */ string[] args, java.net.Socket socket)
			{
		try
		{
			// Request layout: cookie, command, argument count, then each argument, flushed as one
			// unit before the reply is read.
			java.io.OutputStream sout = new java.io.BufferedOutputStream(socket.getOutputStream());
			java.io.InputStream sin = new java.io.BufferedInputStream(socket.getInputStream());
			
			writeString(sout, m_applicationID);
			writeString(sout, RUN_COMMAND);
			
			// write the args to the session
			writeInt(sout, args.Length);
			for (int i = 0; i < args.Length; ++i)
				writeString(sout, args[i]);
			
			// send the whole command
			sout.flush();
			
			// read the message id and the string
			int ret = readInt(sin);
			string str = readString(sin);
			
			// Status 0 maps to null, a negative status to an IOException, and a positive status
			// returns the remote message for display.
			if (ret == 0)
				return null;
			else if (ret < 0)
				throw new java.io.IOException("remote call failure: " + str);
			else
				return str;
		}
		finally
		{
			try
			{
				socket.close();
			}
			catch (System.Exception e)
			{
				debug("problem when closing socket" + e.ToString());
			}
		}
		}
	
	
	/* NotNull<String>[NotNull] */
	private string[] readArgs(java.io.InputStream stream)
			{
		int len = readInt(stream);
		
		// A negative or oversized count is refused before the array is created.
		if (len < 0 || len > MAX_ARGS)
			throw new java.lang.RuntimeException("Invalid number of arguments: " + len);
		
		/* NotNull<[NotNull]>[NotNull] */  string[] args = new string[len];
		for (int i = 0; i < len; ++i)
			args[i] = readString(stream);
		return args;
		}
	
	/**
	 * serves one connection; called by the server thread for each accepted socket
	 */
	private void  runCommand(java.net.Socket socket)
	{
		// Runs on the server thread, so connections are served one after another.
		processCommand(socket);
	}
	
	/**
	 * writes the int as four bytes, high byte first
	 */
	private static void  writeInt(java.io.OutputStream stream, int value)
	{
		// Example: 258 is sent as the bytes 0x00, 0x00, 0x01, 0x02.
		stream.write((value >> 24) & 0xff);
		stream.write((value >> 16) & 0xff);
		stream.write((value >> 8) & 0xff);
		stream.write(value & 0xff);
	}
	
	private static int readInt(java.io.InputStream stream)
	{
		int value = 0;
		for (int i = 0; i < 4; ++i)
		{
			int b = stream.read();
			if (b < 0)
				throw new java.io.IOException("unexpected end of stream");
			// Shifting four bytes into an int also restores negative values: four 0xFF bytes read
			// back as -1, which readString uses to mean null.
			value = (value << 8) | b;
		}
		return value;
	}
	
	/**
	 * writes the length of the string's UTF-8 bytes, then the bytes; null is written as length -1
	 */
	private static void  writeString(java.io.OutputStream stream, string value)
	{
		if (value == null)
		{
			writeInt(stream, -1);
			return ;
		}
		// The length sent is the UTF-8 byte count, not the character count, so non-ASCII text
		// reads back intact.
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(value);
		writeInt(stream, bytes.Length);
		for (int i = 0; i < bytes.Length; ++i)
			stream.write(bytes[i]);
	}
	
	/* null | NotNull */
	private static string readString(java.io.InputStream stream)
	{
		int len = readInt(stream);
		if (len == -1)
			return null;
		// Only -1 means null; any other negative length, or one above MAX_STRING_LENGTH, is
		// rejected.
		if (len < 0 || len > MAX_STRING_LENGTH)
			throw new java.lang.RuntimeException("Invalid string length: " + len);
		byte[] bytes = new byte[len];
		for (int i = 0; i < len; ++i)
		{
			int b = stream.read();
			if (b < 0)
				throw new java.io.IOException("unexpected end of stream");
			bytes[i] = (byte) b;
		}
		return System.Text.Encoding.UTF8.GetString(bytes);
	}
	
	// ***********************************************
	// ************ debug stuff **********************
	// ***********************************************
	
	public static void  debug(string output)
	{
		m_logger.debug(output);
	}

	public class ServerSocketHandler : java.lang.Runnable
	{
		private SingleInstanceAppRunner m_runner;
		public readonly java.net.ServerSocket serverSocket;

		public virtual void run()
		{
			// Accepts forever and handles one connection at a time; an error from a connection is
			// logged and the loop goes on.
			while (true)
			{
				try
				{
					java.net.Socket socket = serverSocket.accept();
					SingleInstanceAppRunner.debug("got remote connection");
					m_runner.runCommand(socket);
				}
				catch (System.Exception ex)
				{
					SingleInstanceAppRunner.debug("problem running command: " + ex);
				}
			}
		}

		public ServerSocketHandler(SingleInstanceAppRunner runner, java.net.ServerSocket socket)
		{
			m_runner = runner;
			serverSocket = socket;
		}
	}

	/// <summary>
	/// Orders port files by modification time, newest first, for getSortedPorts.
	/// </summary>
	public class PortEntry : java.lang.Comparable
	{
		public int port;
		public long mod;
		private SingleInstanceAppRunner m_runner;

		public PortEntry(SingleInstanceAppRunner runner, int port, long mod)
		{
			m_runner = runner;
			this.port = port;
			this.mod = mod;
		}

		public virtual int compareTo(object o)
		{
			// Anything that is not a PortEntry sorts before this one.
			if (o == null || !(o is PortEntry))
				return -1;
			long otherMod = ((PortEntry) o).mod;
			if (otherMod == mod)
				return 0;
			// A larger mod returns -1 here, so newer entries come first.
			return otherMod <= mod ? -1 : 1;
		}
	}
		
	}	

}
