// Stands in for the server SDK: com.tormelin.StatusMethod and FileBasedStatusManager, which keep
// what revision each working file holds. Per folder, the records of a working folder live in its
// ".sbas" subfolder; centrally, one file per working folder in the central status directory.
using System.Collections;
using System.Xml;

namespace com.tormelin
{
	/// <summary>Where working-file records are kept: beside the files or in a central directory.</summary>
	public sealed partial class StatusMethod
	{
		public static readonly StatusMethod DEFAULT = new StatusMethod(0);
		public static readonly StatusMethod CENTRAL = new StatusMethod(1);
		public static readonly StatusMethod PER_FOLDER = new StatusMethod(2);

		private static StatusMethod s_default = CENTRAL;
		private static string s_centralDirectory;

		internal readonly int m_id;

		private StatusMethod(int id)
		{
			m_id = id;
		}

		internal static StatusMethod fromID(int id)
		{
			return id == 2 ? PER_FOLDER : id == 1 ? CENTRAL : DEFAULT;
		}

		public static StatusMethod getDefaultStatusMethod()
		{
			return s_default;
		}

		public static void setDefaultStatusMethod(StatusMethod method)
		{
			if (method != null && method != DEFAULT)
				s_default = method;
		}

		public static string getCentralStatusDirectory()
		{
			return s_centralDirectory ?? ConfigFiles.getDefaultCentralStatusDirectory().getPath();
		}

		public static void setCentralStatusDirectory(string directory)
		{
			s_centralDirectory = directory;
		}

		public override string ToString()
		{
			return m_id.ToString();
		}
	}

	/// <summary>Reads and writes the records of working files (WorkspaceSync) by the status method.</summary>
	public partial class FileBasedStatusManager
	{
		private readonly StatusMethod m_method;

		internal FileBasedStatusManager(StatusMethod method)
		{
			m_method = method;
		}

		/// <summary>The record of a working file, or null when none is kept.</summary>
		public virtual File.WorkspaceSync getStatusInformation(java.io.File file, bool caseSensitive)
		{
			lock (StatusFiles.sync)
			{
				Hashtable records = StatusFiles.read(store(file), caseSensitive);
				return (File.WorkspaceSync) records[StatusFiles.key(file, caseSensitive)];
			}
		}

		public virtual void setStatusInformation(File.WorkspaceSync sync, java.io.File file, bool caseSensitive)
		{
			if (sync == null)
				return;
			lock (StatusFiles.sync)
			{
				string store = this.store(file);
				Hashtable records = StatusFiles.read(store, caseSensitive);
				records[StatusFiles.key(file, caseSensitive)] = sync;
				StatusFiles.write(store, records);
			}
		}

		public virtual void deleteStatusInformation(java.io.File file, bool caseSensitive)
		{
			lock (StatusFiles.sync)
			{
				string store = this.store(file);
				Hashtable records = StatusFiles.read(store, caseSensitive);
				if (records.Contains(StatusFiles.key(file, caseSensitive)))
				{
					records.Remove(StatusFiles.key(file, caseSensitive));
					StatusFiles.write(store, records);
				}
			}
		}

		/// <summary>The file holding the records of the working file's folder.</summary>
		private string store(java.io.File file)
		{
			string folder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(file.getPath()));
			if (m_method == StatusMethod.PER_FOLDER)
				return System.IO.Path.Combine(System.IO.Path.Combine(folder, ".sbas"), "status.xml");
			return System.IO.Path.Combine(StatusMethod.getCentralStatusDirectory(), global::com.tormelin.store.Repository.md5Hex(System.Text.Encoding.UTF8.GetBytes(folder.ToLowerInvariant())) + ".xml");
		}
	}

	/// <summary>The files of working-file records (an XML list of records by file name).</summary>
	internal static class StatusFiles
	{
		public static readonly object sync = new object();

		public static string key(java.io.File file, bool caseSensitive)
		{
			string name = System.IO.Path.GetFileName(file.getPath());
			return caseSensitive ? name : name.ToLowerInvariant();
		}

		public static Hashtable read(string path, bool caseSensitive)
		{
			Hashtable records = new Hashtable();
			if (!System.IO.File.Exists(path))
				return records;
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			foreach (XmlNode n in doc.DocumentElement.ChildNodes)
			{
				XmlElement e = n as XmlElement;
				if (e == null)
					continue;
				File.SyncRecord r = new File.SyncRecord(null);
				r.m_repositoryID = e.GetAttribute("repository");
				r.m_objectID = int.Parse(e.GetAttribute("object"));
				r.m_revision = int.Parse(e.GetAttribute("revision"));
				r.m_size = long.Parse(e.GetAttribute("size"));
				r.m_md5 = util.MD5.fromHex(e.GetAttribute("md5"));
				r.m_contentMD5 = util.MD5.fromHex(e.GetAttribute("content"));
				r.m_time = new util.DateTime(new System.DateTime(long.Parse(e.GetAttribute("time")), System.DateTimeKind.Utc));
				string name = e.GetAttribute("name");
				records[caseSensitive ? name : name.ToLowerInvariant()] = r;
			}
			return records;
		}

		public static void write(string path, Hashtable records)
		{
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("status");
			doc.AppendChild(root);
			foreach (DictionaryEntry entry in records)
			{
				File.WorkspaceSync r = (File.WorkspaceSync) entry.Value;
				XmlElement e = doc.CreateElement("file");
				e.SetAttribute("name", (string) entry.Key);
				e.SetAttribute("repository", r.m_repositoryID ?? "");
				e.SetAttribute("object", r.m_objectID.ToString());
				e.SetAttribute("revision", r.m_revision.ToString());
				e.SetAttribute("size", r.m_size.ToString());
				e.SetAttribute("md5", r.m_md5 == null ? "" : r.m_md5.toHex());
				e.SetAttribute("content", r.m_contentMD5 == null ? "" : r.m_contentMD5.toHex());
				e.SetAttribute("time", (r.m_time == null ? System.DateTime.MinValue : r.m_time.toSystem()).Ticks.ToString());
				root.AppendChild(e);
			}
			doc.Save(path);
		}

		public static util.MD5 md5Of(string path)
		{
			return util.MD5.ofBytes(System.IO.File.ReadAllBytes(path));
		}

		/// <summary>Fills a record's digest from the working file as it is now.</summary>
		public static void fillDigest(File.WorkspaceSync sync, string path)
		{
			System.IO.FileInfo f = new System.IO.FileInfo(path);
			sync.m_size = f.Length;
			sync.m_time = new util.DateTime(f.LastWriteTimeUtc);
			sync.m_md5 = md5Of(path);
		}

		/// <summary>True when the working file is not the one recorded: another size, or other
		/// contents (compared when the time differs or the MD5 option asks for it).</summary>
		public static bool differs(string path, File.WorkspaceSync sync)
		{
			System.IO.FileInfo f = new System.IO.FileInfo(path);
			if (f.Length != sync.m_size)
				return true;
			if (sync.m_time != null && f.LastWriteTimeUtc == sync.m_time.toSystem()
				&& !TormeLinClientOptions.getDefault().getFileUseMD5ToCalculateStatus())
				return false;
			return sync.m_md5 == null || !sync.m_md5.Equals(md5Of(path));
		}
	}
}
