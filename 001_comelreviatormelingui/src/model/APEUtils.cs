/*
 * Launches an external item editor process for items of a project. getEditorInfo reads the
 * per-type editor settings from the project, and editItems or addItem turn them into a command
 * line that RuntimeEnvironment.exec runs. Both launch paths resolve the executable against an
 * application directory and require a locator.ini there whose "tormelin" version passes
 * DialogUtils.canRunExtensions. They then append the command, a user@server:port/project/view
 * target built by getProjectArg, an XOR-hex encoded password and item-specific arguments.
 * Credentials come from the default ServerConnectionsModel; lookup failures surface as
 * RuntimeExceptions, while IOExceptions become a false result.
 */
using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.util;
using java.io;
using java.lang;
using java.text;
using java.util;
namespace com.elrevia.tormelin.gui.model
{
	
	public class APEUtils
	{
		/// <summary>
		/// System property that, when set, names the directory searched for the editor executable
		/// and locator.ini, taking precedence over the application directory.
		/// </summary>
		private const System.String SYSTEM_PROP_APE_DIR = "tormelin.ape.dir";
		
		// returns the executable and arguments for the specified item's type that comprise the item editor
		public static System.String[] getEditorInfo(com.quavavio.tormelin.Type type, com.quavavio.tormelin.Project project)
		{
			System.String path = null;
			System.String executable = null;
			bool showCustom = false;
			
			try
			{
				// Each item kind maps to its own pair of project properties: an integer flag that
				// must equal 1 to enable the alternate editor, and a path string holding the
				// executable and its argument.
				if (SDKTypeUtils.isChangeRequest(type.unwrap()))
				{
					showCustom = ((com.quavavio.tormelin.SimpleTypedResource) (project)).getInt("DisplayAltCREditor") == 1?true:false;
					path = ((com.quavavio.tormelin.SimpleTypedResource) (project)).getString("AltCREditorPath");
				}
				else if (SDKTypeUtils.isRequirement(type.unwrap()))
				{
					showCustom = ((com.quavavio.tormelin.SimpleTypedResource) (project)).getInt("DisplayAltReqEditor") == 1?true:false;
					path = ((com.quavavio.tormelin.SimpleTypedResource) (project)).getString("AltReqEditorPath");
				}
				else if (SDKTypeUtils.isTask(type.unwrap()))
				{
					showCustom = ((com.quavavio.tormelin.SimpleTypedResource) (project)).getInt("DisplayAltTaskEditor") == 1?true:false;
					path = ((com.quavavio.tormelin.SimpleTypedResource) (project)).getString("AltTaskEditorPath");
				}
				else if (SDKTypeUtils.isTopic(type.unwrap()))
				{
					showCustom = ((com.quavavio.tormelin.SimpleTypedResource) (project)).getInt("DisplayAltTopicEditor") == 1?true:false;
					path = ((com.quavavio.tormelin.SimpleTypedResource) (project)).getString("AltTopicEditorPath");
				}
				else if (SDKTypeUtils.isFile(type.unwrap()))
				{
					showCustom = ((com.quavavio.tormelin.SimpleTypedResource) (project)).getInt("DisplayAltFileEditor") == 1?true:false;
					path = ((com.quavavio.tormelin.SimpleTypedResource) (project)).getString("AltFileEditorPath");
				}
				else
					showCustom = false;
			}
			catch (com.quavavio.tormelin.NoSuchPropertyException)
			{
				// A missing flag or path property disables the custom editor, so the method
				// returns null rather than throwing.
				showCustom = false;
			}
			
			// The stored path is split on whitespace: the first token becomes the executable and
			// the second the argument, and later tokens are ignored. For example, "locator -x"
			// gives executable "locator" and argument "-x", and a single token leaves the argument
			// null.
			if (path != null)
			{
				java.util.StringTokenizer st = new java.util.StringTokenizer(path);
				if (st.hasMoreElements())
					executable = st.nextToken();
				if (st.hasMoreElements())
					path = st.nextToken();
				else
					path = null;
			}
			
			// Null means no custom editor, and both launch paths then return false without
			// starting anything.
			if (showCustom)
			{
				System.String[] result = new System.String[]{executable, path};
				return result;
			}
			else
				return null;
		}

