/*
 * Writes the active view-compare-merge session back to its remembered shortcut file, or hands off
 * to VCMSessionSaveAsOp.saveSession's chooser when no file is known, and logs the ID with the
 * view's name.
 */
namespace com.elrevia.tormelin.gui.model.action{using System;using System.ComponentModel;public class VCMSessionSaveOp:Operation{
public VCMSessionSaveOp() : base() {
}public override String getID() {
return "tormelin.vcmsession.save";}public override bool isEnabled(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
return true;}public override void performAction(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);TormeLinDesktop desktop=com.elrevia.tormelin.gui.DialogUtils.getDesktop(source);if (view != null&&desktop != null) {
String fname=VCMSessionData.getData(view.getSession()).m_filename;if (fname != null) {
java.io.File file=new java.io.File(fname);if (file != null) {
try {
// A write failure is shown through the context, and logging still follows.
com.elrevia.tormelin.gui.model.Shortcut.createShortcut(file,desktop,view);}catch (java.io.IOException e) {
m_context.showError(e);}}}else {
VCMSessionSaveAsOp.saveSession(view,false,desktop,m_context);}TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(getID()).append(" ").append(view.getDisplayName()).ToString());}}}}
