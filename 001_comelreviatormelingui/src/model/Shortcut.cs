using System;
using com.ms.vjsharp.cor;

namespace com.elrevia.tormelin.gui.model
{

    using ObjectIterator = com.elrevia.tormelin.gui.util.ObjectIterator;
    using ObjectList = com.elrevia.tormelin.gui.util.ObjectList;
    using StringBuffer = System.Text.StringBuilder;
    using Folder = com.tormelin.Folder;
    using Filter = com.tormelin.Filter;
    using Server = com.tormelin.Server;
    using ServerInfo = com.tormelin.ServerInfo;
    using ServerInfoCollection = com.tormelin.ServerInfoCollection;
    using Type = com.tormelin.Type;
    using View = com.tormelin.View;
    using ViewMember = com.tormelin.ViewMember;
    using Session = com.tormelin.viewcomparemerge.Session;
    using TormeLinCollection = com.tormelin.TormeLinCollection;
    using Throwable = java.lang.Throwable;
    using IOException = java.io.IOException;

	/// <summary> A Shortcut describes a location to open in the client.
	/// 
	/// 
	/// <P>06/15/2005 - Created.</P>
	/// 
	/// </summary>
	/// <seealso cref="com.elrevia.tormelin.gui.model.action.OpenShortcutAction">
	/// </seealso>
	[JavaInterfaces("1;com/elrevia/tormelin/gui/model/ShortcutContainer;")]
	public partial class Shortcut : ShortcutContainer
	{
		/// <summary>
		/// Used to fill unused message format slots so they do not print as null.
		/// </summary>
		private static System.String EMPTY_STRING = "";

		/// <summary>
		/// Indicates that this shortcut was a file created for a full vcm session.
		/// </summary>
		/// <seealso cref="isVCM">
		/// </seealso>
		public const System.String VCM_FULL_SESSION_SUFFIX = ".vcmx";

		/// <summary>
		/// Indicates that this shortcut was a file created for a local vcm session.
		/// </summary>
		/// <seealso cref="isVCM">
		/// </seealso>
		public const System.String VCM_LOCAL_SESSION_SUFFIX = ".vcms";

		/// <summary>The tormelin view. </summary>
		private View m_view;

		/// <summary>The type. </summary>
		private Type m_type;

		/// <summary>A flag to indicate if we should recurse into subfolders for item selection. </summary>
		private bool m_fullScope;

		/// <summary>The view type - list or tree. </summary>
		private int m_viewType;

		/// <summary>The folder to open. </summary>
		private Folder m_folder;

		/// <summary>The filter to apply. </summary>
		private Filter m_filter;

		/// <summary>The items to select. </summary>
		private IViewMembers m_items;

		/// <summary>The id of the viewer to open. </summary>
		private System.String m_selectedViewer;

		/// <summary>A filter to apply to the common pattern viewer. </summary>
		private Filter m_cpFilter;

		private Shortcut()
		{
		}

		/// <summary> Create a shortcut to a CPV.</summary>
		private Shortcut(View view, Type type, bool fullScope, int viewType, Folder folder, Filter filter, IViewMembers items, Filter cpFilter, System.String cpViewer)
		{
			this.m_view = view;
			this.m_type = type;
			this.m_fullScope = fullScope;
			this.m_viewType = viewType;
			this.m_folder = folder;
			this.m_filter = filter;
			this.m_items = items;
			this.m_cpFilter = cpFilter;
			this.m_selectedViewer = cpViewer;
		}
		
		/// <summary>
		/// Indicates whether or not the specified File is a vcm shortcut.
		/// Only checks for suffix - does not actually attempt to determine if the file can be successfully opened as a vcm session.
		/// </summary>
		/// <param name="loc">The suspected vcm shortcut.<tt>null</tt> is supported.
		/// </param>
		/// <returns><tt>true</tt> if the File has the correct suffix and is assumed to be a valid vcm shortcut.
		/// <tt>false</tt> otherwise.<tt>null</tt> arg returns <tt>false</tt>.
		/// </returns>
		public static bool isVCM(java.io.File loc)
        {
            if (loc == null)
                return false;
            System.String filename = loc.getName();
            int dotIdx = filename.LastIndexOf((System.Char) '.');
            if (dotIdx >= 0)
            {
                // The suffix is lower-cased first, so ".VCMX" and ".vcmx" both count. A name with
                // no dot is never a session file.
                System.String suffix = filename.Substring(dotIdx).ToLower();

                return VCM_LOCAL_SESSION_SUFFIX.Equals(suffix) || VCM_FULL_SESSION_SUFFIX.Equals(suffix);
            }

            return false;
        }
		
		/// <summary>Open a shortcut from a file.
		/// 
		/// </summary>
		/// <param name="stream">The file to read.  Must not be null
		/// </param>
		/// <param name="context">A ShortcutContext object which is used to help resolve shortcuts.
		/// </param>
		/// <returns> A Shortcut much like method description above.
		/// 
		/// </returns>
		[JavaThrownExceptions("2;java/io/IOException;com/tormelin/xml/XMLException;")]
		public static Shortcut openShortcut(java.io.File loc, ShortcutContext context)
        {
			// The file must exist as a regular file, otherwise an IOException naming its path is
			// thrown. A null file is not handled here.
			if (!loc.isFile() || !loc.exists() || loc.isDirectory())
				throw new IOException(Res.formatKey(ResIDs.SHORTCUT_PARSE_BAD_FILE_ERROR_MSG, new System.Object[]{loc.getPath()}));
			
			// Session files are picked out by their suffix alone and bypass the XML parser. The
			// suffix check ignores case.
			if (isVCM(loc))
				return openVCMShortcut(loc, context);
			
			java.io.FileInputStream stream = new java.io.FileInputStream(loc);
			return openShortcut((java.io.InputStream) stream, context);
		}
		
