/*
 * Copies the change package of the active view-compare-merge session to the clipboard as
 * transferable items, then logs the operation ID with the package's display name.
 */
namespace com.elrevia.tormelin.gui.model.action{using System;using System.ComponentModel;public class VCMSessionCPCopyURLOp:Operation{
public VCMSessionCPCopyURLOp() : base() {
}public override String getID() {
return "tormelin.vcmsession.cp.copy.url";}public override bool isEnabled(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
return getCP(source) != null;}public override void performAction(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
com.tormelin.ChangePackage cp=getCP(source);if (cp != null) {
TransferableItems transItems=new TransferableItems(new ViewMemberList(cp));com.elrevia.tormelin.gui.util.RuntimeEnvironment.copyToClipboard(transItems);TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(getID()).append(" ").append(cp.getDisplayName()).ToString());}}private com.tormelin.ChangePackage getCP(Object source) {
com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);if (view != null) {
// The session is cast to ChangeSession to reach its package; a missing view yields null, which
// disables the operation and makes performAction do nothing.
return ((com.tormelin.ChangeSession)view.getSession()).getChangePackage();}return null;}}}
