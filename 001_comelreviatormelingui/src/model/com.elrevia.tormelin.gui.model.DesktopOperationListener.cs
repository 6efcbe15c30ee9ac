/*
 * Declares three notifications without arguments for changes of the active type, view and item.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface DesktopOperationListener
    {
        void  activeTypeChanged();
        
        void  activeViewChanged();
        
        void  activeItemChanged();
    }
}
