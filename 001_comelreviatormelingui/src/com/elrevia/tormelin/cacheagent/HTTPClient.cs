/*
 * Speaks a small HTTP/1.1 dialect to a cache agent over one kept-alive socket. sendRequest writes
 * a GET with its headers and body, then reads the status line and the header block; when a reused
 * connection has already closed, it reopens the connection and resends once. pingCacheAgent and
 * fetchMD5List build on sendRequest: the fetch reads one header block per file, then streams that
 * file's bytes through EncryptedChunkStream, and through GZIP when flagged, to every receiver
 * waiting on that MD5, updating request statuses in the shared CacheRequestList. All readers share
 * m_bEOF, which marks the connection as unusable, so the next sendRequest closes it first.
 */
namespace com.elrevia.tormelin.cacheagent
{
	using System;
	using System.Collections;
	using System.IO;

	using Socket = java.net.Socket;
	using Hashtable = com.elrevia.tormelin.gui.util.Hashtable;

	public partial class HTTPClient
	{
		public const System.String BOUNDARY = "boundary";
		public const System.String COMPRESSION = "compression";
		public const System.String CONTENT_MD5 = "content-md5";
		public const System.String CONTENT_TYPE = "content-type";
		public const System.String CONTENT_LENGTH = "content-length";
		public const System.String HTTP11_VERSION = "HTTP/1.1";
		public const System.String MULTIPART = "multipart";
		private System.String m_caAddress;
		private int m_port;
		private Socket m_httpSocket;
		private java.io.InputStream m_httpIn;
		private java.io.OutputStream m_httpOut;
		private java.io.OutputStreamWriter m_outWriter;
		/// <summary>
		/// Set on end of stream, on a read or write error, and by every markAllFailed call;
		/// sendRequest treats a set flag as a dead connection.
		/// </summary>
		private bool m_bEOF;
		/// <summary>
		/// Bytes still allowed for readLineMax; readBodyFields stops when this reaches zero, so
		/// callers must set it from Content-Length before reading a body.
		/// </summary>
		private long m_contentLength;
		private CacheClientCallback m_clientCallback = null;
		private CacheRequestList m_requestList = null;
		/// <summary>
		/// Entries sit 34 characters apart, and the first 32 characters of each are the MD5;
		/// markAllFailed and fetchMD5List both count entries this way.
		/// </summary>
		private System.String m_publicMD5List = null;
		private System.String m_serverGUID = null;
		/// <summary>
		/// One reused 64 KB buffer for file content; each fill is handed to every receiver in turn.
		/// </summary>
		private SByte[] m_buffer;
		private int m_filesFetched;
		private int m_bytesFetched;
		private RequestStopper m_requestStopper = null;
		private const int BUFFER_SIZE = 64 * 1024;

		public HTTPClient(System.String caAddress, short caPort, RequestStopper requestStopper)
		{
			this.m_buffer = new SByte[BUFFER_SIZE];
			m_caAddress = caAddress;
			m_port = caPort;
			m_filesFetched = 0;
			m_bytesFetched = 0;
			this.m_requestStopper = requestStopper;
		}

		/// <summary>
		/// Close errors are ignored; nulling the socket makes the next sendRequest open a new one.
		/// </summary>
		public virtual void  closeConnection()
		{
			if (m_httpSocket == null)
				return ;
			try
			{
				m_httpSocket.close();
			}
			catch (java.io.IOException ioe)
			{
			}
			m_httpSocket = null;
		}

		/// <summary>
		/// Only requests still at status 0 are changed, so requests already finished or failed keep
		/// their status. For a 68-character list, count is 2, and the MD5s are read from 0..32 and
		/// 34..66. Setting m_bEOF also retires the connection.
		/// </summary>
		private void  markAllFailed(int failReason)
		{
			int count = com.ms.vjsharp.lang.StringImpl.length(m_publicMD5List) / 34;
			for (int idx = 0; idx < count; idx++)
			{
				System.String publicMD5 = com.ms.vjsharp.lang.StringImpl.substring(m_publicMD5List, idx * 34, idx * 34 + 32);
				java.util.Vector requestVector = m_requestList.getPublicMD5Vector(publicMD5);
				if (requestVector == null)
				{
					continue;
				}
				for (int j = 0; j < requestVector.size(); j++)
				{
					CacheRequest request = (CacheRequest) (System.Object) requestVector.elementAt(j);
					if (request.getStatus() == 0)
						m_requestList.setRequestStatus(request, 2, failReason);
				}
			}
			m_bEOF = true;
		}

