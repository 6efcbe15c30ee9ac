/*
 * Commits the active view-compare-merge session. VCMSessionCommitChangesOp first checks canCommit.
 * When unresolved changes remain, it offers to switch to the compare perspective with all types
 * and unresolved items shown; otherwise it shows the context's commit dialog and commits through
 * DialogUtils.commitVCMChanges. VCMSessionCommitOp adds change-package checks to enablement. For
 * normal sessions it confirms a session editor before committing. For rollback sessions it builds
 * a check-in dialog over the lockable target items and copies the chosen options onto the
 * session's CheckinOptions before committing.
 */
namespace com.elrevia.tormelin.gui.model.action{using System;using System.ComponentModel;public class VCMSessionCommitChangesOp : Operation{
public override String getID() {
return "tormelin.vcmsession.commit";}public override bool isEnabled(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
// Read-only sessions are never committable; otherwise enablement follows session.canCommit.
com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);if (view != null) {
com.tormelin.viewcomparemerge.Session session=view.getSession();if (session.isReadOnly()) {
return false;}return session.canCommit();}return false;}public override void performAction(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);if (view != null) {
com.tormelin.viewcomparemerge.Session session=view.getSession();if (!session.canCommit()) {
// The yes/no answer only decides whether to open the compare perspective; nothing is committed on
// this path.
String prompt=Res.getString(ResIDs.VCM_UNRESOLVED_CHANGES);if (UserInput.yesNoMessage(handler,prompt,3)) {
// The perspective argument is the two filter names joined by a space, the same strings as
// VCMSessionData's COMPARE_SHOW_ALL_TYPES and COMPARE_SHOW_UNRESOLVED.
com.elrevia.tormelin.gui.DialogUtils.showViewPerspective(source,VCMSessionData.COMPARE,new java.lang.StringBuffer().append("CompareShowAllTypes").append(" ").append("CompareShowUnresolved").ToString());}}else if (m_context.showVCMCommitDialog(source,session)) {
// Logging happens whether or not the dialog was confirmed.
com.elrevia.tormelin.gui.DialogUtils.commitVCMChanges(source,session,handler);}TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(getID()).append(" ").append(view.getDisplayName()).ToString());}}public VCMSessionCommitChangesOp() : base() {
}}public class VCMSessionCommitOp:VCMSessionCommitChangesOp{
public override bool isEnabled(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);if (view != null) {
com.tormelin.viewcomparemerge.Session session=view.getSession();com.tormelin.ChangePackage cp=((com.tormelin.ChangeSession)session).getChangePackage();if (cp != null) {
// With a change package, the package must also be writable and uncommitted; without one, canCommit
// alone decides.
return (!((com.tormelin.ViewMember)cp).isReadOnly()&&!cp.isCommitted()&&session.canCommit());}return session.canCommit();}return false;}public override void performAction(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);if (view != null) {
com.tormelin.viewcomparemerge.Session session=view.getSession();if (session.isRollbackSession()==false) {
// Normal sessions: the editor's values are written back only on OK, before committing; Cancel
// commits nothing but still logs.
ISessionEditor panel=SessionEditor.createSessionEditor(true);panel.setSession(session);if (m_context.showOKCancel(panel,null,source,Res.getString(ResIDs.CHANGEPACKAGE_PROPERTIES_TITLE),panel,Res.getActionInfo(ResIDs.VCM_SESSION_COMMIT_CHANGES))) {
panel.doSetValues(true);com.elrevia.tormelin.gui.DialogUtils.commitVCMChanges(source,session,handler);}}else {
// Rollback sessions collect the target items of non-ignored differences whose type carries locks,
// and look each one up again in the target view by type and item ID.
ViewMemberList items=new ViewMemberList();com.tormelin.viewcomparemerge.ItemDifference[] differences=session.getDifferences();com.tormelin.View view2=session.getTargetView();for (int i=0;i < differences.Length;i++) {
com.tormelin.viewcomparemerge.ItemDifference diff=differences[i];com.tormelin.Item sourceItem=diff.getTargetItem();if (sourceItem != null&&!diff.getAction().Equals(com.tormelin.viewcomparemerge.MergeAction.IGNORE)) {
if (SDKTypeUtils.hasLock(sourceItem.getType())) {
((com.tormelin.TormeLinCollection)items).add(view2.findItem(diff.getType(),sourceItem.getItemID()));}}}com.tormelin.Project project=view2.getProject();bool procRules=ProcessItem.requiresProcessRules(project);bool promptForReason=FileUtils.requiresCheckinComment(project);com.tormelin.Item processItem=ProcessItem.getProcessItem(view);int lockStatus=com.tormelin.ViewMember.LockType.UNCHANGED.getID();try {
lockStatus=FileUtils.getDefaultCheckinLock();}catch (java.io.IOException e) {
// The dialog is preset to a forced check-in with status update and no reason prompt, while the
// project decides whether a comment is required; Cancel returns without committing or logging.
e.printStackTrace();}CheckinFileComponent checkInCtx=new CheckinFileComponent(view2);checkInCtx.enablePromptForReason(false);checkInCtx.setItems(items);checkInCtx.setProcessItem(processItem);checkInCtx.enableEOLOptions(FileUtils.eolOptionsApplicable(items));checkInCtx.setUpdateStatus(true);checkInCtx.setLockStatus(lockStatus);checkInCtx.setProcessRules(procRules);checkInCtx.setRequiresComment(promptForReason);checkInCtx.setForceCheckin();String actionLabel=Res.getActionInfo(ResIDs.VCM_ROLLBACK_COMMIT_TITLE).getDisplayText();if (!com.elrevia.tormelin.gui.DialogUtils.showOKCancel(checkInCtx,source,actionLabel,checkInCtx)) {
// Marking a process item fixed while another user holds its lock needs a confirmed warning before
// continuing.
return;}if (checkInCtx.getMarkProcessItemFixed()&&ProcessItem.isLockedByAnotherUser(checkInCtx.getProcessItem())) {
actionLabel=Res.getString(ResIDs.ACTIVE_PROCESS_ITEM_LOCKKED_WARNING);if (!UserInput.okCancelWarn(handler,actionLabel)) {
return;}}
// The dialog's choices are set on the session's options before commitVCMChanges is called.
com.tormelin.CheckinOptions options=transferContext(checkInCtx,view);session.getOptions().setCheckinOptions(options);com.elrevia.tormelin.gui.DialogUtils.commitVCMChanges(source,session,handler);}TormeLinLogger.getDefaultLogger().logMessage(getID());}}private com.tormelin.CheckinOptions transferContext(CheckinContext ctx,com.tormelin.View view) {
// Copies check-in choices field by field; a null context yields default options for the view.
com.tormelin.CheckinOptions options=new com.tormelin.CheckinOptions(view);if (ctx != null) {
// A null reason becomes a single space.
String reason=(ctx.getReason() != null)?ctx.getReason():" ";options.setCheckinReason(reason);options.setChangePackageName(ctx.getChangePackageName());options.setLockType(com.tormelin.ViewMember.LockType.fromID(ctx.getLockStatus()));options.setForceCheckin(ctx.getForceCheckin());options.setEOLFormat(ctx.getEOLFormat());options.setCharacterSet(ctx.getCharacterSet());options.setUpdateStatus(ctx.getUpdateStatus());options.setMarkUnlockedFilesReadOnly(ctx.getMarkUnlockedFilesReadOnly());if (ctx.getMarkAsFixed() != null) {
options.setCRsToMarkFixed(ctx.getMarkAsFixed());}options.setDeleteWorkingFile(ctx.getDeleteWorkingFiles());if (ctx.getFileEncoding() != null) {
options.setFileEncoding(ctx.getFileEncoding());}if (ctx.getLinkProcessItem()&&ctx.getProcessItem() != null) {
// The process item is linked only when linking is chosen and an item is set.
options.setProcessItem(ctx.getProcessItem());options.setMarkProcessItemComplete(ctx.getMarkProcessItemFixed());}if (ctx.getRevisionLabel() != null) {
// Labels attach to new revisions only, unless the move-label option is on.
options.setAttachNewLabelsOnly(!ctx.getMoveLabelIfAssigned());options.setRevisionLabel(ctx.getRevisionLabel());}if (ctx.getBuildLabel() != null) {
options.setBuildLabel(ctx.getBuildLabel());}options.setUpdateStatus(ctx.getUpdateStatus());}return options;}public VCMSessionCommitOp() : base() {
}}}
