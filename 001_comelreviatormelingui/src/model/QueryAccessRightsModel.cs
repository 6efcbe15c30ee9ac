/*
 * Provides the access-rights model for queries: one generic object group, whose name resource and
 * server-derived rights are registered at construction, with the ACL read from and written to a
 * Query. A model built from a Server alone has no query. It can still describe the group and its
 * rights, but reading or writing an ACL throws. Container-level ACLs are refused in both cases.
 */
namespace com.elrevia.tormelin.gui.model
{
	using System;
	using ACE = com.tormelin.ACE;
	using Query = com.tormelin.Query;
	using Server = com.tormelin.Server;
	using java.util;
	using IllegalArgumentException = java.lang.IllegalArgumentException;
	using StringBuffer = java.lang.StringBuffer;
	
	//====================================================
	// QueryAccessRightsModel
	//====================================================
	/** Defines the rights model for query objects.
	*/
	public class QueryAccessRightsModel : AccessRightsModel
	{
		//====================================================
		// QueryAccessRightsModel.QueryAccessRightsModel
		//====================================================
		public QueryAccessRightsModel(Query query)
		{
			m_query = null;
			m_query = query;
			
			// The query must be non-null here, because the server used for the group's rights is
			// reached through the query's type.
			m_server = m_query.getType().getServer();
			
			// Both constructors register the same single group in the inherited name and
			// permission maps, keyed by GENERIC_OBJECT_GROUP, which getGroups returns as its only
			// entry.
			m_names.put(GENERIC_OBJECT_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_GENERIC_OBJECT_GROUP_NAME);
			m_permissions.put(GENERIC_OBJECT_GROUP, getGenericObjectRights(m_server));
		}
		
		//====================================================
		// QueryAccessRightsModel.QueryAccessRightsModel
		//====================================================
		public QueryAccessRightsModel(Server server)
		{
			m_query = null;
			m_server = server;
			
			m_names.put(GENERIC_OBJECT_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_GENERIC_OBJECT_GROUP_NAME);
			m_permissions.put(GENERIC_OBJECT_GROUP, getGenericObjectRights(m_server));
		}
		
		public override String[] getGroups()
		{
			String[] pnames = new String[1];
			pnames[0] = GENERIC_OBJECT_GROUP;
			return pnames;
		}
		
		public override String getTypeName()
		{
			return QUERY_TYPE_NAME;
		}
		
		public virtual Query getQuery()
		{
			return m_query;
		}
		
		//====================================================
		// QueryAccessRightsModel.getDisplayName
		//====================================================
		public override String getDisplayName()
		{
			return Res.getString(ResIDs.ACCESS_RIGHTS_MODEL_QUERY_DISPLAY_NAME);
		}
		
		//====================================================
		// QueryAccessRightsModel.getACL
		//====================================================
		public override ACE[] getACL()
		{
			// Only a model built from a Query can read rights; the Server-only constructor leaves
			// m_query null, so this throws.
			if (m_query == null)
				throw new IllegalArgumentException(GET_ACL_ERR);
			
			return m_query.getRights();
		}
		
		//====================================================
		// QueryAccessRightsModel.getContainerLevelACL
		//====================================================
		public override ACE[] getContainerLevelACL(String type)
		{
			// Always throws, whatever type is passed, since queries carry no container-level
			// rights.
			throw new IllegalArgumentException(CONTAINER_ACL_ERR);
		}
		
		//====================================================
		// QueryAccessRightsModel.setACL
		//====================================================
		public override void setACL(ACE[] entry)
		{
			// Rights are written back through the query; a Server-only model throws here instead.
			if (m_query == null)
				throw new IllegalArgumentException(SET_ACL_ERR);
			
			m_query.setRights(entry);
		}
		
		//====================================================
		// QueryAccessRightsModel.setContainerLevelACL
		//====================================================
		public override void setContainerLevelACL(ACE[] entry, String type)
		{
			throw new IllegalArgumentException(CONTAINER_ACL_ERR);
		}
		
		//====================================================
		// QueryAccessRightsModel privates
		//====================================================
		
		/// <summary>
		/// Error message in case setACL is accidently called instead of setContainerLevelACL
		/// </summary>
		private const String SET_ACL_ERR = "Cannot update ACL entries on a container object";
		
		/// <summary>
		/// Error message in case getACL is accidently called instead of getContainerLevelACL
		/// </summary>
		private const String GET_ACL_ERR = "Cannot retreive ACL entries from a container object";
		
		/// <summary>
		/// Error message in case queries don't have container level acls.
		/// </summary>
		private const String CONTAINER_ACL_ERR = "Queries do not have container rights";
		
		/// <summary>
		/// Defines the type name for a Query object.
		/// </summary>
		public const String QUERY_TYPE_NAME = "Query";
			
		// query rights model
		private Query m_query;
		/// <summary>
		/// Set by either constructor; in this class it is only used to look up the generic object
		/// rights.
		/// </summary>
		private Server m_server;
	}

}
