// Stands in for the server SDK: the small support classes (NetMonitor, CacheAgent,
// SupportedFeatures, BuildNumber, TormeLinTypes, Audit) and the registration of the core's SDK
// classes with the record factories. NetMonitor is a plain stand-in for the network monitor: it
// reports the commands of the in-process server (there is no network traffic to watch).
using System.Collections;
using com.tormelin.store;

namespace com.tormelin
{
	/// <summary>The client's view of server traffic: listeners for commands, message-broker
	/// messages and cache-agent requests.</summary>
	public sealed partial class NetMonitor
	{
		private static readonly ArrayList s_commandListeners = new ArrayList();
		private static readonly ArrayList s_mpxListeners = new ArrayList();
		private static readonly ArrayList s_cacheListeners = new ArrayList();
		private static bool s_console;

		private NetMonitor()
		{
		}

		/// <summary>Also writes each command to the console.</summary>
		public static void onConsole()
		{
			s_console = true;
		}

		public static void addServerCommandListener(events.ServerCommandListener l)
		{
			lock (s_commandListeners)
				if (!s_commandListeners.Contains(l))
					s_commandListeners.Add(l);
		}

		public static void removeServerCommandListener(events.ServerCommandListener l)
		{
			lock (s_commandListeners)
				s_commandListeners.Remove(l);
		}

		public static void addMPXMessageListener(events.MPXMessageListener l)
		{
			lock (s_mpxListeners)
				if (!s_mpxListeners.Contains(l))
					s_mpxListeners.Add(l);
		}

		public static void addCacheAgentListener(events.CacheAgentListener l)
		{
			lock (s_cacheListeners)
				if (!s_cacheListeners.Contains(l))
					s_cacheListeners.Add(l);
		}

		private static object[] copy(ArrayList list)
		{
			lock (list)
				return list.ToArray();
		}

		internal static void fireStart(events.ServerCommandEvent e)
		{
			foreach (events.ServerCommandListener l in copy(s_commandListeners))
				l.start(e);
		}

		internal static void fireEnd(events.ServerCommandEvent e)
		{
			if (s_console)
				System.Console.WriteLine("ServerCommand " + e.getCommandName() + "(" + e.getCommandID() + ") " + e.getCommandTime() + " msec");
			foreach (events.ServerCommandListener l in copy(s_commandListeners))
				l.end(e);
		}

		internal static void fireError(events.ServerCommandEvent e)
		{
			if (s_console)
				System.Console.WriteLine("ServerCommand " + e.getCommandName() + "(" + e.getCommandID() + ") failed: " + e.getError());
			foreach (events.ServerCommandListener l in copy(s_commandListeners))
				l.error(e);
		}

		internal static void fireMPX(events.MPXMessageEvent e)
		{
			foreach (events.MPXMessageListener l in copy(s_mpxListeners))
				l.received(e);
		}
	}

	/// <summary>A cache agent the client may fetch contents from.</summary>
	public partial class CacheAgent
	{
		private readonly string m_host;
		private readonly int m_port;

		internal CacheAgent(string host, int port)
		{
			m_host = host;
			m_port = port;
		}

		public virtual string getHostName() { return m_host; }
		public virtual int getPort() { return m_port; }
	}

	/// <summary>Which releases' features a server supports, from its revision level.</summary>
	public partial class SupportedFeatures
	{
		private readonly int m_level;

		internal SupportedFeatures(int level)
		{
			m_level = level;
		}

		public virtual bool supportsReleaseThirteenZeroFeatures() { return m_level >= 70; }
		public virtual bool supportsReleaseFourteenZeroUpdateThreeFeatures() { return m_level >= 76; }
		public virtual bool supportsReleaseFifteenZeroFeatures() { return m_level >= 80; }
		public virtual bool supportsReleaseSixteenZeroFeatures() { return m_level >= 85; }
	}

	public sealed partial class BuildNumber
	{
		private BuildNumber()
		{
		}

		/// <summary>The SDK's build.</summary>
		public static string getBuildString()
		{
			return Server.SERVER_BUILD;
		}
	}

	/// <summary>The server's types, with fields for the well-known ones (TypeCollection is one).</summary>
	public partial class TormeLinTypes : TormeLinCollection
	{
		public File.Type FILE;

		internal TormeLinTypes()
		{
		}
	}

	/// <summary>An entry of the audit log: which kind of object an action touched.</summary>
	public partial class Audit : Item
	{
		public new partial class Type : Item.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		internal Audit(Server server, Record record) : base(server, record)
		{
		}

		public virtual string getItemClass1Name() { return stringValue("ClassName"); }
		public virtual string getItemClass2Name() { return stringValue("ClassName2"); }
		public virtual string getItemClass3Name() { return stringValue("ClassName3"); }
	}

