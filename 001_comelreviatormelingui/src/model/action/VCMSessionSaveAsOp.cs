/*
 * Saves the active view-compare-merge session as a shortcut file chosen by the user; saveSession
 * is also called by the plain save operation when no file is known yet.
 */
namespace com.elrevia.tormelin.gui.model.action{using System;using System.ComponentModel;public class VCMSessionSaveAsOp:Operation{
public bool m_fullSession;public VCMSessionSaveAsOp(bool fullSession) {
m_fullSession=fullSession;}public override String getID() {
return "tormelin.vcmsession.saveas";}public override bool isEnabled(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
return true;}public override void performAction(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);TormeLinDesktop desktop=com.elrevia.tormelin.gui.DialogUtils.getDesktop(source);if (view != null&&desktop != null) {
saveSession(view,m_fullSession,desktop,m_context);TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(getID()).append(" ").append(view.getDisplayName()).ToString());}}public static void saveSession(com.tormelin.viewcomparemerge.MergePreview view,bool fullSession,TormeLinDesktop desktop,OperationLoggingContext context) {
// A partial save proposes the remembered file name, while a full save always proposes a fresh one.
String fname=(!fullSession)?VCMSessionData.getData(view.getSession()).m_filename:null;if (fname == null) {
// Example: a session named "Fix:12" in a partial save proposes "Fix.vcms"; a colon at index 0
// keeps the whole name.
String ext=(!fullSession)?".vcms":".vcmx";fname=((com.tormelin.ChangeSession)view.getSession()).getName();int index=fname.IndexOf(':');if (index > 0) {
// A null file from the chooser skips writing.
fname=fname.Substring(0,index);}fname=new java.lang.StringBuffer().append(fname).append(ext).ToString();}java.io.File file=context.showSaveShortcutFileChooser(fname,desktop);if (file != null) {
try {
com.elrevia.tormelin.gui.model.Shortcut.createShortcut(file,desktop,view);if (!fullSession) {
// Only partial saves remember the path, so a full .vcmx file never becomes the target of a plain
// save; I/O errors are shown, not thrown.
VCMSessionData.getData(view.getSession()).m_filename=file.getAbsolutePath();}}catch (java.io.IOException e) {
context.showError(e);}}}}}
