/*
 * Declares pause, resume and terminate calls for disk watching.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface IDiskWatchSupport
    {
        void  pauseDiskWatch();
        
        void  resumeDiskWatch();
        void  terminateDiskWatch();
    }
}
