/*
 * Describes the access rights of one item type as a single permission group, GENERIC_GROUP,
 * holding eight permission actions, each paired with a resource id for its label. The constructor
 * stores the type and fills the inherited name and permission maps under that one key. getGroups
 * reports the same key, so the maps and getGroups must be changed together. Type name and display
 * name are read from the stored type. Every ACL getter and setter, plain or container level,
 * throws IllegalArgumentException instead of returning or storing entries.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.tormelin;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model
{
	
	public class TraceAccessRightsModel : AccessRightsModel 
	{
		private const System.String SET_ACL_ERR = "Cannot update ACL entries on a container object";
		private const System.String GET_ACL_ERR = "Cannot retreive ACL entries from a container object";
		private const System.String CONTAINER_ACL_ERR = "Generic items do not have container rights";
		
		public TraceAccessRightsModel(com.tormelin.Type type)
		{
			m_type = type;
			// Runs after m_type is set, and each map gets exactly one entry, keyed by
			// GENERIC_GROUP.
			addGroups(true);
		}

		/// <summary> Return the names of the permission groups.</summary>
		override public System.String[] getGroups()
		{
			System.String[] return_array;
			const int groups = 1;
			return_array = new System.String[groups];
			return_array[0] = GENERIC_GROUP;
			return return_array;
		}

		/// <summary>Add the names of all our groups </summary>
		private void addGroups(bool container)
		{
			m_names.put(GENERIC_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_GENERIC_TRACE_RIGHTS_GROUP);
			m_permissions.put(GENERIC_GROUP, getGenericRights());
		}

		/// <summary>Get the Generic rights. </summary>
		private AccessRightsInfo[] getGenericRights()
		{
			// The list is built in this order, from the create permission first to the
			// break-exclusive-lock permission last.
			ObjectList generics = new ObjectList();
			generics.add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CREATE_TRACE_PERMISSION_ACTION, Permission.GENERIC_CREATE_NEW_OBJECT));
			generics.add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_SEE_TRACE_PERMISSION_ACTION, Permission.GENERIC_SEE_OBJECT));
			generics.add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_MODIFY_OBJECT_PERMISSION_ACTION, Permission.GENERIC_MODIFY_OBJECT));
			generics.add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_DELETE_FROM_VIEW_PERMISSION_ACTION, Permission.GENERIC_DELETE_OBJECT));
			generics.add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_SEE_HISTORY_PERMISSION_ACTION, Permission.ITEM_SEE_HISTORY));
			generics.add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_PERFORM_MAINTENANCE_PERMISSION_ACTION, Permission.ITEM_PERFORM_MAINTENANCE));
			generics.add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_SET_EXCLUSIVE_LOCKS_PERMISSION_ACTION, Permission.ITEM_LOCK_EXCLUSIVELY));
			generics.add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_BREAK_EXCLUSIVE_LOCK_PERMISSION_ACTION, Permission.ITEM_BREAK_EXCLUSIVE_LOCK));
			
			AccessRightsInfo[] return_array;
			// The array is sized from the list count, which is eight here, so toArray has room for
			// every entry.
			return_array = new AccessRightsInfo[generics.size()];
			generics.toArray(return_array);
			return return_array;
		}
		public override System.String getTypeName()
		{
			return m_type.getName();
		}
		public override System.String getDisplayName()
		{
			return SDKDisplayNames.getTypeDisplayName(m_type);
		}
		
		override public ACE[] getACL()
		{
			// No ACL is ever returned, not even an empty one, so callers have to avoid this call
			// for this model.
			throw new java.lang.IllegalArgumentException(GET_ACL_ERR);
		}

		override public void setACL(ACE[] entry)
		{
			throw new java.lang.IllegalArgumentException(SET_ACL_ERR);
		}

		/// <summary> Return the container level ACL's for the container of the given type.</summary>
		public override ACE[] getContainerLevelACL(System.String type)
		{
			throw new java.lang.IllegalArgumentException(CONTAINER_ACL_ERR);
		}
		/// <summary>Set the container level ACL's for the container of the given type.</summary>
		public override void  setContainerLevelACL(ACE[] entry, System.String type)
		{
			throw new java.lang.IllegalArgumentException(CONTAINER_ACL_ERR);
		}

		/// <summary>The name of the generic permissions group.</summary>
		public const System.String GENERIC_GROUP = "GenericRights";
		/// <summary>
		/// Set once by the constructor, and read by both getTypeName and getDisplayName.
		/// </summary>
		private com.tormelin.Type m_type;
	}
}
