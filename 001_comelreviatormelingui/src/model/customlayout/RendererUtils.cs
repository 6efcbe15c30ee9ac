/*
 * Finds per-type form layouts and icons in the "Projects" folder of the default view of the
 * "StarFlow Extensions" project on the item's server. Each file is copied into a per-user cache
 * directory under a name built from the server's MD5 of the file, and layouts are parsed into
 * ElementInfo. A typical path is findRendererInfo, then getExtensionsProjectsFolder,
 * refreshFolder, locateLayoutFile, loadRendererFile, getCachedFile and fileName. If the cache
 * cannot be used, getCachedFile checks the file out to a temporary file that the layout loader
 * deletes afterwards. A layout that fails to parse is replaced by a generic one-page property form
 * built in memory.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model.customlayout {
  /// <summary>
  /// Utilities for loading and executing customized views
  /// </summary>
  public class RendererUtils {
    /// <summary>
    /// A Java system property key, read in getCachedFile to place the cache directory under the
    /// user's home.
    /// </summary>
    private const string USER_HOME = "user.home";
    private const string CACHE_DIR_NAME = ".stformcache";
    private const string XML_EXTENSION = ".xml";
    /// <summary>
    /// The prefix and suffix for the temporary file that getCachedFile uses when the cache
    /// directory cannot be used.
    /// </summary>
    private const string TEMPLATE_NAME = "template";

    /// <summary>
    /// Layout file names are the type name plus this suffix, compared without regard to case. For a
    /// type named Task, this matches "Task.Layout.xml" or "task.layout.xml".
    /// </summary>
    private const string LAYOUT_EXTENSION = ".Layout.xml";
    private const string ICON_EXTENSION = ".gif";
    /// <summary>
    /// Both icon names are compared as whole names, so "Task.Unread.gif" never matches the ".gif"
    /// lookup for Task.
    /// </summary>
    private const string READ_UNREAD_ICON_EXTENSION = ".Unread.gif";

    /// <summary>
    /// Represents the client extensions project
    /// </summary>
    public const string EXTENSIONS_PROJECT_NAME = "StarFlow Extensions";
    /// <summary>
    /// Represents the name of the StarFlow Extensions/Project folder
    /// </summary>
    public const string PROJECTS_FOLDER_NAME = "Projects";

    private static bool m_retryDueToTimeout = false;

    /// <summary>
    /// Returns null when no project name equals EXTENSIONS_PROJECT_NAME exactly, matched with case,
    /// or when the default view's root has no folder named "Projects". The first match wins at both
    /// steps.
    /// </summary>
    private static Folder getExtensionsProjectsFolder(Server server) {
      Project[] projects = SDKTypedResourceUtils.getRefreshedProjects(server);
      Project extensionProject = null;
      int i = 0;
      for (; i < projects.Length; i++) {
        if (projects[i].getName().Equals(EXTENSIONS_PROJECT_NAME)) {
          extensionProject = projects[i];
          break;
        }
      }
      if (extensionProject == null) {
        return null;
      }
      View extensionsDefaultView = SDKTypedResourceUtils.getRefreshedDefaultView(extensionProject);
      Folder rootFolder = extensionsDefaultView.getRootFolder();
      Folder extensionsFolder = null;
      Folder[] rootFolders = rootFolder.getSubFolders();
      for (int j = 0; j < rootFolders.Length; j++) {
        // Folders that are new are skipped, so only a folder already on the server is used.
        if (!rootFolders[j].isNew()) {
          if (rootFolders[j].getName().Equals(PROJECTS_FOLDER_NAME)) {
            extensionsFolder = rootFolders[j];
            break;
          }
        }
      }
      if (extensionsFolder == null) {
        return null;
      }
      return extensionsFolder;
    }

    /// <summary>
    /// Reloads the folder's file items, so that the getItems calls in the locate methods see the
    /// server's current files.
    /// </summary>
    private static void refreshFolder(Folder f) {
      f.refreshItems(f.getServer().getTypes().FILE, (PropertyCollection)null, 0);
    }

    /// <summary>
    /// Finds the layout the extensions project holds for the item's type, or null when there is
    /// none. A layout file that cannot be loaded gives the generic layout instead.
    /// </summary>
    public static ElementInfo findRendererInfo(ViewMember item) {
      Folder extensionsFolder = getExtensionsProjectsFolder(item.getServer());
      if (extensionsFolder == null) {
        return null;
      }
      refreshFolder(extensionsFolder);
      File layoutFile = locateLayoutFile(extensionsFolder, item.getType());
      if (layoutFile == null) {
        return null;
      }
      // loadRendererFile returns null on any failure, so a layout file that exists but is
      // unreadable or malformed still yields a form, built from the type name.
      ElementInfo info = loadRendererFile(layoutFile);
      if (info == null) {
        info = loadGenericRendererFile(item.getType().getName());
      }
      return info;
    }

    /// <summary>
    /// Returns all the icons related to viewType. They are stored in files or projects/extension/projects - viewType + ".gif"
    /// </summary>
    /// <param name="type">The type of the objects the icon will be rendered for.</param>
    /// <returns>The icon files.</returns>
    public static java.io.File[] getIconFiles(com.tormelin.Type type) {
      // Always returns a two-element array: index 0 holds the normal icon and index 1 holds the
      // unread icon. Either may be null, and the unread icon is only looked for when the normal
      // icon exists.
      Server server = type.getServer();
      elrevia.tormelin.gui.util.ObjectList iconFileList = new util.ObjectList();
      Folder extensionsFolder = getExtensionsProjectsFolder(server);
      File iconFile = null;
      File iconReadUnreadFile = null;
      java.io.File[] icons = new java.io.File[2];
      if (extensionsFolder != null) {
        refreshFolder(extensionsFolder);
        iconFile = locateIconFile(extensionsFolder, type, ICON_EXTENSION);
        if (iconFile != null) {
          icons[0] = loadIconFile(iconFile);
          iconReadUnreadFile = locateIconFile(extensionsFolder, type, READ_UNREAD_ICON_EXTENSION);
          if (iconReadUnreadFile != null) {
            icons[1] = loadIconFile(iconReadUnreadFile);
          }
        }
      }
      return icons;
    }

		/// <summary>
		/// Loads the default java renderer file. This can be used if the customization file can not be loaded.
		/// </summary>
		/// <param name="typeName">The type of the object the rendering is intended for.</param>
		/// <returns>The default formfile, in case any error occurs, null is returned.</returns>
		public static ElementInfo loadGenericRendererFile(System.String typeName) {
      // Any exception while building or parsing the generic form is swallowed and gives null. The
      // stream is closed in finally either way, and an error on close is ignored.
      java.io.InputStream isream = null;
      try {
        isream = getDefaultForm(typeName);
        DialogRuntimeInfo formInfo = new DialogRuntimeInfo(isream);
        return formInfo.getLayoutInfo();
      }
      catch (System.Exception) {
      }
      finally {
        try {
          if (isream != null) {
            isream.close();
          }
        }
        catch (java.io.IOException) {
        }
      }
      return null;
    }

    private static java.io.InputStream getDefaultForm(String typeName) {
      System.Text.StringBuilder buffer = new System.Text.StringBuilder();

      // Each line ends in CR LF. The type name is placed into the item-type attribute as given.
      String le = "\r\n";
      buffer.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + le);
      buffer.Append("<propertyDialog item-type=\"" + typeName + "\" version=\"1.0\">" + le);
      buffer.Append("    <form caption=\"Properties Dialog\" height=\"285\"" + le);
      buffer.Append("        name=\"Property Dialog01\" sizable=\"yes\" width=\"354\">" + le);
      buffer.Append("        <propertySheet height=\"274\" left=\"0\" position=\"above\" top=\"11\" width=\"354\">" + le);
      buffer.Append("            <propertyPage caption=\"Custom\" height=\"258\"" + le);
      buffer.Append("                name=\"Property Page00\" tooltip=\"\" width=\"351\">" + le);
      buffer.Append("                <propertyList auto-move=\"none\" auto-size=\"none\"" + le);
      buffer.Append("                    height=\"246\" left=\"9\" name=\"Custom_Property List01\"" + le);
      buffer.Append("                    tabindex=\"1\" top=\"6\" width=\"331\"/>" + le);
      buffer.Append("            </propertyPage>" + le);
      buffer.Append("        </propertySheet>" + le);
      buffer.Append("    </form>" + le);
      buffer.Append("</propertyDialog>" + le);

      System.String xmlString = buffer.ToString();
      // Encoded as UTF-8 to match the encoding stated in the XML declaration.
      sbyte[] byteArray = com.ms.vjsharp.lang.StringImpl.getBytes(xmlString, elrevia.tormelin.gui.util.EncodingSupport.getUTF8());
      return new java.io.ByteArrayInputStream(byteArray);
    }


    /// <summary>
    /// Gets the layout file for the given type in the given folder, or null if there is none
    /// </summary>
    private static File locateLayoutFile(Folder folder, com.tormelin.Type type) {
      // Every returned item is cast to File, because only items of the FILE type are requested.
      // The first case-insensitive name match is returned.
      ViewMemberCollection vmc = folder.getItems(folder.getServer().getTypes().FILE);
      Item[] files = (Item[]) vmc.toArray(new Item[0]);
      File selected = null;
      String fileNameAsGiven = type.getName() + LAYOUT_EXTENSION;
      for (int i = 0; i < files.Length; i++) {
        File current = (File)files[i];
        String name = current.getName();
        if (name.ToLower().Equals(fileNameAsGiven.ToLower())) {
          selected = current;
          break;
        }
      }
      return selected;
    }
    private static File locateIconFile(Folder folder, com.tormelin.Type type, System.String ext) {
      ViewMemberCollection vmc = folder.getItems(folder.getServer().getTypes().FILE);
      Item[] files = (Item[])vmc.toArray(new Item[0]);
      File selected = null;
      // Lower-cased once here, so each loop step only lower-cases the candidate name.
      String fileNameAsGiven = (type.getName() + ext).ToLower();
      for (int i = 0; i < files.Length; i++) {
        File current = (File)files[i];
        String name = current.getName();
        if (name.ToLower().Equals(fileNameAsGiven)) {
          return current;
        }
      }
      return null;
    }

    private static ElementInfo loadRendererFile(File file) {
      java.io.File transientFile = null;
      // A one-element array serves as an out parameter: getCachedFile sets it to true when the
      // returned file is a temporary copy that should be deleted after use.
      bool[] remove = new bool[1];
      try {
        transientFile = getCachedFile(file, remove);
        DialogRuntimeInfo formInfo = new DialogRuntimeInfo(transientFile);
        return formInfo.getLayoutInfo();
      }
      catch (System.Exception) {
        return null;
      }
      finally {
        // A file from the cache is kept for later calls, and only a temporary copy is deleted. If
        // getCachedFile threw, transientFile is still null and nothing is deleted.
        if (transientFile != null && remove[0]) {
          transientFile.delete();
        }
      }
    }

    /// <summary>
    /// Loads the IconFile
    /// In case the file is cached, it is loaded from the cache, otherwise it is checked out to the cache
    /// </summary>
    private static java.io.File loadIconFile(File file) {
      // The delete flag is not read after the call, and any failure gives null for that icon.
      bool[] remove = new bool[1];
      try {
        return getCachedFile(file, remove);
      }
      catch (System.Exception) {
        return null;
      }
    }

    private static bool sameBytes(byte[] a, byte[] b) {
      if (a == null && b == null) {
        return true;
      }
      if (a == null || b == null) {
        return false;
      }
      if (a.Length != b.Length) {
        return false;
      }
      for (int i = 0; i < a.Length; i++) {
        if (a[i] != b[i]) {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Names the cache file after the server's MD5 of the content, so files with identical content
    /// share one cache entry. The file is checked out again only when no cache file exists yet, or
    /// when the MD5 computed from the existing cache file differs from the server's. remove[0]
    /// starts as true and is cleared only once the cached file is ready.
    /// </summary>
    private static java.io.File getCachedFile(File file, bool[] remove) {
      remove[0] = true;
      com.tormelin.util.MD5 fileMD5 = file.getMD5();
      sbyte[] data = fileMD5.getData();
      String fileName = RendererUtils.fileName(data);
      java.io.File cache = null;
      java.io.File cacheFile = null;
      try {
        java.io.File userHomeDir = new java.io.File(java.lang.System.getProperty(USER_HOME));
        userHomeDir = new java.io.File(userHomeDir, CACHE_DIR_NAME);
        // Creates ~/.stformcache and any missing parents. Any exception in this block, for example
        // from a checkout into the cache, leads to the temporary-file path below.
        userHomeDir.mkdirs();
        cache = userHomeDir;
        cacheFile = new java.io.File(cache, fileName);
        bool changed = true;
        if (cacheFile.exists()) {
          com.tormelin.util.MD5 cachedMD5 = new com.tormelin.util.MD5();
          cachedMD5.computeFileMD5(cacheFile);
          changed = !cachedMD5.Equals(fileMD5);
        }
        if (changed) {
          CheckoutOptions cos = new CheckoutOptions(file.getView());
          // The checkout options leave the item's lock unchanged, stamp the copy with the current
          // time, pass null as the EOL format and do not update the item's status.
          cos.setLockType(ViewMember.LockType.UNCHANGED);
          cos.setTimeStampNow(true);
          cos.setEOLFormat((File.EOLFormat) null);
          cos.setUpdateStatus(false);
          CheckoutManager cm = file.getView().createCheckoutManager(cos);
          cm.checkoutTo(file, cacheFile);
          cm.commit();
        }
        remove[0] = false;
        return cacheFile;
      }
      catch (System.Exception t) {
        // The error is written to standard error, then the file is checked out again into a new
        // temporary file. If this second checkout throws, the exception reaches the caller, and
        // loadRendererFile and loadIconFile turn it into null.
        System.Console.Error.WriteLine(t);
        cacheFile = new java.io.File(RuntimeEnvironment.createTempFile(TEMPLATE_NAME, XML_EXTENSION));
        CheckoutOptions cos = new CheckoutOptions(file.getView());
        cos.setLockType(ViewMember.LockType.UNCHANGED);
        cos.setTimeStampNow(true);
        cos.setEOLFormat((File.EOLFormat) null);
        cos.setUpdateStatus(false);
        CheckoutManager cm = file.getView().createCheckoutManager(cos);
        cm.checkoutTo(file, cacheFile);
        cm.commit();
        remove[0] = true;
        return cacheFile;
      }
    }


    /// <summary>
    /// Turns the digest into lowercase hex followed by ".xml". The mask maps a signed byte into the
    /// range 0 to 255, so -1 becomes 255 and is written as "ff". Values under 0x10 get a leading
    /// zero, so 10 is written as "0a". A 16-byte digest therefore yields 32 hex characters plus the
    /// extension.
    /// </summary>
    private static System.String fileName(sbyte[] data) {
      System.Text.StringBuilder buf = new System.Text.StringBuilder();
      for (int i = 0; i < data.Length; i++) {
        int ub = (data[i] & 0xff);
        if (ub < 0x10) {
          buf.Append('0');
        }
        System.String hex = System.Convert.ToString((long)ub, 16).ToLower();
        buf.Append(hex);
      }
      buf.Append(XML_EXTENSION);
      return buf.ToString();
    }
  }
}
