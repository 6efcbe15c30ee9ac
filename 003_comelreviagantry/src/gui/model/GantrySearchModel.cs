/*
 * Holds the state behind a full-text search window: a FullTextSearcher that owns the server URL
 * and login, the user name and password, lazily fetched container and type arrays, a
 * most-recent-first list of up to ten past searches, and result and help listeners. The
 * constructor reads server and user name from the client options. setURL drops both caches so the
 * next getContainers or getTypes asks the new server. fireSearch moves a context to the front of
 * the recent list, hands the searcher and context to each result listener, then saves the list as
 * XML to the file getDefaultFile names for that server.
 */
namespace com.elrevia.gantry.gui.model {
    using com.tormelin;
    public partial class GantrySearchModel {
        private const string EMPTY = "";
        private const string HYPHEN = "-";
        private const string HASH = "#";
        private const string TORMELIN = "TormeLin";
        /// <summary>
        /// Port assumed for a server URL that has none: it goes into the recent-searches file name
        /// and is the port passed to every toolbar credential call.
        /// </summary>
        private const string DEFAULT_PORT = "80";
        /// <summary>
        /// Every recent-searches file name ends with this; getDefaultFile puts the server and port
        /// in front of it.
        /// </summary>
        private const string FILE_SUFFIX = "recent-searches.xml";
        private string m_username;
        private string m_pwd;
        private bool m_setCredentials;
        /// <summary>
        /// All URL, login state, listing and help URL queries go through this one searcher.
        /// </summary>
        private FullTextSearcher m_searcher;
        /// <summary>
        /// Null means not fetched yet: getContainers fills it on first use while logged on, and
        /// setURL resets it to null.
        /// </summary>
        private GantryContainerContext[] m_containerCache;
        /// <summary>
        /// Same lazy rule as the container cache, filled by getTypes from listSearchableTypes.
        /// </summary>
        private GantryTypeContext[] m_typeCache;
        /// <summary>
        /// Past searches with the newest at index 0; fireSearch caps it at ten entries and save
        /// writes at most ten.
        /// </summary>
        private java.util.Vector m_searchContexts;
        /// <summary>
        /// Both listener lists are notified in the order listeners were added, and a listener added
        /// twice is called twice.
        /// </summary>
        private java.util.Vector m_resultListeners;
        private java.util.Vector m_helpListeners;
        public GantrySearchModel() {
            m_username = null;
            m_pwd = null;
            m_setCredentials = true;
            m_searcher = null;
            m_containerCache = null;
            m_typeCache = null;
            m_searchContexts = new java.util.Vector();
            m_resultListeners = new java.util.Vector();
            m_helpListeners = new java.util.Vector();
            // Must stay before loadOptions: a non-empty server name there calls setURL, which goes
            // through m_searcher.
            m_searcher = new FullTextSearcher();
            loadOptions();
        }
        /// <summary>
        /// Synchronized on this instance. The caches are cleared because containers and types
        /// fetched from the old server may not exist on the new one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void setURL(string url) {
            m_searcher.setURL(url);
            m_containerCache = null;
            m_typeCache = null;
        }
        public virtual string getBaseURL() {
            return m_searcher.getBaseURL();
        }
        public virtual string getURL() {
            return m_searcher.getURL();
        }
        public virtual string getHelpURL() {
            return m_searcher.getHelpURL();
        }
        public virtual void setUsername(string name) {
            m_username = name;
        }
        public virtual string getUsername() {
            return m_username;
        }
        public virtual void setPassword(string pwd) {
            m_pwd = pwd;
        }
        public virtual void setCredentialsByDefault(bool setCredentials) {
            m_setCredentials = setCredentials;
        }
        public virtual bool isSetDefaultCredentialsByDefault() {
            return m_setCredentials;
        }
        public virtual bool isLoggedOn() {
            return m_searcher.isLoggedOn();
        }
        /// <summary>
        /// Asks the shared connections model for a password cached for this server and user. Only
        /// when one exists are both user name and password replaced; otherwise the current ones
        /// stay.
        /// </summary>
        public virtual void findCredentials(com.tormelin.ServerInfo info, string username) {
            com.elrevia.tormelin.gui.model.ServerConnectionsModel model = com.elrevia.tormelin.gui.model.ServerConnectionsModel.getDefault();
            string password = model.getCachedPassword(info, username);
            if (password != null) {
                m_username = username;
                m_pwd = password;
            }
        }
        /// <summary>
        /// Places the file in the parent folder of the ServerInfoCollection default file, named
        /// from the base URL with its first colon turned into a hyphen. For example host:8080 gives
        /// host-8080-recent-searches.xml, a URL with no colon such as host gives
        /// host-80-recent-searches.xml, and a null base URL gives recent-searches.xml.
        /// </summary>
        public virtual java.io.File getDefaultFile() {
            java.io.File parent = com.tormelin.ServerInfoCollection.getDefaultFile();
            string url = getBaseURL();
            if (url != null) {
                int colonIndex = com.ms.vjsharp.lang.StringImpl.indexOf(url, 58);
                if (colonIndex >= 0) {
                    url = com.ms.vjsharp.lang.StringImpl.substring(url, 0, colonIndex) + "-" + com.ms.vjsharp.lang.StringImpl.substring(url, colonIndex + 1);
                } else {
                    // If a file exists under the name without a port and none under the port-80
                    // name, it is renamed, so the file returned below holds those searches.
                    java.io.File oldFile = new java.io.File(parent.getParent(), url + HYPHEN + FILE_SUFFIX);
                    java.io.File newFile = new java.io.File(parent.getParent(), url + HYPHEN + DEFAULT_PORT + HYPHEN + FILE_SUFFIX);
                    if (oldFile.exists() && !newFile.exists()) {
                        oldFile.renameTo(newFile);
                    }
                    url = url + HYPHEN + DEFAULT_PORT;
                }
                // The trailing hyphen separates server and port from FILE_SUFFIX; the null case
                // gets no prefix at all.
                url = url + HYPHEN;
            } else {
                url = EMPTY;
            }
            return new java.io.File(parent.getParent(), url + FILE_SUFFIX);
        }
        /// <summary>
        /// A missing path or a directory is skipped without error, leaving the current list
        /// unchanged; otherwise the file stream is handed to load.
        /// </summary>
        public virtual void loadFrom(java.io.File file) {
            if (file.exists() && file.isFile()) {
                load(new java.io.FileInputStream(file));
            }
        }
        /// <summary>
        /// FileOutputStream creates the file or truncates an existing one; only a directory at that
        /// path is skipped.
        /// </summary>
        public virtual void saveTo(java.io.File file) {
            if (!file.isDirectory()) {
                save(new java.io.FileOutputStream(file));
            }
        }
        /// <summary>
        /// True only for one of the sizes getPageSizes returns: 25, 50, 75 or 100.
        /// </summary>
        private bool validPageSize(int pageSize) {
            int[] sizes = getPageSizes();
            foreach (int size in sizes) {
                if (size == pageSize) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first element whose name equals tagname exactly (case-sensitive), or null
        /// for an empty list or no match.
        /// </summary>
        private com.tormelin.xml.XMLElement getTagInList(string tagname, com.tormelin.xml.XMLElement[] list) {
            if (list.Length > 0) {
                for (int i = 0; i < list.Length; i++) {
                    com.tormelin.xml.XMLElement element = list[i];
                    if (com.ms.vjsharp.lang.StringImpl.equals(element.getName(), tagname)) {
                        return element;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Writes a recentsearches document with one recentsearch element per stored search, at
        /// most ten. Each has query (omitted when null or empty), tiprevisionsonly and pagesize
        /// attributes, plus containers and types lists of id elements. Closing the writer in
        /// finally also closes the stream passed in, even when a write fails.
        /// </summary>
        public virtual void save(java.io.OutputStream stream) {
            java.io.BufferedWriter w = null;
            try {
                w = new java.io.BufferedWriter(new java.io.OutputStreamWriter(stream, com.elrevia.tormelin.gui.util.EncodingSupport.getUTF8()));
                // Lines end in CR LF whatever the platform.
                string newline = "\r\n";
                w.write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + newline);
                w.write("<recentsearches version=\"1.0\">" + newline);
                // getPreviousSearchContexts pads to ten with nulls, which the check below skips.
                foreach (GantrySearchContext searchContext in getPreviousSearchContexts(10)) {
                    if (searchContext != null) {
                        w.write("  <recentsearch");
                        if (searchContext.getSearchString() != null && !com.ms.vjsharp.lang.StringImpl.equals(searchContext.getSearchString(), (string)EMPTY)) {
                            writeAtt(w, "query", searchContext.getSearchString());
                        }
                        writeAtt(w, "tiprevisionsonly", (!(searchContext.isTipRevisionsOnly()) ? "false" : "true"));
                        writeAtt(w, "pagesize", com.ms.vjsharp.lang.StringImpl.valueOf(searchContext.getPageSize()));
                        w.write(">" + newline);
                        w.write("    <containers>" + newline);
                        GantryContainerContext[] containers = searchContext.getContainers();
                        for (int i = 0; i < containers.Length; i++) {
                            w.write("      <container");
                            writeAtt(w, "id", containers[i].getGantryID());
                            w.write("/>" + newline);
                        }
                        w.write("    </containers>" + newline);
                        w.write("    <types>" + newline);
                        GantryTypeContext[] types = searchContext.getTypes();
                        for (int i = 0; i < types.Length; i++) {
                            w.write("      <type");
                            writeAtt(w, "id", types[i].getGantryID());
                            w.write("/>" + newline);
                        }
                        w.write("    </types>" + newline);
                        w.write("  </recentsearch>" + newline);
                    }
                }
                w.write("</recentsearches>" + newline);
            } finally {
                if (w != null) {
                    w.close();
                }
            }
        }
        /// <summary>
        /// Writes a leading space, then name="value", with the value passed through the XMLUtils
        /// attribute escaping.
        /// </summary>
        private void writeAtt(java.io.Writer w, string name, string value) {
            w.write(" ");
            w.write(name);
            w.write("=\"");
            com.tormelin.util.XMLUtils.writeEscapedAttributeValue(value, w);
            w.write("\"");
        }
        /// <summary>
        /// For num &gt; 0 always returns exactly num slots, filled from the newest search and
        /// padded with null. With three stored searches and num 10, slots 0-2 hold them and 3-9 are
        /// null. num zero or negative gives an empty array.
        /// </summary>
        public virtual GantrySearchContext[] getPreviousSearchContexts(int num) {
            if (num > 0) {
                GantrySearchContext[] list = new GantrySearchContext[num];
                for (int i = 0; i < num; i++) {
                    if (i < m_searchContexts.size()) {
                        list[i] = (GantrySearchContext)m_searchContexts.elementAt(i);
                    } else {
                        list[i] = null;
                    }
                }
                return list;
            } else {
                return new GantrySearchContext[0];
            }
        }
        /// <summary>
        /// Null is ignored; the same listener may be added more than once.
        /// </summary>
        public virtual void addResultListener(GantryResultListener l) {
            if (l != null) {
                m_resultListeners.addElement(l);
            }
        }
        /// <summary>
        /// Removes only the first occurrence, found by equals.
        /// </summary>
        public virtual void removeResultListener(GantryResultListener l) {
            if (l != null) {
                m_resultListeners.removeElement(l);
            }
        }
        public virtual void addHelpListener(GantryHelpListener l) {
            if (l != null) {
                m_helpListeners.addElement(l);
            }
        }
        public virtual void removeHelpListener(GantryHelpListener l) {
            if (l != null) {
                m_helpListeners.removeElement(l);
            }
        }
        /// <summary>
        /// Does nothing unless logged on and context is non-null. A context already in the list (by
        /// equals) moves to the front. A new one is inserted at the front after dropping the oldest
        /// when ten are stored, so the list stays at ten at most. Listeners run before the save,
        /// and a failed save is ignored so the search itself still goes through.
        /// </summary>
        public virtual void fireSearch(GantrySearchContext context) {
            if (isLoggedOn() && context != null) {
                if (m_searchContexts.contains(context)) {
                    m_searchContexts.removeElement(context);
                } else {
                    if (m_searchContexts.size() == 10) {
                        m_searchContexts.removeElementAt(9);
                    }
                }
                m_searchContexts.insertElementAt(context, 0);
                for (int i = 0; i < m_resultListeners.size(); i++) {
                    GantryResultListener l = (GantryResultListener)m_resultListeners.elementAt(i);
                    // Each listener gets the same shared searcher, so all of them work against the
                    // same server and login.
                    l.search(m_searcher, context);
                }
                // Rewrites the whole per-server file after every search.
                try {
                    saveTo(getDefaultFile());
                } catch (java.io.IOException) {
                }
            }
        }
        /// <summary>
        /// Calls getHelpURL afresh for each listener, so every listener gets the searcher's current
        /// help URL.
        /// </summary>
        public virtual void fireHelp() {
            for (int i = 0; i < m_helpListeners.size(); i++) {
                GantryHelpListener l = (GantryHelpListener)m_helpListeners.elementAt(i);
                l.showHelp(getHelpURL());
            }
        }
        /// <summary>
        /// Returns null when logged off, when sdkObject is not a Server, or when nothing matches. A
        /// container matches when its Address property equals the server address ignoring case and
        /// its Port property parses to the same port; e.g. Address HOST with Port "8080" matches
        /// host on 8080.
        /// </summary>
        public virtual GantryContainerContext getContainerContext(object sdkObject) {
            GantryContainerContext[] containers = getContainers();
            if (containers != null && sdkObject != null && sdkObject is Server) {
                Server server = (Server)sdkObject;
                string address = server.getAddress();
                int port = server.getPort();
                for (int i = 0; i < containers.Length; i++) {
                    string aAds = containers[i].getPropertyValue("Address");
                    string aPs = containers[i].getPropertyValue("Port");
                    // A missing or non-numeric Port property makes parseInt throw; that container
                    // is skipped and the loop goes on.
                    try {
                        int aP = java.lang.Integer.parseInt(aPs);
                        if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(address, aAds) && port == aP) {
                            return containers[i];
                        }
                    } catch (System.Exception) {
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// A type ID matches when the text after its first '#' is "TormeLin" followed by the SDK
        /// type name. For example "x#TormeLinFile" matches type "File". IDs with no '#', or with
        /// '#' as the last character, never match.
        /// </summary>
        public virtual GantryTypeContext getTypeContext(object typeObject) {
            GantryTypeContext[] types = getTypes();
            if (types != null && typeObject != null && typeObject is Type) {
                Type type = (Type)typeObject;
                string name = type.getName();
                for (int i = 0; i < types.Length; i++) {
                    string gId = types[i].getGantryID();
                    int nameIndex = com.ms.vjsharp.lang.StringImpl.indexOf(gId, HASH);
                    if (nameIndex >= 0 && nameIndex < com.ms.vjsharp.lang.StringImpl.length(gId) - 1) {
                        string gName = com.ms.vjsharp.lang.StringImpl.substring(gId, nameIndex + 1);
                        if (com.ms.vjsharp.lang.StringImpl.startsWith(gName, TORMELIN)) {
                            string gType = com.ms.vjsharp.lang.StringImpl.substring(gName, com.ms.vjsharp.lang.StringImpl.length(TORMELIN));
                            // Exact, case-sensitive match; an ID ending in exactly TormeLin leaves
                            // an empty gType, which only an empty type name matches.
                            if (com.ms.vjsharp.lang.StringImpl.equals(name, gType)) {
                                return types[i];
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Builds a new array on every call, so a caller changing it does not affect validPageSize.
        /// </summary>
        public virtual int[] getPageSizes() {
            int[] list = new int[4];
            list[0] = 25;
            list[1] = 50;
            list[2] = 75;
            list[3] = 100;
            return list;
        }
        /// <summary>
        /// Null while logged off. Otherwise the first call fetches from the server and later calls
        /// reuse that array until setURL clears it; if the fetch returns null, the next call
        /// fetches again.
        /// </summary>
        public virtual GantryContainerContext[] getContainers() {
            if (isLoggedOn()) {
                if (m_containerCache == null) {
                    m_containerCache = m_searcher.listRepositories();
                }
                return m_containerCache;
            }
            return null;
        }
        /// <summary>
        /// Same caching rules as getContainers, applied to the searchable types.
        /// </summary>
        public virtual GantryTypeContext[] getTypes() {
            if (isLoggedOn()) {
                if (m_typeCache == null) {
                    m_typeCache = m_searcher.listSearchableTypes();
                }
                return m_typeCache;
            }
            return null;
        }
        /// <summary>
        /// Exact, case-sensitive ID lookup in the cached containers; a null ID returns null without
        /// touching the server, and so does being logged off.
        /// </summary>
        private GantryContainerContext containerForID(string gantryID) {
            if (gantryID == null) {
                return null;
            }
            GantryContainerContext[] containers = getContainers();
            if (containers != null) {
                for (int i = 0; i < containers.Length; i++) {
                    if (com.ms.vjsharp.lang.StringImpl.equals(containers[i].getGantryID(), gantryID)) {
                        return containers[i];
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Same lookup as containerForID, against the cached types.
        /// </summary>
        private GantryTypeContext typeForID(string gantryID) {
            if (gantryID == null) {
                return null;
            }
            GantryTypeContext[] types = getTypes();
            if (types != null) {
                for (int i = 0; i < types.Length; i++) {
                    if (com.ms.vjsharp.lang.StringImpl.equals(types[i].getGantryID(), gantryID)) {
                        return types[i];
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Reads the server name and user name from the client options and trims them; a blank
        /// value leaves the current URL or user name unchanged. An IOException while reading is
        /// ignored so construction still succeeds.
        /// </summary>
        private void loadOptions() {
            try {
                com.tormelin.TormeLinClientOptions options = TormeLinClientOptions.getDefault();
                options.reloadIfNeeded();
                string newURL = com.ms.vjsharp.lang.StringImpl.trim(options.getOption("Gantry Component::Server Name", ""));
                string newUsername = com.ms.vjsharp.lang.StringImpl.trim(options.getOption("Gantry Component::User Name", ""));
                if (!com.ms.vjsharp.lang.StringImpl.equals(newURL, (string)EMPTY)) setURL(newURL);
                if (!com.ms.vjsharp.lang.StringImpl.equals(newUsername, (string)EMPTY)) setUsername(newUsername);
            } catch (java.io.IOException) {
            }
        }
        /// <summary>
        /// Returns the searcher's verdict. If validation throws and the handler is an
        /// ErrorHandlerImpl, the exception is reported there and false is returned; with a null
        /// handler or any other handler type the exception is rethrown to the caller.
        /// </summary>
        private bool validate(string user, string pwd, com.elrevia.tormelin.gui.model.ErrorHandler handler) {
            bool valid = false;
            try {
                valid = m_searcher.validateCredentials(user, pwd);
            } catch (System.Exception e) {
                if (handler != null && handler is com.elrevia.tormelin.gui.ErrorHandlerImpl) {
                    ((com.elrevia.tormelin.gui.ErrorHandlerImpl)handler).handleError((string)null, (string)null, e, (object)null, (com.elrevia.tormelin.gui.model.ErrorHandlerOption[])null, 0, 0, 1);
                } else {
                    throw;
                }
                valid = false;
            }
            return valid;
        }
        /// <summary>
        /// Null unless the toolbar is running; otherwise asks it for the user name stored under
        /// Search for this server at DEFAULT_PORT.
        /// </summary>
        private string getDefaultUsername(string serverName) {
            if (com.elrevia.tormelin.gui.model.SBToolbarIF.sbToolbarIsRunning()) return com.elrevia.tormelin.gui.model.SBToolbarIF.fetchUserName("Search", serverName, DEFAULT_PORT);
            return null;
        }
        /// <summary>
        /// Same lookup as getDefaultUsername, for the password.
        /// </summary>
        private string getDefaultPassword(string serverName) {
            if (com.elrevia.tormelin.gui.model.SBToolbarIF.sbToolbarIsRunning()) return com.elrevia.tormelin.gui.model.SBToolbarIF.fetchPassword("Search", serverName, DEFAULT_PORT);
            return null;
        }
        /// <summary>
        /// Does nothing unless the toolbar is installed. It starts the toolbar when it is not
        /// running and stores the credentials only if the toolbar is running afterwards.
        /// </summary>
        private void setToolbarCredentials(string serverName, string username, string password) {
            if (com.elrevia.tormelin.gui.model.SBToolbarIF.sbToolbarIsInstalled()) {
                bool sbRunning = com.elrevia.tormelin.gui.model.SBToolbarIF.sbToolbarIsRunning();
                if (!sbRunning) {
                    sbRunning = com.elrevia.tormelin.gui.model.SBToolbarIF.startSBToolbar();
                }
                if (sbRunning) {
                    com.elrevia.tormelin.gui.model.SBToolbarIF.setToolbarCredentials("Search", serverName, DEFAULT_PORT, username, password);
                }
            }
        }
    }
}
