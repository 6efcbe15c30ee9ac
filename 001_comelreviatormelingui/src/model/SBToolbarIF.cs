/*
 * Talks to a separately running toolbar process over a local TCP socket with a line-based text
 * protocol. It checks whether the toolbar is installed or running, starts it, and reads or stores
 * credentials for a server. Every public static method delegates to one shared private instance,
 * s_toolbar, so all callers share its socket, streams, EOF flag, cached port and launch command.
 * openConnection must succeed before any send, because the streams and writer are only created
 * there. A request is a request line plus "name: value" lines, with the auth token line appended;
 * the reply is read byte by byte as header-style lines up to a blank line and parsed into a
 * Hashtable.
 */
using System;
namespace com.elrevia.tormelin.gui.model{
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.lang;

public class SBToolbarIF
{
    /// <summary>
    /// Installed means a launch command was found in the registry, or a system property names an
    /// existing file; as a side effect this refreshes the shared m_launchCmd.
    /// </summary>
    public static bool sbToolbarIsInstalled()
    {
        return s_toolbar.sbToolbarIsInstalledImpl();
    }

    /// <summary>
    /// An open socket is not enough: the toolbar must answer get-version with a session user id
    /// equal to the current user.name, ignoring case.
    /// </summary>
    public static bool sbToolbarIsRunning()
    {
        return s_toolbar.sbToolbarIsRunningImpl();
    }

    /// <summary>
    /// Launches the toolbar and polls until it answers, giving up after about five one-second
    /// waits.
    /// </summary>
    public static bool startSBToolbar()
    {
        return s_toolbar.startSBToolbarImpl();
    }

    [System.Obsolete]
    public static String fetchUserName(String serverName, String port)
    {
        // The server type defaults to the TORMELIN constant.
        return fetchUserName(SBToolbarIF.TORMELIN, serverName, port);
    }

    public static String fetchUserName(String serverType, String serverName, int port)
    {
        // The int port becomes its decimal text, so 8080 is sent as "8080".
        return fetchUserName(serverType, serverName, StringImpl.valueOf(port));
    }

    [System.Obsolete]
    public static String fetchUserName(String serverType, String serverName, String port)
    {
        // Opening first closes any earlier connection on the shared instance.
        bool bOpen = s_toolbar.openConnection();
        if (!bOpen)
        {
            return null;
        }
        // The server is keyed as "name@port"; for example, server "build" with port "8080" is sent
        // as "build@8080".
        Hashtable response = s_toolbar.sendGetCredentialsRequest(serverType, serverName + "@" + port);
        // Null covers a failed write, EOF before the blank line that ends the reply, and any reply
        // carrying a request-error field.
        if (response == null)
        {
            s_toolbar.closeConnection();
            return null;
        }
        System.Object tempObject;
        // readResponse lowercases every field name, so lookups must use lowercase keys.
        tempObject = response.get("user-name");
        // A reply without this field also yields null, so it cannot be told apart from a failed
        // request.
        return tempObject == null ? (String) null : tempObject.ToString();
    }

    [System.Obsolete]
    public static String fetchPassword(String serverName, String port)
    {
        return fetchPassword(SBToolbarIF.TORMELIN, serverName, port);
    }

    public static String fetchPassword(String serverType, String serverName, int port)
    {
        return fetchPassword(serverType, serverName, StringImpl.valueOf(port));
    }

    [System.Obsolete]
    public static String fetchPassword(String serverType, String serverName, String port)
    {
        bool bOpen = s_toolbar.openConnection();
        if (!bOpen)
        {
            return null;
        }
        Hashtable response = s_toolbar.sendGetCredentialsRequest(serverType, serverName + "@" + port);
        if (response == null)
        {
            s_toolbar.closeConnection();
            return null;
        }
        System.Object tempObject2;
        // This mirrors fetchUserName but reads the "user-password" field of the same
        // get-credentials reply.
        tempObject2 = response.get("user-password");
        return tempObject2 == null ? (String) null : tempObject2.ToString();
    }

