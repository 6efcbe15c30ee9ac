using java.util;

namespace com.elrevia.tormelin.gui.model
{
// Simple class to give out ACE entries just by reference.  This method is
// used because the ACL class only has a property for one permission at a
// time for an user or group.
public partial class AclEntrySource
{
	public AclEntrySource(com.tormelin.ACE entry)
	{
		listeners = new Vector();
		m_entry = entry;
	}

	public virtual com.tormelin.ACE getACE()
	{
		return m_entry;
	}

	public virtual void setACE(com.tormelin.ACE entry)
	{
		m_entry = entry;
		notifyChanged(entry);
	}

	public virtual void addAclEntrySourceListener(AclEntrySourceListener listener)
	{
		// This equality check is what stops the same listener being added twice.
		if (!listeners.contains(listener))
			listeners.addElement(listener);
	}

	public virtual void removeAclEntrySourceListener(AclEntrySourceListener listener)
	{
		listeners.removeElement(listener);
	}

	private void notifyChanged(com.tormelin.ACE entry)
	{
		for (int i = 0; i < listeners.size(); i++)
			((AclEntrySourceListener) listeners.elementAt(i)).aclEntryChanged(entry);
	}

	public virtual void fireACEDataChanged()
	{
		for (int i = 0; i < listeners.size(); i++)
			((AclEntrySourceListener) listeners.elementAt(i)).aclEntryDataChanged();
	}

	private com.tormelin.ACE m_entry;

	public Vector listeners;
}// class AclEntrySource

}