		/// <summary> Open a shortcut from a .vcms file.
		/// 
		/// </summary>
		/// <seealso cref="com.tormelin.viewcomparemerge.Session#saveTo(java.io.File)">
		/// </seealso>
		/// <seealso cref="com.tormelin.viewcomparemerge.Session#saveTo(java.io.File, boolean)">
		/// </seealso>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private static Shortcut openVCMShortcut(java.io.File loc, ShortcutContext context)
		{
			Session session;
			Server srv;

			try
            {
				// The lock is asserted only when the shortcut is not opened from the workspace.
				bool assertLock = System.Convert.ToBoolean(!context.isWorkspaceShortcut());
				session = Session.restoreFrom(loc, assertLock);
			}
			catch (System.Exception t)
			{
				// Any failure while restoring the session is converted to a Throwable and rethrown
				// as a NestedException naming the file. Callers therefore see one error type for
				// all restore failures.
				Throwable thrown = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(t);

				throw new NestedException(Res.formatKey(ResIDs.SHORTCUT_PARSE_VCM_BAD_FILE_ERROR_MSG, new System.Object[] { loc.getPath() }), thrown);
			}
			
			var si = session.getServerInfo();
			// The saved server info is swapped for a matching entry from the default server list
			// when one exists, so the saved server settings are reused. Otherwise a new entry is
			// built from host, port and connection type.
			si = getServerInfo(si.getHost(), si.getPort(), si.getConnectionType());
			srv = context.getServer(si);
			// A null return means the server could not be resolved, and no session connection is
			// attempted.
			if (srv == null)
				return null;

			com.elrevia.tormelin.gui.model.action.VCMSessionData sessionData = com.elrevia.tormelin.gui.model.action.VCMSessionData.getData(session);
			
			session.connect(srv);
			
			// This check is case-sensitive, unlike isVCM, so a name ending ".VCMS" opens but is
			// not marked as a local session.
			if (loc.getName().EndsWith(VCM_LOCAL_SESSION_SUFFIX)) {
				// A vcm session stored with a .vcms suffix is a local session.
				// There is a much more rigorous check in the VCM when actually loading the session
				// but if the file is named with .vcms it can always be loaded into the workspace where it resides.
				sessionData.m_filename = loc.getAbsolutePath();
			}
			
			// A session shortcut carries only the merge preview as its view; every other field
			// stays empty.
			return new com.elrevia.tormelin.gui.model.Shortcut(session.getMergePreview(), null, false, 0, null, null, null, null, null);	// NOI18N
		}
		
		/// <summary>Open a shortcut from a string.
		/// 
		/// </summary>
		/// <param name="stream">The string to parse.
		/// </param>
		/// <param name="context">A ShortcutContext object which is used to help resolve shortcuts.
		/// </param>
		/// <returns> A Shortcut much like method description above.
		/// 
		/// </returns>
		[JavaThrownExceptions("2;com/tormelin/xml/XMLException;java/io/IOException;")]
		public static Shortcut openShortcut(System.String shortcutString, ShortcutContext context)
		{
			if (shortcutString == null)
				return null;
			// The string is encoded as UTF-8 to match the encoding declared in the XML written by
			// createShortcut.
			java.io.InputStream stream = new java.io.ByteArrayInputStream(com.ms.vjsharp.lang.StringImpl.getBytes(shortcutString, "UTF-8"));
			return openShortcut(stream, context);
		}

		/// <summary>Open a shortcut from a stream. The shortcut may describe a project or a VCM.
		/// 
		/// </summary>
		/// <param name="stream">The IO stream to parse.
		/// </param>
		/// <param name="context">A ShortcutContext object which is used to help resolve shortcuts.
		/// </param>
		/// <returns> A Shortcut much like method description above.
		/// 
		/// </returns>
		[JavaThrownExceptions("2;com/tormelin/xml/XMLException;java/io/IOException;")]
		public static Shortcut openShortcut(java.io.InputStream stream, ShortcutContext context)
		{
			com.tormelin.xml.XMLDocument doc = null;
			try
			{
				doc = com.tormelin.xml.XMLDocument.build(stream, true);
			}
			catch (com.tormelin.xml.XMLParseException px)
			{
				// XML that cannot be parsed gives null rather than an exception, so callers must
				// handle a null shortcut. A missing root or version, or a wrong one, throws an
				// IOException instead.
				return null;
			}

			com.tormelin.xml.XMLElement root = doc.getRootElement();
			if (root == null || !root.getName().Equals("tormelinshortcut" /*NOI18N*/))
				throwIOException(ResIDs.SHORTCUT_TAG_MUST_BE_DEFINED_ERROR_MSG, "<tormelinshortcut>" /*NOI18N*/);
			System.String version = getAttributeVal(root, "version" /*NOI18N*/);
			if (version == null)
				throwIOException(ResIDs.SHORTCUT_ATTRIBUTE_NOT_FOUND_ERROR_MSG, "version" /*NOI18N*/, "<tormelinshortcut>" /*NOI18N*/);
			// Only version "1.0" is read, and it is the only version createShortcut writes.
			if (!version.Equals("1.0" /*NOI18N*/))
				throwIOException(ResIDs.SHORTCUT_VERSION_NOT_SUPPORTED_ERROR_MSG, version);
			//Determine if it's a project shortcut or a view compare shortcut.
			com.tormelin.xml.XMLElement projectRoot = getTagInList("projectshortcut" /*NOI18N*/, root.getChildren());
			Shortcut sc = null;
			if (projectRoot != null)
				sc = parseAndOpenProjectShortcut(projectRoot, context);
			else
			{
				com.tormelin.xml.XMLElement vcRoot = getTagInList("viewcompareshortcut" /*NOI18N*/, root.getChildren());
				if (vcRoot != null)
				{
					//The VC (Mark II) is not in C#
					throw new IOException(Res.getString(ResIDs.SHORTCUT_VIEWCOMPARE_SHORTCUT_NOT_SUPPORTED_ERROR_MSG));
				}
				throwIOException(ResIDs.SHORTCUT_TAGS_MUST_BE_DEFINED_ERROR_MSG, ("projectshortcut" /*NOI18N*/), "<viewcompareshortcut>" /*NOI18N*/);
			}
			return sc;
		}
		
