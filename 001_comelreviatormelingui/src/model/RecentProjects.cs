/*
 * Keeps a most-recent-first list of views the user opened and stores it as XML. RecentProjectItem
 * records where a view lives (host, port, project ID, view ID) and its configuration: tip, a label
 * or promotion state ID, or an ISO 8601 GMT time string. It writes itself as one RecentProject
 * element and can later resolve back to a live View through a caller-supplied server context.
 * RecentProjects holds the items in a Vector capped by the personal maximum, loads them from a
 * file beside the server list, and writes them back. It is shared through a lazily created
 * singleton that loads the default file on first use.
 */
namespace com.elrevia.tormelin.gui.model
{
	using System;
	using ConfigFiles = com.tormelin.ConfigFiles;
	using Project = com.tormelin.Project;
	using Server = com.tormelin.Server;
	using ServerInfo = com.tormelin.ServerInfo;
	using ServerInfoCollection = com.tormelin.ServerInfoCollection;
	using View = com.tormelin.View;
	using ViewConfiguration = com.tormelin.ViewConfiguration;
	using XMLUtils = com.tormelin.util.XMLUtils;
	using XMLDocument = com.tormelin.xml.XMLDocument;
	using XMLElement = com.tormelin.xml.XMLElement;
	using File = java.io.File;
	using FileInputStream = java.io.FileInputStream;
	using FileOutputStream = java.io.FileOutputStream;
	using IOException = java.io.IOException;
	using InputStream = java.io.InputStream;
	using OutputStreamWriter = java.io.OutputStreamWriter;
	using BufferedWriter = java.io.BufferedWriter;
	using Integer = java.lang.Integer;
	using Long = java.lang.Long;
	using StringBuffer = java.lang.StringBuffer;
	using Vector = java.util.Vector;
	
	using EncodingSupport = com.elrevia.tormelin.gui.util.EncodingSupport;
	
	//====================================================
	// RecentProjectItem
	//====================================================
	public class RecentProjectItem
	{
		/// <summary>
		/// Configuration kinds; each fixes what m_cfgObj holds: null for tip, an Integer ID for
		/// label or promotion state, and a time string for time.
		/// </summary>
		public const int TIP_CONFIGURATION = 0;
		public const int LABEL_CONFIGURATION = 1;
		public const int PROMOTION_CONFIGURATION = 2;
		public const int TIME_CONFIGURATION = 3;
		
		/// <summary>
		/// Tip configuration, so no configuration object is needed.
		/// </summary>
		public RecentProjectItem(String display, String host, int port, int projectID, int viewID) : this(display, host, port, projectID, viewID, TIP_CONFIGURATION, null)
		{
		}
		
		public RecentProjectItem(String display, String host, int port, int projectID, int viewID, int configuration, System.Object cfg)
		{
			m_cfgType = TIP_CONFIGURATION;
			m_cfgObj = null;
			m_cachedXMLString = null;
			
			m_display = display;
			m_host = host;
			m_port = port;
			m_projectID = projectID;
			m_viewID = viewID;
			m_cfgType = configuration;
			m_cfgObj = cfg;
			
			// Label and promotion items must carry an Integer, since findView later casts m_cfgObj
			// to Integer to get the ID.
			if (configuration == LABEL_CONFIGURATION || configuration == PROMOTION_CONFIGURATION)
			{
				if (!(m_cfgObj is Integer))
					throw new java.lang.IllegalArgumentException("Label/Promotion state configurations require an integer ID.");
			}
			else if (configuration == TIME_CONFIGURATION)
			{
				// A null time string is rejected; a non-null one is put through ISO8601.parse, the
				// same parse findView later uses to rebuild the time.
				if (m_cfgObj != null)
				{
					System.String strDateTime = m_cfgObj.ToString();
					long longPrivateValue = com.tormelin.util.ISO8601.parse(strDateTime);
				}
				else
				{
					throw new java.lang.IllegalArgumentException("Date/Time string passed was null");
				}
			}
		}
		
