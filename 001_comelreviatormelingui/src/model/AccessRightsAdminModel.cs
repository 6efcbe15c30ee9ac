using System;

namespace com.elrevia.tormelin.gui.model
{

/// <summary>
/// Holds one AclTypeObject per AccessRightsModel, in the same order; index 0 is always the primary
/// object's own ACL and every later index is a container-level ACL read from the primary.
/// </summary>
public class AccessRightsAdminModel
{
	private AclTypeObject[] m_typeObjects;
	private AccessRightsModel m_primary;
	private AccessRightsModel[] m_aclModels;

	public AccessRightsAdminModel()
	{
		m_typeObjects = null;
		m_primary = null;
		m_aclModels = null;
	}

	public virtual void setACLModels(AccessRightsModel[] models)
	{
		m_aclModels = models;
		m_primary = null;
		m_typeObjects = null;

		// A null or empty array leaves every field null, so updateAccessRights must not be called
		// after that.
		if (models != null && models.Length > 0)
		{
			m_primary = m_aclModels[0];
			m_typeObjects = new AclTypeObject[models.Length];

			AclTypeObject main = new AclTypeObject(m_primary, false, m_primary.getACL());
				m_typeObjects[0] = main;

			for (int i = 1; i < models.Length; i++)
			{
				// Container ACLs are all read from the primary model, keyed by each other model's
				// type name; the other models only supply the name and display text.
				AclTypeObject temp = new AclTypeObject(models[i], true, m_primary.getContainerLevelACL(models[i].getTypeName()));
					m_typeObjects[i] = temp;
			}
		}
	}// setACLModels

	public virtual AccessRightsModel[] getACLModels()
	{
		return m_aclModels;
	}

	public virtual AccessRightsModel getPrimary()
	{
		return m_primary;
	}

	public virtual AclTypeObject[] getACLTypeObjects() { return m_typeObjects; }

	/// <summary>
	/// Writes every edited list back to the primary in index order; m_typeObjects must be set first
	/// or this throws.
	/// </summary>
	public virtual void updateAccessRights()
	{
		for (int i = 0; i < m_typeObjects.Length; i++)
		{
			AclTypeObject tobj = m_typeObjects[i];
			// An AclTypeObject hands back null for an empty list, so an emptied list is written
			// through as null.
			if (!(tobj.isContainer()))
				m_primary.setACL(tobj.getAcl());
			else
				m_primary.setContainerLevelACL(tobj.getAcl(), tobj.getTypeName());
		}
	}// updateAccessRights

	/**
	 * Resets the ACLs.  It will only reset ACLs that are still available in the model.
	 * Any container ACLs not on the current server are just dropped.
	 */
	public virtual void resetAccessRights()
	{
		// Unlike updateAccessRights, this one tolerates a null type list and then does nothing.
		if (m_typeObjects != null)
		{
			for (int i = 0; i < m_typeObjects.Length; i++)
			{
				AclTypeObject tobj = m_typeObjects[i];
				if (!(tobj.isContainer()))
					tobj.setAcl(m_primary.getACL());
				else
					tobj.setAcl(m_primary.getContainerLevelACL(tobj.getTypeName()));
			}
		}
	}

	/**
	 * Confirms that something is going to change as a result of the ok button.
	 * Specifically, were all the entries "denied" to the same item which means
	 * we have to ask a confirmation question.
	 */
	public virtual bool confirmData(ErrorHandler handler)
	{
		bool hasdenied = false;
		if (m_typeObjects != null)
		{
			for (int i = 0; i < m_typeObjects.Length; i++)
			{
				AclTypeObject t = m_typeObjects[i];
				// getAcl turns an empty list into null, so empty lists never count as deny-only.
				com.tormelin.ACE[] acl = t.getAcl();
				if (acl != null)
				{
					bool hasgranted = false;
					bool hasdeny = false;

					for (int j = 0; j < acl.Length; j++)
					{
						if (acl[j].isGranted())
							hasgranted = true;
						else
							hasdeny = true;

						// Once both kinds are seen this list cannot be deny-only, so the rest need
						// not be scanned.
						if (hasgranted && hasdeny)
							break;
					}

					// One deny-only list among all the types is enough to ask the question once.
					if (!hasgranted && hasdeny)
					{
						hasdenied = true;
						break;
					}
				}
			}
		}

		if (hasdenied)
		{
			ErrorHandlerOption h = handler.handleMessage(null,
				Res.getString(ResIDs.ACCESS_RIGHTS_DLG_DENIED_ONLY_CONFIRM_MSG),
				new ErrorHandlerOption[] {ErrorHandlerOption.YES, ErrorHandlerOption.NO},
				0,0,0);

			// Any answer other than YES, including a closed prompt, means the change is not
			// confirmed.
			return h.Equals(ErrorHandlerOption.YES);
		}

		return true;
	}

}// AccessRightsAdminModel

}
