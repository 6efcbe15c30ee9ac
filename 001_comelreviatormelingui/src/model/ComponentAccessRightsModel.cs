namespace com.elrevia.tormelin.gui.model
{
	public class ComponentAccessRightsModel:AccessRightsModel
	{
		public const System.String EMPTY_STRING = "";
		public const System.String FILTER_OPERATIONS_GROUP = "FilterOperations";
		
		/// <summary>
		/// Used to create the IllegalArgumentException for <see cref="getContainerLevelACL"/> and
		/// <see cref="setContainerLevelACL"/>.
		/// </summary>
		public const System.String ERR_MSG_PART = "Bad TypeName: ";
		
		private com.tormelin.Type m_type;
		
		public ComponentAccessRightsModel(com.tormelin.Type type)
		{
			m_type = null;
			m_type = type;
			m_names.put(FILTER_OPERATIONS_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_FILTER_OPERATIONS_GROUP);
			// The group is filled once at construction, so the rights offered reflect the server's
			// capabilities at that moment.
			m_permissions.put(FILTER_OPERATIONS_GROUP, getFilterOperations());
		}
		
		private AccessRightsInfo[] getFilterOperations()
		{
			com.tormelin.Server server = m_type.getServer();

            java.util.Vector vector = new java.util.Vector();
			
			// Each right is listed only when the server supports it; the project-level filter and
			// query rights need the newer feature set.
			if (AccessRightsVersions.isComponentRightSupported(server, com.tormelin.Permission.COMPONENT_CREATE_FILTERS.getID()))
			{
				vector.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CREATE_PUBLIC_FILTER_PERMISSION_ACTION, com.tormelin.Permission.COMPONENT_CREATE_FILTERS));
			}
			
			if (server.getSupportedFeatures().supportsReleaseFifteenZeroFeatures())
			{
				vector.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CREATE_PUBLIC_PROJECT_FILTERS_PERMISSION_ACTION, com.tormelin.Permission.COMPONENT_CREATE_PUBLIC_PROJECT_FILTERS));
			}
			
			if (AccessRightsVersions.isComponentRightSupported(server, com.tormelin.Permission.COMPONENT_CREATE_QUERIES.getID()))
			{
				vector.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CREATE_PUBLIC_QUERIES_PERMISSION_ACTION, com.tormelin.Permission.COMPONENT_CREATE_QUERIES));
			}
			
			if (server.getSupportedFeatures().supportsReleaseFifteenZeroFeatures())
			{
				vector.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CREATE_PUBLIC_PROJECT_QUERIES_PERMISSION_ACTION, com.tormelin.Permission.COMPONENT_CREATE_PUBLIC_PROJECT_QUERIES));
			}
			
			// With none supported the group holds an empty array rather than null.
			AccessRightsInfo[] info = new AccessRightsInfo[vector.size()];
			vector.copyInto(info);
			
			return info;
		}
		
		/// <summary> Returns the type of the derived class components.
		/// 
		/// </summary>
		/// <returns> The type of the derived components.
		/// </returns>
		public override System.String getTypeName()
		{
			return m_type.getName();
		}
		
		/// <summary> Returns the display name of the derived 
		/// class components.
		/// 
		/// </summary>
		/// <returns> The display name of the derived components.
		/// </returns>
		public override System.String getDisplayName()
		{
			return Res.getString(ResIDs.ACCESS_RIGHTS_MODEL_COMPONENT_DISPLAY_NAME);
		}
		
		/// <summary> Returns a  list of group ids that this model wants to
		/// label.  The groups ids are keys used to get the appropriate
		/// group within getPermissions and getGroupLabel.
		/// </summary>
		public override System.String[] getGroups()
		{
			System.String[] groupIDs = new System.String[1];
			groupIDs[0] = FILTER_OPERATIONS_GROUP;
			
			return groupIDs;
		}
		
		/// <summary> Returns the access control list of the derived class components.
		/// 
		/// </summary>
		/// <returns> The access control list of the derived components.
		/// 
		/// </returns>
		public override com.tormelin.ACE[] getACL()
		{
			return m_type.getComponentACL();
		}
		
		/// <summary> Returns the container level access control list of the derived class components.
		/// 
		/// </summary>
		/// <returns> The container level access control list of the derived components.
		/// </returns>
		public override com.tormelin.ACE[] getContainerLevelACL(System.String type)
		{
			// Only "Filter" and "Query" are accepted, compared case-sensitively; any other name
			// throws IllegalArgumentException with the name appended to ERR_MSG_PART.
			if (type.Equals("Filter"))
			{
				return m_type.getFilterACL();
			}
			else if (type.Equals("Query"))
			{
				return m_type.getQueryACL();
			}
			else
			{
				throw new java.lang.IllegalArgumentException(ERR_MSG_PART + type);
			}
		}
		
		/// <summary> Sets the access control list of the derived class components.
		/// 
		/// </summary>
		/// <param name="entry">
		/// </param>
		public override void  setACL(com.tormelin.ACE[] entry)
		{
			m_type.setComponentACL(entry);
		}
		
		/// <summary> Sets the container level access control list of the derived class components.
		/// 
		/// </summary>
		/// <param name="entry">
		/// </param>
		public override void  setContainerLevelACL(com.tormelin.ACE[] entry, System.String type)
		{
			// Same accepted names as getContainerLevelACL, so reads and writes go to the same list
			// for each container type.
			if (type.Equals("Filter"))
			{
				m_type.setFilterACL(entry);
			}
			else if (type.Equals("Query"))
			{
				m_type.setQueryACL(entry);
			}
			else
			{
				throw new java.lang.IllegalArgumentException(ERR_MSG_PART + type);
			}
		}
	}
}
