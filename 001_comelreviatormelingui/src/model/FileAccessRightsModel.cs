/*
 * Describes the access-rights groups for one file or for a whole file type, adding a file-specific
 * group to the item groups. Each constructor records the file and its type, then calls
 * modifyGroups, which stores the new group's display resource and its rights. For a type it also
 * replaces the container group's rights with folder rights for files. A right is listed only when
 * AccessRightsVersions reports that the type's server supports its ID, so the arrays are shorter
 * on servers that lack a right.
 */
using System;
using System.Collections;

using com.tormelin;
using Type = com.tormelin.Type;

namespace com.elrevia.tormelin.gui.model
{
	public class FileAccessRightsModel : ItemAccessRightsModel
	{
		public const String FILE_SPECIFIC_GROUP = "FileSpecificRights";
		
		private File m_file;
		private Type m_type;
		
		public FileAccessRightsModel(File file) : base(file)
		{
			m_file = file;
			// m_type must be set before modifyGroups runs, because getFileRights and
			// getFileContainerRights read the server from it.
			m_type = m_file.getType();
			modifyGroups(false);
		}
		
		public FileAccessRightsModel(Type type) : base(type)
		{
			m_file = null;
			m_type = type;
			modifyGroups(true);
		}
		
		/// <summary>
		/// The container group is reported only for a model built from a type (m_file null), which
		/// is when modifyGroups stores container rights: a file model shows four groups and a type
		/// model five.
		/// </summary>
		public override String[] getGroups()
		{
			if (m_file != null)
			{
				String[] data = new String[4];
				data[0] = GENERIC_ITEM_GROUP;
				data[1] = LABEL_GROUP;
				data[2] = LINK_GROUP;
				data[3] = FILE_SPECIFIC_GROUP;
				return data;
			}
			else
			{
				String[] data = new String[5];
				data[0] = GENERIC_ITEM_GROUP;
				data[1] = LABEL_GROUP;
				data[2] = LINK_GROUP;
				data[3] = FILE_SPECIFIC_GROUP;
				data[4] = GENERIC_ITEM_CONTAINER_GROUP;
				return data;
			}
		}
		
		private void modifyGroups(bool container)
		{
			m_names.put(FILE_SPECIFIC_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_FILE_SPECIFIC_RIGHTS_GROUP);
			m_permissions.put(FILE_SPECIFIC_GROUP, getFileRights());
			
			if (container)
			{
				// Removing and then putting replaces whatever the container group held, so only
				// the file-container rights built here remain.
				m_permissions.remove(GENERIC_ITEM_CONTAINER_GROUP);
				m_permissions.put(GENERIC_ITEM_CONTAINER_GROUP, getFileContainerRights());
			}
		}
		
		/// <summary>
		/// Returns check-in then check-out, each kept only if the server supports its ID; for
		/// example, a server supporting only check-out yields one entry, and one supporting neither
		/// yields an empty array.
		/// </summary>
		private AccessRightsInfo[] getFileRights()
		{
			Server server = m_type.getServer();
			ArrayList list = new ArrayList();
			
			if (AccessRightsVersions.isFileRightSupported(server, Permission.FILE_CHECKIN.getID()))
				list.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CHECK_IN_FILE_PERMISSION_ACTION, Permission.FILE_CHECKIN));
			
			if (AccessRightsVersions.isFileRightSupported(server, Permission.FILE_CHECKOUT.getID()))
				list.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CHECK_OUT_FILE_PERMISSION_ACTION, Permission.FILE_CHECKOUT));
			
			return ((AccessRightsInfo[])list.ToArray(typeof(AccessRightsInfo)));
		}
		
		/// <summary>
		/// Filters like getFileRights but with item-right checks, giving up to four entries: add a
		/// file to the folder, and share, move or change behavior of items out of it.
		/// </summary>
		private AccessRightsInfo[] getFileContainerRights()
		{
			Server server = m_type.getServer();
			ArrayList list = new ArrayList();
			
			if (AccessRightsVersions.isItemRightSupported(server, Permission.GENERIC_CREATE_NEW_OBJECT.getID()))
				list.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_ADD_FILE_TO_FOLDER_PERMISSION_ACTION, Permission.GENERIC_CREATE_NEW_OBJECT));
			
			if (AccessRightsVersions.isItemRightSupported(server, Permission.ITEM_SHARE.getID()))
				list.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_SHARE_OUT_OF_FOLDER_PERMISSION_ACTION, Permission.ITEM_SHARE));
			
			if (AccessRightsVersions.isItemRightSupported(server, Permission.ITEM_MOVE.getID()))
				list.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_MOVE_OUT_OF_FOLDER_PERMISSION_ACTION, Permission.ITEM_MOVE));
			
			if (AccessRightsVersions.isItemRightSupported(server, Permission.ITEM_MODIFY_BEHAVIOR.getID()))
				list.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CHANGE_BEHAVIOR_PERMISSION_ACTION, Permission.ITEM_MODIFY_BEHAVIOR));
			
			return ((AccessRightsInfo[])list.ToArray(typeof(AccessRightsInfo)));
		}
	}
}