		/// <summary>
		/// Opens the item editor on the items in list, positioned at index first. IOExceptions from
		/// reading locator.ini become false, while RuntimeExceptions such as missing credentials or
		/// a rejected SDK version propagate.
		/// </summary>
		public static bool editItems(com.quavavio.tormelin.Items list, int first, bool historical)
		{
			try
			{
				return editItemsImpl(list, first, historical);
			}
			catch (java.io.IOException)
			{
				return false;
			}
		}

		/// <summary>
		/// Starts the editor in add mode for a new item of itemType under parentFolder, optionally
		/// linked to parentItem. It returns false if the type has no enabled custom editor or if
		/// locator.ini cannot be read.
		/// </summary>
		public static bool addItem(com.quavavio.tormelin.Folder parentFolder, com.quavavio.tormelin.Item parentItem, com.quavavio.tormelin.Type itemType)
		{
			try
			{
				return addItemImpl(parentFolder, parentItem, itemType);
			}
			catch (java.io.IOException)
			{
				return false;
			}
		}


		/// <summary>
		/// Copies into result the items whose ID is not -1 and returns where list[first] landed in
		/// that filtered collection; if that item was filtered out, the return value stays 0. For
		/// example, IDs [5, -1, 7] with first = 2 give result [5, 7] and return 1.
		/// </summary>
		private static int  getInViewItems(com.quavavio.tormelin.Items list, int first, QuavavioItemCollection result)
		{
			int resultIndex = 0;
			int count = list.size();
			for (int i = 0; i < count; i++)
			{
				com.quavavio.tormelin.Item item = list.getAt(i);
				if (item.getItemID() != - 1)
				{
					result.add(item);
					if (first == i)
						resultIndex = result.size() - 1;
				}
			}
			
			return resultIndex;
		}


		private static bool  addItemImpl(com.quavavio.tormelin.Folder parentFolder, com.quavavio.tormelin.Item parentItem, com.quavavio.tormelin.Type itemType)
		{
			// The folder serves as the item whose view, project and server supply the editor
			// settings and credentials.
			com.quavavio.tormelin.Item item = parentFolder;
			System.String[] editorInfo = getEditorInfo(itemType, item.getView().getProject());
			if (editorInfo == null)
				return false;
			System.String executable = editorInfo[0];
			// Bare names "locator" and "locatordebug" are matched case-insensitively and given an
			// .exe extension before being looked up in the application directory.
			if (System.String.Equals(executable, "locator", System.StringComparison.OrdinalIgnoreCase))
				executable = "locator.exe";
			if (System.String.Equals(executable, "locatordebug", System.StringComparison.OrdinalIgnoreCase))
				executable = "locatordebug.exe";
			// The system property overrides the application directory. If both are null, the
			// executable is run as given and the locator.ini check is skipped.
			System.String appDir = java.lang.System.getProperty(SYSTEM_PROP_APE_DIR);
			if (appDir == null)
				appDir = com.elrevia.tormelin.gui.util.RuntimeEnvironment.getAppDirectory();
			if (appDir != null)
			{
				java.io.File directory = new java.io.File(appDir, executable);
				// The executable is made absolute only when it exists in the directory; otherwise
				// the name is passed on unchanged.
				if (((java.io.File) directory).exists())
					executable = ((java.io.File) directory).getAbsolutePath();
				File locatorIni = new File(appDir, "locator.ini");
				if (locatorIni.exists())
				{
					FileInputStream locatorIniStream = new FileInputStream(locatorIni);
					Properties locatorIniProps = new Properties();
					locatorIniProps.load(locatorIniStream);
					// The "tormelin" entry of locator.ini is checked by
					// DialogUtils.canRunExtensions. If it is rejected, the exception message names
					// the release that getSDKVersionKey maps the version to.
					System.String sdkVersion = locatorIniProps.getProperty("tormelin");
					if (!DialogUtils.canRunExtensions(sdkVersion))
					{
						System.String relVersion = getSDKVersionKey(sdkVersion);
						throw new java.lang.RuntimeException(Res.formatKey(ResIDs.APE_MISSING_SDK_EXCEPTION, new System.Object[]{Res.getString(relVersion)}));
					}
				}
				else
				{
					// A directory without locator.ini is an error, reported with the absolute path
					// that was expected.
					throw new java.lang.RuntimeException(Res.formatKey(ResIDs.APE_MISSING_INI_EXCEPTION, new System.Object[]{((java.io.File) locatorIni).getAbsolutePath()}));
				}
			}
			
			// Argument order is executable, configured editor argument, command, -p target,
			// -encryptedpassword value, then an optional -parent with the parent item's ID.
			com.elrevia.tormelin.gui.util.ObjectList iArgs = new com.elrevia.tormelin.gui.util.ObjectList();
			iArgs.add(executable);
			iArgs.add(editorInfo[1]);
			iArgs.add("add");
			iArgs.add("-p");
			iArgs.add(getProjectArg(parentFolder));
			iArgs.add("-encryptedpassword");
			iArgs.add(encryptPassword(getPassword(item.getServer())));
			if (parentItem != null)
			{
				iArgs.add("-parent");
				iArgs.add(java.lang.Integer.toString(parentItem.getItemID()));
			}
			int argCount = iArgs.size();
			System.String[] args = new System.String[argCount];
			iArgs.toArray(args);
			com.elrevia.tormelin.gui.util.RuntimeEnvironment.exec(args);
			return true;
		}