		/// <summary> Handle the parsing and creation of a ProjectShortcut.</summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private static Shortcut parseAndOpenProjectShortcut(com.tormelin.xml.XMLElement projectRoot, ShortcutContext context)
		{
			com.tormelin.xml.XMLElement[] children = projectRoot.getChildren();
			com.tormelin.xml.XMLElement serverNode = getTagInList("server" /*NOI18N*/, children);
			com.tormelin.xml.XMLElement projectNode = getTagInList("project" /*NOI18N*/, children);
			com.tormelin.xml.XMLElement viewNode = getTagInList("view" /*NOI18N*/, children);
			// The checks in this method fail with an IOException before any connection is made.
			// Only well-formed XML therefore reaches resolveProjectShortcut, which looks up the
			// same nodes again without checking them.
			if (serverNode == null || projectNode == null || viewNode == null)
				throwIOException(ResIDs.SHORTCUT_PROJECT_SUBNODES_DEFINED_ERROR_MSG, ("<server>" /*NOI18N*/), ("<project>" /*NOI18N*/), ("<view>" /*NOI18N*/));
			checkHasAttribute(serverNode, "host" /*NOI18N*/, "server" /*NOI18N*/);
			int protocol = checkIntAttribute(serverNode, "protocol" /*NOI18N*/, "server" /*NOI18N*/);
			// Only protocol value 6 is accepted. It matches the connection type that getServerInfo
			// always sets on a newly created ServerInfo.
			if (protocol != 6)
				throwIOException(ResIDs.SHORTCUT_BAD_PROTOCOL_VALUE_ERROR_MSG, (System.Convert.ToString(protocol)));
			checkIntAttribute(serverNode, "endpoint" /*NOI18N*/, "server" /*NOI18N*/);
			checkHasID("project" /*NOI18N*/, projectNode);
			checkHasID("view" /*NOI18N*/, viewNode);
			// The selectedviewer, selectedfolder and selectedfilter nodes are optional, but when
			// one is present it must carry an id attribute.
			checkHasID("selectedviewer" /*NOI18N*/, children);
			com.tormelin.xml.XMLElement componentNode = getTagInList("component" /*NOI18N*/, children);
			if (componentNode != null)
			{
				checkHasAttribute(componentNode, "guid" /*NOI18N*/, "component" /*NOI18N*/);
				com.tormelin.xml.XMLElement[] sChildren = componentNode.getChildren();
				checkHasID("selectedfolder" /*NOI18N*/, sChildren);
				checkHasID("selectedfilter" /*NOI18N*/, sChildren);
				checkItemsHaveID("selecteditems" /*NOI18N*/, sChildren);
			}
			return resolveProjectShortcut(projectRoot, context);
		}
		
		/// <summary> Check the node for the value of attribute.</summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private static System.String checkHasAttribute(com.tormelin.xml.XMLElement node, System.String attr, System.String sID)
		{
			System.String v = getAttributeVal(node, attr);
			if (v == null)
				throwIOException(ResIDs.SHORTCUT_ATTRIBUTE_NOT_FOUND_ERROR_MSG, attr, "<" + sID + ">");
			return v;
		}
		
		/// <summary> Check the node for an integer value of attribute. A value that is not a
		/// number is reported as a bad port for the endpoint and as a bad protocol otherwise.</summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private static int checkIntAttribute(com.tormelin.xml.XMLElement node, System.String attr, System.String sID)
		{
			System.String v = checkHasAttribute(node, attr, sID);
			try
			{
				return System.Int32.Parse(v);
			}
			catch (System.FormatException)
			{
				throwIOException(attr.Equals("endpoint" /*NOI18N*/) ? ResIDs.SHORTCUT_BAD_PORT_VALUE_ERROR_MSG : ResIDs.SHORTCUT_BAD_PROTOCOL_VALUE_ERROR_MSG, v);
				return - 1;
			}
		}
		
		/// <summary> Check the node for a value of attribute id.</summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private static void  checkHasID(System.String sID, com.tormelin.xml.XMLElement node)
		{
			checkHasAttribute(node, "id" /*NOI18N*/, sID);
		}
		
		/// <summary>
		/// Check the list for the node named sID and it it has an id attribute.
		/// If no node is found with the name sID, no error is thrown.
		/// </summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private static void  checkHasID(System.String sID, com.tormelin.xml.XMLElement[] nodes)
		{
			com.tormelin.xml.XMLElement n = getTagInList(sID, nodes);
			if (n != null)
				checkHasID(sID, n);
		}
		
		/// <summary> Validate that all the members of a node (list or tree) have an ID.</summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private static void  checkItemsHaveID(System.String sID, com.tormelin.xml.XMLElement[] nodes)
		{
			com.tormelin.xml.XMLElement node = getTagInList(sID, nodes);
			if (node != null)
			{
				com.tormelin.xml.XMLElement[] children = node.getChildren();
				for (int i = 0; i < children.Length; i++)
				{
					com.tormelin.xml.XMLElement child = children[i];
					if (child.getName().Equals("item" /*NOI18N*/))
						checkHasID("item" /*NOI18N*/, child);
				}
			}
		}
		
		/// <summary> Actually resolve a project shortcut into a Shortcut. This includes establishing a
		/// connection.
		/// </summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private static Shortcut resolveProjectShortcut(com.tormelin.xml.XMLElement projectRoot, ShortcutContext context)
		{
			Shortcut sc = null;
			com.tormelin.xml.XMLElement[] children = projectRoot.getChildren();
			com.tormelin.xml.XMLElement serverNode = getTagInList("server" /*NOI18N*/, children);
			com.tormelin.xml.XMLElement projectNode = getTagInList("project" /*NOI18N*/, children);
			com.tormelin.xml.XMLElement viewNode = getTagInList("view" /*NOI18N*/, children);
			com.tormelin.xml.XMLElement compNode = getTagInList("component" /*NOI18N*/, children);
			com.tormelin.ServerInfo srvInfo = getServerInfo(serverNode);
			Server server = null;
			MultipleOpenMgr omgr = context.getMultipleOpenMgr();
			if (srvInfo != null)
			{
				//Check for invalid server
				if (omgr != null && omgr.isInvalidServer(srvInfo))
				{
					return null;
				}
				
				server = context.getServer(srvInfo);
				//create invalid server entry
				if (server == null)
				{
					if (omgr != null)
						omgr.makeInvalidServer(srvInfo);
				}
			}
			
			if (server != null)
			{
				com.tormelin.Project project = findProject(server, projectNode, omgr);
				if (project == null)
				{
					return null;
				}
				
				com.tormelin.View view = findView(project, viewNode, omgr);
				if (view == null)
				{
					return null;
				}
				
				System.String viewer = getAttributeVal(getTagInList("selectedviewer" /*NOI18N*/, children), "id" /*NOI18N*/);
				Filter cpFilter = null;
				//Note - things could go wrong here.  If the type is not Tree, we still may have Tree specific info.
				com.tormelin.Type type = null;
				bool fullScope = false;
				int viewType = 0;
				Folder folder = null;
				Filter filter = null;
				IViewMembers items = null;
				// Without a component node, the shortcut still opens the view, and type, folder,
				// filter and items all stay null. The list view type (0) is used in that case.
				if (compNode != null)
				{
					type = findType(server, compNode);
					if (type != null)
					{
						fullScope = getFullScope(compNode);
						viewType = getListView(compNode);
						com.tormelin.xml.XMLElement[] sChildren = compNode.getChildren();
						folder = findFolder(view, getTagInList("selectedfolder" /*NOI18N*/, sChildren));
						// When the folder is not found, the folder tree is refreshed and the
						// lookup is tried a second time. This allows for a folder that was added
						// since the view's folders were loaded.
						if ((view != null) && (folder == null))
						{
							view.refreshFolders();
							folder = findFolder(view, getTagInList("selectedfolder" /*NOI18N*/, sChildren));
						}
						filter = findFilter(type, getTagInList("selectedfilter" /*NOI18N*/, sChildren));
						ObjectList ids = getItemIDs(getTagInList("selecteditems" /*NOI18N*/, sChildren));
						if (SDKTypeUtils.isChangePackage(type))
						{
							items = findViewMembers(view, type, ids);
							// A count mismatch means some IDs were not found in the change package
							// cache. The cache is refreshed once and the lookup repeated, and
							// whatever is found on the second pass is kept even if still short.
							if (ids != null && items.size() != ids.size())
							{
								//repopulate and try again
								view.getChangePackages().getCache().refresh();
								items = findViewMembers(view, type, ids);
							}
						}
						else
						{
							items = findItems(folder, ids, type, fullScope);
							// The null checks matter because findItems returns null when nothing
							// matched, and ids is null when there is no selecteditems node. The
							// folder is refreshed once, with depth -1 for full scope and 0
							// otherwise, and the items are searched again.
							if (items != null && ids != null && items.size() != ids.size())
							{
								//repopulate and try again
								folder.refreshItems((com.tormelin.Item.Type) type, new com.tormelin.PropertyCollection(type.getProperties().find("CreatedUserID"))
                                                    , fullScope ? -1 : 0);
								items = findItems(folder, ids, type, fullScope);
							}
						}
						//reconstitute a cp filter
						cpFilter = findFilter(type, getTagInList("selectedcpfilter" /*NOI18N*/, sChildren));
					}
				}
				sc = new com.elrevia.tormelin.gui.model.Shortcut(view, type, fullScope, viewType, folder, filter, items, cpFilter, viewer);
			}
			return sc;
		}
		
