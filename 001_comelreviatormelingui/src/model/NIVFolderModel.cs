/*
 * Builds the children of folders in a folder tree by merging the existing server folders with
 * directories found on the local disk under each folder's path that no existing folder already
 * holds. Paths are resolved top-down. The root uses its own path, each other folder appends its
 * fragment to its parent's cached canonical path, and a new folder walks up to its nearest
 * existing ancestor. Child arrays, child-to-parent links, folder paths and the set of taken paths
 * are cached until reset. reset must run before children are asked for, since it creates the maps
 * the rest of the code reads.
 */
namespace com.elrevia.tormelin.gui.model{
using System;
using java.lang;
using System = global::System;
using java.util;
using com.ms.vjsharp.lang;
using com.tormelin;
using com.tormelin.util;
public class NIVFolderModel:AbstractFolderTreeModel{
private const String SBAS_FOLDER=".sbas";
private com.tormelin.Folder m_root;
/// <summary>
/// Child array per folder, keyed by object identity; filled by cacheChildren and kept until reset.
/// </summary>
private IdentityMap m_children;
/// <summary>
/// Child-to-parent links by identity, filled as children are listed or mappings cached;
/// computeCanonicalPath needs them for folders other than the root.
/// </summary>
private IdentityMap m_parents;
/// <summary>
/// Canonical paths already held by existing folders, used as a set (key and value are the same
/// string), so a local directory at one of these paths is not added again.
/// </summary>
private java.util.Map m_locallyMapped;
/// <summary>
/// Canonical path of each cached folder; null, like m_locallyMapped, from reset until
/// cacheLocalPaths runs.
/// </summary>
private IdentityMap m_folderPaths;
/// <summary>
/// File system roots used as a set; a root directory is never scanned for local children.
/// </summary>
private java.util.Map m_fileSystemRoots;
private bool m_casesens;
private String m_separator;
private bool m_win32;
private bool m_filterDeleted;
private static java.util.Hashtable g_canonicalPaths=new java.util.Hashtable();
private const bool CHECK_CONSISTENCY=false;
public NIVFolderModel():base(){
m_root=null;
m_casesens=true;
m_win32=Platform.isWin32();
m_filterDeleted=true;
m_root=null;
}
 public override void  setRootFolder(com.tormelin.Folder root){
// Only a different root object clears the caches; setting the same root again keeps them.
if(!Object.ReferenceEquals(root,m_root)){
m_root=root;
checkFolder(m_root);
reset();
checkFolder(m_root);
}
}
 public override void  setFilterDeletedItems(bool filterDeleted){
m_filterDeleted=filterDeleted;
}
 public override void  reset(){
checkFolder(m_root);
// Maps are sized from the count of existing folders with a floor of 100, so a tree of 12 folders
// still gets capacity 100.
int numberOfFolders=countFolders(m_root,false,m_filterDeleted);
if(numberOfFolders<100){
numberOfFolders=100;
}
m_children=new IdentityMap(numberOfFolders);
m_parents=new IdentityMap(numberOfFolders);
// Dropping the path caches makes the next cacheChildren rebuild them through cacheLocalPaths.
m_locallyMapped=null;
m_folderPaths=null;
// Case sensitivity comes from the root's server client context and is used when matching exclude
// patterns; with no root it is true.
m_casesens=(System.Object)m_root!=null?m_root.getServer().getClientContext().getCaseSensitiveFileNames():true;
m_separator=java.io.File.separator;
// Cache the fileSystemRoots
m_fileSystemRoots=new java.util.HashMap();
String[] fsroots=com.elrevia.tormelin.gui.util.RuntimeEnvironment.listRoots();
if(fsroots!=null)
for(int i=0;i<fsroots.Length;++i){
String fsroot=fsroots[i];
m_fileSystemRoots.put(fsroot,fsroot);
}
checkFolder(m_root);
}
// Cache local folder mapping entries
private void  cacheLocalMappings(com.tormelin.Folder folder){
// Walks the tree top-down and stores each folder's path before its subfolders are visited, because
// a child's path is built from its parent's cached path. The parent link of each subfolder is
// recorded even when that subfolder is not descended into. The recursion uses the same test as
// this early return.
if(folder.isNew()&&(!m_filterDeleted||!folder.isDeleted())){
return;
}
String canonicalPath=computeCanonicalPath(folder);
saveLocalMapping(folder,canonicalPath);
com.tormelin.Folder[] subfolders=folder.getSubFolders();
for(int j=0;j<subfolders.Length;++j){
com.tormelin.Folder subFolder=subfolders[j];
m_parents.put(subFolder,folder);
if(!subFolder.isNew()||(m_filterDeleted&&subFolder.isDeleted())){
cacheLocalMappings(subFolder);
}
}
}
/// <summary>
/// Records the path both as taken and as the folder's own, so later lookups for this folder return
/// it without recomputing.
/// </summary>
private void  saveLocalMapping(com.tormelin.Folder f,String canonicalPath){
m_locallyMapped.put(canonicalPath,canonicalPath);
m_folderPaths.put(f,canonicalPath);
}
/// <summary>
/// Recurses up through new folders to the first existing ancestor, whose canonical path starts the
/// buffer; on the way back each new folder adds a separator and its fragment. For an existing
/// folder at /w with new child x and new grandchild y, the result is /w/x/y.
/// </summary>
private void  computeCanonicalPathForNew(com.tormelin.Folder folder,StringBuffer buf){
if(folder.isNew()){
computeCanonicalPathForNew(folder.getParentFolder(),buf);
buf.append(m_separator);
buf.append(folder.getPathFragment());
}
else {
String path=computeCanonicalPath(folder);
buf.append(path);
}
}
/// <summary>
/// The canonical form java.io.File gives a path, kept per path because each lookup asks the file
/// system. A path that cannot be resolved keeps its absolute form.
/// </summary>
private static String getJavaCanonicalPath(String path){
String result=(String)g_canonicalPaths.get(path);
if(result==null){
java.io.File file=new java.io.File(path);
try{
result=file.getCanonicalPath();
}
catch(java.io.IOException){
result=file.getAbsolutePath();
}
g_canonicalPaths.put(path,result);
}
return result;
}
/// <summary>
/// Returns the cached path when present, or else computes one without storing it; m_folderPaths
/// must already exist, so cacheLocalPaths has to run after reset first.
/// </summary>
private String computeCanonicalPath(com.tormelin.Folder f){
String result=(String)m_folderPaths.get(f);
if(result!=null){
return result;
}
// A new folder's path comes from its nearest existing ancestor and is then normalized for the
// platform.
if(f.isNew()){
StringBuffer buf=new StringBuffer(512);
computeCanonicalPathForNew(f,buf);
String canonical=buf.ToString();
if(m_win32){
return Win32FileNameUtils.getWin32CanonicalPath(canonical);
}
else {
return getJavaCanonicalPath(canonical);
}
}
else if(Object.ReferenceEquals(f,m_root)){
// The root's path comes from the folder itself rather than from a parent.
String path=getJavaCanonicalPath(f.getPath());
if(m_win32){
path=Win32FileNameUtils.getWin32CanonicalPath(path);
}
return path;
}
else {
// When this folder lacks the working folder property, it is loaded in one batch for the view
// members of this type before the fragment is read.
Property workingFolderProperty=f.getType().getProperties().find("WorkingFolder");
if(!f.hasValue(workingFolderProperty)){
f.getView().getViewMembers((com.tormelin.Folder.Type)f.getType()).getCache().populate(new com.tormelin.PropertyCollection(workingFolderProperty));
}
String fragment=f.getPathFragment();
String res=null;
// An absolute fragment stands on its own and ignores the parent path.
if(com.tormelin.util.FileUtils.isAbsolute(fragment)){
res=getJavaCanonicalPath(fragment);
if(m_win32){
return Win32FileNameUtils.getWin32CanonicalPath(fragment);
}
else {
return res;
}
}
// Otherwise find the parent then get its path minus the root
// then tag on our path to the end.
com.tormelin.Folder parent=(com.tormelin.Folder)m_parents.get(f);
// When no parent link is known, the whole tree is cached from the root and the lookup is repeated.
// If the parent is still unknown, or it has no cached path, this throws.
if(parent==null){
// Read the whole tree since some parent has failed!
cacheLocalMappings(m_root);
parent=(com.tormelin.Folder)m_parents.get(f);
}
if(parent==null){
throw new java.lang.RuntimeException("Parent folder should not be null");
}// if
String ppath=(String)m_folderPaths.get(parent);
if(ppath==null){
throw new java.lang.RuntimeException("Parent folder path not found");
}// if
// A parent path C:\w and fragment src give C:\w\src before normalizing.
res=ppath!=null?ppath+m_separator+fragment:fragment;
if(m_win32){
return Win32FileNameUtils.getWin32CanonicalPath(res);
}
else {
return getJavaCanonicalPath(res);
}
}
}
public override com.tormelin.Folder[] getChildren(com.tormelin.Folder parent,bool showNIV){
// A discarded parent has exclude, name, working folder and locker properties loaded in one batch
// for its view members before its children are read.
if(parent.isDiscarded()){
com.tormelin.Folder.Type type=(com.tormelin.Folder.Type)parent.getType();
com.tormelin.PropertyCollection props=new com.tormelin.PropertyCollection();
props.add(type.getProperties().find("ExcludeFlags"));
props.add(type.getProperties().find("ExcludeSpec"));
props.add(type.getProperties().find("ItemDeletedUserID"));
props.add(type.getProperties().find("Name"));
props.add(type.getProperties().find("WorkingFolder"));
props.add(type.getProperties().find("ExclusiveLocker"));
com.tormelin.ViewMemberCollection members=parent.getView().getViewMembers(type);
members.getCache().populate(props);
}
// we have to return a copy!
com.tormelin.Folder[] ch=getCachedChildren(parent,showNIV);
int l=ch.Length;
// Callers get their own array, so changes to it cannot alter the cached one.
com.tormelin.Folder[] res=new com.tormelin.Folder[l];
java.lang.System.arraycopy(ch,0,res,0,l);
return res;
}
/// <summary>
/// Builds the path caches once after each reset, sized at twice the count of existing folders with
/// a floor of 100, then fills them by walking from the root.
/// </summary>
private void  cacheLocalPaths(){
if(m_locallyMapped==null){
int numberOfFolders=countFolders(m_root,false,m_filterDeleted)*2;
if(numberOfFolders<100){
numberOfFolders=100;
}
m_locallyMapped=new java.util.HashMap(numberOfFolders);
m_folderPaths=new IdentityMap(numberOfFolders);
cacheLocalMappings(m_root);
}
}
private bool  isRoot(String path){
return m_fileSystemRoots.get(path)!=null?true:false;
}
// compute the local NIV subfolders of f
private void  cacheChildren(com.tormelin.Folder f){
// Runs once per folder until reset. A deleted folder under filtering caches an empty array, and no
// local directories are looked at for it.
if(m_children.get(f)==null){
if(m_filterDeleted&&f.isDeleted()){
m_children.put(f,new com.tormelin.Folder[0]);
return;
}
// Ensure we have the cached local paths!
cacheLocalPaths();
// compute
// 1. list of valid names
// 2. of those names, compute a key.
// 3. build a complete list of folder fragments.
// 4. get local paths and make sure no new have the same paths
java.util.Vector res=new java.util.Vector();
com.tormelin.Property propExcludeFlags=(com.tormelin.Property)((Folder.Type)f.getType()).getProperties().find("ExcludeFlags");
com.tormelin.Property propExcludeSpec=(com.tormelin.Property)((Folder.Type)f.getType()).getProperties().find("ExcludeSpec");
// Exclude flags and spec are loaded for the view members when this folder lacks either, before the
// effective exclude list is read.
if(!f.hasValue(propExcludeFlags)||!f.hasValue(propExcludeSpec)){
com.tormelin.ViewMemberCollection members=f.getView().getViewMembers((Folder.Type)f.getType());
com.tormelin.PropertyCollection props=new com.tormelin.PropertyCollection();
props.add((com.tormelin.Property)propExcludeFlags);
props.add((com.tormelin.Property)propExcludeSpec);
members.getCache().populate(props);
}
String inherited=f.getEffectiveExcludeList();
String key=computeCanonicalPath(f);
java.io.File folderPath=new java.io.File(key);
bool isRoot=this.isRoot(key);
// Only an existing local directory that is not a file system root is scanned for subdirectory
// names.
if(folderPath.isDirectory()&&!isRoot){
String[] children=LocalFileCache.getCachedLocalFolderNames(folderPath);
if(children!=null){
int childLen=children.Length;
for(int i=0;i<childLen;++i){
String fname=children[i];
if(!validFolderName(fname,m_casesens,inherited)){
continue;
}
String fpath=key+m_separator+fname;
// Normalize the canonical path that was passed in
// Our original validFolderName checks on the file "fname" not pathOf(fname)
fpath=(!m_win32)?getJavaCanonicalPath(fpath):Win32FileNameUtils.getWin32CanonicalPath(fpath);
// A directory whose path an existing folder already holds is skipped. Otherwise a new subfolder of
// f with that name is reused before a new one is created, and its parent is recorded.
if(m_locallyMapped.get(fpath)==null){
com.tormelin.Folder nif=getExistingNIVSubFolder(f,fname);
if(nif==null){
nif=createNewFolder(f,fname);
}
res.add(nif);
m_parents.put(nif,f);
}// Added
}// Loop
}// Valid Children
}// Is a folder
// Existing subfolders follow the local ones. For disk directories a and b, where a is held by an
// existing subfolder A, the cached list is [new b, A].
com.tormelin.Folder[] subf=f.getSubFolders();
int l=subf.Length;
for(int i=0;i<l;++i){
com.tormelin.Folder ff=subf[i];
if(!ff.isNew()){
if(!m_filterDeleted||!ff.isDeleted()){
res.add(ff);
m_parents.put(ff,f);
}
}
}// Loop
// Copy it over to the array.
int newSize=res.size();
com.tormelin.Folder[] children1stStep=new com.tormelin.Folder[newSize];
res.copyInto(children1stStep);
m_children.put(f,children1stStep);
}
}
private com.tormelin.Folder getExistingNIVSubFolder(com.tormelin.Folder f,String name){
com.tormelin.Folder[] fs=f.getSubFolders();
for(int i=0;i<fs.Length;++i){
com.tormelin.Folder cur=fs[i];
if(cur.isNew()){
if(StringImpl.equals(name,cur.getName())){
return cur;
}
}
}
return null;
}
/// <summary>
/// Without showNIV only existing subfolders are returned, rebuilt on each call and not cached; with
/// it the cached merged list is used.
/// </summary>
private com.tormelin.Folder[] getCachedChildren(com.tormelin.Folder f,bool showNIV){
if(!showNIV){
java.util.Vector res=new java.util.Vector();
com.tormelin.Folder[] subf=f.getSubFolders();
int l=subf.Length;
for(int i=0;i<l;++i){
com.tormelin.Folder ff=subf[i];
if(!ff.isNew()){
if(!m_filterDeleted||!ff.isDeleted()){
res.add(ff);
}
}
}
// Copy it over to the array.
int newSize=res.size();
com.tormelin.Folder[] children1stStep=new com.tormelin.Folder[newSize];
res.copyInto(children1stStep);
return children1stStep;
}
cacheChildren(f);
return (com.tormelin.Folder[])m_children.get(f);
}
/// <summary>
/// Rejects .sbas in any case. Otherwise the name with a trailing slash is matched against the
/// exclude list, and the XOR with true turns a match into a rejection.
/// </summary>
private static bool validFolderName(String fname,bool casesens,String excludes){
bool foundit=true;
// Exclude the .sbas folder.
if(StringImpl.equalsIgnoreCase(fname,SBAS_FOLDER)){
return false;
}
String fnameWithSlash=fname+"/";
return (com.tormelin.util.FileUtils.matchPatternList(fnameWithSlash.ToString(),excludes,casesens)^foundit);
}
/// <summary>
/// A new folder inherits exclude flags and starts with an empty exclude list of its own.
/// </summary>
private static com.tormelin.Folder createNewFolder(com.tormelin.Folder parent,String name){
com.tormelin.Folder theFolder=new com.tormelin.Folder(parent,name,name);
theFolder.setExcludeFlags(com.tormelin.Folder.ExcludeFlags.INHERIT);
theFolder.setExcludeList("");
return theFolder;
}
/// <summary>
/// A null folder, a deleted one under filtering or, unless includeNew, a new one counts 0 together
/// with its whole subtree. A root with two existing children and one new child counts 3.
/// </summary>
private static int countFolders(com.tormelin.Folder f,bool includeNew,bool filterDeleted){
if(f==null){
return 0;
}
if(filterDeleted&&f.isDeleted()){
return 0;
}
if(!includeNew&&f.isNew()){
return 0;
}
int cnt=1;
com.tormelin.Folder[] ch=f.getSubFolders();
for(int i=0;i<ch.Length;++i){
cnt+=countFolders(ch[i],includeNew,filterDeleted);
}
return cnt;
}
/// <summary>
/// checkFolder and check have empty bodies, so the checkFolder calls in setRootFolder and reset do
/// nothing.
/// </summary>
public static void  checkFolder(com.tormelin.Folder f){
}
public virtual void  check(){
}
/// <summary>
/// Throws when a folder that is not deleted is missing, by reference, from its parent's subfolders.
/// </summary>
private static void  checkSingleFolder(com.tormelin.Folder f){
com.tormelin.Folder p=f.getParentFolder();
if(p!=null){
if(!f.isDeleted()){
com.tormelin.Folder[] subfolders=p.getSubFolders();
bool found=false;
for(int i=0;i<subfolders.Length;++i){
if(Object.ReferenceEquals(subfolders[i],f)){
found=true;
}
}
if(!found){
throw new RuntimeException("BAD PARENT");
}
}
}
}
/// <summary>
/// Walks to the top ancestor and returns null if f or any ancestor on the way is deleted. It throws
/// when a link fails the same membership test as checkSingleFolder.
/// </summary>
private static com.tormelin.Folder upToRoot(com.tormelin.Folder f){
if(f==null){
return null;
}
if(f.isDeleted()){
return null;
}
com.tormelin.Folder p=f.getParentFolder();
if(p==null){
return f;
}
com.tormelin.Folder[] subfolders=p.getSubFolders();
bool found=false;
for(int i=0;i<subfolders.Length;++i){
if(Object.ReferenceEquals(subfolders[i],f)){
found=true;
}
}
if(!found){
throw new java.lang.RuntimeException("BAD PARENT");
}
return upToRoot(p);
}
/// <summary>
/// Checks depth first that each folder's parent link is the folder it was reached from; a null
/// parent link is accepted.
/// </summary>
private static void  checkTree(com.tormelin.Folder parent,com.tormelin.Folder f){
if(f==null){
return;
}
testParent(parent,f);
com.tormelin.Folder[] cf=f.getSubFolders();
for(int i=0;i<cf.Length;++i){
checkTree(f,cf[i]);
}
}
private static void  testParent(com.tormelin.Folder parent,com.tormelin.Folder f){
com.tormelin.Folder p=f.getParentFolder();
if(p!=null)
if(!Object.ReferenceEquals(p,parent)){
throw new RuntimeException("CHILD PARENT DIFFERENT");
}
}
}
}
