// Stands in for the server SDK: the URLs Application.resolve reads and toTormeLinURL writes:
// tormelin://[user[:password]@]host:port/project/view/folder/.../item, each part a name or (with
// ";scheme=id") an id, ";ns=Kind" naming what the part is; view names of child views are joined
// with '!'; a server may be given by repository as {GUID};id=guid.
using System.Collections;
using System.Text;

namespace com.tormelin
{
	internal static class UrlResolver
	{
		private sealed class Segment
		{
			public string value;
			public Hashtable parameters = new Hashtable();

			public Segment(string text)
			{
				string[] parts = text.Split(';');
				value = System.Uri.UnescapeDataString(parts[0]);
				for (int i = 1; i < parts.Length; i++)
				{
					int eq = parts[i].IndexOf('=');
					if (eq > 0)
						parameters[parts[i].Substring(0, eq).ToLowerInvariant()] = System.Uri.UnescapeDataString(parts[i].Substring(eq + 1));
				}
			}

			public bool byID { get { return (string) parameters["scheme"] == "id"; } }
			public string ns { get { return (string) parameters["ns"]; } }
		}

		public static object resolve(Application app, string url)
		{
			const string scheme = "tormelin://";
			if (url == null || !url.StartsWith(scheme, System.StringComparison.OrdinalIgnoreCase))
				return null;
			string rest = url.Substring(scheme.Length);
			string query = null;
			int q = rest.IndexOf('?');
			if (q >= 0)
			{
				query = rest.Substring(q + 1);
				rest = rest.Substring(0, q);
			}
			string[] parts = rest.Split('/');
			string authority = parts[0];
			string user = null, password = null;
			int at = authority.LastIndexOf('@');
			if (at >= 0)
			{
				string cred = authority.Substring(0, at).Split(';')[0];
				authority = authority.Substring(at + 1);
				int colon = cred.IndexOf(':');
				user = System.Uri.UnescapeDataString(colon < 0 ? cred : cred.Substring(0, colon));
				password = colon < 0 ? null : System.Uri.UnescapeDataString(cred.Substring(colon + 1));
			}
			Segment server = new Segment(authority);
			Server s;
			if (server.value.StartsWith("{"))
				s = app.resolveServer(new util.GUID(server.value), user, password);
			else
			{
				int colon = server.value.LastIndexOf(':');
				string host = colon < 0 ? server.value : server.value.Substring(0, colon);
				int port = colon < 0 ? 49201 : int.Parse(server.value.Substring(colon + 1));
				s = app.resolveAddress(host, port, user, password);
			}
			if (s == null)
				return null;
			object result = s;
			Project project = null;
			View view = null;
			Folder folder = null;
			for (int i = 1; i < parts.Length; i++)
			{
				if (parts[i].Length == 0)
					continue;
				Segment seg = new Segment(parts[i]);
				if (project == null)
				{
					project = seg.byID ? s.findProject(int.Parse(seg.value)) : s.findProject(seg.value);
					result = project;
				}
				else if (view == null)
				{
					view = seg.byID ? project.findView(int.Parse(seg.value)) : findViewPath(project, seg.value);
					if (view == null)
						return null;
					view = configured(s, view, seg);
					folder = view.getRootFolder();
					result = view;
				}
				else
				{
					bool last = i == parts.Length - 1 || (i == parts.Length - 2 && parts[parts.Length - 1].Length == 0);
					result = member(s, view, folder, seg, last);
					if (result is Folder)
						folder = (Folder) result;
					else if (!last)
						return null;
				}
				if (result == null)
					return null;
			}
			if (query != null && result is ViewMember)
				result = revision(s, (ViewMember) result, query);
			return result;
		}

		/// <summary>The view at the configuration a view segment names (cfgd, cfgl/cfglid, cfgp/cfgpid).</summary>
		private static View configured(Server s, View view, Segment seg)
		{
			string time = (string) seg.parameters["cfgd"];
			if (time != null)
				return new View(view, ViewConfiguration.createFrom(new util.DateTime(util.ISO8601.parse(time))));
			int label = recordID(s, view, Labels.LABEL, (string) seg.parameters["cfglid"], (string) seg.parameters["cfgl"]);
			if (label > 0)
				return new View(view, new ViewConfiguration(ViewConfiguration.LABEL, System.DateTime.MinValue, label, s));
			int state = recordID(s, view, Labels.PROMOTION_STATE, (string) seg.parameters["cfgpid"], (string) seg.parameters["cfgp"]);
			if (state > 0)
				return new View(view, new ViewConfiguration(ViewConfiguration.STATE, System.DateTime.MinValue, state, s));
			return view;
		}

		/// <summary>The id of a label or promotion state of a view, given by id or by name; 0 for none.</summary>
		private static int recordID(Server s, View view, string kind, string id, string name)
		{
			if (id != null)
				return int.Parse(id);
			if (name == null)
				return 0;
			foreach (store.Record r in s.repo().find(kind, "View", view.getID()))
				if (r.str("Name") == name && !r.flag("Deleted"))
					return r.id;
			return 0;
		}

