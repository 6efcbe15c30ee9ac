/*
 * Describes which access rights exist for a type, in three groups: generic, label and link rights.
 * The constructor fills the inherited m_names map with each group's resource ID and the
 * m_permissions map with each group's AccessRightsInfo array. The generic rights are built here,
 * and the label and link rights come from ItemAccessRightsModel for the stored type. Reading or
 * writing ACL entries, at object or container level, throws IllegalArgumentException, so this
 * model only lists rights and holds no entries.
 */
using com.elrevia.tormelin.gui.util;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
    public class CPAccessRightsModel : AccessRightsModel
    {
        private const string SET_ACL_ERR = "Cannot update ACL entries on a container object";
        private const string GET_ACL_ERR = "Cannot retreive ACL entries from a container object";
        private const string CONTAINER_ACL_ERR = "Generic items do not have container rights";

        /// <summary>
        /// These three keys name the groups in getGroups and are the map keys in addGroups, so a
        /// group added to one must use the same key in the other.
        /// </summary>
        public const string GENERIC_GROUP   = "GenericRights",
                            LABEL_GROUP     = "LabelRights",
                            LINK_GROUP      = "LinkRights";

        private Type m_type;
        /// <summary>
        /// m_type must be set before addGroups runs, because the label and link rights are looked
        /// up for m_type.
        /// </summary>
        public CPAccessRightsModel( Type type )
        {
            m_type = type;
            addGroups( true );
        }

        /// <summary>
        /// Returns a new array on each call, in the order generic, label, link, so a caller may
        /// change it without touching the model.
        /// </summary>
        public override string[] getGroups()
        { return new string[]{ GENERIC_GROUP, LABEL_GROUP, LINK_GROUP }; }

        private void addGroups( bool container )
        {
            m_names.put( GENERIC_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_GENERIC_CP_RIGHTS_GROUP );
            m_permissions.put(GENERIC_GROUP, getGenericRights());
            m_names.put( LABEL_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_LABEL_RIGHTS_GROUP );
            m_permissions.put(LABEL_GROUP, ItemAccessRightsModel.getLabelRights(m_type));
            m_names.put( LINK_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_LINK_RIGHTS_GROUP );
            m_permissions.put(LINK_GROUP, ItemAccessRightsModel.getLinkRights(m_type));
        }

        /// <summary>
        /// Builds nine pairs of a resource ID and a Permission, in the order they are added. The
        /// ObjectList is copied into an array sized from its count.
        /// </summary>
        private AccessRightsInfo[] getGenericRights()
        {
            ObjectList m_info = new ObjectList();
            m_info.add( new AccessRightsInfo( ResIDs.ACCESS_RIGHTS_MODEL_CREATE_CP_PERMISSION_ACTION, Permission.GENERIC_CREATE_NEW_OBJECT ) );
            m_info.add( new AccessRightsInfo( ResIDs.ACCESS_RIGHTS_MODEL_SEE_CP_PERMISSION_ACTION, Permission.GENERIC_SEE_OBJECT ) );
            m_info.add( new AccessRightsInfo( ResIDs.ACCESS_RIGHTS_MODEL_MODIFY_OBJECT_PERMISSION_ACTION, Permission.GENERIC_MODIFY_OBJECT ) );
            m_info.add( new AccessRightsInfo( ResIDs.ACCESS_RIGHTS_MODEL_DELETE_FROM_VIEW_PERMISSION_ACTION, Permission.GENERIC_DELETE_OBJECT ) );
            m_info.add( new AccessRightsInfo( ResIDs.ACCESS_RIGHTS_MODEL_CHANGE_SECURITY_PERMISSION_ACTION, Permission.GENERIC_CHANGE_ACCESS_RIGHTS ) );
            m_info.add( new AccessRightsInfo( ResIDs.ACCESS_RIGHTS_MODEL_SEE_HISTORY_PERMISSION_ACTION, Permission.ITEM_SEE_HISTORY ) );
            m_info.add( new AccessRightsInfo( ResIDs.ACCESS_RIGHTS_MODEL_PERFORM_MAINTENANCE_PERMISSION_ACTION, Permission.ITEM_PERFORM_MAINTENANCE ) );
            m_info.add( new AccessRightsInfo( ResIDs.ACCESS_RIGHTS_MODEL_SET_EXCLUSIVE_LOCKS_PERMISSION_ACTION, Permission.ITEM_LOCK_EXCLUSIVELY ) );
            m_info.add( new AccessRightsInfo( ResIDs.ACCESS_RIGHTS_MODEL_BREAK_EXCLUSIVE_LOCK_PERMISSION_ACTION, Permission.ITEM_BREAK_EXCLUSIVE_LOCK ) );
            AccessRightsInfo[] results = new AccessRightsInfo[ m_info.size() ];
            m_info.toArray( results );
            return results;
        }

        public override string getTypeName()
        { return m_type.getName(); }

        public override string getDisplayName()
        { return SDKDisplayNames.getTypeDisplayName( m_type ); }

        /// <summary>
        /// Always throws with GET_ACL_ERR, so a caller must not ask this model for entries.
        /// </summary>
        public override ACE[] getACL()
        { throw new java.lang.IllegalArgumentException( GET_ACL_ERR ); }

        /// <summary>
        /// The type argument is ignored. Both container-level calls throw with the same message.
        /// </summary>
        public override ACE[] getContainerLevelACL(string type)
        { throw new java.lang.IllegalArgumentException( CONTAINER_ACL_ERR ); }

        /// <summary>
        /// Always throws with SET_ACL_ERR, and the entries passed in are not stored.
        /// </summary>
        public override void setACL(ACE[] entry)
        { throw new java.lang.IllegalArgumentException( SET_ACL_ERR ); }

        public override void setContainerLevelACL(ACE[] entry, string type)
        { throw new java.lang.IllegalArgumentException( CONTAINER_ACL_ERR ); }
    }
}