		/// <summary>
		/// Captures a live view. A time configuration is stored as a GMT ISO 8601 string made from
		/// Java milliseconds, and a label or promotion state as its Integer ID.
		/// </summary>
		public RecentProjectItem(View view)
		{
			this.m_cfgType = TIP_CONFIGURATION;
			this.m_cfgObj = null;
			this.m_cachedXMLString = null;
			
			if (view == null)
				throw new java.lang.IllegalArgumentException("View cannot be null");
			
			m_viewID = view.getID();
			ViewConfiguration viewCfg = view.getConfiguration();
			// Time is checked first, then label, then promotion state; anything else is treated as
			// tip.
			if (viewCfg.isTimeBased())
			{
				m_cfgType = TIME_CONFIGURATION;
				System.String tmpcfgObj;
				tmpcfgObj = com.tormelin.util.ISO8601.toGMTString(viewCfg.getTime().toJavaMsec());
				m_cfgObj = tmpcfgObj;
			}
			else if (viewCfg.isLabelBased())
			{
				m_cfgType = LABEL_CONFIGURATION;
				m_cfgObj = new Integer(viewCfg.getLabel().getID());
			}
			else if (viewCfg.isPromotionStateBased())
			{
				m_cfgType = PROMOTION_CONFIGURATION;
				m_cfgObj = new Integer(viewCfg.getPromotionState().getID());
			}
			else
			{
				m_cfgType = TIP_CONFIGURATION;
				m_cfgObj = null;
			}
			Server server = view.getServer();
			m_host = server.getAddress();
			m_port = server.getPort();
			Project proj = view.getProject();
			m_projectID = proj.getID();
			// The display text is host, project and view joined as "host:Project-View". A non-tip
			// view also gets its configuration text in parentheses, such as "srv:Proj-Main
			// (text)".
			m_display = new StringBuffer().append(server.getAddress()).append(":").append(proj.getName()).append("-").append(view.getName()).ToString();
			if (!view.getConfiguration().isTip())
			{
				m_display = new StringBuffer().append(m_display).append(" (").append(StatusBarModel.getViewConfigText(view)).append(")").ToString();
			}
		}
		
		/// <summary>
		/// Each step may fail: no server from the context, no project with the stored ID, or no
		/// view with the stored ID. Any failure yields null.
		/// </summary>
		public virtual View resolveToView(RecentProjectContext ctx)
		{
			View resultView = null;
			ServerInfo info = getServerInfo();
			Server server = null;
			if (info != null)
			{
				server = ctx.getServer(info);
			}
			if (server != null)
			{
				Project p = findProject(server);
				if (p != null)
				{
					resultView = findView(p);
				}
			}
			return resultView;
		}
		
		/// <summary>
		/// A view matches only if view ID, project ID, host, port, configuration kind and
		/// configuration value all agree; the display text is not compared.
		/// </summary>
		public virtual bool compareToView(View view)
		{
			if (view == null)
				return false;
			
			Server server = view.getServer();
			
			if (m_viewID != view.getViewID())
				return false;
			if (m_projectID != view.getProject().getID())
				return false;
			if (!m_host.Equals(server.getAddress()))
				return false;
			if (m_port != server.getPort())
				return false;
			
			ViewConfiguration cfg = view.getConfiguration();
			if (cfg.isTimeBased())
			{
				if (TIME_CONFIGURATION != m_cfgType)
					return false;
				
				System.String tmpcfgObj;
				// The view's time is converted exactly as the constructor does, so matching times
				// give equal strings.
				tmpcfgObj = com.tormelin.util.ISO8601.toGMTString(cfg.getTime().toJavaMsec());
				if (!tmpcfgObj.Equals(m_cfgObj))
					return false;
			}
			else if (cfg.isLabelBased())
			{
				if (LABEL_CONFIGURATION != m_cfgType)
					return false;
				
				// The label ID is boxed so it can be compared with the stored Integer by value.
				if (!new Integer(cfg.getLabel().getID()).Equals(m_cfgObj))
					return false;
			}
			else if (cfg.isPromotionStateBased())
			{
				if (PROMOTION_CONFIGURATION != m_cfgType)
					return false;
				
				if (!new Integer(cfg.getPromotionState().getID()).Equals(m_cfgObj))
					return false;
			}
			else
			{
				// tip.  everything is matching, just make sure tip was default before.
				if (m_cfgType != TIP_CONFIGURATION)
					return false;
			}
			return true;
		}
		