    [System.Obsolete]
    public static void  setToolbarCredentials(String serverName, String port, String username, String password)
    {
        setToolbarCredentials(SBToolbarIF.TORMELIN, serverName, port, username, password);
    }

    public static void  setToolbarCredentials(String serverType, String serverName, int port, String username, String password)
    {
        setToolbarCredentials(serverType, serverName, StringImpl.valueOf(port), username, password);
    }

    [System.Obsolete]
    public static void  setToolbarCredentials(String serverType, String serverName, String port, String username, String password)
    {
        bool bOpen = s_toolbar.openConnection();
        // Without a connection nothing is sent, and the caller is not told.
        if (!bOpen)
        {
            return ;
        }
        // Each entry becomes one "key: value" line of the set-server request.
        ObjectMap fields = new ObjectMap();
        fields.put("server-name", serverName);
        fields.put("server-type", serverType);
        fields.put("server-port", port);
        fields.put("user-name", username);
        fields.put("user-password", password);
        // The boolean result is discarded, so the caller cannot tell whether the toolbar stored
        // the values.
        s_toolbar.sendSetServerRequest(fields);
        s_toolbar.closeConnection();
    }

    /// <summary>
    /// This exposes the shared singleton that holds all connection state.
    /// </summary>
    public static SBToolbarIF getToolbar()
    {
        return s_toolbar;
    }

    private SBToolbarIF()
    {
        m_socket = null;
        m_inStream = null;
        m_outStream = null;
        m_outWriter = null;
        m_bEOF = false;
        m_launchCmd = "";
        // A port of -1 means it is not known yet, so the first openConnection reads it from the
        // port file.
        m_port = - 1;
    }

    /// <summary>
    /// Only the socket is closed and cleared; the streams and writer are replaced by the next
    /// openConnection. Close errors are ignored so m_socket ends up null in every case.
    /// </summary>
    private void  closeConnection()
    {
        if (m_socket != null)
        {
            try
            {
                m_socket.Close();
            }
            catch (System.IO.IOException e)
            {
            }
            m_socket = null;
        }
    }

    /// <summary>
    /// Returns -1 when no port file is found or it cannot be read. A file shorter than four bytes
    /// raises EndOfStreamException, an IOException, which also gives -1.
    /// </summary>
    private int getToolbarPort()
    {
        System.IO.FileInfo portFileInfo = getToolbarPortFile();
        if (portFileInfo == null)
        {
            return - 1;
        }
        int port = - 1;
        System.IO.BinaryReader dis = null;
        try
        {
            dis = new System.IO.BinaryReader(new System.IO.FileStream(portFileInfo.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read));
            // ReadInt32 reads little-endian and NetworkToHostOrder swaps it on little-endian
            // hosts, so the file holds the port big-endian. For example, bytes 00 00 D7 B1 give
            // 55217.
            port = System.Net.IPAddress.NetworkToHostOrder(dis.ReadInt32());
        }

        catch (System.IO.IOException ioe)
        {
            return - 1;
        }
        finally
        {
            if (dis != null)
            {
                try
                {
                    dis.Close();
                }
                catch (System.IO.IOException ioe)
                {
                }
            }
        }
        return port;
    }

