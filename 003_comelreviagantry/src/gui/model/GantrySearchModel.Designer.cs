namespace com.elrevia.gantry.gui.model {
    public partial class GantrySearchModel {
        /// <summary>
        /// Logs on to the search server: first with the user name and password held, then with the
        /// toolbar's, then by asking through auth until a logon succeeds or the user cancels. After
        /// a logon the searches saved for this server are read back.
        /// </summary>
        public virtual bool validateCredentials(Authenticator auth, com.elrevia.tormelin.gui.model.ErrorHandler handler) {
            string serverName = getBaseURL();
            if (serverName == null) {
                if (handler != null) {
                    handler.handleMessage(Res.getString(ResIDs.GANTRY_SEARCH_MODEL_LOG_ON_TITLE), Res.getString(ResIDs.GANTRY_SEARCH_MODEL_NO_SERVER_ERROR_MSG), null, 0, 0, 0);
                }
                return false;
            }
            bool valid = false;
            if (m_username != null && m_pwd != null) {
                valid = validate(m_username, m_pwd, handler);
            }
            if (!valid) {
                string user = getDefaultUsername(serverName);
                string pwd = getDefaultPassword(serverName);
                if (user != null && pwd != null && validate(user, pwd, handler)) {
                    m_username = user;
                    m_pwd = pwd;
                    valid = true;
                }
            }
            while (!valid) {
                Authentication authentication = auth.getAuthentication(Res.getString(ResIDs.GANTRY_SEARCH_MODEL_LOG_ON_TITLE), m_username, m_setCredentials);
                if (authentication == null) {
                    break;
                }
                valid = validate(authentication.getUsername(), authentication.getPassword(), handler);
                if (valid) {
                    m_username = authentication.getUsername();
                    m_pwd = authentication.getPassword();
                    m_setCredentials = authentication.isSetCredentialsOn();
                    if (m_setCredentials) {
                        setToolbarCredentials(serverName, m_username, m_pwd);
                    }
                }
            }
            if (valid) {
                try {
                    loadFrom(getDefaultFile());
                } catch (java.lang.Exception) {
                    // An unreadable history is dropped; searching works without it.
                }
            }
            return valid;
        }
        /// <summary>
        /// Reads searches written by save, newest first, at most ten. Containers and types come
        /// back only when the server lists the same IDs now, and a page size not offered keeps the
        /// default.
        /// </summary>
        public virtual void load(java.io.InputStream stream) {
            com.tormelin.xml.XMLDocument doc;
            try {
                doc = com.tormelin.xml.XMLDocument.build(stream, true);
            } finally {
                stream.close();
            }
            com.tormelin.xml.XMLElement root = doc.getRootElement();
            if (root == null || !com.ms.vjsharp.lang.StringImpl.equals(root.getName(), "recentsearches")) {
                throw new java.io.IOException(Res.formatKey(ResIDs.GANTRY_SEARCH_MODEL_TAG_NOT_DEFINED_ERROR_MSG, new object[] { "<recentsearches>" }));
            }
            string version = root.getAttributeValue("version");
            if (version == null) {
                throw new java.io.IOException(Res.formatKey(ResIDs.GANTRY_SEARCH_MODEL_ATTRIBUTE_NOT_DEFINED_ERROR_MSG, new object[] { "version", "<recentsearches>" }));
            }
            if (!com.ms.vjsharp.lang.StringImpl.equals(version, "1.0")) {
                throw new java.io.IOException(Res.formatKey(ResIDs.GANTRY_SEARCH_MODEL_VERSION_NOT_SUPPORTED_ERROR_MSG, new object[] { version }));
            }
            java.util.Vector contexts = new java.util.Vector();
            com.tormelin.xml.XMLElement[] searches = root.getChildren();
            for (int i = 0; i < searches.Length && contexts.size() < 10; i++) {
                if (!com.ms.vjsharp.lang.StringImpl.equals(searches[i].getName(), "recentsearch")) {
                    continue;
                }
                GantrySearchContext context = new GantrySearchContext();
                context.setSearchString(searches[i].getAttributeValue("query"));
                context.setTipRevisionsOnly(com.ms.vjsharp.lang.StringImpl.equals(searches[i].getAttributeValue("tiprevisionsonly"), "true"));
                try {
                    int pageSize = java.lang.Integer.parseInt(searches[i].getAttributeValue("pagesize"));
                    if (validPageSize(pageSize)) {
                        context.setPageSize(pageSize);
                    }
                } catch (java.lang.NumberFormatException) {
                }
                com.tormelin.xml.XMLElement[] children = searches[i].getChildren();
                com.tormelin.xml.XMLElement containers = getTagInList("containers", children);
                if (containers != null) {
                    foreach (com.tormelin.xml.XMLElement container in containers.getChildren()) {
                        context.addContainer(containerForID(container.getAttributeValue("id")));
                    }
                }
                com.tormelin.xml.XMLElement types = getTagInList("types", children);
                if (types != null) {
                    foreach (com.tormelin.xml.XMLElement type in types.getChildren()) {
                        context.addType(typeForID(type.getAttributeValue("id")));
                    }
                }
                contexts.addElement(context);
            }
            m_searchContexts = contexts;
        }
    }
}
