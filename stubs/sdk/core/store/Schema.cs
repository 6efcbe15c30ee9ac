// Stands in for the server SDK's server: the repository's schema (item types, their properties and
// enumerated values, kept as records of kinds "type", "property" and "enum") and the contents a
// new repository starts with: the types the client handles and one administrator account
// (user name Administrator, password Administrator).
using System.Collections;

namespace com.tormelin.store
{
	internal static partial class Schema
	{
		/// <summary>Counts changes to property definitions (types cache their property lists by it).</summary>
		public static int version;

		public const string SERVER = "server";
		public const string TYPE = "type";
		public const string PROPERTY = "property";
		public const string ENUM = "enum";

		// Property kinds (the "Kind" value of a property record); each maps to a Property class
		// (see Factories).
		public const string TEXT = "Text";
		public const string INTEGER = "Integer";
		public const string LONG = "LongInteger";
		public const string DOUBLE = "Double";
		public const string BOOLEAN = "Boolean";
		public const string DATETIME = "DateTime";
		public const string DATE = "Date";
		public const string TIMESPAN = "TimeSpan";
		public const string ENUMERATED = "Enumerated";
		public const string OBJECT = "Object";
		public const string OBJECT_ARRAY = "ObjectArray";
		public const string CONTENT = "Content";
		public const string BINARY = "Binary";
		public const string MAP = "Map";
		public const string VECTOR = "Vector";
		public const string FILE_STATUS = "FileStatus";

		/// <summary>The one record of kind "server": repository-wide settings and rights.</summary>
		public static Record serverRecord(Repository repo)
		{
			lock (Repository.sync)
			{
				Record r = repo.findOne(SERVER, "Name", "Server");
				if (r == null)
				{
					r = repo.create(SERVER, null);
					r.set("Name", "Server");
				}
				return r;
			}
		}

		public static Record type(Repository repo, string name)
		{
			return name == null ? null : repo.findOne(TYPE, "Name", name);
		}

		/// <summary>Defines an item type (or any typed resource's type) when it does not exist yet.
		/// <paramref name="baseName"/> names the type whose properties it inherits (null for none).
		/// Component types are those the client shows as tabs of item lists.</summary>
		public static Record defineType(Repository repo, string name, string displayName, string baseName, bool component)
		{
			lock (Repository.sync)
			{
				Record t = type(repo, name);
				if (t == null)
				{
					t = repo.create(TYPE, null);
					t.set("Name", name);
					t.set("DisplayName", displayName);
					t.set("Base", baseName);
					t.set("Component", component);
					t.set("GUID", System.Guid.NewGuid().ToString("B").ToUpperInvariant());
				}
				return t;
			}
		}

		/// <summary>Defines a property of a type when the type has none of that name yet.
		/// <paramref name="options"/> are name/value pairs stored on the property record, e.g.
		/// "Required", true, "MaxLength", 80, "TypeOfValue", "User", "MultiSelect", true,
		/// "Calculated", "server", "UserModifiable", false, "Default", raw value.</summary>
		public static Record defineProperty(Repository repo, string typeName, string name, string displayName, string kind, params object[] options)
		{
			lock (Repository.sync)
			{
				foreach (Record p in repo.find(PROPERTY, "Owner", typeName))
					if (p.str("Name") == name)
						return p;
				Record r = repo.create(PROPERTY, null);
				version++;
				r.set("Owner", typeName);
				r.set("Name", name);
				r.set("DisplayName", displayName);
				r.set("Kind", kind);
				for (int i = 0; i + 1 < options.Length; i += 2)
					r.set((string) options[i], options[i + 1]);
				return r;
			}
		}

