/*
 * Declares one notification that passes an array of com.tormelin.ACE entries.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface AclModelListener
    {
        void  aclModelChanged(com.tormelin.ACE[] entry);
    }
}
