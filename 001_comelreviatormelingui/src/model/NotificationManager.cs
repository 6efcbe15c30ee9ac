/*
 * Collects the new items found for each component GUID across open views and drives a notification
 * UI to show, refresh or hide them. notifyView registers a view and starts one repeating timer per
 * qualifying item type. Each tick calls refreshItems, which asks every open view for new items of
 * the matching type and passes them to notify, which files them by GUID, refreshes their IDs and
 * updates the UI. Items leave through removeItem, removeAllItems or disposeView, and closing the
 * last view hides everything and stops all timers. setNotificationUI must come first, since these
 * paths call the UI.
 */
namespace com.elrevia.tormelin.gui.model{
using System;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.lang;
using com.tormelin;
using com.tormelin.util;
using java.lang;
using System = global::System;
using java.util;
[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/NotificationItemsContext;")]
public class NotificationManager:NotificationItemsContext{
private const string PERSONAL_OPTIONS_SIX_HUNDRED="600";
private const string PERSONAL_OPTIONS_FALSE="0";
private const string PERSONAL_OPTIONS_TRUE="1";
/// <summary>
/// Item lists per component GUID; getAllItems copies a list out to an array.
/// </summary>
private com.elrevia.tormelin.gui.util.Hashtable m_items;
/// <summary>
/// One timer per item type; an existing entry stops a second timer from starting for that type.
/// </summary>
private com.elrevia.tormelin.gui.util.Hashtable m_timers;
[com.ms.vjsharp.cor.JavaFlags(4)]
public java.util.Vector m_views;
private NotificationUI m_ui;
public NotificationManager():base(){
m_items=new com.elrevia.tormelin.gui.util.Hashtable();
m_timers=new com.elrevia.tormelin.gui.util.Hashtable();
m_views=new java.util.Vector();
m_ui=null;
}
/// <summary>
/// Also hands this manager to the UI as its item context.
/// </summary>
public virtual void  setNotificationUI(NotificationUI ui){
m_ui=ui;
ui.setNotificationItemsContext(this);
}
public virtual NotificationUI getNotificationUI(){
return m_ui;
}
/// <summary>
/// Callers get a copy, not the live list.
/// </summary>
public virtual java.util.Vector getViews(){
return new java.util.Vector(m_views);
}
/// <summary>
/// A null or unknown component gives an empty array.
/// </summary>
public virtual com.tormelin.Item[] getAllItems(GUID component){
if(component!=null){
java.util.Vector ret=(java.util.Vector)m_items.get(component);
if(ret!=null){
int l=ret.size();
com.tormelin.Item[] res=new com.tormelin.Item[l];
ret.copyInto(res);
return res;
}
}
int l2=0;
return new com.tormelin.Item[l2];
}
public virtual void  removeAllItems(GUID component){
if(component!=null){
m_items.remove(component);
m_ui.hide(component);
}
}
public virtual void  removeItem(GUID component,com.tormelin.Item item){
if(component!=null&&item!=null){
com.tormelin.Item[] ii=getAllItems(component);
java.util.Vector newll=new java.util.Vector();
for(int i=0;i<ii.Length;++i){
// Items are matched by item ID, not by reference; a list left empty is dropped and its component
// hidden.
if(ii[i].getItemID()!=item.getItemID()){
newll.addElement(ii[i]);
}
}
m_items.put(component,newll);
if(newll.size()==0){
m_items.remove(component);
m_ui.hide(component);
}
}
}
public virtual void  refreshItems(GUID component){
if(component!=null){
java.util.Enumeration viewsEnumeration=m_views.elements();
while(viewsEnumeration.hasMoreElements()){
com.tormelin.View v=(com.tormelin.View)viewsEnumeration.nextElement();
// The GUID is resolved through each view's own server, and a view whose server has no matching
// type is skipped.
com.tormelin.Item.Type type=(com.tormelin.Item.Type)typeForGUID(v.getServer(),component);
if(type!=null){
if(v.hasNewNotificationItems(type)){
com.tormelin.ViewMemberCollection items=v.getNewNotificationItems(type);
com.tormelin.Item[] ii=new com.tormelin.Item[items.size()];
items.toArray(ii);
notify(ii);
}
}
}
}
}
/// <summary>
/// Registers an opened view and starts the new-item checks for its server's types.
/// </summary>
public virtual void  notifyView(com.tormelin.View view){
if(!m_views.contains(view)){
m_views.addElement(view);
startTimers(view);
}
}
/// <summary>
/// Rebuilds every timer from the personal options, after they have changed.
/// </summary>
public virtual void  refreshTimers(){
stopTimers();
java.util.Enumeration viewsEnumeration=m_views.elements();
while(viewsEnumeration.hasMoreElements()){
startTimers((com.tormelin.View)viewsEnumeration.nextElement());
}
}
/// <summary>
/// Each tabbed item type of the view's server other than files, folders and audits is registered
/// with the UI and, unless its check is switched off, gets one timer that looks for new items at
/// the interval in seconds the personal options hold (600 when none is set).
/// </summary>
private void  startTimers(com.tormelin.View view){
com.tormelin.Server s=view.getServer();
com.tormelin.TormeLinClientOptions opts;
// If the options cannot be loaded, this view gets no registrations and no timers.
try{
opts=com.tormelin.TormeLinClientOptions.getDefault();
opts.reloadIfNeeded();
}
catch(System.Exception){
return;
}
com.tormelin.TypeCollection tc=s.getTypes();
for(int i=0;i<tc.size();++i){
com.tormelin.Item.Type type=tc.get(i) as com.tormelin.Item.Type;
if(type==null||!SDKTypeUtils.isTabbedComponent(type)||SDKTypeUtils.isFile(type)||SDKTypeUtils.isFolder(type)||SDKTypeUtils.isAudit(type)){
continue;
}
m_ui.register(type);
// Registration comes before this test, so a type is registered again for each view even when its
// timer already runs.
if(m_timers.get(type)!=null){
continue;
}
// The check stays on unless the option reads exactly 0.
string active=opts.getOption(ExtraPersonalOptions.getCheckNewItemActivatedKey(type.getName(),s),PERSONAL_OPTIONS_TRUE);
if(PERSONAL_OPTIONS_FALSE.Equals(active)){
continue;
}
// The interval is in seconds, so an option of 30 gives a 30000 ms timer; a value that does not
// parse falls back to 600.
int seconds;
try{
seconds=java.lang.Integer.parseInt(opts.getOption(ExtraPersonalOptions.getCheckNewItemIntervalKey(type.getName(),s),PERSONAL_OPTIONS_SIX_HUNDRED));
}
catch(System.Exception){
seconds=java.lang.Integer.parseInt(PERSONAL_OPTIONS_SIX_HUNDRED);
}
NotificationTimer timer=new NotificationTimer(this,seconds*1000,type);
m_timers.put(type,timer);
timer.start();
}
}
public virtual void  disposeView(com.tormelin.View view){
// Removes every item whose view is this one by reference. A component that loses items is hidden
// if none remain or refreshed otherwise, and its emptied list stays in the map.
if(m_views.contains(view)){
m_views.removeElement(view);
java.util.Enumeration components=m_items.keys();
while(components.hasMoreElements()){
GUID component=(GUID)components.nextElement();
com.tormelin.Item[] ii=getAllItems(component);
java.util.Vector ll=new java.util.Vector();
bool found=false;
for(int i=0;i<ii.Length;++i){
if(Object.ReferenceEquals(ii[i].getView(),view)){
found=true;
}
else {
ll.addElement(ii[i]);
}
}
if(found){
m_items.put(component,ll);
if(ll.size()==0){
m_ui.hide(component);
}
else {
m_ui.refresh(component);
}
}
}
// When the last view closes, the UI is hidden and all timers stop; a later notifyView starts them
// again.
if(m_views.size()==0){
m_ui.hideAll();
stopTimers();
}
}
}
[com.ms.vjsharp.cor.JavaFlags(4)]
public virtual void  stopTimers(){
// Stops each timer and removes its entry, leaving the map empty for the next startTimers.
java.util.Enumeration keyList=m_timers.keys();
while(keyList.hasMoreElements()){
object key=keyList.nextElement();
object val=m_timers.get(key);
if(val!=null){
((AbstractTimer)val).stop();
m_timers.remove(key);
}
}
}
[com.ms.vjsharp.cor.JavaFlags(32)]
[com.ms.vjsharp.cor.InnerAttribute]
public class NotificationTimer:AbstractTimer{
[com.ms.vjsharp.cor.JavaFlags(32770)]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
private NotificationManager m_manager;
[com.ms.vjsharp.cor.JavaFlags(16)]
public readonly com.tormelin.Item.Type m_type;
/// <summary>
/// A null manager makes the GetType call throw, so no timer is built without a manager.
/// </summary>
public NotificationTimer(NotificationManager manager,int dummy0,com.tormelin.Item.Type type):base(dummy0){
m_manager=manager;
if(manager==null){
((object)manager).GetType();
}
m_type=type;
}
/// <summary>
/// Each tick looks for new items of the timer's type in every open view.
/// </summary>
public override void  performAction(){
m_manager.refreshItems(m_type.getComponentGUID());
}
}
/// <summary>
/// Each item is appended to its component's list, and each GUID is then handled once. For two items
/// of one component, one refreshIDs call gets all object IDs now in that list, and the UI is
/// refreshed and shown for that GUID.
/// </summary>
private void  notify(com.tormelin.Item[] items){
java.util.Vector guids=new java.util.Vector();
for(int i=0;i<items.Length;++i){
com.tormelin.Item item=items[i];
GUID g=((com.tormelin.Item.Type)item.getType()).getComponentGUID();
if(!guids.contains(g)){
guids.addElement(g);
}
java.util.Vector which=(java.util.Vector)m_items.get(g);
if(which==null){
which=new java.util.Vector();
m_items.put(g,which);
}
which.addElement(item);
}
java.util.Enumeration e=guids.elements();
while(e.hasMoreElements()){
GUID g=(GUID)e.nextElement();
com.tormelin.Item[] ii=getAllItems(g);
if(ii.Length>0){
int[] guidsToRefreshIn=new int[ii.Length];
for(int i=0;i<ii.Length;++i){
guidsToRefreshIn[i]=ii[i].getObjectID();
}
ii[0].getType().getCatalog().refreshIDs(guidsToRefreshIn);
}
m_ui.refresh(g);
m_ui.show(g);
}
}
/// <summary>
/// Returns the first server type with the matching component GUID, or null.
/// </summary>
private com.tormelin.Type typeForGUID(com.tormelin.Server s,GUID component){
com.tormelin.TypeCollection tc=s.getTypes();
for(int i=0;i<tc.size();++i){
com.tormelin.Type t=(com.tormelin.Type)tc.get(i);
if(component.Equals(t.getComponentGUID())){
return t;
}
}
return null;
}
[com.ms.vjsharp.cor.JavaFlags(4227077)]
[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
public virtual object MemberwiseClone(){
ObjectImpl.clone(this);
return base.MemberwiseClone();
}
[com.ms.vjsharp.cor.JavaFlags(4227073)]
public override string ToString(){
return ObjectImpl.jloToString(this);
}
}
}
