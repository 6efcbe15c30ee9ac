using System;
using com.elrevia.tormelin;
using com.ms.vjsharp.cor;
using java.net;
using com.elrevia.tormelin.gui.util;
using java.util;
using System.Collections;				

namespace com.elrevia.tormelin.url
{
	/// <summary>
	/// Keeps a local file mapping repository GUIDs to server host:port entries.
	/// </summary>
	[JavaInterfaces("1;com/elrevia/tormelin/url/ServerFinder;")]
	public class LocalServerFinder : ServerFinder
	{
		//
		// Constants
		//
		private const string FILE_NAME = "server.guids";

		//
		// Nested Classes
		//
		[JavaFlags(34)]
		private class Entry
		{
			/// <summary>
			/// Entries are equal when both the GUID and the host:port are equal; GetHashCode uses
			/// the same two fields.
			/// </summary>
			public System.String hostport;
			public com.tormelin.util.GUID guid;
			private LocalServerFinder owner;

			public Entry(LocalServerFinder owner, com.tormelin.util.GUID guid, string hostport)
			{
				this.owner = owner;
				this.hostport = null;
				this.guid = null;
				this.guid = guid;
				this.hostport = hostport;
			}

			public override Boolean Equals(Object o)
			{
				if (o == null)
					return false;

				if (o is Entry)
				{
					Entry e = (Entry)o;
					return (e.guid.Equals(guid) && e.hostport.Equals(hostport));
				}
				return false;
			}

			public override int GetHashCode()
			{
				return guid.GetHashCode() + 47 * hostport.GetHashCode();
			}
		}

		//
		// Instance Variables
		//
		/// <summary> List of Entry objects, each read from a line of the form "$GUID=$HOST:$PORT".  Only
		/// modified entries are guaranteed to be unique in this list.
		/// 
		/// </summary>
					private java.util.ArrayList m_entries;
		private long m_lastMod;
		private java.io.File m_propFile;


		/// <summary>
		/// Construct a new LocalServerFinder which will look for entries
		/// in the provided backingFile.  If backingFile is null, defaults
		/// to a file "server.guids" in the directory of the default server configuration file.
		/// </summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		public LocalServerFinder(java.io.File backingFile)
		{
			//
			m_entries = new java.util.ArrayList();
			// -1 never matches a real modification time, so the first lookup always loads the
			// file.
			m_lastMod = -1L;
			m_propFile = null;
			m_propFile = backingFile;
			if ((m_propFile == null))
			{
				java.io.File configFile = com.tormelin.ServerInfoCollection.getDefaultFile();
				// The default file sits next to the default server configuration file.
				m_propFile = new java.io.File(configFile.getParent(), FILE_NAME);
			}
		}

		/// <summary>
		/// Constructor which calls <code>LocalServerFinder(java.io.File)</code>
		/// with a null 'backingFile' parameter.
		/// </summary>
		/// <seealso cref="LocalServerFinder(java.io.File)">
		/// </seealso>
		[JavaThrownExceptions("1;java/io/IOException;")]
		public LocalServerFinder() : this((java.io.File)null)
		{
		}

		/// <summary>
		/// Save a mapping from the provided hostport String into the underlying
		/// property file to the specified GUID.  This should save to disk but
		/// make the most recently saved guid appear first in any list of results
		/// returned by a call to <code>lookup()</code>.
		/// </summary>
		/// <exception cref="java.io.IOException">
		/// under various situations including when the 'host' name contains an illegal
		/// combination of character. Consumers should consult the IOException's
		/// class to determine the cause of the problem
		/// 
		/// </exception>
		[JavaThrownExceptions("1;java/io/IOException;")]
		public virtual bool saveMapping(string host, int port, com.tormelin.util.GUID repositoryID)
		{
			{
				//
				validateHostName(host);
				//
				reloadIfNeeded();
				//
				updateEntry(host + ":" + port, repositoryID);
				//
				save();
			}
			return true;
		}