		/// <summary> Given a host, port and protocol type (currently always TCPIP) return
		/// a ServerInfo object reflecting that information.  First try to find
		/// a ServerInfo in the default ServerInfoCollection.  If none is found,
		/// create a new ServerInfo.
		/// </summary>
		/// <param name="address">the tcp-ip address of the server
		/// </param>
		/// <param name="port">port on which to connect
		/// </param>
		/// <param name="protocol">connection protocol
		/// </param>
		public static ServerInfo getServerInfo(System.String address, int port, int protocol)
		{
			ServerInfo[] servers = getServerInfoList();
			if (servers != null)
			{
				for (int i = 0; i < servers.Length; i++)
				{
					ServerInfo s = servers[i];
					if (s.getHost().Equals(address) && s.getPort() == port && s.getConnectionType() == protocol)
					{
						return servers[i];
					}
				}
			}
			//create it.
			ServerInfo srvInfo = new ServerInfo();
			try
			{
				// The description is the host followed directly by the port, with no separator.
				// For example, "srv" with port 49201 gives "srv49201".
				srvInfo.setDescription(address + System.Convert.ToString(port));
			}
			catch (com.tormelin.exceptions.DuplicateServerListEntryException dsle)
			{
			}
			srvInfo.setConnectionType(6);
			srvInfo.setHost(address);
			srvInfo.setPort(port);
			srvInfo.setCompression(false);
			srvInfo.setEncryption(com.tormelin.Server.EncryptionAlgorithm.NULL);
			return srvInfo;
		}
		
		/// <summary> The ServerInfo for the host, endpoint and protocol of a server node.</summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private static ServerInfo getServerInfo(com.tormelin.xml.XMLElement serverNode)
		{
			System.String host = checkHasAttribute(serverNode, "host" /*NOI18N*/, "server" /*NOI18N*/);
			int port = checkIntAttribute(serverNode, "endpoint" /*NOI18N*/, "server" /*NOI18N*/);
			int protocol = checkIntAttribute(serverNode, "protocol" /*NOI18N*/, "server" /*NOI18N*/);
			return getServerInfo(host, port, protocol);
		}
		
		/// <summary> Find the project of a project node on the server. A project that is not
		/// found is remembered as invalid and reported once; later lookups of it give null.</summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private static com.tormelin.Project findProject(Server server, com.tormelin.xml.XMLElement projectNode, MultipleOpenMgr omgr)
		{
			int id = checkIntAttribute(projectNode, "id" /*NOI18N*/, "project" /*NOI18N*/);
			if (omgr != null && omgr.isInvalidProject(server, id))
				return null;
			com.tormelin.Project[] projects = SDKTypedResourceUtils.getRefreshedProjects(server);
			for (int i = 0; i < projects.Length; i++)
			{
				if (projects[i].getID() == id)
					return projects[i];
			}
			if (omgr != null)
				omgr.makeInvalidProject(server, id);
			throwIOException(ResIDs.SHORTCUT_PROJECT_NOT_FOUND_ERROR_MSG, getAttributeVal(projectNode, "name" /*NOI18N*/));
			return null;
		}
		
		/// <summary> Find the view of a view node in the project, opened with the label,
		/// promotion state or time configuration the node names. A view that is not found is
		/// remembered as invalid and reported once; later lookups of it give null.</summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private static com.tormelin.View findView(com.tormelin.Project project, com.tormelin.xml.XMLElement viewNode, MultipleOpenMgr omgr)
		{
			int id = checkIntAttribute(viewNode, "id" /*NOI18N*/, "view" /*NOI18N*/);
			if (omgr != null && omgr.isInvalidView(project, id))
				return null;
			com.tormelin.View[] views = SDKTypedResourceUtils.getRefreshedViews(project);
			View view = null;
			for (int i = 0; i < views.Length && view == null; i++)
			{
				if (views[i].getID() == id)
					view = views[i];
			}
			if (view == null)
			{
				if (omgr != null)
					omgr.makeInvalidView(project, id);
				throwIOException(ResIDs.SHORTCUT_VIEW_NOT_FOUND_ERROR_MSG, getAttributeVal(viewNode, "name" /*NOI18N*/));
			}
			System.String label = getAttributeVal(viewNode, "configlabel" /*NOI18N*/);
			System.String promotion = getAttributeVal(viewNode, "configpromotion" /*NOI18N*/);
			System.String time = getAttributeVal(viewNode, "configtime" /*NOI18N*/);
			if (label != null)
			{
				com.tormelin.Label lbl = view.findLabel(checkIntAttribute(viewNode, "configlabel" /*NOI18N*/, "view" /*NOI18N*/));
				if (lbl == null)
					throwIOException(ResIDs.SHORTCUT_INVALID_VIEW_CONFIGURATION_LABEL_ID_ERROR_MSG, label);
				view = new View(view, com.tormelin.ViewConfiguration.createFrom(lbl));
			}
			else if (promotion != null)
			{
				com.tormelin.PromotionState state = view.getPromotionModel().findPromotionState(checkIntAttribute(viewNode, "configpromotion" /*NOI18N*/, "view" /*NOI18N*/));
				if (state == null)
					throwIOException(ResIDs.SHORTCUT_INVALID_VIEW_CONFIGURATION_PROMOTION_STATE_ID_ERROR_MSG, promotion);
				view = new View(view, com.tormelin.ViewConfiguration.createFrom(state));
			}
			else if (time != null)
			{
				long msec = 0;
				try
				{
					msec = com.tormelin.util.ISO8601.parse(time);
				}
				catch (System.Exception)
				{
					throwIOException(ResIDs.SHORTCUT_INVALID_VIEW_CONFIGURATION_TIME_ERROR_MSG, time);
				}
				view = new View(view, com.tormelin.ViewConfiguration.createFrom(new com.tormelin.util.DateTime(msec)));
			}
			return view;
		}
		
