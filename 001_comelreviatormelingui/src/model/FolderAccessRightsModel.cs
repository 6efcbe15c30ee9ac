/*
 * Supplies access-rights data for either one folder or the child folders of a type. The folder
 * constructor keeps the folder and its type, and leaves the inherited permission groups as they
 * are. The type constructor leaves the folder null and replaces the generic item-container group
 * with the folder-container rights the server supports. Container-level ACL reads and writes go
 * straight to the folder's rights for a named type. They work only in the folder form; in the type
 * form they throw.
 */
using System;
using System.Collections.Generic;

namespace com.elrevia.tormelin.gui.model
{
	public class FolderAccessRightsModel : ItemAccessRightsModel
	{
		private const System.String SET_CONTAINER_ACL_ERR = "Cannot update container ACL entries from a container object";
		private const System.String GET_CONTAINER_ACL_ERR = "Cannot retrieve container ACL entries from a container object";

		private com.tormelin.Folder m_folder;
		private com.tormelin.Type m_type;

		public FolderAccessRightsModel(com.tormelin.Folder folder)
			: base(folder)
		{
			this.m_folder = null;
			this.m_folder = folder;
			this.m_type = folder.getType();
			// With false, modifyGroups changes nothing, so a single folder keeps the permission
			// groups set up by the base class.
			modifyGroups(false);
		}

		public FolderAccessRightsModel(com.tormelin.Type type)
			: base(type)
		{
			this.m_folder = null;
			this.m_type = type;
			modifyGroups(true);
		}

		public override System.String getDisplayName()
		{
			if (m_folder != null)
				return Res.getString(ResIDs.ACCESS_RIGHTS_MODEL_THIS_FOLDER_DISPLAY_NAME);
			return Res.getString(ResIDs.ACCESS_RIGHTS_MODEL_CHILD_FOLDERS_DISPLAY_NAME);
		}

		private void modifyGroups(bool container)
		{
			if (container)
			{
				// The group is removed before the put so that its entry is replaced by the
				// folder-specific list.
				m_permissions.remove(GENERIC_ITEM_CONTAINER_GROUP);
				m_permissions.put(GENERIC_ITEM_CONTAINER_GROUP, getFolderContainerRights());
			}
		}

		private AccessRightsInfo[] getFolderContainerRights()
		{
			com.tormelin.Server server = m_type.getServer();
			List<AccessRightsInfo> rights = new List<AccessRightsInfo>();
			// Each right is added only when the server reports it as supported, in a fixed order:
			// create folders, share out, move out, change behavior. A server that supports none of
			// them yields an empty array.
			if (AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.GENERIC_CREATE_NEW_OBJECT.getID()))
				rights.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CREATE_FOLDERS_PERMISSION_ACTION, com.tormelin.Permission.GENERIC_CREATE_NEW_OBJECT));
			if (AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_SHARE.getID()))
				rights.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_SHARE_FOLDER_OUT_OF_FOLDER_PERMISSION_ACTION, com.tormelin.Permission.ITEM_SHARE));
			if (AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_MOVE.getID()))
				rights.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_MOVE_FOLDER_OUT_OF_FOLDER_PERMISSION_ACTION, com.tormelin.Permission.ITEM_MOVE));
			if (AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_MODIFY_BEHAVIOR.getID()))
				rights.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CHANGE_FOLDER_BEHAVIOR_PERMISSION_ACTION, com.tormelin.Permission.ITEM_MODIFY_BEHAVIOR));
			return rights.ToArray();
		}

		public override com.tormelin.ACE[] getContainerLevelACL(System.String type)
		{
			if (m_folder == null)
				throw new java.lang.IllegalArgumentException(GET_CONTAINER_ACL_ERR);
			// The type name is first resolved through the folder's server type list, and the
			// folder's rights for that type are then returned.
			return m_folder.getRights(m_folder.getServer().getTypes().find(type));
		}

		public override void setContainerLevelACL(com.tormelin.ACE[] entry, System.String type)
		{
			if (m_folder == null)
				throw new java.lang.IllegalArgumentException(SET_CONTAINER_ACL_ERR);
			// Writes the given entries as the folder's rights for the named type.
			m_folder.setRights(m_folder.getServer().getTypes().find(type), entry);
		}
	}
}