		private static bool  editItemsImpl(com.quavavio.tormelin.Items itemList, int firstItem, bool historical)
		{
			QuavavioItemCollection items = new QuavavioItemCollection();
			// Only items with a real ID are passed on, and resultIndex is the position of the
			// requested item within that filtered collection.
			int resultIndex = getInViewItems(itemList, firstItem, items);
			if (items.size() == 0)
				return false;
			// The first in-view item decides which type's editor is used and supplies the view,
			// project and server for all items.
			com.quavavio.tormelin.Item item = items.getAt(0);
			System.String[] editorInfo = getEditorInfo(item.getType(), item.getView().getProject());
			if (editorInfo == null)
				return false;
			System.String executable = editorInfo[0];
			if (System.String.Equals(executable, "locator", System.StringComparison.OrdinalIgnoreCase))
				executable = "locator.exe";
			if (System.String.Equals(executable, "locatordebug", System.StringComparison.OrdinalIgnoreCase))
				executable = "locatordebug.exe";
			System.String appDir = java.lang.System.getProperty(SYSTEM_PROP_APE_DIR);
			if (appDir == null)
				appDir = com.elrevia.tormelin.gui.util.RuntimeEnvironment.getAppDirectory();
			if (appDir != null)
			{
				java.io.File directory = new java.io.File(appDir, executable);
				if (((java.io.File) directory).exists())
					executable = ((java.io.File) directory).getAbsolutePath();
				File locatorIni = new File(appDir, "locator.ini");
				if (locatorIni.exists())
				{
					FileInputStream locatorIniStream = new FileInputStream(locatorIni);
					Properties locatorIniProps = new Properties();
					locatorIniProps.load(locatorIniStream);
					System.String sdkVersion = locatorIniProps.getProperty("tormelin");
					if (!DialogUtils.canRunExtensions(sdkVersion))
					{
						System.String relVersion = getSDKVersionKey(sdkVersion);
						throw new java.lang.RuntimeException(Res.formatKey(ResIDs.APE_MISSING_SDK_EXCEPTION, new System.Object[]{Res.getString(relVersion)}));
					}
				}
				else
				{
					throw new java.lang.RuntimeException(Res.formatKey(ResIDs.APE_MISSING_INI_EXCEPTION, new System.Object[]{((java.io.File) locatorIni).getAbsolutePath()}));
				}
			}
			
			com.elrevia.tormelin.gui.util.ObjectList iArgs = new com.elrevia.tormelin.gui.util.ObjectList();
			iArgs.add(executable);
			iArgs.add(editorInfo[1]);
			// The editor opens read-only unless the view is at tip configuration and writable;
			// historical requests always use read.
			bool isViewAsReadOnlyCommand = !(item.getView().getConfiguration().isTip() && !item.getView().isReadOnly());
			iArgs.add(historical || isViewAsReadOnlyCommand ? "read" : "edit");
			iArgs.add("-p");
			iArgs.add(getProjectArg(item));
			iArgs.add("-encryptedpassword");
			iArgs.add(encryptPassword(getPassword(item.getServer())));
			// Non-tip views add a configuration argument so the editor opens the same label,
			// promotion state or time as the view.
			addViewConfigArg(item, iArgs);
			// Historical mode passes one item and a version, while normal mode sends a window of
			// item IDs around the current one.
			if (historical)
				addHistoryIDs(items, resultIndex, iArgs);
			else
				addItemIDs(items, resultIndex, iArgs);
			
			int argCount = iArgs.size();
			System.String[] args = new System.String[argCount];
			iArgs.toArray(args);
			com.elrevia.tormelin.gui.util.RuntimeEnvironment.exec(args);
			return true;
		}