		/// <summary> Find the folder of a folder node in the view, or null when there is no node
		/// or no such folder.</summary>
		private static Folder findFolder(View view, com.tormelin.xml.XMLElement folderNode)
		{
			System.String id = getAttributeVal(folderNode, "id" /*NOI18N*/);
			if (view == null || id == null)
				return null;
			return FolderModel.findFolder(view.getRootFolder(), System.Int32.Parse(id));
		}
		
		/// <summary> Find the filter of a filter node among the type's filters, or null when
		/// there is no node or no such filter.</summary>
		private static Filter findFilter(com.tormelin.Type type, com.tormelin.xml.XMLElement filterNode)
		{
			System.String id = getAttributeVal(filterNode, "id" /*NOI18N*/);
			if (id == null)
				return null;
			Filter[] filters = type.getFilters();
			for (int i = 0; i < filters.Length; i++)
			{
				if (System.Convert.ToString(filters[i].getID()).Equals(id))
					return filters[i];
			}
			return null;
		}
		
		/// <summary> The IDs of the item nodes in a list node, or null when there is no list.</summary>
		private static ObjectList getItemIDs(com.tormelin.xml.XMLElement itemsNode)
		{
			if (itemsNode == null)
				return null;
			ObjectList ids = new ObjectList();
			com.tormelin.xml.XMLElement[] children = itemsNode.getChildren();
			for (int i = 0; i < children.Length; i++)
			{
				if (children[i].getName().Equals("item" /*NOI18N*/))
					ids.add(new java.lang.Integer(System.Int32.Parse(getAttributeVal(children[i], "id" /*NOI18N*/))));
			}
			return ids;
		}
		
		/// <summary> Find a type in a server given an XMLElement.</summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private static com.tormelin.Type findType(com.tormelin.Server s, com.tormelin.xml.XMLElement typeNode)
		{
			System.String guid = getAttributeVal(typeNode, "guid" /*NOI18N*/);
			System.String name = getAttributeVal(typeNode, "name" /*NOI18N*/);
			com.tormelin.TypeCollection types = s.getTypes();
			com.tormelin.Type type = null;
			// The collection is indexed directly, and the loop stops at the first match.
			for (int i = 0; type == null && i < ((TormeLinCollection) types).size(); i++)
			{
				com.tormelin.Type t = (com.tormelin.Type) ((TormeLinCollection) types).get(i);
				// Only component types whose GUID matches are used. The change package type is
				// tried separately below because it may not be in the list.
				if ((t.isComponentType()) && (guid.Equals(t.getComponentGUID().getCanonicalFormat())))
					type = t;
			}
			//Could be CPs if this is supported on Single Byte Servers
			if (type == null)
			{
				try
				{
					com.tormelin.Type t = s.getTypes().CHANGE_PACKAGE;
					if (guid.Equals(t.getComponentGUID().getCanonicalFormat()))
					{
						type = t;
					}
				}
				catch (System.Exception)
				{
					//CP Types may not be supported.
				}
			}
			//if we can't find a type, we can't proceed.
			if (type == null)
				throwIOException(ResIDs.SHORTCUT_CANNOT_FIND_TYPE_ERROR_MSG, name, guid);
			return type;
		}
		
		/// <summary> Determine if the fullscope attribute is set for the component.</summary>
		private static bool getFullScope(com.tormelin.xml.XMLElement typeNode)
		{
			System.String str = getAttributeVal(typeNode, "fullscope" /*NOI18N*/);
			if (str != null)
			{
				// Only "yes" in any case turns full scope on; any other value, or no attribute,
				// means off.
				return str.ToLower().Equals("yes");
			}
			return false;
		}
		
		/// <summary> Get the view type - list or tree.
		/// Default is list when resolving shortcuts.
		/// </summary>
		private static int getListView(com.tormelin.xml.XMLElement typeNode)
		{
			System.String str = getAttributeVal(typeNode, "viewtype" /*NOI18N*/);
			if (str != null)
			{
				if (str.ToLower().Equals("list"))
					return 0;
				if (str.ToLower().Equals("tree"))
					return 1;
			}
			return 0;
		}

		private static IViewMembers findItems(Folder folder, ObjectList ids, com.tormelin.Type type, bool fullscope)
		{
			ViewMemberList items = new ViewMemberList();
			if (folder != null && ids != null && ids.size() > 0)
			{
				// For full scope, items in all subfolders are loaded in one call before searching,
				// but only when the CreatedUserID property exists.
				if (fullscope && type.getProperties().find("CreatedUserID") != null)
					folder.populate((com.tormelin.Item.Type) type, new com.tormelin.PropertyCollection(type.getProperties().find("CreatedUserID")), -1);
				getItems(folder, type, items, ids, fullscope);
				// Null rather than an empty list signals that no items matched.
				if (items.size() == 0)
					items = null;
			}
			return (IViewMembers) items;
		}

