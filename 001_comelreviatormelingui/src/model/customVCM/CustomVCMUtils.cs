/*
 * Finds, loads and saves the custom VCM settings on a server. The settings live in a file named
 * custom.vcm.xml, matched ignoring case, inside the Projects folder at the root of the default
 * view of the StarFlow Extensions project. Reading goes through findCustomVCMInfo,
 * getExtensionsProjectsFolder, refreshFolder and locateCustomVCMFile to loadCustomVCMFile, which
 * parses a local copy taken from getCachedFile's per-user cache keyed by the file's MD5. save
 * takes the same lookup path, creates the file when it is absent and checks in a temp file written
 * from the info.
 */
namespace com.elrevia.tormelin.gui.model.customVCM {
    using System;

    using com.elrevia.tormelin.gui.util;
    using com.tormelin;
    using com.tormelin.util;

    using java.io;
    using java.lang;

    public class CustomVCMUtils {
        private const string USER_HOME = "user.home";
        private const string CACHE_DIR_NAME = ".stvcmcache";
        private const string XML_EXTENSION = ".xml";
        private const string TEMPLATE_NAME = "template.vcm";
        private const string CUSTOM_VCM_FILENAME = "custom.vcm.xml";
        public const string EXTENSIONS_PROJECT_NAME = "StarFlow Extensions";
        public const string PROJECTS_FOLDER_NAME = "Projects";

	    /// <summary>
	    /// Returns the server's ordered merge types for the view. When the view is null, no custom
	    /// info is found or the info gives null, it falls back to the four built-in types PROMOTE,
	    /// REBASE, REPLICATE and COMPARE, in that order.
	    /// </summary>
	    public static ObjectList getOrderedVCMMergeTypes(com.tormelin.View view) {
		    ObjectList retVal = null;
		    if (view != null) {
			    CustomVCMInfo info = findCustomVCMInfo(view.getServer());
			    if (info != null) {
				    retVal = info.getOrderedVCMMergeTypes(view);
			    }
		    }
		    if (retVal == null) {
			    retVal = new ObjectList();
			    retVal.add(com.tormelin.viewcomparemerge.MergeType.PROMOTE);
			    retVal.add(com.tormelin.viewcomparemerge.MergeType.REBASE);
			    retVal.add(com.tormelin.viewcomparemerge.MergeType.REPLICATE);
			    retVal.add(com.tormelin.viewcomparemerge.MergeType.COMPARE);
		    }
		    return retVal;
	    }

	    /// <summary>
	    /// Names of the project and the Projects folder match case-sensitively and the first match
	    /// wins; null means either the project or the folder is absent.
	    /// </summary>
	    private static Folder getExtensionsProjectsFolder(Server server) {
		    Project[] projects = SDKTypedResourceUtils.getRefreshedProjects(server);
		    Project project = null;
		    for (int n = 0; n < projects.Length; n++) {
			    if (EXTENSIONS_PROJECT_NAME.Equals(projects[n].getName())) {
				    project = projects[n];
				    break;
			    }
		    }
		    if (project == null) {
			    return null;
		    }
		    View defaultView = SDKTypedResourceUtils.getRefreshedDefaultView(project);
		    Folder parentFolder = defaultView.getRootFolder();
		    Folder extProjects = null;
		    Folder[] subFolders = parentFolder.getSubFolders();
		    for (int n = 0; n < subFolders.Length; n++) {
			    Folder subFolder = subFolders[n];
			    // Subfolders for which isNew is true are passed over even if they are named
			    // Projects.
			    if (subFolder.isNew()) {
				    continue;
			    }
			    if (PROJECTS_FOLDER_NAME.Equals(subFolder.getName())) {
				    extProjects = subFolder;
				    break;
			    }
		    }
		    if (extProjects == null) {
			    return null;
		    }
		    return extProjects;
	    }

	    /// <summary>
	    /// Drops the folder's cached File items and populates them again, so the lookup that
	    /// follows sees the current file list.
	    /// </summary>
	    private static void refreshFolder(Folder f) {
		    TormeLinTypes types = f.getServer().getTypes();
		    com.tormelin.File.Type t = types.FILE;
		    f.discardItems(t, 0);
		    f.populate(t, null, 0);
	    }

