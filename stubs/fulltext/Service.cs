// Stands in for the full-text search server's HTTP side: its SOAP web service (SOAP 1.1,
// RPC/encoded: listRepositories, listSearchableTypes, searchFiltered, the calls the search plug-in
// makes), its shortcut servlet and, at the plug-in's help address, a blank placeholder page, behind
// Basic authentication with the server's accounts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using com.tormelin;

namespace fulltext
{
	internal sealed class Service
	{
		public const string TYPES_NS = "http://webservices.search.example";
		/// <summary>The proxy reads replies in this namespace, leading blanks and all.</summary>
		public const string RESPONSE_NS = "  urn:FullTextSearch";
		public const string SHORTCUT_PATH = "/gantry/shortcut";
		public const string HELP_PATH = "/gantry/help/index.html";
		private const string ENVELOPE_NS = "http://schemas.xmlsoap.org/soap/envelope/";
		private const string ENCODING_NS = "http://schemas.xmlsoap.org/soap/encoding/";

		private readonly HttpListener m_listener = new HttpListener();
		private readonly ItemIndex m_index;

		public Service(int port, ItemIndex index)
		{
			m_index = index;
			m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			m_listener.AuthenticationSchemes = AuthenticationSchemes.Basic;
			m_listener.Realm = "Search";
		}

		public void start()
		{
			m_listener.Start();
		}

		/// <summary>Answers requests one at a time, for as long as the process runs.</summary>
		public void run()
		{
			while (true)
			{
				HttpListenerContext ctx = m_listener.GetContext();
				try
				{
					handle(ctx);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(e);
				}
				finally
				{
					ctx.Response.Close();
				}
			}
		}

		private void handle(HttpListenerContext ctx)
		{
			HttpListenerBasicIdentity id = (HttpListenerBasicIdentity) ctx.User.Identity;
			Server server;
			try
			{
				server = m_index.logOn(id.Name, id.Password);
			}
			catch (com.tormelin.exceptions.ServerException e)
			{
				ctx.Response.StatusCode = 401;
				ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"Search\"");
				write(ctx.Response, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(e.getMessage()));
				return;
			}
			try
			{
				if (ctx.Request.HttpMethod == "POST")
					soap(ctx, server);
				else if (ctx.Request.Url.AbsolutePath == SHORTCUT_PATH)
					shortcut(ctx, server);
				else if (ctx.Request.Url.AbsolutePath == HELP_PATH)
					write(ctx.Response, "text/html; charset=utf-8", Encoding.UTF8.GetBytes("<html><head><title></title></head><body></body></html>"));
				else
				{
					ctx.Response.StatusCode = 404;
					write(ctx.Response, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Not found: " + ctx.Request.Url.AbsolutePath));
				}
			}
			finally
			{
				server.disconnect();
			}
		}

		private static void write(HttpListenerResponse response, string contentType, byte[] body)
		{
			response.ContentType = contentType;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
		}

		// ---- SOAP ----

		private void soap(HttpListenerContext ctx, Server server)
		{
			XmlReader r = XmlReader.Create(ctx.Request.InputStream);
			r.MoveToContent();
			r.ReadStartElement("Envelope", ENVELOPE_NS);
			r.MoveToContent();
			if (r.LocalName == "Header" && r.NamespaceURI == ENVELOPE_NS)
				r.Skip();
			r.MoveToContent();
			r.ReadStartElement("Body", ENVELOPE_NS);
			r.MoveToContent();
			string method = r.NodeType == XmlNodeType.Element ? r.LocalName : "";
			object result;
			System.Type resultType;
			try
			{
				if (method == "listRepositories")
				{
					SearchResultBean repository = new SearchResultBean();
					repository.serverId = ItemIndex.serverID(server);
					repository.objectId = repository.serverId;
					repository.displayName = m_index.getHost() + ":" + m_index.getPort();
					repository.properties = new SearchResultPropertyBean[] {
						new SearchResultPropertyBean("Address", m_index.getHost()),
						new SearchResultPropertyBean("Port", m_index.getPort().ToString()) };
					SearchResultsBean list = new SearchResultsBean();
					list.results = new SearchResultBean[] { repository };
					list.totalHits = 1;
					result = list;
					resultType = typeof(SearchResultsBean);
				}
				else if (method == "listSearchableTypes")
				{
					List<NativeTypeBean> types = new List<NativeTypeBean>();
					foreach (Item.Type t in ItemIndex.searchableTypes(server))
					{
						NativeTypeBean b = new NativeTypeBean();
						b.id = ItemIndex.TYPE_PREFIX + t.getName();
						b.name = t.getDisplayName();
						types.Add(b);
					}
					result = types.ToArray();
					resultType = typeof(NativeTypeBean[]);
				}
				else if (method == "searchFiltered")
				{
					object[] args = (object[]) serializer(method, TYPES_NS,
						"query", typeof(string), "filter", typeof(FilterBean), "startIndex", typeof(int), "pageSize", typeof(int))
						.Deserialize(r, ENCODING_NS);
					result = search(server, (string) args[0], (FilterBean) args[1], (int) args[2], (int) args[3]);
					resultType = typeof(SearchResultsBean);
				}
				else
					throw new QueryException("The service does not offer \"" + method + "\".");
			}
			catch (QueryException e)
			{
				fault(ctx.Response, "soap:Client", e.Message);
				return;
			}
			MemoryStream reply = new MemoryStream();
			XmlWriter w = XmlWriter.Create(reply, new XmlWriterSettings { Encoding = new UTF8Encoding(false) });
			w.WriteStartDocument();
			w.WriteStartElement("soap", "Envelope", ENVELOPE_NS);
			w.WriteAttributeString("xmlns", "soapenc", null, ENCODING_NS);
			w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
			w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
			w.WriteStartElement("Body", ENVELOPE_NS);
			w.WriteAttributeString("encodingStyle", ENVELOPE_NS, ENCODING_NS);
			serializer(method + "Response", RESPONSE_NS, method + "Return", resultType).Serialize(w, new object[] { result }, null, ENCODING_NS);
			w.WriteEndElement();
			w.WriteEndElement();
			w.Flush();
			write(ctx.Response, "text/xml; charset=utf-8", reply.ToArray());
		}