		/// <summary>The folder or item a path segment names below a folder.</summary>
		private static ViewMember member(Server s, View view, Folder folder, Segment seg, bool last)
		{
			bool full = (string) seg.parameters["scope"] == "full";
			string ns = seg.ns;
			if (seg.byID)
			{
				// Deleted members are given too: the client then offers their last revision.
				store.Record m = s.repo().get(int.Parse(seg.value), ViewMember.KIND);
				Type type = ns == null ? null : s.getTypes().find(ns);
				if (m == null || m.num("View") != view.getID() || (type != null && !store.Schema.isA(s.repo(), m.type, type.getName())))
					return null;
				return (ViewMember) view.wrapMember(m);
			}
			if (ns == null || ns == "Folder")
				foreach (Folder f in folder.getSubFolders())
					if (f.getName() == seg.value)
						return f;
			if (!last)
				return null;
			Item.Type itemType = (ns == null ? s.getTypes().FILE : s.getTypes().find(ns)) as Item.Type;
			if (itemType == null)
				return null;
			ViewMemberCollection candidates = new ViewMemberCollection();
			if (full)
				folder.collect(itemType, -1, candidates);
			else
				candidates = folder.getItems(itemType);
			Property descriptor = itemType.getPrimaryDescriptor();
			foreach (ViewMember m in candidates.toList())
				if ((descriptor == null ? m.getDisplayName() : m.getStringValue(descriptor)) == seg.value)
					return m;
			return null;
		}

		/// <summary>The revision of an item a query asks for (ver, asof, label(id), pstate(id), dot).</summary>
		private static object revision(Server s, ViewMember item, string query)
		{
			foreach (string pair in query.Split('&', ';'))
			{
				int eq = pair.IndexOf('=');
				if (eq <= 0)
					continue;
				string name = pair.Substring(0, eq).ToLowerInvariant();
				string value = System.Uri.UnescapeDataString(pair.Substring(eq + 1));
				switch (name)
				{
					case "ver":
						return item.getFromHistory(int.Parse(value));
					case "asof":
						return item.getFromHistory(new util.DateTime(util.ISO8601.parse(value)));
					case "dot":
						foreach (ViewMember h in item.getHistory().toList())
							if (h.getDotNotation().ToString() == value)
								return h;
						return null;
					case "label":
					case "labelid":
					case "pstate":
					case "pstateid":
						bool isLabel = name.StartsWith("label");
						int id = recordID(s, item.getView(), isLabel ? Labels.LABEL : Labels.PROMOTION_STATE, name.EndsWith("id") ? value : null, name.EndsWith("id") ? null : value);
						if (id <= 0)
							return null;
						ViewConfiguration c = new ViewConfiguration(isLabel ? ViewConfiguration.LABEL : ViewConfiguration.STATE, System.DateTime.MinValue, id, s);
						System.Collections.Hashtable rev;
						lock (store.Repository.sync)
							rev = c.select(s.repo(), item.objectRecord());
						return rev == null ? null : item.copyFor(rev);
				}
			}
			return item;
		}

		private static View findViewPath(Project project, string path)
		{
			string[] names = path.Split('!');
			View view = project.getDefaultView();
			if (view == null || view.getName() != names[0])
				return null;
			for (int i = 1; i < names.Length && view != null; i++)
			{
				View next = null;
				foreach (View v in view.getDerivedViews())
					if (v.getName() == names[i])
						next = v;
				view = next;
			}
			return view;
		}

		public static string format(TypedResource o, bool idBased)
		{
			Server s = o.getServer();
			StringBuilder sb = new StringBuilder("tormelin://");
			sb.Append(s.getAddress()).Append(':').Append(s.getPort());
			View view = o is View ? (View) o : o is ViewMember ? ((ViewMember) o).getView() : null;
			Project project = o is Project ? (Project) o : view == null ? null : view.getProject();
			if (project == null)
				return sb.ToString();
			sb.Append('/');
			if (idBased)
				sb.Append(project.getID()).Append(";scheme=id;ns=Project");
			else
				sb.Append(System.Uri.EscapeDataString(project.getName()));
			if (view == null)
				return sb.ToString();
			sb.Append('/');
			if (idBased)
				sb.Append(view.getID()).Append(";scheme=id;ns=View");
			else
			{
				ArrayList names = new ArrayList();
				for (View v = view; v != null; v = v.getParentView())
					names.Insert(0, System.Uri.EscapeDataString(v.getName()));
				sb.Append(string.Join("!", (string[]) names.ToArray(typeof(string))));
			}
			if (!(o is ViewMember))
				return sb.ToString();
			ViewMember m = (ViewMember) o;
			if (idBased)
			{
				sb.Append('/').Append(m.getID()).Append(";scheme=id;ns=").Append(m.getType().getName()).Append(";scope=full");
				return sb.ToString();
			}
			Item item = m as Item;
			ArrayList folders = new ArrayList();
			for (Folder f = item == null ? null : (m is Folder ? (Folder) m : item.getParentFolder()); f != null && f.getParentFolder() != null; f = f.getParentFolder())
				folders.Insert(0, System.Uri.EscapeDataString(f.getName()));
			foreach (string f in folders)
				sb.Append('/').Append(f);
			if (m is Folder)
				sb.Append('/');
			else if (m is File)
				sb.Append('/').Append(System.Uri.EscapeDataString(((File) m).getName()));
			else
			{
				Property descriptor = m.getType().getPrimaryDescriptor();
				string name = descriptor == null ? m.getDisplayName() : m.getStringValue(descriptor);
				sb.Append('/').Append(System.Uri.EscapeDataString(name ?? "")).Append(";ns=").Append(m.getType().getName()).Append(";scheme=name");
			}
			return sb.ToString();
		}
	}
}
