// Stands in for the full-text search server's index of a change-management server: the items of
// the SDK stand-in's repository (TORMELIN_SERVER_HOME), read through the SDK as the searching user,
// their property values and file contents matched against a query.
using System;
using System.Collections.Generic;
using System.IO;
using com.tormelin;

namespace fulltext
{
	internal sealed class ItemIndex
	{
		/// <summary>Type ids read "...#TormeLin" + the SDK type name, as the plug-in expects.</summary>
		public const string TYPE_PREFIX = "tormelin#TormeLin";
		/// <summary>Repository ids: this prefix, the repository's GUID, "/".</summary>
		public const string SERVER_PREFIX = "http://psi.product.example/team/";

		private readonly string m_home;
		private readonly string m_host;
		private readonly int m_port;
		private DateTime m_stamp;
		private string m_snapshot;
		private int m_snapshots;

		/// <summary>host and port: where the client reaches the server; shortcuts name them.</summary>
		public ItemIndex(string host, int port)
		{
			string home = Environment.GetEnvironmentVariable("TORMELIN_SERVER_HOME");
			if (home == null || home.Length == 0)
				home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "tormelin-server");
			m_home = Path.GetFullPath(home);
			// Copies left by stand-ins that have stopped go.
			string index = Path.Combine(m_home, "fulltext-index");
			if (Directory.Exists(index))
				foreach (string dir in Directory.GetDirectories(index))
					try
					{
						System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(dir).Split('-')[0]));
					}
					catch (ArgumentException)
					{
						Directory.Delete(dir, true);
					}
			m_host = host;
			m_port = port;
		}

		public string getHost()
		{
			return m_host;
		}

		public int getPort()
		{
			return m_port;
		}

		/// <summary>Logs on to the in-process server as this user, over a copy of the repository
		/// as it is on disk now (the client may have changed it since the last request); the copy
		/// keeps this process from ever writing the client's repository. A wrong name or password
		/// throws the SDK's LogonException.</summary>
		public Server logOn(string user, string password)
		{
			string data = Path.Combine(m_home, "repository.xml");
			DateTime stamp = System.IO.File.Exists(data) ? System.IO.File.GetLastWriteTimeUtc(data) : DateTime.MinValue;
			if (m_snapshot == null || stamp != m_stamp)
			{
				string snapshot = Path.Combine(m_home, "fulltext-index", System.Diagnostics.Process.GetCurrentProcess().Id + "-" + (++m_snapshots));
				try
				{
					Directory.CreateDirectory(Path.Combine(snapshot, "contents"));
					if (stamp != DateTime.MinValue)
						System.IO.File.Copy(data, Path.Combine(snapshot, "repository.xml"));
					string contents = Path.Combine(m_home, "contents");
					if (Directory.Exists(contents))
						foreach (string f in Directory.GetFiles(contents))
							System.IO.File.Copy(f, Path.Combine(snapshot, "contents", Path.GetFileName(f)));
				}
				catch (IOException)
				{
					// The client was writing the file just then: keep the last copy this time.
					if (m_snapshot == null)
						throw;
					snapshot = null;
				}
				if (snapshot != null)
				{
					if (m_snapshot != null)
						Directory.Delete(m_snapshot, true);
					m_snapshot = snapshot;
					m_stamp = stamp;
				}
			}
			Environment.SetEnvironmentVariable("TORMELIN_SERVER_HOME", m_snapshot);
			ServerInfo info = new ServerInfo();
			info.setHost(m_host);
			info.setPort(m_port);
			Server server = new Server(info);
			server.logOn(user, password);
			return server;
		}

		public static string serverID(Server server)
		{
			return SERVER_PREFIX + server.getRepositoryID().getCanonicalFormat() + "/";
		}

		/// <summary>The item types searched: every component type of items but folders.</summary>
		public static List<Item.Type> searchableTypes(Server server)
		{
			List<Item.Type> types = new List<Item.Type>();
			foreach (com.tormelin.Type t in server.getTypes())
				if (t is Item.Type && t.isComponentType() && t.getName() != "Folder")
					types.Add((Item.Type) t);
			return types;
		}

		/// <summary>The items of every view the user sees that match the query, best first, with
		/// their match count. The filter limits types and repositories; with tipsOnly off, older
		/// revisions of an item count as well.</summary>
		public List<KeyValuePair<SearchResultBean, int>> search(Server server, Query query, FilterBean filter)
		{
			List<KeyValuePair<SearchResultBean, int>> hits = new List<KeyValuePair<SearchResultBean, int>>();
			string serverId = serverID(server);
			if (filter != null && filter.servers != null && Array.IndexOf(filter.servers, serverId) < 0)
				return hits;
			List<Item.Type> types = searchableTypes(server);
			if (filter != null && filter.nativeTypes != null)
				types.RemoveAll(t => Array.IndexOf(filter.nativeTypes, TYPE_PREFIX + t.getName()) < 0);
			bool tipsOnly = filter != null && filter.tipsOnly;
			foreach (Project project in server.getProjects())
				foreach (View view in project.getViews())
					search(project, view, view.getRootFolder(), types, query, tipsOnly, serverId, hits);
			hits.Sort((a, b) => b.Value != a.Value ? b.Value.CompareTo(a.Value) : string.Compare(a.Key.displayName, b.Key.displayName, StringComparison.OrdinalIgnoreCase));
			return hits;
		}

		private void search(Project project, View view, Folder folder, List<Item.Type> types, Query query, bool tipsOnly, string serverId, List<KeyValuePair<SearchResultBean, int>> hits)
		{
			foreach (Item.Type type in types)
				foreach (Item item in folder.getItems(type))
				{
					Document doc = new Document();
					doc.add(project.getName(), "projectName");
					doc.add(view.getName(), "viewName");
					addText(doc, view, item);
					if (!tipsOnly)
						foreach (Item revision in item.getHistory())
							addText(doc, view, revision);
					int count = query.match(doc);
					if (count > 0)
						hits.Add(new KeyValuePair<SearchResultBean, int>(result(project, view, type, item, serverId), count));
				}
			foreach (Folder sub in folder.getSubFolders())
				search(project, view, sub, types, query, tipsOnly, serverId, hits);
		}

		/// <summary>The property values of one revision, each also under its property's name and
		/// display name, and a text file's content.</summary>
		private static void addText(Document doc, View view, Item item)
		{
			foreach (Property p in item.getType().getProperties())
				if (indexed(p))
					doc.add(item.getDisplayValue(p), p.getName(), p.getDisplayName());
			com.tormelin.File file = item as com.tormelin.File;
			if (file != null && !file.isBinary())
			{
				string temp = Path.GetTempFileName();
				try
				{
					view.createCheckoutManager().checkoutTo(file, new java.io.File(temp));
					doc.add(System.IO.File.ReadAllText(temp), "content");
				}
				finally
				{
					System.IO.File.Delete(temp);
				}
			}
		}

		/// <summary>Properties with text the server holds: not binary, not worked out by the
		/// client from its working files.</summary>
		private static bool indexed(Property p)
		{
			return !(p is ContentProperty || p is BinaryProperty || p.isClientCalculated());
		}

		private SearchResultBean result(Project project, View view, Item.Type type, Item item, string serverId)
		{
			SearchResultBean bean = new SearchResultBean();
			bean.displayName = item.getDisplayName();
			bean.serverId = serverId;
			bean.objectId = serverId + project.getID() + "/" + view.getID() + "/" + item.getItemID();
			bean.typeId = TYPE_PREFIX + type.getName();
			bean.typeName = type.getDisplayName();
			List<SearchResultPropertyBean> props = new List<SearchResultPropertyBean>();
			props.Add(new SearchResultPropertyBean("Project Name", project.getName()));
			props.Add(new SearchResultPropertyBean("View Name", view.getName()));
			props.Add(new SearchResultPropertyBean("TormeLin Shortcut Servlet URL", Service.SHORTCUT_PATH + "?project=" + project.getID() + "&view=" + view.getID() + "&type=" + type.getName() + "&item=" + item.getItemID()));
			foreach (Property p in type.getProperties())
			{
				if (!indexed(p))
					continue;
				string value = item.getDisplayValue(p);
				if (value == null || value.Length == 0)
					continue;
				props.Add(new SearchResultPropertyBean(p.getDisplayName(), value));
				if (p.getName() == "Description")
					bean.description = value;
			}
			bean.properties = props.ToArray();
			return bean;
		}
	}
}