		private SearchResultsBean search(Server server, string query, FilterBean filter, int startIndex, int pageSize)
		{
			List<KeyValuePair<SearchResultBean, int>> hits = m_index.search(server, Query.parse(query), filter);
			SearchResultsBean page = new SearchResultsBean();
			page.totalHits = hits.Count;
			int start = Math.Max(0, Math.Min(startIndex, hits.Count));
			int count = Math.Max(0, Math.Min(pageSize, hits.Count - start));
			page.results = new SearchResultBean[count];
			for (int i = 0; i < count; i++)
			{
				// Scores run from 1 for the best match down, relative to it.
				page.results[i] = hits[start + i].Key;
				page.results[i].score = (double) hits[start + i].Value / hits[0].Value;
			}
			return page;
		}

		private static readonly Dictionary<string, XmlSerializer> s_serializers = new Dictionary<string, XmlSerializer>();

		/// <summary>Reads or writes the RPC element of one call: its parts, SOAP-encoded.</summary>
		private static XmlSerializer serializer(string element, string ns, params object[] parts)
		{
			XmlSerializer s;
			if (s_serializers.TryGetValue(element, out s))
				return s;
			XmlReflectionMember[] members = new XmlReflectionMember[parts.Length / 2];
			for (int i = 0; i < members.Length; i++)
			{
				members[i] = new XmlReflectionMember();
				members[i].MemberName = (string) parts[2 * i];
				members[i].MemberType = (System.Type) parts[2 * i + 1];
			}
			SoapReflectionImporter importer = new SoapReflectionImporter();
			importer.IncludeType(typeof(SearchResultBean));
			importer.IncludeType(typeof(SearchResultPropertyBean));
			importer.IncludeType(typeof(NativeTypeBean));
			XmlMembersMapping mapping = importer.ImportMembersMapping(element, ns, members, true, true, false);
			s = XmlSerializer.FromMappings(new XmlMapping[] { mapping })[0];
			s_serializers[element] = s;
			return s;
		}

		private static void fault(HttpListenerResponse response, string code, string message)
		{
			MemoryStream reply = new MemoryStream();
			XmlWriter w = XmlWriter.Create(reply, new XmlWriterSettings { Encoding = new UTF8Encoding(false) });
			w.WriteStartDocument();
			w.WriteStartElement("soap", "Envelope", ENVELOPE_NS);
			w.WriteStartElement("Body", ENVELOPE_NS);
			w.WriteStartElement("Fault", ENVELOPE_NS);
			w.WriteElementString("faultcode", code);
			w.WriteElementString("faultstring", message);
			w.WriteEndElement();
			w.WriteEndElement();
			w.WriteEndElement();
			w.Flush();
			response.StatusCode = 500;
			write(response, "text/xml; charset=utf-8", reply.ToArray());
		}

		// ---- shortcut servlet ----

		/// <summary>The shortcut file (as the client writes and reads them) that opens one item:
		/// its server, project, view, type, folder and the item selected.</summary>
		private void shortcut(HttpListenerContext ctx, Server server)
		{
			System.Collections.Specialized.NameValueCollection q = ctx.Request.QueryString;
			Project project = server.findProject(int.Parse(q["project"]));
			View view = null;
			foreach (View v in project.getViews())
				if (v.getID() == int.Parse(q["view"]))
					view = v;
			com.tormelin.Type type = server.getTypes().find(q["type"]);
			Item item = (Item) view.findViewMember(type, int.Parse(q["item"]));
			Folder folder = item.getParentFolder();
			MemoryStream reply = new MemoryStream();
			XmlWriter w = XmlWriter.Create(reply, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true });
			w.WriteStartDocument();
			w.WriteStartElement("tormelinshortcut");
			w.WriteAttributeString("version", "1.0");
			w.WriteStartElement("projectshortcut");
			element(w, "server", "host", m_index.getHost(), "endpoint", m_index.getPort().ToString(), "protocol", ServerInfo.TCPConnection.typeCode.ToString());
			element(w, "project", "id", project.getID().ToString(), "name", project.getName());
			element(w, "view", "id", view.getID().ToString(), "name", view.getName());
			w.WriteStartElement("component");
			w.WriteAttributeString("guid", type.getComponentGUID().getCanonicalFormat());
			w.WriteAttributeString("name", type.getDisplayName());
			w.WriteAttributeString("fullscope", "no");
			w.WriteAttributeString("viewtype", "list");
			element(w, "selectedfolder", "id", folder.getItemID().ToString(), "name", folder.getName());
			w.WriteStartElement("selecteditems");
			element(w, "item", "id", item.getItemID().ToString(), "name", item.getDisplayName());
			w.WriteEndDocument();
			w.Flush();
			write(ctx.Response, "text/xml; charset=utf-8", reply.ToArray());
		}

		private static void element(XmlWriter w, string name, params string[] attributes)
		{
			w.WriteStartElement(name);
			for (int i = 0; i < attributes.Length; i += 2)
				w.WriteAttributeString(attributes[i], attributes[i + 1]);
			w.WriteEndElement();
		}
	}
}