		/// <summary>Find the ViewMembers of a specified type in the View with the specified IDs. </summary>
		/// <param name="view"> The view in which to search.
		/// </param>
		/// <param name="type"> The type of item for which to search
		/// </param>
		/// <param name="ids"> The IDs of the desired items.
		/// </param>
		/// <returns> A ViewMemberList containing the ViewMembers, or an empty list if none were found.
		/// 
		/// </returns>
		private static IViewMembers findViewMembers(View view, Type type, ObjectList ids)
		{
			ViewMemberList foundItems = new ViewMemberList();
			if (view != null && type != null && ids != null && ids.size() > 0)
			{
				foundItems = new ViewMemberList();
				ObjectIterator iter = ids.iterator();
				while (iter.hasNext())
				{
					com.tormelin.ViewMember add = view.findViewMember((com.tormelin.ViewMember.Type) type, ((java.lang.Integer) iter.next()).intValue());
					foundItems.addValid(add);
				}
			}
			return foundItems;
		}

		/// <summary> Throw a new exception using Res.getString.
		/// 
		/// </summary>
		/// <param name="key">The Res key of the string to load.
		/// </param>
		/// <param name="s1">Text to fill a string format character.
		/// </param>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private static void  throwIOException(System.String key, System.String s1)
		{
			throwIOException(key, s1, null, null);
		}

		/// <summary> Throw a new exception using Res.getString.
		/// 
		/// </summary>
		/// <param name="key">The Res key of the string to load.
		/// </param>
		/// <param name="s1">Text to fill a string format character.
		/// </param>
		/// <param name="s2">Text to fill a string format character.
		/// </param>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private static void  throwIOException(System.String key, System.String s1, System.String s2)
		{
			throwIOException(key, s1, s2, null);
		}
		
		/// <summary> Throw a new exception using Res.getString.
		/// 
		/// </summary>
		/// <param name="key">The Res key of the string to load.
		/// </param>
		/// <param name="s1">Text to fill a string format character.
		/// </param>
		/// <param name="s2">Text to fill a string format character.
		/// </param>
		/// <param name="s3">Text to fill a string format character.
		/// </param>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private static void  throwIOException(System.String key, System.String s1, System.String s2, System.String s3)
		{
			// Null arguments become empty strings, so the message always gets three fill-in
			// values.
			throw new IOException(Res.formatKey(key, new System.Object[] {s1 != null ? s1 : EMPTY_STRING, s2 != null ? s2 : EMPTY_STRING, s3 != null ? s3 : EMPTY_STRING}));
		}

		/// <summary>Add the specified items to the list. </summary>
		/// <param name="folder"> Folder to search.
		/// </param>
		/// <param name="type"> Type of items to add.
		/// </param>
		/// <param name="items"> List to modify.
		/// </param>
		/// <param name="ids"> The IDs of the desired items.
		/// </param>
		/// <param name="recurse"> If true, sub-folders will be searched as well.
		/// </param>
		private static void  getItems(Folder folder, com.tormelin.Type type, ViewMemberList items, ObjectList ids, bool recurse)
		{
			// The IDs are copied into a new list before searching, so the caller's list is never
			// changed.
			object[] iDS = new System.Object[ids.size()];
			ids.toArray(iDS);
			ObjectList realobjs = new ObjectList(ids.size());
			realobjs.addAll(iDS);

			// New folders and folders the user cannot see are not searched, and neither are their
			// subfolders.
			if (folder.isNew() || !folder.getUserVisible())
				return ;
			com.tormelin.Item[] contents = ItemsManager.getFolderItems(folder, type);
			for (int i = 0; i < contents.Length; i++)
			{
				// The search stops early once there are no IDs left to look for.
				if (realobjs.size() <= 0)
				{
					break;
				}
				for (int j = 0; j < realobjs.size(); j++)
				{
					java.lang.Integer id = ((java.lang.Integer) realobjs.get(j));
					if (contents[i].getItemID() == id.intValue())
					{
						items.add(contents[i]);
						break;
					}
				}
			}
			if (recurse && realobjs.size() > 0)
			{
				//get all the subfolders
				com.tormelin.Folder[] kids = folder.getSubFolders();
				for (int i = 0; i < kids.Length; i++)
				{
					// Subfolders receive the copied ID list. Each subfolder copies it again, so
					// the ID lists stay unchanged at every depth.
					getItems(kids[i], type, items, realobjs, recurse);
				}
			}
		}
		
		/// <summary> Get the set of available ServerInfo objects.
		/// 
		/// </summary>
		/// <returns> An array of ServerInfo objects.
		/// 
		/// </returns>
		private static ServerInfo[] getServerInfoList()
		{
			ServerInfoCollection collection = null;
			java.io.File f;
			try
			{
				f = ServerInfoCollection.getDefaultFile();
				collection = new ServerInfoCollection(f);
			}
			catch (System.Exception)
			{
				// A missing or unreadable server list file is treated as no known servers, so
				// getServerInfo falls back to building a new entry.
				return null;
			}
			ServerInfoCollection coll = collection;
			int size = 0;
			// A zero-length typed array is passed only to fix the element type of the array that
			// comes back.
			return (ServerInfo[]) ((TormeLinCollection) coll).toArray(new ServerInfo[size]);
		}
		
		/// <summary> Wrapper to do a null test.</summary>
		private static System.String getAttributeVal(com.tormelin.xml.XMLElement node, System.String attribute)
		{
			return (node == null)?null:node.getAttributeValue(attribute);
		}
		
		/// <summary> Inspect a list of nodes look for the one with the given tag name.  Return null if
		/// none is found.
		/// </summary>
		private static com.tormelin.xml.XMLElement getTagInList(System.String tagname, com.tormelin.xml.XMLElement[] list)
		{
			// A null list is not handled here, and when several elements share the tag name only
			// the first one is returned.
			if (list.Length > 0)
			{
				for (int i = 0; i < list.Length; i++)
				{
					com.tormelin.xml.XMLElement n = list[i];
					if (n.getName().Equals(tagname))
						return n;
				}
			}
			return null;
		}
		
		/// <summary> Create a shortcut that describes the current view.
		/// 
		/// </summary>
		/// <param name="file">The file to write into.  
		/// </param>
		/// <param name="desktop">The desktop the view belongs to.
		/// </param>
		/// <param name="view">The location describing object.  
		/// </param>
		[JavaThrownExceptions("1;java/io/IOException;")]
		public static void  createShortcut(java.io.File file, TormeLinDesktop desktop, com.tormelin.View view)
		{
			System.String name = file.getName();
			if (file.isDirectory())
				throwIOException(ResIDs.SHORTCUT_CREATE_CANNOT_SAVE_ERROR_MSG, name);
			
			if (view is com.tormelin.viewcomparemerge.MergePreview) {
				bool full = file.getName().EndsWith(VCM_FULL_SESSION_SUFFIX);
				
				Session session = ((com.tormelin.viewcomparemerge.MergePreview) view).getSession();
				// The .vcmx suffix selects a full session save, and any other name is saved as a
				// local session. The check is case-sensitive.
				session.saveTo(file, full);
			}
			else {
				java.io.OutputStream stream = new java.io.BufferedOutputStream(new java.io.FileOutputStream(file));
				createShortcut(stream, desktop, view);
				// The stream is closed here even though the XML writer has already closed it in
				// its finally block.
				stream.close();
			}
            return;
		}