		/// <summary>Adds an enumerated value to a property when it has none with that code.</summary>
		public static Record defineEnum(Repository repo, Record property, int code, string name, params object[] options)
		{
			lock (Repository.sync)
			{
				foreach (Record e in repo.find(ENUM, "Property", property.id))
					if (e.num("Code") == code)
						return e;
				Record r = repo.create(ENUM, null);
				r.set("Property", property.id);
				r.set("Code", code);
				r.set("Name", name);
				r.set("SortOrder", code);
				r.set("Enabled", true);
				for (int i = 0; i + 1 < options.Length; i += 2)
					r.set((string) options[i], options[i + 1]);
				return r;
			}
		}

		/// <summary>The property records of a type, its base types' first, in definition order.</summary>
		public static ArrayList propertiesOf(Repository repo, string typeName)
		{
			ArrayList chain = new ArrayList();
			for (Record t = type(repo, typeName); t != null && !chain.Contains(t); t = type(repo, t.str("Base")))
				chain.Insert(0, t);
			ArrayList result = new ArrayList();
			foreach (Record t in chain)
				result.AddRange(repo.find(PROPERTY, "Owner", t.str("Name")));
			return result;
		}

		/// <summary>True when the type is <paramref name="baseName"/> or derives from it.</summary>
		public static bool isA(Repository repo, string typeName, string baseName)
		{
			for (Record t = type(repo, typeName); t != null; t = type(repo, t.str("Base")))
				if (t.str("Name") == baseName)
					return true;
			return false;
		}

		public static ArrayList enumsOf(Repository repo, Record property)
		{
			ArrayList list = repo.find(ENUM, "Property", property.id);
			list.Sort(new SortOrder());
			return list;
		}

		private sealed class SortOrder : IComparer
		{
			public int Compare(object x, object y)
			{
				return ((Record) x).num("SortOrder").CompareTo(((Record) y).num("SortOrder"));
			}
		}

		/// <summary>Fills a new repository: the schema and the administrator account.</summary>
		public static void createDefaults(Repository repo)
		{
			Record server = serverRecord(repo);
			server.set("MinimumPasswordLength", 0);
			Record all = Security.createGroup(repo, Security.ALL_USERS, 0);
			Record admins = Security.createGroup(repo, Security.ADMINISTRATORS, all.id);
			Security.createUser(repo, "Administrator", "Administrator", "Administrator", new int[] { admins.id });
			defineCoreTypes(repo);
		}

