/*
 * Describes an icon as an image name plus one of three things: an index into that image, a file
 * extension, or file and local flags. It also caches icons for custom item types.
 * getCustomTypeIconInfo looks up a type in a static map keyed by read state, repository ID and
 * type name. On a miss it loads the type's icon files, and it falls back to shared default tree or
 * list icons when there are none. The cache and the defaults are static, so every caller shares
 * them.
 */
namespace com.elrevia.tormelin.gui.view {
	public class IconInfo {
		string m_name;
		string m_fileExtension;
		int m_index;
		bool m_isFileType;
		bool m_isLocal;
		const string DEFAULT_TREE_ICON = "DefaultTreeComponent.gif";
		const string DEFAULT_LIST_ICON = "DefaultListComponent.gif";
		/// <summary>
		/// Static fields initialize in text order, so the cache and both default icons exist before
		/// any lookup runs.
		/// </summary>
		static com.elrevia.tormelin.gui.util.ObjectMap m_typeToIconInfo = new com.elrevia.tormelin.gui.util.ObjectMap();
		static IconInfo m_defaultList = new IconInfo(DEFAULT_LIST_ICON);
		static IconInfo m_defaultTree = new IconInfo(DEFAULT_TREE_ICON);
		/// <summary>
		/// For example, an unread type "Defect" in repository ID "R1" gives the key
		/// "UnreadR1Defect", and the read form gives "R1Defect".
		/// </summary>
		static string getCustomIconKey(com.tormelin.Type type, bool unread) => "" + (unread ? "Unread" : "") + type.getServer().getRepositoryID() + type.getName();

		public IconInfo(string name, int index) {
		m_name = "";
		m_fileExtension = "";
		m_index = 0;
		m_isFileType = false;
		m_isLocal = false;
		m_name = name;
			m_index = index;
		}

		public IconInfo(string fileName, string fileExtension) {
		m_name = "";
		m_fileExtension = "";
		m_index = 0;
		m_isFileType = false;
		m_isLocal = false;
		m_name = fileName;
			m_fileExtension = fileExtension;
			m_index = 0;
			m_isFileType = true;
		}

		public IconInfo(string name, bool isFile, bool isLocal) {
		m_name = "";
		m_fileExtension = "";
		m_index = 0;
		m_isFileType = false;
		m_isLocal = false;
		m_name = name;
			m_index = 0;
			m_isFileType = isFile;
			m_isLocal = isLocal;
		}

		/// <summary>
		/// The name-only form sets its index to -1, unlike the indexed form. The default tree and
		/// list icons are built this way.
		/// </summary>
		public IconInfo(string name) {
		m_name = "";
		m_fileExtension = "";
		m_index = 0;
		m_isFileType = false;
		m_isLocal = false;
		m_name = name;
			m_index = -1;
		}

	public static IconInfo getCustomTypeIconInfo(com.tormelin.Type type, bool unread)
	{
		string key = getCustomIconKey(type, unread);
		IconInfo iO = (IconInfo)m_typeToIconInfo.get(key);
		// On a miss, both the read and the unread key get filled, so a later call with either flag
		// hits the cache without loading files again.
		if (iO == null)
		{
			java.io.File[] files = com.elrevia.tormelin.gui.model.customlayout.RendererUtils.getIconFiles(type);
			// With no first icon file, the type falls back to the shared default tree or list
			// icon, chosen by SDKTypeUtils.isTreeType. The same instance is stored under both
			// keys.
			if (files == null || files[0] == null)
			{
				if (com.elrevia.tormelin.gui.model.SDKTypeUtils.isTreeType(type))
				{
					iO = m_defaultTree;
				}
				else
				{
					iO = m_defaultList;
				}

				m_typeToIconInfo.put(key, iO);
				m_typeToIconInfo.put(getCustomIconKey(type, !unread), iO);
			}
			else
			{
				// The first file becomes the read icon, stored as a local non-file icon. The
				// second file, when present, becomes the unread icon; otherwise the read icon is
				// reused for unread.
				iO = new IconInfo(files[0].getPath(), false, true);
				key = getCustomIconKey(type, false);
				m_typeToIconInfo.put(key, iO);

				key = getCustomIconKey(type, true);
				if (files[1] != null)
					iO = new IconInfo(files[1].getPath(), false, true);

				m_typeToIconInfo.put(key, iO);
				key = getCustomIconKey(type, unread);
				// Reads the entry for the requested flag again, because iO now holds the unread
				// entry whichever flag was asked for.
				iO = (IconInfo)m_typeToIconInfo.get(key);
			}
		}
		return iO;
	}

		public virtual string getName() => m_name;

		public virtual int getIndex() => m_index;

		public virtual string getFileExtension() => m_fileExtension;

		public virtual bool isFile() => m_isFileType;

		public virtual bool isLocal() => m_isLocal;

	}
}