		/// <summary>
		/// Maps an SDK version string by prefix to a resource key naming its release: "8.0" to one
		/// key, and "8.5" or "9.0" to another. Any other version yields an empty string.
		/// </summary>
		private static System.String getSDKVersionKey(System.String version)
		{
			if (version.StartsWith("8.0", System.StringComparison.Ordinal))
				return ResIDs.SDK_VERSION_2005_R2;
			if (version.StartsWith("8.5", System.StringComparison.Ordinal) || version.StartsWith("9.0", System.StringComparison.Ordinal))
				return ResIDs.SDK_VERSION_2006;
			return "";
		}
		
		/// <summary>
		/// Emits -vn, then the highest view version among entries sharing the ID of list[first],
		/// then that ID. For example, entries for item 12 at versions 3, 5 and 4 give "-vn 5 12".
		/// </summary>
		private static void  addHistoryIDs(com.quavavio.tormelin.Items list, int first, com.elrevia.tormelin.gui.util.ObjectList args)
		{
			com.quavavio.tormelin.Item item = list.getAt(first);
			int itemID = item.getItemID();
			int maxVersion = item.getViewVersion();
			int count = list.size();
			for (int i = 0; i < count; i++)
			{
				com.quavavio.tormelin.Item it = list.getAt(i);
				if (it.getItemID() == itemID)
				{
					int version = it.getViewVersion();
					if (version > maxVersion)
						maxVersion = version;
				}
			}
			
			// NOTE: unfortunately, this is really wrong, b/c if the view is say v.2 label based and the item is at v.1 then using
			// maxVersion will jump to v.2
			args.add("-vn");
			args.add(java.lang.Integer.toString(maxVersion));
			args.add(java.lang.Integer.toString(itemID));
		}
		
		/// <summary>
		/// Emits -current with the ID at first, followed by the IDs of up to 100 entries on each
		/// side, first included. With 500 items and first = 250 that is indices 150 through 350.
		/// With first = 50 the range starts at index 0, and with 120 items and first = 30 it ends
		/// at index 119.
		/// </summary>
		private static void  addItemIDs(com.quavavio.tormelin.Items list, int first, com.elrevia.tormelin.gui.util.ObjectList args)
		{
			args.add("-current");
			args.add(java.lang.Integer.toString(list.getAt(first).getItemID()));
			int count = list.size();
			int firstIndex = 0;
			int lastIndex = 0;
			if (first > 100)
				firstIndex = first - 100;
			else
				firstIndex = 0;
			if (count - first > 100)
				lastIndex = first + 100;
			else
				lastIndex = count - 1;
			
			for (int i = firstIndex; i <= lastIndex; i++)
			{
				args.add(java.lang.Integer.toString(list.getAt(i).getItemID()));
			}
		}
		
		/// <summary>
		/// Builds the -p target as user@address:port/project/view, followed by the folder path when
		/// the item is a folder, e.g. "u@host:1234/P/V/A/B".
		/// </summary>
		private static System.String getProjectArg(com.quavavio.tormelin.Item item)
		{
			bool isFolder = item is com.quavavio.tormelin.Folder;
			com.quavavio.tormelin.Server server = item.getServer();
			System.String user = getUserName(server);
			System.Text.StringBuilder buff = new System.Text.StringBuilder();
			buff.Append(user);
			buff.Append("@");
			buff.Append(server.getAddress());
			buff.Append(":" + server.getPort());
			buff.Append("/" + item.getView().getProject().getName());
			buff.Append("/" + item.getView().getName());
			if (isFolder)
				addFolderPath((com.quavavio.tormelin.Folder) item, buff);
			return buff.ToString();
		}
		
		/// <summary>
		/// Appends the ancestors first through recursion, so a folder B whose parent is A, and
		/// whose grandparent is null, adds "/A/B".
		/// </summary>
		private static void  addFolderPath(com.quavavio.tormelin.Folder folder, System.Text.StringBuilder buff)
		{
			if (folder != null)
			{
				addFolderPath(folder.getParentFolder(), buff);
				buff.Append("/");
				buff.Append(folder.getName());
			}
		}
		
		/// <summary>
		/// Credentials come from the default ServerConnectionsModel as an array with the user name
		/// at index 0. If there is no model or no credentials for the server, the method throws.
		/// </summary>
		private static System.String getUserName(com.quavavio.tormelin.Server s)
		{
			ServerConnectionsModel m = ServerConnectionsModel.getDefault();
			if (m != null)
			{
				System.String[] info = m.getCredentialsForServer(s.unwrap());
				if (info != null)
					return info[0];
			}
			throw new java.lang.RuntimeException("can't get user name");
		}
		