	    /// <summary>
	    /// Any exception along the way is logged and turned into null, which
	    /// getOrderedVCMMergeTypes treats as having no custom info.
	    /// </summary>
	    public static CustomVCMInfo findCustomVCMInfo(Server server) {
		    try {
			    Folder folder = getExtensionsProjectsFolder(server);
			    com.tormelin.File file = null;
			    if (folder != null) {
				    refreshFolder(folder);
				    file = locateCustomVCMFile(folder);
			    }
			    if (file != null) {
				    return loadCustomVCMFile(file);
			    }
		    } catch (global::System.Exception e) {
			    TormeLinLogger.getDefaultLogger().logError("Problem getting custom vcm info: " + e.Message);
		    }
		    return null;
	    }

	    /// <summary>
	    /// Returns the first File whose name equals CUSTOM_VCM_FILENAME ignoring case, or null.
	    /// </summary>
	    private static com.tormelin.File locateCustomVCMFile(Folder folder) {
		    TormeLinTypes types = folder.getServer().getTypes();
		    com.tormelin.File.Type ft = types.FILE;
		    ViewMemberCollection files = folder.getItems(ft);
		    Item[] items = (Item[])files.toArray(new Item[0]);
		    com.tormelin.File custom = null;
		    string name = CUSTOM_VCM_FILENAME;
		    for (int n = 0; n < items.Length; n++) {
			    com.tormelin.File file = (com.tormelin.File)items[n];
			    string fileName = file.getName();
			    if (fileName.ToLower().Equals(name.ToLower())) {
				    custom = file;
				    break;
			    }
		    }
		    return custom;
	    }

	    /// <summary>
	    /// The one-element array carries back from getCachedFile whether the local copy is
	    /// temporary; the finally deletes the copy only in that case, so cache files stay for later
	    /// loads.
	    /// </summary>
	    private static CustomVCMInfo loadCustomVCMFile(com.tormelin.File file) {
		    java.io.File fileRef = null;
		    bool[] del = new bool[1];
		    try {
			    fileRef = getCachedFile(file, del);
			    CustomVCMInfo info = new CustomVCMInfo(fileRef);
			    return info;
		    } finally {
			    if (fileRef != null && del[0]) {
				    fileRef.delete();
			    }
		    }
	    }

	    /// <summary>
	    /// Returns null without saving when the Projects folder cannot be found; otherwise it
	    /// returns the checked-in file. The temp file written from info is deleted in every case.
	    /// </summary>
	    public static com.tormelin.File save(CustomVCMInfo info, Server server, string comment) {
		    java.io.File fileRef = null;
		    try {
			    info.createCustomInfo(server, true);
			    Folder parentFolder = getExtensionsProjectsFolder(server);
			    com.tormelin.File file = null;
			    if (parentFolder != null) {
				    refreshFolder(parentFolder);
				    file = locateCustomVCMFile(parentFolder);
			    }
			    if (file == null && parentFolder != null) {
				    com.tormelin.Item.Type type = (com.tormelin.Item.Type)parentFolder.getServer().getTypes().find("File");
				    file = (com.tormelin.File)type.createItem(parentFolder);
				    file.setName(CUSTOM_VCM_FILENAME);
			    }
			    if (file == null) {
				    return null;
			    }
			    fileRef = java.io.File.createTempFile("template", "xml");
			    info.save(fileRef);
			    // A newly created file is checked in with its options handed to the checkin
			    // manager up front; a change package still in NEW state afterwards is removed.
			    if (file.isNew()) {
				    CheckinOptions opts = new CheckinOptions(file.getView());
				    opts.setLockType(ViewMember.LockType.UNCHANGED);
				    opts.setUpdateStatus(false);
				    opts.setCheckinReason(comment);
				    file.setName(file.getName());
				    file.setDescription(comment);
				    com.tormelin.CheckinManager checkinMgr = file.getView().createCheckinManager(opts);
				    checkinMgr.checkinFrom(file, fileRef);
				    checkinMgr.commit();
				    com.tormelin.ChangePackage cp = checkinMgr.getChangePackage();
				    if (cp != null) {
					    if (ChangePackage.State.NEW.Equals(cp.getState())) {
						    cp.remove();
					    }
				    }
				    // Both branches clear the icon folder states and history client properties
				    // after the checkin, as getCachedFile does after a download.
				    com.elrevia.tormelin.gui.view.ItemPropertyIcons.folderStates.clear();
				    SDKDisplayNames.clearHistoryClientProperties();
			    } else {
				    file.getCache().discard();
				    string filename = file.getName();
				    com.tormelin.CheckinManager checkinMgr = file.getView().createCheckinManager();
				    CheckinOptions opts = new CheckinOptions(file.getView());
				    opts.setForceCheckin(true);
				    opts.setLockType(ViewMember.LockType.UNCHANGED);
				    opts.setUpdateStatus(false);
				    opts.setCheckinReason(comment);
				    checkinMgr.setOptions(opts);
				    checkinMgr.checkinFrom(file, fileRef);
				    checkinMgr.commit();
				    com.elrevia.tormelin.gui.view.ItemPropertyIcons.folderStates.clear();
				    SDKDisplayNames.clearHistoryClientProperties();
			    }
			    return file;
		    } finally {
			    if (fileRef != null) fileRef.delete();
		    }
	    }

