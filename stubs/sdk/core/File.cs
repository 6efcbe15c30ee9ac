// Stands in for the server SDK: com.tormelin.File, a file item whose revisions hold contents
// (kept by the in-process server in its contents folder) and whose status is computed from the
// working file and the revision recorded for it (see FileBasedStatusManager).
using System.Collections;
using com.tormelin.store;
using com.tormelin.exceptions;

namespace com.tormelin
{
	public partial class File : Item
	{
		/// <summary>A working file's state: codes as the File type's Status property.</summary>
		public sealed partial class Status : EnumeratedValue
		{
			public static readonly Status CURRENT = new Status(0, "Current");
			public static readonly Status MERGE = new Status(1, "Merge");
			public static readonly Status MODIFIED = new Status(2, "Modified");
			public static readonly Status OUT_OF_DATE = new Status(3, "Out of date");
			public static readonly Status MISSING = new Status(4, "Missing");
			public static readonly Status NEW = new Status(5, "Not in view");
			public static readonly Status UNKNOWN = new Status(6, "Unknown");

			private Status(int code, string name) : base(code, name)
			{
			}
		}

		public sealed partial class CharacterSet
		{
			public static readonly CharacterSet ASCII = new CharacterSet(0);
			public static readonly CharacterSet UNICODE = new CharacterSet(1);
			public static readonly CharacterSet BINARY = new CharacterSet(2);

			private readonly int m_id;

			private CharacterSet(int id)
			{
				m_id = id;
			}

			public int getID()
			{
				return m_id;
			}

			internal static CharacterSet fromID(int id)
			{
				return id == 2 ? BINARY : id == 1 ? UNICODE : ASCII;
			}
		}

		/// <summary>How a text file's line ends are written in working files.</summary>
		public sealed partial class EOLFormat
		{
			public static readonly EOLFormat CLIENT_DEFINED = new EOLFormat(0, null);
			public static readonly EOLFormat FIXED_CRLF = new EOLFormat(1, "\r\n");
			public static readonly EOLFormat FIXED_LF = new EOLFormat(2, "\n");
			public static readonly EOLFormat FIXED_CR = new EOLFormat(3, "\r");
			/// <summary>The line end of the platform the client runs on.</summary>
			public static readonly EOLFormat PLATFORM = new EOLFormat(4, null);

			private readonly int m_id;
			internal readonly string m_eol;

			private EOLFormat(int id, string eol)
			{
				m_id = id;
				m_eol = eol;
			}

			public int getID()
			{
				return m_id;
			}

			/// <summary>The format for an EOL sequence or option value ("\r\n", "crlf", "lf",
			/// "cr"); CLIENT_DEFINED for anything else.</summary>
			public static EOLFormat fromEOL(string eol)
			{
				switch (eol == null ? "" : eol.ToLowerInvariant())
				{
					case "\r\n": case "crlf": return FIXED_CRLF;
					case "\n": case "lf": return FIXED_LF;
					case "\r": case "cr": return FIXED_CR;
					default: return CLIENT_DEFINED;
				}
			}

			internal static EOLFormat fromID(int id)
			{
				switch (id)
				{
					case 1: return FIXED_CRLF;
					case 2: return FIXED_LF;
					case 3: return FIXED_CR;
					case 4: return PLATFORM;
					default: return CLIENT_DEFINED;
				}
			}

			/// <summary>The sequence to write, given the client's own.</summary>
			internal string sequence(string clientEOL)
			{
				return m_eol ?? clientEOL ?? System.Environment.NewLine;
			}
		}

		/// <summary>The operations custom triggers are told about.</summary>
		public sealed partial class Operation
		{
			public static readonly Operation CHECKIN = new Operation(1);
			public static readonly Operation CHECKOUT = new Operation(2);
			public static readonly Operation ATTACH_LABEL = new Operation(3);
			public static readonly Operation DETACH_LABEL = new Operation(4);