    /// <summary>
    /// Tries four locations in order and returns the first existing port file. They are under the
    /// grandparent of the status directory, under a named parent there, under an older parent and
    /// data name there, and finally under the same older names one level higher. Any exception,
    /// such as a missing parent at the filesystem root, gives null.
    /// </summary>
    private System.IO.FileInfo getToolbarPortFile()
    {
        try
        {
            System.IO.DirectoryInfo configDirectory = new System.IO.DirectoryInfo(com.tormelin.ConfigFiles.getDefaultCentralStatusDirectory().getPath());
            System.IO.FileInfo portFile = null;
            // This is two levels above the central status directory, the base for the first three
            // candidates.
            System.IO.DirectoryInfo grandParentDirectory = new System.IO.DirectoryInfo(configDirectory.Parent.Parent.FullName);
            System.IO.DirectoryInfo dataDirectory = new System.IO.DirectoryInfo(System.IO.Path.Combine(grandParentDirectory.FullName , SBToolbarIF.TOOLBAR_DATA_RELPATH));
            // The data path must exist and be a directory before the port file inside it is
            // considered.
            if (dataDirectory.Exists && (dataDirectory.Attributes & System.IO.FileAttributes.Directory) != 0)
            {
                portFile = new System.IO.FileInfo(System.IO.Path.Combine(dataDirectory.FullName , SBToolbarIF.TOOLBAR_PORT_FILE_NAME));
            }
            if (portFile == null || !portFile.Exists)
            {
                System.IO.DirectoryInfo parentDirectory1 = new System.IO.DirectoryInfo(System.IO.Path.Combine(grandParentDirectory.FullName , SBToolbarIF.TOOLBAR_PARENT_RELPATH));
                dataDirectory = new System.IO.DirectoryInfo(System.IO.Path.Combine(parentDirectory1.FullName , SBToolbarIF.TOOLBAR_DATA_RELPATH));
                if (dataDirectory.Exists && (dataDirectory.Attributes & System.IO.FileAttributes.Directory) != 0)
                {
                    portFile = new System.IO.FileInfo(System.IO.Path.Combine(dataDirectory.FullName , SBToolbarIF.TOOLBAR_PORT_FILE_NAME));
                }
            }
            if (portFile == null || !portFile.Exists)
            {
                System.IO.DirectoryInfo parentDirectory2 = new System.IO.DirectoryInfo(System.IO.Path.Combine(grandParentDirectory.FullName , SBToolbarIF.OLD_TOOLBAR_PARENT_RELPATH));
                dataDirectory = new System.IO.DirectoryInfo(System.IO.Path.Combine(parentDirectory2.FullName , SBToolbarIF.OLD_TOOLBAR_DATA_RELPATH));
                if (dataDirectory.Exists && (dataDirectory.Attributes & System.IO.FileAttributes.Directory) != 0)
                {
                    portFile = new System.IO.FileInfo(System.IO.Path.Combine(dataDirectory.FullName , SBToolbarIF.TOOLBAR_PORT_FILE_NAME));
                }
            }
            if (portFile == null || !portFile.Exists)
            {
                // The last fallback moves the base up one more level.
                grandParentDirectory = new System.IO.DirectoryInfo(grandParentDirectory.Parent.FullName);
                System.IO.DirectoryInfo parentDirectory3 = new System.IO.DirectoryInfo(System.IO.Path.Combine(grandParentDirectory.FullName , SBToolbarIF.OLD_TOOLBAR_PARENT_RELPATH));
                dataDirectory = new System.IO.DirectoryInfo(System.IO.Path.Combine(parentDirectory3.FullName , SBToolbarIF.OLD_TOOLBAR_DATA_RELPATH));
                if (dataDirectory.Exists && (dataDirectory.Attributes & System.IO.FileAttributes.Directory) != 0)
                {
                    portFile = new System.IO.FileInfo(System.IO.Path.Combine(dataDirectory.FullName , SBToolbarIF.TOOLBAR_PORT_FILE_NAME));
                }
            }
            if (portFile == null || !portFile.Exists)
            {
                return null;
            }
            return portFile;
        }
        catch (System.Exception e)
        {
            return null;
        }
    }

    /// <summary>
    /// With a cached port, two attempts are made. If the first fails, m_port is zeroed so the
    /// second re-reads the port file, which covers a toolbar that restarted on another port. With
    /// no cached port, only one attempt is made.
    /// </summary>
    private bool openConnection()
    {
        if (m_socket != null)
        {
            closeConnection();
        }
        // For example, m_port 55217 allows two tries, while m_port -1 allows one. The loop also
        // stops as soon as a socket exists.
        for (int max_tries = m_port <= 0?1:2; m_socket == null && max_tries > 0; max_tries -= 1)
        {
            if (m_port <= 0)
            {
                m_port = getToolbarPort();
                if (m_port <= 0)
                {
                    // A missing or unreadable port file fails at once, without trying to connect.
                    return false;
                }
            }
            // EOF is reset per connection because readLine and sendRequest set it on any failure.
            m_bEOF = false;
            try
            {
                // The connection goes to this machine's own host name on the port from the file.
                m_socket = new System.Net.Sockets.TcpClient(System.Net.Dns.GetHostName(), m_port).Client;
                m_inStream = new System.Net.Sockets.NetworkStream(m_socket);
                m_outStream = new System.Net.Sockets.NetworkStream(m_socket);
                // The writer uses the platform default encoding, while replies are read one byte
                // per char.
                m_outWriter = new System.IO.StreamWriter(m_outStream, System.Text.Encoding.Default);
            }
            catch (System.Exception e)
            {
                closeConnection();
                // Only a failure with a retry left discards the port, which forces a fresh read of
                // the port file.
                if (max_tries > 1)
                {
                    m_port = 0;
                }
            }
        }
        return (m_socket != null)?true:false;
    }

