using System;
using com.elrevia.tormelin.gui.util;

namespace com.elrevia.tormelin.gui.model
{

/// <summary>
/// Abstract class for access rights for dialog.
/// </summary>
public abstract class AccessRightsModel
{
	/// <summary>
	/// Generic Rights group name.
	/// </summary>
	public const String GENERIC_OBJECT_GROUP = "GenericObjectRights";

	/// <summary>
	/// Generic Container Rights group name.
	/// </summary>
	public const String GENERIC_CONTAINER_GROUP = "GenericObjectContainerRights";

	/**
	 * Gets the models's type name. 
	 */
	public abstract String getTypeName();
	
	/**
	 * Gets the model's display name.
	 */
	public abstract String getDisplayName();

	/**
	 * Gets the group names in the order of how they will be accessed by the 
	 * object.
	 */
	public abstract String[] getGroups();

	/**
	 * Get the acl for the model.
	 */
	public abstract com.tormelin.ACE[] getACL();

	/**
	 * Get the container acl for the model.  May return null if there is no
	 * container model applicable.
	 */
	public abstract com.tormelin.ACE[] getContainerLevelACL(String type);

	/**
	 * Set the acl based on what the user has changed.
	 */
	public abstract void setACL(com.tormelin.ACE[] entry);

	/**
	 * Set the container level acl value.  Containers may not be applicable for all
	 * types.  Ignored if not.
	 */
	public abstract void setContainerLevelACL(com.tormelin.ACE[] entry, String type);

	/**
	 * Creates internal structures for the model.  The descendant objects must setup
	 * any ACL structures beforehand.
	 */
	public AccessRightsModel()
	{
		m_names = new java.util.HashMap();
		m_permissions = new Hashtable();
	}

	/// <summary>
	/// m_names maps a group to a resource key, so the localized name is returned; an unknown group
	/// gives null rather than the key.
	/// </summary>
	public virtual String getGroupName(String group)
	{
		Object o = m_names.get(group);
		if (o != null)
			return Res.getString( ((String)o) );
		
		return null;
	}

	/// <summary>
	/// Returns the stored array itself, so callers share it with the model; an unknown group gives
	/// null.
	/// </summary>
	public virtual AccessRightsInfo[] getPermissions(String group)
	{
		Object o = m_permissions.get(group);
		if (o != null)
			return (AccessRightsInfo[])o;
		
		return null;
	}

	/**
	 * This method just computes the list based on the server version.
	 */
	public virtual AccessRightsInfo[] getGenericObjectRights(com.tormelin.Server s)
	{
		java.util.Vector v = new java.util.Vector();

		if (AccessRightsVersions.isGenericRightSupported(s, com.tormelin.Permission.GENERIC_SEE_OBJECT.getID()))
		{
			v.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_SEE_OBJECT_PERMISSION_ACTION, com.tormelin.Permission.GENERIC_SEE_OBJECT));
		}
		if (AccessRightsVersions.isGenericRightSupported(s, com.tormelin.Permission.GENERIC_MODIFY_OBJECT.getID()))
		{
			v.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_MODIFY_OBJECT_PERMISSION_ACTION, com.tormelin.Permission.GENERIC_MODIFY_OBJECT));
		}
		if (AccessRightsVersions.isGenericRightSupported(s, com.tormelin.Permission.GENERIC_DELETE_OBJECT.getID()))
		{
			v.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_DELETE_OBJECT_PERMISSION_ACTION, com.tormelin.Permission.GENERIC_DELETE_OBJECT));
		}
		if (AccessRightsVersions.isGenericRightSupported(s, com.tormelin.Permission.GENERIC_CHANGE_ACCESS_RIGHTS.getID()))
		{
			v.addElement(new AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CHANGE_OBJECT_SECURITY_PERMISSION_ACTION, com.tormelin.Permission.GENERIC_CHANGE_ACCESS_RIGHTS));
		}

		AccessRightsInfo[] ai = new AccessRightsInfo[v.size()];
			v.copyInto(ai);
		return ai;
	}

	public java.util.HashMap	m_names;
	public Hashtable	m_permissions;
}

}
