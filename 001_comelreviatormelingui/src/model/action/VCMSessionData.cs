/*
 * Holds per-session GUI state (frame, saved file path, options) as the session's application
 * object, created lazily by getData, and the perspective IDs that identify view-compare-merge
 * views.
 */
namespace com.elrevia.tormelin.gui.model.action{using System;using System.ComponentModel;public class VCMSessionData{
public const String MERGE="VCMMerge";public const String TEST="VCMTest";public const String COMPARE="VCMCompare";public const String COMPARE_SHOW_UNRESOLVED="CompareShowUnresolved";public const String COMPARE_SHOW_ALL_TYPES="CompareShowAllTypes";public Object m_frame;public String m_filename;public VCMOptions m_vcmOptions;public static VCMSessionData getData(com.tormelin.viewcomparemerge.Session session) {
// An application object of any other type is replaced by a fresh instance, so repeated calls share
// one instance.
Object app=session.getApplicationObject();VCMSessionData data=null;if (app is VCMSessionData) {
data=(VCMSessionData)app;}else {
data=new VCMSessionData();session.setApplicationObject(data);}return data;}public static bool isMergeCompareID(String id) {
return MERGE.Equals(id)||COMPARE.Equals(id);}public static bool isID(String id) {
return isMergeCompareID(id)||TEST.Equals(id);}public VCMSessionData() : base() {
}}}