    /// <summary>
    /// Reads lines until one is exactly "\r\n"; a blank line ending in a bare "\n" does not stop
    /// the loop. If EOF comes first, the partial reply is dropped and null is returned. For
    /// example, " Server-Port : 80 \r\n" becomes key "server-port" with value "80".
    /// </summary>
    private Hashtable readResponse()
    {
        Hashtable response = new Hashtable();
        for (String line = readLine(); !m_bEOF && !line.Equals("\r\n"); line = readLine())
        {
            String propertyName;
            String propertyValue;
            // Splitting at the first colon lets values contain colons.
            int valueStartIdx = line.IndexOf(':', 0);
            if (valueStartIdx == - 1)
            {
                propertyName = line.Trim().ToLower();
                propertyValue = "";
            }
            else
            {
                propertyName = line.Substring(0, (valueStartIdx) - (0)).Trim().ToLower();
                propertyValue = line.Substring(valueStartIdx + 1).Trim();
            }
            response.put(propertyName, propertyValue);
        }
        if (m_bEOF)
            return null;
        return response;
    }

    /// <summary>
    /// Returns the line with its trailing "\n". At end of stream or on a read error, it sets m_bEOF
    /// and returns whatever was read so far. Each byte becomes one char, with no multi-byte
    /// decoding.
    /// </summary>
    private String readLine()
    {
        System.Text.StringBuilder stringBuffer = new System.Text.StringBuilder();
        int i;
        do
        {
            try
            {
                i = m_inStream.ReadByte();
                if (i == - 1)
                {
                    m_bEOF = true;
                    return stringBuffer.ToString();
                }
            }
            catch (System.IO.IOException ioe)
            {
                m_bEOF = true;
                return stringBuffer.ToString();
            }
            stringBuffer.Append((char)i);
        }
        while (i != '\n');
        return stringBuffer.ToString();
    }

