/*
 * Declares two notifications: one carrying a new com.tormelin.ACE entry, and one with no arguments
 * for data changes.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface AclEntrySourceListener
    {
        void  aclEntryChanged(com.tormelin.ACE newEntry);
        
        void  aclEntryDataChanged();
    }
}