		//============================
		// RecentProjectItem.getDisplay
		//============================
		public virtual String getDisplay()
		{
			return m_display;
		}
		
		//============================
		// RecentProjectItem.toXMLString
		//============================
		public virtual String toXMLString()
		{
			// The XML is built once and cached. No shown code changes the fields after
			// construction, so the cache stays current. Example: <RecentProject name="..."
			// host="srv" endpoint="7777" projectid="3" viewid="5" configlabel="12"/>; a tip item
			// has no config attribute.
			if (m_cachedXMLString == null)
			{
				System.String displayEscaped = XMLUtils.escape(m_display);
				System.String hostEscaped = XMLUtils.escape(m_host);
				System.String retString = new StringBuffer().append("<RecentProject name=\"").append(displayEscaped).append("\" host=\"").append(hostEscaped).append("\" endpoint=\"").append(m_port).append("\" projectid=\"").append(m_projectID).append("\" viewid=\"").append(m_viewID).append("\"").ToString();
				if (m_cfgType == LABEL_CONFIGURATION)
					retString = new StringBuffer().append(retString).append(" configlabel=\"").append(m_cfgObj.ToString()).append("\"").ToString();
				else if (m_cfgType == PROMOTION_CONFIGURATION)
					retString = new StringBuffer().append(retString).append(" configpromotion=\"").append(m_cfgObj.ToString()).append("\"").ToString();
				else if (m_cfgType == TIME_CONFIGURATION)
					retString = new StringBuffer().append(retString).append(" configtime=\"").append(m_cfgObj.ToString()).append("\"").ToString();
				
				retString = new StringBuffer().append(retString).append("/>").ToString();
				m_cachedXMLString = retString;
			}
			return m_cachedXMLString;
		}
		
		//==========================
		// Object method overrides
		//==========================

        public override bool Equals(Object b)
        {
            if (b != null && b is RecentProjectItem)
            {
                RecentProjectItem rpi = (RecentProjectItem)b;
                // Every field is compared, including the display text, and the configuration
                // object is compared by reference or by Equals. addRecentProject looks items up
                // with indexOf, so an existing entry is found only when all of these agree.
                return (String.Equals(rpi.getDisplay(), getDisplay()) && String.Equals(rpi.m_host, m_host) && rpi.m_port == m_port && rpi.m_projectID == m_projectID && rpi.m_viewID == m_viewID && rpi.m_cfgType == m_cfgType && ((rpi.m_cfgObj == m_cfgObj) || (rpi.m_cfgObj != null && rpi.m_cfgObj.Equals(m_cfgObj))));
            }
            else
            {
                return false;
            }
        }
		
		//============================
		// RecentProjectItem.isSameProject
		//============================
		public virtual bool isSameProject(Project project)
		{
			// Only the server and project are compared; the view and configuration are ignored, so
			// removeRecentProject(Project) drops every view of that project.
			String host = project.getServer().getAddress();
			int endpoint = project.getServer().getPort();
			int iprojectID = project.getID();
			return (m_host.Equals(host) && m_port == endpoint && m_projectID == iprojectID);
		}
		
		//==========================
		// Object method overrides
		//==========================
		public override String ToString()
		{
			return m_display;
		}
		