		/// <summary> Create a shortcut that describes the current view.
		/// 
		/// </summary>
		/// <param name="stream">The stream to write into.
		/// </param>
		/// <param name="desktop">The desktop the view belongs to.
		/// </param>
		/// <param name="view">The location describing object.
		/// </param>
		[JavaThrownExceptions("1;java/io/IOException;")]
		public static void  createShortcut(java.io.OutputStream stream, TormeLinDesktop desktop, com.tormelin.View view)
		{
			ShortcutContainer container = DialogUtils.getWorkspaceShortcutContainer(desktop, view);
			createShortcut(stream, container);
		}
		
		/// <summary> Create a shortcut from a ShortcutContainer.
		/// 
		/// </summary>
		/// <param name="file">The file to write the contents to.
		/// </param>
		/// <param name="container">The ShortcutContainer
		/// 
		/// </param>
		/// <seealso cref="createShortcut(ShortcutContainer)" />
		[JavaThrownExceptions("1;java/io/IOException;")]
		public static void  createShortcut(java.io.File file, ShortcutContainer container)
		{
			System.String name = file.getName();
			if (file.isDirectory())
				throwIOException(ResIDs.SHORTCUT_CREATE_CANNOT_SAVE_ERROR_MSG, name);
			
			// The file name is checked before the file is opened. This stops the file being
			// created or truncated when the name is invalid.
			com.elrevia.tormelin.gui.model.action.FileUtils.validateFileName(name);
			java.io.FileOutputStream out_Renamed = new java.io.FileOutputStream(file);
			createShortcut((java.io.OutputStream) out_Renamed, container);
		}


		/// <summary>Create a shortcut from a ShortcutContainer.
		/// 
		/// </summary>
		/// <param name="container">The ShortcutContainer
		/// 
		/// </param>
		/// <returns> The shortcut XML.
		/// </returns>
		[JavaThrownExceptions("1;java/io/IOException;")]
		public static System.String createShortcut(ShortcutContainer container)
		{
			StringOutputStream out_Renamed = new StringOutputStream();
			createShortcut((java.io.OutputStream) out_Renamed, container);
			return out_Renamed.getString();
		}

        /// <summary>Create a shortcut from a ShortcutContainer.
        /// 
        /// </summary>
        /// <param name="stream">The stream to write the shortcut XML to.
        /// </param>
        /// <param name="container">The ShortcutContainer
        /// 
        /// </param>
        /// <seealso cref="createShortcut(ShortcutContainer)" />
        [JavaThrownExceptions("1;java/io/IOException;")]
        private static void createShortcut(java.io.OutputStream stream, ShortcutContainer container)
        {
            java.io.BufferedWriter writer = null;
            try
            {
                com.tormelin.View view = container.getView();
                // With no view there is nothing to locate, so nothing at all is written, not even
                // the XML header. A file target is then left empty.
                if (view == null)
                    return;
                // The writer encodes as UTF-8 to match the encoding declared in the XML header
                // written below. Closing it in the finally block also closes the stream passed in,
                // so callers must not write to that stream afterwards.
                writer = new java.io.BufferedWriter(new java.io.OutputStreamWriter(stream, com.elrevia.tormelin.gui.util.EncodingSupport.getUTF8()));
                System.String NEWLINE = "\r\n";
                writer.write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" /*NOI18N*/ + NEWLINE);
                writer.write("<tormelinshortcut version=\"1.0\">" /*NOI18N*/ + NEWLINE);
                //Project shortcut
                writer.write("  <" /*NOI18N*/ + "projectshortcut" /*NOI18N*/ + ">" /*NOI18N*/ + NEWLINE);
                //Server
                writer.write("    <" /*NOI18N*/ + "server");
                writeAtt(writer, "host", view.getServer().getAddress());
                writeAtt(writer, "endpoint", System.Convert.ToString(view.getServer().getPort()));
                writeAtt(writer, "protocol", System.Convert.ToString(view.getServer().getProtocol()));
                writer.write("/" /*NOI18N*/ + ">" /*NOI18N*/ + NEWLINE);
                //Project
                writer.write("    <" /*NOI18N*/ + "project");
                writeAtt(writer, "id", System.Convert.ToString(view.getProject().getID()));
                writeAtt(writer, "name", view.getProject().getName());
                writer.write(("/" /*NOI18N*/) + ">" /*NOI18N*/ + NEWLINE);
                //View
                writer.write("    <" /*NOI18N*/ + "view");
                writeAtt(writer, "id", System.Convert.ToString(view.getID()));
                writeAtt(writer, "name", view.getName());
                writeAtt(writer, "path", view.getFullName());
                com.tormelin.ViewConfiguration viewConfig = view.getConfiguration();
                writeAtt(writer, "configname", viewConfig.ToString());
                if (viewConfig.isTimeBased())
                    writeAtt(writer, "configtime", com.tormelin.util.ISO8601.toGMTString(viewConfig.getTime().toJavaMsec()));
                else if (viewConfig.isLabelBased())
                    writeAtt(writer, "configlabel", System.Convert.ToString(viewConfig.getLabel().getID()));
                else if (viewConfig.isPromotionStateBased())
                    writeAtt(writer, "configpromotion", System.Convert.ToString(viewConfig.getPromotionState().getID()));
                writer.write(("/" /*NOI18N*/) + ">" /*NOI18N*/ + NEWLINE);

                //SelectedViewer
                if (container.getSelectedViewer() != null)
                {
                    writer.write("    <" /*NOI18N*/ + "selectedviewer");
                    writeAtt(writer, "id", container.getSelectedViewer());
                    writer.write(("/" /*NOI18N*/) + ">" /*NOI18N*/ + NEWLINE);
                }
                // CP
                com.tormelin.Type type = container.getType();
                // The component element is written only for types that have a component GUID,
                // because reading it back looks the type up by that GUID. Without it the folder,
                // filter, items and CP filter are not saved either.
                if ((type != null) && (type.getComponentGUID() != null))
                {
                    writer.write("    <" /*NOI18N*/ + "component");
                    writeAtt(writer, "guid", type.getComponentGUID().getCanonicalFormat());
                    writeAtt(writer, "name", type.getDisplayName());
                    //Save this as tree if it is meant to be tree.
                    int viewType = container.getViewType();
                    // List is the only view type stored for types without tree support, so a tree
                    // request on such a type is saved as "list". Any view type value other than 0
                    // or 1 is also saved as "list".
                    if (viewType == 1 && !SDKTypeUtils.isTreeType(type))
                    {
                        viewType = 0;
                    }

                    System.String viewString;
                    if (viewType == 0)
                    {
                        viewString = "list";
                    }
                    else if (viewType == 1)
                    {
                        viewString = "tree";
                    }
                    else
                    {
                        viewString = "list";
                    }
                    writeAtt(writer, "fullscope", container.isFullScope() == false?"no":"yes");
                    writeAtt(writer, "viewtype", viewString);
                    writer.write(">" /*NOI18N*/ + NEWLINE);
                    // Folder
                    com.tormelin.Folder folder = container.getFolder();
                    if (folder != null)
                    {
                        writer.write("    <" /*NOI18N*/ + "selectedfolder");
                        writeAtt(writer, "id", System.Convert.ToString(folder.getItemID()));
                        writeAtt(writer, "name", folder.getName());
                        writeAtt(writer, "path", folder.getFolderHierarchy());
                        writer.write(("/" /*NOI18N*/) + ">" /*NOI18N*/ + NEWLINE);
                    }
                    //Filter
                    writeFilter(writer, container.getFilter(), "selectedfilter" /*NOI18N*/);
                    // Rows
                    writeItems(writer, container.getSelectedItems(), "selecteditems" /*NOI18N*/);
                    //CP Filter
                    writeFilter(writer, container.getCPFilter(), "selectedcpfilter" /*NOI18N*/);
                    //CP Close
                    writer.write("  </" /*NOI18N*/ + "component" /*NOI18N*/ + ">" /*NOI18N*/ + NEWLINE);
                }
                //Project Shortcut Close
                writer.write("  </" /*NOI18N*/ + "projectshortcut" /*NOI18N*/ + ">" /*NOI18N*/ + NEWLINE);
                writer.write(("</" /*NOI18N*/) + "tormelinshortcut" /*NOI18N*/ + ">" /*NOI18N*/);
            }
            finally
            {
                if (writer != null)
                    writer.close();
            }
        }