	    /// <summary>
	    /// Two nulls count as equal and a single null as different; otherwise the lengths are
	    /// compared, then each byte.
	    /// </summary>
	    private static bool sameBytes(sbyte[] a, sbyte[] b) {
		    if (a == null && b == null) {
			    return true;
		    }
		    if (a == null || b == null) {
			    return false;
		    }
		    if (a.Length != b.Length) {
			    return false;
		    }
		    for (int n = 0; n < a.Length; n++) {
			    if (a[n] != b[n]) {
				    return false;
			    }
		    }
		    return true;
	    }

	    /// <summary>
	    /// The cache file sits in the user's home cache directory, named after the server file's
	    /// MD5, and is downloaded only when it is missing or its own MD5 differs. remove[0] ends
	    /// false for that cache file and true for the temp file used when anything in the cache
	    /// path throws.
	    /// </summary>
	    private static java.io.File getCachedFile(com.tormelin.File file, bool[] remove) {
		    remove[0] = true;
		    MD5 hash = file.getMD5();
		    sbyte[] hashBytes = hash.getData();
		    string name = fileName(hashBytes);
		    java.io.File root = null;
		    java.io.File fileRef = null;
		    try {
			    java.io.File home = new java.io.File(java.lang.System.getProperty(USER_HOME));
			    home = new java.io.File(home, CACHE_DIR_NAME);
			    home.mkdirs();
			    root = home;
			    fileRef = new java.io.File(root, name);
			    bool download = true;
			    if (fileRef.exists()) {
				    MD5 local = new MD5();
				    local.computeFileMD5(fileRef);
				    // Because the name comes from the server's MD5, a changed server file gets a
				    // new name; this check catches a cache file whose content no longer matches
				    // its name.
				    download = !sameBytes(hashBytes, local.getData());
			    }
			    if (download) {
				    CheckoutOptions opts = new CheckoutOptions(file.getView());
				    opts.setLockType(ViewMember.LockType.UNCHANGED);
				    opts.setTimeStampNow(true);
				    opts.setEOLFormat(null);
				    opts.setForceCheckout(true);
				    opts.setUpdateStatus(false);
				    com.tormelin.CheckoutManager mgr = file.getView().createCheckoutManager(opts);
				    mgr.checkoutTo(file, fileRef);
				    mgr.commit();
				    com.elrevia.tormelin.gui.view.ItemPropertyIcons.folderStates.clear();
				    SDKDisplayNames.clearHistoryClientProperties();
			    }
			    remove[0] = false;
			    return fileRef;
		    } catch (global::System.Exception e) {
			    TormeLinLogger.getDefaultLogger().logError("Having to use a temp file for custom vcm file: " + e.Message);
			    fileRef = new java.io.File(RuntimeEnvironment.createTempFile(TEMPLATE_NAME, XML_EXTENSION));
			    CheckoutOptions opts = new CheckoutOptions(file.getView());
			    opts.setLockType(ViewMember.LockType.UNCHANGED);
			    opts.setTimeStampNow(true);
			    opts.setEOLFormat(null);
			    opts.setUpdateStatus(false);
			    opts.setForceCheckout(true);
			    CheckoutManager mgr = file.getView().createCheckoutManager(opts);
			    mgr.checkoutTo(file, fileRef);
			    mgr.commit();
			    remove[0] = true;
			    return fileRef;
		    }
	    }

	    /// <summary>
	    /// Each byte is masked to 0..255 and written as two lowercase hex digits, so -1 becomes 255
	    /// and gives ff, and 10 gives 0a after the padding zero. A 16-byte MD5 therefore yields 32
	    /// hex characters followed by .xml.
	    /// </summary>
	    private static string fileName(sbyte[] data) {
		    StringBuffer sb = new StringBuffer();
		    for (int n = 0; n < data.Length; n++) {
			    int b = (data[n] & 0xFF);
			    if (b < 16) {
				    sb.append('0');
			    }
			    sb.append(java.lang.Integer.toHexString(b).ToLower());
		    }
		    sb.append(XML_EXTENSION);
		    return sb.ToString();
	    }
    }
}
