// Stands in for the server SDK: com.tormelin.TormeLinClientOptions, the client's option settings
// ("Component::Name" keys with text values, "1"/"0" for flags), kept in the file
// ConfigFiles.getTormeLinXML() names.
using System.Collections;
using System.Xml;

namespace com.tormelin
{
	public partial class TormeLinClientOptions
	{
		private static TormeLinClientOptions s_default;

		private readonly Hashtable m_options = new Hashtable();
		private System.DateTime m_loaded = System.DateTime.MinValue;

		public TormeLinClientOptions()
		{
		}

		public static TormeLinClientOptions getDefault()
		{
			lock (typeof(TormeLinClientOptions))
			{
				if (s_default == null)
				{
					s_default = new TormeLinClientOptions();
					s_default.loadDefault();
				}
				return s_default;
			}
		}

		public static java.io.File getDefaultFile()
		{
			return ConfigFiles.getTormeLinXML();
		}

		/// <summary>Reads the options from the default file (none when it does not exist).</summary>
		public virtual void loadDefault()
		{
			lock (m_options)
			{
				m_options.Clear();
				string path = getDefaultFile().getPath();
				if (!System.IO.File.Exists(path))
					return;
				XmlDocument doc = new XmlDocument();
				doc.Load(path);
				foreach (XmlNode n in doc.DocumentElement.ChildNodes)
					if (n is XmlElement)
						m_options[((XmlElement) n).GetAttribute("key")] = n.InnerText;
				m_loaded = System.IO.File.GetLastWriteTimeUtc(path);
			}
		}

		/// <summary>Reads the file again when another program has changed it since.</summary>
		public virtual void reloadIfNeeded()
		{
			string path = getDefaultFile().getPath();
			if (System.IO.File.Exists(path) && System.IO.File.GetLastWriteTimeUtc(path) != m_loaded)
				loadDefault();
		}

		public virtual void save()
		{
			lock (m_options)
			{
				string path = getDefaultFile().getPath();
				try
				{
					System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
					XmlDocument doc = new XmlDocument();
					XmlElement root = doc.CreateElement("options");
					doc.AppendChild(root);
					ArrayList keys = new ArrayList(m_options.Keys);
					keys.Sort();
					foreach (string key in keys)
					{
						XmlElement e = doc.CreateElement("option");
						e.SetAttribute("key", key);
						e.InnerText = (string) m_options[key];
						root.AppendChild(e);
					}
					doc.Save(path);
					m_loaded = System.IO.File.GetLastWriteTimeUtc(path);
				}
				catch (System.IO.IOException e)
				{
					throw new java.io.IOException(e.Message, e);
				}
				catch (System.UnauthorizedAccessException e)
				{
					throw new java.io.IOException(e.Message, e);
				}
			}
		}

		public virtual string getOption(string key, string defaultValue)
		{
			lock (m_options)
			{
				string v = (string) m_options[key];
				return v ?? defaultValue;
			}
		}

		public virtual void setOption(string key, string value)
		{
			lock (m_options)
			{
				if (value == null)
					m_options.Remove(key);
				else
					m_options[key] = value;
			}
		}

		private bool flag(string key, bool defaultValue)
		{
			string v = getOption(key, null);
			if (v == null)
				return defaultValue;
			v = v.Trim();
			return v != "0" && string.Compare(v, "false", true) != 0;
		}

		private void setFlag(string key, bool value)
		{
			setOption(key, value ? "1" : "0");
		}

		// ---- file component ----

		public virtual bool getFileClearLocksOnCheckIn() { return flag("File Component::Clear Locks On Check-In", false); }
		public virtual bool getFileLockFilesExclusivelyOnCheckOut() { return flag("File Component::Lock Files Exclusively On Check-Out", false); }
		public virtual bool getFileMarkUnlockedFilesReadOnly() { return flag("File Component::Mark Unlocked Files Read Only", false); }
		public virtual bool getFilePerformEOLConversion() { return flag("File Component::Perform EOL Conversion", true); }
		public virtual bool getFileUseMD5ToCalculateStatus() { return flag("File Component::Use MD5 To Calculate Status", false); }
		public virtual bool getFileUseModifiedTimeStamp() { return flag("File Component::Use Modified Time Stamp", false); }
		public virtual bool getFolderUseModifiedTimeStamp() { return flag("Folder Component::Use Modified Time Stamp", false); }
		public virtual bool getFilePopupVisMergeAlways() { return flag("File Component::Popup VisMerge Always", true); }
		public virtual bool getFileUseAlternateCompare() { return flag("File Component::Use Alternate Compare", false); }
		public virtual bool getFileUseAlternateEditor() { return flag("File Component::Use Alternate Editor", false); }
		public virtual bool getFileUseAlternateMerge() { return flag("File Component::Use Alternate Merge", false); }
		public virtual string getFileComparePath() { return getOption("File Component::Compare Path", ""); }
		public virtual string getFileEditorPath() { return getOption("File Component::Editor Path", ""); }
		public virtual string getFileMergePath() { return getOption("File Component::Merge Path", ""); }
		public virtual string getFileCompareOptions() { return getOption("File Component::Compare Options", ""); }
		public virtual string getFileEditorOptions() { return getOption("File Component::Editor Options", ""); }
		public virtual string getFileMergeOptions() { return getOption("File Component::Merge Options", ""); }