		//----------------
		// privates
		//----------------
		
		private const String EMPTY_STRING = "";
		private const String COLON = ":";
		private const String HYPHEN = "-";
		
		private System.String m_display;
		private System.String m_host;
		private int m_port;
		private int m_projectID;
		private int m_viewID;
		
		/// <summary>
		/// Read together: m_cfgType says how to interpret m_cfgObj.
		/// </summary>
		private int m_cfgType;
		private System.Object m_cfgObj;
		
		/// <summary>
		/// Filled on the first call to toXMLString.
		/// </summary>
		private System.String m_cachedXMLString;
		
		/// <summary>
		/// Uses the first server-list entry with the same host and port and connection type 6. If
		/// there is none, or the list could not be read, it builds an entry with those values, no
		/// compression and NULL encryption.
		/// </summary>
		private ServerInfo getServerInfo()
		{
			ServerInfo[] infoList = getServerInfoList();
			ServerInfo retVal = null;
			
			if (infoList != null && infoList.Length > 0)
			{
				for (int i = 0; i < infoList.Length; i++)
				{
					ServerInfo itrInfo = infoList[i];
					if ((itrInfo.getHost().Equals(m_host)) && (itrInfo.getPort() == m_port) && (itrInfo.getConnectionType() == 6))
					{
						retVal = itrInfo;
						break;
					}
				}
			}
			
			if (retVal == null)
			{
				ServerInfo info = new ServerInfo();
				try
				{
					// The description is host and port run together, e.g. "srv7777". A
					// duplicate-entry exception is swallowed so the remaining settings are still
					// applied.
					info.setDescription(new StringBuffer().append(m_host).append(m_port).ToString());
				}
				catch (com.tormelin.exceptions.DuplicateServerListEntryException)
				{
				}
				info.setHost(m_host);
				info.setPort(m_port);
				info.setConnectionType(6);
				info.setCompression(false);
				info.setEncryption(Server.EncryptionAlgorithm.NULL);
				retVal = info;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Projects are refreshed from the server first; the first one with the stored ID is
		/// returned, or null.
		/// </summary>
		private Project findProject(Server s)
		{
			Project[] projects = SDKTypedResourceUtils.getRefreshedProjects(s);
			for (int i = 0; i < projects.Length; i++)
			{
				if (projects[i].getID() == m_projectID)
					return projects[i];
			}
			return null;
		}
		
		/// <summary>
		/// The view is found by ID among freshly refreshed views. Its base view is then wrapped in
		/// a new View carrying the stored label, promotion state or time; a tip item returns the
		/// view as found.
		/// </summary>
		private View findView(Project p)
		{
			
			View[] views = SDKTypedResourceUtils.getRefreshedViews(p);
			View v = null;
			for (int i = 0; i < views.Length; i++)
			{
				if (views[i].getID() == m_viewID)
				{
					v = views[i];
					break;
				}
			}
			if (v != null)
			{
				if (m_cfgType == LABEL_CONFIGURATION)
				{
					int viewID = ((Integer) m_cfgObj).intValue();
					// Here the local named viewID holds the stored label ID, not the view's ID.
					ViewConfiguration c = ViewConfiguration.createFrom(v.findLabel(viewID));
					v = new View(v, c);
				}
				else if (m_cfgType == PROMOTION_CONFIGURATION)
				{
					int viewID = ((Integer) m_cfgObj).intValue();
					ViewConfiguration c = ViewConfiguration.createFrom(v.getPromotionModel().findPromotionState(viewID));
					v = new View(v, c);
				}
				else if (m_cfgType == TIME_CONFIGURATION)
				{
					// The stored GMT string is parsed back into a DateTime to rebuild the time
					// configuration.
					System.String strDateTime = m_cfgObj.ToString();
					long longPrivateValue = com.tormelin.util.ISO8601.parse(strDateTime);
					com.tormelin.util.DateTime javaDateTime = new com.tormelin.util.DateTime(longPrivateValue);
					ViewConfiguration c = ViewConfiguration.createFrom(javaDateTime);
					v = new View(v, c);
				}
			}
			return v;
		}
		
		/// <summary>
		/// Any failure opening or reading the default server list gives null, which getServerInfo
		/// treats as an empty list.
		/// </summary>
		private static ServerInfo[] getServerInfoList()
		{
			ServerInfoCollection tmp = null;
			try
			{
				File f = ServerInfoCollection.getDefaultFile();
				tmp = new ServerInfoCollection(f);
			}
			catch (System.Exception)
			{
				return null;
			}
			return (ServerInfo[]) tmp.toArray(new ServerInfo[0]);
		}
		
		/** Contract for the external context that is used to resolve what server
		* should be used for a particular ServerInfo.*/
		public interface RecentProjectContext
		{
			/// <summary>
			/// Supplies the Server to use for a ServerInfo; returning null makes resolveToView
			/// return null.
			/// </summary>
			Server getServer(ServerInfo info);
		}
	}
	
	//====================================================
	// RecentProjects
	//====================================================
	public partial class RecentProjects
	{
		//----------------
		// privates
		//----------------
		
		private const String EMPTY_STRING = "";
		/// <summary>
		/// Written in the same directory as the server list, as getDefaultFile shows.
		/// </summary>
		private const String RECENT_PROJECTS_FILE_NAME = "tormelin-recent-projects.xml";
		private const String EOL = "\r\n";
		
		/// <summary>
		/// Lock object for creating the singleton.
		/// </summary>
		private static System.Object m_sync = new Object();
		private static RecentProjects m_singleton = null;
		
		private File m_file;
		private File m_lastReloadedFile;
		/// <summary>
		/// The file's lastModified value at the last reload; reloadIfNeeded compares against it to
		/// spot outside changes.
		/// </summary>
		private long m_timestamp;
		
		/// <summary>
		/// Ordered most recent first; addRecentProject inserts at index 0 and trims from the end.
		/// </summary>
		private Vector m_recentProjectItems;
		
		//----------------
		// RecentProjects
		//----------------
		public RecentProjects()
		{
			m_file = null;
			m_lastReloadedFile = null;
			m_timestamp = 0;
			m_recentProjectItems = new Vector();
		}
		
		/// <summary>
		/// Double-checked lazy creation. The instance is assigned before loadDefault runs, so if
		/// loading throws, later calls return the same instance without loading again.
		/// </summary>
		public static RecentProjects getDefault()
		{
			if (m_singleton == null)
			{
				lock (m_sync)
				{
					if (m_singleton == null)
					{
						m_singleton = new RecentProjects();
						m_singleton.loadDefault();
					}
				}
			}
			
			return m_singleton;
		}
		
		//----------------
		// RecentProjects.getDefaultFile
		//----------------
		
		/** Returns the default file to use for storing recent projects.
		* This will be located in the same directory as the server list, and
		* will be named RECENT_PROJECTS_FILE_NAME_*/
		public static File getDefaultFile()
		{
			// Returns null when there is no server list file or its path has no parent directory.
			File serverList = ConfigFiles.getServerList();
			if (serverList != null)
			{
				String serDir = serverList.getParent();
				if (serDir != null)
				{
					return new File(serDir, RECENT_PROJECTS_FILE_NAME);
				}
			}
			return null;
		}
		
		//----------------
		// RecentProjects.addRecentProject
		//----------------
		public virtual void addRecentProject(View view)
		{
			// Views with negative IDs are not recorded. A matching entry is moved to the front
			// without changing the count. A new entry goes in at the front and the list is trimmed
			// from the end: with a maximum of 5 and 5 entries, the insert makes 6 and index 5 is
			// removed.
			int iMaximumRecentProjects = ExtraPersonalOptions.getMaximumRecentProjects();
			if (view != null && view.getID() >= 0)
			{
				RecentProjectItem item = new RecentProjectItem(view);
				int i = m_recentProjectItems.indexOf(item);
				if (i >= 0)
				{
					m_recentProjectItems.removeElementAt(i);
					m_recentProjectItems.insertElementAt(item, 0);
				}
				else
				{
					RecentProjectItem newItem = new RecentProjectItem(view);
					m_recentProjectItems.insertElementAt(newItem, 0);

					while (m_recentProjectItems.size() > iMaximumRecentProjects)
						m_recentProjectItems.removeElementAt(iMaximumRecentProjects);
				}
			}
		}
		
		//----------------
		// RecentProjects.removeRecentProject
		//----------------
		public virtual void removeRecentProject(Project project)
		{
			// Matches are collected first and removed afterwards, so removal cannot shift indexes
			// during the scan.
			Vector removeRPItems = new Vector();
			for (int i = 0; i < m_recentProjectItems.size(); i++)
			{
				RecentProjectItem rpitem = (RecentProjectItem) m_recentProjectItems.elementAt(i);
				if (rpitem.isSameProject(project))
				{
					removeRPItems.addElement(rpitem);
				}
			}
			
			for (int j = 0; j < removeRPItems.size(); j++)
			{
				RecentProjectItem rpitem = (RecentProjectItem) removeRPItems.get(j);
				m_recentProjectItems.remove(rpitem);
			}
		}
		
		public virtual void removeRecentProject(RecentProjectItem recentProject)
		{
			m_recentProjectItems.remove(recentProject);
		}
		
		/// <summary>
		/// Returns the first entry whose stored view and configuration match, as decided by
		/// compareToView.
		/// </summary>
		public virtual RecentProjectItem findRecentProjectForView(View view)
		{
			for (int i = 0; i < m_recentProjectItems.size(); i++)
			{
				RecentProjectItem item = (RecentProjectItem) (m_recentProjectItems.elementAt(i));
				if (item.compareToView(view))
					return item;
			}

			return null;
		}
		
		//----------------
		// RecentProjects.getRecentProjects
		//----------------
		public virtual RecentProjectItem[] getRecentProjects()
		{
			// The array is a snapshot; later changes to the list do not affect it.
			int count = m_recentProjectItems.size();
			RecentProjectItem[] rpitems = new RecentProjectItem[count];
			m_recentProjectItems.copyInto(rpitems);
			return rpitems;
		}
		
		//----------------
		// RecentProjects.loadDefault
		//----------------
		
		/** Loads the default file */
		public virtual void loadDefault()
		{
			load(getDefaultFile());
		}
		
		//----------------
		// RecentProjects.load
		//----------------
		
		/** Loads the specified file */
		public virtual void load(File file)
		{
			// The new file becomes current, and reload then reads it at once.
			m_file = file;
			reload();
		}
		
		//----------------
		// RecentProjects.reload
		//----------------
		public virtual void reload()
		{
			// Existing items are discarded before parsing, and items are added as they are read. A
			// parse failure therefore leaves only the entries read before it; with no file set,
			// the list ends up empty.
			m_recentProjectItems = new Vector();
			if (m_file != null)
			{
				m_lastReloadedFile = m_file;
				m_timestamp = m_file.lastModified();
				parseFile();
			}
			else
			{
				m_lastReloadedFile = null;
				m_timestamp = 0;
			}
		}
		
		//----------------
		// RecentProjects.reloadIfNeeded
		//----------------
		public virtual void reloadIfNeeded()
		{
			// Reloads when nothing has been loaded, when the current file differs from the last
			// one loaded, or when its modification time has changed. With no file set,
			// m_lastReloadedFile stays null, so every call clears the list again.
			if (m_lastReloadedFile == null ||
				!m_lastReloadedFile.Equals(m_file) ||
				m_file != null && m_timestamp != m_file.lastModified())
			{
				reload();
			}
		}
		
		//----------------
		// RecentProjects.replaceRecentProject
		//----------------
		
		/** if the specified view is in the Recent Projects list, its RecentProjectItem will be updated
		* to reflect the new view configuration.  Lets say you started with this entry:
		* "ViewName(Tip)".  If you then called replaceRecentProject(viewName(tip),viewName(2007-05-10)),
		* you would have updated the Recent List to contain: "ViewName(2007-05-10)" with you new 
		* viewname preserved. */
		
		public virtual void replaceRecentProject(View oldView, View newView)
		{
			// The old entry is removed and the new view goes through addRecentProject, so it lands
			// at the front rather than in the old position. If the old view has no entry, nothing
			// is added.
			if (newView != null && oldView != null)
			{
				RecentProjectItem oldItem = findRecentProjectForView(oldView);
				if (oldItem != null)
				{
					int index = m_recentProjectItems.indexOf(oldItem);
					if (index >= 0 && index < m_recentProjectItems.size())
					{
						m_recentProjectItems.removeElementAt(index);
						this.addRecentProject(newView);
					}
				}
			}
		}
		
		//----------------
		// RecentProjects.save
		//----------------
		public virtual void save()
		{
			saveTo(m_file);
		}
		
		//----------------
		// RecentProjects.saveTo
		//----------------
		public virtual void saveTo(File file)
		{
			BufferedWriter writer = null;
			try
			{
				// Written as UTF-8 to match the encoding named in the XML declaration.
				writer =
					new BufferedWriter(
						new OutputStreamWriter(
							new FileOutputStream(file), 
							EncodingSupport.getUTF8()));
				writer.write(new StringBuffer().append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>").append(EOL).ToString());
				writer.write(new StringBuffer().append("<RecentProjects version=\"1.0\">").append(EOL).ToString());
				// Each item goes on its own line, indented four spaces and ended with CRLF, inside
				// a RecentProjects root with version 1.0, the only version parseStream accepts.
				for (int i = 0; i < m_recentProjectItems.size(); i++)
				{
					RecentProjectItem item = (RecentProjectItem) m_recentProjectItems.elementAt(i);
					String itemStr = item.toXMLString();
					if (itemStr != null && !itemStr.Equals(EMPTY_STRING))
					{
						writer.write(new StringBuffer().append("    ").append(itemStr).append(EOL).ToString());
					}
				}
				writer.write("</RecentProjects>");
			}
			finally
			{
				// The writer is closed even when a write fails; the failure still propagates.
				if (writer != null)
					writer.close();
			}
		}
		
		//----------------
		// RecentProjects.parseFile
		//----------------
		// throws: invalid format
		// throws: cannot access file
		private void  parseFile()
		{
			// A missing file or a directory raises IOException, so loading a default file that
			// does not exist yet throws from reload.
			if (!m_file.isFile() || !m_file.exists() || m_file.isDirectory())
				throw new IOException("bad file");

			FileInputStream fstr = null;
			try
			{
				fstr = new FileInputStream(m_file);
				parseStream(fstr);
			}
			finally
			{
				if (fstr != null)
					fstr.close();
			}
		}
		
		//----------------
		// RecentProjects.parseStream
		//----------------
		private void  parseStream(InputStream stream)
		{
			int maxRP = ExtraPersonalOptions.getMaximumRecentProjects();
			// The root must be RecentProjects and carry version="1.0"; anything else raises an
			// IOException built from a resource message.
			XMLDocument doc = XMLDocument.build(stream, true);
			
			XMLElement root = doc.getRootElement();
			if (root == null || !root.getName().Equals("RecentProjects"))
			{
				System.Object[] tempObject;
				tempObject = new System.Object[]{"<RecentProjects>",root.getName()};
				throw new IOException(Res.formatKey(ResIDs.RECENT_PROJECTS_TAG_UNDEFINED_ERROR_MSG, tempObject));
			}

			String version = root.getAttributeValue("version");
			if (version == null)
			{
				System.Object[] tempObject2;
				tempObject2 = new System.Object[]{"version","<RecentProjects>"};
				throw new IOException(Res.formatKey(ResIDs.RECENT_PROJECTS_ATTRIBUTE_UNDEFINED_ERROR_MSG, tempObject2));
			}
			else if (!version.Equals("1.0"))
			{
				System.Object[] tempObject3;
				tempObject3 = new Object[]{version};
				throw new IOException(Res.formatKey(ResIDs.RECENT_PROJECTS_VERSION_UNSUPPORTED_ERROR_MSG, tempObject3));
			}
			
			XMLElement[] projects = root.getChildren();
			
			
			// Only the first maxRP children are read; a file longer than the current maximum is
			// cut short on load.
			for (int i = 0; i < projects.Length && i < maxRP; i++)
			{
				parseProject(projects[i]);
			}
		}
		
		//----------------
		// RecentProjects.parseProject
		//----------------
		// Reads one <RecentProject> element as written by RecentProjectItem.toXMLString.
		// throws: invalid format
		private void  parseProject(XMLElement element)
		{
			// name, host, endpoint, projectid and viewid are required. The optional config
			// attributes are checked in the order label, promotion, time, and the first one
			// present decides the configuration.
			if (!element.getName().Equals("RecentProject"))
				throw new IOException(Res.formatKey(ResIDs.RECENT_PROJECTS_TAG_UNDEFINED_ERROR_MSG, new System.Object[]{"<RecentProject>", element.getName()}));
			
			String display = getProjectAttribute(element, "name");
			String host = getProjectAttribute(element, "host");
			int port = getIntProjectAttribute(element, "endpoint");
			int projectID = getIntProjectAttribute(element, "projectid");
			int viewID = getIntProjectAttribute(element, "viewid");
			RecentProjectItem item;
			if (element.getAttributeValue("configlabel") != null)
				item = new RecentProjectItem(display, host, port, projectID, viewID, RecentProjectItem.LABEL_CONFIGURATION, new Integer(getIntProjectAttribute(element, "configlabel")));
			else if (element.getAttributeValue("configpromotion") != null)
				item = new RecentProjectItem(display, host, port, projectID, viewID, RecentProjectItem.PROMOTION_CONFIGURATION, new Integer(getIntProjectAttribute(element, "configpromotion")));
			else if (element.getAttributeValue("configtime") != null)
				item = new RecentProjectItem(display, host, port, projectID, viewID, RecentProjectItem.TIME_CONFIGURATION, element.getAttributeValue("configtime"));
			else
				item = new RecentProjectItem(display, host, port, projectID, viewID);
			m_recentProjectItems.addElement(item);
		}
		
		/// <summary>
		/// A missing attribute raises an IOException that names the attribute and the RecentProject
		/// tag.
		/// </summary>
		private static String getProjectAttribute(XMLElement element, String name)
		{
			String value = element.getAttributeValue(name);
			if (value == null)
				throw new IOException(Res.formatKey(ResIDs.RECENT_PROJECTS_ATTRIBUTE_UNDEFINED_ERROR_MSG, new System.Object[]{name, "<RecentProject>"}));
			return value;
		}
		
		private static int getIntProjectAttribute(XMLElement element, String name)
		{
			String value = getProjectAttribute(element, name);
			try
			{
				// A non-integer value, such as endpoint="abc", raises an IOException that names
				// the attribute and the bad value.
				return Integer.parseInt(value);
			}
			catch (java.lang.NumberFormatException)
			{
				throw new IOException(Res.formatKey(ResIDs.RECENT_PROJECTS_BAD_ATTRIBUTE_VALUE_ERROR_MSG, new System.Object[]{name, value}));
			}
		}
	}
}