    /// <summary>
    /// Clears m_launchCmd first, so a failed check leaves no stale command. The Cmd value is read
    /// under the key named by CurrentVersion.
    /// </summary>
    private bool sbToolbarIsInstalledImpl()
    {
        m_launchCmd = null;
        // A 64-bit runtime selects the Wow6432Node registry paths.
        bool win64 = "64".Equals(java.lang.System.getProperty("sun.arch.data.model"));
        String toolbarRootPath = win64?SBToolbarIF.TOOLBAR_REGISTRY_PATH64:SBToolbarIF.TOOLBAR_REGISTRY_PATH;
        String oldToolbarRootPath = win64?SBToolbarIF.OLD_TOOLBAR_REGISTRY_PATH64:SBToolbarIF.OLD_TOOLBAR_REGISTRY_PATH;
        try
        {
            String currentVersion = RegistryUtil.getStringKey(3, toolbarRootPath, SBToolbarIF.TOOLBAR_CURRVERSION_KEYNAME);
            m_launchCmd = RegistryUtil.getStringKey(3, toolbarRootPath + currentVersion, SBToolbarIF.TOOLBAR_LAUNCHCMD_KEYNAME);
            // If the newer registry location yields no command, the older one is tried.
            if (m_launchCmd == null)
            {
                currentVersion = RegistryUtil.getStringKey(3, oldToolbarRootPath, SBToolbarIF.TOOLBAR_CURRVERSION_KEYNAME);
                m_launchCmd = RegistryUtil.getStringKey(3, oldToolbarRootPath + currentVersion, SBToolbarIF.TOOLBAR_LAUNCHCMD_KEYNAME);
            }
        }
        catch (System.Exception e)
        {
            m_launchCmd = null;
        }
        if (m_launchCmd == null || m_launchCmd.Length == 0)
        {
            // As a fallback, the system property must name an existing file that is not a
            // directory.
            String launchCmd = java.lang.System.getProperty(SBToolbarIF.TOOLBAR_SYSTEM_PROP);
            if (launchCmd != null)
            {
                System.IO.FileInfo launchFile = new System.IO.FileInfo(launchCmd);
                if (launchFile.Exists && (launchFile.Attributes & System.IO.FileAttributes.Directory) == 0)
                {
                    try
                    {
                        m_launchCmd = launchFile.FullName;
                    }
                    catch (System.IO.IOException ioe)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        if (m_launchCmd == null || m_launchCmd.Length == 0)
        {
            return false;
        }
        return true;
    }

    private bool sbToolbarIsRunningImpl()
    {
        // Without a connection, the toolbar is reported as not running.
        bool isRunning = openConnection();
        if (!isRunning)
        {
            return false;
        }
        String userName = sendGetVersionRequest();
        closeConnection();
        return (userName != null && StringImpl.equalsIgnoreCase(userName, java.lang.System.getProperty("user.name")))?true:false;
    }

    private bool startSBToolbarImpl()
    {
        // This also refreshes m_launchCmd, which exec needs next.
        if (!sbToolbarIsInstalledImpl())
        {
            return false;
        }
        try
        {
            RuntimeEnvironment.exec(new String[] { m_launchCmd });
        }
        catch (java.io.IOException ioe)
        {
            return false;
        }
        bool bIsRunning = sbToolbarIsRunningImpl();
        // Each wait is on a new local object that nothing pulses, so it acts as a one-second
        // sleep. There are at most five waits before giving up.
        for (int counter = 0; counter < 5; counter++)
        {
            System.Object obj = new System.Object();
            try
            {
                lock(obj){;System.Threading.Monitor.Wait(obj, 1000);}
            }
            catch (System.Threading.ThreadInterruptedException e)
            {
            }
            bIsRunning = sbToolbarIsRunningImpl();
            if (bIsRunning)
                return true;
        }
        return false;
    }

    /// <summary>
    /// serverName arrives already in "name@port" form.
    /// </summary>
    private Hashtable sendGetCredentialsRequest(String serverType, String serverName)
    {
        System.Text.StringBuilder requestBuf = new System.Text.StringBuilder(SBToolbarIF.GET_CREDENTIALS_REQLINE);
        requestBuf.Append("server-name: " + serverName + "\r\n");
        requestBuf.Append("server-type: " + serverType + "\r\n");
        return sendRequest(requestBuf);
    }

    private String sendGetVersionRequest()
    {
        // Only session-userid from the reply is used; it is compared against the current
        // user.name.
        System.Text.StringBuilder requestBuf = new System.Text.StringBuilder(SBToolbarIF.GET_VERSION_REQLINE);
        Hashtable response = sendRequest(requestBuf);
        if (response == null)
            return null;
        System.Object tempObject;
        tempObject = response.get("session-userid");
        return tempObject == null ? (String) null : tempObject.ToString();
    }

    /// <summary>
    /// The auth token line is appended to the caller's builder, which is then written and flushed,
    /// and the reply is read on the same connection.
    /// </summary>
    private Hashtable sendRequest(System.Text.StringBuilder request)
    {
        request.Append(SBToolbarIF.AUTH_TOKEN_LINE + "\r\n");
        try
        {
            System.String tempString;
            tempString = request.ToString();
            m_outWriter.Write(tempString);
            m_outWriter.Flush();
        }
        catch (System.IO.IOException ioe)
        {
            // A failed write marks EOF, so later reads on this connection stop at once.
            m_bEOF = true;
            return null;
        }
        Hashtable response = readResponse();
        if (response == null)
            return null;
        System.Object tempObject2;
        tempObject2 = response.get("request-error");
        String err = tempObject2 == null ? (String) null : tempObject2.ToString();
        // The presence of request-error fails the request even when its value is empty.
        if (err != null)
            return null;
        return response;
    }

    private bool sendSetServerRequest(ObjectMap fieldMap)
    {
        System.Text.StringBuilder requestBuf = new System.Text.StringBuilder(SBToolbarIF.SET_SERVER_REQLINE);
        ObjectIterator fieldMapKeys = fieldMap.keys();
        while (fieldMapKeys.hasNext())
        {
            String fieldName = ((String)fieldMapKeys.next());
            System.Object tempObject;
            tempObject = fieldMap.get(fieldName);
            String fieldValue = tempObject == null ? (String) null : tempObject.ToString();
            requestBuf.Append(fieldName + ": " + fieldValue + "\r\n");
        }
        Hashtable response = sendRequest(requestBuf);
        // True only when the toolbar returned a complete reply without request-error.
        return (response != null)?true:false;
    }

    /// <summary>
    /// These public constants are the values sent as the server-type field.
    /// </summary>
    public const System.String TORMELIN = "TormeLin";
    public const System.String SEARCH_SERVER = "Search";
    public const System.String CALIBER = "Caliber";
    private const System.String TOOLBAR_REGISTRY_PATH = "SOFTWARE\\Micro Focus\\TormeLin Toolbar\\";
    private const System.String TOOLBAR_REGISTRY_PATH64 = "SOFTWARE\\Wow6432Node\\Micro Focus\\TormeLin Toolbar\\";
    private const System.String OLD_TOOLBAR_REGISTRY_PATH = "SOFTWARE\\Elrevia\\SBToolbar\\";
    private const System.String OLD_TOOLBAR_REGISTRY_PATH64 = "SOFTWARE\\Wow6432Node\\Elrevia\\SBToolbar\\";
    private const System.String TOOLBAR_CURRVERSION_KEYNAME = "CurrentVersion";
    private const System.String TOOLBAR_LAUNCHCMD_KEYNAME = "Cmd";
    private const System.String TOOLBAR_SYSTEM_PROP = "tormelin.toolbar.exe";
    private const System.String TOOLBAR_PARENT_RELPATH = "Micro Focus";
    private const System.String TOOLBAR_DATA_RELPATH = "TormeLin Toolbar";
    private const System.String OLD_TOOLBAR_PARENT_RELPATH = "Elrevia";
    private const System.String OLD_TOOLBAR_DATA_RELPATH = "SBToolbar";
    private const System.String TOOLBAR_PORT_FILE_NAME = ".SBToolbarPort";
    private const System.String AUTH_TOKEN_VALUE = "<AUTH_TOKEN>";
    /// <summary>
    /// Appended to the end of every request by sendRequest.
    /// </summary>
    private static readonly System.String AUTH_TOKEN_LINE;
    private const System.String GET_CREDENTIALS_REQLINE = "request: get-credentials\r\n";
    private const System.String GET_VERSION_REQLINE = "request: get-version\r\n";
    private const System.String SET_SERVER_REQLINE = "request: set-server\r\n";
    /// <summary>
    /// Per-connection state, shared by every static caller through s_toolbar and replaced by each
    /// openConnection.
    /// </summary>
    private System.Net.Sockets.Socket m_socket;
    private System.IO.Stream m_inStream;
    private System.IO.Stream m_outStream;
    private System.IO.StreamWriter m_outWriter;
    /// <summary>
    /// Set when the stream ends or a read or write fails; readResponse returns null while it is
    /// set.
    /// </summary>
    private bool m_bEOF;
    /// <summary>
    /// The toolbar executable path found by sbToolbarIsInstalledImpl and run by startSBToolbarImpl.
    /// </summary>
    private System.String m_launchCmd;
    private int m_port;
    /// <summary>
    /// The single instance is created when the class is initialized and used by every public
    /// method.
    /// </summary>
    private static SBToolbarIF s_toolbar = new SBToolbarIF();
}
}
