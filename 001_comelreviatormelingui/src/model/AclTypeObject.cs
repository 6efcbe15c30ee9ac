/*
 * Pairs one access-rights model with an ACL being edited and a container flag;
 * AccessRightsAdminModel builds these, and ToString shows the model's display name in the combo
 * box.
 */
using System;

namespace com.elrevia.tormelin.gui.model
{

/// <summary>
/// Wrapper class for selecting in the combo box.
/// </summary>
public class AclTypeObject
{
	public AclTypeObject(AccessRightsModel model, bool container, com.tormelin.ACE[] entry)
	{
		m_typeModel = model;
		m_isContainer = container;
		m_aclEntry = entry;
	}

	public virtual AccessRightsModel	getModel() { return m_typeModel; }
	public virtual String		getTypeName() { return m_typeModel.getTypeName(); }
	public override String		ToString() { return m_typeModel.getDisplayName(); }
	/// <summary>
	/// Chooses whether updateAccessRights writes this ACL through setACL or setContainerLevelACL.
	/// </summary>
	public virtual bool				isContainer() { return m_isContainer; }
	/// <summary>
	/// An empty array is returned as null, so callers see no ACL either way.
	/// </summary>
	public virtual com.tormelin.ACE[]	getAcl() { return ((m_aclEntry!=null)&&(m_aclEntry.Length>0))?m_aclEntry:null; }
	public virtual void			setAcl(com.tormelin.ACE[] entry) { m_aclEntry = entry;}

					private	AccessRightsModel		m_typeModel;
					private	bool					m_isContainer;
					private	com.tormelin.ACE[]			m_aclEntry;
}

}
