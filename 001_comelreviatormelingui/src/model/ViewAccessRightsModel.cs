/*
 * Describes which access-right groups apply to a view, and reads or writes that view's
 * access-control lists. It works in one of two modes set by the constructor. In view mode it holds
 * a specific View and exposes object rights and view-specific rights. In type mode only a Type is
 * held, and a third group of container rights is added. addGroups fills the inherited m_names and
 * m_permissions maps under the group keys, and getGroups returns the same keys in a fixed order.
 * Every ACL getter and setter needs view mode and throws IllegalArgumentException in type mode.
 */
using System;
using java.util;
using java.lang;
using com.tormelin;
using com.elrevia.tormelin.gui.view;
namespace com.elrevia.tormelin.gui.model
{

#region Imports
using IconInfo = com.elrevia.tormelin.gui.view.IconInfo;
using Label = com.tormelin.Label;
using List = java.awt.List;
using PromotionModel = com.tormelin.PromotionModel;
using PromotionState = com.tormelin.PromotionState;
using SDKDisplayNames = com.elrevia.tormelin.gui.model.SDKDisplayNames;
using Server = com.tormelin.Server;
using Item = com.tormelin.Item;
using Permission = com.tormelin.Permission;
using User = com.tormelin.User;
using Property = com.tormelin.Property;
#endregion

public class ViewAccessRightsModel : AccessRightsModel {
   /// <summary>
   /// View mode: the type comes from the view itself, and no container group is registered.
   /// </summary>
   public ViewAccessRightsModel(com.tormelin.View view) {
      m_view = null;
      m_view = view;
      m_type = view.getType();
      this.addGroups(false);
   }
   /// <summary>
   /// Type mode: m_view stays null, so the container group is added and all ACL methods throw.
   /// </summary>
   public ViewAccessRightsModel(com.tormelin.Type type) {
      m_view = null;
      m_type = type;
      this.addGroups(true);
   }
   /// <summary>
   /// The group count must match what addGroups registered. A view gives [object, view-specific]. A
   /// type gives [object, view-specific, container].
   /// </summary>
   public override string[] getGroups() {
      int groupCount = 0;
      if (m_view != null) {
         groupCount = 2;//Object rights and view specific.

      }else {
         groupCount = 3;//Object rights, container rights, and view specific.

      }
      string[] groupNames = new string[groupCount];
      groupNames[0] = GENERIC_OBJECT_GROUP;
      groupNames[1] = VIEW_SPECIFIC_GROUP;
      if (m_view == null) {
         //We're in type mode, so we want container rights as well.

         groupNames[2] = GENERIC_CONTAINER_GROUP;
      }
      return groupNames;
   }
   /// <summary>
   /// Each group key maps to a resource ID for its name and an array of rights. The container flag
   /// adds the third group and must agree with whether m_view is null.
   /// </summary>
   private void  addGroups(bool container) {
      m_names.put(GENERIC_OBJECT_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_GENERIC_OBJECT_GROUP_NAME);
      m_permissions.put(GENERIC_OBJECT_GROUP, getGenericObjectRights(m_type.getServer()));
      m_names.put(VIEW_SPECIFIC_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_VIEW_SPECIFIC_GROUP_NAME);
      m_permissions.put(VIEW_SPECIFIC_GROUP, this.getViewSpecificRights());
      if (container) {
         m_names.put(GENERIC_CONTAINER_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_GENERIC_OBJECT_CONTAINER_GROUP_NAME);
         m_permissions.put(GENERIC_CONTAINER_GROUP, this.getViewContainerRights());
      }
   }
   /// <summary>
   /// Each right is added only if AccessRightsVersions reports that the type's server supports its
   /// permission ID. Order is kept: view labels, then revision labels (create, edit, delete each),
   /// then promotion model, then override default types.
   /// </summary>
   private AccessRightsInfo[] getViewSpecificRights() {
      Server s = m_type.getServer();
      Vector effective = new Vector();
      if (AccessRightsVersions.isViewRightSupported(s, Permission.VIEW_CREATE_VIEW_LABEL.getID())) 
         effective.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CREATE_VIEW_LABELS_PERMISSION_ACTION,Permission.VIEW_CREATE_VIEW_LABEL));
      if (AccessRightsVersions.isViewRightSupported(s, Permission.VIEW_EDIT_VIEW_LABEL.getID()))
         effective.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_MODIFY_VIEW_LABELS_PERMISSION_ACTION,Permission.VIEW_EDIT_VIEW_LABEL));
      if (AccessRightsVersions.isViewRightSupported(s, Permission.VIEW_DELETE_VIEW_LABEL.getID())) 
         effective.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_DELETE_VIEW_LABELS_PERMISSION_ACTION,Permission.VIEW_DELETE_VIEW_LABEL));

      if (AccessRightsVersions.isViewRightSupported(s, Permission.VIEW_CREATE_REVISION_LABEL.getID())) 
         effective.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CREATE_REVISION_LABELS_PERMISSION_ACTION,Permission.VIEW_CREATE_REVISION_LABEL));
      if (AccessRightsVersions.isViewRightSupported(s, Permission.VIEW_EDIT_REVISION_LABEL.getID()))
         effective.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_MODIFY_REVISION_LABELS_PERMISSION_ACTION,Permission.VIEW_EDIT_REVISION_LABEL));
      if (AccessRightsVersions.isViewRightSupported(s, Permission.VIEW_DELETE_REVISION_LABEL.getID())) 
         effective.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_DELETE_REVISION_LABELS_PERMISSION_ACTION,Permission.VIEW_DELETE_REVISION_LABEL));

      if (AccessRightsVersions.isViewRightSupported(s, Permission.VIEW_DEFINE_PROMOTION_MODEL.getID())) 
         effective.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_DEFINE_PROMOTION_MODEL_PERMISSION_ACTION,Permission.VIEW_DEFINE_PROMOTION_MODEL));

      if (AccessRightsVersions.isViewRightSupported(s, Permission.VIEW_OVERRIDE_DEFAULT_TYPES.getID())) 
         effective.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_OVERRIDE_DEFAULT_TYPES_PERMISSION_ACTION,Permission.VIEW_OVERRIDE_DEFAULT_TYPES));


      // The result has one element per supported right and is empty when none is supported.
      AccessRightsInfo[] v = new AccessRightsInfo[effective.size()];
      effective.copyInto(v);
      return v;
   }
   /// <summary>
   /// Container rights are creating new views and overriding default types, each filtered by the
   /// same server-support check.
   /// </summary>
   private AccessRightsInfo[] getViewContainerRights() {
      Server s = m_type.getServer();
      Vector effective = new Vector();
      if (AccessRightsVersions.isViewRightSupported(s, Permission.GENERIC_CREATE_NEW_OBJECT.getID()))
         effective.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CREATE_VIEWS_PERMISSION_ACTION, Permission.GENERIC_CREATE_NEW_OBJECT));
      if (AccessRightsVersions.isViewRightSupported(s, Permission.VIEW_OVERRIDE_DEFAULT_TYPES.getID())) 
         effective.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_OVERRIDE_DEFAULT_TYPES_PERMISSION_ACTION,Permission.VIEW_OVERRIDE_DEFAULT_TYPES));

      AccessRightsInfo[] v = new AccessRightsInfo[effective.size()];
      effective.copyInto(v);
      return v;
   }
   public override string getTypeName() {
      return m_type.getName();
   }
   public override string getDisplayName() {
      return m_type.getDisplayName();
   }
   /// <summary>
   /// The view-level ACL exists only in view mode.
   /// </summary>
   public override ACE[] getACL() {
      if (m_view == null)
         throw new IllegalArgumentException(GET_ACL_ERR);
      return m_view.getRights();
   }
   public override ACE[] getContainerLevelACL(string typeName) {
      if (m_view == null)
         throw new IllegalArgumentException(GET_CONTAINER_ACL_ERR);
      // The type is found by name on the view's server, and rights are read for that type within
      // the view.
      return m_view.getRights(m_view.getServer().getTypes().find(typeName));
   }
   public override void  setACL(ACE[] entry) {
      if (m_view == null)
         throw new IllegalArgumentException(SET_ACL_ERR);
      m_view.setRights(entry);
   }
   public override void  setContainerLevelACL(ACE[] entry, string typeName) {
      if (m_view == null)
         throw new IllegalArgumentException(SET_CONTAINER_ACL_ERR);
      // Writes rights for the named type through the same server type lookup as the matching
      // getter.
      m_view.setRights(m_view.getServer().getTypes().find(typeName), entry);
   }
   private const string SET_ACL_ERR = "Cannot update ACL entries on a container object";
   private const string SET_CONTAINER_ACL_ERR = "Cannot update container ACL entries from a container object";
   private const string GET_CONTAINER_ACL_ERR = "Cannot retrieve container ACL entries from a container object";
   private const string GET_ACL_ERR = "Cannot retreive ACL entries from a container object";
   /// <summary>
   /// Public key used both in the group maps and in the getGroups result.
   /// </summary>
   public const string VIEW_SPECIFIC_GROUP = "ViewSpecificRights";
   private com.tormelin.View m_view;
   private com.tormelin.Type m_type;
}
}