		/// <summary>
		/// Lookup all known servers.  That is, return a list of all known
		/// servers for the specified GUID in the form of $HOST:$PORT.  The
		/// returned servers should be in the order opposite of which they
		/// were initially added.
		/// </summary>
		/// <returns> A list of all known servers for the given GUID
		/// </returns>
		/// <exception cref="java.io.IOException">
		/// under various situations. Consumers should consult the IOException's
		/// class to determine the cause of the problem
		/// 
		/// </exception>
		[JavaThrownExceptions("1;java/io/IOException;")]
		public virtual string[] lookup(com.tormelin.util.GUID repositoryID)
		{
			{
				//
				reloadIfNeeded();
				//
				java.util.ArrayList found = new java.util.ArrayList();
				//
				string guid = repositoryID.getCanonicalFormat();
				//
				int sz = m_entries.size();
				//
				for (int i = 0; i < sz; ++i)
				{
					//
					Entry e = (Entry)m_entries.get(i);
					//
					if (repositoryID.Equals(e.guid))
						found.add(e.hostport);
				}
				//
				string[] result = new string[found.size()];
				for (int i = 0; i < result.Length; ++i)
				{
					result[i] = ((System.String)found.get(i)).ToString();
				}

				return result;
			}
		}


		/// <summary>
		/// Return true when an underlying property file exists.
		/// </summary>
		public virtual bool localFileExists()
		{
			// False when the file has not been created yet.
			return (((m_propFile != null) && (m_propFile.exists())) ? 1 : 0) != 0;
		}

		/// <summary>
		/// Check the file mod time, and reload the propFile object if
		/// a reload is necessary.
		/// </summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  reloadIfNeeded()
		{
			// Reload the underlying properties file if the file has
			// been modified
			if (m_propFile != null && m_propFile.exists() && (m_propFile.lastModified() != m_lastMod))
			{
				// get a buffer to save all of the servers and guids into
				java.util.ArrayList buffer = new java.util.ArrayList();

				// declare stream for properties file
				java.io.InputStream @in = null;
				try
				{
					//
					@in = new java.io.BufferedInputStream(new java.io.FileInputStream(m_propFile));
					//
					loadFrom(@in, buffer);
					//
					m_entries = buffer;
				}
				finally
				{
					if (@in != null)
						@in.close();

					// Regardless of attempting to load the file, store the time we last looked
					// so we don't keep attempting to load the same file repetitively
					m_lastMod = m_propFile.lastModified();
				}
			}
		}

		/// <summary>
		/// Iterates through all lines of the provided InputStream
		/// and attempts to load Entry objects from each line.  Entries
		/// must be of the form '$GUID=HOST:PORT'.
		/// </summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  loadFrom(java.io.InputStream in1, java.util.ArrayList list)
		{
			java.io.BufferedReader read = new java.io.BufferedReader(new java.io.InputStreamReader(in1, com.tormelin.util.Encoding.UTF_8.getPlatformNameForReading()));

			// Lines are trimmed first, so comment lines may start with spaces.
			for (System.String line = read.readLine(); line != null; line = read.readLine())
			{
				// Trim whitespace on the line
				line = line.Trim();

				// If we're a commented line just skip it
				if (line.StartsWith("#"))
					continue;

				try
				{
					// split on the equals; this makes it so that ANY URL that we
					// support (today or in the future) can be used as the value
					// side of the equation, including host:port or
					// sc://host:port, sc://host, or whatever
					String[] s = URI.split(line, "=", true);
					// A line must split into exactly two parts around the equals sign; anything
					// else is skipped.
					if (s != null && s.Length == 2 && s[0] != null && s[1] != null)
					{
						// An invalid GUID throws here and the line is skipped by the catch below.
						com.tormelin.util.GUID g = new com.tormelin.util.GUID(s[0]);
						list.add(new Entry(this, g, s[1]));
					}
				}
				catch (System.Exception)
				{
					// Lines that cannot be parsed are ignored
				}
			}
		}

		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  saveTo(java.io.OutputStream out1, java.util.ArrayList list)
		{
			java.io.BufferedWriter write = new java.io.BufferedWriter(new java.io.OutputStreamWriter(out1, com.tormelin.util.Encoding.UTF_8.getPlatformNameForWriting()));
			// Both header lines start with "#", so loadFrom skips them when reading the file back.
			write.write("# GUID to host:port mapping");
			write.newLine();
			write.write("# last updated: " + com.tormelin.util.ISO8601.toGMTString(java.lang.System.currentTimeMillis()));
			write.newLine();

			// Writes m_entries, not the list argument; the only caller passes m_entries.
			int sz = m_entries.size();
			for (int i = 0; i < sz; ++i)
			{
				Entry e = (Entry)m_entries.get(i);
				write.write(e.guid.getCanonicalFormat());
				write.write("=");
				write.write(e.hostport);
				write.newLine();
			}

			write.flush();
		}

