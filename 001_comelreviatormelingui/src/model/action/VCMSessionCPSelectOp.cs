/*
 * Selects the change package of the active view-compare-merge session in the desktop through
 * LinkSelectItemOp.selectInView, keeps focus where it is, and logs the operation ID with the
 * package's display name; it is enabled only while such a package exists.
 */
namespace com.elrevia.tormelin.gui.model.action{using System;using System.ComponentModel;public class VCMSessionCPSelectOp:Operation{
public VCMSessionCPSelectOp() : base() {
}public override bool keepFocus() {
return true;}public override String getID() {
return "tormelin.vcmsession.cp.selecte";}public override bool isEnabled(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
return getCP(source) != null;}public override void performAction(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
com.tormelin.ChangePackage cp=getCP(source);if (cp != null) {
LinkSelectItemOp.selectInView(cp,com.elrevia.tormelin.gui.DialogUtils.getDesktop(source),m_context);TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(getID()).append(" ").append(cp.getDisplayName()).ToString());}}private com.tormelin.ChangePackage getCP(Object source) {
com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);if (view != null) {
// Same lookup as the copy operation: no view, or a session without a package, gives null.
return ((com.tormelin.ChangeSession)view.getSession()).getChangePackage();}return null;}}}