        /// <summary> Write a filter to the stream.</summary>
        [JavaThrownExceptions("1;java/io/IOException;")]
        private static void writeFilter(java.io.BufferedWriter writer, Filter filter, System.String filterID)
        {
            if (filter != null)
            {
                writer.write("    <");
                writer.write(filterID);
                writeAtt(writer, "id", System.Convert.ToString(filter.getID()));
                writeAtt(writer, "name", filter.getName());
                writer.write("/>\r\n");
            }
        }

        /// <summary> Write the given items to the stream.</summary>
        [JavaThrownExceptions("1;java/io/IOException;")]
        private static void writeItems(java.io.BufferedWriter @out, IViewMembers items, System.String sID)
        {
            System.String NEWLINE = "\r\n";
            // Items with negative IDs are skipped, and when every item is negative no
            // selecteditems element is written at all. This avoids an empty element that would
            // still pass the ID check when the file is read back.
            if (items != null && items.size() > 0)
            {
                //Check at least one value > 0.  If < 0, it is new.
                //Don't write it out if there are no valid items.
                bool validItems = false;
                for (int i = 0; i < items.size(); i++)
                {
                    if (items.getAt(i).getID() >= 0)
                    {
                        validItems = true;
                        break;
                    }
                }
                if (validItems)
                {
                    @out.write("    <" /*NOI18N*/ + sID + ">" /*NOI18N*/ + NEWLINE);
                    for (int i = 0; i < items.size(); i++)
                    {
                        ViewMember item = items.getAt(i);
                        if (item.getID() >= 0)
                        {
                            @out.write("      <" /*NOI18N*/ + "item");
                            writeAtt(@out, "id", System.Convert.ToString(item.getID()));
                            writeAtt(@out, "name", SDKDisplayNames.getItemPrimaryDescriptor(item));
                            @out.write(("/" /*NOI18N*/) + ">" /*NOI18N*/ + NEWLINE);
                        }
                    }
                    @out.write("    </" /*NOI18N*/ + sID + ">" /*NOI18N*/ + NEWLINE);
                }
            }
        }

        /// <summary> Write out an attribute value to the stream.</summary>
        [JavaThrownExceptions("1;java/io/IOException;")]
        private static void writeAtt(java.io.Writer w, System.String name, System.String value)
        {
            w.write(" ");
            w.write(name);
            w.write("=\"");
            // The value is escaped so that quotes and markup in names cannot break the attribute.
            com.tormelin.util.XMLUtils.writeEscapedAttributeValue(value, w);
            w.write("\"");
        }
		
		public virtual com.tormelin.View getView()
		{
			return m_view;
		}
		
		public virtual com.tormelin.Type getType()
		{
			return m_type;
		}
		
		public virtual bool isFullScope()
		{
			return m_fullScope;
		}
		
		public virtual int getViewType()
		{
			return m_viewType;
		}
		
		public virtual com.tormelin.Folder getFolder()
		{
			return m_folder;
		}
		
		public virtual com.tormelin.Filter getFilter()
		{
			return m_filter;
		}
		
		public virtual IViewMembers getSelectedItems()
		{
			return m_items;
		}
		
		public virtual System.String getSelectedViewer()
		{
			return m_selectedViewer;
		}
		
		public virtual com.tormelin.Filter getCPFilter()
		{
			return m_cpFilter;
		}
		
		#region StringOutputStream class
		private class StringOutputStream : java.io.OutputStream
		{
			private StringBuffer builder;

			public StringOutputStream()
			{
				builder = new StringBuffer();
			}

			[JavaThrownExceptions("1;java/io/IOException;")]
			public override void  write(int b)
			{
				// Each byte is cast straight to a char, so any byte above 127 becomes one Latin-1
				// char and multi-byte UTF-8 sequences are not decoded back into the characters
				// they encode. For example, a name with "é" is written as the two bytes 0xC3 0xA9
				// and comes back as the two chars "Ã©".
				builder.Append((System.Char) b);
			}
			
			/// <summary>
			/// Get the contents as a string.
			/// </summary>
			public virtual System.String getString()
			{
				return builder.ToString();
			}
		}
		#endregion
	}
}
