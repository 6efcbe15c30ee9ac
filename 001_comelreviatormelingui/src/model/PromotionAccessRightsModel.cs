/*
 * Describes the access rights for a promotion state in two groups, generic and promotion-specific.
 * Each group's list of rights is built once, at construction, and holds a right only when
 * AccessRightsVersions reports that the server supports it, so a list can be empty. When the model
 * is built from a PromotionState, ACL reads and writes go to that state. When it is built from
 * only a Type, those calls throw. Container-level ACL calls always throw.
 */
using System;

namespace com.elrevia.tormelin.gui.model
{
    /// <summary>
    /// Access rights model for a promotion (state type).
    /// </summary>
    public class PromotionAccessRightsModel : AccessRightsModel
    {
        /// <summary>
        /// Null when the model was created from a Type alone; getACL and setACL test this to decide
        /// whether to throw.
        /// </summary>
        private com.tormelin.PromotionState m_state;
        private com.tormelin.Type m_type;

        public PromotionAccessRightsModel(com.tormelin.PromotionState state)
        {
            m_state = null;
            m_type = null;
            m_state = state;
            // The type is kept in both constructors because the rights builders get the server
            // from it.
            m_type = ((com.tormelin.TypedResource)m_state).getType();
            // Must come after m_type is set, since both rights builders call m_type.getServer().
            addGroups();
        }
    
        public PromotionAccessRightsModel(com.tormelin.Type type)
        {
            m_state = null;
            m_type = null;
            m_type = type;
            // No state here, so this instance can list groups and rights but cannot read or write
            // an ACL.
            addGroups();
        }
    
        /// <summary>
        /// Generic group first, then the promotion-specific group; these IDs match the keys filled
        /// in by addGroups.
        /// </summary>
        public override System.String[] getGroups()
        {
            System.String[] temp_String_Array;
            temp_String_Array = new System.String[2];
            temp_String_Array[0] = AccessRightsModel.GENERIC_OBJECT_GROUP;
            temp_String_Array[1] = PROMOTION_SPECIFIC_GROUP;
            return temp_String_Array;
        }
    
        public const System.String PROMOTION_SPECIFIC_GROUP = "PromotionStateSpecificRights";
    
        private void  addGroups()
        {
            // m_names maps each group ID to a display-name resource ID and m_permissions maps it
            // to that group's rights.
            m_names.put(AccessRightsModel.GENERIC_OBJECT_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_GENERIC_OBJECT_GROUP_NAME);
            m_permissions.put(AccessRightsModel.GENERIC_OBJECT_GROUP, getGenericPromotionRights());
            m_names.put(PROMOTION_SPECIFIC_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_PROMOTION_STATE_GROUP_NAME);
            m_permissions.put(PROMOTION_SPECIFIC_GROUP, getPromotionSpecificRights());
        }
    
        private AccessRightsInfo[] getGenericPromotionRights()
        {
            com.tormelin.Server server = m_type.getServer();
            System.Collections.ArrayList v = new System.Collections.ArrayList();
            // The right is listed only if this server supports it for promotion states, giving an
            // array of zero or one entries.
            if (AccessRightsVersions.isPromotionStateRightSupported(server, com.tormelin.Permission.GENERIC_CHANGE_ACCESS_RIGHTS.getID()))
                ((System.Collections.IList) v).Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CHANGE_OBJECT_SECURITY_PERMISSION_ACTION, com.tormelin.Permission.GENERIC_CHANGE_ACCESS_RIGHTS));
            // Copies the ArrayList into a typed array, since the maps hold AccessRightsInfo
            // arrays.
            AccessRightsInfo[] rights = new AccessRightsInfo[v.Count];
            for(int i=0;i<v.Count;i++)
                rights[i] = ((AccessRightsInfo)v[i]);
            return rights;
        }
    
        private AccessRightsInfo[] getPromotionSpecificRights()
        {
            com.tormelin.Server server = m_type.getServer();
            System.Collections.ArrayList v = new System.Collections.ArrayList();
            // Same pattern as the generic group: one right, included only when the server supports
            // it.
            if (AccessRightsVersions.isPromotionStateRightSupported(server, com.tormelin.Permission.PROMOTION_STATE_MODIFY_STATUS.getID()))
                ((System.Collections.IList) v).Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_MODIFY_LABEL_ASSIGNMENT_PERMISSION_ACTION, com.tormelin.Permission.PROMOTION_STATE_MODIFY_STATUS));
            AccessRightsInfo[] rights = new AccessRightsInfo[v.Count];
            for (int i = 0; i < v.Count; i++)
                rights[i] = ((AccessRightsInfo)v[i]);
            return rights;
        }
    
        public override String getTypeName()
        {
            return m_type.getName();
        }
    
        public override String getDisplayName()
        {
            return m_type.getDisplayName();
        }
    
        public override com.tormelin.ACE[] getACL()
        {
            // A model built from a Type has no state to read, so it throws an
            // IllegalArgumentException instead of returning an empty list.
            if (m_state == null)
            {
                throw new java.lang.IllegalArgumentException(GET_ACL_ERR);
            }
            else
            {
                return m_state.getRights();
            }
        }
    
        public override com.tormelin.ACE[] getContainerLevelACL(String typeName)
        {
            // Container-level rights do not apply to promotions, so both container ACL methods
            // always throw.
            throw new java.lang.IllegalArgumentException(CONTAINER_ACL_ERR);
        }
    
        public override void  setACL(com.tormelin.ACE[] entry)
        {
            if (m_state == null)
            {
                throw new java.lang.IllegalArgumentException(SET_ACL_ERR);
            }
            else
            {
                m_state.setRights(entry);
            }
        }
    
        public override void  setContainerLevelACL(com.tormelin.ACE[] entry, String typeName)
        {
            throw new java.lang.IllegalArgumentException(CONTAINER_ACL_ERR);
        }
    
        private const System.String SET_ACL_ERR = "Cannot update ACL entries on a container object";
        private const System.String GET_ACL_ERR = "Cannot retreive ACL entries from a container object";
        private const System.String CONTAINER_ACL_ERR = "Promotions do not have container rights";
    }
}
