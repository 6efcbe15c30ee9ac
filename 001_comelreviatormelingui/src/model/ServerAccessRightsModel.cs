/*
 * Builds the access-rights model for a whole server. The constructor gets the server's
 * administration object. It then fills the inherited m_names and m_permissions maps for six
 * permission groups. Each group lists only the permissions that AccessRightsVersions reports as
 * supported by this server, checked once during construction. Reading and writing the server ACL
 * go straight to the administration object, while both container-level ACL methods always throw.
 */
using System;
using System.Collections;
namespace com.elrevia.tormelin.gui.model
{
	/// <summary>
	/// Server rights have no container level and no type name, so this model supplies only a
	/// display name, a flat ACL and its permission groups.
	/// </summary>
	public class ServerAccessRightsModel : AccessRightsModel
	{
		/// <summary>
		/// Shared message for the exception thrown by both container-level ACL methods.
		/// </summary>
		private const string CONTAINER_ACL_ERR = "The server does not have container rights";
		public const string EMPTY_STRING = "";
		/// <summary>
		/// Group keys are used in both m_names and m_permissions, and getGroups returns them in
		/// this declaration order.
		/// </summary>
		public const string SERVER_OPERATIONS_GROUP = "ServerOperations";
		public const string PROJECT_OPERATIONS_GROUP = "ProjectOperations";
		public const string COMPONENT_OPERATIONS_GROUP = "ComponentOperations";
		public const string CUSTOMIZATIONS_GROUP = "Customizations";
		public const string STARDISK_OPERATIONS_GROUP = "StarDiskOperations";
		public const string REPLICATION_SUPPORT_GROUP = "ReplicationSupport";

		/// <summary>
		/// Passed to every support check, so the permission lists depend on what this particular
		/// server reports.
		/// </summary>
		private com.tormelin.Server m_server;
		/// <summary>
		/// Fetched once in the constructor and used for every ACL read and write afterwards.
		/// </summary>
		private com.tormelin.ServerAdministration m_admin;

		public ServerAccessRightsModel(com.tormelin.Server server) : base()
		{
			// m_server has to be assigned before the get*Rights calls below, because each of them
			// passes it to AccessRightsVersions.isServerRightSupported.
			m_server = server;
			m_admin = server.getAdministration();
			m_names.put(SERVER_OPERATIONS_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_SERVER_OPERATIONS_GROUP_NAME);
			// The permission array is computed here, once, and may be empty if the server supports
			// none of the group's permissions. The group name is still registered.
			m_permissions.put(SERVER_OPERATIONS_GROUP, getServerRights());
			m_names.put(PROJECT_OPERATIONS_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_PROJECT_OPERATIONS_GROUP_NAME);
			m_permissions.put(PROJECT_OPERATIONS_GROUP, getProjectRights());
			m_names.put(COMPONENT_OPERATIONS_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_COMPONENT_OPERATIONS_GROUP_NAME);
			m_permissions.put(COMPONENT_OPERATIONS_GROUP, getComponentRights());
			m_names.put(CUSTOMIZATIONS_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_CUSTOMIZATIONS_GROUP_NAME);
			m_permissions.put(CUSTOMIZATIONS_GROUP, getCustomizationsRights());
			m_names.put(STARDISK_OPERATIONS_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_STARDISK_OPERATIONS_GROUP_NAME);
			m_permissions.put(STARDISK_OPERATIONS_GROUP, getStarDiskRights());
			m_names.put(REPLICATION_SUPPORT_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_REPLICATION_SUPPORT_GROUP_NAME);
			m_permissions.put(REPLICATION_SUPPORT_GROUP, getReplicationRights());
		}

		/// <summary>
		/// A new array is built on each call, so callers may change it without affecting the model.
		/// </summary>
		public override string[] getGroups()
		{
			return new string[] {SERVER_OPERATIONS_GROUP, PROJECT_OPERATIONS_GROUP, COMPONENT_OPERATIONS_GROUP, CUSTOMIZATIONS_GROUP, STARDISK_OPERATIONS_GROUP, REPLICATION_SUPPORT_GROUP};
		}

