/*
 * Adapts a project to AccessRightsModel by registering a single generic object group, with its
 * resource name and the server's generic object rights. The project-wide ACL getters and setters
 * pass straight through to the project. The container-level versions first look up the type with
 * that name in the server's type collection.
 */
using System;
namespace com.elrevia.tormelin.gui.model
{
	/// <summary> Adapts Project's access control interface to have the nicer API defined by
	/// AccessRightsModel.
	/// </summary>
	public class ProjectAccessRightsModel:AccessRightsModel
	{
		private com.tormelin.Project m_project = null;

		
		public ProjectAccessRightsModel(com.tormelin.Project project)
		{
			m_project = project;
			// Both entries use the GENERIC_OBJECT_GROUP key, which is also the only group that
			// getGroups reports.
			m_names.put(GENERIC_OBJECT_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_GENERIC_OBJECT_GROUP_NAME);
			m_permissions.put(GENERIC_OBJECT_GROUP, getGenericObjectRights(m_project.getServer()));
		}

		
		public override System.String getTypeName()
		{
			return m_project.getType().getName();
		}

		public override System.String getDisplayName()
		{
			return m_project.getType().getDisplayName();
		}

		public override System.String[] getGroups()
		{
			return new System.String[]{GENERIC_OBJECT_GROUP};
		}

		public override com.tormelin.ACE[] getACL()
		{
			return m_project.getRights();
		}

		public override com.tormelin.ACE[] getContainerLevelACL(System.String typeName)
		{
			// The type name is resolved through the server's type collection before the project's
			// rights for that type are read.
			return m_project.getRights(m_project.getServer().getTypes().find(typeName));
		}

		public override void  setACL(com.tormelin.ACE[] entry)
		{
			m_project.setRights(entry);
		}

		public override void  setContainerLevelACL(com.tormelin.ACE[] entry, System.String typeName)
		{
			m_project.setRights(m_project.getServer().getTypes().find(typeName), entry);
		}
	}
}
