/*
 * Opens the report dialog for the active view-compare-merge session, with two flags selecting
 * difference and detailed-difference content, and logs the ID with the view's name.
 */
namespace com.elrevia.tormelin.gui.model.action{using System;using System.ComponentModel;public class VCMSessionReportOp:Operation{
/// <summary>
/// The one-argument constructor leaves detailed differences off.
/// </summary>
public bool m_showDifferences;public bool m_showDetailedDifferences;public VCMSessionReportOp(bool showDifferences) {
m_showDifferences=showDifferences;m_showDetailedDifferences=false;}public VCMSessionReportOp(bool showDifferences,bool showDetailedDifferences) {
m_showDifferences=showDifferences;m_showDetailedDifferences=showDetailedDifferences;}public override String getID() {
return "tormelin.vcmsession.report";}public override bool isEnabled(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
// Only the detail-only combination (differences off, details on) needs a view whose session is
// committed; every other combination is always enabled.
if (!m_showDifferences&&m_showDetailedDifferences) {
com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);return (view != null)&&(view.getSession().isCommitted());}return true;}public override void performAction(Object source,com.elrevia.tormelin.gui.model.ErrorHandler handler) {
com.tormelin.viewcomparemerge.MergePreview view=com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);if (view != null) {
com.elrevia.tormelin.gui.DialogUtils.showVCMReportDialog(source,view.getSession(),handler,m_showDifferences,m_showDetailedDifferences);TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(getID()).append(" ").append(view.getDisplayName()).ToString());}}}}
