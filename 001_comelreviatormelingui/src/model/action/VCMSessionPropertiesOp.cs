/*
 * Edits the properties of the active view-compare-merge session in a session editor dialog and
 * applies the values on OK. If the view path or workstation changed, the merge perspective tells
 * the user that merge actions are disabled when an alternate path is set. The test perspective
 * instead refreshes the active view. The operation is enabled for every source.
 */
namespace com.elrevia.tormelin.gui.model.action{using System;using System.ComponentModel;public class VCMSessionPropertiesOp:VCMSessionWorkingFolderOp{
public override void performAction(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);if (view != null) {
com.tormelin.viewcomparemerge.Session session=view.getSession();ISessionEditor panel=SessionEditor.createSessionEditor();panel.setSession(session);ViewModel model=panel.getViewModel();if (m_context.showOKCancel(panel,source,Res.getString(ResIDs.CHANGEPACKAGE_PROPERTIES_TITLE),panel)) {
// The follow-up steps run only when the editor's model reports a changed view path or workstation.
panel.doSetValues(true);if (model.getViewPathChanged()||model.getWorkstationChanged()) {
if (VCMSessionData.MERGE.Equals(com.elrevia.tormelin.gui.DialogUtils.getViewPerspective(source))) {
if (session.hasAlternatePathSet()) {
UserInput.showInformation(handler,Res.getString(ResIDs.MERGE_ACTIONS_DISABLED_MSG));}}if (VCMSessionData.TEST.Equals(com.elrevia.tormelin.gui.DialogUtils.getViewPerspective(source))) {
TormeLinDesktop desktop=com.elrevia.tormelin.gui.DialogUtils.getDesktop(source);if (desktop != null) {
// Logging runs whenever a view was found, whether OK or Cancel was chosen.
desktop.refreshActiveView(true,false);}}}}TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(getID()).append(" ").append(view.getDisplayName()).ToString());}}public override bool isEnabled(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);if (view != null) {
com.tormelin.viewcomparemerge.Session session=view.getSession();}return true;}public override String getID() {
return "tormelin.vcmsession.properties";}public VCMSessionPropertiesOp() : base() {
}}}