		/// <summary>
		/// Works like markAllFailed but for one MD5, and it leaves m_bEOF alone, so the loop in
		/// fetchMD5List goes on to the next part.
		/// </summary>
		private void  markMD5Failed(System.String publicMD5, int failReason)
		{
			java.util.Vector vector = m_requestList.getPublicMD5Vector(publicMD5);
			if (vector == null)
				return ;
			for (int i = 0; i < vector.size(); i++)
			{
				CacheRequest request = (CacheRequest) (System.Object) vector.elementAt(i);
				if (request.getStatus() == 0)
					m_requestList.setRequestStatus(request, 2, failReason);
			}
		}

		private void  markRequestFailed(CacheRequest request, int failReason)
		{
			m_requestList.setRequestStatus(request, 2, failReason);
		}

		/// <summary>
		/// Status 1 with reason 0 is the success state; the failure paths use status 2.
		/// </summary>
		private void  markRequestSuccess(CacheRequest request, long nTotalBytes)
		{
			m_requestList.setRequestStatus(request, 1, 0);
		}

		/// <summary>
		/// Wraps the socket streams in buffers and clears m_bEOF; on an IOException it closes any
		/// socket and returns false with m_httpSocket left null.
		/// </summary>
		private bool openConnection()
		{
			m_httpSocket = null;
			try
			{
				m_httpSocket = new Socket(m_caAddress, m_port);
				m_httpIn = new java.io.BufferedInputStream(m_httpSocket.getInputStream());
				m_httpOut = new java.io.BufferedOutputStream(m_httpSocket.getOutputStream());
				m_outWriter = new java.io.OutputStreamWriter(m_httpOut);
				m_bEOF = false;
			}
			catch (java.io.IOException ioe)
			{
				closeConnection();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads header lines up to the blank "\r\n" line into fieldMap, with lower-cased names.
		/// The inner loop reads ahead: continuation lines starting with a space or tab are appended
		/// to the value, and the first other line becomes the next header. A line with no colon
		/// becomes a name with an empty value, and a repeated name keeps the last value. Returns
		/// true when the stream ended before the blank line.
		/// </summary>
		private bool readEnvelopeFields(Hashtable fieldMap)
		{
			fieldMap.clear();
			System.String line = readLine();
			while (!m_bEOF && !com.ms.vjsharp.lang.StringImpl.equals(line, "\r\n"))
			{
				System.String name;
				System.String value_Renamed;
				int idx = com.ms.vjsharp.lang.StringImpl.indexOf(line, ':');
				if (idx == - 1)
				{
					name = com.ms.vjsharp.lang.StringImpl.trim(com.ms.vjsharp.lang.StringImpl.toLowerCase(line));
					value_Renamed = "";
				}
				else
				{
					name = com.ms.vjsharp.lang.StringImpl.trim(com.ms.vjsharp.lang.StringImpl.toLowerCase(com.ms.vjsharp.lang.StringImpl.substring(line, 0, idx)));
					value_Renamed = com.ms.vjsharp.lang.StringImpl.trim(com.ms.vjsharp.lang.StringImpl.substring(line, idx + 1));
				}
				while (!m_bEOF && (com.ms.vjsharp.lang.StringImpl.length(line = readLine()) > 0))
				{
					if (com.ms.vjsharp.lang.StringImpl.charAt(line, 0) == ' ' || com.ms.vjsharp.lang.StringImpl.charAt(line, 0) == '\t')
						value_Renamed = value_Renamed + com.ms.vjsharp.lang.StringImpl.trim(line);
					else
						break;
				}
				fieldMap.put(name, value_Renamed);
			}
			return m_bEOF;
		}

		/// <summary>
		/// Unlike readEnvelopeFields, this stops when m_contentLength runs out rather than at a
		/// blank line, and it has no continuation lines; readLineMax takes each line's bytes off
		/// m_contentLength.
		/// </summary>
		private bool readBodyFields(Hashtable fieldMap)
		{
			fieldMap.clear();
			while (!m_bEOF && m_contentLength > 0)
			{
				System.String line = readLineMax();
				System.String name;
				System.String value_Renamed;
				int idx = com.ms.vjsharp.lang.StringImpl.indexOf(line, ':');
				if (idx == - 1)
				{
					name = com.ms.vjsharp.lang.StringImpl.trim(com.ms.vjsharp.lang.StringImpl.toLowerCase(line));
					value_Renamed = "";
				}
				else
				{
					name = com.ms.vjsharp.lang.StringImpl.trim(com.ms.vjsharp.lang.StringImpl.toLowerCase(com.ms.vjsharp.lang.StringImpl.substring(line, 0, idx)));
					value_Renamed = com.ms.vjsharp.lang.StringImpl.trim(com.ms.vjsharp.lang.StringImpl.substring(line, idx + 1));
				}
				fieldMap.put(name, value_Renamed);
			}
			return m_bEOF;
		}

		/// <summary>
		/// Returns one line including its trailing '\n', with each byte as one char; at end of
		/// stream or on an error it sets m_bEOF and returns whatever was read so far, which may be
		/// empty.
		/// </summary>
		private System.String readLine()
		{
			System.Text.StringBuilder str = new System.Text.StringBuilder();
			int ch = 0;
			do 
			{
				try
				{
					ch = m_httpIn.read();
					if (ch == - 1)
						m_bEOF = true;
				}
				catch (java.io.IOException ioe)
				{
					m_bEOF = true;
				}
				if (!m_bEOF)
					str.Append((char) ch);
			}
			while (!m_bEOF && ch != '\n');
			return str.ToString();
		}

		/// <summary>
		/// Works like readLine but also stops once m_contentLength reaches zero, counting down one
		/// per byte; for example, with 5 bytes left and the line "a: bc\n", it returns "a: bc" and
		/// leaves 0.
		/// </summary>
		private System.String readLineMax()
		{
			System.Text.StringBuilder str = new System.Text.StringBuilder();
			int ch = 0;
			while (!m_bEOF && m_contentLength > 0 && ch != '\n')
			{
				try
				{
					ch = m_httpIn.read();
					if (ch == - 1)
						m_bEOF = true;
				}
				catch (java.io.IOException ioe)
				{
					m_bEOF = true;
				}
				if (!m_bEOF)
				{
					str.Append((char) ch);
					m_contentLength--;
				}
			}
			return str.ToString();
		}

		/// <summary>
		/// Returns the status code, or -1 when no connection opens, when the write fails on the
		/// retry, or when the status line or header block is missing; the last three cases set
		/// m_bEOF. respHeaders receives the header fields.
		/// </summary>
		public virtual int sendRequest(System.String reqURI, System.String reqHeaders, System.String reqBody, Hashtable respHeaders)
		{
			// A connection left at EOF by an earlier call is dropped first, so a new one is opened
			// below.
			if (m_httpSocket != null && m_bEOF)
				closeConnection();
			// Only a reused connection gets the single retry below; a fresh one that fails is
			// reported as -1.
			bool newConnection = false;
			if (m_httpSocket == null)
			{
				if (!openConnection())
					return - 1;
				newConnection = true;
			}
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			buf.Append("GET " + reqURI + " " + HTTP11_VERSION + "\r\n");
			buf.Append("Host: " + m_caAddress + ":" + m_port + "\r\n");
			buf.Append("Connection: Keep-Alive\r\n");
			buf.Append("Content-Length: " + com.ms.vjsharp.lang.StringImpl.length(reqBody) + "\r\n");
			buf.Append(reqHeaders);
			// This blank line ends the header block, so a non-empty reqHeaders must end in "\r\n"
			// itself.
			buf.Append("\r\n");
			try
			{
				m_outWriter.write(buf.ToString());
				if (com.ms.vjsharp.lang.StringImpl.length(reqBody) > 0)
					m_outWriter.write(reqBody);
				m_outWriter.flush();
			}
			catch (java.io.IOException ioe)
			{
				// A write error is handled like an EOF, so the retry below can try a new
				// connection.
				m_bEOF = true;
			}
			int respCode = - 1;
			if (!m_bEOF)
				respCode = this.readResponseLine();
			// if the persistent connection timed out before we sent our request,
			// we get an EOF, so we'll try to reconnect and send again...
			if (m_bEOF && !newConnection)
			{
				closeConnection();
				if (!openConnection())
					return - 1;
				try
				{
					// buf still holds the full request, so the resend is identical.
					m_outWriter.write(buf.ToString());
					if (com.ms.vjsharp.lang.StringImpl.length(reqBody) > 0)
						m_outWriter.write(reqBody);
					m_outWriter.flush();
				}
				catch (java.io.IOException ioe)
				{
					CacheClient.log("Socket write failed: " + ioe);
					m_bEOF = true;
					return - 1;
				}
				respCode = this.readResponseLine();
			}
			// Headers are read only when a code was parsed; a header block cut short by EOF also
			// gives -1.
			if (respCode == - 1 || readEnvelopeFields(respHeaders))
			{
				m_bEOF = true;
				return - 1;
			}
			return respCode;
		}

		/// <summary>
		/// Reads the status line, e.g. "HTTP/1.1 200 OK", and returns its code; -1 at end of
		/// stream or when the line is not a status line.
		/// </summary>
		private int readResponseLine()
		{
			System.String line = readLine();
			if (m_bEOF)
				return - 1;
			System.String[] parts = com.ms.vjsharp.lang.StringImpl.trim(line).Split(' ');
			if (parts.Length < 2 || !parts[0].StartsWith("HTTP/"))
				return - 1;
			try
			{
				return java.lang.Integer.parseInt(parts[1]);
			}
			catch (System.Exception)
			{
				return - 1;
			}
		}

		/// <summary>
		/// A missing or unparsable value counts as 0, which fetchMD5List treats as no such MD5 and
		/// pingCacheAgent treats as an empty body.
		/// </summary>
		private long getContentLength(Hashtable fields)
		{
			System.String value_Renamed = (System.String) fields.get(CONTENT_LENGTH);
			try
			{
				return (value_Renamed == null) ? 0 : System.Int64.Parse(value_Renamed);
			}
			catch (System.Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Asks the cache agent who it is; returns the fields of its answer, or null when it does
		/// not answer.
		/// </summary>
		public virtual Hashtable pingCacheAgent()
		{
			Hashtable respHeaders = new Hashtable();
			int respCode = sendRequest("/ping", "", "", respHeaders);
			if (respCode != 200)
			{
				closeConnection();
				return null;
			}
			// readBodyFields counts down m_contentLength, so it must be set before the body is
			// read.
			m_contentLength = getContentLength(respHeaders);
			Hashtable agentInfo = new Hashtable();
			readBodyFields(agentInfo);
			return agentInfo;
		}

		/// <summary>
		/// Fetches the files of the public MD5s in the list (one per line) from the cache agent
		/// for the server. The answer holds one part per file, each with its MD5, length and
		/// compression fields before the content, which goes to the requests' receivers.
		/// Requests left without content are marked failed.
		/// </summary>
		public virtual void  fetchMD5List(System.String serverGUID, CacheRequestList requestList, CacheClientCallback clientCallback, System.String publicMD5List)
		{
			// These fields are shared with markAllFailed and storeMD5FromResponse for the rest of
			// the fetch.
			m_serverGUID = serverGUID;
			m_requestList = requestList;
			m_clientCallback = clientCallback;
			m_publicMD5List = publicMD5List;
			Hashtable respHeaders = new Hashtable();
			int respCode = sendRequest("/fetch?server=" + serverGUID, CONTENT_TYPE + ": text/plain\r\n", publicMD5List, respHeaders);
			if (respCode != 200)
			{
				markAllFailed(CacheRequest.FailIOError);
				return ;
			}
			// One part is expected per 34-character entry; the loop also ends on EOF, on a missing
			// MD5 field, or on cancellation.
			int count = com.ms.vjsharp.lang.StringImpl.length(publicMD5List) / 34;
			Hashtable partFields = new Hashtable();
			for (int idx = 0; idx < count && !m_bEOF; idx++)
			{
				if (m_requestStopper != null && m_requestStopper.isRequestCancelled())
				{
					markAllFailed(CacheRequest.FailOther);
					return ;
				}
				if (readEnvelopeFields(partFields))
					break;
				System.String publicMD5 = (System.String) partFields.get(CONTENT_MD5);
				long length = getContentLength(partFields);
				System.String compression = (System.String) partFields.get(COMPRESSION);
				if (publicMD5 == null)
					break;
				// A zero or missing length fails only that MD5's requests, and reading goes on,
				// since no content follows that header.
				if (length <= 0)
				{
					markMD5Failed(publicMD5, CacheRequest.FailNoSuchMD5);
					continue;
				}
				// A missing compression field or "0" means plain content; any other value means
				// gzip.
				storeMD5FromResponse(length, publicMD5, (compression == null || compression.Equals("0")) ? 0 : 1);
			}
			// Whatever the answer did not deliver has failed.
			markAllFailed(CacheRequest.FailIOError);
		}

		/// <summary>
		/// Starts one receiver per request waiting on publicMD5, then reads the part's
		/// contentLength bytes through EncryptedChunkStream, and through gunzip when compression is
		/// 1, writing each buffer fill to every live receiver. On a read failure all receivers are
		/// aborted and markAllFailed ends the fetch; otherwise live receivers are finished and
		/// their requests marked successful.
		/// </summary>
		private void  storeMD5FromResponse(long contentLength, System.String publicMD5, int compression)
		{
			java.util.Vector vector = m_requestList.getPublicMD5Vector(publicMD5);
			if (vector == null)
			{
				CacheClient.log("Unexpected MD5 received: " + publicMD5);
				// Content for an MD5 nobody asked for stays unread, so the stream can't be
				// followed further, and every pending request fails.
				markAllFailed(3);
				return ;
			}
			int count = vector.size();
			CacheClientReceiver[] receivers = new CacheClientReceiver[count];
			CacheRequest request = null;
			// Now get 'em started receiving...
			for (int idx = 0; idx < count; idx++)
			{
				request = (CacheRequest) (System.Object) vector.elementAt(idx);
				// A null receiver means the callback did not start the request; that request is
				// failed, but the content is still read for the others.
				receivers[idx] = m_clientCallback.startRequest(request);
				if (receivers[idx] == null)
				{
					// It had better be a FAIL code.
					markRequestFailed(request, 3);
				// Don't continue receiving for this guy, though...
				}
			}
			// The key data comes from the last request in the vector, which is the one left in
			// request by the loop above.
			EncryptedChunkStream ecs = new EncryptedChunkStream(m_httpIn, request.getRawMD5().getData(), contentLength);
			bool failed = false;
			java.io.InputStream ins = ecs;
			if (compression > 0)
			{
				try
				{
					// Stack the Gunzip stream on top of it.
					ins = new java.util.zip.GZIPInputStream(ecs);
				}
				catch (java.io.IOException ioe)
				{
					CacheClient.log("Unexpected EOF receiving content for MD5: " + publicMD5);
					failed = true;
				}
			}
			bool eof = false;
			while (!eof && !failed)
			{
				int idx;
				int offset = 0;
				// Each pass fills the buffer up to 64 KB before writing, so receivers get full
				// buffers and then a shorter last one; for example, 150 KB of delivered content
				// arrives as 64, 64 and 22 KB.
				int want_more = m_buffer.Length;
				int more = 0;
				try
				{
					while (!eof && want_more > 0)
					{
						more = ins.read(m_buffer, offset, want_more);
						if (more > 0)
						{
							want_more -= more;
							offset += more;
						}
						else
						{
							eof = true;
							// The reader ended while the chunk stream still held bytes of this
							// part; those bytes would be read as the next header, so the whole
							// fetch is failed.
							if (ecs.available() > 0)
							{
								CacheClient.log("Compresser malfunction; aborting requests");
								failed = true;
							}
						}
					}
				}
				catch (java.io.IOException ioe)
				{
					failed = true;
				}
				if (!failed && offset > 0)
				{
					for (idx = 0; idx < count; idx++)
					{
						if (receivers[idx] != null)
						{
							// A receiver that rejects a write is aborted and dropped, and the
							// others keep receiving.
							if (!receivers[idx].write(m_buffer, offset))
							{
								// Write failed for this request; abort it and remove from vector.
								receivers[idx].abort();
								receivers[idx] = null;
								request = (CacheRequest) (System.Object) vector.elementAt(idx);
								// Write can only fail b/c of I/O on sending request, so the
								// request gets the fail code...
								markRequestFailed(request, 3);
							}
						}
					}
				}
			}
			try
			{
				// When gzip is stacked, closing ins also closes ecs beneath it.
				ins.close();
			}
			catch (java.io.IOException ioe)
			{
			}
			if (failed)
			{
				CacheClient.log("Unexpected EOF receiving content for MD5: " + publicMD5);
				for (int idx = 0; idx < count; idx++)
				{
					if (receivers[idx] != null)
					{
						receivers[idx].abort();
						receivers[idx] = null;
					}
				}
				markAllFailed(3);
				return ;
			}
			// The counters grow only for fully received parts, and contentLength is the part's
			// length on the wire, not its decompressed size.
			m_filesFetched++;
			m_bytesFetched += (int) contentLength;
			// Only receivers that took every buffer are finished and marked successful.
			for (int idx = 0; idx < count; idx++)
			{
				if (receivers[idx] != null)
				{
					receivers[idx].finish();
					request = (CacheRequest) (System.Object) vector.elementAt(idx);
					markRequestSuccess(request, contentLength);
				}
			}
		}
	}
}
