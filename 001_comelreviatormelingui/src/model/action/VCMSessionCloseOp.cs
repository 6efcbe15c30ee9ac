/*
 * Closes or deletes the active view-compare-merge session, depending on m_delete. Both paths
 * return null when they succeed, or a string when the user backs out; performAction closes the
 * active desktop view only on null. closeAndCheckLocks is the shared final step. It can ask
 * whether to keep the session's locks, removes them when asked to, and then closes the session.
 * When more than ten locks are removed, a status control shows progress, fed by a listener that
 * counts SetItemLock server commands.
 */
namespace com.elrevia.tormelin.gui.model.action{using System;using System.ComponentModel;public class VCMSessionCloseOp : Operation{
/// <summary>
/// The SetItemLock command name is resolved once, when the class loads. LOCK_PROGRESS_INCREMENT is
/// both the lock count above which a progress control is shown and the step between progress
/// updates.
/// </summary>
public bool m_delete;private static String EMPTY="";private static String SET_ITEM_LOCK_SERVER_CMD_NAME=((com.tormelin.CommandStrings.getHandler("DataService.SetItemLock")).getName());private static int LOCK_PROGRESS_INCREMENT=10;public VCMSessionCloseOp(bool delete) {
m_delete=delete;}public override String getID() {
return "tormelin.vcmsession.close";}public override bool isEnabled(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
// A plain close is always enabled; delete needs a view whose session is writable and not
// committed.
if (!m_delete) {
return true;}com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);if (view != null) {
com.tormelin.viewcomparemerge.Session session=view.getSession();if (session.isReadOnly()) {
return false;}return !com.tormelin.viewcomparemerge.Session.State.COMMITTED.Equals(session.getSessionState());}return false;}public override void performAction(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
// Any non-null result, including the empty string from a declined delete prompt, keeps the view
// open.
String s=(!m_delete)?close(source,handler,m_context):delete(source,handler,m_context);if (s == null) {
TormeLinDesktop desktop=com.elrevia.tormelin.gui.DialogUtils.getDesktop(source);if (desktop != null) {
desktop.closeActiveView();TormeLinLogger.getDefaultLogger().logMessage(getID());}}}public static String close(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler,OperationLoggingContext context) {
com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);String s=null;if (view != null) {
// Only a COMPARED session is prompted and closed here; in any other state s stays null, so
// performAction still closes the view.
com.tormelin.viewcomparemerge.Session session=view.getSession();if (com.tormelin.viewcomparemerge.Session.State.COMPARED.Equals(session.getSessionState())) {
// The save question appears only when the session is dirty and has at least one real difference.
if (session.isDirty()&&VCMSessionUpdateOp.hasDifferences(session)) {
String prompt=Res.getString(ResIDs.VCM_CLOSE_SAVE_CHANGES_MSG);com.elrevia.tormelin.gui.model.ErrorHandlerOption option=UserInput.yesNoCancel(handler,prompt,3);if ((com.elrevia.tormelin.gui.model.ErrorHandlerOption.CANCEL).Equals(option)) {
return Res.getString(ResIDs.VCM_CLOSE_CANCELLED);}if ((com.elrevia.tormelin.gui.model.ErrorHandlerOption.YES).Equals(option)) {
VCMSessionUpdateOp save=new VCMSessionUpdateOp();
// If the user cancels the save editor, the close is aborted as well.
save.performAction(source,handler,context);if (save.isCancelled()) {
return Res.getString(ResIDs.VCM_CLOSE_CANCELLED);}}}
// The arguments true, true ask about locks, and locks are considered only when the session has no
// change package.
s=closeAndCheckLocks(session,handler,true,true);}}return s;}public static String delete(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler,OperationLoggingContext context) {
com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);String s=null;if (view != null) {
// A session that is already CLOSED is left alone, and delete returns null.
com.tormelin.viewcomparemerge.Session session=view.getSession();if (session.getSessionState() != com.tormelin.viewcomparemerge.Session.State.CLOSED) {
// A session saved to a file offers Yes (also delete the file), No (close only) or Cancel; other
// sessions get a yes/no confirmation.
String fname=VCMSessionData.getData(session).m_filename;if (fname != null) {
String prompt=Res.getString(ResIDs.VCM_DELETE_SESSION_FILE_MSG);com.elrevia.tormelin.gui.model.ErrorHandlerOption option=UserInput.yesNoCancel(handler,prompt,3);if ((com.elrevia.tormelin.gui.model.ErrorHandlerOption.CANCEL).Equals(option)) {
s=Res.getString(ResIDs.VCM_CLOSE_CANCELLED);}else {
// Yes removes locks without asking, while No passes prompt=true so the lock question is asked.
// Files are deleted only after a successful close with a Yes answer.
s=closeAndCheckLocks(session,handler,!(com.elrevia.tormelin.gui.model.ErrorHandlerOption.YES).Equals(option),false);} if (s == null&&(com.elrevia.tormelin.gui.model.ErrorHandlerOption.YES).Equals(option)) {
// Clearing m_filename makes a later plain save fall back to the Save As chooser. The session's
// root directory is then removed, if it is non-empty and exists.
new java.io.File(fname).delete();VCMSessionData.getData(session).m_filename=null;String viewpath=session.getRootDirectory();if (viewpath != null&&!EMPTY.Equals(viewpath)) {
java.io.File viewdir=new java.io.File(viewpath);if (viewdir.exists()) {
FileUtils.deleteDirectory(viewdir);}}}}else {
String prompt;com.tormelin.ChangePackage cp=((com.tormelin.ChangeSession)session).getChangePackage();if (cp != null) {
prompt=Res.getString(ResIDs.VCM_DELETE_SESSION_CP_MSG);}else {
prompt=Res.getString(ResIDs.VCM_DELETE_SESSION_MSG);} if (!UserInput.yesNoMessage(handler,prompt,3)) {
// Declining sets the empty string, so the view stays open and no message is shown.
s=EMPTY;}else {
// Locks are removed without asking, and then the change package is removed through
// ViewMember.remove.
s=closeAndCheckLocks(session,handler,false,false);if (cp != null) {
((com.tormelin.ViewMember)cp).remove();}}}}}return s;}public static void removeLocks(Object parent,com.tormelin.viewcomparemerge.Session session) {
// Example: 25 locks exceed the increment of 10, so removal runs under a status control with a
// total of 25; 10 or fewer locks are removed directly.
int total=session.getLockCount();if (total > LOCK_PROGRESS_INCREMENT) {
Object[] objects={parent};java.lang.Runnable runnable=new RemoveLocksRunnable(objects,session);com.elrevia.tormelin.gui.DialogUtils.runStatusControlNow(objects,runnable,Res.getString(ResIDs.VCM_REMOVING_LOCKS_MSG),null,total,false);}else {
session.removeLocks();}}public static String closeAndCheckLocks(com.tormelin.viewcomparemerge.Session session,com.elrevia.tormelin.gui.model.ErrorHandler handler,bool prompt,bool removeOnlyIfNoCP) {
// With removeOnlyIfNoCP set and a change package present, lockCount stays 0, so the locks are kept
// and the session is only closed.
int lockCount=0;if (!removeOnlyIfNoCP||((com.tormelin.ChangeSession)session).getChangePackage() == null) {
lockCount=session.getLockCount();}if (lockCount > 0) {
bool doRemove=true;if (prompt) {
String prompt2=Res.getString(ResIDs.VCM_RETAIN_LOCKS_MSG);com.elrevia.tormelin.gui.model.ErrorHandlerOption option=UserInput.yesNoCancel(handler,prompt2,3);if ((com.elrevia.tormelin.gui.model.ErrorHandlerOption.CANCEL).Equals(option)) {
// Yes to the retain question keeps the locks; No sets doRemove and removes them.
return Res.getString(ResIDs.VCM_CLOSE_CANCELLED);}doRemove=!(com.elrevia.tormelin.gui.model.ErrorHandlerOption.YES).Equals(option);}if (doRemove) {
// The frame stored in the session's VCMSessionData serves as the parent for the progress display.
removeLocks(VCMSessionData.getData(session).m_frame,session);}}session.close();return null;}public class RemoveLocksRunnable:java.lang.Runnable{
/// <summary>
/// Counts finished SetItemLock commands and pushes the count to the status control at every tenth
/// one (10, 20, 30 and so on); other commands, errors and starts are ignored.
/// </summary>
public class LockProgressListener:com.tormelin.events.ServerCommandListener{
private int count;private RemoveLocksRunnable m_outer;
public virtual void end(com.tormelin.events.ServerCommandEvent e) {
if ((SET_ITEM_LOCK_SERVER_CMD_NAME).Equals(e.getCommandName())) {
if ((this.count+=1)%VCMSessionCloseOp.LOCK_PROGRESS_INCREMENT==0) {
((IStatusControl)m_outer.parent[0]).setCount(this.count);}}}public virtual void error(com.tormelin.events.ServerCommandEvent e) {
}public virtual void start(com.tormelin.events.ServerCommandEvent e) {
}public LockProgressListener(RemoveLocksRunnable outer) {
// parent is a one-element array; run adds progress tracking only when its first entry is an
// IStatusControl.
m_outer=outer;this.count=0;}}public readonly Object[] parent;public readonly com.tormelin.viewcomparemerge.Session session;public virtual void run() {
if (parent[0] is IStatusControl) {
// The listener is registered on NetMonitor only for the duration of removeLocks.
com.tormelin.events.ServerCommandListener listener=new LockProgressListener(this);com.tormelin.NetMonitor.addServerCommandListener(listener);session.removeLocks();com.tormelin.NetMonitor.removeServerCommandListener(listener);}else {
session.removeLocks();}}public RemoveLocksRunnable(Object[] parent,com.tormelin.viewcomparemerge.Session session) {
this.parent=parent;this.session=session;}}}}
