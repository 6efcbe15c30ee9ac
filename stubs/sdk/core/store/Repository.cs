// Stands in for the server SDK's server: the repository the in-process server keeps, one generic
// store of typed records persisted as XML (repository.xml) plus a folder of file-revision contents,
// in the folder named by TORMELIN_SERVER_HOME (default: tormelin-server under the user's
// application data), so a second start sees what the first one made.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace com.tormelin.store
{
	/// <summary>One stored object: an id, a kind (user, project, view, member, object, ...), a
	/// type name (the item type for items), its current values and, for versioned kinds, the list
	/// of revisions (each a snapshot of the values).</summary>
	internal sealed class Record
	{
		public readonly int id;
		public readonly string kind;
		public string type;
		public Hashtable values = new Hashtable();
		public ArrayList revisions;

		/// <summary>When the record last changed (a process-wide clock, for refresh questions).</summary>
		public long stamp;
		private static long s_clock;

		public Record(int id, string kind, string type)
		{
			this.id = id;
			this.kind = kind;
			this.type = type;
			touch();
		}

		public void touch()
		{
			stamp = System.Threading.Interlocked.Increment(ref s_clock);
		}

		public object get(string name)
		{
			return values[name];
		}

		public void set(string name, object value)
		{
			if (value == null)
				values.Remove(name);
			else
				values[name] = value;
			touch();
		}

		public string str(string name)
		{
			object v = values[name];
			return v == null ? null : v.ToString();
		}

		public int num(string name)
		{
			object v = values[name];
			return v == null ? 0 : Convert.ToInt32(v);
		}

		public int num(string name, int dflt)
		{
			object v = values[name];
			return v == null ? dflt : Convert.ToInt32(v);
		}

		public bool flag(string name)
		{
			object v = values[name];
			return v != null && Convert.ToBoolean(v);
		}

		public DateTime time(string name)
		{
			object v = values[name];
			return v is DateTime ? (DateTime) v : DateTime.MinValue;
		}

		public int[] ints(string name)
		{
			object v = values[name];
			return v is int[] ? (int[]) v : new int[0];
		}

		public string[] strs(string name)
		{
			object v = values[name];
			return v is string[] ? (string[]) v : new string[0];
		}

		/// <summary>The revision snapshot with the given revision number, or null.</summary>
		public Hashtable revision(int number)
		{
			if (revisions == null)
				return null;
			foreach (Hashtable r in revisions)
				if (Convert.ToInt32(r[Repository.REVISION]) == number)
					return r;
			return null;
		}

		public Hashtable lastRevision()
		{
			return revisions == null || revisions.Count == 0 ? null : (Hashtable) revisions[revisions.Count - 1];
		}
	}

	/// <summary>The repository: records by id, persisted after each change. Every access holds
	/// <see cref="sync"/> (one lock for the process).</summary>
	internal sealed class Repository
	{
		public const string HOME_VARIABLE = "TORMELIN_SERVER_HOME";
		public const string REVISION = "RevisionNumber";
		public const string MODIFIED_TIME = "ModifiedTime";
		public const string MODIFIED_BY = "ModifiedUserID";
		public const string DOT_NOTATION = "DotNotation";
		public const string COMMENT = "Comment";

		public static readonly object sync = new object();
		private static readonly Hashtable s_open = new Hashtable();

		private readonly string m_home;
		private readonly Hashtable m_records = new Hashtable();
		/// <summary>View members, apart: a new item's member has the id of its object (its
		/// item id is its object id in the view it was made in).</summary>
		private readonly Hashtable m_members = new Hashtable();
		private int m_nextId = 1;
		private Guid m_guid;
		private bool m_loading;

		/// <summary>Hooks run once on a new, empty repository after the core has made its
		/// types (sdk-process adds its properties and data here).</summary>
		public static event Action<Repository> Created;
		/// <summary>Hooks run each time a repository is opened (after Created on a new one).</summary>
		public static event Action<Repository> Opened;

		public static string homeFolder()
		{
			string home = Environment.GetEnvironmentVariable(HOME_VARIABLE);
			if (home == null || home.Length == 0)
				home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "tormelin-server");
			return Path.GetFullPath(home);
		}

		/// <summary>The repository in the folder TORMELIN_SERVER_HOME names now, for one more
		/// connection. It is read from disk when no connection holds it (a server start).</summary>
		public static Repository open()
		{
			return open(homeFolder());
		}

		public static Repository open(string home)
		{
			lock (sync)
			{
				Repository repo = (Repository) s_open[home];
				if (repo == null)
				{
					repo = new Repository(home);
					repo.load();
					s_open[home] = repo;
				}
				repo.m_connections++;
				return repo;
			}
		}

		/// <summary>A connection lets go of the repository; with none left it is written out
		/// and dropped (the server stops).</summary>
		public void release()
		{
			lock (sync)
			{
				if (--m_connections > 0)
					return;
				save();
				if (s_open[m_home] == this)
					s_open.Remove(m_home);
			}
		}

		private int m_connections;

		private Repository(string home)
		{
			m_home = home;
		}

		public string home { get { return m_home; } }

		public Guid guid { get { return m_guid; } }

		private string dataFile { get { return Path.Combine(m_home, "repository.xml"); } }

		public string contentFolder { get { return Path.Combine(m_home, "contents"); } }

		public string mailFolder { get { return Path.Combine(m_home, "mail"); } }

		private void load()
		{
			Directory.CreateDirectory(m_home);
			Directory.CreateDirectory(contentFolder);
			bool created = !System.IO.File.Exists(dataFile);
			Factories.ensure();
			m_loading = true;
			try
			{
				if (created)
				{
					m_guid = Guid.NewGuid();
					Schema.createDefaults(this);
					if (Created != null)
						Created(this);
				}
				else
					read();
				Schema.defineCoreTypes(this);
				if (Opened != null)
					Opened(this);
			}
			finally
			{
				m_loading = false;
			}
			save();
		}

		// ---- records ----

		public Record create(string kind, string type)
		{
			lock (sync)
			{
				Record r = new Record(m_nextId++, kind, type);
				table(kind)[r.id] = r;
				return r;
			}
		}

		/// <summary>A new view member with the id of the object it is the first member of.</summary>
		public Record createMember(string type, Record obj)
		{
			lock (sync)
			{
				if (m_members.ContainsKey(obj.id))
					return create(MEMBER, type);
				Record r = new Record(obj.id, MEMBER, type);
				m_members[r.id] = r;
				return r;
			}
		}

		private const string MEMBER = "member";

		private Hashtable table(string kind)
		{
			return kind == MEMBER ? m_members : m_records;
		}

		/// <summary>The record with that id; a view member only when no other record has it
		/// (ask for members by kind).</summary>
		public Record get(int id)
		{
			lock (sync)
			{
				return (Record) (m_records[id] ?? m_members[id]);
			}
		}

		public Record get(int id, string kind)
		{
			Record r;
			lock (sync)
				r = (Record) table(kind)[id];
			return r != null && r.kind == kind ? r : null;
		}

		/// <summary>The record an object reference (a property value, an ACL entry) names: the
		/// view member when the id is an item's, else the record of that id.</summary>
		public Record getReferenced(int id)
		{
			lock (sync)
			{
				Record r = (Record) m_records[id];
				return r == null || r.kind == "object" ? (Record) m_members[id] ?? r : r;
			}
		}

		public void remove(Record r)
		{
			lock (sync)
			{
				table(r.kind).Remove(r.id);
			}
		}

		/// <summary>All records of a kind, in id order.</summary>
		public ArrayList find(string kind)
		{
			lock (sync)
			{
				ArrayList result = new ArrayList();
				foreach (Record r in table(kind).Values)
					if (r.kind == kind)
						result.Add(r);
				result.Sort(new IdOrder());
				return result;
			}
		}

		/// <summary>Records of a kind whose value <paramref name="name"/> equals
		/// <paramref name="value"/> (compared as text, ignoring case for strings when asked).</summary>
		public ArrayList find(string kind, string name, object value)
		{
			ArrayList result = new ArrayList();
			foreach (Record r in find(kind))
				if (sameValue(r.get(name), value))
					result.Add(r);
			return result;
		}

		public Record findOne(string kind, string name, object value)
		{
			ArrayList all = find(kind, name, value);
			return all.Count == 0 ? null : (Record) all[0];
		}

		public static bool sameValue(object a, object b)
		{
			if (a == null || b == null)
				return a == null && b == null;
			if (a is string || b is string)
				return a.ToString() == b.ToString();
			if (a is IConvertible && b is IConvertible && !(a is DateTime) && !(b is DateTime))
			{
				try
				{
					return Convert.ToDouble(a) == Convert.ToDouble(b);
				}
				catch (Exception)
				{
				}
			}
			return a.Equals(b);
		}

		/// <summary>A named counter kept in the repository (item numbers and the like).</summary>
		public int nextNumber(string counter)
		{
			lock (sync)
			{
				Record r = findOne("counter", "Name", counter);
				if (r == null)
				{
					r = create("counter", null);
					r.set("Name", counter);
				}
				int n = r.num("Value") + 1;
				r.set("Value", n);
				return n;
			}
		}

		/// <summary>Adds a revision to a versioned record: a copy of its current values with the
		/// revision number, time, user and comment, and makes it the current values.</summary>
		public Hashtable addRevision(Record r, int userID, string comment)
		{
			lock (sync)
			{
				if (r.revisions == null)
					r.revisions = new ArrayList();
				Hashtable last = r.lastRevision();
				int number = last == null ? 1 : Convert.ToInt32(last[REVISION]) + 1;
				r.set(REVISION, number);
				r.set(MODIFIED_TIME, DateTime.UtcNow);
				r.set(MODIFIED_BY, userID);
				r.set(COMMENT, comment);
				r.set(DOT_NOTATION, (r.str("~DotPrefix") ?? "1.") + (number - r.num("~BranchBase") - 1));
				Hashtable snapshot = new Hashtable();
				foreach (DictionaryEntry e in r.values)
					if (!(e.Key is string && ((string) e.Key).StartsWith("~")))
						snapshot[e.Key] = copy(e.Value);
				r.revisions.Add(snapshot);
				return snapshot;
			}
		}

		private static object copy(object v)
		{
			return v is Array ? ((Array) v).Clone() : v;
		}

		// ---- contents ----

		/// <summary>Stores the bytes as a content (named by their MD5) and returns its key.</summary>
		public string storeContent(byte[] data)
		{
			string key = md5Hex(data);
			string path = contentPath(key);
			if (!System.IO.File.Exists(path))
			{
				Directory.CreateDirectory(contentFolder);
				System.IO.File.WriteAllBytes(path, data);
			}
			return key;
		}

		public string contentPath(string key)
		{
			return Path.Combine(contentFolder, key);
		}

		public byte[] readContent(string key)
		{
			return key == null ? new byte[0] : System.IO.File.ReadAllBytes(contentPath(key));
		}

		public static string md5Hex(byte[] data)
		{
			using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
			{
				byte[] hash = md5.ComputeHash(data);
				StringBuilder sb = new StringBuilder();
				foreach (byte b in hash)
					sb.Append(b.ToString("x2"));
				return sb.ToString();
			}
		}

		// ---- persistence ----

		/// <summary>Writes the whole repository to disk (called after each change).</summary>
		public void save()
		{
			lock (sync)
			{
				if (m_loading)
					return;
				XmlDocument doc = new XmlDocument();
				XmlElement root = doc.CreateElement("repository");
				root.SetAttribute("guid", m_guid.ToString());
				root.SetAttribute("next", m_nextId.ToString());
				doc.AppendChild(root);
				ArrayList all = new ArrayList(m_records.Values);
				all.AddRange(m_members.Values);
				all.Sort(new IdOrder());
				foreach (Record r in all)
				{
					XmlElement e = doc.CreateElement("record");
					e.SetAttribute("id", r.id.ToString());
					e.SetAttribute("kind", r.kind);
					if (r.type != null)
						e.SetAttribute("type", r.type);
					writeValues(doc, e, r.values);
					if (r.revisions != null)
						foreach (Hashtable rev in r.revisions)
						{
							XmlElement re = doc.CreateElement("rev");
							writeValues(doc, re, rev);
							e.AppendChild(re);
						}
					root.AppendChild(e);
				}
				string tmp = dataFile + ".tmp";
				doc.Save(tmp);
				if (System.IO.File.Exists(dataFile))
					System.IO.File.Delete(dataFile);
				System.IO.File.Move(tmp, dataFile);
			}
		}

		private void read()
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(dataFile);
			XmlElement root = doc.DocumentElement;
			m_guid = new Guid(root.GetAttribute("guid"));
			m_nextId = int.Parse(root.GetAttribute("next"));
			foreach (XmlNode n in root.ChildNodes)
			{
				XmlElement e = n as XmlElement;
				if (e == null || e.Name != "record")
					continue;
				Record r = new Record(int.Parse(e.GetAttribute("id")), e.GetAttribute("kind"), e.HasAttribute("type") ? e.GetAttribute("type") : null);
				readValues(e, r.values);
				foreach (XmlNode c in e.ChildNodes)
					if (c is XmlElement && c.Name == "rev")
					{
						if (r.revisions == null)
							r.revisions = new ArrayList();
						Hashtable rev = new Hashtable();
						readValues((XmlElement) c, rev);
						r.revisions.Add(rev);
					}
				table(r.kind)[r.id] = r;
			}
		}

		private static void writeValues(XmlDocument doc, XmlElement parent, Hashtable values)
		{
			ArrayList keys = new ArrayList(values.Keys);
			keys.Sort();
			foreach (string key in keys)
			{
				object v = values[key];
				if (v == null)
					continue;
				XmlElement e = doc.CreateElement("v");
				e.SetAttribute("n", key);
				string t;
				string text;
				if (v is string) { t = "s"; text = (string) v; }
				else if (v is int) { t = "i"; text = v.ToString(); }
				else if (v is long) { t = "l"; text = v.ToString(); }
				else if (v is double) { t = "d"; text = ((double) v).ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
				else if (v is bool) { t = "b"; text = v.ToString(); }
				else if (v is DateTime) { t = "t"; text = ((DateTime) v).Ticks.ToString(); }
				else if (v is byte[]) { t = "x"; text = Convert.ToBase64String((byte[]) v); }
				else if (v is int[]) { t = "ia"; text = join((int[]) v); }
				else if (v is string[])
				{
					t = "sa";
					text = null;
					foreach (string s in (string[]) v)
					{
						XmlElement se = doc.CreateElement("s");
						se.InnerText = s ?? "";
						e.AppendChild(se);
					}
				}
				else throw new InvalidOperationException("cannot store a value of " + v.GetType());
				e.SetAttribute("t", t);
				if (text != null)
					e.InnerText = text;
				parent.AppendChild(e);
			}
		}

		private static void readValues(XmlElement parent, Hashtable values)
		{
			foreach (XmlNode n in parent.ChildNodes)
			{
				XmlElement e = n as XmlElement;
				if (e == null || e.Name != "v")
					continue;
				string text = e.InnerText;
				object v;
				switch (e.GetAttribute("t"))
				{
					case "i": v = int.Parse(text); break;
					case "l": v = long.Parse(text); break;
					case "d": v = double.Parse(text, System.Globalization.CultureInfo.InvariantCulture); break;
					case "b": v = bool.Parse(text); break;
					case "t": v = new DateTime(long.Parse(text), DateTimeKind.Utc); break;
					case "x": v = Convert.FromBase64String(text); break;
					case "ia": v = split(text); break;
					case "sa":
						ArrayList l = new ArrayList();
						foreach (XmlNode c in e.ChildNodes)
							if (c is XmlElement)
								l.Add(c.InnerText);
						v = (string[]) l.ToArray(typeof(string));
						break;
					default: v = text; break;
				}
				values[e.GetAttribute("n")] = v;
			}
		}

		private static string join(int[] a)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < a.Length; i++)
			{
				if (i > 0)
					sb.Append(',');
				sb.Append(a[i]);
			}
			return sb.ToString();
		}

		private static int[] split(string s)
		{
			if (s.Length == 0)
				return new int[0];
			string[] parts = s.Split(',');
			int[] a = new int[parts.Length];
			for (int i = 0; i < a.Length; i++)
				a[i] = int.Parse(parts[i]);
			return a;
		}

		private sealed class IdOrder : IComparer
		{
			public int Compare(object x, object y)
			{
				return ((Record) x).id.CompareTo(((Record) y).id);
			}
		}
	}
}