		/// <summary>
		/// Same lookup as getUserName, taking the password at index 1.
		/// </summary>
		private static System.String getPassword(com.quavavio.tormelin.Server s)
		{
			ServerConnectionsModel m = ServerConnectionsModel.getDefault();
			if (m != null)
			{
				System.String[] info = m.getCredentialsForServer(s.unwrap());
				if (info != null)
					return info[1];
			}
			throw new java.lang.RuntimeException("can't get user password");
		}

        /// <summary>
        ///  necessary to handle non-ASCII password character!
        /// </summary>
		private static System.String encryptPassword(System.String pwd)
		{
			// convert to UTF8
			sbyte[] utf8 = com.tormelin.util.UTF8.StringToUtf8(pwd);
			// The key is the total UTF-8 byte count, not the character count, so a non-ASCII
			// character changes the value applied to every byte.
			int length = utf8.Length;

			System.Text.StringBuilder buff = new System.Text.StringBuilder();
			for (int i = 0; i < length; i++)
			{
				// encrypt each byte
				int tmp = (int) utf8[i];

				// implicit cast to int widens byte to 4 bytes, retains sign
				// we want the original 8 bits, so only retain the last byte
				tmp &= 255;

				// Each byte is XORed with the byte count and written as uppercase hex. For
				// example, "ab" is bytes 0x61 0x62 with length 2, which gives "6360".
				int b = tmp ^ length;
				System.String hexNum = toHex(b);
				buff.Append(hexNum);
			}
			return buff.ToString();
		}


		/// <summary>
		/// Pads single-digit hex to two characters, so 10 becomes "0A".
		/// </summary>
		private static System.String toHex(int v)
		{
			System.String result = java.lang.Integer.toHexString(v).ToUpper();
			if (result.Length == 1)
				result = "0" + result;
			return result;
		}
		
		// returns the view config argument pair ( -cfg? name )
		private static void  addViewConfigArg(com.quavavio.tormelin.Item item, com.elrevia.tormelin.gui.util.ObjectList args)
		{
			com.quavavio.tormelin.ViewConfiguration config = item.getView().getConfiguration();
			com.quavavio.tormelin.Server server = item.getServer();
			
			// if it's tip there isn't an argument
			if (config.isTip())
			{
				return ;
			}
			
			// if it's labelBased
			if (config.isLabelBased())
			{
				args.add("-cfgl");
				// Labels and promotion states are passed by name, looked up in the view by ID. An
				// ID that the view does not contain throws a RuntimeException.
				args.add(getLabelName(config.getLabelID(), item.getView()));
			}
			// if it's promotionBased
			else if (config.isPromotionStateBased())
			{
				args.add("-cfgp");
				args.add(getPromotionName(config.getPromotionStateID(), item.getView()));
			}
			// if it's time based
			else if (config.isTimeBased())
			{
				args.add("-cfgd");
				args.add(formatDate(config.getTime().unwrap()));
			}
			else
			{
				// A configuration that is none of tip, label, promotion state or time stops the
				// launch with an exception.
				throw new java.lang.RuntimeException("unknown view config: " + config);
			}
		}
		
		private static System.String formatDate(com.tormelin.util.DateTime d)
		{
			// Uses the medium date style and long time style of the default locale.
			DateFormat df = DateFormat.getDateTimeInstance(DateFormat.MEDIUM, DateFormat.LONG);
			return df.format(d.toJavaDate());
		}
		
		private static System.String getLabelName(int id, com.quavavio.tormelin.View v)
		{
			com.quavavio.tormelin.Label[] labels = v.getLabels();
			for (int i = 0; i < labels.Length; i++)
			{
				if (id == labels[i].getID())
					return labels[i].getName();
			}
			throw new java.lang.RuntimeException("label not found: " + id);
		}
		
		
		private static System.String getPromotionName(int id, com.quavavio.tormelin.View v)
		{
			com.quavavio.tormelin.PromotionState[] states = v.getPromotionModel().getPromotionStates();
			for (int i = 0; i < states.Length; i++)
			{
				if (id == states[i].getID())
					return states[i].getName();
			}
			throw new java.lang.RuntimeException("promotion state not found: " + id);
		}
	}
}