			internal readonly int m_id;

			private Operation(int id)
			{
				m_id = id;
			}
		}

		public new partial class Type : Item.Type
		{
			/// <summary>Marks a file not yet in the view (the client keys display choices by it).</summary>
			public static readonly object NEW_FILE = new object();
			/// <summary>Marks a file already in the view.</summary>
			public static readonly object EXISTING_FILE = new object();
			/// <summary>Marks either kind of file.</summary>
			public static readonly object NEW_OR_EXISTING_FILE = new object();

			/// <summary>The File type's Status property (computed on the client from the working file).</summary>
			public partial class StatusProperty : EnumeratedProperty
			{
				internal StatusProperty(Server server, Record record) : base(server, record)
				{
				}
			}

			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		/// <summary>A file's size, MD5 and time.</summary>
		public partial class Digest
		{
			internal long m_size;
			internal util.MD5 m_md5;
			internal util.DateTime m_time;

			internal Digest(long size, util.MD5 md5, util.DateTime time)
			{
				m_size = size;
				m_md5 = md5;
				m_time = time;
			}

			public virtual long getFileSize() { return m_size; }
			public virtual util.MD5 getFileMD5() { return m_md5; }
			public virtual util.DateTime getFileTime() { return m_time; }
		}

		/// <summary>Which revision of which object: an object id and revision number.</summary>
		public partial class Revision
		{
			private readonly int m_objectID;
			private readonly int m_revision;

			internal Revision(int objectID, int revision)
			{
				m_objectID = objectID;
				m_revision = revision;
			}

			public virtual int getObjectID() { return m_objectID; }
			public virtual int getRevisionNumber() { return m_revision; }
		}

		/// <summary>What is recorded for a working file: the revision it came from and the digest
		/// of the working file as written.</summary>
		public partial class WorkspaceSync
		{
			internal string m_repositoryID;
			internal int m_objectID;
			internal int m_revision;
			internal long m_size;
			internal util.MD5 m_md5;
			internal util.DateTime m_time;
			internal util.MD5 m_contentMD5;

			internal WorkspaceSync()
			{
			}

			public virtual Digest getFileDigest()
			{
				return new Digest(m_size, m_md5, m_time);
			}

			public virtual Revision getRevisionIdentifier()
			{
				return new Revision(m_objectID, m_revision);
			}
		}

		/// <summary>A sync record the client fills itself (e.g. to mark a working file current).</summary>
		public partial class SyncRecord : WorkspaceSync
		{
			public SyncRecord(util.GUID repositoryID)
			{
				m_repositoryID = repositoryID == null ? null : repositoryID.getCanonicalFormat();
			}

			/// <summary>Takes the file's object, revision and content digest.</summary>
			public virtual void initFromFile(File file)
			{
				m_objectID = file.getObjectID();
				m_revision = file.getRevisionNumber();
				m_contentMD5 = file.getMD5();
				m_md5 = file.getMD5();
				m_size = file.contentSize();
				m_time = file.getModifiedTime();
			}

			public virtual void setFileMD5(util.MD5 md5) { m_md5 = md5; }
			public virtual void setFileSize(long size) { m_size = size; }
			public virtual void setFileTime(util.DateTime time) { m_time = time; }
			public virtual void setRevisionNumber(int revision) { m_revision = revision; }
		}

		/// <summary>A sync record kept for a web cache workspace.</summary>
		public partial class WebCacheWorkSpaceSync : WorkspaceSync
		{
			internal WebCacheWorkSpaceSync()
			{
			}

			public virtual void setFileTime(util.DateTime time) { m_time = time; }
		}

		internal File(Server server, Record record) : base(server, record)
		{
		}

		internal File(com.tormelin.Type type, Folder parent, View view) : base(type, parent, view)
		{
		}

		// ---- names ----

		public virtual string getName()
		{
			return stringValue("Name");
		}

		public virtual void setName(string name)
		{
			stage("Name", name);
		}

		public virtual void setDescription(string description)
		{
			stage("Description", description);
		}

		public override string getDisplayName()
		{
			return getName() ?? "";
		}

		public virtual string getExtension()
		{
			string name = getName() ?? "";
			int dot = name.LastIndexOf('.');
			return dot < 0 ? "" : name.Substring(dot + 1);
		}

		/// <summary>The working file's full path.</summary>
		public virtual string getFullName()
		{
			Folder f = getParentFolder();
			return System.IO.Path.Combine(f == null ? "" : f.getPath(), getName() ?? "");
		}

		public virtual bool isBinary()
		{
			return intValue("Charset") == CharacterSet.BINARY.getID();
		}

		public virtual EOLFormat getEOLFormat()
		{
			object v = raw("EOL");
			return v == null ? null : EOLFormat.fromID(System.Convert.ToInt32(v));
		}

		public virtual bool getUsesKeywords()
		{
			return boolValue("UseKeywords");
		}

		internal override object computed(string name, out bool found)
		{
			found = true;
			switch (name)
			{
				case "Status":
					return getStatus().getCode();
				case "LocalPath":
				case "Path":
					return getFullName();
				case "LocalFileExists":
					return System.IO.File.Exists(getFullName());
				case "LocalSize":
					return getWorkingFileSize();
				case "LocalTimeStamp":
					util.DateTime t = getWorkingFileModifiedTime();
					return t == null ? null : (object) t.toSystem();
				case "WorkingFileExecutable":
					return util.Platform.isExecutable(getFullName());
			}
			return base.computed(name, out found);
		}

		// ---- contents ----

		internal string contentKey()
		{
			return stringValue("Content");
		}

		internal long contentSize()
		{
			object v = raw("FileSize");
			return v == null ? 0 : System.Convert.ToInt64(v);
		}

		/// <summary>The MD5 of the revision's content.</summary>
		public virtual util.MD5 getMD5()
		{
			object v = raw("MD5");
			return v is byte[] ? new util.MD5((byte[]) v) : null;
		}

		internal byte[] readContent()
		{
			return repo().readContent(contentKey());
		}

		// ---- working file ----

		public virtual bool isWorkingFileAvailable()
		{
			return System.IO.File.Exists(getFullName());
		}

		public virtual long getWorkingFileSize()
		{
			System.IO.FileInfo f = new System.IO.FileInfo(getFullName());
			return f.Exists ? f.Length : 0;
		}

		public virtual util.DateTime getWorkingFileModifiedTime()
		{
			System.IO.FileInfo f = new System.IO.FileInfo(getFullName());
			return f.Exists ? new util.DateTime(f.LastWriteTimeUtc) : null;
		}

		/// <summary>The working file's state, worked out now from the file on disk and the
		/// revision recorded for it: CURRENT (same revision as the view's, unchanged), MODIFIED
		/// (same revision, edited), OUT_OF_DATE (older revision, unchanged), MERGE (older
		/// revision, edited), MISSING (no working file), NEW (not in the view) or UNKNOWN (a
		/// working file with no record that differs from the view's revision).</summary>
		public virtual Status getStatus()
		{
			if (isNew())
				return Status.NEW;
			string path = getFullName();
			if (!System.IO.File.Exists(path))
				return Status.MISSING;
			java.io.File working = new java.io.File(path);
			FileBasedStatusManager manager = getView().getFileStatusManager();
			WorkspaceSync sync = manager.getStatusInformation(working, getCaseSensitive());
			util.MD5 tip = getMD5();
			if (sync == null)
			{
				util.MD5 actual = StatusFiles.md5Of(path);
				return tip != null && tip.Equals(actual) ? Status.CURRENT : Status.UNKNOWN;
			}
			bool modified = StatusFiles.differs(path, sync);
			bool current = (sync.m_objectID == getObjectID() && sync.m_revision == getRevisionNumber())
				|| (sync.m_revision == 0 && sync.m_contentMD5 != null && sync.m_contentMD5.Equals(tip))
				|| (sync.m_contentMD5 != null && sync.m_contentMD5.Equals(tip) && sync.m_objectID == getObjectID() && sync.m_revision > getRevisionNumber());
			if (current)
				return modified ? Status.MODIFIED : Status.CURRENT;
			return modified ? Status.MERGE : Status.OUT_OF_DATE;
		}

		private bool getCaseSensitive()
		{
			return m_server.getClientContext().getCaseSensitiveFileNames();
		}

		/// <summary>Status is worked out on each getStatus; nothing is cached to refresh.</summary>
		public virtual void updateStatus()
		{
		}

		/// <summary>After a merge the working file holds the view's revision plus local edits:
		/// records the view's revision for it, so its status becomes MODIFIED.</summary>
		public virtual void updateStatusAfterMerge()
		{
			FileBasedStatusManager manager = getView().getFileStatusManager();
			java.io.File working = new java.io.File(getFullName());
			WorkspaceSync sync = manager.getStatusInformation(working, getCaseSensitive()) ?? new SyncRecord(getServer().getRepositoryID());
			sync.m_objectID = getObjectID();
			sync.m_revision = getRevisionNumber();
			sync.m_contentMD5 = getMD5();
			manager.setStatusInformation(sync, working, getCaseSensitive());
		}

		/// <summary>Records a working file as holding this revision, as written.</summary>
		internal void recordSync(java.io.File working)
		{
			SyncRecord sync = new SyncRecord(getServer().getRepositoryID());
			sync.m_objectID = getObjectID();
			sync.m_revision = getRevisionNumber();
			sync.m_contentMD5 = getMD5();
			StatusFiles.fillDigest(sync, working.getPath());
			getView().getFileStatusManager().setStatusInformation(sync, working, getCaseSensitive());
		}

		/// <summary>The lock the logged-on user holds (as a LockType).</summary>
		public virtual LockType getMyLockType()
		{
			MyLock mine = myLock();
			if (mine == MyLock.EXCLUSIVELY_LOCKED_BY_ME)
				return LockType.EXCLUSIVE;
			if (mine == MyLock.NON_EXCLUSIVELY_LOCKED_BY_ME)
				return LockType.NON_EXCLUSIVE;
			return LockType.UNLOCKED;
		}

		public virtual bool deleteLocalFile(java.io.File file)
		{
			if (!System.IO.File.Exists(file.getPath()))
				return false;
			System.IO.File.SetAttributes(file.getPath(), System.IO.FileAttributes.Normal);
			System.IO.File.Delete(file.getPath());
			deleteSyncInfo(file);
			return true;
		}

		public virtual void deleteSyncInfo(java.io.File file)
		{
			getView().getFileStatusManager().deleteStatusInformation(file, getCaseSensitive());
		}

		/// <summary>The revision the working file was checked out from (the base a check-out merge
		/// brings this revision's changes in over), or null when none is recorded for it.</summary>
		public virtual File getMergeVersion()
		{
			WorkspaceSync sync = getView().getFileStatusManager().getStatusInformation(new java.io.File(getFullName()), getCaseSensitive());
			if (sync == null || sync.m_objectID != getObjectID())
				return null;
			return (File) getFromHistory(sync.m_revision);
		}

		public virtual LocalFileSystemPropertyProvider getLocalFileSystemPropertyProvider()
		{
			return new LocalFileSystemPropertyProvider(this);
		}
	}

	/// <summary>Values the client computes from a file's working file (status, local path, ...).
	/// They are computed on each read, so clearing forgets nothing.</summary>
	public partial class LocalFileSystemPropertyProvider
	{
		private readonly File m_file;

		internal LocalFileSystemPropertyProvider(File file)
		{
			m_file = file;
		}

		public virtual void clear()
		{
		}
	}
}
