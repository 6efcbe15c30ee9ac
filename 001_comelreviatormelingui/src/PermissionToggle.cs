/*
 * Ties one permission bit of an ACL entry to a toggle. The constructor reads the source's current
 * entry and registers as its listener, so aclEntryChanged keeps m_aclentry pointing at the latest
 * entry. getChecked and checkChanged read or flip that bit on whichever entry is current. With no
 * entry, the toggle reads unchecked and ignores changes.
 */
namespace com.elrevia.tormelin.gui
{
    /// <summary>
    /// A toggle to control whether a group has a certain permission bit.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/AclEntrySourceListener;")]
    public class PermissionToggle : com.elrevia.tormelin.gui.model.AclEntrySourceListener
    {
        private com.tormelin.Permission m_mask;

        private com.elrevia.tormelin.gui.model.AclEntrySource m_source;

        private com.tormelin.ACE m_aclentry;

        private System.String m_text;

        public PermissionToggle(System.String text, int permissionMask, com.elrevia.tormelin.gui.model.AclEntrySource source)
        {
            m_text = text;
            // The int mask is turned into a Permission once, and every later check and edit uses
            // that object.
            m_mask = com.tormelin.Permission.fromID(permissionMask);
            m_aclentry = source.getACE();
            // The initial entry is read before registering, so later replacements reach this
            // toggle only through aclEntryChanged.
            source.addAclEntrySourceListener(this);
        }
        public virtual void aclEntryChanged(com.tormelin.ACE newEntry)
        {
            m_aclentry = newEntry;
        }
        public virtual void aclEntryDataChanged()
        {
        }
        public virtual System.String getText()
        {
            return m_text;
        }
        public virtual bool getChecked()
        {
            if (m_aclentry != null)
                return m_aclentry.hasPermission(m_mask);
            return false;
        }
        virtual public void checkChanged(bool _checked)
        {
            // The entry is changed only when the bit's state differs from _checked, so repeated
            // calls with the same value leave it untouched.
            if (m_aclentry != null)
            {
                if (_checked)
                {
                    if (!m_aclentry.hasPermission(m_mask))
                        m_aclentry.addPermission(m_mask);
                }
                else
                {
                    if (m_aclentry.hasPermission(m_mask))
                        m_aclentry.removePermission(m_mask);
                }
            }
        }
    }
}
