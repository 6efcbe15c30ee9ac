/*
 * Saves edits to the active view-compare-merge session through a session editor and reports
 * whether the user cancelled, which the close operation checks to abort closing. After a confirmed
 * edit, a session that has a change package may drop its local session file with the user's
 * consent. Menu enablement is then refreshed.
 */
namespace com.elrevia.tormelin.gui.model.action{using System;using System.ComponentModel;public class VCMSessionUpdateOp:VCMSessionSaveOp{
private bool m_cancelled;public override bool isEnabled(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);if (view != null) {
com.tormelin.viewcomparemerge.Session session=view.getSession();if (session.isReadOnly()) {
// Enabled for writable sessions that are dirty or have no change package yet.
return false;}return session.isDirty()||((com.tormelin.ChangeSession)session).getChangePackage() == null;}return false;}public virtual bool isCancelled() {
return m_cancelled;}public static bool hasDifferences(com.tormelin.viewcomparemerge.Session session) {
// Stops at the first difference whose type reports isDifference; an empty array returns false.
com.tormelin.viewcomparemerge.ItemDifference[] differences=session.getDifferences();bool result=false;for (int i=0;i < differences.Length&&!result;i++) {
com.tormelin.viewcomparemerge.ItemDifference diff=differences[i];result=diff.getDifferenceType().isDifference();}return result;}public override void performAction(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);if (view != null) {
// With no differences, the user must confirm the save; declining returns before logging.
com.tormelin.viewcomparemerge.Session session=view.getSession();if (!hasDifferences(session)) {
if (!UserInput.yesNoMessage(handler,Res.getString(ResIDs.SAVE_NO_DIFFERENCES),3)) {
return;}}ISessionEditor panel=SessionEditor.createSessionEditor();panel.setSession(session);if (m_context.showOKCancel(panel,null,source,Res.getString(ResIDs.CHANGEPACKAGE_PROPERTIES_TITLE),panel,Res.getActionInfo(ResIDs.VCM_SAVE))) {
// apply writes the edits, and if the session now has a change package, the remembered session file
// can be deleted and forgotten.
panel.apply();if (((com.tormelin.ChangeSession)session).getChangePackage() != null) {
String filename=VCMSessionData.getData(session).m_filename;if (filename != null) {
String prompt=Res.formatKey(ResIDs.CHANGEPACKAGE_SAVE_DELETE_FILE_MSG,new Object[]{filename});if (UserInput.yesNoMessage(handler,prompt,3)) {
new java.io.File(filename).delete();VCMSessionData.getData(session).m_filename=null;}}}TormeLinDesktop desktop=com.elrevia.tormelin.gui.DialogUtils.getDesktop(source);if (desktop != null) {
desktop.refreshMenuEnablement();}}else {
// Cancel sets m_cancelled, and nothing in this class clears it again.
m_cancelled=true;}TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(getID()).append(" ").append(view.getDisplayName()).ToString());}}}}
