/*
 * A named tree node carrying any user object, with an ordered child list and a parent link.
 */
namespace com.elrevia.tormelin.gui.model{
using System;
using java.util;
using com.ms.vjsharp.lang;
public class NodeDescription{
private string m_name;
private object m_userObject;
private NodeDescription m_parent;
private java.util.Vector m_children;
/// <summary>
/// Only the parent link is stored here; the node joins the parent's child list only through
/// addChild on the parent, which in turn leaves desc's parent unset.
/// </summary>
public NodeDescription(NodeDescription parent,string name,Object userObject){
m_name=null;
m_userObject=null;
m_parent=null;
m_children=new java.util.Vector();
m_parent=parent;
m_name=name;
m_userObject=userObject;
}
 public virtual void  addChild(NodeDescription desc){
m_children.addElement(desc);
}
 public virtual int getChildCount(){
return m_children.size();
}
 /// <summary>
 /// Children keep insertion order; an index outside 0 to getChildCount()-1 makes Vector.elementAt
 /// throw.
 /// </summary>
 public virtual NodeDescription getChildAt(int location){
return (NodeDescription)m_children.elementAt(location);
}
 public virtual void  setName(string name){
m_name=name;
}
 public virtual string getName(){
return m_name;
}
 public virtual object getUserObject(){
return m_userObject;
}
 public virtual void  setUserObject(Object userObject){
m_userObject=userObject;
}
 public virtual NodeDescription getParent(){
return m_parent;
}
 public virtual void  setParent(NodeDescription parent){
m_parent=parent;
}
public override string ToString(){
return m_name;
}
[com.ms.vjsharp.cor.JavaFlags(4227077)]
[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
public virtual object MemberwiseClone(){
ObjectImpl.clone(this);
return base.MemberwiseClone();
}
}
}