		private void  updateEntry(string hostport, com.tormelin.util.GUID guid)
		{
			int replaceAt = -1;
			Entry newe = new Entry(this, guid, hostport);
			int sz = m_entries.size();
			for (int i = 0; i < sz; ++i)
			{
				Entry e = (Entry)m_entries.get(i);
				// Matching uses both GUID and host:port, so one GUID can map to several hosts.
				if (e.Equals(newe))
				{
					replaceAt = i;
					break;
				}
			}


			if (replaceAt != -1)
				m_entries.remove(replaceAt);
			// Always inserted at the front, so lookup returns the most recently saved mapping
			// first.
			m_entries.add(0, newe);
		}

		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  save()
		{
			//
			if ((m_propFile != null))
			{
				java.io.OutputStream out1 = null;
				try
				{
					//
					out1 = new java.io.BufferedOutputStream(new java.io.FileOutputStream(m_propFile));
					//
					saveTo(out1, m_entries);
				}
				finally
				{
					if (out1 != null)
						out1.close();
				}
				// retrieve the current last mod time
				m_lastMod = m_propFile.lastModified();
			}
		}

		/// <summary>
		/// Validate a host:port 'host' name.  This method will throw an
		/// IllegalArgumentException if the given hostname is null, and a
		/// MalformedURLException if it contains one or more disallowed characters.
		/// 
		/// Host names may not:<br>
		/// - Be null
		/// - Contain a <tt>=</tt> character<br>
		/// - Contain a <tt>:</tt> character<br>
		/// - Contain a <tt>\r</tt> character<br>
		/// - Contain a <tt>\n</tt> character<br>
		/// - Contain a <tt>\t</tt> character<br>
		/// - Contain a <tt>&nbsp;</tt> character
		/// </summary>
		[JavaThrownExceptions("1;java/net/MalformedURLException;")]
		private void  validateHostName(string host)
		{
			if (host == null)
				throw new java.lang.IllegalArgumentException("host name may not be null");

			// These are the separators of the file format plus line breaks and whitespace; any of
			// them would break how lines are read back.
			String disallowed = "=:\r\n\t ";
			int length = disallowed.Length;
			for (int i = 0; i < length; ++i)
			{
				char c = disallowed[i];
				if (host.IndexOf(c) != -1)
					throw new java.net.MalformedURLException("Invalid character in host name: 0x" + System.Convert.ToString((int)c, 16));
			}
		}

		/// <summary>
		/// For each server definition in this ServerInfoCollection, attempt to connect
		/// and retrieve the repository GUID.  After performing this operation, you
		/// should be able to change servers using only the server definitions.
		/// </summary>
		/// <exception cref="java.io.IOException">
		/// under various situations, including when 'host' name is wrong, or there are errors
		/// with the local repository.conf file.
		/// </exception>
		[JavaThrownExceptions("1;java/io/IOException;")]
		public virtual void  populateFromServerList(com.tormelin.ServerInfoCollection list)
		{
			// The file is loaded first so saved mappings merge with the existing entries.
			reloadIfNeeded();
			com.tormelin.ServerInfoCollection sl = list;
			com.tormelin.ServerInfo[] si = (com.tormelin.ServerInfo[])sl.toArray(new com.tormelin.ServerInfo[0]);
			for (int i = 0; i < si.Length; ++i)
			{
				com.tormelin.ServerInfo info = si[i];
				try
				{
					Debug.debug("checking out: " + info);
					int port = info.getPort();
					com.tormelin.Server s = com.elrevia.tormelin.gui.model.ServerConnectionsModel.newServer(info);
					// Each server is contacted only to read its repository ID and then
					// disconnected.
					s.connect();

					com.tormelin.util.GUID repositoryID = s.getRepositoryID();

					Debug.debug("found: " + repositoryID);

					s.disconnect();
					s = null;

					//
					// save information
					//
					saveMapping(info.getHost(), port, repositoryID);
				}
				catch (Exception)
				{
					// A failure on one server is logged and the loop continues with the next.
					Debug.debug("failed: " + info);
				}
			}
		}

		/// <summary>
		/// Synonymous with:
		/// <pre>
		///		populateFromServerList(new ServerInfoCollection(ServerInfoCollection.getDefaultFile()))
		/// </pre>
		/// </summary>
		/// <exception cref="java.io.IOException">
		/// under various situations, including when 'host' name is wrong, or there are errors
		/// with the local repository.conf file.
		/// 
		/// </exception>
		[JavaThrownExceptions("1;java/io/IOException;")]
		public virtual void  populateFromDefaultServerList()
		{
			com.tormelin.ServerInfoCollection sl = new com.tormelin.ServerInfoCollection(com.tormelin.ServerInfoCollection.getDefaultFile());
			populateFromServerList(sl);
		}
	}
}
