/*
 * Access-rights model for filters with a single group, the generic object group, whose rights come
 * from getGenericObjectRights for the server. When built from a filter, the model reads and writes
 * that filter's ACL. When built from a server alone, ACL reads and writes throw
 * IllegalArgumentException, and container-level ACL calls throw in both cases.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
	public class FilterAccessRightsModel : AccessRightsModel
	{
		public const String FILTER_TYPE_NAME = "Filter";

		private const String SET_ACL_ERR = "Cannot update ACL entries on a container object";
		private const String SET_CONTAINER_ACL_ERR = "Filters do not have container rights";
		private const String GET_CONTAINER_ACL_ERR = "Filters do not have container rights";
		private const String GET_ACL_ERR = "Cannot retreive ACL entries from a container object";
		
		private Filter m_filter;
		private Server m_server;
		
		public FilterAccessRightsModel(Filter filter)
		{
			m_filter = filter;
			// The server is reached through the filter's type, so both constructors give addGroups
			// a server.
			m_server = m_filter.getType().getServer();
			addGroups();
		}
		
		/// <summary>
		/// Without a filter the group's names and rights are still filled in, so rights can be
		/// listed, but getACL and setACL will throw.
		/// </summary>
		public FilterAccessRightsModel(Server server)
		{
			m_filter = null;
			m_server = server;
			addGroups();
		}
		
		public virtual Filter getFilter()
		{
			return m_filter;
		}
		
		public override String[] getGroups()
		{
			String[] data = new String[1];
			data[0] = GENERIC_OBJECT_GROUP;
			return data;
		}
		
		private void addGroups()
		{
			m_names.put(GENERIC_OBJECT_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_GENERIC_OBJECT_GROUP_NAME);
			m_permissions.put(GENERIC_OBJECT_GROUP, getGenericObjectRights(m_server));
		}
		
		public override String getTypeName()
		{
			return FILTER_TYPE_NAME;
		}
		
		public override String getDisplayName()
		{
			return Res.getString(ResIDs.ACCESS_RIGHTS_MODEL_FILTER_DISPLAY_NAME);
		}
		
		public override ACE[] getACL()
		{
			if (m_filter == null)
				throw new java.lang.IllegalArgumentException(GET_ACL_ERR);
			return m_filter.getRights();
		}

		/// <summary>
		/// Filters never carry container-level ACLs, whatever type is passed.
		/// </summary>
		public override ACE[] getContainerLevelACL(String type)
		{
			throw new java.lang.IllegalArgumentException("Filters do not have container rights");
		}

		public override void setACL(ACE[] entry)
		{
			if (m_filter == null)
				throw new java.lang.IllegalArgumentException(SET_ACL_ERR);
			// The given entries replace the filter's rights in one call to setRights.
			m_filter.setRights(entry);
		}
		
		public override void setContainerLevelACL(ACE[] entry, String type)
		{
			throw new java.lang.IllegalArgumentException("Filters do not have container rights");
		}
	}
}