		/// <summary>The core's types and properties (run on every open, so new definitions reach
		/// repositories made before them).</summary>
		public static void defineCoreTypes(Repository repo)
		{
			// Accounts and containers.
			defineType(repo, "User", "User", null, false);
			defineProperty(repo, "User", "ID", "ID", INTEGER, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "User", "Name", "Name", TEXT);
			defineProperty(repo, "User", "LogOnName", "Logon Name", TEXT);
			defineProperty(repo, "User", "EmailAddress", "Email Address", TEXT);
			defineType(repo, "Group", "Group", null, false);
			defineProperty(repo, "Group", "ID", "ID", INTEGER, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "Group", "Name", "Name", TEXT);
			defineType(repo, "Project", "Project", null, false);
			defineProperty(repo, "Project", "ID", "ID", INTEGER, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "Project", "Name", "Name", TEXT, "Required", true, "MaxLength", 254);
			defineProperty(repo, "Project", "Description", "Description", TEXT, "MaxLength", 2000);
			defineProperty(repo, "Project", "MarkUnlockedFilesReadOnly", "Mark Unlocked Files Read Only", BOOLEAN);
			defineProperty(repo, "Project", "RequireLockForCheckin", "Require Lock For Check-in", BOOLEAN);
			defineProperty(repo, "Project", "ForceCheckinReason", "Force Check-in Reason", BOOLEAN);
			defineProperty(repo, "Project", "ProcessRequired", "Process Item Required", BOOLEAN);
			defineProperty(repo, "Project", "ProcessSelectRequirement", "Process Select Requirement", BOOLEAN);
			defineProperty(repo, "Project", "KWFileExt", "Keyword Expansion File Extensions", TEXT);
			defineProperty(repo, "Project", "CreateCheckinChangePackage", "Create Check-in Change Package", BOOLEAN, "Default", true);
			foreach (string editor in new string[] { "File", "CR", "Task", "Topic", "Req" })
			{
				defineProperty(repo, "Project", "DisplayAlt" + editor + "Editor", "Display Alternate " + editor + " Editor", BOOLEAN);
				defineProperty(repo, "Project", "Alt" + editor + "EditorPath", "Alternate " + editor + " Editor Path", TEXT);
			}
			defineType(repo, "View", "View", null, false);
			defineProperty(repo, "View", "ID", "ID", INTEGER, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "View", "Name", "Name", TEXT, "Required", true, "MaxLength", 254);
			defineProperty(repo, "View", "Description", "Description", TEXT, "MaxLength", 2000);
			defineProperty(repo, "View", "ShareFlags", "Share Flags", INTEGER);
			defineProperty(repo, "View", "DefaultPath", "Default Working Folder", TEXT);

			// The members of views: common properties, then folders and files.
			defineType(repo, "ViewMember", "View Member", null, false);
			defineProperty(repo, "ViewMember", "ID", "Item ID", INTEGER, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "ViewMember", "ViewID", "View ID", INTEGER, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "ViewMember", "RootObjectID", "Root Object ID", INTEGER, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "ViewMember", "DotNotation", "Branch Revision", TEXT, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "ViewMember", "RevisionNumber", "Revision", INTEGER, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "ViewMember", "CreatedTime", "Created Time", DATETIME, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "ViewMember", "CreatedUserID", "Created By", OBJECT, "TypeOfValue", "User", "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "ViewMember", "ModifiedTime", "Modified Time", DATETIME, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "ViewMember", "ModifiedUserID", "Modified By", OBJECT, "TypeOfValue", "User", "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "ViewMember", "Comment", "Revision Comment", TEXT, "MaxLength", 2000);
			defineProperty(repo, "ViewMember", "ItemDeletedUserID", "Deleted By", OBJECT, "TypeOfValue", "User", "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "ViewMember", "ItemDeletedTime", "Deleted Time", DATETIME, "Calculated", "server", "UserModifiable", false);
			defineType(repo, "Item", "Item", "ViewMember", false);
			defineProperty(repo, "Item", "ReadStatus", "Read Status", BOOLEAN, "Calculated", "server");
			defineProperty(repo, "Item", "Bookmark", "Flag", BOOLEAN, "Calculated", "server");
			defineProperty(repo, "Item", "ExclusiveLocker", "Exclusive Locker", OBJECT, "TypeOfValue", "User", "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "Item", "NonExclusiveLockers", "Non-Exclusive Lockers", OBJECT_ARRAY, "TypeOfValue", "User", "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "Item", "AttachmentCount", "Attachment Count", INTEGER, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "Item", "AttachmentIDs", "Attachment IDs", OBJECT_ARRAY, "TypeOfValue", "Content", "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "Item", "AttachmentNames", "Attachment Names", TEXT, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "Item", "NotificationIDs", "Notification List", OBJECT_ARRAY, "TypeOfValue", "User");

			defineType(repo, "Folder", "Folder", "Item", true);
			Record folder = type(repo, "Folder");
			folder.set("PrimaryDescriptor", "Name");
			defineProperty(repo, "Folder", "Name", "Name", TEXT, "Required", true, "MaxLength", 254, "PrimaryDescriptor", true, "Descriptor", true);
			defineProperty(repo, "Folder", "Description", "Description", TEXT, "MaxLength", 2000);
			defineProperty(repo, "Folder", "WorkingFolder", "Working Folder", TEXT);
			defineProperty(repo, "Folder", "ExcludeFlags", "Exclude Flags", INTEGER);
			defineProperty(repo, "Folder", "ExcludeSpec", "Exclude List", TEXT);

			defineType(repo, "File", "File", "Item", true);
			Record file = type(repo, "File");
			file.set("PrimaryDescriptor", "Name");
			file.set("SecondaryDescriptor", "Description");
			file.set("StatusProperty", "Status");
			defineProperty(repo, "File", "Name", "Name", TEXT, "Required", true, "MaxLength", 254, "PrimaryDescriptor", true, "Descriptor", true);
			defineProperty(repo, "File", "Description", "Description", TEXT, "MaxLength", 2000, "Descriptor", true);
			Record status = defineProperty(repo, "File", "Status", "Status", FILE_STATUS, "Calculated", "client", "UserModifiable", false);
			defineEnum(repo, status, 0, "Current");
			defineEnum(repo, status, 1, "Merge");
			defineEnum(repo, status, 2, "Modified");
			defineEnum(repo, status, 3, "Out of date");
			defineEnum(repo, status, 4, "Missing");
			defineEnum(repo, status, 5, "Not in view");
			defineEnum(repo, status, 6, "Unknown");
			Record eol = defineProperty(repo, "File", "EOL", "End of Line", ENUMERATED);
			defineEnum(repo, eol, 0, "Client-defined");
			defineEnum(repo, eol, 1, "Fixed CR/LF");
			defineEnum(repo, eol, 2, "Fixed LF");
			defineEnum(repo, eol, 3, "Fixed CR");
			Record charset = defineProperty(repo, "File", "Charset", "Character Set", ENUMERATED);
			defineEnum(repo, charset, 0, "ASCII");
			defineEnum(repo, charset, 1, "Unicode");
			defineEnum(repo, charset, 2, "Binary");
			defineProperty(repo, "File", "UseKeywords", "Keyword Expansion", BOOLEAN);
			defineProperty(repo, "File", "Executable", "Executable", BOOLEAN);
			defineProperty(repo, "File", "ContentVersion", "Content Version", INTEGER, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "File", "MD5", "MD5", BINARY, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "File", "FileSize", "Size", LONG, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "File", "Modified", "Time Stamp", DATETIME, "Calculated", "server", "UserModifiable", false);
			defineProperty(repo, "File", "LocalPath", "Working File", TEXT, "Calculated", "client", "UserModifiable", false);
			defineProperty(repo, "File", "Path", "Working File Path", TEXT, "Calculated", "client", "UserModifiable", false);
			defineProperty(repo, "File", "LocalFileExists", "Working File Exists", BOOLEAN, "Calculated", "client", "UserModifiable", false);
			defineProperty(repo, "File", "LocalSize", "Working File Size", LONG, "Calculated", "client", "UserModifiable", false);
			defineProperty(repo, "File", "LocalTimeStamp", "Working File Time Stamp", DATETIME, "Calculated", "client", "UserModifiable", false);
			defineProperty(repo, "File", "WorkingFileExecutable", "Working File Executable", BOOLEAN, "Calculated", "client", "UserModifiable", false);

			// The process-item types the client handles; sdk-process adds their properties
			// (Repository.Created / Opened).
			foreach (string[] t in new string[][] {
				new string[] { "ChangeRequest", "Change Request" }, new string[] { "Task", "Task" },
				new string[] { "Topic", "Topic" }, new string[] { "Requirement", "Requirement" },
				new string[] { "Story", "Story" }, new string[] { "Sprint", "Sprint" },
				new string[] { "Plan", "Plan" }, new string[] { "Test", "Test" },
				new string[] { "TestRun", "Test Run" }, new string[] { "Concept", "Concept" },
				new string[] { "Whiteboard", "Whiteboard" }, new string[] { "Audit", "Audit" } })
				defineType(repo, t[0], t[1], "Item", true);
			// The stock process types have the same component GUIDs in every repository.
			foreach (string[] g in new string[][] {
				new string[] { "ChangeRequest", "{809AEC40-1917-4520-889D-D2F7C5A44253}" }, new string[] { "Task", "{AA57FF56-B3EE-4268-ABAE-17180B4241A1}" },
				new string[] { "Topic", "{D8522E0E-0976-4469-B6B6-B2A789440E30}" }, new string[] { "Requirement", "{40A91048-2086-41B7-B22C-248FA983BD95}" } })
				if (type(repo, g[0]).str("GUID") != g[1])
					type(repo, g[0]).set("GUID", g[1]);
			Record audit = type(repo, "Audit");
			audit.set("PrimaryDescriptor", "Event");
			audit.set("SecondaryDescriptor", "Item");
			defineProperty(repo, "Audit", "Event", "Event", TEXT, "Calculated", "server", "UserModifiable", false, "PrimaryDescriptor", true, "Descriptor", true);
			foreach (string n in new string[] { "", "2", "3" })
			{
				defineProperty(repo, "Audit", n.Length == 0 ? "Item" : "Item " + n, n.Length == 0 ? "Item" : "Item " + n, TEXT, "Calculated", "server", "UserModifiable", false, "Descriptor", n.Length == 0);
				defineProperty(repo, "Audit", "ObjectID" + n, "Object ID" + (n.Length == 0 ? "" : " " + n), INTEGER, "Calculated", "server", "UserModifiable", false);
				defineProperty(repo, "Audit", "ClassName" + n, "Class Name" + (n.Length == 0 ? "" : " " + n), TEXT, "Calculated", "server", "UserModifiable", false);
			}
			defineType(repo, "ChangePackage", "Change Package", "ViewMember", true);
			defineType(repo, "Change", "Change", null, false);
			defineType(repo, "Trace", "Trace", "ViewMember", true);
			defineType(repo, "Label", "Label", null, false);
			defineType(repo, "PromotionState", "Promotion State", null, false);
			defineType(repo, "WorkRecord", "Work Record", null, false);
			defineType(repo, "Content", "Content", null, false);
		}
	}

	/// <summary>Creates the SDK object for a record. The core registers its classes; sdk-process
	/// adds its own in registerProcess (a partial method it implements in process/).</summary>
	internal static partial class Factories
	{
		public delegate TypedResource Create(Server server, Record record);

		/// <summary>By record kind (user, group, project, view, type, property, ...).</summary>
		public static readonly Hashtable kinds = new Hashtable();
		/// <summary>Member records by item type name (File, Folder, ChangeRequest, ...).</summary>
		public static readonly Hashtable items = new Hashtable();
		/// <summary>Type records by type name.</summary>
		public static readonly Hashtable types = new Hashtable();
		/// <summary>Property records by property kind.</summary>
		public static readonly Hashtable properties = new Hashtable();

		static partial void registerProcess();

		private static bool s_ready;

		public static void ensure()
		{
			lock (kinds)
			{
				if (s_ready)
					return;
				s_ready = true;
				registerCore();
				registerProcess();
			}
		}

		public static TypedResource create(Server server, Record r)
		{
			ensure();
			Create c;
			switch (r.kind)
			{
				case ViewMember.KIND:
					c = (Create) items[r.type];
					if (c == null)
						c = Schema.isA(server.repo(), r.type, "Item") ? (Create) delegate(Server s, Record x) { return new Item(s, x); } : delegate(Server s, Record x) { return new ViewMember(s, x); };
					return c(server, r);
				case Schema.TYPE:
					c = (Create) types[r.str("Name")];
					if (c == null)
						c = Schema.isA(server.repo(), r.str("Name"), "Item") ? (Create) delegate(Server s, Record x) { return new Item.Type(s, x); } : Schema.isA(server.repo(), r.str("Name"), "ViewMember") ? (Create) delegate(Server s, Record x) { return new ViewMember.Type(s, x); } : delegate(Server s, Record x) { return new Type(s, x); };
					return c(server, r);
				case Schema.PROPERTY:
					c = (Create) properties[r.str("Kind")];
					if (c == null)
						c = delegate(Server s, Record x) { return new Property(s, x); };
					return c(server, r);
				default:
					c = (Create) kinds[r.kind];
					if (c == null)
						throw new exceptions.SDKRuntimeException("No SDK class for records of kind " + r.kind);
					return c(server, r);
			}
		}
	}
}
