using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{

//
// An ACCESS RIGHTS MODEL is a map of GROUPS.  A group is a name of a set of permissions.  Each group maps to a set of permisions.
// A permisson is a description that user sees along with an associated integer ID.  In this model, the ID is actually a bit mask.
// Each test for the permission uses the mask to test the permission.  The way ACLs work is that each ACE is stored with a permission
// bit.  Each ACE may contain multiple bits set at once.  For example, you might see on one ACE in one ACL a permission of 421, which
// really represents 256 + 128 + 32 + 4 + 1.  These bits represent several permissions.  To test each permission, the code ANDs each
// bit in the permission ID with the ACE permisssion and that tests if the PERMISSION_ID is in the ACE.
//
// The model group called "GenericObjectRights" is the list of generic objects that are available.  Generics apply differently based on the server version.
//

// Data class
public class AccessRightsInfo
{
	private String m_key;
	private int m_mask;

	public AccessRightsInfo(String key, Permission permission)
	{
		m_key = key;
		// Only the permission's integer ID is kept, and it is treated as a mask that is ANDed
		// against an ACE's permission bits.
		m_mask = permission.getID();
	}

	public AccessRightsInfo(String key, int permission)
	{
		m_key = key;
		m_mask = permission;
	}

	public virtual int getMask()
	{
		return m_mask;
	}

	/// <summary>
	/// Looks the key up again on each call rather than caching the result.
	/// </summary>
	public virtual com.elrevia.tormelin.gui.model.action.ActionInfo getActionInfo()
	{
		return Res.getActionInfo(m_key);
	}

}// AccessRightsInfo

}