		public virtual util.Encoding getFileDefaultEncoding()
		{
			util.Encoding e = util.Encoding.forName(getOption("File Component::Default Encoding", null));
			return e ?? util.Encoding.getDefaultTormeLinEncoding();
		}

		public virtual StatusMethod getDefaultStatusMethod()
		{
			int id;
			return int.TryParse(getOption("File Component::DefaultStatusMethod", "1").Trim(), out id) ? StatusMethod.fromID(id) : StatusMethod.CENTRAL;
		}

		/// <summary>The central status directory chosen, or null for the default one.</summary>
		public virtual string getCentralStatusDirectory()
		{
			string v = getOption("File Component::CentralStatusDir", null);
			return v == null || v.Trim().Length == 0 ? null : v;
		}

		// ---- workspace ----

		public virtual bool getWorkspaceChangeScopeFolder() { return flag("Workspace::Change Scope Folder", true); }
		public virtual bool getWorkspaceConfirmDelete() { return flag("Workspace::Confirm Delete", true); }
		public virtual bool getWorkspaceHistoryUTC() { return flag("Workspace::History UTC", false); }
		public virtual bool getWorkspaceLogCommandDetails() { return flag("Workspace::Log Command Details", false); }
		public virtual bool getWorkspaceLogErrors() { return flag("Workspace::Log Errors", true); }
		public virtual bool getWorkspaceLogEvents() { return flag("Workspace::Log Events", false); }
		public virtual bool getWorkspaceLogUIOperations() { return flag("Workspace::Log UI Operations", false); }
		public virtual bool getWorkspaceRestoreShortcuts() { return flag("Workspace::Restore Shortcuts", true); }

		public virtual int getWorkspaceLogThreshold()
		{
			int n;
			return int.TryParse(getOption("Workspace::Log Threshold", "10").Trim(), out n) ? n : 10;
		}

		// ---- per view and folder (this workstation's working folders) ----

		private static string viewKey(View view, string what)
		{
			return "View Component::" + what + "\\" + view.getServer().getRepositoryID().getCanonicalFormat() + "\\" + view.getID();
		}

		private static string folderKey(Folder folder, string what)
		{
			return "Folder Component::" + what + "\\" + folder.getServer().getRepositoryID().getCanonicalFormat() + "\\" + folder.getView().getID() + "\\" + folder.getID();
		}

		public virtual void setViewAlternatePath(View view, string path) { setOption(viewKey(view, "AlternatePath"), path); }
		public virtual void setViewAlternatePathEnabled(View view, bool enabled) { setFlag(viewKey(view, "AlternatePathEnabled"), enabled); }
		public virtual void setFolderAlternatePath(Folder folder, string path) { setOption(folderKey(folder, "AlternatePath"), path); }
		public virtual void setFolderAlternatePathEnabled(Folder folder, bool enabled) { setFlag(folderKey(folder, "AlternatePathEnabled"), enabled); }
		public virtual void setFolderUserVisible(Folder folder, bool visible) { setFlag(folderKey(folder, "UserVisible"), visible); }

		public virtual void setViewStatusMethodOverride(View view, StatusMethod method)
		{
			setOption(viewKey(view, "StatusMethod"), method == null ? null : method.m_id.ToString());
		}

		internal string viewAlternatePath(View view)
		{
			return flag(viewKey(view, "AlternatePathEnabled"), false) ? getOption(viewKey(view, "AlternatePath"), null) : null;
		}

		internal string folderAlternatePath(Folder folder)
		{
			return flag(folderKey(folder, "AlternatePathEnabled"), false) ? getOption(folderKey(folder, "AlternatePath"), null) : null;
		}

		internal bool folderUserVisible(Folder folder)
		{
			return flag(folderKey(folder, "UserVisible"), true);
		}

		internal StatusMethod viewStatusMethodOverride(View view)
		{
			string v = getOption(viewKey(view, "StatusMethod"), null);
			int id;
			return v != null && int.TryParse(v, out id) ? StatusMethod.fromID(id) : StatusMethod.DEFAULT;
		}

		/// <summary>The item chosen as the view's process item, or null.</summary>
		public virtual Item getProcessItem(View view)
		{
			int id;
			string v = getOption(viewKey(view, "ProcessItem"), null);
			if (v == null || !int.TryParse(v, out id))
				return null;
			return view.findViewMember(null, id) as Item;
		}

		public virtual void setProcessItem(Item item, View view)
		{
			setOption(viewKey(view, "ProcessItem"), item == null ? null : item.getID().ToString());
		}

		/// <summary>Takes the client settings a server's projects carry (the in-process server
		/// keeps none, so nothing changes).</summary>
		public static void fromStarFlowExtensions(Server server)
		{
		}
	}
}