		/// <summary>
		/// Tests ten permissions one after another and adds an entry only for those the server
		/// supports, so the result keeps this order with unsupported ones left out. For example, if
		/// only SERVER_VIEW_LOG and SERVER_ADMIN_REMOTELY are supported, the result has two entries
		/// in that order.
		/// </summary>
		private AccessRightsInfo[] getServerRights()
		{
			ArrayList v = new ArrayList();
			if (AccessRightsVersions.isServerRightSupported(m_server, com.tormelin.Permission.SERVER_VIEW_LOG.getID()))
			{
				v.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_VIEW_SERVER_LOG_PERMISSION_ACTION, com.tormelin.Permission.SERVER_VIEW_LOG));
			}
			if (AccessRightsVersions.isServerRightSupported(m_server, com.tormelin.Permission.SERVER_VIEW_COMMAND_STATS.getID()))
			{
				v.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_VIEW_STATISTICS_PERMISSION_ACTION, com.tormelin.Permission.SERVER_VIEW_COMMAND_STATS));
			}
			if (AccessRightsVersions.isServerRightSupported(m_server, com.tormelin.Permission.SERVER_VIEW_CONFIGURATION.getID()))
			{
				v.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_VIEW_SYSTEM_CONFIGURATION_PERMISSION_ACTION, com.tormelin.Permission.SERVER_VIEW_CONFIGURATION));
			}
			if (AccessRightsVersions.isServerRightSupported(m_server, com.tormelin.Permission.SERVER_MODIFY_CONFIGURATION.getID()))
			{
				v.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_MODIFY_SYSTEM_CONFIG_PERMISSION_ACTION, com.tormelin.Permission.SERVER_MODIFY_CONFIGURATION));
			}
			if (AccessRightsVersions.isServerRightSupported(m_server, com.tormelin.Permission.SERVER_ADMIN_USER_ACCOUNTS.getID()))
			{
				v.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_ADMIN_USER_ACCOUNTS_PERMISSION_ACTION, com.tormelin.Permission.SERVER_ADMIN_USER_ACCOUNTS));
			}
			if (AccessRightsVersions.isServerRightSupported(m_server, com.tormelin.Permission.SERVER_VIEW_SYSTEM_POLICY.getID()))
			{
				v.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_VIEW_SYSTEM_POLICY_PERMISSION_ACTION, com.tormelin.Permission.SERVER_VIEW_SYSTEM_POLICY));
			}
			if (AccessRightsVersions.isServerRightSupported(m_server, com.tormelin.Permission.SERVER_MODIFY_SYSTEM_POLICY.getID()))
			{
				v.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_MODIFY_SYSTEM_POLICY_PERMISSION_ACTION, com.tormelin.Permission.SERVER_MODIFY_SYSTEM_POLICY));
			}
			if (AccessRightsVersions.isServerRightSupported(m_server, com.tormelin.Permission.SERVER_ADMIN_REMOTELY.getID()))
			{
				v.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_ADMINISTER_SERVER_REMOTELY_PERMISSION_ACTION, com.tormelin.Permission.SERVER_ADMIN_REMOTELY));
			}
			if (AccessRightsVersions.isServerRightSupported(m_server, com.tormelin.Permission.GENERIC_CHANGE_ACCESS_RIGHTS.getID()))
			{
				v.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CHANGE_SERVER_SECURITY_SETTINGS_PERMISSION_ACTION, com.tormelin.Permission.GENERIC_CHANGE_ACCESS_RIGHTS));
			}
			if (AccessRightsVersions.isServerRightSupported(m_server, com.tormelin.Permission.SERVER_VIEW_SECURITY_LOG.getID()))
			{
				v.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_VIEW_SECURITY_LOG_PERMISSION_ACTION, com.tormelin.Permission.SERVER_VIEW_SECURITY_LOG));
			}
			// Copies the untyped ArrayList into a typed array of exactly v.Count elements. With
			// nothing supported, this is an empty array, not null.
			AccessRightsInfo[] ret = new AccessRightsInfo[v.Count];
			v.CopyTo(ret, 0);
			return ret;
		}

		/// <summary>
		/// Checks a single permission, so the result has either zero or one element. The same holds
		/// for the four group builders that follow.
		/// </summary>
		private AccessRightsInfo[] getProjectRights()
		{
			ArrayList v = new ArrayList();
			if (AccessRightsVersions.isServerRightSupported(m_server, com.tormelin.Permission.SERVER_CREATE_PROJECT.getID()))
			{
				v.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CREATE_PROJECTS_PERMISSION_ACTION, com.tormelin.Permission.SERVER_CREATE_PROJECT));
			}
			AccessRightsInfo[] ret = new AccessRightsInfo[v.Count];
			v.CopyTo(ret, 0);
			return ret;
		}

		private AccessRightsInfo[] getComponentRights()
		{
			ArrayList v = new ArrayList();
			if (AccessRightsVersions.isServerRightSupported(m_server, com.tormelin.Permission.SERVER_ADMINISTER_COMPONENT_RIGHTS.getID()))
			{
				v.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_ADMINISTER_COMPONENT_RIGHTS_PERMISSION_ACTION, com.tormelin.Permission.SERVER_ADMINISTER_COMPONENT_RIGHTS));
			}
			AccessRightsInfo[] ret = new AccessRightsInfo[v.Count];
			v.CopyTo(ret, 0);
			return ret;
		}

		private AccessRightsInfo[] getCustomizationsRights()
		{
			ArrayList v = new ArrayList();
			if (AccessRightsVersions.isServerRightSupported(m_server, com.tormelin.Permission.SERVER_MODIFY_SCHEMA.getID()))
			{
				v.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_MODIFY_DATABASE_SCHEMA_PERMISSION_ACTION, com.tormelin.Permission.SERVER_MODIFY_SCHEMA));
			}
			AccessRightsInfo[] ret = new AccessRightsInfo[v.Count];
			v.CopyTo(ret, 0);
			return ret;
		}

		private AccessRightsInfo[] getStarDiskRights()
		{
			ArrayList v = new ArrayList();
			if (AccessRightsVersions.isServerRightSupported(m_server, com.tormelin.Permission.SERVER_ADD_COLLABORATION_USER.getID()))
			{
				v.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CREATE_NEW_USERS_PERMISSION_ACTION, com.tormelin.Permission.SERVER_ADD_COLLABORATION_USER));
			}
			AccessRightsInfo[] ret = new AccessRightsInfo[v.Count];
			v.CopyTo(ret, 0);
			return ret;
		}

		/// <summary>
		/// Pairs SERVER_REPLICATION_RIGHTS with the change-user-operation-time resource label for
		/// display.
		/// </summary>
		private AccessRightsInfo[] getReplicationRights()
		{
			ArrayList v = new ArrayList();
			if (AccessRightsVersions.isServerRightSupported(m_server, com.tormelin.Permission.SERVER_REPLICATION_RIGHTS.getID()))
			{
				v.Add(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CHANGE_USER_OPERATION_TIME_PERMISSION_ACTION, com.tormelin.Permission.SERVER_REPLICATION_RIGHTS));
			}
			AccessRightsInfo[] ret = new AccessRightsInfo[v.Count];
			v.CopyTo(ret, 0);
			return ret;
		}

		/// <summary>
		/// An empty string, because server rights are not tied to a typed container.
		/// </summary>
		public override string getTypeName()
		{
			return EMPTY_STRING;
		}

		public override string getDisplayName()
		{
			// Unlike the group names, which are stored as resource IDs, the display name is
			// resolved to a string through Res on each call.
			return Res.getString(ResIDs.ACCESS_RIGHTS_MODEL_SERVER_DISPLAY_NAME);
		}

		/// <summary>
		/// Reads the current entries from the administration object on each call. Nothing is cached
		/// in this model.
		/// </summary>
		public override com.tormelin.ACE[] getACL()
		{
			return m_admin.getRights();
		}

		/// <summary>
		/// The typeName argument is ignored. This model has no container-level ACL, so any call
		/// throws java.lang.IllegalArgumentException.
		/// </summary>
		public override com.tormelin.ACE[] getContainerLevelACL(string typeName)
		{
			throw new java.lang.IllegalArgumentException(CONTAINER_ACL_ERR);
		}

		public override void setACL(com.tormelin.ACE[] entry)
		{
			// Passes the whole entry array to the administration object in one call.
			m_admin.setRights(entry);
		}

		public override void setContainerLevelACL(com.tormelin.ACE[] entry, string typeName)
		{
			// As with the getter, there is no container-level ACL to write, so this always throws.
			throw new java.lang.IllegalArgumentException(CONTAINER_ACL_ERR);
		}
	}
}