	public partial class Server
	{
		/// <summary>Makes an SDK object the one this connection gives out for its (new) record.</summary>
		internal void adopt(Record r, TypedResource o)
		{
			lock (m_cache)
				m_cache[r.id] = o;
		}
	}

	public partial class EnumeratedValue
	{
		/// <summary>The name of the item type a state value belongs to: its property's type, or
		/// for the SDK's constants (File.Status, ChangeRequest.Status, ...) the class declaring them.</summary>
		internal string ownerTypeName()
		{
			if (m_property != null)
				return m_property.getType().getName();
			System.Type declaring = GetType().DeclaringType;
			return declaring == null ? "" : declaring.Name;
		}
	}
}

namespace com.tormelin.store
{
	internal static partial class Factories
	{
		public delegate Item CreateNew(com.tormelin.Type type, Folder parent, View view);

		/// <summary>New (unsaved) items by item type name.</summary>
		public static readonly Hashtable newItems = new Hashtable();

		private static void registerCore()
		{
			kinds[Security.USER] = (Create) delegate(Server s, Record r) { return new User(s, r); };
			kinds[Security.GROUP] = (Create) delegate(Server s, Record r) { return new Group(s, r); };
			kinds[Project.KIND] = (Create) delegate(Server s, Record r) { return new Project(s, r); };
			kinds[View.KIND] = (Create) delegate(Server s, Record r) { return new View(s, r); };
			items["Folder"] = (Create) delegate(Server s, Record r) { return new Folder(s, r); };
			items["File"] = (Create) delegate(Server s, Record r) { return new File(s, r); };
			items["Audit"] = (Create) delegate(Server s, Record r) { return new Audit(s, r); };
			newItems["Folder"] = (CreateNew) delegate(com.tormelin.Type t, Folder p, View v) { return new Folder(t, p, v); };
			newItems["File"] = (CreateNew) delegate(com.tormelin.Type t, Folder p, View v) { return new File(t, p, v); };
			types["User"] = (Create) delegate(Server s, Record r) { return new User.Type(s, r); };
			types["Group"] = (Create) delegate(Server s, Record r) { return new Group.Type(s, r); };
			types["Project"] = (Create) delegate(Server s, Record r) { return new Project.Type(s, r); };
			types["View"] = (Create) delegate(Server s, Record r) { return new View.Type(s, r); };
			types["Folder"] = (Create) delegate(Server s, Record r) { return new Folder.Type(s, r); };
			types["File"] = (Create) delegate(Server s, Record r) { return new File.Type(s, r); };
			types["Audit"] = (Create) delegate(Server s, Record r) { return new Audit.Type(s, r); };
			properties[Schema.TEXT] = (Create) delegate(Server s, Record r) { return new TextProperty(s, r); };
			properties[Schema.INTEGER] = (Create) delegate(Server s, Record r) { return new IntegerProperty(s, r); };
			properties[Schema.LONG] = (Create) delegate(Server s, Record r) { return new LongIntegerProperty(s, r); };
			properties[Schema.DOUBLE] = (Create) delegate(Server s, Record r) { return new DoubleProperty(s, r); };
			properties[Schema.BOOLEAN] = (Create) delegate(Server s, Record r) { return new BooleanProperty(s, r); };
			properties[Schema.DATETIME] = (Create) delegate(Server s, Record r) { return new DateTimeProperty(s, r); };
			properties[Schema.DATE] = (Create) delegate(Server s, Record r) { return new DateProperty(s, r); };
			properties[Schema.TIMESPAN] = (Create) delegate(Server s, Record r) { return new TimeSpanProperty(s, r); };
			properties[Schema.ENUMERATED] = (Create) delegate(Server s, Record r) { return new EnumeratedProperty(s, r); };
			properties[Schema.OBJECT] = (Create) delegate(Server s, Record r) { return new ObjectProperty(s, r); };
			properties[Schema.OBJECT_ARRAY] = (Create) delegate(Server s, Record r) { return new ObjectArrayProperty(s, r); };
			properties[Schema.CONTENT] = (Create) delegate(Server s, Record r) { return new ContentProperty(s, r); };
			properties[Schema.BINARY] = (Create) delegate(Server s, Record r) { return new BinaryProperty(s, r); };
			properties[Schema.MAP] = (Create) delegate(Server s, Record r) { return new MapProperty(s, r); };
			properties[Schema.VECTOR] = (Create) delegate(Server s, Record r) { return new VectorProperty(s, r); };
			properties[Schema.FILE_STATUS] = (Create) delegate(Server s, Record r) { return new File.Type.StatusProperty(s, r); };
		}

		/// <summary>A new, unsaved item of a type in a folder.</summary>
		public static Item createNew(com.tormelin.Type type, Folder parent, View view)
		{
			ensure();
			CreateNew c = (CreateNew) newItems[type.getName()];
			if (c != null)
				return c(type, parent, view);
			return new Item(type, parent, view);
		}
	}
}
